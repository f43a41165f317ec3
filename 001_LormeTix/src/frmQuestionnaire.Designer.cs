namespace LormeTix
{
	partial class frmQuestionnaire
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQuestionnaire));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.btnDelAttach = new DevComponents.DotNetBar.ButtonX();
			this.btnAddAttach = new DevComponents.DotNetBar.ButtonX();
			this.txtSubject = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.lblQuestion = new DevComponents.DotNetBar.LabelX();
			this.lblAttachment = new DevComponents.DotNetBar.LabelX();
			this.lblEmailBody = new DevComponents.DotNetBar.LabelX();
			this.btnSave = new DevComponents.DotNetBar.ButtonX();
			this.btnCancel = new DevComponents.DotNetBar.ButtonX();
			this.btnHelp = new DevComponents.DotNetBar.ButtonX();
			this.tabControl1 = new DevComponents.DotNetBar.TabControl();
			this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
			this.btnRemoveEmailBody = new DevComponents.DotNetBar.ButtonX();
			this.btnImportEmailBody = new DevComponents.DotNetBar.ButtonX();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.webBrowserEmailBody = new HTMLEditorControl.Editor();
			this.lblInstruction = new DevComponents.DotNetBar.LabelX();
			this.txtInstruction = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.lstAttachment = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnOpenAttach = new DevComponents.DotNetBar.ButtonX();
			this.lblEmailSubject = new DevComponents.DotNetBar.LabelX();
			this.txtDescription = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.tabItemGeneral = new DevComponents.DotNetBar.TabItem(this.components);
			this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
			this.checkBoxSelectRoster = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.lblCount = new DevComponents.DotNetBar.LabelX();
			this.btnShowMaster = new DevComponents.DotNetBar.ButtonX();
			this.btnAddToMaster = new DevComponents.DotNetBar.ButtonX();
			this.advTreeSelectRoster = new DevComponents.AdvTree.AdvTree();
			this.columnHeaderSelectRoster = new DevComponents.AdvTree.ColumnHeader();
			this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.btnSetupMode = new DevComponents.DotNetBar.ButtonX();
			this.dgvRoster = new DevComponents.DotNetBar.Controls.DataGridViewX();
			this.CheckedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.EmailColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.StatusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ModeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.bindingSourceRoster = new System.Windows.Forms.BindingSource(this.components);
			this.myDataSet = new System.Data.DataSet();
			this.dtMember = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn8 = new System.Data.DataColumn();
			this.dataColumn10 = new System.Data.DataColumn();
			this.dataColumn11 = new System.Data.DataColumn();
			this.btnEdit = new DevComponents.DotNetBar.ButtonX();
			this.btnAddFrom = new DevComponents.DotNetBar.ButtonX();
			this.buttonItemImportMaster = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItemImportOutlook = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItemImportExcel = new DevComponents.DotNetBar.ButtonItem();
			this.buttonItemImportFile = new DevComponents.DotNetBar.ButtonItem();
			this.btnNewRoster = new DevComponents.DotNetBar.ButtonX();
			this.btnDelRoster = new DevComponents.DotNetBar.ButtonX();
			this.tabItemRoster = new DevComponents.DotNetBar.TabItem(this.components);
			this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
			this.btnExpandAll = new DevComponents.DotNetBar.ButtonX();
			this.barField = new DevComponents.DotNetBar.Bar();
			this.btnItemFieldMoveFirst = new DevComponents.DotNetBar.ButtonItem();
			this.btnItemFieldMovePrev = new DevComponents.DotNetBar.ButtonItem();
			this.btnItemFieldMoveNext = new DevComponents.DotNetBar.ButtonItem();
			this.btnItemFieldMoveLast = new DevComponents.DotNetBar.ButtonItem();
			this.btnItemFieldMovePrevPage = new DevComponents.DotNetBar.ButtonItem();
			this.btnItemFieldMoveNextPage = new DevComponents.DotNetBar.ButtonItem();
			this.btnItemFieldMoveNewPage = new DevComponents.DotNetBar.ButtonItem();
			this.btnAddPage = new DevComponents.DotNetBar.ButtonX();
			this.advTreeField = new DevComponents.AdvTree.AdvTree();
			this.colHeaderTitle = new DevComponents.AdvTree.ColumnHeader();
			this.colHeaderFormat = new DevComponents.AdvTree.ColumnHeader();
			this.colHeaderDefault = new DevComponents.AdvTree.ColumnHeader();
			this.StylePage = new DevComponents.DotNetBar.ElementStyle();
			this.StyleField = new DevComponents.DotNetBar.ElementStyle();
			this.btnEditField = new DevComponents.DotNetBar.ButtonX();
			this.btnDelField = new DevComponents.DotNetBar.ButtonX();
			this.btnAddField = new DevComponents.DotNetBar.ButtonX();
			this.btnCollapseAll = new DevComponents.DotNetBar.ButtonX();
			this.tabItemData = new DevComponents.DotNetBar.TabItem(this.components);
			this.btnSendEmail = new DevComponents.DotNetBar.ButtonX();
			this.openFileDialogImport = new System.Windows.Forms.OpenFileDialog();
			this.dsUser = new System.Data.DataSet();
			this.dtUser = new System.Data.DataTable();
			this.dataColumn5 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.dataColumn7 = new System.Data.DataColumn();
			this.dataColumn9 = new System.Data.DataColumn();
			this.superTooltipExample = new DevComponents.DotNetBar.SuperTooltip();
			this.btnPreview = new DevComponents.DotNetBar.ButtonX();
			this.comboBoxCooWireType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.comboItemSurvey = new DevComponents.Editors.ComboItem();
			this.comboItemAnnouncement = new DevComponents.Editors.ComboItem();
			this.labelXCooWireType = new DevComponents.DotNetBar.LabelX();
			this.labelCooWireTypeText = new DevComponents.DotNetBar.LabelX();
			this.linkLabelSurveyURL = new System.Windows.Forms.LinkLabel();
			this.rImageSurveyURL = new DevComponents.DotNetBar.Controls.ReflectionImage();
			this.chkxAutoFillParticipant = new DevComponents.DotNetBar.Controls.CheckBoxX();
			((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabControlPanel1.SuspendLayout();
			this.panelPreview.SuspendLayout();
			this.tabControlPanel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.advTreeSelectRoster)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvRoster)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceRoster)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myDataSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtMember)).BeginInit();
			this.tabControlPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barField)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.advTreeField)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtUser)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDelAttach
			// 
			this.btnDelAttach.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnDelAttach, "btnDelAttach");
			this.btnDelAttach.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnDelAttach.Name = "btnDelAttach";
			this.btnDelAttach.Click += new System.EventHandler(this.btnDelAttach_Click);
			// 
			// btnAddAttach
			// 
			this.btnAddAttach.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnAddAttach, "btnAddAttach");
			this.btnAddAttach.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnAddAttach.Name = "btnAddAttach";
			this.btnAddAttach.Click += new System.EventHandler(this.btnAddAttach_Click);
			// 
			// txtSubject
			// 
			resources.ApplyResources(this.txtSubject, "txtSubject");
			this.txtSubject.Border.Class = "TextBoxBorder";
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.txtSubject.TextChanged += new System.EventHandler(this.txtSubject_TextChanged);
			// 
			// lblQuestion
			// 
			resources.ApplyResources(this.lblQuestion, "lblQuestion");
			this.lblQuestion.BackColor = System.Drawing.Color.Transparent;
			this.lblQuestion.Name = "lblQuestion";
			// 
			// lblAttachment
			// 
			resources.ApplyResources(this.lblAttachment, "lblAttachment");
			this.lblAttachment.BackColor = System.Drawing.Color.Transparent;
			this.lblAttachment.Name = "lblAttachment";
			// 
			// lblEmailBody
			// 
			resources.ApplyResources(this.lblEmailBody, "lblEmailBody");
			this.lblEmailBody.BackColor = System.Drawing.Color.Transparent;
			this.lblEmailBody.Name = "lblEmailBody";
			// 
			// btnSave
			// 
			this.btnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnSave.Name = "btnSave";
			this.btnSave.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.SubItemsExpandWidth = 17;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// tabControl1
			// 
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
			this.tabControl1.Controls.Add(this.tabControlPanel4);
			this.tabControl1.Controls.Add(this.tabControlPanel2);
			this.tabControl1.FixedTabSize = new System.Drawing.Size(80, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.tabControl1.SelectedTabIndex = 0;
			this.tabControl1.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
			this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
			this.tabControl1.Tabs.Add(this.tabItemGeneral);
			this.tabControl1.Tabs.Add(this.tabItemData);
			this.tabControl1.Tabs.Add(this.tabItemRoster);
			this.tabControl1.TabStop = false;
			this.tabControl1.SelectedTabChanged += new DevComponents.DotNetBar.TabStrip.SelectedTabChangedEventHandler(this.tabControl1_SelectedTabChanged);
			// 
			// tabControlPanel1
			// 
			resources.ApplyResources(this.tabControlPanel1, "tabControlPanel1");
			this.tabControlPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.tabControlPanel1.Controls.Add(this.btnRemoveEmailBody);
			this.tabControlPanel1.Controls.Add(this.btnImportEmailBody);
			this.tabControlPanel1.Controls.Add(this.panelPreview);
			this.tabControlPanel1.Controls.Add(this.lblInstruction);
			this.tabControlPanel1.Controls.Add(this.txtInstruction);
			this.tabControlPanel1.Controls.Add(this.lstAttachment);
			this.tabControlPanel1.Controls.Add(this.btnOpenAttach);
			this.tabControlPanel1.Controls.Add(this.lblEmailSubject);
			this.tabControlPanel1.Controls.Add(this.txtDescription);
			this.tabControlPanel1.Controls.Add(this.lblEmailBody);
			this.tabControlPanel1.Controls.Add(this.lblAttachment);
			this.tabControlPanel1.Controls.Add(this.btnDelAttach);
			this.tabControlPanel1.Controls.Add(this.txtSubject);
			this.tabControlPanel1.Controls.Add(this.btnAddAttach);
			this.tabControlPanel1.Name = "tabControlPanel1";
			this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
			this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
			this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
			this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
			| DevComponents.DotNetBar.eBorderSide.Bottom)));
			this.tabControlPanel1.Style.GradientAngle = 90;
			this.tabControlPanel1.TabItem = this.tabItemGeneral;
			// 
			// btnRemoveEmailBody
			// 
			this.btnRemoveEmailBody.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnRemoveEmailBody, "btnRemoveEmailBody");
			this.btnRemoveEmailBody.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnRemoveEmailBody.Name = "btnRemoveEmailBody";
			this.btnRemoveEmailBody.Click += new System.EventHandler(this.btnRemoveEmailBody_Click);
			// 
			// btnImportEmailBody
			// 
			this.btnImportEmailBody.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnImportEmailBody, "btnImportEmailBody");
			this.btnImportEmailBody.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnImportEmailBody.Name = "btnImportEmailBody";
			this.btnImportEmailBody.Click += new System.EventHandler(this.btnImportEmailBody_Click);
			// 
			// panelPreview
			// 
			resources.ApplyResources(this.panelPreview, "panelPreview");
			this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelPreview.Controls.Add(this.webBrowserEmailBody);
			this.panelPreview.Name = "panelPreview";
			// 
			// webBrowserEmailBody
			// 
			this.webBrowserEmailBody.BodyHtml = null;
			this.webBrowserEmailBody.BodyText = null;
			resources.ApplyResources(this.webBrowserEmailBody, "webBrowserEmailBody");
			this.webBrowserEmailBody.DocumentText = resources.GetString("webBrowserEmailBody.DocumentText");
			this.webBrowserEmailBody.EditorBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.webBrowserEmailBody.EditorForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.webBrowserEmailBody.FontSize = HTMLEditorControl.FontSize.Three;
			this.webBrowserEmailBody.Name = "webBrowserEmailBody";
			// 
			// lblInstruction
			// 
			resources.ApplyResources(this.lblInstruction, "lblInstruction");
			this.lblInstruction.BackColor = System.Drawing.Color.Transparent;
			this.lblInstruction.Name = "lblInstruction";
			// 
			// txtInstruction
			// 
			resources.ApplyResources(this.txtInstruction, "txtInstruction");
			this.txtInstruction.Border.Class = "TextBoxBorder";
			this.txtInstruction.Name = "txtInstruction";
			this.txtInstruction.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.txtInstruction.TextChanged += new System.EventHandler(this.txtInstruction_TextChanged);
			// 
			// lstAttachment
			// 
			resources.ApplyResources(this.lstAttachment, "lstAttachment");
			this.lstAttachment.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader2});
			this.lstAttachment.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstAttachment.HideSelection = false;
			this.lstAttachment.MultiSelect = false;
			this.lstAttachment.Name = "lstAttachment";
			this.lstAttachment.UseCompatibleStateImageBehavior = false;
			this.lstAttachment.View = System.Windows.Forms.View.Details;
			this.lstAttachment.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstAttachment_MouseDoubleClick);
			this.lstAttachment.SelectedIndexChanged += new System.EventHandler(this.lstAttachment_SelectedIndexChanged);
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// btnOpenAttach
			// 
			this.btnOpenAttach.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnOpenAttach, "btnOpenAttach");
			this.btnOpenAttach.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnOpenAttach.Name = "btnOpenAttach";
			this.btnOpenAttach.Click += new System.EventHandler(this.btnOpenAttach_Click);
			// 
			// lblEmailSubject
			// 
			resources.ApplyResources(this.lblEmailSubject, "lblEmailSubject");
			this.lblEmailSubject.BackColor = System.Drawing.Color.Transparent;
			this.lblEmailSubject.Name = "lblEmailSubject";
			// 
			// txtDescription
			// 
			resources.ApplyResources(this.txtDescription, "txtDescription");
			this.txtDescription.Border.Class = "TextBoxBorder";
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
			// 
			// tabItemGeneral
			// 
			this.tabItemGeneral.AttachedControl = this.tabControlPanel1;
			this.tabItemGeneral.Name = "tabItemGeneral";
			resources.ApplyResources(this.tabItemGeneral, "tabItemGeneral");
			// 
			// tabControlPanel4
			// 
			this.tabControlPanel4.Controls.Add(this.checkBoxSelectRoster);
			this.tabControlPanel4.Controls.Add(this.lblCount);
			this.tabControlPanel4.Controls.Add(this.btnShowMaster);
			this.tabControlPanel4.Controls.Add(this.btnAddToMaster);
			this.tabControlPanel4.Controls.Add(this.advTreeSelectRoster);
			this.tabControlPanel4.Controls.Add(this.btnSetupMode);
			this.tabControlPanel4.Controls.Add(this.dgvRoster);
			this.tabControlPanel4.Controls.Add(this.btnEdit);
			this.tabControlPanel4.Controls.Add(this.btnAddFrom);
			this.tabControlPanel4.Controls.Add(this.btnNewRoster);
			this.tabControlPanel4.Controls.Add(this.btnDelRoster);
			resources.ApplyResources(this.tabControlPanel4, "tabControlPanel4");
			this.tabControlPanel4.Name = "tabControlPanel4";
			this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
			this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
			this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
			this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
			| DevComponents.DotNetBar.eBorderSide.Bottom)));
			this.tabControlPanel4.Style.GradientAngle = 90;
			this.tabControlPanel4.TabItem = this.tabItemRoster;
			this.tabControlPanel4.TabStop = true;
			// 
			// checkBoxSelectRoster
			// 
			this.checkBoxSelectRoster.BackColor = System.Drawing.Color.Gainsboro;
			resources.ApplyResources(this.checkBoxSelectRoster, "checkBoxSelectRoster");
			this.checkBoxSelectRoster.Name = "checkBoxSelectRoster";
			this.checkBoxSelectRoster.TabStop = false;
			this.checkBoxSelectRoster.CheckedChanged += new System.EventHandler(this.checkBoxSelectRoster_CheckedChanged);
			// 
			// lblCount
			// 
			resources.ApplyResources(this.lblCount, "lblCount");
			this.lblCount.BackColor = System.Drawing.Color.Transparent;
			this.lblCount.Name = "lblCount";
			// 
			// btnShowMaster
			// 
			this.btnShowMaster.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnShowMaster, "btnShowMaster");
			this.btnShowMaster.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnShowMaster.Name = "btnShowMaster";
			this.btnShowMaster.Click += new System.EventHandler(this.btnShowMaster_Click);
			// 
			// btnAddToMaster
			// 
			this.btnAddToMaster.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnAddToMaster, "btnAddToMaster");
			this.btnAddToMaster.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnAddToMaster.Name = "btnAddToMaster";
			this.btnAddToMaster.Click += new System.EventHandler(this.btnAddToMaster_Click);
			// 
			// advTreeSelectRoster
			// 
			this.advTreeSelectRoster.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
			this.advTreeSelectRoster.AllowDrop = true;
			resources.ApplyResources(this.advTreeSelectRoster, "advTreeSelectRoster");
			this.advTreeSelectRoster.BackColor = System.Drawing.SystemColors.Window;
			this.advTreeSelectRoster.BackgroundStyle.Class = "TreeBorderKey";
			this.advTreeSelectRoster.Columns.Add(this.columnHeaderSelectRoster);
			this.advTreeSelectRoster.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.Image;
			this.advTreeSelectRoster.ExpandWidth = 8;
			this.advTreeSelectRoster.Name = "advTreeSelectRoster";
			this.advTreeSelectRoster.NodesConnector = this.nodeConnector1;
			this.advTreeSelectRoster.NodeStyle = this.elementStyle1;
			this.advTreeSelectRoster.PathSeparator = ";";
			this.advTreeSelectRoster.Styles.Add(this.elementStyle1);
			this.advTreeSelectRoster.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advTreeSelectRoster_AfterNodeSelect);
			// 
			// columnHeaderSelectRoster
			// 
			this.columnHeaderSelectRoster.Name = "columnHeaderSelectRoster";
			this.columnHeaderSelectRoster.Text = "Roster";
			this.columnHeaderSelectRoster.Width.Relative = 100;
			// 
			// nodeConnector1
			// 
			this.nodeConnector1.LineColor = System.Drawing.Color.Transparent;
			// 
			// elementStyle1
			// 
			this.elementStyle1.Name = "elementStyle1";
			this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// btnSetupMode
			// 
			this.btnSetupMode.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnSetupMode, "btnSetupMode");
			this.btnSetupMode.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnSetupMode.Name = "btnSetupMode";
			this.btnSetupMode.Click += new System.EventHandler(this.btnSetupMode_Click);
			// 
			// dgvRoster
			// 
			this.dgvRoster.AllowUserToAddRows = false;
			this.dgvRoster.AllowUserToDeleteRows = false;
			this.dgvRoster.AllowUserToResizeRows = false;
			resources.ApplyResources(this.dgvRoster, "dgvRoster");
			this.dgvRoster.AutoGenerateColumns = false;
			this.dgvRoster.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvRoster.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvRoster.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgvRoster.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvRoster.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.CheckedColumn,
			this.EmailColumn,
			this.NameColumn,
			this.StatusColumn,
			this.ModeColumn});
			this.dgvRoster.DataSource = this.bindingSourceRoster;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvRoster.DefaultCellStyle = dataGridViewCellStyle1;
			this.dgvRoster.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
			this.dgvRoster.HighlightSelectedColumnHeaders = false;
			this.dgvRoster.MultiSelect = false;
			this.dgvRoster.Name = "dgvRoster";
			this.dgvRoster.PaintEnhancedSelection = false;
			this.dgvRoster.RowHeadersVisible = false;
			this.dgvRoster.RowTemplate.Height = 23;
			this.dgvRoster.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvRoster.StandardTab = true;
			this.dgvRoster.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvRoster_CellMouseClick);
			this.dgvRoster.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvRoster_CellMouseDoubleClick);
			// 
			// CheckedColumn
			// 
			this.CheckedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.CheckedColumn.DataPropertyName = "Checked";
			resources.ApplyResources(this.CheckedColumn, "CheckedColumn");
			this.CheckedColumn.Name = "CheckedColumn";
			// 
			// EmailColumn
			// 
			this.EmailColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.EmailColumn.DataPropertyName = "Email";
			resources.ApplyResources(this.EmailColumn, "EmailColumn");
			this.EmailColumn.MaxInputLength = 50;
			this.EmailColumn.Name = "EmailColumn";
			this.EmailColumn.ReadOnly = true;
			// 
			// NameColumn
			// 
			this.NameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.NameColumn.DataPropertyName = "Name";
			resources.ApplyResources(this.NameColumn, "NameColumn");
			this.NameColumn.MaxInputLength = 50;
			this.NameColumn.Name = "NameColumn";
			this.NameColumn.ReadOnly = true;
			// 
			// StatusColumn
			// 
			this.StatusColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.StatusColumn.DataPropertyName = "Status";
			resources.ApplyResources(this.StatusColumn, "StatusColumn");
			this.StatusColumn.Name = "StatusColumn";
			this.StatusColumn.ReadOnly = true;
			// 
			// ModeColumn
			// 
			this.ModeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ModeColumn.DataPropertyName = "Mode";
			resources.ApplyResources(this.ModeColumn, "ModeColumn");
			this.ModeColumn.Name = "ModeColumn";
			this.ModeColumn.ReadOnly = true;
			// 
			// bindingSourceRoster
			// 
			this.bindingSourceRoster.DataSource = this.myDataSet;
			this.bindingSourceRoster.DataMember = "dtMember";
			// 
			// myDataSet
			// 
			this.myDataSet.DataSetName = "NewDataSet";
			this.myDataSet.Tables.AddRange(new System.Data.DataTable[] {
			this.dtMember});
			// 
			// dtMember
			// 
			this.dtMember.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn1,
			this.dataColumn2,
			this.dataColumn3,
			this.dataColumn4,
			this.dataColumn8,
			this.dataColumn10,
			this.dataColumn11});
			this.dtMember.Constraints.AddRange(new System.Data.Constraint[] {
			new System.Data.UniqueConstraint("Constraint1", new string[] {
						"Email"}, true)});
			this.dtMember.PrimaryKey = new System.Data.DataColumn[] {
			this.dataColumn2};
			this.dtMember.TableName = "dtMember";
			// 
			// dataColumn1
			// 
			this.dataColumn1.ColumnName = "Checked";
			this.dataColumn1.DataType = typeof(bool);
			this.dataColumn1.DefaultValue = false;
			// 
			// dataColumn2
			// 
			this.dataColumn2.AllowDBNull = false;
			this.dataColumn2.ColumnName = "Email";
			// 
			// dataColumn3
			// 
			this.dataColumn3.ColumnName = "Name";
			// 
			// dataColumn4
			// 
			this.dataColumn4.ColumnName = "Status";
			// 
			// dataColumn8
			// 
			this.dataColumn8.ColumnName = "Mode";
			// 
			// dataColumn10
			// 
			this.dataColumn10.ColumnName = "Date Sent";
			// 
			// dataColumn11
			// 
			this.dataColumn11.ColumnName = "Date Received";
			// 
			// btnEdit
			// 
			this.btnEdit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnEdit, "btnEdit");
			this.btnEdit.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnAddFrom
			// 
			this.btnAddFrom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnAddFrom, "btnAddFrom");
			this.btnAddFrom.AutoExpandOnClick = true;
			this.btnAddFrom.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnAddFrom.ImagePosition = DevComponents.DotNetBar.eImagePosition.Right;
			this.btnAddFrom.Name = "btnAddFrom";
			this.btnAddFrom.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
			this.buttonItemImportMaster,
			this.buttonItemImportOutlook,
			this.buttonItemImportExcel,
			this.buttonItemImportFile});
			// 
			// buttonItemImportMaster
			// 
			this.buttonItemImportMaster.GlobalItem = false;
			this.buttonItemImportMaster.ImagePaddingHorizontal = 8;
			this.buttonItemImportMaster.Name = "buttonItemImportMaster";
			resources.ApplyResources(this.buttonItemImportMaster, "buttonItemImportMaster");
			this.buttonItemImportMaster.Click += new System.EventHandler(this.buttonItemImportMaster_Click);
			// 
			// buttonItemImportOutlook
			// 
			this.buttonItemImportOutlook.GlobalItem = false;
			this.buttonItemImportOutlook.ImagePaddingHorizontal = 8;
			this.buttonItemImportOutlook.Name = "buttonItemImportOutlook";
			resources.ApplyResources(this.buttonItemImportOutlook, "buttonItemImportOutlook");
			this.buttonItemImportOutlook.Click += new System.EventHandler(this.buttonItemImportOutlook_Click);
			// 
			// buttonItemImportExcel
			// 
			this.buttonItemImportExcel.GlobalItem = false;
			this.buttonItemImportExcel.ImagePaddingHorizontal = 8;
			this.buttonItemImportExcel.Name = "buttonItemImportExcel";
			resources.ApplyResources(this.buttonItemImportExcel, "buttonItemImportExcel");
			this.buttonItemImportExcel.Click += new System.EventHandler(this.buttonItemImportExcel_Click);
			// 
			// buttonItemImportFile
			// 
			this.buttonItemImportFile.GlobalItem = false;
			this.buttonItemImportFile.ImagePaddingHorizontal = 8;
			this.buttonItemImportFile.Name = "buttonItemImportFile";
			resources.ApplyResources(this.buttonItemImportFile, "buttonItemImportFile");
			this.buttonItemImportFile.Click += new System.EventHandler(this.buttonItemImportFile_Click);
			// 
			// btnNewRoster
			// 
			this.btnNewRoster.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnNewRoster, "btnNewRoster");
			this.btnNewRoster.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnNewRoster.Name = "btnNewRoster";
			this.btnNewRoster.Click += new System.EventHandler(this.btnNewRoster_Click);
			// 
			// btnDelRoster
			// 
			this.btnDelRoster.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnDelRoster, "btnDelRoster");
			this.btnDelRoster.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnDelRoster.Name = "btnDelRoster";
			this.btnDelRoster.Click += new System.EventHandler(this.btnDelRoster_Click);
			// 
			// tabItemRoster
			// 
			this.tabItemRoster.AttachedControl = this.tabControlPanel4;
			this.tabItemRoster.Name = "tabItemRoster";
			resources.ApplyResources(this.tabItemRoster, "tabItemRoster");
			// 
			// tabControlPanel2
			// 
			this.tabControlPanel2.Controls.Add(this.btnExpandAll);
			this.tabControlPanel2.Controls.Add(this.barField);
			this.tabControlPanel2.Controls.Add(this.btnAddPage);
			this.tabControlPanel2.Controls.Add(this.advTreeField);
			this.tabControlPanel2.Controls.Add(this.btnEditField);
			this.tabControlPanel2.Controls.Add(this.btnDelField);
			this.tabControlPanel2.Controls.Add(this.btnAddField);
			this.tabControlPanel2.Controls.Add(this.lblQuestion);
			this.tabControlPanel2.Controls.Add(this.btnCollapseAll);
			resources.ApplyResources(this.tabControlPanel2, "tabControlPanel2");
			this.tabControlPanel2.Name = "tabControlPanel2";
			this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(253, 253, 254);
			this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.Color.FromArgb(157, 188, 227);
			this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 165, 199);
			this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
			| DevComponents.DotNetBar.eBorderSide.Bottom)));
			this.tabControlPanel2.Style.GradientAngle = 90;
			this.tabControlPanel2.TabItem = this.tabItemData;
			this.tabControlPanel2.TabStop = true;
			this.tabControlPanel2.Resize += new System.EventHandler(this.tabControlPanel2_Resize);
			// 
			// btnExpandAll
			// 
			this.btnExpandAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnExpandAll, "btnExpandAll");
			this.btnExpandAll.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnExpandAll.Name = "btnExpandAll";
			this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
			// 
			// barField
			// 
			this.barField.AutoHideTabTextAlwaysVisible = true;
			this.barField.BackColor = System.Drawing.Color.Transparent;
			this.barField.DockSide = DevComponents.DotNetBar.eDockSide.Document;
			resources.ApplyResources(this.barField, "barField");
			this.barField.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
			this.btnItemFieldMoveFirst,
			this.btnItemFieldMovePrev,
			this.btnItemFieldMoveNext,
			this.btnItemFieldMoveLast,
			this.btnItemFieldMovePrevPage,
			this.btnItemFieldMoveNextPage,
			this.btnItemFieldMoveNewPage});
			this.barField.Name = "barField";
			this.barField.Stretch = true;
			this.barField.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			this.barField.TabStop = false;
			// 
			// btnItemFieldMoveFirst
			// 
			this.btnItemFieldMoveFirst.Image = ((System.Drawing.Image)(resources.GetObject("btnItemFieldMoveFirst.Image")));
			this.btnItemFieldMoveFirst.ImagePaddingHorizontal = 8;
			this.btnItemFieldMoveFirst.Name = "btnItemFieldMoveFirst";
			resources.ApplyResources(this.btnItemFieldMoveFirst, "btnItemFieldMoveFirst");
			this.btnItemFieldMoveFirst.Click += new System.EventHandler(this.btnItemFieldMoveFirst_Click);
			// 
			// btnItemFieldMovePrev
			// 
			this.btnItemFieldMovePrev.Image = ((System.Drawing.Image)(resources.GetObject("btnItemFieldMovePrev.Image")));
			this.btnItemFieldMovePrev.ImagePaddingHorizontal = 8;
			this.btnItemFieldMovePrev.Name = "btnItemFieldMovePrev";
			resources.ApplyResources(this.btnItemFieldMovePrev, "btnItemFieldMovePrev");
			this.btnItemFieldMovePrev.Click += new System.EventHandler(this.btnItemFieldMovePrev_Click);
			// 
			// btnItemFieldMoveNext
			// 
			this.btnItemFieldMoveNext.Image = ((System.Drawing.Image)(resources.GetObject("btnItemFieldMoveNext.Image")));
			this.btnItemFieldMoveNext.ImagePaddingHorizontal = 8;
			this.btnItemFieldMoveNext.Name = "btnItemFieldMoveNext";
			resources.ApplyResources(this.btnItemFieldMoveNext, "btnItemFieldMoveNext");
			this.btnItemFieldMoveNext.Click += new System.EventHandler(this.btnItemFieldMoveNext_Click);
			// 
			// btnItemFieldMoveLast
			// 
			this.btnItemFieldMoveLast.Image = ((System.Drawing.Image)(resources.GetObject("btnItemFieldMoveLast.Image")));
			this.btnItemFieldMoveLast.ImagePaddingHorizontal = 8;
			this.btnItemFieldMoveLast.Name = "btnItemFieldMoveLast";
			resources.ApplyResources(this.btnItemFieldMoveLast, "btnItemFieldMoveLast");
			this.btnItemFieldMoveLast.Click += new System.EventHandler(this.btnItemFieldMoveLast_Click);
			// 
			// btnItemFieldMovePrevPage
			// 
			this.btnItemFieldMovePrevPage.BeginGroup = true;
			this.btnItemFieldMovePrevPage.Image = ((System.Drawing.Image)(resources.GetObject("btnItemFieldMovePrevPage.Image")));
			this.btnItemFieldMovePrevPage.ImagePaddingHorizontal = 8;
			this.btnItemFieldMovePrevPage.Name = "btnItemFieldMovePrevPage";
			resources.ApplyResources(this.btnItemFieldMovePrevPage, "btnItemFieldMovePrevPage");
			this.btnItemFieldMovePrevPage.Click += new System.EventHandler(this.btnItemFieldMovePrevPage_Click);
			// 
			// btnItemFieldMoveNextPage
			// 
			this.btnItemFieldMoveNextPage.Image = ((System.Drawing.Image)(resources.GetObject("btnItemFieldMoveNextPage.Image")));
			this.btnItemFieldMoveNextPage.ImagePaddingHorizontal = 8;
			this.btnItemFieldMoveNextPage.Name = "btnItemFieldMoveNextPage";
			resources.ApplyResources(this.btnItemFieldMoveNextPage, "btnItemFieldMoveNextPage");
			this.btnItemFieldMoveNextPage.Click += new System.EventHandler(this.btnItemFieldMoveNextPage_Click);
			// 
			// btnItemFieldMoveNewPage
			// 
			this.btnItemFieldMoveNewPage.BeginGroup = true;
			this.btnItemFieldMoveNewPage.Image = ((System.Drawing.Image)(resources.GetObject("btnItemFieldMoveNewPage.Image")));
			this.btnItemFieldMoveNewPage.ImagePaddingHorizontal = 8;
			this.btnItemFieldMoveNewPage.Name = "btnItemFieldMoveNewPage";
			resources.ApplyResources(this.btnItemFieldMoveNewPage, "btnItemFieldMoveNewPage");
			this.btnItemFieldMoveNewPage.Click += new System.EventHandler(this.btnItemFieldMoveNewPage_Click);
			// 
			// btnAddPage
			// 
			this.btnAddPage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnAddPage, "btnAddPage");
			this.btnAddPage.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnAddPage.Name = "btnAddPage";
			this.btnAddPage.Click += new System.EventHandler(this.btnAddPage_Click);
			// 
			// advTreeField
			// 
			this.advTreeField.AllowDrop = true;
			resources.ApplyResources(this.advTreeField, "advTreeField");
			this.advTreeField.BackColor = System.Drawing.SystemColors.Window;
			this.advTreeField.BackgroundStyle.Class = "TreeBorderKey";
			this.advTreeField.Columns.Add(this.colHeaderTitle);
			this.advTreeField.Columns.Add(this.colHeaderFormat);
			this.advTreeField.Columns.Add(this.colHeaderDefault);
			this.advTreeField.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.Triangle;
			this.advTreeField.ExpandWidth = 14;
			this.advTreeField.Name = "advTreeField";
			this.advTreeField.NodeStyle = this.StylePage;
			this.advTreeField.PathSeparator = ";";
			this.advTreeField.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.HighlightCells;
			this.advTreeField.Styles.Add(this.StylePage);
			this.advTreeField.Styles.Add(this.StyleField);
			this.advTreeField.AfterNodeDrop += new DevComponents.AdvTree.TreeDragDropEventHandler(this.advTreeField_AfterNodeDrop);
			this.advTreeField.DoubleClick += new System.EventHandler(this.advTreeField_DoubleClick);
			this.advTreeField.NodeDragFeedback += new DevComponents.AdvTree.TreeDragFeedbackEventHander(this.advTreeField_NodeDragFeedback);
			this.advTreeField.KeyDown += new System.Windows.Forms.KeyEventHandler(this.advTreeField_KeyDown);
			this.advTreeField.SelectedIndexChanged += new System.EventHandler(this.advTreeField_SelectedIndexChanged);
			// 
			// colHeaderTitle
			// 
			this.colHeaderTitle.Name = "colHeaderTitle";
			this.colHeaderTitle.Text = "Title";
			this.colHeaderTitle.Width.Absolute = 350;
			// 
			// colHeaderFormat
			// 
			this.colHeaderFormat.Name = "colHeaderFormat";
			this.colHeaderFormat.Text = "Format";
			this.colHeaderFormat.Width.Absolute = 150;
			// 
			// colHeaderDefault
			// 
			this.colHeaderDefault.Name = "colHeaderDefault";
			this.colHeaderDefault.Text = "Default Value";
			this.colHeaderDefault.Width.Absolute = 150;
			// 
			// StylePage
			// 
			this.StylePage.Name = "StylePage";
			this.StylePage.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// StyleField
			// 
			this.StyleField.Name = "StyleField";
			this.StyleField.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// btnEditField
			// 
			this.btnEditField.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnEditField, "btnEditField");
			this.btnEditField.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnEditField.Name = "btnEditField";
			this.btnEditField.Click += new System.EventHandler(this.btnEditField_Click);
			// 
			// btnDelField
			// 
			this.btnDelField.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnDelField, "btnDelField");
			this.btnDelField.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnDelField.Name = "btnDelField";
			this.btnDelField.Click += new System.EventHandler(this.btnDelField_Click);
			// 
			// btnAddField
			// 
			this.btnAddField.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnAddField, "btnAddField");
			this.btnAddField.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnAddField.Name = "btnAddField";
			this.btnAddField.Click += new System.EventHandler(this.btnAddField_Click);
			// 
			// btnCollapseAll
			// 
			this.btnCollapseAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnCollapseAll, "btnCollapseAll");
			this.btnCollapseAll.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnCollapseAll.Name = "btnCollapseAll";
			this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
			// 
			// tabItemData
			// 
			this.tabItemData.AttachedControl = this.tabControlPanel2;
			this.tabItemData.Name = "tabItemData";
			resources.ApplyResources(this.tabItemData, "tabItemData");
			// 
			// btnSendEmail
			// 
			this.btnSendEmail.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnSendEmail, "btnSendEmail");
			this.btnSendEmail.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnSendEmail.Name = "btnSendEmail";
			this.btnSendEmail.Click += new System.EventHandler(this.btnSendEmail_Click);
			// 
			// openFileDialogImport
			// 
			this.openFileDialogImport.FileName = "openFileDialog1";
			// 
			// dsUser
			// 
			this.dsUser.DataSetName = "DataSetUser";
			this.dsUser.Tables.AddRange(new System.Data.DataTable[] {
			this.dtUser});
			// 
			// dtUser
			// 
			this.dtUser.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn5,
			this.dataColumn6,
			this.dataColumn7,
			this.dataColumn9});
			this.dtUser.Constraints.AddRange(new System.Data.Constraint[] {
			new System.Data.UniqueConstraint("Constraint1", new string[] {
						"Email"}, true)});
			this.dtUser.PrimaryKey = new System.Data.DataColumn[] {
			this.dataColumn5};
			this.dtUser.TableName = "Member";
			// 
			// dataColumn5
			// 
			this.dataColumn5.AllowDBNull = false;
			this.dataColumn5.ColumnName = "Email";
			// 
			// dataColumn6
			// 
			this.dataColumn6.ColumnName = "Name";
			// 
			// dataColumn7
			// 
			this.dataColumn7.ColumnName = "Status";
			// 
			// dataColumn9
			// 
			this.dataColumn9.ColumnName = "Mode";
			// 
			// superTooltipExample
			// 
			this.superTooltipExample.DefaultFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// btnPreview
			// 
			this.btnPreview.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnPreview, "btnPreview");
			this.btnPreview.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// comboBoxCooWireType
			// 
			this.comboBoxCooWireType.DisplayMember = "Text";
			this.comboBoxCooWireType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxCooWireType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCooWireType.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxCooWireType, "comboBoxCooWireType");
			this.comboBoxCooWireType.Items.AddRange(new object[] {
			this.comboItemSurvey,
			this.comboItemAnnouncement});
			this.comboBoxCooWireType.Name = "comboBoxCooWireType";
			this.comboBoxCooWireType.SelectedValueChanged += new System.EventHandler(this.comboBoxCooWireType_SelectedValueChanged);
			// 
			// comboItemSurvey
			// 
			resources.ApplyResources(this.comboItemSurvey, "comboItemSurvey");
			// 
			// comboItemAnnouncement
			// 
			resources.ApplyResources(this.comboItemAnnouncement, "comboItemAnnouncement");
			// 
			// labelXCooWireType
			// 
			resources.ApplyResources(this.labelXCooWireType, "labelXCooWireType");
			this.labelXCooWireType.Name = "labelXCooWireType";
			// 
			// labelCooWireTypeText
			// 
			resources.ApplyResources(this.labelCooWireTypeText, "labelCooWireTypeText");
			this.labelCooWireTypeText.Name = "labelCooWireTypeText";
			// 
			// linkLabelSurveyURL
			// 
			resources.ApplyResources(this.linkLabelSurveyURL, "linkLabelSurveyURL");
			this.linkLabelSurveyURL.Name = "linkLabelSurveyURL";
			this.linkLabelSurveyURL.TabStop = true;
			this.linkLabelSurveyURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSurveyURL_LinkClicked);
			// 
			// rImageSurveyURL
			// 
			resources.ApplyResources(this.rImageSurveyURL, "rImageSurveyURL");
			this.rImageSurveyURL.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.rImageSurveyURL.Cursor = System.Windows.Forms.Cursors.Hand;
			this.rImageSurveyURL.Image = global::LormeTix.Properties.Resources.link;
			this.rImageSurveyURL.Name = "rImageSurveyURL";
			this.rImageSurveyURL.ReflectionEnabled = false;
			this.rImageSurveyURL.MouseLeave += new System.EventHandler(this.rImageSurveyURL_MouseLeave);
			this.rImageSurveyURL.Click += new System.EventHandler(this.rImageSurveyURL_Click);
			this.rImageSurveyURL.MouseEnter += new System.EventHandler(this.rImageSurveyURL_MouseEnter);
			// 
			// chkxAutoFillParticipant
			// 
			resources.ApplyResources(this.chkxAutoFillParticipant, "chkxAutoFillParticipant");
			this.chkxAutoFillParticipant.Checked = true;
			this.chkxAutoFillParticipant.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkxAutoFillParticipant.CheckValue = "Y";
			this.chkxAutoFillParticipant.Name = "chkxAutoFillParticipant";
			this.chkxAutoFillParticipant.CheckedChanged += new System.EventHandler(this.chkxAnonymousSurvey_CheckedChanged);
			// 
			// frmQuestionnaire
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.chkxAutoFillParticipant);
			this.Controls.Add(this.linkLabelSurveyURL);
			this.Controls.Add(this.rImageSurveyURL);
			this.Controls.Add(this.labelCooWireTypeText);
			this.Controls.Add(this.labelXCooWireType);
			this.Controls.Add(this.comboBoxCooWireType);
			this.Controls.Add(this.btnPreview);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnSendEmail);
			this.MinimizeBox = false;
			this.Name = "frmQuestionnaire";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.frmQuestionnaire_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmQuestionnaire_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabControl1.PerformLayout();
			this.tabControlPanel1.ResumeLayout(false);
			this.tabControlPanel1.PerformLayout();
			this.panelPreview.ResumeLayout(false);
			this.tabControlPanel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.advTreeSelectRoster)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvRoster)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceRoster)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myDataSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtMember)).EndInit();
			this.tabControlPanel2.ResumeLayout(false);
			this.tabControlPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.barField)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.advTreeField)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtUser)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private DevComponents.DotNetBar.ButtonX btnSave;
		private DevComponents.DotNetBar.ButtonX btnCancel;
		private DevComponents.DotNetBar.ButtonX btnHelp;
		private DevComponents.DotNetBar.LabelX lblEmailBody;
		private DevComponents.DotNetBar.Controls.TextBoxX txtSubject;
		private DevComponents.DotNetBar.LabelX lblQuestion;
		private DevComponents.DotNetBar.LabelX lblAttachment;
		private DevComponents.DotNetBar.ButtonX btnDelAttach;
		private DevComponents.DotNetBar.ButtonX btnAddAttach;
		private DevComponents.DotNetBar.TabControl tabControl1;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
		private DevComponents.DotNetBar.TabItem tabItemData;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
		private DevComponents.DotNetBar.TabItem tabItemGeneral;
		private DevComponents.DotNetBar.ButtonX btnDelField;
		private DevComponents.DotNetBar.ButtonX btnAddField;
		private DevComponents.DotNetBar.ButtonX btnEditField;
		private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
		private DevComponents.DotNetBar.TabItem tabItemRoster;
		private DevComponents.DotNetBar.ButtonX btnDelRoster;
		private DevComponents.DotNetBar.ButtonX btnSendEmail;
		private DevComponents.DotNetBar.ButtonX btnNewRoster;
		private DevComponents.DotNetBar.ButtonX btnAddFrom;
		private DevComponents.DotNetBar.LabelX lblEmailSubject;
		private DevComponents.DotNetBar.Controls.TextBoxX txtDescription;
		private System.Windows.Forms.OpenFileDialog openFileDialogImport;
		private DevComponents.DotNetBar.ButtonX btnOpenAttach;
		private DevComponents.DotNetBar.ButtonX btnEdit;
		private System.Windows.Forms.ListView lstAttachment;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private DevComponents.DotNetBar.LabelX lblInstruction;
		private DevComponents.DotNetBar.Controls.TextBoxX txtInstruction;
		private DevComponents.DotNetBar.Controls.DataGridViewX dgvRoster;
		private System.Data.DataSet myDataSet;
		private System.Data.DataTable dtMember;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataSet dsUser;
		private System.Data.DataTable dtUser;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataColumn dataColumn7;
		private System.Data.DataColumn dataColumn8;
		private System.Data.DataColumn dataColumn9;
		private DevComponents.DotNetBar.ButtonX btnSetupMode;
		private DevComponents.AdvTree.AdvTree advTreeSelectRoster;
		private DevComponents.AdvTree.NodeConnector nodeConnector1;
		private DevComponents.DotNetBar.ElementStyle elementStyle1;
		private DevComponents.AdvTree.ColumnHeader columnHeaderSelectRoster;
		private System.Windows.Forms.BindingSource bindingSourceRoster;
		private System.Data.DataColumn dataColumn10;
		private System.Data.DataColumn dataColumn11;
		private DevComponents.AdvTree.AdvTree advTreeField;
		private DevComponents.AdvTree.ColumnHeader colHeaderTitle;
		private DevComponents.AdvTree.ColumnHeader colHeaderFormat;
		private DevComponents.AdvTree.ColumnHeader colHeaderDefault;
		private DevComponents.DotNetBar.ElementStyle StylePage;
		private DevComponents.DotNetBar.ElementStyle StyleField;
		private DevComponents.DotNetBar.ButtonX btnAddPage;
		private DevComponents.DotNetBar.Bar barField;
		private DevComponents.DotNetBar.ButtonItem btnItemFieldMoveFirst;
		private DevComponents.DotNetBar.ButtonItem btnItemFieldMovePrev;
		private DevComponents.DotNetBar.ButtonItem btnItemFieldMoveNext;
		private DevComponents.DotNetBar.ButtonItem btnItemFieldMoveLast;
		private DevComponents.DotNetBar.ButtonItem btnItemFieldMovePrevPage;
		private DevComponents.DotNetBar.ButtonItem btnItemFieldMoveNextPage;
		private DevComponents.DotNetBar.ButtonItem btnItemFieldMoveNewPage;
		private DevComponents.DotNetBar.ButtonX btnExpandAll;
		private DevComponents.DotNetBar.ButtonX btnCollapseAll;
		private DevComponents.DotNetBar.ButtonItem buttonItemImportMaster;
		private DevComponents.DotNetBar.ButtonItem buttonItemImportOutlook;
		private DevComponents.DotNetBar.ButtonItem buttonItemImportExcel;
		private DevComponents.DotNetBar.ButtonItem buttonItemImportFile;
		private DevComponents.DotNetBar.SuperTooltip superTooltipExample;
		private DevComponents.DotNetBar.ButtonX btnPreview;
		private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxCooWireType;
		private DevComponents.DotNetBar.LabelX labelXCooWireType;
		private DevComponents.Editors.ComboItem comboItemSurvey;
		private System.Windows.Forms.Panel panelPreview;
		private DevComponents.DotNetBar.ButtonX btnImportEmailBody;
		private HTMLEditorControl.Editor webBrowserEmailBody;
		private DevComponents.DotNetBar.ButtonX btnRemoveEmailBody;
		private DevComponents.Editors.ComboItem comboItemAnnouncement;
		private DevComponents.DotNetBar.LabelX labelCooWireTypeText;
		private System.Windows.Forms.DataGridViewCheckBoxColumn CheckedColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn EmailColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn NameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn StatusColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ModeColumn;
		private DevComponents.DotNetBar.ButtonX btnShowMaster;
		private DevComponents.DotNetBar.ButtonX btnAddToMaster;
		private DevComponents.DotNetBar.LabelX lblCount;
		private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxSelectRoster;
		private System.Windows.Forms.LinkLabel linkLabelSurveyURL;
		private DevComponents.DotNetBar.Controls.ReflectionImage rImageSurveyURL;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkxAutoFillParticipant;
	}
}
