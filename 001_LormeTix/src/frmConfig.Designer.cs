namespace LormeTix
{
    using System;
    using System.Data;
    using System.Web;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO.Compression;
    using System.Security;
    using System.Timers;
    using System.Web.Mail;
    using System.Management;
    using System.Windows.Forms;
    using LormeTix.Properties;

    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.Editors;
    using DevComponents.AdvTree;
    using ZenmeNex.EasyLinkMail.Active;

   using Microsoft.Office.Core;
   using Excel=Microsoft.Office.Interop.Excel; 
   using Outlook = Microsoft.Office.Interop.Outlook;
   using Redemption;

   using AddIn = Extensibility;

    public class frmConfig : DevComponents.DotNetBar.Office2007Form
    {
        public bool RestartExcel
        {
            set { mRestartExcel = value; }
        }

        public frmConfig()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfig));
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.pleOrganizer = new DevComponents.DotNetBar.PanelEx();
            this.lblUseDefault = new DevComponents.DotNetBar.LabelX();
            this.barOutlookAccounts = new DevComponents.DotNetBar.Bar();
            this.btnOutlookAccounts = new DevComponents.DotNetBar.ButtonItem();
            this.cboxAccounts = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lblxAccounts = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.lblReplyEmail = new DevComponents.DotNetBar.LabelX();
            this.textBoxXUserName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblEmail = new DevComponents.DotNetBar.LabelX();
            this.lblUserName = new DevComponents.DotNetBar.LabelX();
            this.textBoxXReplyEmail = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.cboServiceType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.ciUseOutlook = new DevComponents.Editors.ComboItem();
            this.ciFavoriteEmailProviders = new DevComponents.Editors.ComboItem();
            this.ciFavoriteEmailProvidersGmail = new DevComponents.Editors.ComboItem();
            this.ciFavoriteEmailProvidersHotmail = new DevComponents.Editors.ComboItem();
            this.ciFavoriteEmailProvidersAOL = new DevComponents.Editors.ComboItem();
            this.ciCooWireService = new DevComponents.Editors.ComboItem();
            this.ciOther = new DevComponents.Editors.ComboItem();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.cmdTest = new DevComponents.DotNetBar.ButtonX();
            this.groupBoxEmail = new DevComponents.DotNetBar.PanelEx();
            this.btnxAdvancedSetting = new DevComponents.DotNetBar.ButtonX();
            this.txtMailPassword = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtMailUser = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblPassword = new DevComponents.DotNetBar.LabelX();
            this.lblUser = new DevComponents.DotNetBar.LabelX();
            this.chkAuthentication = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblLogon = new DevComponents.DotNetBar.LabelX();
            this.txtMailServer = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblMailServer = new DevComponents.DotNetBar.LabelX();
            this.lblServer = new DevComponents.DotNetBar.LabelX();
            this.lblxUseDefaultOutlookAccount = new DevComponents.DotNetBar.LabelX();
            this.tabItemEmail = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.iInterval = new DevComponents.Editors.IntegerInput();
            this.chkxEnableOutlookAccounts = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkEnabledAddin = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkLog = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkOutlookFilter = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblMode = new DevComponents.DotNetBar.LabelX();
            this.lblLanguage = new DevComponents.DotNetBar.LabelX();
            this.labelX12 = new DevComponents.DotNetBar.LabelX();
            this.cmbRosterMode = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.LanguageComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.tabItemOther = new DevComponents.DotNetBar.TabItem(this.components);
            this.cmdOK = new DevComponents.DotNetBar.ButtonX();
            this.cmdCancel = new DevComponents.DotNetBar.ButtonX();
            this.chAddress = new DevComponents.AdvTree.ColumnHeader();
            this.chName = new DevComponents.AdvTree.ColumnHeader();
            this.cell1 = new DevComponents.AdvTree.Cell();
            this.chType = new DevComponents.AdvTree.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.pleOrganizer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barOutlookAccounts)).BeginInit();
            this.groupBoxEmail.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iInterval)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.BackColor = System.Drawing.Color.Transparent;
            this.tabControl1.CanReorderTabs = false;
            this.tabControl1.ColorScheme.TabBackground = System.Drawing.Color.Transparent;
            this.tabControl1.ColorScheme.TabBackground2 = System.Drawing.Color.Transparent;
            this.tabControl1.ColorScheme.TabItemBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(215, 230, 249), 0F),
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(199, 220, 248), 0.45F),
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(179, 208, 245), 0.45F),
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(215, 229, 247), 1F)});
            this.tabControl1.ColorScheme.TabItemHotBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(255, 253, 235), 0F),
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(255, 236, 168), 0.45F),
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(255, 218, 89), 0.45F),
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(255, 230, 141), 1F)});
            this.tabControl1.ColorScheme.TabItemSelectedBackgroundColorBlend.AddRange(new DevComponents.DotNetBar.BackgroundColorBlend[] {
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.White, 0F),
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(253, 253, 254), 0.45F),
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(253, 253, 254), 0.45F),
                new DevComponents.DotNetBar.BackgroundColorBlend(System.Drawing.Color.FromArgb(253, 253, 254), 1F)});
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.FixedTabSize = new System.Drawing.Size(120, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.SelectedTabIndex = 0;
            this.tabControl1.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Dock;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.tabItemEmail);
            this.tabControl1.Tabs.Add(this.tabItemOther);

            this.tabControlPanel1.CanvasColor = System.Drawing.Color.Transparent;
            this.tabControlPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.tabControlPanel1.Controls.Add(this.pleOrganizer);
            this.tabControlPanel1.Controls.Add(this.barOutlookAccounts);
            this.tabControlPanel1.Controls.Add(this.cboxAccounts);
            this.tabControlPanel1.Controls.Add(this.lblxAccounts);
            this.tabControlPanel1.Controls.Add(this.labelX2);
            this.tabControlPanel1.Controls.Add(this.lblReplyEmail);
            this.tabControlPanel1.Controls.Add(this.textBoxXUserName);
            this.tabControlPanel1.Controls.Add(this.lblEmail);
            this.tabControlPanel1.Controls.Add(this.lblUserName);
            this.tabControlPanel1.Controls.Add(this.textBoxXReplyEmail);
            this.tabControlPanel1.Controls.Add(this.cboServiceType);
            this.tabControlPanel1.Controls.Add(this.labelX1);
            this.tabControlPanel1.Controls.Add(this.cmdTest);
            this.tabControlPanel1.Controls.Add(this.groupBoxEmail);
            this.tabControlPanel1.Controls.Add(this.lblxUseDefaultOutlookAccount);
            resources.ApplyResources(this.tabControlPanel1, "tabControlPanel1");
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabItem = this.tabItemEmail;
            this.tabControlPanel1.Click += new System.EventHandler(this.tabControlPanel1_Click);

            this.pleOrganizer.CanvasColor = System.Drawing.SystemColors.Control;
            this.pleOrganizer.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pleOrganizer.Controls.Add(this.lblUseDefault);
            resources.ApplyResources(this.pleOrganizer, "pleOrganizer");
            this.pleOrganizer.Name = "pleOrganizer";
            this.pleOrganizer.Style.CornerDiameter = 4;
            this.pleOrganizer.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;

            resources.ApplyResources(this.lblUseDefault, "lblUseDefault");
            this.lblUseDefault.BackColor = System.Drawing.Color.Transparent;
            this.lblUseDefault.Image = ((System.Drawing.Image)(resources.GetObject("lblUseDefault.Image")));
            this.lblUseDefault.Name = "lblUseDefault";
            this.lblUseDefault.WordWrap = true;

            this.barOutlookAccounts.AutoHideTabTextAlwaysVisible = true;
            this.barOutlookAccounts.BackColor = System.Drawing.Color.Transparent;
            this.barOutlookAccounts.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            resources.ApplyResources(this.barOutlookAccounts, "barOutlookAccounts");
            this.barOutlookAccounts.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                this.btnOutlookAccounts});
            this.barOutlookAccounts.Name = "barOutlookAccounts";
            this.barOutlookAccounts.Stretch = true;
            this.barOutlookAccounts.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barOutlookAccounts.TabStop = false;

            this.btnOutlookAccounts.Image = ((System.Drawing.Image)(resources.GetObject("btnOutlookAccounts.Image")));
            this.btnOutlookAccounts.ImagePaddingHorizontal = 8;
            this.btnOutlookAccounts.Name = "btnOutlookAccounts";
            resources.ApplyResources(this.btnOutlookAccounts, "btnOutlookAccounts");
            this.btnOutlookAccounts.Click += new System.EventHandler(this.btnOutlookAccounts_Click);

            this.cboxAccounts.DisplayMember = "Text";
            this.cboxAccounts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboxAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxAccounts.FormattingEnabled = true;
            resources.ApplyResources(this.cboxAccounts, "cboxAccounts");
            this.cboxAccounts.Name = "cboxAccounts";
            this.cboxAccounts.SelectedIndexChanged += new System.EventHandler(this.cboxAccounts_SelectedIndexChanged);

            this.lblxAccounts.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblxAccounts, "lblxAccounts");
            this.lblxAccounts.Name = "lblxAccounts";

            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelX2.Name = "labelX2";

            this.lblReplyEmail.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblReplyEmail, "lblReplyEmail");
            this.lblReplyEmail.Name = "lblReplyEmail";

            resources.ApplyResources(this.textBoxXUserName, "textBoxXUserName");
            this.textBoxXUserName.Border.Class = "TextBoxBorder";
            this.textBoxXUserName.Name = "textBoxXUserName";

            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.Name = "lblEmail";

            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";

            resources.ApplyResources(this.textBoxXReplyEmail, "textBoxXReplyEmail");
            this.textBoxXReplyEmail.Border.Class = "TextBoxBorder";
            this.textBoxXReplyEmail.Name = "textBoxXReplyEmail";

            this.cboServiceType.DisplayMember = "Text";
            this.cboServiceType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboServiceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboServiceType.FormattingEnabled = true;
            resources.ApplyResources(this.cboServiceType, "cboServiceType");
            this.cboServiceType.Items.AddRange(new object[] {
                this.ciUseOutlook,
                this.ciFavoriteEmailProviders,
                this.ciFavoriteEmailProvidersGmail,
                this.ciFavoriteEmailProvidersHotmail,
                this.ciFavoriteEmailProvidersAOL,
                this.ciCooWireService,
                this.ciOther});
            this.cboServiceType.Name = "cboServiceType";
            this.cboServiceType.SelectedIndexChanged += new System.EventHandler(this.cboServiceType_SelectedIndexChanged);

            resources.ApplyResources(this.ciUseOutlook, "ciUseOutlook");
            resources.ApplyResources(this.ciFavoriteEmailProviders, "ciFavoriteEmailProviders");
            resources.ApplyResources(this.ciFavoriteEmailProvidersGmail, "ciFavoriteEmailProvidersGmail");
            resources.ApplyResources(this.ciFavoriteEmailProvidersHotmail, "ciFavoriteEmailProvidersHotmail");
            resources.ApplyResources(this.ciFavoriteEmailProvidersAOL, "ciFavoriteEmailProvidersAOL");
            resources.ApplyResources(this.ciCooWireService, "ciCooWireService");
            resources.ApplyResources(this.ciOther, "ciOther");

            this.labelX1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";

            this.cmdTest.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.cmdTest.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.cmdTest, "cmdTest");
            this.cmdTest.Name = "cmdTest";
            this.cmdTest.Click += new System.EventHandler(this.cmdTest_Click);

            this.groupBoxEmail.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupBoxEmail.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupBoxEmail.Controls.Add(this.btnxAdvancedSetting);
            this.groupBoxEmail.Controls.Add(this.txtMailPassword);
            this.groupBoxEmail.Controls.Add(this.txtMailUser);
            this.groupBoxEmail.Controls.Add(this.lblPassword);
            this.groupBoxEmail.Controls.Add(this.lblUser);
            this.groupBoxEmail.Controls.Add(this.chkAuthentication);
            this.groupBoxEmail.Controls.Add(this.lblLogon);
            this.groupBoxEmail.Controls.Add(this.txtMailServer);
            this.groupBoxEmail.Controls.Add(this.lblMailServer);
            this.groupBoxEmail.Controls.Add(this.lblServer);
            resources.ApplyResources(this.groupBoxEmail, "groupBoxEmail");
            this.groupBoxEmail.Name = "groupBoxEmail";
            this.groupBoxEmail.Style.CornerDiameter = 4;
            this.groupBoxEmail.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;

            this.btnxAdvancedSetting.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnxAdvancedSetting.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            resources.ApplyResources(this.btnxAdvancedSetting, "btnxAdvancedSetting");
            this.btnxAdvancedSetting.Name = "btnxAdvancedSetting";
            this.btnxAdvancedSetting.Click += new System.EventHandler(this.btnxAdvancedSetting_Click);

            resources.ApplyResources(this.txtMailPassword, "txtMailPassword");
            this.txtMailPassword.Border.Class = "TextBoxBorder";
            this.txtMailPassword.Name = "txtMailPassword";

            resources.ApplyResources(this.txtMailUser, "txtMailUser");
            this.txtMailUser.Border.Class = "TextBoxBorder";
            this.txtMailUser.Name = "txtMailUser";

            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";

            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.Name = "lblUser";

            resources.ApplyResources(this.chkAuthentication, "chkAuthentication");
            this.chkAuthentication.BackColor = System.Drawing.Color.Transparent;
            this.chkAuthentication.Name = "chkAuthentication";
            this.chkAuthentication.CheckedChanged += new System.EventHandler(this.chkAuthentication_CheckedChanged);

            resources.ApplyResources(this.lblLogon, "lblLogon");
            this.lblLogon.BackColor = System.Drawing.Color.Transparent;
            this.lblLogon.Name = "lblLogon";

            resources.ApplyResources(this.txtMailServer, "txtMailServer");
            this.txtMailServer.Border.Class = "TextBoxBorder";
            this.txtMailServer.Name = "txtMailServer";

            this.lblMailServer.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblMailServer, "lblMailServer");
            this.lblMailServer.Name = "lblMailServer";

            resources.ApplyResources(this.lblServer, "lblServer");
            this.lblServer.BackColor = System.Drawing.Color.Transparent;
            this.lblServer.Name = "lblServer";

            this.lblxUseDefaultOutlookAccount.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblxUseDefaultOutlookAccount, "lblxUseDefaultOutlookAccount");
            this.lblxUseDefaultOutlookAccount.Image = ((System.Drawing.Image)(resources.GetObject("lblxUseDefaultOutlookAccount.Image")));
            this.lblxUseDefaultOutlookAccount.Name = "lblxUseDefaultOutlookAccount";

            this.tabItemEmail.AttachedControl = this.tabControlPanel1;
            this.tabItemEmail.Name = "tabItemEmail";
            resources.ApplyResources(this.tabItemEmail, "tabItemEmail");

            this.tabControlPanel2.Controls.Add(this.labelX4);
            this.tabControlPanel2.Controls.Add(this.labelX6);
            this.tabControlPanel2.Controls.Add(this.labelX5);
            this.tabControlPanel2.Controls.Add(this.iInterval);
            this.tabControlPanel2.Controls.Add(this.chkxEnableOutlookAccounts);
            this.tabControlPanel2.Controls.Add(this.chkEnabledAddin);
            this.tabControlPanel2.Controls.Add(this.chkLog);
            this.tabControlPanel2.Controls.Add(this.chkOutlookFilter);
            this.tabControlPanel2.Controls.Add(this.lblMode);
            this.tabControlPanel2.Controls.Add(this.lblLanguage);
            this.tabControlPanel2.Controls.Add(this.labelX12);
            this.tabControlPanel2.Controls.Add(this.cmbRosterMode);
            this.tabControlPanel2.Controls.Add(this.labelX3);
            this.tabControlPanel2.Controls.Add(this.LanguageComboBox);
            resources.ApplyResources(this.tabControlPanel2, "tabControlPanel2");
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                        | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabItem = this.tabItemOther;

            this.labelX4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelX4, "labelX4");
            this.labelX4.Name = "labelX4";

            resources.ApplyResources(this.labelX6, "labelX6");
            this.labelX6.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelX6.Name = "labelX6";

            this.labelX5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelX5, "labelX5");
            this.labelX5.Name = "labelX5";

            this.iInterval.BackgroundStyle.Class = "DateTimeInputBackground";
            resources.ApplyResources(this.iInterval, "iInterval");
            this.iInterval.MaxValue = 100;
            this.iInterval.MinValue = 0;
            this.iInterval.Name = "iInterval";
            this.iInterval.ShowUpDown = true;
            this.iInterval.Value = 1;
            this.iInterval.ValueChanged += new System.EventHandler(this.iInterval_ValueChanged);

            resources.ApplyResources(this.chkxEnableOutlookAccounts, "chkxEnableOutlookAccounts");
            this.chkxEnableOutlookAccounts.BackColor = System.Drawing.Color.Transparent;
            this.chkxEnableOutlookAccounts.Name = "chkxEnableOutlookAccounts";

            resources.ApplyResources(this.chkEnabledAddin, "chkEnabledAddin");
            this.chkEnabledAddin.BackColor = System.Drawing.Color.Transparent;
            this.chkEnabledAddin.Name = "chkEnabledAddin";
            this.chkEnabledAddin.CheckedChanged += new System.EventHandler(this.chkEnabledAddin_CheckedChanged);

            resources.ApplyResources(this.chkLog, "chkLog");
            this.chkLog.BackColor = System.Drawing.Color.Transparent;
            this.chkLog.Name = "chkLog";

            resources.ApplyResources(this.chkOutlookFilter, "chkOutlookFilter");
            this.chkOutlookFilter.BackColor = System.Drawing.Color.Transparent;
            this.chkOutlookFilter.Name = "chkOutlookFilter";

            this.lblMode.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblMode, "lblMode");
            this.lblMode.Name = "lblMode";

            this.lblLanguage.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";

            resources.ApplyResources(this.labelX12, "labelX12");
            this.labelX12.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelX12.Name = "labelX12";

            this.cmbRosterMode.DisplayMember = "Text";
            this.cmbRosterMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbRosterMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRosterMode.FormattingEnabled = true;
            resources.ApplyResources(this.cmbRosterMode, "cmbRosterMode");
            this.cmbRosterMode.Name = "cmbRosterMode";

            resources.ApplyResources(this.labelX3, "labelX3");
            this.labelX3.BackColor = System.Drawing.SystemColors.Desktop;
            this.labelX3.Name = "labelX3";

            this.LanguageComboBox.DisplayMember = "Text";
            this.LanguageComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.LanguageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LanguageComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.LanguageComboBox, "LanguageComboBox");
            this.LanguageComboBox.Name = "LanguageComboBox";
            this.LanguageComboBox.SelectedIndexChanged += new System.EventHandler(this.LanguageComboBox_SelectedIndexChanged);

            this.tabItemOther.AttachedControl = this.tabControlPanel2;
            this.tabItemOther.Name = "tabItemOther";
            resources.ApplyResources(this.tabItemOther, "tabItemOther");

            this.cmdOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);

            this.cmdCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);

            this.chAddress.MinimumWidth = 80;
            this.chAddress.Name = "chAddress";
            this.chAddress.Text = "Address";
            this.chAddress.Width.Absolute = 80;
            this.chAddress.Width.AutoSize = true;

            this.chName.MinimumWidth = 40;
            this.chName.Name = "chName";
            this.chName.Text = "Name";
            this.chName.Width.Absolute = 40;
            this.chName.Width.AutoSize = true;

            this.cell1.Name = "cell1";
            this.cell1.StyleMouseOver = null;
            resources.ApplyResources(this.cell1, "cell1");

            this.chType.Name = "chType";
            this.chType.Text = "Type";
            this.chType.Width.Absolute = 150;

            this.AcceptButton = this.cmdOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfig";
            this.Load += new System.EventHandler(this.frmConfig_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmConfig_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.pleOrganizer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barOutlookAccounts)).EndInit();
            this.groupBoxEmail.ResumeLayout(false);
            this.groupBoxEmail.PerformLayout();
            this.tabControlPanel2.ResumeLayout(false);
            this.tabControlPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iInterval)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private bool mEnableCheckedChange = true;
        private EasyRosterLinkConfig mobjConfig = new EasyRosterLinkConfig();
        private string mExchangeUserAddress = "";
        private string mExchangeUserName = "";
        const string HELP_LINK_OPTIONS = "http://www.help.example/CW_How_to/03_CW_Options.htm";

        public void Display(int index, bool blnSend)
        {
            tabControl1.SelectedTabIndex = index;
            mblnSend = blnSend;
            this.ShowDialog();
        }


        private void InitSession()
        {
            if (mSession==null)
            {
                mSession = new RDOSession();
                mSession.Logon("", "", false, false, null, false);
            }
        }

        private void frmConfig_FormClosed(object sender, FormClosedEventArgs e)
        {
            Utils.LogoffSession(mSession);
            mSession = null;
        }

		private delegate void AddAccountItemCallback(string address, string name, string realName, bool defaultAccount);

		private int InitAccounts(AddAccountItemCallback add)
		{
			int result = 0;
			RDOAccountOrderList lstAccounts = Utils.GetMailAccountsInOutlook(mSession);

			foreach(RDOAccount objAccount in lstAccounts)
			{
				if(objAccount.AccountType != rdoAccountType.atOther
					&& objAccount.AccountType != rdoAccountType.atLDAP)
				{
					bool blnDefaultAccount = false;
					string address = Utils.GetAccountAddress(objAccount, mExchangeUserAddress);
					string name = Utils.GetAccountUserName(objAccount, mExchangeUserName);
					string realName = objAccount.Name;
					if(Utils.CurrentAccountIsDefaultAccount(mSession, realName))
					{
						blnDefaultAccount = true;
					}
					add(address, name, realName, blnDefaultAccount);
					result++;
				}
			}
			return result;
		}


		private void AddOutlookOutgoingAccount(string address, string name, string realName, bool defaultAccount)
		{
			ComboItem item = new ComboItem();
			if (!defaultAccount)
			{
				item.Image = LormeTix.Properties.Resources.user;
			}
			else
			{
                item.Image = Properties.Resources.defaultUser;
				mDefaultAccount = item;
			}
			item.Text = realName;
			item.Tag = address;
			cboxAccounts.Items.Add(item);
		}

		private void AddOutlookReplyAccount(string address, string name, string realName, bool defaultAccount)
		{
            ButtonItem item = new ButtonItem();
            item.CheckedChanged += new EventHandler(item_CheckedChanged);
			if (!defaultAccount)
			{
				item.Image = Properties.Resources.user;
			}
			else
			{
                item.Image = Properties.Resources.defaultUser;
			}
            item.Text = realName;
            item.Tag = name + '|' + address;
            item.AutoCheckOnClick = true;
            btnOutlookAccounts.SubItems.Add(item);
		}

		private void SelectOutgoingAccount()
		{
			string account = Utils.GetCurrentAccount(mobjConfig, mSession);
			foreach(ComboItem objItem in cboxAccounts.Items)
			{
				if(String.Equals(account, objItem.Text, StringComparison.CurrentCultureIgnoreCase))
				{
					cboxAccounts.SelectedItem = objItem;
					break;
				}
			}
			if (cboxAccounts.SelectedItem == null)
			{
				if (cboxAccounts.Items.Count > 0)
				{
					cboxAccounts.SelectedItem = cboxAccounts.Items[0];
				}
			}                
		}

        
		private void SelectReplayAccount(string account)
		{
            if (btnOutlookAccounts.SubItems != null
                && btnOutlookAccounts.SubItems.Count > 1)
            {
                foreach (ButtonItem item in btnOutlookAccounts.SubItems)
                {
                    if (String.Equals(account, item.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        item.Checked = true;
                        break;
                    }
                }
            }
		}

        private void SetPanelVisable()
        {
            if (cboServiceType.SelectedItem == ciUseOutlook)
            {
                lblxAccounts.Visible = true;
                cboxAccounts.Visible = true;
                lblxUseDefaultOutlookAccount.Visible = true;
                pleOrganizer.Visible = false;
                groupBoxEmail.Visible = false;
                
            }
            else if (cboServiceType.SelectedItem == ciFavoriteEmailProvidersGmail 
                || cboServiceType.SelectedItem == ciFavoriteEmailProvidersHotmail
                || cboServiceType.SelectedItem == ciFavoriteEmailProvidersAOL 
                || cboServiceType.SelectedItem == ciFavoriteEmailProviders)
            {
                lblxAccounts.Visible = false;
                cboxAccounts.Visible = false;
                lblxUseDefaultOutlookAccount.Visible = false;
                pleOrganizer.Visible = false;
                groupBoxEmail.Visible = true;
            }
            else if (cboServiceType.SelectedItem == ciCooWireService)
            {
                lblxAccounts.Visible = false;
                cboxAccounts.Visible = false;
                lblxUseDefaultOutlookAccount.Visible = false;
                pleOrganizer.Visible = true;
                groupBoxEmail.Visible = false;
            }
            else if (cboServiceType.SelectedItem == ciOther)
            {
                lblxAccounts.Visible = false;
                cboxAccounts.Visible = false;
                lblxUseDefaultOutlookAccount.Visible = false;
                pleOrganizer.Visible = false;
                groupBoxEmail.Visible = true;
            }
        }

        private void SetPanelPostion()
        {
            if (cboServiceType.SelectedItem == ciUseOutlook)
            {
                SetAccountPrompt();
            }
            else if (cboServiceType.SelectedItem == ciFavoriteEmailProvidersGmail
                || cboServiceType.SelectedItem == ciFavoriteEmailProvidersHotmail
                || cboServiceType.SelectedItem == ciFavoriteEmailProvidersAOL
                || cboServiceType.SelectedItem == ciFavoriteEmailProviders)
            {
                groupBoxEmail.Top = lblxAccounts.Top - 6;
                cmdTest.Top = groupBoxEmail.Top + groupBoxEmail.Height + 5;

            }
            else if (cboServiceType.SelectedItem == ciCooWireService)
            {
                pleOrganizer.Top = lblxAccounts.Top - 2;
                cmdTest.Top = pleOrganizer.Top + pleOrganizer.Height + 3;
            }
            else if (cboServiceType.SelectedItem == ciOther)
            {
                groupBoxEmail.Top = lblxAccounts.Top - 6;
                cmdTest.Top = groupBoxEmail.Top + groupBoxEmail.Height + 5;
            }
        }

		private void SetReplyEmail(string address, string name)
		{
			textBoxXUserName.Text = name;
			textBoxXReplyEmail.Text = address;
                
		}

        private bool CheckEmailConfig()
        {
            if(cboServiceType.SelectedItem != ciUseOutlook
                && cboServiceType.SelectedItem != ciCooWireService)
            {
                if(txtMailServer.Text.Trim().Length == 0)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0105"));
                    tabControl1.SelectedTabIndex = 0;
                    txtMailServer.Focus();
                    return false;
                }
                if(chkAuthentication.Checked)
                {
                    if(txtMailUser.Text.Trim().Length == 0)
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_0106"));
                        tabControl1.SelectedTabIndex = 0;
                        txtMailUser.Focus();
                        return false;
                    }
                    if(txtMailPassword.Text.Trim().Length == 0)
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_0162"));
                        tabControl1.SelectedTabIndex = 0;
                        txtMailPassword.Focus();
                        return false;
                    }
                }
            }
            return true;            
        }

        private bool TestOutlookAccount()
        {
            bool bookSucess = false;
            if(!Utils.IsProcessOpen("Outlook"))
			{
				Utils.ShowMessageInformation(Utils.GetMessage("MT_0157"));                    
			}
			else
			{
				Microsoft.Office.Interop.Outlook.Application app = new Microsoft.Office.Interop.Outlook.ApplicationClass();
				Microsoft.Office.Interop.Outlook.NameSpace ns = app.GetNamespace("MAPI");
				ns.Logon(null, null, null, null);
				Microsoft.Office.Interop.Outlook.MailItem oMsg = app.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;
				try
				{
					if(oMsg != null)
					{
                        ComboItem testItem = cboxAccounts.SelectedItem as ComboItem;
						frmTestMail frmTestMail = new frmTestMail();
						string mailto = frmTestMail.Display(testItem != null && testItem.Tag != null ? testItem.Tag.ToString() : "");
						if(mailto.Length>0)
						{
                            oMsg.To = mailto;
                            SafeMailItem safeMail = new SafeMailItem();
                            safeMail.Item = oMsg;
                            int pid = safeMail.GetIDsFromNames("{00020386-0000-0000-C000-000000000046}", "Subject");
                            safeMail.set_Fields(pid, Utils.GetMessage("MT_0099"));
                            safeMail.Body = Utils.GetMessage("MT_0098");
                            safeMail.Send();
                            bookSucess = true;
						}
					}
					try
					{
						Outlook.SyncObject syncObj = ns.SyncObjects[1];
						syncObj.Start();
						Utils.DisposeObject(syncObj);
					}
					catch
					{
					}
				}
				finally
				{
					try
					{
						ns.Logoff();
					}
					catch
					{
					}
					Utils.DisposeObject(oMsg);
					Utils.DisposeObject(ns);
					Utils.DisposeObject(app);
				}
			}
            return bookSucess;
        }

        private bool TestCoowireAccount()
        {
            bool bookSucess = false;
            string defaultvalue = mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPUser);
            frmTestMail frmTestMail = new frmTestMail();
            string mailto = frmTestMail.Display(defaultvalue);
            if(mailto.Length>0)
            {
                string subject = Utils.GetMessage("MT_0099");
                string body = Utils.GetMessage("MT_0098");
                string smtpserver = mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPServer);
                int smtpport = Convert.ToInt32(mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.Port));
                bool ssl = Convert.ToInt32(mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SSL))==0? false:true;
                string lognuser = mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPUser);
                string logpass = mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPPassword);
                string replyname = textBoxXUserName.Text.Trim();
                SMTPServer smtp = new SMTPServer(smtpserver, smtpport, ssl,lognuser, logpass);
                smtp.SendMail(mailto, subject, body, false, new string[]{}, textBoxXReplyEmail.Text, textBoxXUserName.Text,replyname);
                bookSucess = true;
            }
            return bookSucess;
        }

        private bool TestCustomAccount()
        {
            bool bookSucess = false;
            string defaultValue = "";
            if(txtMailUser.Enabled)
            {
                defaultValue = txtMailUser.Text.Trim();
            }
            frmTestMail frmTestMail = new frmTestMail();
            string mailto = frmTestMail.Display(defaultValue);
            if(mailto.Length>0)
            {
                string Server = txtMailServer.Text.Trim();
                string User = txtMailUser.Text.Trim();
                string Password = txtMailPassword.Text.Trim();
                int Port = 25;
                if(mServerPort.Length!=0)
                {
                    Port = Convert.ToInt16(mServerPort);
                }
                bool auth = chkAuthentication.Checked;  
                if(User==string.Empty)
                {
                    User = "CooWire";
                }    
                User = ServiceGetConfig(User, Server).Trim();
                string subject = Utils.GetMessage("MT_0099");
                string body = Utils.GetMessage("MT_0098");
                if(Server.ToLower().EndsWith("aol.com"))
                {
                    ESMTPServer smtp = new ESMTPServer(Server, Port, mServerSSL, User, Password);
                    smtp.SendMail(mailto, subject, body);
                }
                else
                {
                    SMTPServer smtp = new SMTPServer(Server, Port, mServerSSL, auth, User, Password);
                    smtp.SendMail(mailto, subject, body,false,new string[]{}, textBoxXReplyEmail.Text, textBoxXUserName.Text);
                }
                bookSucess = true;
            }
            return bookSucess;

        }

        private void cmdTest_Click(object sender, System.EventArgs e)
        {
            try
            {                
                bool bookSucess = false;
                if(!CheckEmailConfig())
                {
                    return;
                }
                if (cboServiceType.SelectedItem == ciUseOutlook)
                {
                    bookSucess = TestOutlookAccount();
                }
                else if (cboServiceType.SelectedItem == ciCooWireService)
                {
                    bookSucess = TestCoowireAccount();
                }
                else
                {
                    bookSucess = TestCustomAccount();
                }

                if(bookSucess)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0012"));
                }
            }
            catch
            {
                Utils.ShowMessageInformation(Utils.GetMessage("MT_0107"));
            }
        }
        private string ServiceGetConfig(string mailFrom, string mailServer)
        {
            if(!Utils.IsValidEmail(mailFrom))
            {
            
                string[] addressparts = mailServer.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                if(addressparts.Length>=2)
                {
                    mailFrom = mailFrom + "@" + addressparts[addressparts.Length-2] + '.' + addressparts[addressparts.Length-1];
                }
            }
            return mailFrom;
        
        }
        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(!CheckEmailConfig())
                {
                    return;
                }
                if(!CheckReplyConfig())
                {
                    return;
                }

                if(enabledAddinChanged)
                {
                    Utils.SetAddinStatus(chkEnabledAddin.Checked);
                }

                Utils.SetEnableERLOutlookAddin(chkOutlookFilter.Checked);

                SaveLog();
                SaveRosterMode();
                SaveServer();	
                SaveLanguage();
                SaveSendingInterval();
                SaveConfigVersion();

                mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.DoNotShowThisAgain,
                    chkxEnableOutlookAccounts.Checked==true?"0":"1");

				mobjConfig.Save();
                DialogResult = DialogResult.OK;
                this.Close();

            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private bool CheckReplyConfig()
        {
            if (cboServiceType.SelectedItem == ciOther || cboServiceType.SelectedItem == ciCooWireService)
            {
                if (textBoxXUserName.Text == string.Empty)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0106"));
                    tabControl1.SelectedTabIndex = 0;
                    textBoxXUserName.Focus();
                    return false;
                }
                if (textBoxXReplyEmail.Text == string.Empty)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0117"));
                    tabControl1.SelectedTabIndex = 0;
                    textBoxXReplyEmail.Focus();
                    return false;
                }
            }
            
            if (textBoxXReplyEmail.Text != string.Empty && !Utils.IsValidEmail(textBoxXReplyEmail.Text))
            {
                Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0001", new string[] { textBoxXReplyEmail.Text }));
                tabControl1.SelectedTabIndex = 0;
                this.textBoxXReplyEmail.Focus();
                return false;
            }

            return true;
        }

		private void SaveLog()
		{
			mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.SendLog, 
				chkLog.Checked?"1":"0");
		}

		private void SaveRosterMode()
		{
			mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.RosterMode, 
				cmbRosterMode.SelectedIndex.ToString());
		}

        private void SaveServer()
        {
			string mailMode = "";
			if (cboServiceType.SelectedItem==ciOther)
			{
				mailMode = "1";
			}
            else if (cboServiceType.SelectedItem == ciCooWireService)
            {
                mailMode = "2";
            }
			else if(cboServiceType.SelectedItem==ciFavoriteEmailProvidersGmail)
			{
				mailMode = "3";
			}
			else if(cboServiceType.SelectedItem==ciFavoriteEmailProvidersHotmail)
			{
				mailMode = "4";
			}
			else if(cboServiceType.SelectedItem==ciFavoriteEmailProvidersAOL)
			{
				mailMode = "5";
			}
			else
			{
				mailMode = "0";
			}
			mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.MailMode, mailMode);

			if(cboServiceType.SelectedItem==ciUseOutlook)
			{
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.OutlookOutgoingAccount, cboxAccounts.Text);
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.OutgoingAccountIsDefault, 
				cboxAccounts.SelectedItem==mDefaultAccount?"1":"0");
			}
			
			if(cboServiceType.SelectedItem != ciUseOutlook
                && cboServiceType.SelectedItem != ciCooWireService)
            {
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPServer, txtMailServer.Text.Trim());
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPUser, txtMailUser.Text.Trim());
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPPassword, txtMailPassword.Text.Trim());
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.Port, mServerPort.Trim());
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.SSL, mServerSSL?"1":"0");
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.Authentication, chkAuthentication.Checked?"1":"0");
            }
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyName, textBoxXUserName.Text.Trim());
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyEmail, textBoxXReplyEmail.Text.Trim());
		        mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.OutlookReplyAccount, 
				mCheckedButtonItem!=null?mCheckedButtonItem.Text:"");
		}

		private bool SaveConfigVersion()
		{
            mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.ConfigVersion, "2.0");
            return true;

		}
		private bool SaveSendingInterval()
		{
			if(mChangedInterval 
				|| mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.ConfigVersion)=="0")
			{
				if(iInterval.Value<0)
				{
					return false;
				}
				string inteval = iInterval.Value.ToString();
				mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.SendingInterval, inteval);
			}
			mChangedInterval = false;
			return true;
		}
		private void InitSendingInterval()
		{
			string interval = mobjConfig.GetConfigSendIntervalValue(EasyRosterLinkConfig.ConfigItem.SendingInterval);
			iInterval.Value = Convert.ToInt32(interval);
		}

        private bool SaveLanguage()
        {
            if (mChangedLanguage)
            {
                if (LanguageComboBox.SelectedIndex == -1) return false;

                //change the language
                string value = arrayCultureInfo.GetValue(LanguageComboBox.SelectedIndex).ToString();
                mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.Language, value);
                Utils.SetCurrnetThreadCulture(value);//make the program realize the CurrentCulture is changed
            }
            return true;
        }

        private void InitLanguages()
        {
            string languages = Utils.GetMessage("language");
            string cultures = Utils.GetMessage("cultureInfo");
            string[] languageList = languages.Split(';');
            arrayCultureInfo = cultures.Split(';');
            string currentLanguage = Utils.GetCurrentCultureLanguage();
            int index = 0;
            LanguageComboBox.Items.Clear();
            foreach (string language in languageList)
            {
                LanguageComboBox.Items.Add(language);
                if (currentLanguage == arrayCultureInfo.GetValue(index).ToString())
                {
                    LanguageComboBox.SelectedIndex = index;
                }
                index++;
            }
            mChangedLanguage = false;
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        private void LanguageComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (mIsLoading)
                {
                    return;
                }
                if (mRestartExcel)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0197"));
                }
                mChangedLanguage = true;
            }
            catch (Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

		private bool mIsLoading;
		private string[] arrayCultureInfo;
        private bool mChangedLanguage;
        private bool mblnSend;
        private bool mRestartExcel;
		private bool mIsOutlookInstalled;
		private bool mChangedInterval;
		
        private DevComponents.DotNetBar.LabelX labelX12;

        private DevComponents.DotNetBar.ButtonX cmdOK;
        private DevComponents.DotNetBar.ButtonX cmdCancel;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbRosterMode;
        private DevComponents.DotNetBar.LabelX lblMode;
        private DevComponents.Editors.ComboItem ciUseOutlook;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.Editors.ComboItem ciFavoriteEmailProviders;
        private DevComponents.Editors.ComboItem ciCooWireService;
        private DevComponents.Editors.ComboItem ciOther;
        private DevComponents.Editors.ComboItem ciFavoriteEmailProvidersGmail;
        private DevComponents.Editors.ComboItem ciFavoriteEmailProvidersHotmail;
        private DevComponents.Editors.ComboItem ciFavoriteEmailProvidersAOL;

        private DevComponents.DotNetBar.Controls.ComboBoxEx LanguageComboBox;
        private DevComponents.DotNetBar.ButtonX cmdTest;

		private Redemption.RDOSession mSession;
		private DevComponents.DotNetBar.LabelX lblLanguage;
        private DevComponents.DotNetBar.PanelEx groupBoxEmail;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMailPassword;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMailUser;
        private DevComponents.DotNetBar.LabelX lblPassword;
        private DevComponents.DotNetBar.LabelX lblUser;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkAuthentication;
        private DevComponents.DotNetBar.LabelX lblLogon;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMailServer;
        private DevComponents.DotNetBar.LabelX lblMailServer;
        private DevComponents.DotNetBar.LabelX lblServer;
        private DevComponents.AdvTree.ColumnHeader chAddress;
        private DevComponents.AdvTree.ColumnHeader chName;
        private DevComponents.AdvTree.Cell cell1;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkEnabledAddin;
		private bool enabledAddinChanged;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkLog;
        private DevComponents.DotNetBar.Controls.CheckBoxX chkOutlookFilter;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem tabItemEmail;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem tabItemOther;
		
        private DevComponents.DotNetBar.ButtonX btnxAdvancedSetting; 
		private string mServerPort;
		private bool mServerSSL;

        private DevComponents.DotNetBar.Controls.CheckBoxX chkxEnableOutlookAccounts;
        
		#region Init

		
		private void InitOption()
		{
			InitLanguages();
			chkEnabledAddin.Checked = Utils.GetAddinStatus();
            chkOutlookFilter.Checked = Utils.IsEnableERLOutlookAddin();

			InitServer();
            InitEnableOutlookAccounts();
			InitModeList();

        }

        private void InitEnableOutlookAccounts()
        {
            string strDoNotShowThisAgain = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.DoNotShowThisAgain);
            chkxEnableOutlookAccounts.Checked = 
                strDoNotShowThisAgain == "0" ? true : false;
        }

        #region VELRADOR Roster Mode

        private void InitModeList()
        {
			string description = Utils.GetMessage("MT_0115");

            string[] modeList = description.Split(';');
			cmbRosterMode.Items.Clear();
            for (int i = 0; i < modeList.Length; i++)
            {
				cmbRosterMode.Items.Add(modeList[i]);
            }
            int mode = Convert.ToInt16(mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.RosterMode));
            cmbRosterMode.SelectedIndex = mode;
        }

        #endregion

		private void SelectEmailProvider(string strMailMode)
		{
			if(string.Equals(strMailMode, "0"))
			{
				if (!mIsOutlookInstalled)
				{
					cboServiceType.SelectedItem = ciFavoriteEmailProvidersGmail;
				}
				else
				{ 
					cboServiceType.SelectedItem = ciUseOutlook;
				}
			}
			else if (string.Equals(strMailMode, "1"))
			{
				cboServiceType.SelectedItem = ciOther;
			}
            else if (string.Equals(strMailMode, "2"))
            {
                cboServiceType.SelectedItem = ciCooWireService;
            }
			else if (string.Equals(strMailMode, "3"))
			{
				cboServiceType.SelectedItem = ciFavoriteEmailProvidersGmail;
			}
			else if (string.Equals(strMailMode, "4"))
			{
				cboServiceType.SelectedItem = ciFavoriteEmailProvidersHotmail; 
			}
			else if (string.Equals(strMailMode, "5"))
			{
				cboServiceType.SelectedItem = ciFavoriteEmailProvidersAOL;
			}
		}

        private void InitServer()
        {
			string mailMode = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.MailMode);
			SelectEmailProvider(mailMode);
					
			if(cboServiceType.SelectedItem == ciUseOutlook)
			{
				SelectOutgoingAccount();
			}
			string smtpUser = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPUser);
            if (cboServiceType.SelectedItem == ciFavoriteEmailProvidersGmail)
            {
                SetGmailSMTPConfigValue(GetEmailName(smtpUser));
            }
            else if (cboServiceType.SelectedItem == ciFavoriteEmailProvidersHotmail)
            {	
                SetHotmailSMTPConfigValue(GetEmailName(smtpUser));
            }
            else if (cboServiceType.SelectedItem == ciFavoriteEmailProvidersAOL)
            {
                SetAolSMTPConfigValue(GetEmailName(smtpUser));
            }
            if (cboServiceType.SelectedItem != ciUseOutlook 
                && cboServiceType.SelectedItem != ciCooWireService)
            {
                InitMailConfigValue();
            }

            if (mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SendLog) == "1")
            {
                chkLog.Checked = true;
            }
            else
            {
                chkLog.Checked = false;
            }
			
			InitSendingInterval();

			string replyemail = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyEmail);
			string replyname = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyName);
			string outlookAccount = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.OutlookReplyAccount);
			
			SetReplyEmail(replyemail, replyname);
			SelectReplayAccount(outlookAccount);
        }


		private void SetGmailSMTPConfigValue(string emailName)
		{
			txtMailServer.Text = "smtp.gmail.com";
			mServerPort = "587";
			mServerSSL = true;
			chkAuthentication.Checked = true;
			txtMailUser.Text = emailName.Trim() + "@gmail.com";
			txtMailPassword.Text = "";
		}

		private void SetHotmailSMTPConfigValue(string emailName)
		{
			txtMailServer.Text = "smtp.live.com"; 
			mServerPort = "587";
			mServerSSL = true;
			chkAuthentication.Checked = true;
            txtMailUser.Text = emailName.Trim() + "@hotmail.com";
            txtMailPassword.Text = "";
		}

		private void SetAolSMTPConfigValue(string emailName)
		{
			txtMailServer.Text = "smtp.aol.com"; 
			mServerPort = "587";
			mServerSSL = false;
			chkAuthentication.Checked = true;
            txtMailUser.Text = emailName.Trim() + "@aol.com"; 
			txtMailPassword.Text = "";
		}

		private void SetOtherSMTPConfigValue()
		{
			txtMailServer.Text = ""; 
			mServerPort = "25";
			mServerSSL = false;
			chkAuthentication.Checked = true;
            txtMailUser.Text = ""; 
			txtMailPassword.Text = "";
		}

		private void InitMailConfigValue()
		{
			txtMailServer.Text = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPServer);
			txtMailUser.Text = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPUser);
			txtMailPassword.Text = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPPassword);
			mServerPort = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.Port);
			if(mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SSL)=="1")
			{
				mServerSSL = true;
			}
			else
			{
				mServerSSL = false;
			}
			if(mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.Authentication)=="1")
			{
				chkAuthentication.Checked = true;
				txtMailPassword.Enabled = true;
				txtMailUser.Enabled = true;
			}
			else
			{
				chkAuthentication.Checked = false;
				txtMailPassword.Enabled = false;
				txtMailUser.Enabled = false;
			}

		}

		private void SetMailDefaultConfigValue()
		{
			txtMailServer.Text = mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPServer);
			txtMailUser.Text = mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPUser);
			txtMailPassword.Text = mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPPassword);
			mServerPort = mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.Port);
			if(mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SSL)=="1")
			{
				mServerSSL = true;
			}
			else
			{
				mServerSSL = false;
			}
			if(mobjConfig.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.Authentication)=="1")
			{
				chkAuthentication.Checked = true;
				txtMailPassword.Enabled = true;
				txtMailUser.Enabled = true;
			}
			else
			{
				chkAuthentication.Checked = false;
				txtMailPassword.Enabled = false;
				txtMailUser.Enabled = false;
			}

		}


		private void frmConfig_Load(object sender, System.EventArgs e)
		{
			try
			{
				mIsLoading = true;
                mIsOutlookInstalled = Utils.CheckOutlookInstalled();
				if(!mIsOutlookInstalled)
				{
                    cboServiceType.Items.Remove(ciUseOutlook);
				}
				btnOutlookAccounts.Enabled = mIsOutlookInstalled;
				if(mIsOutlookInstalled)
				{
					InitSession();
					Utils.GetExchangeUserInfo(mSession, ref mExchangeUserAddress, ref mExchangeUserName);
					int AccCount = InitAccounts(new AddAccountItemCallback(this.AddOutlookOutgoingAccount));
					SetOutlookAccountControlStatus(AccCount > 0 ? true: false);
					if (AccCount > 1)
					{
						InitAccounts(new AddAccountItemCallback(this.AddOutlookReplyAccount));
                        btnOutlookAccounts.SubItemsExpandWidth = 12;
					}
				}
				InitOption();
				mIsLoading = false;
			}
			catch(Exception exp)
			{
				Utils.ShowError(exp);
			}
		}

        private void SetOutlookAccountControlStatus(bool enable)
        {
            cboxAccounts.Enabled = enable;
        }


		private void chkAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(chkAuthentication.Checked)
				{
					txtMailPassword.Enabled = true;
					txtMailUser.Enabled = true;
				}
				else
				{
					txtMailUser.Enabled = false;
					txtMailPassword.Enabled = false;
				}
			}
			catch(Exception exp)
			{
				Utils.ShowError(exp);
			}
		}

        private void SetAccountPrompt()
        {

            if (cboxAccounts.SelectedItem == mDefaultAccount)
            {
                lblxUseDefaultOutlookAccount.Visible = false; 
                this.cmdTest.Top = cboxAccounts.Top + lblxUseDefaultOutlookAccount.Height + 6;
            }
            else
            {
                lblxUseDefaultOutlookAccount.Visible = true;
                this.cmdTest.Top = lblxUseDefaultOutlookAccount.Top + lblxUseDefaultOutlookAccount.Height + 4;
                
            }
        }

        private void cboxAccounts_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetAccountPrompt();
            }
            catch (Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        private DevComponents.Editors.ComboItem mDefaultAccount;
        private ButtonItem mCheckedButtonItem;

        private void item_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (mEnableCheckedChange)
                {
                    ButtonItem item = sender as ButtonItem;
                    if (!Object.Equals(mCheckedButtonItem, item))
                    {
                        if (mCheckedButtonItem != null)
                        {
                            mEnableCheckedChange = false;
                            mCheckedButtonItem.Checked = false;
                            mEnableCheckedChange = true;
                        }
                    }
                    else
                    {
                        mEnableCheckedChange = false;
                        item.Checked = true;
                        mEnableCheckedChange = true;
                    }
                    mCheckedButtonItem = item;
                    string tag = mCheckedButtonItem.Tag.ToString();
                    SetReplyEmail(tag.Split('|')[1], tag.Split('|')[0]);
                }

            }
            catch (Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        private void btnxAdvancedSetting_Click(object sender, System.EventArgs e)
        {
            try
            {
				frmAdvanced frm = new frmAdvanced();
				frm.Port = mServerPort;
				frm.SSL = mServerSSL;
				if(frm.ShowDialog(this)==DialogResult.OK)
				{
					mServerPort = frm.Port;
					mServerSSL = frm.SSL;
				}
				frm.Dispose();
            }
            catch (Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

		private void chkEnabledAddin_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(mIsLoading)
				{
					return;
				}
				enabledAddinChanged = true;
			}
			catch(Exception exp)
			{
				Utils.ShowError(exp);
			}
		}

        private void lblReplyEmail_Click(object sender, System.EventArgs e)
        {

        }
        private string GetEmailName(string strEmailUser)
        {
            string result = strEmailUser;
            int atIndex = strEmailUser.LastIndexOf("@");
            if (atIndex >= 0)
            {
                result = strEmailUser.Substring(0, atIndex);
            }
            return result;
        }

        private void SetYourInfomationStatus()
        {
            if (!mIsOutlookInstalled
                || cboxAccounts.Items.Count == 0)
            {
                btnOutlookAccounts.Enabled = false;
            }
            else
            {
                btnOutlookAccounts.Enabled = true;
            }
            textBoxXUserName.Enabled = true;
            textBoxXReplyEmail.Enabled = true;
        }

        private void cboServiceType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                SetPanelVisable();
                SetPanelPostion();
                SetYourInfomationStatus();
                if (cboServiceType.SelectedItem == ciUseOutlook)
                {
                    SelectOutgoingAccount();
                }
                else if (cboServiceType.SelectedItem == ciFavoriteEmailProviders)
                {
                    cboServiceType.SelectedItem = ciFavoriteEmailProvidersGmail;
                }
                else if (cboServiceType.SelectedItem == ciFavoriteEmailProvidersGmail)
                {
                    SetGmailSMTPConfigValue(GetEmailName(txtMailUser.Text.Trim()));
                }
                else if (cboServiceType.SelectedItem == ciFavoriteEmailProvidersHotmail)
                {
                    SetHotmailSMTPConfigValue(GetEmailName(txtMailUser.Text.Trim()));
                }
                else if (cboServiceType.SelectedItem == ciFavoriteEmailProvidersAOL)
                {
                    SetAolSMTPConfigValue(GetEmailName(txtMailUser.Text.Trim()));
                }
                else if (cboServiceType.SelectedItem == ciCooWireService)
                {
                    
                }
                else if (cboServiceType.SelectedItem == ciOther)
                {
                    SetOtherSMTPConfigValue();

                }
            }
            catch (Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        private void btnOutlookAccounts_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (btnOutlookAccounts.SubItems == null
                    || btnOutlookAccounts.SubItems.Count == 0)
                {
		            InitSession();
                    RDOAccount account = Utils.GetDefaultAccountInOutlook(mSession);            
			        string address = Utils.GetAccountAddress(account, mExchangeUserAddress);
					string name = Utils.GetAccountUserName(account, mExchangeUserName);
					SetReplyEmail(address, name);	
                }
            
            }
            catch (Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

		private void iInterval_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				mChangedInterval = true;
				if(iInterval.Value==0)
				{
					iInterval.Text = "0";	 
				}
			}
			catch
			{
			}
		}

		private void tabControlPanel1_Click(object sender, System.EventArgs e)
		{

		}

        private DevComponents.DotNetBar.Bar barOutlookAccounts;
        private DevComponents.DotNetBar.ButtonItem btnOutlookAccounts;
        private ComboBoxEx cboxAccounts;
        private LabelX lblxAccounts;
        private LabelX labelX2;
        private LabelX lblReplyEmail;
        private TextBoxX textBoxXUserName;
        private LabelX lblEmail;
        private LabelX lblUserName;
        private TextBoxX textBoxXReplyEmail;
        private ComboBoxEx cboServiceType;
        private LabelX labelX1;
        private LabelX labelX4;
        private DevComponents.Editors.IntegerInput iInterval;
        private LabelX labelX5;
		private LabelX labelX6;
        private LabelX lblxUseDefaultOutlookAccount;
        private PanelEx pleOrganizer;
        private LabelX lblUseDefault;

        private DevComponents.AdvTree.ColumnHeader chType;
		#endregion
	}
}
