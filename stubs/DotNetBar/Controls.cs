// Stand-in for DevComponents DotNetBar: the DotNetBar.* controls (ButtonX, LabelX, PanelEx,
// ExpandableSplitter, TabControl with TabItem and TabControlPanel), each on the nearest Windows
// Forms control. Style settings are kept; the colours are painted where Windows Forms can.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A push button; DialogResult closes a modal form as usual. With SubItems and
    /// AutoExpandOnClick, a click opens them as a popup menu below the button.</summary>
    public class ButtonX : Button
    {
        private readonly ButtonItem mPopupItem = new ButtonItem();
        private ToolTip mToolTip;
        private string mTooltip = "";
        private eImagePosition mImagePosition;

        public ButtonX()
        {
            UseVisualStyleBackColor = true;
        }

        /// <summary>
        /// ColorTable and Style are only stored, so ButtonX keeps the look of a Windows Forms
        /// button. DotNetBar paints ButtonX in the colours of its ColorTable and its style.
        /// </summary>
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public object CommandParameter { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public int SubItemsExpandWidth { get; set; }
        public BaseItemCollection SubItems { get { return mPopupItem.SubItems; } }

        public eImagePosition ImagePosition
        {
            get { return mImagePosition; }
            set
            {
                mImagePosition = value;
                switch (value)
                {
                    case eImagePosition.Right: TextImageRelation = TextImageRelation.TextBeforeImage; break;
                    case eImagePosition.Top: TextImageRelation = TextImageRelation.ImageAboveText; break;
                    case eImagePosition.Bottom: TextImageRelation = TextImageRelation.TextAboveImage; break;
                    default: TextImageRelation = TextImageRelation.ImageBeforeText; break;
                }
            }
        }

        public string Tooltip
        {
            get { return mTooltip; }
            set
            {
                mTooltip = value ?? "";
                if (mToolTip == null) mToolTip = new ToolTip();
                mToolTip.SetToolTip(this, mTooltip);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (AutoExpandOnClick && SubItems.Count > 0)
            {
                mPopupItem.PopupMenu(PointToScreen(new Point(0, Height)));
                return;
            }
            base.OnClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && mToolTip != null) mToolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A text label (text vertically centred, wrapping when WordWrap is set).</summary>
    public class LabelX : Label
    {
        private StringAlignment mTextLineAlignment = StringAlignment.Center;
        private StringAlignment mTextAlignment = StringAlignment.Near;
        private int mPaddingLeft;

        public LabelX()
        {
            TextAlign = ContentAlignment.MiddleLeft;
            AutoEllipsis = false;
        }

        public object CommandParameter { get; set; }
        public bool WordWrap { get; set; }
        /// <summary>
        /// BackgroundStyle is kept but never painted. In DotNetBar, LabelX draws its background and
        /// border from this style.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public int PaddingLeft
        {
            get { return mPaddingLeft; }
            set { mPaddingLeft = value; Padding = new Padding(value, Padding.Top, Padding.Right, Padding.Bottom); }
        }

        public StringAlignment TextLineAlignment
        {
            get { return mTextLineAlignment; }
            set { mTextLineAlignment = value; UpdateAlign(); }
        }

        public StringAlignment TextAlignment
        {
            get { return mTextAlignment; }
            set { mTextAlignment = value; UpdateAlign(); }
        }

        private void UpdateAlign()
        {
            int h = mTextAlignment == StringAlignment.Near ? 0 : mTextAlignment == StringAlignment.Center ? 1 : 2;
            int v = mTextLineAlignment == StringAlignment.Near ? 0 : mTextLineAlignment == StringAlignment.Center ? 1 : 2;
            ContentAlignment[,] map =
            {
                { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight },
                { ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight },
                { ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight }
            };
            TextAlign = map[v, h];
        }
    }

    /// <summary>A panel with a gradient background, a border and a centred text, as its Style says.</summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            Style.Alignment = StringAlignment.Center;
        }

        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
        /// <summary>
        /// StyleMouseOver and StyleMouseDown are kept but never read when painting, so this panel
        /// does not change its look under the mouse or when pressed, unlike DotNetBar's PanelEx.
        /// </summary>
        public ItemStyle StyleMouseOver { get; } = new ItemStyle();
        public ItemStyle StyleMouseDown { get; } = new ItemStyle();

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        /// <summary>
        /// Style's CornerType, CornerDiameter and BackgroundImage are never painted here, so the
        /// panel is always a plain rectangle. DotNetBar draws rounded or diagonal corners when they
        /// are set.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Color c1 = Style.BackColor1.GetColor();
            Color c2 = Style.BackColor2.GetColor();
            if (c1.IsEmpty || BackColor == Color.Transparent)
            {
                base.OnPaintBackground(e);
                return;
            }
            if (c2.IsEmpty) c2 = c1;
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0) return;
            using (LinearGradientBrush brush = new LinearGradientBrush(r, c1, c2, Style.GradientAngle))
            {
                e.Graphics.FillRectangle(brush, r);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            // Every Border value other than None draws the same one-pixel line, and BorderWidth is
            // ignored. DotNetBar draws raised, sunken, double and other borders each in its own
            // way.
            if (Style.Border != eBorderType.None && r.Width > 0 && r.Height > 0)
            {
                Color bc = Style.BorderColor.GetColor();
                if (bc.IsEmpty) bc = SystemColors.ControlDark;
                using (Pen pen = new Pen(bc))
                {
                    eBorderSide sides = Style.BorderSide;
                    if ((sides & eBorderSide.Left) != 0) e.Graphics.DrawLine(pen, 0, 0, 0, r.Height - 1);
                    if ((sides & eBorderSide.Right) != 0) e.Graphics.DrawLine(pen, r.Width - 1, 0, r.Width - 1, r.Height - 1);
                    if ((sides & eBorderSide.Top) != 0) e.Graphics.DrawLine(pen, 0, 0, r.Width - 1, 0);
                    if ((sides & eBorderSide.Bottom) != 0) e.Graphics.DrawLine(pen, 0, r.Height - 1, r.Width - 1, r.Height - 1);
                }
            }
            if (!string.IsNullOrEmpty(Text))
            {
                Color fc = Style.ForeColor.GetColor();
                if (fc.IsEmpty) fc = ForeColor;
                using (StringFormat sf = new StringFormat())
                using (Brush brush = new SolidBrush(fc))
                {
                    sf.Alignment = Style.Alignment;
                    sf.LineAlignment = Style.LineAlignment;
                    e.Graphics.DrawString(Text, Style.Font ?? Font, brush, r, sf);
                }
            }
        }
    }

    /// <summary>A splitter that can also collapse the control it sizes (ExpandableControl).</summary>
    public class ExpandableSplitter : Splitter
    {
        private bool mExpanded = true;

        public ExpandableSplitter()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public bool Expandable { get; set; } = true;
        public Control ExpandableControl { get; set; }
        public eSplitterStyle Style { get; set; }
        /// <summary>
        /// All of these colour and scheme-part settings are only stored. The splitter paints as a
        /// plain Windows Forms Splitter, with no gradient, grip or expand button, unlike
        /// DotNetBar's ExpandableSplitter.
        /// </summary>
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }

        public event EventHandler ExpandedChanged;

        /// <summary>False collapses the ExpandableControl (only when the splitter is Expandable).</summary>
        public bool Expanded
        {
            get { return mExpanded; }
            set
            {
                if (mExpanded == value) return;
                mExpanded = value;
                if (ExpandableControl != null && Expandable) ExpandableControl.Visible = value;
                if (ExpandedChanged != null) ExpandedChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (Expandable) Expanded = !Expanded;
        }
    }

    /// <summary>A tab: its button in the TabControl's strip and the panel it shows.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class TabItem : Component
    {
        private string mText = "";
        private bool mVisible = true;
        internal ToolStripButton Button;

        public TabItem() { }
        public TabItem(IContainer container) : this() { container.Add(this); }

        public string Name { get; set; }
        public object Tag { get; set; }
        public Control AttachedControl { get; set; }
        public TabControl Parent { get; internal set; }

        public string Text
        {
            get { return mText; }
            set { mText = value ?? ""; if (Button != null) Button.Text = mText; }
        }

        public bool Visible
        {
            get { return mVisible; }
            set { mVisible = value; if (Button != null) Button.Available = value; }
        }
    }

    public class TabStripTabChangedEventArgs : EventArgs
    {
        public TabStripTabChangedEventArgs(TabItem oldTab, TabItem newTab)
        {
            OldTab = oldTab;
            NewTab = newTab;
        }

        public TabItem OldTab { get; }
        public TabItem NewTab { get; }
    }

    /// <summary>The strip of tab buttons at the top of a TabControl.</summary>
    [ToolboxItem(false)]
    public class TabStrip : ToolStrip
    {
        public delegate void SelectedTabChangedEventHandler(object sender, TabStripTabChangedEventArgs e);

        public TabStrip()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            Dock = DockStyle.Top;
        }
    }

    public class TabsCollection : Collection<TabItem>
    {
        private readonly TabControl mOwner;
        internal TabsCollection(TabControl owner) { mOwner = owner; }

        protected override void InsertItem(int index, TabItem item)
        {
            base.InsertItem(index, item);
            mOwner.TabAdded(index, item);
        }

        protected override void RemoveItem(int index)
        {
            TabItem item = this[index];
            base.RemoveItem(index);
            mOwner.TabRemoved(item);
        }

        protected override void ClearItems()
        {
            TabItem[] items = new TabItem[Count];
            CopyTo(items, 0);
            base.ClearItems();
            foreach (TabItem item in items) mOwner.TabRemoved(item);
        }
    }

    /// <summary>Tabs: a strip of tab buttons over the TabControlPanels; only the selected tab's
    /// panel is shown.</summary>
    public class TabControl : Control, ISupportInitialize
    {
        private readonly TabStrip mStrip;
        private TabItem mSelectedTab;
        private int mPendingIndex = -1;

        public TabControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            mStrip = new TabStrip();
            Controls.Add(mStrip);
            Tabs = new TabsCollection(this);
        }

        public TabsCollection Tabs { get; }
        public ColorScheme ColorScheme { get; } = new ColorScheme();
        /// <summary>
        /// CanReorderTabs, Style, TabLayoutType and ColorScheme are only stored, and FixedTabSize
        /// is read only for its width. Tabs here are ToolStrip buttons that cannot be dragged into
        /// a new order, whereas DotNetBar draws its own tabs in the chosen style and colour scheme.
        /// </summary>
        public bool CanReorderTabs { get; set; }
        public Size FixedTabSize { get; set; }
        public Font SelectedTabFont { get; set; }
        public eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }
        public event TabStrip.SelectedTabChangedEventHandler SelectedTabChanged;

        public TabItem SelectedTab
        {
            get { return mSelectedTab; }
            set
            {
                if (value == mSelectedTab || (value != null && !Tabs.Contains(value))) return;
                TabItem old = mSelectedTab;
                mSelectedTab = value;
                UpdatePanels();
                if (SelectedTabChanged != null) SelectedTabChanged(this, new TabStripTabChangedEventArgs(old, value));
            }
        }

        public int SelectedTabIndex
        {
            get { return mSelectedTab == null ? -1 : Tabs.IndexOf(mSelectedTab); }
            set
            {
                if (value >= 0 && value < Tabs.Count)
                {
                    mPendingIndex = -1;
                    SelectedTab = Tabs[value];
                }
                else
                {
                    // Set before the tabs are added (as the designer does): applied when they come.
                    mPendingIndex = value;
                }
            }
        }

        internal void TabAdded(int index, TabItem item)
        {
            item.Parent = this;
            ToolStripButton button = new ToolStripButton(item.Text);
            button.Available = item.Visible;
            if (FixedTabSize.Width > 0)
            {
                button.AutoSize = false;
                button.Width = FixedTabSize.Width;
                button.Height = 22;
            }
            button.Click += delegate { SelectedTab = item; };
            item.Button = button;
            mStrip.Items.Insert(Math.Min(index, mStrip.Items.Count), button);
            if (mSelectedTab == null && (mPendingIndex < 0 || mPendingIndex == index)) SelectedTab = item;
            else UpdatePanels();
        }

        internal void TabRemoved(TabItem item)
        {
            if (item.Button != null) mStrip.Items.Remove(item.Button);
            item.Button = null;
            item.Parent = null;
            if (item == mSelectedTab) SelectedTab = Tabs.Count > 0 ? Tabs[0] : null;
        }

        private void UpdatePanels()
        {
            foreach (TabItem tab in Tabs)
            {
                bool selected = tab == mSelectedTab;
                if (tab.Button != null)
                {
                    tab.Button.Checked = selected;
                    tab.Button.Font = selected && SelectedTabFont != null ? SelectedTabFont : mStrip.Font;
                }
                if (tab.AttachedControl != null) tab.AttachedControl.Visible = selected;
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            mStrip.Font = Font;
            UpdatePanels();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            mStrip.Font = Font;
            UpdatePanels();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == mStrip) return;
            e.Control.Dock = DockStyle.Fill;
            mStrip.SendToBack();
            TabControlPanel panel = e.Control as TabControlPanel;
            if (panel != null && panel.TabItem != null) panel.Visible = panel.TabItem == mSelectedTab;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            if (mPendingIndex >= 0 && mPendingIndex < Tabs.Count) SelectedTabIndex = mPendingIndex;
            UpdatePanels();
        }
    }

    /// <summary>The panel a tab shows.</summary>
    public class TabControlPanel : PanelEx
    {
        private TabItem mTabItem;

        public TabControlPanel()
        {
            Style.BackColor1.Color = Color.FromArgb(253, 253, 254);
            Style.BackColor2.Color = Color.FromArgb(157, 188, 227);
            Style.GradientAngle = 90;
        }

        public TabItem TabItem
        {
            get { return mTabItem; }
            set
            {
                mTabItem = value;
                if (value != null) value.AttachedControl = this;
            }
        }
    }
}
