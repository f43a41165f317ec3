// Stand-in for Excel's own window: the add-in's classic command bars (menu popups and toolbar
// buttons that raise Click) or its ribbon (buttons built from the customUI XML, whose callbacks are
// called on the add-in object as Office calls them), and the active workbook's sheets, read only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Label = System.Windows.Forms.Label;

namespace ExcelStandIn
{
    /// <summary>
    /// The host's main window. Construct it with the stand-in Excel application; call ShowCommandBars()
    /// for the classic menus and toolbars (version 11) or SetRibbon(customUiXml, addIn) for the ribbon
    /// (version 12 and later); then Application.Run(window).
    /// </summary>
    public class HostWindow : Form
    {
        private readonly Excel.Application mApp;
        private readonly MenuStrip mMenu = new MenuStrip();
        private readonly ToolStripMenuItem mFileMenu = new ToolStripMenuItem("&File");
        private readonly ToolStripMenuItem mWindowMenu = new ToolStripMenuItem("&Window");
        private readonly FlowLayoutPanel mToolbars = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = true };
        private readonly TabControl mRibbonTabs = new TabControl { Dock = DockStyle.Top, Height = 150, Visible = false };
        private readonly TabControl mSheetTabs = new TabControl { Dock = DockStyle.Fill, Alignment = TabAlignment.Bottom };
        private readonly Label mStatus = new Label { Dock = DockStyle.Bottom, Height = 20, AutoEllipsis = true };
        private readonly Timer mRefreshTimer = new Timer { Interval = 150 };
        private readonly List<ToolStripItem> mAddInMenuItems = new List<ToolStripItem>();
        private bool mShowBars;
        private bool mBuilding;
        private Ribbon mRibbon;

        public HostWindow(Excel.Application application)
        {
            mApp = application;
            Text = "Microsoft Excel";
            Size = new Size(1270, 850);

            ToolStripMenuItem open = new ToolStripMenuItem("&Open...", null, (s, e) => OpenWorkbook());
            ToolStripMenuItem save = new ToolStripMenuItem("&Save", null, (s, e) => Guard(() => { if (mApp.ActiveWorkbook != null) mApp.ActiveWorkbook.Save(); }));
            ToolStripMenuItem close = new ToolStripMenuItem("&Close", null, (s, e) => Guard(() => { if (mApp.ActiveWorkbook != null) mApp.ActiveWorkbook.Close(Type.Missing, Type.Missing, Type.Missing); }));
            ToolStripMenuItem exit = new ToolStripMenuItem("E&xit", null, (s, e) => Close());
            // The File menu in this stub has only Open, Save, Close and Exit, where Excel's File
            // menu also carries New, Save As, Print and many other commands.
            mFileMenu.DropDownItems.AddRange(new ToolStripItem[] { open, save, close, new ToolStripSeparator(), exit });
            mWindowMenu.DropDownOpening += (s, e) => FillWindowMenu();
            mWindowMenu.DropDownItems.Add("(none)");
            mMenu.Items.Add(mFileMenu);
            mMenu.Items.Add(mWindowMenu);

            Controls.Add(mSheetTabs);
            Controls.Add(mStatus);
            Controls.Add(mToolbars);
            Controls.Add(mRibbonTabs);
            Controls.Add(mMenu);
            MainMenuStrip = mMenu;

            mSheetTabs.SelectedIndexChanged += (s, e) => { if (!mBuilding) ActivateSelectedSheet(); };
            mRefreshTimer.Tick += (s, e) => { mRefreshTimer.Stop(); RefreshAll(); };
            mApp.Changed += (s, e) => ScheduleRefresh();
            mApp.CommandBars.Changed += (s, e) => ScheduleRefresh();
            COMAddIn.Disconnected += RemoveRibbon;
            RefreshAll();
        }

        public Excel.Application Application { get { return mApp; } }

        /// <summary>Shows the command bars that the add-in made: its popups on the menu bar and its visible toolbars.</summary>
        public void ShowCommandBars()
        {
            mShowBars = true;
            ScheduleRefresh();
        }

