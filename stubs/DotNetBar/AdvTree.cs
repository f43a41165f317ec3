// Stand-in for DevComponents AdvTree (namespace DevComponents.AdvTree): the tree with columns
// (AdvTree, Node, Cell, ColumnHeader, NodeCollection, the event arguments and delegates). The tree
// is drawn by this control itself: rows of nodes with their cells under the columns, expand buttons, selection
// (single or multiple), keyboard, sorting, node drag and drop inside the tree, and the events the
// forms handle.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public enum eExpandButtonType { Ellipse, Rectangle, Image, Triangle }
    public enum eSelectionStyle { HighlightCells, FullRowSelect, NodeMarker }
    public enum eTreeAction { Code, Mouse, Keyboard, Expand, Collapse }
    public enum eNodeInsertPosition { None, Before, After, Child }

    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);
    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);
    public delegate void TreeDragDropEventHandler(object sender, TreeDragDropEventArgs e);
    public delegate void TreeDragFeedbackEventHander(object sender, TreeDragFeedbackEventArgs e);

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(eTreeAction action, Node node)
        {
            Action = action;
            Node = node;
        }

        public eTreeAction Action { get; }
        public Node Node { get; }
    }

    /// <summary>A mouse event over a node; X and Y are client coordinates of the tree.</summary>
    public class TreeNodeMouseEventArgs : MouseEventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button, int clicks, int delta, int x, int y)
            : base(button, clicks, x, y, delta)
        {
            Node = node;
        }

        public Node Node { get; }
    }

    public class CellEditEventArgs : EventArgs
    {
        public CellEditEventArgs(Cell cell, eTreeAction action, string newText)
        {
            Cell = cell;
            Action = action;
            NewText = newText;
        }

        public Cell Cell { get; }
        public eTreeAction Action { get; }
        public string NewText { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>A node moved by drag and drop inside the tree.</summary>
    public class TreeDragDropEventArgs : EventArgs
    {
        public TreeDragDropEventArgs(eTreeAction action, Node node, Node oldParentNode, Node newParentNode)
        {
            Action = action;
            Node = node;
            OldParentNode = oldParentNode;
            NewParentNode = newParentNode;
        }

        public eTreeAction Action { get; }
        public Node Node { get; }
        public Node OldParentNode { get; }
        public Node NewParentNode { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>Asked while a node is dragged: where it would go; AllowDrop false refuses it.</summary>
    public class TreeDragFeedbackEventArgs : EventArgs
    {
        public TreeDragFeedbackEventArgs(Node dragNode, Node parentNode, int insertPosition)
        {
            DragNode = dragNode;
            ParentNode = parentNode;
            InsertPosition = insertPosition;
        }

        public Node DragNode { get; }
        /// <summary>The node that would become the parent (null: top level).</summary>
        public Node ParentNode { get; }
        /// <summary>The index in the parent's nodes where the node would go.</summary>
        public int InsertPosition { get; }
        public bool AllowDrop { get; set; } = true;
    }

    /// <summary>The lines between nodes (kept as settings).</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class NodeConnector : Component
    {
        /// <summary>
        /// This stub only stores the connector settings and never draws lines between nodes, unlike
        /// DevComponents AdvTree, which draws its node and root connector lines with them.
        /// </summary>
        public Color LineColor { get; set; } = SystemColors.ControlText;
        public int LineWidth { get; set; } = 1;
    }

    /// <summary>The width of a column: Absolute pixels, Relative percent of the tree, or AutoSize.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ColumnWidth
    {
        private int mAbsolute = 100;
        private int mRelative;
        private bool mAutoSize;
        internal ColumnHeader Owner;

        public int Absolute
        {
            get { return mAbsolute; }
            set { mAbsolute = value; Changed(); }
        }

        public int Relative
        {
            get { return mRelative; }
            set { mRelative = value; Changed(); }
        }

        public bool AutoSize
        {
            get { return mAutoSize; }
            set { mAutoSize = value; Changed(); }
        }

        private void Changed()
        {
            if (Owner != null && Owner.Tree != null) Owner.Tree.LayoutChanged();
        }
    }

    /// <summary>A column of the tree; cell i of every node is shown under column i.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class ColumnHeader : Component
    {
        private string mText = "";
        private Image mImage;

        public ColumnHeader()
        {
            Width = new ColumnWidth { Owner = this };
        }

        public ColumnHeader(string text) : this() { Text = text; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public ColumnWidth Width { get; }
        public int MinimumWidth { get; set; }
        public bool SortingEnabled { get; set; } = true;
        public AdvTree Tree { get; internal set; }

        public string Text
        {
            get { return mText; }
            set { mText = value ?? ""; if (Tree != null) Tree.Invalidate(); }
        }

        public Image Image
        {
            get { return mImage; }
            set { mImage = value; if (Tree != null) Tree.Invalidate(); }
        }

        public event EventHandler Click;

        internal void RaiseClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }

        /// <summary>Sorts the tree's nodes by this column, ascending.</summary>
        public void Sort()
        {
            Sort(true);
        }

        /// <summary>Sorts the tree's nodes (each level) by this column's cell text; true sorts
        /// ascending, false descending.</summary>
        public void Sort(bool ascending)
        {
            if (Tree == null) return;
            Tree.SortNodes(Tree.Columns.IndexOf(this), ascending);
        }
    }

    public class ColumnHeaderCollection : Collection<ColumnHeader>
    {
        private readonly AdvTree mTree;
        internal ColumnHeaderCollection(AdvTree tree) { mTree = tree; }

        public void AddRange(ColumnHeader[] columns)
        {
            foreach (ColumnHeader c in columns) Add(c);
        }

        protected override void InsertItem(int index, ColumnHeader item)
        {
            base.InsertItem(index, item);
            item.Tree = mTree;
            mTree.LayoutChanged();
        }

        protected override void SetItem(int index, ColumnHeader item)
        {
            this[index].Tree = null;
            base.SetItem(index, item);
            item.Tree = mTree;
            mTree.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Tree = null;
            base.RemoveItem(index);
            mTree.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (ColumnHeader c in this) c.Tree = null;
            base.ClearItems();
            mTree.LayoutChanged();
        }
    }

    /// <summary>The styles of a tree, found by name.</summary>
    public class ElementStyleCollection : Collection<ElementStyle>
    {
        public ElementStyle this[string name]
        {
            get
            {
                foreach (ElementStyle s in this) if (s.Name == name) return s;
                return null;
            }
        }

        public void AddRange(ElementStyle[] styles)
        {
            foreach (ElementStyle s in styles) Add(s);
        }
    }

    /// <summary>One cell of a node; cell 0 holds the node's own text.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class Cell : Component
    {
        private string mText = "";
        private Image mImage;

        public Cell() { }
        public Cell(string text) { mText = text ?? ""; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public ElementStyle StyleNormal { get; set; }
        /// <summary>
        /// When painting, this stub uses only StyleNormal, and of it only the text colour;
        /// StyleMouseOver and StyleSelected are stored but never applied, unlike DevComponents
        /// AdvTree, which switches a cell's style on hover and on selection.
        /// </summary>
        public ElementStyle StyleMouseOver { get; set; }
        public ElementStyle StyleSelected { get; set; }
        public Node Parent { get; internal set; }

        public string Text
        {
            get { return mText; }
            set { mText = value ?? ""; Changed(); }
        }

        public Image Image
        {
            get { return mImage; }
            set { mImage = value; Changed(); }
        }

        private void Changed()
        {
            AdvTree tree = Parent == null ? null : Parent.TreeControl;
            if (tree != null) tree.LayoutChanged();
        }
    }

    public class CellCollection : Collection<Cell>
    {
        private readonly Node mNode;
        internal CellCollection(Node node) { mNode = node; }

        public void AddRange(Cell[] cells)
        {
            foreach (Cell c in cells) Add(c);
        }

        protected override void InsertItem(int index, Cell item)
        {
            base.InsertItem(index, item);
            item.Parent = mNode;
            Changed();
        }

        protected override void SetItem(int index, Cell item)
        {
            base.SetItem(index, item);
            item.Parent = mNode;
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (Cell c in this) c.Parent = null;
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            AdvTree tree = mNode.TreeControl;
            if (tree != null) tree.LayoutChanged();
        }
    }

    /// <summary>A node of the tree: its cells (cell 0 is Text), its child nodes, image and style.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class Node : Component
    {
        private bool mExpanded;
        private bool mVisible = true;
        private Image mImage;
        private ElementStyle mStyle;
        // The tree when this node is one of its top-level nodes.
        internal AdvTree OwnerTree;

        public Node()
        {
            Cells = new CellCollection(this);
            Cells.Add(new Cell());
            Nodes = new NodeCollection(this);
        }

        public Node(string text) : this() { Text = text; }

        public CellCollection Cells { get; }
        public NodeCollection Nodes { get; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string TagString { get; set; } = "";
        public object DataKey { get; set; }
        public Node Parent { get; internal set; }

        public string Text
        {
            get { return Cells.Count > 0 ? Cells[0].Text : ""; }
            set
            {
                if (Cells.Count == 0) Cells.Add(new Cell());
                Cells[0].Text = value;
            }
        }

        public Image Image
        {
            get { return mImage; }
            set { mImage = value; Changed(); }
        }

        public ElementStyle Style
        {
            get { return mStyle; }
            set { mStyle = value; Changed(); }
        }

        public bool Visible
        {
            get { return mVisible; }
            set { mVisible = value; Changed(); }
        }

        public bool Expanded
        {
            get { return mExpanded; }
            set
            {
                if (mExpanded == value) return;
                mExpanded = value;
                Changed();
            }
        }

        /// <summary>The tree the node is in, or null.</summary>
        public AdvTree TreeControl
        {
            get
            {
                Node n = this;
                while (n.Parent != null) n = n.Parent;
                return n.OwnerTree;
            }
        }

        /// <summary>The collection that holds this node (its parent's nodes or the tree's).</summary>
        private NodeCollection ParentCollection
        {
            get
            {
                if (Parent != null) return Parent.Nodes;
                return OwnerTree != null ? OwnerTree.Nodes : null;
            }
        }

        public int Index
        {
            get
            {
                NodeCollection c = ParentCollection;
                return c == null ? -1 : c.IndexOf(this);
            }
        }

        public int Level
        {
            get
            {
                int level = 0;
                for (Node n = Parent; n != null; n = n.Parent) level++;
                return level;
            }
        }

        public Node NextNode
        {
            get
            {
                NodeCollection c = ParentCollection;
                if (c == null) return null;
                int i = c.IndexOf(this);
                return i >= 0 && i + 1 < c.Count ? c[i + 1] : null;
            }
        }

        public Node PrevNode
        {
            get
            {
                NodeCollection c = ParentCollection;
                if (c == null) return null;
                int i = c.IndexOf(this);
                return i > 0 ? c[i - 1] : null;
            }
        }

        public Node FirstNode { get { return Nodes.Count > 0 ? Nodes[0] : null; } }
        public Node LastNode { get { return Nodes.Count > 0 ? Nodes[Nodes.Count - 1] : null; } }
        public bool HasChildNodes { get { return Nodes.Count > 0; } }

        public bool IsSelected
        {
            get
            {
                AdvTree tree = TreeControl;
                return tree != null && tree.SelectedNodes.Contains(this);
            }
        }

        public void Expand() { Expanded = true; }
        public void Collapse() { Expanded = false; }
        public void Toggle() { Expanded = !Expanded; }

        public void ExpandAll()
        {
            Expanded = true;
            foreach (Node n in Nodes) n.ExpandAll();
        }

        public void CollapseAll()
        {
            Expanded = false;
            foreach (Node n in Nodes) n.CollapseAll();
        }

        /// <summary>Takes the node out of its parent or its tree.</summary>
        public void Remove()
        {
            NodeCollection c = ParentCollection;
            if (c != null) c.Remove(this);
        }

        /// <summary>Makes the node's row visible: expands its parents and scrolls to it.</summary>
        public void EnsureVisible()
        {
            for (Node n = Parent; n != null; n = n.Parent) n.Expanded = true;
            AdvTree tree = TreeControl;
            if (tree != null) tree.ScrollToNode(this);
        }

        internal void Changed()
        {
            AdvTree tree = TreeControl;
            if (tree != null) tree.LayoutChanged();
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>The child nodes of a node or the top nodes of a tree; also the tree's selection.</summary>
    public class NodeCollection : Collection<Node>
    {
        private readonly Node mParentNode;
        private readonly AdvTree mTree;
        private readonly bool mIsSelection;

        public NodeCollection() { }
        internal NodeCollection(Node parentNode) { mParentNode = parentNode; }
        internal NodeCollection(AdvTree tree, bool isSelection) { mTree = tree; mIsSelection = isSelection; }

        /// <summary>The node these nodes belong to (null for the tree's top nodes).</summary>
        public Node ParentNode { get { return mParentNode; } }

        public AdvTree Tree
        {
            get { return mTree ?? (mParentNode != null ? mParentNode.TreeControl : null); }
        }

        public void AddRange(Node[] nodes)
        {
            AdvTree tree = Tree;
            if (tree != null) tree.BeginUpdate();
            try
            {
                foreach (Node n in nodes) Add(n);
            }
            finally
            {
                if (tree != null) tree.EndUpdate();
            }
        }

        public Node this[string name]
        {
            get
            {
                foreach (Node n in this) if (n.Name == name) return n;
                return null;
            }
        }

        internal void SortBy(Comparison<Node> comparison)
        {
            List<Node> sorted = this.OrderBy(n => n, Comparer<Node>.Create(comparison)).ToList();
            for (int i = 0; i < sorted.Count; i++) Items[i] = sorted[i];
            foreach (Node n in this) n.Nodes.SortBy(comparison);
        }

        protected override void InsertItem(int index, Node item)
        {
            if (mIsSelection)
            {
                if (item == null || Contains(item)) return;
                base.InsertItem(index, item);
                mTree.SelectionCollectionChanged(item);
                return;
            }
            // A node is in one place only: it leaves its old parent first.
            if (item.Parent != null || item.OwnerTree != null) item.Remove();
            base.InsertItem(Math.Min(index, Count), item);
            if (mParentNode != null) item.Parent = mParentNode;
            else item.OwnerTree = mTree;
            AdvTree tree = Tree;
            if (tree != null) tree.LayoutChanged();
        }

        protected override void SetItem(int index, Node item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Node item = this[index];
            if (mIsSelection)
            {
                base.RemoveItem(index);
                mTree.SelectionCollectionChanged(null);
                return;
            }
            AdvTree tree = Tree;
            base.RemoveItem(index);
            item.Parent = null;
            item.OwnerTree = null;
            if (tree != null) tree.NodeRemoved(item);
        }

        protected override void ClearItems()
        {
            if (mIsSelection)
            {
                base.ClearItems();
                mTree.SelectionCollectionChanged(null);
                return;
            }
            AdvTree tree = Tree;
            Node[] items = this.ToArray();
            base.ClearItems();
            foreach (Node n in items)
            {
                n.Parent = null;
                n.OwnerTree = null;
            }
            if (tree != null) foreach (Node n in items) tree.NodeRemoved(n);
        }

        internal void ClearSilently()
        {
            base.ClearItems();
        }

        internal void RemoveSilently(Node node)
        {
            int i = IndexOf(node);
            if (i >= 0) base.RemoveItem(i);
        }

        internal void AddSilently(Node node)
        {
            if (!Contains(node)) base.InsertItem(Count, node);
        }
    }

    /// <summary>The tree control.</summary>
    public class AdvTree : Control, ISupportInitialize
    {
        private const int Indent = 16;
        private const int HeaderHeight = 20;

        private readonly VScrollBar mVScroll = new VScrollBar();
        private readonly HScrollBar mHScroll = new HScrollBar();
        private readonly Timer mHoverTimer = new Timer();
        private readonly List<Node> mRows = new List<Node>();
        private int[] mColumnWidths = new int[0];
        private bool mLayoutDirty = true;
        private int mUpdateCount;
        private int mContentWidth;
        private Node mSelectedNode;
        private Node mAnchorNode;
        private bool mRaisingSelection;
        private ElementStyle mNodeStyle;
        private BorderStyle mBorderStyle = BorderStyle.Fixed3D;

        // Mouse state.
        private Node mMouseDownNode;
        private Point mMouseDownPoint;
        private Node mHoverNode;
        private Point mHoverPoint;
        private int mResizingColumn = -1;
        private int mResizeStartX;
        private int mResizeStartWidth;
        private int mPressedColumn = -1;

        // Drag state (DragDropEnabled).
        private Node mDragNode;
        private Node mDropParent;
        private int mDropIndex = -1;
        private bool mDropAllowed;
        private Rectangle mDropMarker;

        public AdvTree()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Nodes = new NodeCollection(this, false);
            SelectedNodes = new NodeCollection(this, true);
            Columns = new ColumnHeaderCollection(this);
            Styles = new ElementStyleCollection();
            mVScroll.Visible = false;
            mHScroll.Visible = false;
            mVScroll.ValueChanged += delegate { Invalidate(); };
            mHScroll.ValueChanged += delegate { Invalidate(); };
            Controls.Add(mVScroll);
            Controls.Add(mHScroll);
            mHoverTimer.Interval = Math.Max(100, SystemInformation.MouseHoverTime);
            mHoverTimer.Tick += HoverTimer_Tick;
        }

        public NodeCollection Nodes { get; }
        public NodeCollection SelectedNodes { get; }
        public ColumnHeaderCollection Columns { get; }
        public ElementStyleCollection Styles { get; }
        /// <summary>
        /// This stub never reads BackgroundStyle when painting, so its colours and border have no
        /// effect; DevComponents AdvTree paints the control background from it.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public NodeConnector NodesConnector { get; set; }
        public NodeConnector RootConnector { get; set; }
        public eExpandButtonType ExpandButtonType { get; set; } = eExpandButtonType.Rectangle;
        public eSelectionStyle SelectionBoxStyle { get; set; } = eSelectionStyle.HighlightCells;
        public int ExpandWidth { get; set; } = 8;
        public int NodeSpacing { get; set; } = 3;
        public string PathSeparator { get; set; } = "\\";
        public bool MultiSelect { get; set; }
        public bool DragDropEnabled { get; set; } = true;
        public bool GridColumnLines { get; set; } = true;
        public bool GridRowLines { get; set; }
        public Color GridLinesColor { get; set; } = Color.FromArgb(220, 220, 220);
        /// <summary>
        /// HotTracking is only stored in this stub: the row under the mouse is never highlighted,
        /// unlike DevComponents AdvTree, which marks the hovered node when it is true.
        /// </summary>
        public bool HotTracking { get; set; }
        /// <summary>
        /// This stub has no in-place editor. CellEdit is only stored, and nothing in the tree
        /// raises AfterCellEditComplete. In DevComponents AdvTree, CellEdit set to true lets the
        /// user edit cell text and raises the cell edit events.
        /// </summary>
        public bool CellEdit { get; set; }

        public ElementStyle NodeStyle
        {
            get { return mNodeStyle; }
            set { mNodeStyle = value; Invalidate(); }
        }

        private bool mColumnsVisible = true;
        public bool ColumnsVisible
        {
            get { return mColumnsVisible; }
            set { mColumnsVisible = value; LayoutChanged(); }
        }

        public BorderStyle BorderStyle
        {
            get { return mBorderStyle; }
            set { mBorderStyle = value; LayoutChanged(); }
        }

        public event AdvTreeNodeEventHandler AfterNodeSelect;
        public event TreeNodeMouseEventHandler NodeClick;
        public event TreeNodeMouseEventHandler NodeDoubleClick;
        public event TreeNodeMouseEventHandler NodeMouseDown;
        public event TreeNodeMouseEventHandler NodeMouseUp;
        public event TreeNodeMouseEventHandler NodeMouseHover;
        public event CellEditEventHandler AfterCellEditComplete;
        public event TreeDragDropEventHandler BeforeNodeDrop;
        public event TreeDragDropEventHandler AfterNodeDrop;
        public event TreeDragFeedbackEventHander NodeDragFeedback;
        public event AdvTreeNodeEventHandler AfterExpand;
        public event AdvTreeNodeEventHandler AfterCollapse;
        public event EventHandler SelectedIndexChanged;

        // ---- selection ----

        /// <summary>The selected node (the last one chosen when several are selected).</summary>
        public Node SelectedNode
        {
            get { return mSelectedNode; }
            set { SelectNode(value, eTreeAction.Code); }
        }

        /// <summary>The position of the selected node among all nodes, top to bottom; -1 for none.</summary>
        public int SelectedIndex
        {
            get { return mSelectedNode == null ? -1 : AllNodes().IndexOf(mSelectedNode); }
            set
            {
                List<Node> all = AllNodes();
                SelectNode(value >= 0 && value < all.Count ? all[value] : null, eTreeAction.Code);
            }
        }

        private List<Node> AllNodes()
        {
            List<Node> list = new List<Node>();
            AddAll(Nodes, list);
            return list;
        }

        private static void AddAll(NodeCollection nodes, List<Node> list)
        {
            foreach (Node n in nodes)
            {
                list.Add(n);
                AddAll(n.Nodes, list);
            }
        }

        /// <summary>Makes the node the only selected node and raises the selection events.</summary>
        public void SelectNode(Node node, eTreeAction action)
        {
            if (node != null && node.TreeControl != this) node = null;
            bool same = node == mSelectedNode && SelectedNodes.Count == (node == null ? 0 : 1);
            if (same) return;
            SelectedNodes.ClearSilently();
            if (node != null) SelectedNodes.AddSilently(node);
            mSelectedNode = node;
            mAnchorNode = node;
            if (node != null) node.EnsureVisible();
            Invalidate();
            RaiseSelectionChanged(node, action);
        }

        private void RaiseSelectionChanged(Node node, eTreeAction action)
        {
            if (mRaisingSelection) return;
            mRaisingSelection = true;
            try
            {
                OnAfterNodeSelect(new AdvTreeNodeEventArgs(action, node));
                OnSelectedIndexChanged(EventArgs.Empty);
            }
            finally
            {
                mRaisingSelection = false;
            }
        }

        protected virtual void OnAfterNodeSelect(AdvTreeNodeEventArgs e)
        {
            if (AfterNodeSelect != null) AfterNodeSelect(this, e);
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        // Called when code adds to or removes from SelectedNodes.
        internal void SelectionCollectionChanged(Node added)
        {
            if (added != null)
            {
                if (added.TreeControl != this)
                {
                    SelectedNodes.RemoveSilently(added);
                    return;
                }
                if (mSelectedNode == null) mSelectedNode = added;
            }
            else if (mSelectedNode != null && !SelectedNodes.Contains(mSelectedNode))
            {
                mSelectedNode = SelectedNodes.Count > 0 ? SelectedNodes[SelectedNodes.Count - 1] : null;
            }
            Invalidate();
            RaiseSelectionChanged(mSelectedNode, eTreeAction.Code);
        }

        // A node (with its children) left the tree: it leaves the selection without events.
        internal void NodeRemoved(Node node)
        {
            List<Node> gone = new List<Node> { node };
            AddAll(node.Nodes, gone);
            foreach (Node n in gone) SelectedNodes.RemoveSilently(n);
            if (mSelectedNode != null && gone.Contains(mSelectedNode))
                mSelectedNode = SelectedNodes.Count > 0 ? SelectedNodes[SelectedNodes.Count - 1] : null;
            if (mAnchorNode != null && gone.Contains(mAnchorNode)) mAnchorNode = mSelectedNode;
            if (mHoverNode != null && gone.Contains(mHoverNode)) mHoverNode = null;
            if (mMouseDownNode != null && gone.Contains(mMouseDownNode)) mMouseDownNode = null;
            LayoutChanged();
        }

        // ---- updating ----

        public void BeginUpdate()
        {
            mUpdateCount++;
        }

        public void EndUpdate()
        {
            if (mUpdateCount > 0) mUpdateCount--;
            if (mUpdateCount == 0) LayoutChanged();
        }

        public void ExpandAll()
        {
            BeginUpdate();
            foreach (Node n in Nodes) n.ExpandAll();
            EndUpdate();
        }

        public void CollapseAll()
        {
            BeginUpdate();
            foreach (Node n in Nodes) n.CollapseAll();
            EndUpdate();
        }

        public void RecalcLayout()
        {
            LayoutChanged();
        }

        internal void LayoutChanged()
        {
            mLayoutDirty = true;
            if (mUpdateCount == 0)
            {
                UpdateLayoutNow();
                Invalidate();
            }
        }

        internal void SortNodes(int column, bool ascending)
        {
            if (column < 0) return;
            Comparison<Node> cmp = (a, b) =>
            {
                string x = a.Cells.Count > column ? a.Cells[column].Text : "";
                string y = b.Cells.Count > column ? b.Cells[column].Text : "";
                int r = string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
                return ascending ? r : -r;
            };
            Nodes.SortBy(cmp);
            LayoutChanged();
        }

        // ---- layout ----

        private int RowHeight
        {
            get { return Math.Max(Font.Height + 4, 18) + Math.Max(0, NodeSpacing - 3); }
        }

        private int HeaderArea
        {
            get { return ColumnsVisible && Columns.Count > 0 ? HeaderHeight : 0; }
        }

        private int BorderWidth
        {
            get { return mBorderStyle == BorderStyle.None ? 0 : (mBorderStyle == BorderStyle.FixedSingle ? 1 : 2); }
        }

        // The area where rows are drawn (inside the border, below the header, beside the scroll bars).
        private Rectangle RowsArea
        {
            get
            {
                int b = BorderWidth;
                int w = ClientSize.Width - 2 * b - (mVScroll.Visible ? mVScroll.Width : 0);
                int h = ClientSize.Height - 2 * b - HeaderArea - (mHScroll.Visible ? mHScroll.Height : 0);
                return new Rectangle(b, b + HeaderArea, Math.Max(0, w), Math.Max(0, h));
            }
        }

        private void UpdateLayoutNow()
        {
            if (!mLayoutDirty) return;
            mLayoutDirty = false;
            mRows.Clear();
            AddRows(Nodes);

            int b = BorderWidth;
            int fullWidth = ClientSize.Width - 2 * b;
            int fullHeight = ClientSize.Height - 2 * b - HeaderArea;
            int rowHeight = RowHeight;
            bool needV = mRows.Count * rowHeight > fullHeight;
            int width = fullWidth - (needV ? SystemInformation.VerticalScrollBarWidth : 0);
            ComputeColumns(width);
            bool needH = mContentWidth > width;
            if (needH && !needV)
            {
                needV = mRows.Count * rowHeight > fullHeight - SystemInformation.HorizontalScrollBarHeight;
                if (needV)
                {
                    width = fullWidth - SystemInformation.VerticalScrollBarWidth;
                    ComputeColumns(width);
                }
            }
            int height = fullHeight - (needH ? SystemInformation.HorizontalScrollBarHeight : 0);

            mVScroll.SetBounds(b + fullWidth - SystemInformation.VerticalScrollBarWidth, b + HeaderArea,
                SystemInformation.VerticalScrollBarWidth, Math.Max(0, height));
            mHScroll.SetBounds(b, b + HeaderArea + height, Math.Max(0, width), SystemInformation.HorizontalScrollBarHeight);
            int visibleRows = Math.Max(1, height / rowHeight);
            if (needV)
            {
                mVScroll.Minimum = 0;
                mVScroll.Maximum = Math.Max(0, mRows.Count - 1);
                mVScroll.LargeChange = visibleRows;
                mVScroll.SmallChange = 1;
                if (mVScroll.Value > Math.Max(0, mRows.Count - visibleRows)) mVScroll.Value = Math.Max(0, mRows.Count - visibleRows);
            }
            else if (mVScroll.Value != 0) mVScroll.Value = 0;
            if (needH)
            {
                mHScroll.Minimum = 0;
                mHScroll.Maximum = Math.Max(0, mContentWidth - 1);
                mHScroll.LargeChange = Math.Max(1, width);
                mHScroll.SmallChange = 16;
                if (mHScroll.Value > Math.Max(0, mContentWidth - width)) mHScroll.Value = Math.Max(0, mContentWidth - width);
            }
            else if (mHScroll.Value != 0) mHScroll.Value = 0;
            mVScroll.Visible = needV;
            mHScroll.Visible = needH;
        }

        private void AddRows(NodeCollection nodes)
        {
            foreach (Node n in nodes)
            {
                if (!n.Visible) continue;
                mRows.Add(n);
                if (n.Expanded) AddRows(n.Nodes);
            }
        }

        // The width taken before the text of cell 0: indent, expand button, image.
        private int FirstCellLead(Node node)
        {
            int x = node.Level * Indent + ExpandSlot;
            if (node.Image != null) x += ImageSize(node.Image).Width + 3;
            return x;
        }

        // The room left for the expand button before a node's image and text (none when
        // ExpandWidth is 0, as for a flat list).
        private int ExpandSlot
        {
            get { return ExpandWidth > 0 ? Indent : 2; }
        }

        private Size ImageSize(Image image)
        {
            int max = RowHeight - 2;
            if (image.Height <= max) return image.Size;
            return new Size(image.Width * max / image.Height, max);
        }

        private int MeasureCell(Node node, int column)
        {
            if (column >= node.Cells.Count) return 0;
            Cell cell = node.Cells[column];
            int w = TextRenderer.MeasureText(cell.Text, Font).Width + 6;
            if (cell.Image != null) w += ImageSize(cell.Image).Width + 3;
            if (column == 0) w += FirstCellLead(node);
            return w;
        }

        private void ComputeColumns(int availableWidth)
        {
            if (Columns.Count == 0)
            {
                int w = 0;
                foreach (Node n in mRows)
                {
                    int rowWidth = 0;
                    for (int i = 0; i < n.Cells.Count; i++) rowWidth += MeasureCell(n, i) + (i > 0 ? 8 : 0);
                    w = Math.Max(w, rowWidth);
                }
                mColumnWidths = new int[0];
                mContentWidth = w;
                return;
            }
            mColumnWidths = new int[Columns.Count];
            int total = 0;
            for (int i = 0; i < Columns.Count; i++)
            {
                ColumnHeader c = Columns[i];
                int w;
                if (c.Width.Relative > 0) w = availableWidth * c.Width.Relative / 100;
                else w = c.Width.Absolute;
                if (c.Width.AutoSize)
                {
                    int measured = TextRenderer.MeasureText(c.Text, Font).Width + 12;
                    foreach (Node n in mRows) measured = Math.Max(measured, MeasureCell(n, i));
                    w = Math.Max(w, measured);
                }
                w = Math.Max(w, Math.Max(c.MinimumWidth, 8));
                mColumnWidths[i] = w;
                total += w;
            }
            mContentWidth = total;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            mLayoutDirty = true;
            UpdateLayoutNow();
            base.OnLayout(levent);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutChanged();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutChanged();
        }

        // ---- geometry ----

        private int FirstVisibleRow { get { return mVScroll.Visible ? mVScroll.Value : 0; } }
        private int ScrollX { get { return mHScroll.Visible ? mHScroll.Value : 0; } }

        private int RowIndexAt(int y)
        {
            Rectangle area = RowsArea;
            if (y < area.Top || y >= area.Bottom) return -1;
            int i = FirstVisibleRow + (y - area.Top) / RowHeight;
            return i < mRows.Count ? i : -1;
        }

        private Rectangle RowBounds(int rowIndex)
        {
            Rectangle area = RowsArea;
            return new Rectangle(area.Left, area.Top + (rowIndex - FirstVisibleRow) * RowHeight, area.Width, RowHeight);
        }

        /// <summary>The bounds of the node's row in client coordinates (empty when not shown).</summary>
        public Rectangle GetNodeBounds(Node node)
        {
            UpdateLayoutNow();
            int i = mRows.IndexOf(node);
            return i < 0 ? Rectangle.Empty : RowBounds(i);
        }

        /// <summary>The node whose row is at the client point, or null.</summary>
        public Node GetNodeAt(int x, int y)
        {
            UpdateLayoutNow();
            Rectangle area = RowsArea;
            if (x < area.Left || x >= area.Right) return null;
            int i = RowIndexAt(y);
            return i < 0 ? null : mRows[i];
        }

        public Node GetNodeAt(Point p)
        {
            return GetNodeAt(p.X, p.Y);
        }

        private Rectangle ExpandButtonBounds(Node node, Rectangle row)
        {
            int x = row.Left - ScrollX + node.Level * Indent;
            int size = Math.Max(9, Math.Min(ExpandWidth + 1, 11));
            if (ExpandButtonType == eExpandButtonType.Triangle || ExpandButtonType == eExpandButtonType.Image) size = 9;
            return new Rectangle(x + (Indent - size) / 2, row.Top + (row.Height - size) / 2, size, size);
        }

        private bool HasVisibleChildren(Node node)
        {
            foreach (Node n in node.Nodes) if (n.Visible) return true;
            return false;
        }

        internal void ScrollToNode(Node node)
        {
            if (mUpdateCount > 0) return;
            UpdateLayoutNow();
            int i = mRows.IndexOf(node);
            if (i < 0 || !mVScroll.Visible) return;
            int visible = Math.Max(1, RowsArea.Height / RowHeight);
            if (i < mVScroll.Value) mVScroll.Value = i;
            else if (i >= mVScroll.Value + visible) mVScroll.Value = Math.Min(mVScroll.Maximum, i - visible + 1);
        }

        // ---- painting ----

        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateLayoutNow();
            Graphics g = e.Graphics;
            Rectangle area = RowsArea;
            int rowHeight = RowHeight;
            int scrollX = ScrollX;

            Region oldClip = g.Clip;
            g.SetClip(area);
            int first = FirstVisibleRow;
            for (int i = first; i < mRows.Count; i++)
            {
                Rectangle row = RowBounds(i);
                if (row.Top >= area.Bottom) break;
                PaintRow(g, mRows[i], row, scrollX);
                if (GridRowLines && GridLinesColor != Color.Transparent)
                {
                    using (Pen pen = new Pen(GridLinesColor)) g.DrawLine(pen, area.Left, row.Bottom - 1, area.Right, row.Bottom - 1);
                }
            }
            if (GridColumnLines && mColumnWidths.Length > 1 && ColumnsVisible && GridLinesColor != Color.Transparent)
            {
                using (Pen pen = new Pen(GridLinesColor))
                {
                    int x = area.Left - scrollX;
                    for (int c = 0; c < mColumnWidths.Length - 1; c++)
                    {
                        x += mColumnWidths[c];
                        g.DrawLine(pen, x - 1, area.Top, x - 1, area.Bottom);
                    }
                }
            }
            if (mDragNode != null && !mDropMarker.IsEmpty)
            {
                using (Pen pen = new Pen(mDropAllowed ? SystemColors.HotTrack : Color.Red, 2)) g.DrawRectangle(pen, mDropMarker);
            }
            g.Clip = oldClip;

            if (HeaderArea > 0) PaintHeader(g, scrollX);
            if (mVScroll.Visible && mHScroll.Visible)
            {
                g.FillRectangle(SystemBrushes.Control, mVScroll.Left, mHScroll.Top, mVScroll.Width, mHScroll.Height);
            }
            PaintBorder(g);
            base.OnPaint(e);
        }

        private void PaintBorder(Graphics g)
        {
            Rectangle r = ClientRectangle;
            if (mBorderStyle == BorderStyle.FixedSingle) ControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            else if (mBorderStyle == BorderStyle.Fixed3D) ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
        }

        private void PaintHeader(Graphics g, int scrollX)
        {
            int b = BorderWidth;
            Rectangle header = new Rectangle(b, b, ClientSize.Width - 2 * b, HeaderHeight);
            g.FillRectangle(SystemBrushes.Control, header);
            Region oldClip = g.Clip;
            g.SetClip(header);
            int x = b - scrollX;
            for (int c = 0; c < Columns.Count && c < mColumnWidths.Length; c++)
            {
                Rectangle r = new Rectangle(x, b, mColumnWidths[c], HeaderHeight);
                ControlPaint.DrawBorder3D(g, r, c == mPressedColumn ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
                Rectangle tr = new Rectangle(r.X + 4, r.Y, r.Width - 8, r.Height);
                ColumnHeader col = Columns[c];
                if (col.Image != null)
                {
                    Size s = col.Image.Size.Height > HeaderHeight - 4 ? new Size(HeaderHeight - 4, HeaderHeight - 4) : col.Image.Size;
                    g.DrawImage(col.Image, r.Right - s.Width - 4, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height);
                    tr.Width -= s.Width + 4;
                }
                TextRenderer.DrawText(g, col.Text, Font, tr, SystemColors.ControlText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
                x += mColumnWidths[c];
            }
            g.Clip = oldClip;
        }

        private void PaintRow(Graphics g, Node node, Rectangle row, int scrollX)
        {
            bool selected = SelectedNodes.Contains(node);
            Color textColor = ForeColor;
            ElementStyle style = node.Style ?? mNodeStyle;
            if (style != null)
            {
                Color c = style.GetTextColor();
                if (!c.IsEmpty) textColor = c;
                Color back = style.GetBackColor();
                if (!back.IsEmpty && back != Color.Transparent) using (Brush br = new SolidBrush(back)) g.FillRectangle(br, row);
            }
            Font font = style != null && style.Font != null ? style.Font : Font;

            // Cell rectangles.
            int cellCount = Columns.Count > 0 ? Math.Min(node.Cells.Count, Columns.Count) : node.Cells.Count;
            Rectangle[] cells = new Rectangle[cellCount];
            int x = row.Left - scrollX;
            for (int c = 0; c < cellCount; c++)
            {
                int w = Columns.Count > 0 ? mColumnWidths[c] : MeasureCell(node, c) + (c > 0 ? 8 : 0);
                cells[c] = new Rectangle(x, row.Top, w, row.Height);
                x += w;
            }

            if (selected)
            {
                Color sel = Focused ? Color.FromArgb(153, 201, 255) : Color.FromArgb(212, 230, 250);
                Rectangle selRect;
                if (SelectionBoxStyle == eSelectionStyle.FullRowSelect || Columns.Count > 0)
                {
                    selRect = row;
                }
                else
                {
                    int left = row.Left - scrollX + FirstCellLead(node) - (node.Image != null ? ImageSize(node.Image).Width + 3 : 0);
                    int right = cellCount > 0 ? cells[cellCount - 1].Right : left;
                    selRect = new Rectangle(left, row.Top + 1, Math.Max(0, right - left), row.Height - 2);
                }
                using (Brush br = new SolidBrush(sel)) g.FillRectangle(br, selRect);
                if (Focused && node == mSelectedNode)
                {
                    using (Pen pen = new Pen(Color.FromArgb(51, 153, 255))) g.DrawRectangle(pen, selRect.X, selRect.Y, selRect.Width - 1, selRect.Height - 1);
                }
            }

            // Expand button.
            if (HasVisibleChildren(node)) PaintExpandButton(g, ExpandButtonBounds(node, row), node.Expanded);

            for (int c = 0; c < cellCount; c++)
            {
                Rectangle r = cells[c];
                Cell cell = node.Cells[c];
                int tx = r.X + 3;
                if (c == 0)
                {
                    tx = r.X + node.Level * Indent + ExpandSlot;
                    if (node.Image != null)
                    {
                        Size s = ImageSize(node.Image);
                        g.DrawImage(node.Image, tx, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height);
                        tx += s.Width + 3;
                    }
                }
                if (cell.Image != null)
                {
                    Size s = ImageSize(cell.Image);
                    g.DrawImage(cell.Image, tx, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height);
                    tx += s.Width + 3;
                }
                Rectangle tr = new Rectangle(tx, r.Y, Math.Max(0, r.Right - tx - 2), r.Height);
                Color cellColor = textColor;
                if (cell.StyleNormal != null && !cell.StyleNormal.GetTextColor().IsEmpty) cellColor = cell.StyleNormal.GetTextColor();
                TextRenderer.DrawText(g, cell.Text, font, tr, Enabled ? cellColor : SystemColors.GrayText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
        }

        private void PaintExpandButton(Graphics g, Rectangle r, bool expanded)
        {
            // In this stub, Image draws the same grey triangle as Triangle, and Ellipse falls
            // through to the same plus and minus box as Rectangle. DevComponents AdvTree draws
            // expand images and round buttons for these types.
            if (ExpandButtonType == eExpandButtonType.Triangle || ExpandButtonType == eExpandButtonType.Image)
            {
                Point[] pts = expanded
                    ? new[] { new Point(r.Left, r.Top + 2), new Point(r.Right, r.Top + 2), new Point(r.Left + r.Width / 2, r.Bottom - 1) }
                    : new[] { new Point(r.Left + 2, r.Top), new Point(r.Right - 1, r.Top + r.Height / 2), new Point(r.Left + 2, r.Bottom) };
                g.FillPolygon(expanded ? Brushes.DimGray : Brushes.Gray, pts);
                return;
            }
            g.FillRectangle(Brushes.White, r);
            g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width - 1, r.Height - 1);
            int midY = r.Top + r.Height / 2;
            int midX = r.Left + r.Width / 2;
            g.DrawLine(Pens.Black, r.Left + 2, midY, r.Right - 3, midY);
            if (!expanded) g.DrawLine(Pens.Black, midX, r.Top + 2, midX, r.Bottom - 3);
        }

        // ---- mouse ----

        private int HeaderColumnAt(int x, out bool onEdge)
        {
            onEdge = false;
            int cx = BorderWidth - ScrollX;
            for (int c = 0; c < mColumnWidths.Length; c++)
            {
                int right = cx + mColumnWidths[c];
                if (Math.Abs(x - right) <= 3)
                {
                    onEdge = true;
                    return c;
                }
                if (x >= cx && x < right) return c;
                cx = right;
            }
            return -1;
        }

        private bool InHeader(Point p)
        {
            int b = BorderWidth;
            return HeaderArea > 0 && p.Y >= b && p.Y < b + HeaderHeight;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            UpdateLayoutNow();
            if (CanFocus && !Focused) Focus();
            mMouseDownNode = null;
            mMouseDownPoint = e.Location;
            if (InHeader(e.Location))
            {
                bool edge;
                int c = HeaderColumnAt(e.X, out edge);
                if (e.Button == MouseButtons.Left && c >= 0)
                {
                    if (edge)
                    {
                        mResizingColumn = c;
                        mResizeStartX = e.X;
                        mResizeStartWidth = mColumnWidths[c];
                    }
                    else
                    {
                        mPressedColumn = c;
                        Invalidate();
                    }
                }
                // A press on the column header belongs to the header: it is not raised as the
                // tree's MouseDown, so a form that starts a drag there does not swallow the click.
                return;
            }

            Node node = GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                int rowIndex = mRows.IndexOf(node);
                Rectangle expander = ExpandButtonBounds(node, RowBounds(rowIndex));
                expander.Inflate(3, 3);
                if (e.Button == MouseButtons.Left && HasVisibleChildren(node) && expander.Contains(e.Location))
                {
                    ToggleNode(node, eTreeAction.Mouse);
                    base.OnMouseDown(e);
                    return;
                }
                mMouseDownNode = node;
                if (e.Button == MouseButtons.Left) ClickSelect(node);
                else if (!SelectedNodes.Contains(node)) SelectNode(node, eTreeAction.Mouse);
                if (NodeMouseDown != null) NodeMouseDown(this, new TreeNodeMouseEventArgs(node, e.Button, e.Clicks, e.Delta, e.X, e.Y));
            }
            base.OnMouseDown(e);
        }

        private void ClickSelect(Node node)
        {
            Keys mods = ModifierKeys;
            if (MultiSelect && (mods & Keys.Control) != 0)
            {
                if (SelectedNodes.Contains(node)) SelectedNodes.RemoveSilently(node);
                else SelectedNodes.AddSilently(node);
                mSelectedNode = SelectedNodes.Contains(node) ? node : (SelectedNodes.Count > 0 ? SelectedNodes[SelectedNodes.Count - 1] : null);
                mAnchorNode = node;
                Invalidate();
                RaiseSelectionChanged(node, eTreeAction.Mouse);
            }
            else if (MultiSelect && (mods & Keys.Shift) != 0 && mAnchorNode != null)
            {
                SelectRange(mAnchorNode, node, eTreeAction.Mouse);
            }
            else if (SelectedNodes.Count > 1 && SelectedNodes.Contains(node))
            {
                // A plain click on one of several selected nodes keeps them (it may start a drag);
                // the selection narrows to the node on mouse up.
                mSelectedNode = node;
                Invalidate();
            }
            else
            {
                SelectNode(node, eTreeAction.Mouse);
            }
        }

        private void SelectRange(Node from, Node to, eTreeAction action)
        {
            int a = mRows.IndexOf(from);
            int b = mRows.IndexOf(to);
            if (a < 0 || b < 0)
            {
                SelectNode(to, action);
                return;
            }
            SelectedNodes.ClearSilently();
            for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) SelectedNodes.AddSilently(mRows[i]);
            mSelectedNode = to;
            to.EnsureVisible();
            Invalidate();
            RaiseSelectionChanged(to, action);
        }

        private void ToggleNode(Node node, eTreeAction action)
        {
            node.Expanded = !node.Expanded;
            AdvTreeNodeEventArgs args = new AdvTreeNodeEventArgs(action, node);
            if (node.Expanded) { if (AfterExpand != null) AfterExpand(this, args); }
            else if (AfterCollapse != null) AfterCollapse(this, args);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mResizingColumn >= 0 && mResizingColumn < Columns.Count)
            {
                ColumnHeader c = Columns[mResizingColumn];
                c.Width.Relative = 0;
                c.Width.AutoSize = false;
                c.Width.Absolute = Math.Max(Math.Max(8, c.MinimumWidth), mResizeStartWidth + e.X - mResizeStartX);
                return;
            }
            if (InHeader(e.Location))
            {
                bool edge;
                HeaderColumnAt(e.X, out edge);
                Cursor = edge ? Cursors.VSplit : Cursors.Default;
            }
            else if (mDragNode == null && Cursor == Cursors.VSplit) Cursor = Cursors.Default;

            if (mDragNode != null)
            {
                UpdateDrag(e.Location);
                return;
            }
            if (e.Button == MouseButtons.Left && mMouseDownNode != null && DragDropEnabled)
            {
                Size drag = SystemInformation.DragSize;
                if (Math.Abs(e.X - mMouseDownPoint.X) > drag.Width || Math.Abs(e.Y - mMouseDownPoint.Y) > drag.Height)
                {
                    mDragNode = mMouseDownNode;
                    UpdateDrag(e.Location);
                    return;
                }
            }

            Node node = GetNodeAt(e.X, e.Y);
            if (node != mHoverNode)
            {
                mHoverNode = node;
                mHoverTimer.Stop();
                if (node != null) mHoverTimer.Start();
            }
            mHoverPoint = e.Location;
        }

        private void HoverTimer_Tick(object sender, EventArgs e)
        {
            mHoverTimer.Stop();
            if (mHoverNode != null && NodeMouseHover != null && mDragNode == null)
                NodeMouseHover(this, new TreeNodeMouseEventArgs(mHoverNode, MouseButtons.None, 0, 0, mHoverPoint.X, mHoverPoint.Y));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mHoverTimer.Stop();
            mHoverNode = null;
            if (Cursor == Cursors.VSplit) Cursor = Cursors.Default;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (mResizingColumn >= 0)
            {
                mResizingColumn = -1;
                base.OnMouseUp(e);
                return;
            }
            if (mPressedColumn >= 0)
            {
                int pressed = mPressedColumn;
                mPressedColumn = -1;
                Invalidate();
                bool edge;
                if (InHeader(e.Location) && HeaderColumnAt(e.X, out edge) == pressed && pressed < Columns.Count) Columns[pressed].RaiseClick();
                base.OnMouseUp(e);
                return;
            }
            if (mDragNode != null)
            {
                FinishDrag();
                base.OnMouseUp(e);
                return;
            }
            Node node = GetNodeAt(e.X, e.Y);
            if (node != null && node == mMouseDownNode)
            {
                if (e.Button == MouseButtons.Left && SelectedNodes.Count > 1 && (ModifierKeys & (Keys.Control | Keys.Shift)) == 0)
                    SelectNode(node, eTreeAction.Mouse);
                TreeNodeMouseEventArgs args = new TreeNodeMouseEventArgs(node, e.Button, e.Clicks, e.Delta, e.X, e.Y);
                if (NodeMouseUp != null) NodeMouseUp(this, args);
                if (NodeClick != null) NodeClick(this, args);
            }
            mMouseDownNode = null;
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            Node node = InHeader(e.Location) ? null : GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                if (e.Button == MouseButtons.Left && HasVisibleChildren(node)) ToggleNode(node, eTreeAction.Mouse);
                if (NodeDoubleClick != null) NodeDoubleClick(this, new TreeNodeMouseEventArgs(node, e.Button, e.Clicks, e.Delta, e.X, e.Y));
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!mVScroll.Visible) return;
            int v = mVScroll.Value - Math.Sign(e.Delta) * 3;
            int max = Math.Max(0, mVScroll.Maximum - mVScroll.LargeChange + 1);
            mVScroll.Value = Math.Max(0, Math.Min(max, v));
        }

        // ---- node drag and drop inside the tree ----

        private static bool IsInside(Node node, Node ancestor)
        {
            for (Node n = node; n != null; n = n.Parent) if (n == ancestor) return true;
            return false;
        }

        private void UpdateDrag(Point p)
        {
            mDropParent = null;
            mDropIndex = -1;
            mDropAllowed = false;
            mDropMarker = Rectangle.Empty;
            Node target = GetNodeAt(p.X, p.Y);
            if (target != null && !IsInside(target, mDragNode))
            {
                Rectangle row = GetNodeBounds(target);
                int quarter = row.Height / 4;
                if (p.Y < row.Top + quarter)
                {
                    mDropParent = target.Parent;
                    mDropIndex = target.Index;
                    mDropMarker = new Rectangle(row.Left, row.Top - 1, row.Width - 1, 2);
                }
                else if (p.Y >= row.Bottom - quarter && !(target.Expanded && HasVisibleChildren(target)))
                {
                    mDropParent = target.Parent;
                    mDropIndex = target.Index + 1;
                    mDropMarker = new Rectangle(row.Left, row.Bottom - 1, row.Width - 1, 2);
                }
                else
                {
                    mDropParent = target;
                    mDropIndex = target.Nodes.Count;
                    mDropMarker = new Rectangle(row.Left, row.Top, row.Width - 1, row.Height - 1);
                }
                // Moving within the same parent: the index counts without the dragged node.
                if (mDropParent == mDragNode.Parent && mDragNode.TreeControl == this && mDragNode.Index < mDropIndex
                    && (mDropParent != null || mDragNode.Parent == null)) mDropIndex--;
                TreeDragFeedbackEventArgs args = new TreeDragFeedbackEventArgs(mDragNode, mDropParent, mDropIndex);
                if (NodeDragFeedback != null) NodeDragFeedback(this, args);
                mDropAllowed = args.AllowDrop;
            }
            Cursor = mDropAllowed ? Cursors.Default : Cursors.No;
            Invalidate();
        }

        private void FinishDrag()
        {
            Node node = mDragNode;
            mDragNode = null;
            mMouseDownNode = null;
            Cursor = Cursors.Default;
            mDropMarker = Rectangle.Empty;
            Invalidate();
            if (!mDropAllowed || node == null || mDropIndex < 0) return;
            Node oldParent = node.Parent;
            Node newParent = mDropParent;
            TreeDragDropEventArgs before = new TreeDragDropEventArgs(eTreeAction.Mouse, node, oldParent, newParent);
            if (BeforeNodeDrop != null) BeforeNodeDrop(this, before);
            if (before.Cancel) return;
            BeginUpdate();
            try
            {
                node.Remove();
                NodeCollection target = newParent != null ? newParent.Nodes : Nodes;
                target.Insert(Math.Max(0, Math.Min(mDropIndex, target.Count)), node);
                if (newParent != null) newParent.Expanded = true;
            }
            finally
            {
                EndUpdate();
            }
            SelectNode(node, eTreeAction.Mouse);
            if (AfterNodeDrop != null) AfterNodeDrop(this, new TreeDragDropEventArgs(eTreeAction.Mouse, node, oldParent, newParent));
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        // ---- keyboard ----

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            UpdateLayoutNow();
            if (mRows.Count == 0) return;
            int current = mSelectedNode == null ? -1 : mRows.IndexOf(mSelectedNode);
            int page = Math.Max(1, RowsArea.Height / RowHeight);
            int next = current;
            switch (e.KeyCode)
            {
                case Keys.Up: next = current < 0 ? 0 : Math.Max(0, current - 1); break;
                case Keys.Down: next = Math.Min(mRows.Count - 1, current + 1); break;
                case Keys.Home: next = 0; break;
                case Keys.End: next = mRows.Count - 1; break;
                case Keys.PageUp: next = Math.Max(0, current - page); break;
                case Keys.PageDown: next = Math.Min(mRows.Count - 1, Math.Max(0, current) + page); break;
                case Keys.Left:
                    if (mSelectedNode != null)
                    {
                        if (mSelectedNode.Expanded && HasVisibleChildren(mSelectedNode)) ToggleNode(mSelectedNode, eTreeAction.Keyboard);
                        else if (mSelectedNode.Parent != null) SelectNode(mSelectedNode.Parent, eTreeAction.Keyboard);
                    }
                    e.Handled = true;
                    return;
                case Keys.Right:
                    if (mSelectedNode != null && HasVisibleChildren(mSelectedNode))
                    {
                        if (!mSelectedNode.Expanded) ToggleNode(mSelectedNode, eTreeAction.Keyboard);
                        else SelectNode(mSelectedNode.Nodes.FirstOrDefault(n => n.Visible), eTreeAction.Keyboard);
                    }
                    e.Handled = true;
                    return;
                default:
                    return;
            }
            if (next < 0 || next == current) return;
            if (MultiSelect && e.Shift && mAnchorNode != null) SelectRange(mAnchorNode, mRows[next], eTreeAction.Keyboard);
            else SelectNode(mRows[next], eTreeAction.Keyboard);
            e.Handled = true;
        }

        // ---- misc ----

        /// <summary>Raises AfterCellEditComplete (for a cell whose text was edited).</summary>
        protected virtual void OnAfterCellEditComplete(CellEditEventArgs e)
        {
            if (AfterCellEditComplete != null) AfterCellEditComplete(this, e);
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) mHoverTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
