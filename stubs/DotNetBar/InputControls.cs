// Stand-in for DevComponents DotNetBar: the DotNetBar.Controls namespace (TextBoxX, ComboBoxEx,
// CheckBoxX, GroupPanel, DataGridViewX, ReflectionImage, ComboTree), each on the nearest Windows
// Forms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.Editors;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>A text box; Border and the custom buttons are kept as settings.</summary>
    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public InputButtonSettings ButtonCustom { get; } = new InputButtonSettings();
        public InputButtonSettings ButtonCustom2 { get; } = new InputButtonSettings();
        /// <summary>
        /// WatermarkText is only stored here and this stub never draws it, while the DotNetBar
        /// TextBoxX shows it as hint text while the box is empty.
        /// </summary>
        public string WatermarkText { get; set; }
    }

    /// <summary>A combo box; items may be ComboItems, drawn with their text and image.</summary>
    public class ComboBoxEx : ComboBox
    {
        public object CommandParameter { get; set; }
        public eDotNetBarStyle Style { get; set; }
        /// <summary>
        /// WatermarkText is only stored here and never drawn, while the DotNetBar ComboBoxEx shows
        /// it as hint text while nothing is selected or typed.
        /// </summary>
        public string WatermarkText { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                Rectangle r = e.Bounds;
                ComboItem ci = item as ComboItem;
                if (ci != null && ci.Image != null)
                {
                    int size = Math.Min(r.Height, 16);
                    e.Graphics.DrawImage(ci.Image, r.X + 1, r.Y + (r.Height - size) / 2, size, size);
                    r = new Rectangle(r.X + size + 3, r.Y, r.Width - size - 3, r.Height);
                }
                Color fore = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
                TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font ?? Font, r, fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>A check box; with CheckBoxStyle RadioButton it acts as a radio button among the
    /// radio-style CheckBoxX of the same parent.</summary>
    public class CheckBoxX : CheckBox
    {
        public CheckBoxX()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        public eCheckBoxStyle CheckBoxStyle { get; set; }
        public object CommandParameter { get; set; }
        public object CheckValueChecked { get; set; } = "Y";
        public object CheckValueUnchecked { get; set; } = "N";

        /// <summary>CheckValueChecked when checked, else CheckValueUnchecked; setting one of them
        /// (or a bool) sets Checked.</summary>
        public object CheckValue
        {
            get { return Checked ? CheckValueChecked : CheckValueUnchecked; }
            set
            {
                if (value is bool) Checked = (bool)value;
                else Checked = value != null && CheckValueChecked != null && value.ToString() == CheckValueChecked.ToString();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (CheckBoxStyle == eCheckBoxStyle.RadioButton && Checked)
            {
                // A radio button is not unchecked by clicking it.
                AutoCheck = false;
                base.OnClick(e);
                AutoCheck = true;
                return;
            }
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (CheckBoxStyle == eCheckBoxStyle.RadioButton && Checked && Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    CheckBoxX other = c as CheckBoxX;
                    if (other != null && other != this && other.CheckBoxStyle == eCheckBoxStyle.RadioButton) other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    /// <summary>A group box: a panel with a rounded border and its caption at the top.</summary>
    public class GroupPanel : Panel
    {
        private const int CaptionHeight = 18;

        public GroupPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            Padding = new Padding(3, CaptionHeight + 2, 3, 3);
        }

        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public bool DrawTitleBox { get; set; } = true;

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Color back = Style.GetBackColor();
            if (back.IsEmpty) return;
            Color back2 = Style.BackColor2.IsEmpty ? (Style.BackColor2SchemePart != eColorSchemePart.None ? ColorScheme.GetColor(Style.BackColor2SchemePart) : back) : Style.BackColor2;
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0) return;
            using (LinearGradientBrush brush = new LinearGradientBrush(r, back, back2, Style.BackColorGradientAngle))
            {
                e.Graphics.FillRectangle(brush, r);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            if (r.Width <= 0 || r.Height <= 0) return;
            Color border = !Style.BorderColor.IsEmpty ? Style.BorderColor
                : Style.BorderColorSchemePart != eColorSchemePart.None ? ColorScheme.GetColor(Style.BorderColorSchemePart) : SystemColors.ControlDark;
            using (Pen pen = new Pen(border))
            {
                e.Graphics.DrawRectangle(pen, r);
                if (!string.IsNullOrEmpty(Text)) e.Graphics.DrawLine(pen, 0, CaptionHeight, r.Width, CaptionHeight);
            }
            if (!string.IsNullOrEmpty(Text))
            {
                Color text = Style.GetTextColor();
                if (text.IsEmpty) text = ForeColor;
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
                flags |= Style.TextAlignment == eStyleTextAlignment.Center ? TextFormatFlags.HorizontalCenter
                    : Style.TextAlignment == eStyleTextAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
                TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(3, 0, r.Width - 6, CaptionHeight), text, flags);
            }
        }
    }

    /// <summary>A data grid view.</summary>
    public class DataGridViewX : DataGridView
    {
        /// <summary>
        /// These three settings are only stored and do not change how this grid paints, while in
        /// the DotNetBar DataGridViewX they change how selected headers, the selection and the
        /// select-all corner are painted.
        /// </summary>
        public bool HighlightSelectedColumnHeaders { get; set; } = true;
        public bool PaintEnhancedSelection { get; set; } = true;
        public bool SelectAllSignVisible { get; set; } = true;
    }

    /// <summary>An image (the reflection is not drawn).</summary>
    public class ReflectionImage : PictureBox
    {
        public ReflectionImage()
        {
            SizeMode = PictureBoxSizeMode.CenterImage;
            BackColor = Color.Transparent;
        }

        public bool ReflectionEnabled { get; set; } = true;
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    /// <summary>A combo box whose drop-down is an AdvTree: shows the selected node's text and
    /// image, and raises SelectionChanged when another node is chosen.</summary>
    public class ComboTree : Control
    {
        private readonly global::DevComponents.AdvTree.AdvTree mTree;
        private readonly DropDown mDropDown;
        private readonly ToolStripControlHost mHost;
        private bool mHot;

        public ComboTree()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            mTree = new global::DevComponents.AdvTree.AdvTree();
            mTree.BorderStyle = BorderStyle.None;
            mTree.AfterNodeSelect += Tree_AfterNodeSelect;
            mTree.NodeClick += delegate { mDropDown.Dismiss(); Focus(); };
            mTree.KeyDown += delegate (object s, KeyEventArgs e) { if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape) { mDropDown.Dismiss(); Focus(); } };
            mHost = new ToolStripControlHost(mTree);
            mHost.AutoSize = false;
            mHost.Margin = Padding.Empty;
            mHost.Padding = Padding.Empty;
            mDropDown = new DropDown();
            mDropDown.Padding = Padding.Empty;
            mDropDown.Items.Add(mHost);
            Height = 21;
        }

        /// <summary>
        /// The drop-down, closed as Escape closes it: Mono keeps the keyboard (and the next click) for a
        /// shown drop-down until it is dismissed so, and Close alone leaves them with the hidden one.
        /// </summary>
        private sealed class DropDown : ToolStripDropDown
        {
            public void Dismiss() { if (!ProcessDialogKey(Keys.Escape)) Close(); }
        }

        public global::DevComponents.AdvTree.AdvTree AdvTree { get { return mTree; } }
        public NodeCollection Nodes { get { return mTree.Nodes; } }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonDropDown { get; } = new InputButtonSettings();
        public bool HotTracking { get; set; }
        /// <summary>
        /// KeyboardSearchEnabled is only stored: typing letters here selects no node, since
        /// OnKeyDown reacts only to Up, Down, Alt+Down and F4, while the DotNetBar ComboTree
        /// searches its nodes by the typed text when this is set.
        /// </summary>
        public bool KeyboardSearchEnabled { get; set; }
        public int DropDownWidth { get; set; }
        public int DropDownHeight { get; set; } = 160;

        public eSelectionStyle SelectionBoxStyle
        {
            get { return mTree.SelectionBoxStyle; }
            set { mTree.SelectionBoxStyle = value; }
        }

        public event AdvTreeNodeEventHandler SelectionChanged;

        public Node SelectedNode
        {
            get { return mTree.SelectedNode; }
            set { mTree.SelectedNode = value; }
        }

        public int SelectedIndex
        {
            get { return mTree.SelectedIndex; }
            set { mTree.SelectedIndex = value; }
        }

        private void Tree_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, e);
        }

        /// <summary>Opens the drop-down tree under the box.</summary>
        public void ShowDropDown()
        {
            Size size = new Size(Math.Max(DropDownWidth, Width), DropDownHeight);
            mTree.Font = Font;
            mDropDown.AutoSize = false;
            mDropDown.Size = size;
            mHost.Size = size;
            mTree.Size = size;
            mDropDown.Show(this, new Point(0, Height));
            // The host may place the tree off its item; it fills the drop-down.
            mTree.Bounds = new Rectangle(Point.Empty, size);
            mTree.RecalcLayout();
            if (mTree.SelectedNode != null) mTree.SelectedNode.EnsureVisible();
            mTree.Focus();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button == MouseButtons.Left && ButtonDropDown.Visible) ShowDropDown();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Down && e.Alt || e.KeyCode == Keys.F4) ShowDropDown();
            else if (e.KeyCode == Keys.Down && SelectedIndex < mTree.Nodes.Count - 1) SelectedIndex = SelectedIndex + 1;
            else if (e.KeyCode == Keys.Up && SelectedIndex > 0) SelectedIndex = SelectedIndex - 1;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            return k == Keys.Up || k == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); mHot = true; Invalidate(); }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); mHot = false; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, mHot || Focused ? SystemColors.Highlight : SystemColors.ControlDark, ButtonBorderStyle.Solid);
            int buttonWidth = ButtonDropDown.Visible ? 16 : 0;
            if (buttonWidth > 0)
            {
                Rectangle b = new Rectangle(Width - buttonWidth - 1, 1, buttonWidth, Height - 2);
                ControlPaint.DrawComboButton(e.Graphics, b, Enabled ? ButtonState.Normal : ButtonState.Inactive);
            }
            Node node = SelectedNode;
            if (node == null) return;
            int x = 3;
            if (node.Image != null)
            {
                int size = Math.Min(16, Height - 4);
                e.Graphics.DrawImage(node.Image, x, (Height - size) / 2, size, size);
                x += size + 3;
            }
            Rectangle tr = new Rectangle(x, 0, Width - x - buttonWidth - 2, Height);
            TextRenderer.DrawText(e.Graphics, node.Text, Font, tr, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            if (Focused) ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(x - 1, 3, tr.Width, Height - 6));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The host and the tree are disposed here, so that no finalizer disposes them later.
                if (mDropDown.Visible) mDropDown.Close();
                mDropDown.Items.Clear();
                mHost.Dispose();
                mTree.Dispose();
                mDropDown.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
