namespace LormeTix
{
    partial class frmQuestionnaireField
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTitle;
        private DevComponents.DotNetBar.LabelX lblQuestionText;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelOption;
        private DevComponents.DotNetBar.ButtonX btnAdd;
        private DevComponents.DotNetBar.Controls.TextBoxX txtOption;
        private DevComponents.DotNetBar.LabelX lblOptionDefault;
        private DevComponents.DotNetBar.ButtonX btnDown;
        private DevComponents.DotNetBar.ButtonX btnUp;
        private DevComponents.DotNetBar.ButtonX btnDel;
        private System.Windows.Forms.ListView listOption;
        private System.Windows.Forms.ColumnHeader columnHeaderOption;
        private DevComponents.DotNetBar.LabelX lblType;
        private DevComponents.DotNetBar.SuperTooltip superTooltipExample;
        private DevComponents.DotNetBar.LabelX lblToolTip;
        private DevComponents.DotNetBar.Controls.ComboTree cmbFormat;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelText;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTextDefault;
        private DevComponents.DotNetBar.LabelX lblTextDefault;
        private DevComponents.DotNetBar.LabelX lblNumberDefault;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelNumber;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelDate;
        private DevComponents.DotNetBar.LabelX lblDateDefault;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput txtDateDefault;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelMulText;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMulTextDefault;
        private DevComponents.DotNetBar.LabelX lblMulTextDefault;
        private DevComponents.DotNetBar.LabelX lblDescriptiveText;
        private DevComponents.DotNetBar.Controls.TextBoxX txtNumberDefault;
        private DevComponents.DotNetBar.LabelX lblDescriptiveNote;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQuestionnaireField));
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.txtTitle = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblQuestionText = new DevComponents.DotNetBar.LabelX();
            this.groupPanelOption = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.listOption = new System.Windows.Forms.ListView();
            this.columnHeaderOption = new System.Windows.Forms.ColumnHeader();
            this.btnDown = new DevComponents.DotNetBar.ButtonX();
            this.btnUp = new DevComponents.DotNetBar.ButtonX();
            this.btnDel = new DevComponents.DotNetBar.ButtonX();
            this.btnAdd = new DevComponents.DotNetBar.ButtonX();
            this.txtOption = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblOptionDefault = new DevComponents.DotNetBar.LabelX();
            this.lblType = new DevComponents.DotNetBar.LabelX();
            this.superTooltipExample = new DevComponents.DotNetBar.SuperTooltip();
            this.lblToolTip = new DevComponents.DotNetBar.LabelX();
            this.cmbFormat = new DevComponents.DotNetBar.Controls.ComboTree();
            this.groupPanelText = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtTextDefault = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblTextDefault = new DevComponents.DotNetBar.LabelX();
            this.groupPanelNumber = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lblNumberDefault = new DevComponents.DotNetBar.LabelX();
            this.txtNumberDefault = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.groupPanelDate = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtDateDefault = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.lblDateDefault = new DevComponents.DotNetBar.LabelX();
            this.groupPanelMulText = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtMulTextDefault = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblMulTextDefault = new DevComponents.DotNetBar.LabelX();
            this.lblDescriptiveText = new DevComponents.DotNetBar.LabelX();
            this.lblDescriptiveNote = new DevComponents.DotNetBar.LabelX();
            this.groupPanelOption.SuspendLayout();
            this.groupPanelText.SuspendLayout();
            this.groupPanelNumber.SuspendLayout();
            this.groupPanelDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateDefault)).BeginInit();
            this.groupPanelMulText.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtTitle
            // 
            this.txtTitle.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.txtTitle, "txtTitle");
            this.txtTitle.Name = "txtTitle";
            // 
            // lblQuestionText
            // 
            resources.ApplyResources(this.lblQuestionText, "lblQuestionText");
            this.lblQuestionText.Name = "lblQuestionText";
            // 
            // groupPanelOption
            // 
            this.groupPanelOption.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelOption.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelOption.Controls.Add(this.listOption);
            this.groupPanelOption.Controls.Add(this.btnDown);
            this.groupPanelOption.Controls.Add(this.btnUp);
            this.groupPanelOption.Controls.Add(this.btnDel);
            this.groupPanelOption.Controls.Add(this.btnAdd);
            this.groupPanelOption.Controls.Add(this.txtOption);
            this.groupPanelOption.Controls.Add(this.lblOptionDefault);
            resources.ApplyResources(this.groupPanelOption, "groupPanelOption");
            this.groupPanelOption.Name = "groupPanelOption";
            this.groupPanelOption.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelOption.Style.BackColorGradientAngle = 90;
            this.groupPanelOption.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelOption.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelOption.Style.BorderBottomWidth = 1;
            this.groupPanelOption.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelOption.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelOption.Style.BorderLeftWidth = 1;
            this.groupPanelOption.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelOption.Style.BorderRightWidth = 1;
            this.groupPanelOption.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelOption.Style.BorderTopWidth = 1;
            this.groupPanelOption.Style.CornerDiameter = 4;
            this.groupPanelOption.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelOption.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelOption.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.groupPanelOption.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // listOption
            // 
            this.listOption.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderOption});
            resources.ApplyResources(this.listOption, "listOption");
            this.listOption.FullRowSelect = true;
            this.listOption.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listOption.HideSelection = false;
            this.listOption.LabelEdit = true;
            this.listOption.MultiSelect = false;
            this.listOption.Name = "listOption";
            this.listOption.UseCompatibleStateImageBehavior = false;
            this.listOption.View = System.Windows.Forms.View.Details;
            this.listOption.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listOption_MouseDoubleClick);
            this.listOption.Resize += new System.EventHandler(this.listOption_Resize);
            this.listOption.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listOption_AfterLabelEdit);
            // 
            // btnDown
            // 
            this.btnDown.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDown.Image = global::LormeTix.Properties.Resources._003_50;
            this.btnDown.Name = "btnDown";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnUp.Image = global::LormeTix.Properties.Resources._003_52;
            this.btnUp.Name = "btnUp";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDel
            // 
            this.btnDel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnDel, "btnDel");
            this.btnDel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDel.Image = global::LormeTix.Properties.Resources._003_40;
            this.btnDel.Name = "btnDel";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnAdd.Image = global::LormeTix.Properties.Resources._003_39;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // txtOption
            // 
            this.txtOption.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.txtOption, "txtOption");
            this.txtOption.Name = "txtOption";
            this.txtOption.Leave += new System.EventHandler(this.txtOption_Leave);
            this.txtOption.Enter += new System.EventHandler(this.txtOption_Enter);
            // 
            // lblOptionDefault
            // 
            this.lblOptionDefault.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblOptionDefault, "lblOptionDefault");
            this.lblOptionDefault.Name = "lblOptionDefault";
            // 
            // lblType
            // 
            this.lblType.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // superTooltipExample
            // 
            this.superTooltipExample.DefaultFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.superTooltipExample.PositionBelowControl = false;
            // 
            // lblToolTip
            // 
            resources.ApplyResources(this.lblToolTip, "lblToolTip");
            this.lblToolTip.Name = "lblToolTip";
            // 
            // cmbFormat
            // 
            this.cmbFormat.BackColor = System.Drawing.SystemColors.Window;
            this.cmbFormat.BackgroundStyle.Class = "TextBoxBorder";
            this.cmbFormat.ButtonDropDown.Visible = true;
            this.cmbFormat.HotTracking = false;
            this.cmbFormat.KeyboardSearchEnabled = false;
            resources.ApplyResources(this.cmbFormat, "cmbFormat");
            this.cmbFormat.Name = "cmbFormat";
            this.cmbFormat.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.FullRowSelect;
            this.cmbFormat.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.cmbFormat_SelectionChanged);
            // 
            // groupPanelText
            // 
            this.groupPanelText.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelText.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelText.Controls.Add(this.txtTextDefault);
            this.groupPanelText.Controls.Add(this.lblTextDefault);
            resources.ApplyResources(this.groupPanelText, "groupPanelText");
            this.groupPanelText.Name = "groupPanelText";
            this.groupPanelText.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelText.Style.BackColorGradientAngle = 90;
            this.groupPanelText.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelText.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelText.Style.BorderBottomWidth = 1;
            this.groupPanelText.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelText.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelText.Style.BorderLeftWidth = 1;
            this.groupPanelText.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelText.Style.BorderRightWidth = 1;
            this.groupPanelText.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelText.Style.BorderTopWidth = 1;
            this.groupPanelText.Style.CornerDiameter = 4;
            this.groupPanelText.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelText.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelText.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.groupPanelText.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // txtTextDefault
            // 
            this.txtTextDefault.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.txtTextDefault, "txtTextDefault");
            this.txtTextDefault.Name = "txtTextDefault";
            // 
            // lblTextDefault
            // 
            this.lblTextDefault.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblTextDefault, "lblTextDefault");
            this.lblTextDefault.Name = "lblTextDefault";
            // 
            // groupPanelNumber
            // 
            this.groupPanelNumber.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelNumber.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelNumber.Controls.Add(this.lblNumberDefault);
            this.groupPanelNumber.Controls.Add(this.txtNumberDefault);
            resources.ApplyResources(this.groupPanelNumber, "groupPanelNumber");
            this.groupPanelNumber.Name = "groupPanelNumber";
            this.groupPanelNumber.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelNumber.Style.BackColorGradientAngle = 90;
            this.groupPanelNumber.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelNumber.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelNumber.Style.BorderBottomWidth = 1;
            this.groupPanelNumber.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelNumber.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelNumber.Style.BorderLeftWidth = 1;
            this.groupPanelNumber.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelNumber.Style.BorderRightWidth = 1;
            this.groupPanelNumber.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelNumber.Style.BorderTopWidth = 1;
            this.groupPanelNumber.Style.CornerDiameter = 4;
            this.groupPanelNumber.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelNumber.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelNumber.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.groupPanelNumber.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // lblNumberDefault
            // 
            this.lblNumberDefault.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblNumberDefault, "lblNumberDefault");
            this.lblNumberDefault.Name = "lblNumberDefault";
            // 
            // txtNumberDefault
            // 
            this.txtNumberDefault.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.txtNumberDefault, "txtNumberDefault");
            this.txtNumberDefault.Name = "txtNumberDefault";
            // 
            // groupPanelDate
            // 
            this.groupPanelDate.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelDate.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelDate.Controls.Add(this.txtDateDefault);
            this.groupPanelDate.Controls.Add(this.lblDateDefault);
            resources.ApplyResources(this.groupPanelDate, "groupPanelDate");
            this.groupPanelDate.Name = "groupPanelDate";
            this.groupPanelDate.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelDate.Style.BackColorGradientAngle = 90;
            this.groupPanelDate.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelDate.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDate.Style.BorderBottomWidth = 1;
            this.groupPanelDate.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelDate.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDate.Style.BorderLeftWidth = 1;
            this.groupPanelDate.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDate.Style.BorderRightWidth = 1;
            this.groupPanelDate.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDate.Style.BorderTopWidth = 1;
            this.groupPanelDate.Style.CornerDiameter = 4;
            this.groupPanelDate.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelDate.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelDate.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.groupPanelDate.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // txtDateDefault
            // 
            this.txtDateDefault.AutoAdvance = true;
            this.txtDateDefault.BackgroundStyle.Class = "DateTimeInputBackground";
            this.txtDateDefault.ButtonClear.Visible = true;
            this.txtDateDefault.ButtonDropDown.DisplayPosition = ((int)(resources.GetObject("txtDateDefault.ButtonDropDown.DisplayPosition")));
            this.txtDateDefault.ButtonDropDown.Visible = true;
            resources.ApplyResources(this.txtDateDefault, "txtDateDefault");
            this.txtDateDefault.MonthCalendar.AnnuallyMarkedDates = ((System.DateTime[])(resources.GetObject("txtDateDefault.MonthCalendar.AnnuallyMarkedDates")));
            this.txtDateDefault.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.txtDateDefault.MonthCalendar.ClearButtonVisible = true;
            this.txtDateDefault.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.txtDateDefault.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.txtDateDefault.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.txtDateDefault.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.txtDateDefault.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.txtDateDefault.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.txtDateDefault.MonthCalendar.DisplayMonth = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.txtDateDefault.MonthCalendar.MarkedDates = ((System.DateTime[])(resources.GetObject("txtDateDefault.MonthCalendar.MarkedDates")));
            this.txtDateDefault.MonthCalendar.MonthlyMarkedDates = ((System.DateTime[])(resources.GetObject("txtDateDefault.MonthCalendar.MonthlyMarkedDates")));
            this.txtDateDefault.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.txtDateDefault.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.txtDateDefault.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.txtDateDefault.MonthCalendar.ShowTodayMarker = false;
            this.txtDateDefault.MonthCalendar.TodayButtonVisible = true;
            this.txtDateDefault.MonthCalendar.WeeklyMarkedDays = ((System.DayOfWeek[])(resources.GetObject("txtDateDefault.MonthCalendar.WeeklyMarkedDays")));
            this.txtDateDefault.Name = "txtDateDefault";
            // 
            // lblDateDefault
            // 
            this.lblDateDefault.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDateDefault, "lblDateDefault");
            this.lblDateDefault.Name = "lblDateDefault";
            // 
            // groupPanelMulText
            // 
            this.groupPanelMulText.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelMulText.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelMulText.Controls.Add(this.txtMulTextDefault);
            this.groupPanelMulText.Controls.Add(this.lblMulTextDefault);
            resources.ApplyResources(this.groupPanelMulText, "groupPanelMulText");
            this.groupPanelMulText.Name = "groupPanelMulText";
            this.groupPanelMulText.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelMulText.Style.BackColorGradientAngle = 90;
            this.groupPanelMulText.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelMulText.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelMulText.Style.BorderBottomWidth = 1;
            this.groupPanelMulText.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelMulText.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelMulText.Style.BorderLeftWidth = 1;
            this.groupPanelMulText.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelMulText.Style.BorderRightWidth = 1;
            this.groupPanelMulText.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelMulText.Style.BorderTopWidth = 1;
            this.groupPanelMulText.Style.CornerDiameter = 4;
            this.groupPanelMulText.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelMulText.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelMulText.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.groupPanelMulText.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // txtMulTextDefault
            // 
            this.txtMulTextDefault.AcceptsReturn = true;
            this.txtMulTextDefault.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.txtMulTextDefault, "txtMulTextDefault");
            this.txtMulTextDefault.Name = "txtMulTextDefault";
            // 
            // lblMulTextDefault
            // 
            this.lblMulTextDefault.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblMulTextDefault, "lblMulTextDefault");
            this.lblMulTextDefault.Name = "lblMulTextDefault";
            // 
            // lblDescriptiveText
            // 
            this.lblDescriptiveText.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDescriptiveText, "lblDescriptiveText");
            this.lblDescriptiveText.Name = "lblDescriptiveText";
            // 
            // lblDescriptiveNote
            // 
            this.lblDescriptiveNote.BackColor = System.Drawing.Color.Transparent;
            this.lblDescriptiveNote.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblDescriptiveNote, "lblDescriptiveNote");
            this.lblDescriptiveNote.Name = "lblDescriptiveNote";
            // 
            // frmQuestionnaireField
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.cmbFormat);
            this.Controls.Add(this.lblToolTip);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblQuestionText);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblDescriptiveNote);
            this.Controls.Add(this.groupPanelDate);
            this.Controls.Add(this.groupPanelText);
            this.Controls.Add(this.groupPanelMulText);
            this.Controls.Add(this.lblDescriptiveText);
            this.Controls.Add(this.groupPanelOption);
            this.Controls.Add(this.groupPanelNumber);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmQuestionnaireField";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.frmQuestionnaireField_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmQuestionnaireField_FormClosing);
            this.groupPanelOption.ResumeLayout(false);
            this.groupPanelOption.PerformLayout();
            this.groupPanelText.ResumeLayout(false);
            this.groupPanelText.PerformLayout();
            this.groupPanelNumber.ResumeLayout(false);
            this.groupPanelNumber.PerformLayout();
            this.groupPanelDate.ResumeLayout(false);
            this.groupPanelDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDateDefault)).EndInit();
            this.groupPanelMulText.ResumeLayout(false);
            this.groupPanelMulText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