        /// <summary>
        /// Shows the ribbon described by customUI XML (what the add-in's GetCustomUI returned). Its
        /// callbacks (onLoad, loadImage, onAction, getEnabled, getVisible, getLabel, getImage) are
        /// public methods of addIn, found by name and called with an IRibbonControl / IRibbonUI of the
        /// add-in's own interface types, made here at run time.
        /// </summary>
        public void SetRibbon(string customUiXml, object addIn)
        {
            mRibbon = new Ribbon(this, customUiXml, addIn);
            mRibbonTabs.Visible = true;
            mRibbon.Build(mRibbonTabs);
        }

        /// <summary>A disconnected add-in's ribbon goes away.</summary>
        private void RemoveRibbon(object addIn)
        {
            if (mRibbon == null || !mRibbon.IsOf(addIn)) return;
            mRibbon = null;
            mRibbonTabs.TabPages.Clear();
            mRibbonTabs.Visible = false;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel) return;
            foreach (Excel.Workbook wb in new List<Excel.Workbook>(ListWorkbooks()))
            {
                int before = mApp.Workbooks.Count;
                Guard(() => wb.Close(Type.Missing, Type.Missing, Type.Missing));
                if (mApp.Workbooks.Count == before) { e.Cancel = true; return; } // closing was cancelled
            }
        }

        private IEnumerable<Excel.Workbook> ListWorkbooks()
        {
            foreach (Excel.Workbook wb in mApp.Workbooks) yield return wb;
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { MessageBox.Show(e.Message, "Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void OpenWorkbook()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "Excel files (*.xls;*.xml)|*.xls;*.xml|All files|*.*" })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    Guard(() => mApp.Workbooks.Open(dlg.FileName));
            }
        }

        private void FillWindowMenu()
        {
            mWindowMenu.DropDownItems.Clear();
            foreach (Excel.Workbook wb in ListWorkbooks())
            {
                Excel.Workbook book = wb;
                ToolStripMenuItem item = new ToolStripMenuItem(wb.Name, null, (s, e) => Guard(() => book.Activate()));
                item.Checked = wb == mApp.ActiveWorkbook;
                mWindowMenu.DropDownItems.Add(item);
            }
            if (mWindowMenu.DropDownItems.Count == 0) mWindowMenu.DropDownItems.Add("(none)");
        }

        private void ScheduleRefresh()
        {
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                if (IsHandleCreated) BeginInvoke(new MethodInvoker(ScheduleRefresh));
                return;
            }
            mRefreshTimer.Stop();
            mRefreshTimer.Start();
        }

        private void RefreshAll()
        {
            if (mShowBars) BuildCommandBars();
            BuildSheets();
            if (mRibbon != null) mRibbon.Refresh();
        }

        #region command bars
        private void BuildCommandBars()
        {
            foreach (ToolStripItem i in mAddInMenuItems) mMenu.Items.Remove(i);
            mAddInMenuItems.Clear();
            mToolbars.Controls.Clear();
            foreach (CommandBar bar in mApp.CommandBars.Bars)
            {
                if (bar.Type == MsoBarType.msoBarTypeMenuBar)
                {
                    foreach (CommandBarControl c in bar.Controls.Items)
                    {
                        if (!c.Visible) continue;
                        ToolStripItem item = MakeMenuItem(c);
                        mAddInMenuItems.Add(item);
                        mMenu.Items.Insert(mMenu.Items.IndexOf(mWindowMenu), item);
                    }
                }
                else if (bar.Type == MsoBarType.msoBarTypeNormal && bar.Visible && bar.Controls.Count > 0)
                {
                    ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = true };
                    strip.Items.Add(new ToolStripLabel(bar.NameLocal) { ForeColor = SystemColors.GrayText });
                    foreach (CommandBarControl c in bar.Controls.Items)
                    {
                        if (!c.Visible) continue;
                        if (c.BeginGroup) strip.Items.Add(new ToolStripSeparator());
                        strip.Items.Add(MakeToolItem(c));
                    }
                    mToolbars.Controls.Add(strip);
                }
            }
        }

        private static string CaptionOf(CommandBarControl c)
        {
            return c.Caption.Length > 0 ? c.Caption : (c.TooltipText.Length > 0 ? c.TooltipText : "Button " + c.Index);
        }

        private ToolStripItem MakeMenuItem(CommandBarControl c)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(CaptionOf(c)) { Enabled = c.Enabled, ToolTipText = c.TooltipText };
            CommandBarPopup popup = c as CommandBarPopup;
            if (popup != null)
            {
                foreach (CommandBarControl child in popup.Controls.Items)
                {
                    if (!child.Visible) continue;
                    if (child.BeginGroup && item.DropDownItems.Count > 0) item.DropDownItems.Add(new ToolStripSeparator());
                    item.DropDownItems.Add(MakeMenuItem(child));
                }
            }
            else
            {
                CommandBarControl ctl = c;
                item.Click += (s, e) => Guard(() => ctl.Execute());
            }
            return item;
        }

        private ToolStripItem MakeToolItem(CommandBarControl c)
        {
            CommandBarPopup popup = c as CommandBarPopup;
            if (popup != null)
            {
                ToolStripDropDownButton dd = new ToolStripDropDownButton(CaptionOf(c)) { Enabled = c.Enabled, ToolTipText = c.TooltipText };
                foreach (CommandBarControl child in popup.Controls.Items)
                {
                    if (!child.Visible) continue;
                    if (child.BeginGroup && dd.DropDownItems.Count > 0) dd.DropDownItems.Add(new ToolStripSeparator());
                    dd.DropDownItems.Add(MakeMenuItem(child));
                }
                return dd;
            }
            // Toolbar buttons in this stub show their caption as text and never a face image,
            // unlike Excel, which draws a toolbar button in its default style as an icon.
            ToolStripButton b = new ToolStripButton(CaptionOf(c)) { Enabled = c.Enabled, ToolTipText = c.TooltipText };
            CommandBarControl ctl = c;
            b.Click += (s, e) => Guard(() => ctl.Execute());
            return b;
        }
        #endregion

        #region sheets
        private void BuildSheets()
        {
            mBuilding = true;
            try
            {
                Excel.Workbook wb = mApp.ActiveWorkbook;
                Text = wb == null ? "Microsoft Excel" : "Microsoft Excel - " + wb.Name;
                mSheetTabs.SuspendLayout();
                // Focus in a sheet's grid goes to the tabs first: else Mono, moving it on as each page
                // goes, asks the tabs for a selected page that is already gone.
                if (mSheetTabs.Contains(ActiveControl)) ActiveControl = mSheetTabs;
                mSheetTabs.TabPages.Clear();
                mStatus.Text = "";
                if (wb == null) return;
                TabPage activePage = null;
                foreach (Excel.Worksheet ws in wb.SheetList)
                {
                    if (ws.Visible != Excel.XlSheetVisibility.xlSheetVisible) continue;
                    TabPage page = new TabPage(ws.Name) { Tag = ws };
                    page.Controls.Add(MakeGrid(wb, ws));
                    mSheetTabs.TabPages.Add(page);
                    if (ws == wb.ActiveSheet) activePage = page;
                }
                if (activePage != null) mSheetTabs.SelectedTab = activePage;
                Excel.Worksheet active = wb.ActiveSheet as Excel.Worksheet;
                if (active != null)
                {
                    List<string> charts = new List<string>();
                    foreach (Excel.ChartObject co in active.Charts)
                    {
                        Excel.Chart ch = co.Chart;
                        string src = ch.Source == null ? "" : ch.Source.Address;
                        // Charts are listed as text in the status line here and not drawn on the
                        // sheet as Excel draws them.
                        charts.Add(co.Name + ": " + ch.ChartType + " " + src + (ch.HasTitle ? " \"" + ch.ChartTitle.Text + "\"" : ""));
                    }
                    mStatus.Text = (active.ProtectContents ? "[protected] " : "") + string.Join("; ", charts.ToArray());
                }
            }
            finally
            {
                mSheetTabs.ResumeLayout();
                mBuilding = false;
            }
        }

        private void ActivateSelectedSheet()
        {
            TabPage page = mSheetTabs.SelectedTab;
            if (page == null) return;
            Excel.Worksheet ws = page.Tag as Excel.Worksheet;
            if (ws != null && ((Excel.Workbook)ws.Parent).ActiveSheet != ws) Guard(() => ws.Activate());
        }

        /// <summary>
        /// The grid in this stub shows at most 1000 rows and 100 columns and is read-only, unlike
        /// Excel, which shows the whole sheet and lets the user type into its cells.
        /// </summary>
        private const int MaxShownRows = 1000, MaxShownCols = 100;

        private Control MakeGrid(Excel.Workbook wb, Excel.Worksheet ws)
        {
            DataGridView grid = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, RowHeadersWidth = 50, SelectionMode = DataGridViewSelectionMode.CellSelect
            };
            SheetData d = ws.Data;
            Rect used = d.UsedRect() ?? new Rect(1, 1, 1, 1);
            int rows = Math.Min(MaxShownRows, Math.Max(used.R2, 20)), cols = Math.Min(MaxShownCols, Math.Max(used.C2, 10));
            for (int c = 1; c <= cols; c++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn
                {
                    HeaderText = A1.ColName(c), SortMode = DataGridViewColumnSortMode.NotSortable,
                    Width = Math.Max(5, (int)(d.ColumnWidth(c) * 7 + 5)), Visible = !d.ColHidden(c)
                };
                grid.Columns.Add(col);
            }
            grid.Rows.Add(rows);
            for (int r = 1; r <= rows; r++)
            {
                grid.Rows[r - 1].HeaderCell.Value = r.ToString();
                if (d.RowHidden(r)) grid.Rows[r - 1].Visible = false;
            }
            foreach (KeyValuePair<long, Cell> kv in d.Cells)
            {
                int r = SheetData.RowOf(kv.Key), c = SheetData.ColOf(kv.Key);
                if (r > rows || c > cols) continue;
                DataGridViewCell gc = grid.Rows[r - 1].Cells[c - 1];
                CellStyle st = d.Effective(r, c);
                gc.Value = Excel.XlUtil.FormatValue(ws.CellValue(r, c), Convert.ToString(st.Get("NumberFormat")));
                ApplyStyle(gc, st);
            }
            foreach (HyperlinkData h in d.Links)
            {
                if (h.Anchor.R1 > rows || h.Anchor.C1 > cols) continue;
                DataGridViewCell gc = grid.Rows[h.Anchor.R1 - 1].Cells[h.Anchor.C1 - 1];
                gc.Style.ForeColor = Color.Blue;
                gc.ToolTipText = h.ScreenTip.Length > 0 ? h.ScreenTip : (h.Address + (h.SubAddress.Length > 0 ? "#" + h.SubAddress : ""));
            }
            grid.CellClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                foreach (HyperlinkData h in d.Links)
                    if (h.Anchor.Contains(e.RowIndex + 1, e.ColumnIndex + 1)) { HyperlinkData link = h; Guard(() => wb.UserFollowsHyperlink(ws, link)); return; }
            };
            grid.SelectionChanged += (s, e) =>
            {
                if (grid.SelectedCells.Count == 0) return;
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
                foreach (DataGridViewCell gc in grid.SelectedCells)
                {
                    r1 = Math.Min(r1, gc.RowIndex + 1); r2 = Math.Max(r2, gc.RowIndex + 1);
                    c1 = Math.Min(c1, gc.ColumnIndex + 1); c2 = Math.Max(c2, gc.ColumnIndex + 1);
                }
                wb.Window.SetSelection(ws, ws.get_Range(A1.Address(new Rect(r1, c1, r2, c2), false), Type.Missing));
            };
            return grid;
        }

        private static Color FromExcel(object bgr)
        {
            int c = Convert.ToInt32(bgr) & 0xFFFFFF;
            return Color.FromArgb(c & 0xFF, (c >> 8) & 0xFF, (c >> 16) & 0xFF);
        }

        /// <summary>
        /// Only fill colour, font colour, bold, italic, centre or right alignment and wrapping are
        /// shown in this stub, while Excel also draws borders, font names and sizes, vertical
        /// alignment and the rest of a cell's format.
        /// </summary>
        private static void ApplyStyle(DataGridViewCell gc, CellStyle st)
        {
            object fill = st.Get("Interior.Color");
            if (fill != null) gc.Style.BackColor = FromExcel(fill);
            object fc = st.Get("Font.Color");
            if (fc != null && Convert.ToInt32(fc) != 0) gc.Style.ForeColor = FromExcel(fc);
            bool bold = true.Equals(st.Get("Font.Bold")), italic = true.Equals(st.Get("Font.Italic"));
            if (bold || italic)
                gc.Style.Font = new System.Drawing.Font(SystemFonts.DefaultFont, (bold ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0));
            int h = Convert.ToInt32(st.Get("HorizontalAlignment"));
            if (h == (int)Excel.XlHAlign.xlHAlignCenter) gc.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            else if (h == (int)Excel.XlHAlign.xlHAlignRight) gc.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (true.Equals(st.Get("WrapText"))) gc.Style.WrapMode = DataGridViewTriState.True;
        }
        #endregion
    }

    /// <summary>The ribbon built from customUI XML, with the callbacks called on the add-in by reflection.</summary>
    internal sealed class Ribbon
    {
        private readonly HostWindow mWindow;
        private readonly XmlDocument mDoc = new XmlDocument();
        private readonly object mAddIn;
        private readonly Dictionary<string, object> mImages = new Dictionary<string, object>();
        private readonly List<KeyValuePair<XmlElement, Control>> mControls = new List<KeyValuePair<XmlElement, Control>>();
        private object mRibbonUI;
        private readonly List<GroupBox> mGroups = new List<GroupBox>();

        public Ribbon(HostWindow window, string xml, object addIn)
        {
            mWindow = window;
            mAddIn = addIn;
            mDoc.LoadXml(xml);
        }

        public bool IsOf(object addIn) { return ReferenceEquals(mAddIn, addIn); }

        private static string A(XmlElement e, string name) { string v = e.GetAttribute(name); return v.Length == 0 ? null : v; }

        public void Build(TabControl tabs)
        {
            tabs.TabPages.Clear();
            mControls.Clear();
            mGroups.Clear();
            XmlElement root = mDoc.DocumentElement;
            // Only the tabs in the add-in's XML appear in this stub, unlike Office, where they sit
            // beside Excel's built-in tabs such as Home.
            foreach (XmlElement tab in Elements(root, "tab"))
            {
                // A tab given by idMso gets its raw idMso text as a separate page title here,
                // whereas Office puts its groups into the built-in tab of that id, under that
                // tab's own name.
                TabPage page = new TabPage(A(tab, "label") ?? A(tab, "idMso") ?? A(tab, "id") ?? "Add-Ins");
                FlowLayoutPanel groups = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                foreach (XmlElement group in Children(tab, "group"))
                {
                    GroupBox box = new GroupBox { Text = A(group, "label") ?? "" };
                    FlowLayoutPanel items = new FlowLayoutPanel { Location = new Point(4, 16), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false };
                    mGroups.Add(box);
                    foreach (XmlNode n in group.ChildNodes)
                    {
                        XmlElement e = n as XmlElement;
                        if (e == null) continue;
                        Control c = MakeControl(e);
                        if (c != null) items.Controls.Add(c);
                    }
                    box.Controls.Add(items);
                    groups.Controls.Add(box);
                }
                page.Controls.Add(groups);
                tabs.TabPages.Add(page);
            }
            // Office calls onLoad once the ribbon is up.
            string onLoad = A(root, "onLoad");
            if (onLoad != null)
            {
                MethodInfo m = Find(onLoad);
                if (m != null && m.GetParameters().Length == 1)
                {
                    Type t = m.GetParameters()[0].ParameterType;
                    mRibbonUI = InterfaceProxy.Create(t, (name, args) =>
                    {
                        // Only Invalidate and InvalidateControl do anything in this stub, while
                        // Office also acts on other IRibbonUI members such as InvalidateControlMso
                        // and ActivateTab.
                        if (name == "Invalidate") mWindow.BeginInvoke(new MethodInvoker(Refresh));
                        else if (name == "InvalidateControl") { string id = (string)args[0]; mWindow.BeginInvoke(new MethodInvoker(() => RefreshControl(id))); }
                        return null;
                    });
                    Call(m, mRibbonUI);
                }
            }
            Refresh();
        }

        private static IEnumerable<XmlElement> Elements(XmlElement root, string localName)
        {
            foreach (XmlNode n in root.GetElementsByTagName("*"))
                if (n.LocalName == localName) yield return (XmlElement)n;
        }

        private static IEnumerable<XmlElement> Children(XmlElement e, string localName)
        {
            foreach (XmlNode n in e.ChildNodes)
                if (n is XmlElement && n.LocalName == localName) yield return (XmlElement)n;
        }

        private Control MakeControl(XmlElement e)
        {
            switch (e.LocalName)
            {
                case "button":
                // A toggleButton is drawn here as a plain button with no pressed state, and
                // getPressed is never called, unlike Office, which shows it pressed or not.
                case "toggleButton":
                    {
                        Button b = new Button { AutoSize = true, TextImageRelation = TextImageRelation.ImageAboveText, MinimumSize = new Size(60, 60) };
                        XmlElement el = e;
                        b.Click += (s, ev) => OnAction(el);
                        mControls.Add(new KeyValuePair<XmlElement, Control>(e, b));
                        return b;
                    }
                case "menu":
                case "splitButton":
                case "dynamicMenu":
                    {
                        Button b = new Button { AutoSize = true, MinimumSize = new Size(60, 60) };
                        ContextMenuStrip menu = new ContextMenuStrip();
                        // Only button elements written inside the XML are listed here. A
                        // dynamicMenu's getContent is never called, unlike Office, which builds
                        // that menu from the XML its getContent callback returns.
                        foreach (XmlElement child in Elements(e, "button"))
                        {
                            XmlElement el = child;
                            // Menu items keep the label or id they had when built. Their getLabel,
                            // getEnabled, getVisible and getImage callbacks are never called here,
                            // unlike Office, which calls them.
                            ToolStripMenuItem item = new ToolStripMenuItem(A(child, "label") ?? A(child, "id")) { Tag = child };
                            item.Click += (s, ev) => OnAction(el);
                            menu.Items.Add(item);
                        }
                        b.Click += (s, ev) => menu.Show(b, new Point(0, b.Height));
                        mControls.Add(new KeyValuePair<XmlElement, Control>(e, b));
                        b.Tag = menu;
                        return b;
                    }
                case "separator":
                    return new Label { Width = 2, Height = 60, BorderStyle = BorderStyle.Fixed3D };
            }
            // Other control kinds, such as checkBox, editBox, comboBox, dropDown, gallery,
            // labelControl, box and buttonGroup, give no control in this stub, whereas Office
            // draws them.
            return null;
        }

        /// <summary>Calls every get* callback again (what IRibbonUI.Invalidate asks for).</summary>
        public void Refresh()
        {
            foreach (KeyValuePair<XmlElement, Control> kv in mControls) Update(kv.Key, kv.Value);
            // Each group is as wide as its buttons (Mono's GroupBox does not size itself to them).
            foreach (GroupBox box in mGroups)
            {
                Size items = box.Controls[0].PreferredSize;
                box.Size = new Size(Math.Max(items.Width + 8, 40), items.Height + 22);
            }
        }

        private void RefreshControl(string id)
        {
            foreach (KeyValuePair<XmlElement, Control> kv in mControls)
                if (A(kv.Key, "id") == id) Update(kv.Key, kv.Value);
        }

        private void Update(XmlElement e, Control c)
        {
            string label = A(e, "getLabel") != null ? Convert.ToString(ControlCallback(A(e, "getLabel"), e)) : A(e, "label");
            c.Text = label ?? A(e, "id") ?? "";
            bool enabled = A(e, "getEnabled") != null ? ToBool(ControlCallback(A(e, "getEnabled"), e), true) : A(e, "enabled") != "false";
            bool visible = A(e, "getVisible") != null ? ToBool(ControlCallback(A(e, "getVisible"), e), true) : A(e, "visible") != "false";
            c.Enabled = enabled;
            c.Visible = visible;
            object img = null;
            if (A(e, "getImage") != null) img = ControlCallback(A(e, "getImage"), e);
            else if (A(e, "image") != null) img = LoadImage(A(e, "image"));
            Image image = img as Image;
            if (image != null)
            {
                ((Button)c).Image = image.Width > 32 || image.Height > 32 ? new Bitmap(image, new Size(32, 32)) : image;
            }
            string tip = A(e, "screentip") ?? A(e, "supertip");
            if (tip != null) new ToolTip().SetToolTip(c, tip);
        }

        private static bool ToBool(object o, bool dflt) { return o == null ? dflt : Convert.ToBoolean(o); }

        private object LoadImage(string id)
        {
            object img;
            if (mImages.TryGetValue(id, out img)) return img;
            string loader = A(mDoc.DocumentElement, "loadImage");
            img = null;
            if (loader != null)
            {
                MethodInfo m = Find(loader);
                if (m != null) img = Call(m, id);
            }
            mImages[id] = img;
            return img;
        }

        private void OnAction(XmlElement e)
        {
            string cb = A(e, "onAction");
            if (cb == null) return;
            ControlCallback(cb, e);
        }

        /// <summary>Calls callback(IRibbonControl control) with a control object of the callback's own parameter type.</summary>
        private object ControlCallback(string name, XmlElement e)
        {
            MethodInfo m = Find(name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return Call(m);
            string id = A(e, "id") ?? A(e, "idMso") ?? "";
            string tag = A(e, "tag") ?? "";
            object control = InterfaceProxy.Create(ps[0].ParameterType, (member, args) =>
            {
                switch (member)
                {
                    case "get_Id": return id;
                    case "get_Tag": return tag;
                    case "get_Context": return mWindow.Application.ActiveWindow;
                }
                return null;
            });
            // A callback with two or more parameters is not called in this stub and gives null.
            // Office calls such callbacks, for example a toggleButton's onAction, which it passes
            // the control and whether the button is pressed.
            if (ps.Length == 1) return Call(m, control);
            return null;
        }

        private MethodInfo Find(string name)
        {
            MethodInfo m = mAddIn.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) Console.Error.WriteLine("Ribbon callback not found on the add-in: " + name);
            return m;
        }

        private object Call(MethodInfo m, params object[] args)
        {
            try { return m.Invoke(mAddIn, args); }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine("Ribbon callback " + m.Name + " failed: " + ex.InnerException.Message);
                return null;
            }
        }
    }

    /// <summary>What an interface proxy calls for each of its members: the member's name (get_X for a property) and the arguments.</summary>
    public delegate object ProxyHandler(string member, object[] args);

    /// <summary>
    /// Makes at run time an object that implements an interface (such as the add-in's IRibbonControl
    /// and IRibbonUI, which this assembly cannot name) and hands every call to a ProxyHandler.
    /// </summary>
    public static class InterfaceProxy
    {
        private static readonly Dictionary<Type, Type> sTypes = new Dictionary<Type, Type>();
        private static ModuleBuilder sModule;

        public static object Create(Type iface, ProxyHandler handler)
        {
            if (!iface.IsInterface) throw new ArgumentException(iface + " is not an interface.");
            Type t;
            lock (sTypes)
            {
                if (!sTypes.TryGetValue(iface, out t)) { t = Build(iface); sTypes[iface] = t; }
            }
            return Activator.CreateInstance(t, handler);
        }

        /// <summary>Called by the generated members: the handler's answer, or the default of the return type.</summary>
        public static object Dispatch(ProxyHandler handler, string member, object[] args, Type returnType)
        {
            object r = handler(member, args);
            if (r == null && returnType != typeof(void) && returnType.IsValueType) return Activator.CreateInstance(returnType);
            return r;
        }

        private static Type Build(Type iface)
        {
            if (sModule == null)
            {
                AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ExcelStandIn.Proxies"), AssemblyBuilderAccess.Run);
                sModule = ab.DefineDynamicModule("ExcelStandIn.Proxies");
            }
            TypeBuilder tb = sModule.DefineType("Proxy_" + iface.FullName.Replace('.', '_') + "_" + sTypes.Count,
                TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.Class, typeof(object), new[] { iface });
            FieldBuilder field = tb.DefineField("mHandler", typeof(ProxyHandler), FieldAttributes.Private);
            ConstructorBuilder ctor = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(ProxyHandler) });
            ILGenerator cil = ctor.GetILGenerator();
            cil.Emit(OpCodes.Ldarg_0);
            cil.Emit(OpCodes.Call, typeof(object).GetConstructor(Type.EmptyTypes));
            cil.Emit(OpCodes.Ldarg_0);
            cil.Emit(OpCodes.Ldarg_1);
            cil.Emit(OpCodes.Stfld, field);
            cil.Emit(OpCodes.Ret);

            MethodInfo dispatch = typeof(InterfaceProxy).GetMethod("Dispatch");
            MethodInfo typeFromHandle = typeof(Type).GetMethod("GetTypeFromHandle");
            List<Type> all = new List<Type> { iface };
            all.AddRange(iface.GetInterfaces());
            foreach (Type it in all)
            {
                foreach (MethodInfo m in it.GetMethods())
                {
                    ParameterInfo[] ps = m.GetParameters();
                    Type[] types = Array.ConvertAll(ps, p => p.ParameterType);
                    MethodBuilder mb = tb.DefineMethod(it.Name + "." + m.Name,
                        MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                        m.ReturnType, types);
                    ILGenerator il = mb.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldfld, field);
                    il.Emit(OpCodes.Ldstr, m.Name);
                    il.Emit(OpCodes.Ldc_I4, ps.Length);
                    il.Emit(OpCodes.Newarr, typeof(object));
                    for (int i = 0; i < ps.Length; i++)
                    {
                        if (types[i].IsByRef) continue;
                        il.Emit(OpCodes.Dup);
                        il.Emit(OpCodes.Ldc_I4, i);
                        il.Emit(OpCodes.Ldarg, i + 1);
                        if (types[i].IsValueType) il.Emit(OpCodes.Box, types[i]);
                        il.Emit(OpCodes.Stelem_Ref);
                    }
                    il.Emit(OpCodes.Ldtoken, m.ReturnType);
                    il.Emit(OpCodes.Call, typeFromHandle);
                    il.Emit(OpCodes.Call, dispatch);
                    if (m.ReturnType == typeof(void)) il.Emit(OpCodes.Pop);
                    else if (m.ReturnType.IsValueType) il.Emit(OpCodes.Unbox_Any, m.ReturnType);
                    else il.Emit(OpCodes.Castclass, m.ReturnType);
                    il.Emit(OpCodes.Ret);
                    tb.DefineMethodOverride(mb, m);
                }
            }
            return tb.CreateType();
        }
    }
}
