// Stand-in for DevComponents DotNetBar: the bar items (BaseItem, ButtonItem, LabelItem, the item
// containers) and the controls that show them (Bar, RibbonBar, RibbonPanel, ContextMenuBar), plus
// SuperTooltip. Items are components, not controls: a bar shows them as ToolStrip items, and an
// item's SubItems open as a drop-down menu (also through PopupMenu).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class PopupOpenEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    /// <summary>Holds the delegate of the popup-open event.</summary>
    public class DotNetBarManager : Component
    {
        public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);
    }

    /// <summary>The sub-items of an item, or the items of a bar.</summary>
    public class BaseItemCollection : Collection<BaseItem>
    {
        private readonly BaseItem mOwnerItem;
        internal event EventHandler Changed;

        public BaseItemCollection() { }
        internal BaseItemCollection(BaseItem owner) { mOwnerItem = owner; }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items) Add(item);
        }

        public BaseItem this[string name]
        {
            get
            {
                foreach (BaseItem item in this) if (item.Name == name) return item;
                return null;
            }
        }

        public bool Contains(string name) { return this[name] != null; }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            item.Parent = mOwnerItem;
            OnChanged();
        }

        protected override void SetItem(int index, BaseItem item)
        {
            base.SetItem(index, item);
            item.Parent = mOwnerItem;
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            foreach (BaseItem item in this) item.Parent = null;
            base.ClearItems();
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
            // An item on a bar shows whether it has sub-items, so the bar that shows it builds again.
            Bar bar = mOwnerItem != null && mOwnerItem.View != null && mOwnerItem.View.Owner != null ? mOwnerItem.View.Owner.Parent as Bar : null;
            if (bar != null) bar.RecalcLayout();
        }
    }

    /// <summary>The base of every bar item.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BaseItem : Component
    {
        private string mText = "";
        private bool mEnabled = true;
        private bool mVisible = true;
        private string mTooltip = "";
        private Image mImage;
        // The ToolStrip item that shows this item now (the last one built).
        internal ToolStripItem View;

        public BaseItem()
        {
            SubItems = new BaseItemCollection(this);
        }

        public BaseItem(string name) : this() { Name = name; }

        public BaseItem(string name, string text) : this() { Name = name; Text = text; }

        public string Name { get; set; }
        public object Tag { get; set; }
        public object CommandParameter { get; set; }
        /// <summary>
        /// GlobalItem, CanCustomize and Stretch are only stored in this stub and nothing here reads
        /// them, while DotNetBar uses them in customization and layout.
        /// </summary>
        public bool GlobalItem { get; set; } = true;
        public bool CanCustomize { get; set; } = true;
        public bool BeginGroup { get; set; }
        public bool Stretch { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public string Key { get; set; }
        public BaseItem Parent { get; internal set; }
        public BaseItemCollection SubItems { get; }

        public string Text
        {
            get { return mText; }
            set { mText = value ?? ""; if (View != null) View.Text = mText; }
        }

        public bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; if (View != null) View.Enabled = value; }
        }

        public bool Visible
        {
            get { return mVisible; }
            set { mVisible = value; if (View != null) View.Available = value; }
        }

        public string Tooltip
        {
            get { return mTooltip; }
            set { mTooltip = value ?? ""; if (View != null) View.ToolTipText = mTooltip; }
        }

        public Image Image
        {
            get { return mImage; }
            set { mImage = value; if (View != null) View.Image = value; }
        }

        public event EventHandler Click;

        /// <summary>Raises Click, as a mouse click on the item does.</summary>
        public void RaiseClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null) Click(this, e);
        }

        // Builds the ToolStrip item(s) that show this item; containers add their children inline.
        internal virtual void AddViews(ToolStripItemCollection target, bool inMenu, bool imageOnTop)
        {
            if (inMenu && BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
            ToolStripItem view = CreateView(inMenu, imageOnTop);
            if (view == null) return;
            if (!inMenu && BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
            view.Name = Name;
            view.Text = Text;
            view.Image = Image;
            view.Enabled = Enabled;
            view.Available = Visible;
            view.ToolTipText = Tooltip;
            view.Tag = this;
            View = view;
            target.Add(view);
        }

        internal virtual ToolStripItem CreateView(bool inMenu, bool imageOnTop)
        {
            return inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripLabel();
        }

        internal static void FillItems(ToolStripItemCollection target, BaseItemCollection items, bool inMenu, bool imageOnTop)
        {
            target.Clear();
            foreach (BaseItem item in items) item.AddViews(target, inMenu, imageOnTop);
        }
    }

    /// <summary>A button item: clicks, checks, and opens its SubItems as a popup menu.</summary>
    public class ButtonItem : BaseItem
    {
        private bool mChecked;
        private ToolStripDropDownMenu mPopup;

        public ButtonItem() { }
        public ButtonItem(string name) : base(name) { }
        public ButtonItem(string name, string text) : base(name, text) { }

        public bool AutoCheckOnClick { get; set; }
        /// <summary>
        /// ButtonStyle, ColorTable, the image paddings, SubItemsExpandWidth and HotTrackingStyle
        /// are only stored in this stub; the ToolStrip items built from the button keep their
        /// default look, whereas DotNetBar draws the button according to these settings.
        /// </summary>
        public eButtonStyle ButtonStyle { get; set; }
        public eButtonColor ColorTable { get; set; }
        public Size FixedSize { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public int ImagePaddingVertical { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public int SubItemsExpandWidth { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public bool ShowSubItems { get; set; } = true;

        public bool Checked
        {
            get { return mChecked; }
            set
            {
                if (mChecked == value) return;
                mChecked = value;
                ToolStripButton button = View as ToolStripButton;
                if (button != null) button.Checked = value;
                ToolStripMenuItem menu = View as ToolStripMenuItem;
                if (menu != null) menu.Checked = value;
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckedChanged;
        public event DotNetBarManager.PopupOpenEventHandler PopupOpen;

        /// <summary>The size the item takes on its bar.</summary>
        public Size Size
        {
            get
            {
                if (View != null && View.Owner != null) return View.Size;
                int w = FixedSize.Width > 0 ? FixedSize.Width : TextRenderer.MeasureText(Text, SystemFonts.MenuFont).Width + 16;
                int h = FixedSize.Height > 0 ? FixedSize.Height : (ImagePosition == eImagePosition.Top ? 66 : 22);
                return new Size(w, h);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (AutoCheckOnClick) Checked = !Checked;
            base.OnClick(e);
        }

        /// <summary>Opens the sub-items as a popup menu at a screen point.</summary>
        public void PopupMenu(Point screenLocation)
        {
            GetPopup().Show(screenLocation);
        }

        public void PopupMenu(int x, int y)
        {
            PopupMenu(new Point(x, y));
        }

        // The drop-down that shows the sub-items; it is filled each time it opens, after the
        // PopupOpen event, which may cancel it.
        internal ToolStripDropDownMenu GetPopup()
        {
            if (mPopup == null)
            {
                mPopup = new ContextMenuStrip();
                mPopup.Opening += Popup_Opening;
            }
            return mPopup;
        }

        private void Popup_Opening(object sender, CancelEventArgs e)
        {
            PopupOpenEventArgs args = new PopupOpenEventArgs();
            if (PopupOpen != null) PopupOpen(this, args);
            if (args.Cancel)
            {
                e.Cancel = true;
                return;
            }
            FillItems(mPopup.Items, SubItems, true, false);
            bool any = false;
            foreach (ToolStripItem item in mPopup.Items) if (item.Available && !(item is ToolStripSeparator)) any = true;
            if (!any) e.Cancel = true;
        }

        internal override ToolStripItem CreateView(bool inMenu, bool imageOnTop)
        {
            ToolStripItem view;
            bool hasSubItems = SubItems.Count > 0 || PopupOpen != null;
            if (inMenu)
            {
                ToolStripMenuItem menu = new ToolStripMenuItem();
                menu.Checked = Checked;
                if (hasSubItems)
                {
                    // Filled now too, so the menu item shows its arrow and opens on hover.
                    menu.DropDown = GetPopup();
                    FillItems(mPopup.Items, SubItems, true, false);
                }
                else
                {
                    menu.Click += delegate { RaiseClick(); };
                }
                view = menu;
            }
            else if (hasSubItems && ShowSubItems)
            {
                // Filled now too: Mono opens the drop-down of a bar's button only when it has items.
                FillItems(GetPopup().Items, SubItems, true, false);
                if (AutoExpandOnClick)
                {
                    ToolStripDropDownButton drop = new ToolStripDropDownButton();
                    drop.DropDown = GetPopup();
                    drop.Click += delegate { RaiseClick(); };
                    view = drop;
                }
                else
                {
                    ToolStripSplitButton split = new ToolStripSplitButton();
                    split.DropDown = GetPopup();
                    split.ButtonClick += delegate { RaiseClick(); };
                    view = split;
                }
            }
            else
            {
                ToolStripButton button = new ToolStripButton();
                button.Checked = Checked;
                button.Click += delegate { RaiseClick(); };
                view = button;
            }
            if (!inMenu)
            {
                view.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                if (imageOnTop || ImagePosition == eImagePosition.Top)
                {
                    view.TextImageRelation = TextImageRelation.ImageAboveText;
                    view.ImageScaling = ToolStripItemImageScaling.None;
                }
                else if (ImagePosition == eImagePosition.Right) view.TextImageRelation = TextImageRelation.TextBeforeImage;
                if (FixedSize.Width > 0)
                {
                    view.AutoSize = false;
                    view.Width = FixedSize.Width;
                    view.Height = FixedSize.Height > 0 ? FixedSize.Height : 66;
                }
                if (string.IsNullOrEmpty(Text) && Image != null) view.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }
            return view;
        }
    }

    /// <summary>The round application button of the ribbon.</summary>
    public class Office2007StartButton : ButtonItem
    {
    }

    /// <summary>A text label item.</summary>
    public class LabelItem : BaseItem
    {
        public LabelItem() { }
        public LabelItem(string name, string text) : base(name, text) { }

        /// <summary>
        /// The border and padding settings are only stored in this stub; a label is shown as a
        /// plain ToolStripLabel or a disabled menu item, while DotNetBar draws the border and
        /// padding.
        /// </summary>
        public eBorderSide BorderSide { get; set; }
        public eBorderType BorderType { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }

        internal override ToolStripItem CreateView(bool inMenu, bool imageOnTop)
        {
            if (inMenu)
            {
                ToolStripMenuItem menu = new ToolStripMenuItem();
                menu.Enabled = false;
                return menu;
            }
            return new ToolStripLabel();
        }
    }

    /// <summary>An item with a text and a tag; frmSurveyPreview fills a ComboBoxEx with these,
    /// which shows their Text.</summary>
    public class ComboBoxItem : BaseItem
    {
        public ComboBoxItem() { }
        public ComboBoxItem(string name, string text) : base(name, text) { }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>Groups items; they are shown in place, one after another.</summary>
    public class ItemContainer : BaseItem
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        /// <summary>
        /// Alignment, spacing, orientation and minimum size are only stored in this stub. The
        /// children are always added flat into the bar or menu, so on a bar a vertical container
        /// still lays its items out along the bar, unlike in DotNetBar.
        /// </summary>
        public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; }
        public int ItemSpacing { get; set; }
        public eOrientation LayoutOrientation { get; set; }
        public Size MinimumSize { get; set; }

        internal override void AddViews(ToolStripItemCollection target, bool inMenu, bool imageOnTop)
        {
            if (!Visible) return;
            if (BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
            foreach (BaseItem item in SubItems) item.AddViews(target, inMenu, imageOnTop);
        }
    }

    public class GalleryContainer : ItemContainer
    {
        /// <summary>
        /// These gallery settings are only stored in this stub; the gallery shows its items inline,
        /// with no scrolling gallery and no gallery popup as in DotNetBar.
        /// </summary>
        public bool EnableGalleryPopup { get; set; }
        public bool MultiLine { get; set; }
        public bool PopupUsesStandardScrollbars { get; set; }
    }

    /// <summary>The quick-access-toolbar customize item; it shows nothing.</summary>
    public class QatCustomizeItem : BaseItem
    {
        internal override void AddViews(ToolStripItemCollection target, bool inMenu, bool imageOnTop)
        {
        }
    }

    /// <summary>A tool bar: shows its Items in a ToolStrip.</summary>
    [ToolboxItem(true)]
    public class Bar : Control, ISupportInitialize
    {
        private readonly ToolStrip mStrip;
        private bool mInit;

        public Bar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            mStrip = new ToolStrip();
            mStrip.Dock = DockStyle.Fill;
            mStrip.GripStyle = ToolStripGripStyle.Hidden;
            mStrip.CanOverflow = true;
            mStrip.BackColor = Color.Transparent;
            Controls.Add(mStrip);
            Items = new BaseItemCollection();
            Items.Changed += delegate { RefreshItems(); };
        }

        public Bar(string text) : this() { Text = text; }

        public BaseItemCollection Items { get; }
        /// <summary>
        /// The style, dock side, padding and background settings of a bar are only stored in this
        /// stub; the inner ToolStrip fills the control whatever they are, while DotNetBar lays out
        /// and paints the bar according to them.
        /// </summary>
        public eDotNetBarStyle Style { get; set; }
        public eDockSide DockSide { get; set; }
        public bool Stretch { get; set; }
        public bool AutoHideTabTextAlwaysVisible { get; set; }
        public bool AntiAlias { get; set; }
        public eBarType BarType { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        internal ToolStrip Strip { get { return mStrip; } }

        // Items with their image above the text, as on a ribbon.
        internal virtual bool ImageOnTop { get { return false; } }

        /// <summary>Builds the ToolStrip items again from Items (after items were added or changed).</summary>
        public void RecalcLayout()
        {
            RefreshItems();
        }

        /// <summary>
        /// The argument is ignored: this call, like RecalcLayout, rebuilds every ToolStrip item
        /// from Items.
        /// </summary>
        public void Refresh(bool all)
        {
            RefreshItems();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            mStrip.Font = Font;
            RefreshItems();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            mStrip.Font = Font;
        }

        // The items are built when the bar is shown (their settings are all made by then), and
        // again whenever Items change afterwards.
        private void RefreshItems()
        {
            if (mInit || !IsHandleCreated) return;
            mStrip.SuspendLayout();
            BaseItem.FillItems(mStrip.Items, Items, false, ImageOnTop);
            mStrip.ResumeLayout();
        }

        void ISupportInitialize.BeginInit() { mInit = true; }

        void ISupportInitialize.EndInit()
        {
            mInit = false;
            RefreshItems();
        }
    }

    /// <summary>A ribbon group: its items with their image above the text, its caption below.</summary>
    public class RibbonBar : Bar
    {
        private readonly Label mCaption;

        public RibbonBar()
        {
            mCaption = new Label();
            mCaption.Dock = DockStyle.Bottom;
            mCaption.Height = 16;
            mCaption.TextAlign = ContentAlignment.MiddleCenter;
            mCaption.BackColor = Color.Transparent;
            Controls.Add(mCaption);
            Strip.ImageScalingSize = new Size(32, 32);
        }

        /// <summary>
        /// Only stored in this stub: a ribbon bar here never collapses into a single button when
        /// space runs short, as DotNetBar's does when this is on.
        /// </summary>
        public bool AutoOverflowEnabled { get; set; }
        internal override bool ImageOnTop { get { return true; } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            mCaption.Text = Text;
        }
    }

    /// <summary>The panel of a ribbon tab that holds ribbon bars.</summary>
    public class RibbonPanel : PanelEx
    {
    }

    /// <summary>Holds items that are used as context menus (through ButtonItem.PopupMenu); it is
    /// not shown itself.</summary>
    public class ContextMenuBar : Bar
    {
        public ContextMenuBar()
        {
            base.Visible = false;
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(false);
        }
    }

    /// <summary>The content of a super tooltip.</summary>
    public class SuperTooltipInfo
    {
        public SuperTooltipInfo() { }

        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = headerText;
            FooterText = footerText;
            BodyText = bodyText;
            BodyImage = bodyImage;
            FooterImage = footerImage;
            Color = color;
        }

        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public string BodyText { get; set; }
        public Image BodyImage { get; set; }
        public Image FooterImage { get; set; }
        public eTooltipColor Color { get; set; }

        /// <summary>
        /// Only the body and footer text reach the Windows Forms tooltip; BodyImage, FooterImage
        /// and Color are dropped, whereas DotNetBar draws the images and colour in its own tooltip
        /// window.
        /// </summary>
        internal string GetText()
        {
            string text = BodyText ?? "";
            if (!string.IsNullOrEmpty(FooterText)) text = text + "\r\n" + FooterText;
            return text.TrimEnd('\r', '\n');
        }
    }

    /// <summary>Something that is not a control (a tree node) and asks for its super tooltip: the
    /// tooltip shows over ComponentRectangle (screen coordinates) on DisplayTooltip.</summary>
    public interface ISuperTooltipInfoProvider
    {
        Rectangle ComponentRectangle { get; }
        event EventHandler DisplayTooltip;
        event EventHandler HideTooltip;
    }

    /// <summary>Rich tooltips, shown here as Windows Forms tooltips with the header as title.</summary>
    public class SuperTooltip : Component
    {
        private readonly ToolTip mToolTip = new ToolTip();
        private Control mShownOn;

        public SuperTooltip() { }
        public SuperTooltip(IContainer container) : this() { container.Add(this); }

        /// <summary>
        /// DefaultFont and PositionBelowControl are only stored in this stub; the Windows Forms
        /// ToolTip uses its own font and placement, while DotNetBar applies both.
        /// </summary>
        public Font DefaultFont { get; set; }
        public bool PositionBelowControl { get; set; } = true;

        /// <summary>Sets (or with null removes) the tooltip of a control, an item or a provider.</summary>
        public void SetSuperTooltip(object target, SuperTooltipInfo info)
        {
            Control control = target as Control;
            if (control != null)
            {
                mToolTip.SetToolTip(control, info == null ? null : info.GetText());
                // ToolTipTitle belongs to the single ToolTip, not to a control. So the header set
                // last shows above every control's tooltip, and a control given no header shows
                // the previous one, whereas DotNetBar keeps a header for each target.
                if (info != null && !string.IsNullOrEmpty(info.HeaderText)) mToolTip.ToolTipTitle = info.HeaderText;
                return;
            }
            BaseItem item = target as BaseItem;
            if (item != null)
            {
                item.Tooltip = info == null ? "" : ((string.IsNullOrEmpty(info.HeaderText) ? "" : info.HeaderText + "\r\n") + info.GetText());
                return;
            }
            ISuperTooltipInfoProvider provider = target as ISuperTooltipInfoProvider;
            if (provider != null && info != null)
            {
                provider.DisplayTooltip += (s, e) =>
                {
                    Rectangle r = provider.ComponentRectangle;
                    Form form = Form.ActiveForm;
                    if (form != null) ShowTooltip(info, form, form.PointToClient(new Point(r.Left + 12, r.Bottom + 2)));
                };
                provider.HideTooltip += (s, e) => HideTooltip();
            }
        }

        /// <summary>Shows a tooltip text at a point of a control (used by providers).</summary>
        public void ShowTooltip(SuperTooltipInfo info, Control control, Point clientLocation)
        {
            HideTooltip();
            mToolTip.ToolTipTitle = info.HeaderText ?? "";
            mToolTip.Show(info.GetText(), control, clientLocation);
            mShownOn = control;
        }

        public void HideTooltip()
        {
            if (mShownOn != null && !mShownOn.IsDisposed) mToolTip.Hide(mShownOn);
            mShownOn = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) mToolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
