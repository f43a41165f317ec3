namespace LormeTix
{
    partial class frmNewRoster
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewRoster));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.labelXName = new DevComponents.DotNetBar.LabelX();
            this.labelXEmail = new DevComponents.DotNetBar.LabelX();
            this.txtName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtEmail = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.labelXMode = new DevComponents.DotNetBar.LabelX();
            this.cmbRosterMode = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.dsUser = new System.Data.DataSet();
            this.dtUserGroup = new System.Data.DataTable();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.btnNewDistribution = new DevComponents.DotNetBar.ButtonX();
            this.panelExLine = new DevComponents.DotNetBar.PanelEx();
            this.dataGridViewXDistribution = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColumnIsChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnDistributionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDistributionID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.dsUpdate = new System.Data.DataSet();
            this.dtDistributionLink = new System.Data.DataTable();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dtMember = new System.Data.DataTable();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dtDistribution = new System.Data.DataTable();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dtDistributionLinkTemp = new System.Data.DataTable();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.checkBoxSelectDistribution = new DevComponents.DotNetBar.Controls.CheckBoxX();
            ((System.ComponentModel.ISupportInitialize)(this.dsUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXDistribution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDistributionLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtMember)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDistribution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDistributionLinkTemp)).BeginInit();
            this.SuspendLayout();
            // 
            // labelXName
            // 
            resources.ApplyResources(this.labelXName, "labelXName");
            this.labelXName.Name = "labelXName";
            // 
            // labelXEmail
            // 
            resources.ApplyResources(this.labelXEmail, "labelXEmail");
            this.labelXEmail.Name = "labelXEmail";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Border.Class = "TextBoxBorder";
            this.txtName.Name = "txtName";
            this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // txtEmail
            // 
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Border.Class = "TextBoxBorder";
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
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
            // labelXMode
            // 
            resources.ApplyResources(this.labelXMode, "labelXMode");
            this.labelXMode.Name = "labelXMode";
            // 
            // cmbRosterMode
            // 
            this.cmbRosterMode.DisplayMember = "Text";
            this.cmbRosterMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbRosterMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRosterMode.FormattingEnabled = true;
            resources.ApplyResources(this.cmbRosterMode, "cmbRosterMode");
            this.cmbRosterMode.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2,
            this.comboItem3,
            this.comboItem4});
            this.cmbRosterMode.Name = "cmbRosterMode";
            this.cmbRosterMode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // comboItem1
            // 
            resources.ApplyResources(this.comboItem1, "comboItem1");
            // 
            // comboItem2
            // 
            resources.ApplyResources(this.comboItem2, "comboItem2");
            // 
            // comboItem3
            // 
            resources.ApplyResources(this.comboItem3, "comboItem3");
            // 
            // comboItem4
            // 
            resources.ApplyResources(this.comboItem4, "comboItem4");
            // 
            // dsUser
            // 
            this.dsUser.DataSetName = "DataSetUser";
            this.dsUser.Tables.AddRange(new System.Data.DataTable[] {
            this.dtUserGroup});
            // 
            // dtUserGroup
            // 
            this.dtUserGroup.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn1});
            this.dtUserGroup.TableName = "Distribution";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "ID";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "Name";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "IsChecked";
            this.dataColumn1.ColumnName = "IsChecked";
            this.dataColumn1.DataType = typeof(bool);
            this.dataColumn1.DefaultValue = false;
            // 
            // btnNewDistribution
            // 
            this.btnNewDistribution.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnNewDistribution, "btnNewDistribution");
            this.btnNewDistribution.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnNewDistribution.Name = "btnNewDistribution";
            this.btnNewDistribution.Click += new System.EventHandler(this.btnNewDistribution_Click);
            // 
            // panelExLine
            // 
            resources.ApplyResources(this.panelExLine, "panelExLine");
            this.panelExLine.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExLine.Name = "panelExLine";
            this.panelExLine.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelExLine.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelExLine.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelExLine.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelExLine.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(157)))), ((int)(((byte)(217)))));
            this.panelExLine.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelExLine.Style.GradientAngle = 90;
            // 
            // dataGridViewXDistribution
            // 
            this.dataGridViewXDistribution.AllowUserToAddRows = false;
            this.dataGridViewXDistribution.AllowUserToDeleteRows = false;
            this.dataGridViewXDistribution.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridViewXDistribution, "dataGridViewXDistribution");
            this.dataGridViewXDistribution.AutoGenerateColumns = false;
            this.dataGridViewXDistribution.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewXDistribution.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewXDistribution.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewXDistribution.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewXDistribution.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnIsChecked,
            this.ColumnDistributionName,
            this.ColumnDistributionID});
            this.dataGridViewXDistribution.DataMember = "Distribution";
            this.dataGridViewXDistribution.DataSource = this.dsUser;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewXDistribution.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewXDistribution.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dataGridViewXDistribution.HighlightSelectedColumnHeaders = false;
            this.dataGridViewXDistribution.MultiSelect = false;
            this.dataGridViewXDistribution.Name = "dataGridViewXDistribution";
            this.dataGridViewXDistribution.RowHeadersVisible = false;
            this.dataGridViewXDistribution.RowTemplate.Height = 23;
            this.dataGridViewXDistribution.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewXDistribution.StandardTab = true;
            this.dataGridViewXDistribution.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewXDistribution_CellClick);
            // 
            // ColumnIsChecked
            // 
            this.ColumnIsChecked.DataPropertyName = "IsChecked";
            resources.ApplyResources(this.ColumnIsChecked, "ColumnIsChecked");
            this.ColumnIsChecked.Name = "ColumnIsChecked";
            this.ColumnIsChecked.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnDistributionName
            // 
            this.ColumnDistributionName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDistributionName.DataPropertyName = "Name";
            resources.ApplyResources(this.ColumnDistributionName, "ColumnDistributionName");
            this.ColumnDistributionName.Name = "ColumnDistributionName";
            this.ColumnDistributionName.ReadOnly = true;
            // 
            // ColumnDistributionID
            // 
            this.ColumnDistributionID.DataPropertyName = "ID";
            resources.ApplyResources(this.ColumnDistributionID, "ColumnDistributionID");
            this.ColumnDistributionID.Name = "ColumnDistributionID";
            // 
            // panelEx1
            // 
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(157)))), ((int)(((byte)(217)))));
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            // 
            // dsUpdate
            // 
            this.dsUpdate.DataSetName = "DataSetUpdate";
            this.dsUpdate.Tables.AddRange(new System.Data.DataTable[] {
            this.dtDistributionLink,
            this.dtMember,
            this.dtDistribution,
            this.dtDistributionLinkTemp});
            // 
            // dtDistributionLink
            // 
            this.dtDistributionLink.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4});
            this.dtDistributionLink.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "ParentID",
                        "ChildID"}, true)});
            this.dtDistributionLink.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumn3,
        this.dataColumn4};
            this.dtDistributionLink.TableName = "DistributionLink";
            // 
            // dataColumn3
            // 
            this.dataColumn3.AllowDBNull = false;
            this.dataColumn3.ColumnName = "ParentID";
            // 
            // dataColumn4
            // 
            this.dataColumn4.AllowDBNull = false;
            this.dataColumn4.ColumnName = "ChildID";
            // 
            // dtMember
            // 
            this.dtMember.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn2,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn9});
            this.dtMember.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "Email"}, true)});
            this.dtMember.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumn2};
            this.dtMember.TableName = "Member";
            // 
            // dataColumn2
            // 
            this.dataColumn2.AllowDBNull = false;
            this.dataColumn2.ColumnName = "Email";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "Name";
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "Mode";
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "ID";
            // 
            // dtDistribution
            // 
            this.dtDistribution.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn15,
            this.dataColumn16});
            this.dtDistribution.TableName = "Distribution";
            // 
            // dataColumn15
            // 
            this.dataColumn15.ColumnName = "ID";
            // 
            // dataColumn16
            // 
            this.dataColumn16.ColumnName = "Name";
            // 
            // dtDistributionLinkTemp
            // 
            this.dtDistributionLinkTemp.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn10,
            this.dataColumn11});
            this.dtDistributionLinkTemp.TableName = "DistributionLinkTemp";
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "ParentID";
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "ChildID";
            // 
            // checkBoxSelectDistribution
            // 
            this.checkBoxSelectDistribution.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.checkBoxSelectDistribution, "checkBoxSelectDistribution");
            this.checkBoxSelectDistribution.Name = "checkBoxSelectDistribution";
            this.checkBoxSelectDistribution.TabStop = false;
            this.checkBoxSelectDistribution.CheckedChanged += new System.EventHandler(this.checkBoxSelectDistribution_CheckedChanged);
            // 
            // frmNewRoster
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.checkBoxSelectDistribution);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.btnNewDistribution);
            this.Controls.Add(this.panelExLine);
            this.Controls.Add(this.dataGridViewXDistribution);
            this.Controls.Add(this.cmbRosterMode);
            this.Controls.Add(this.labelXMode);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.labelXEmail);
            this.Controls.Add(this.labelXName);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewRoster";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.frmNewRoster_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXDistribution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDistributionLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtMember)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDistribution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDistributionLinkTemp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelXName;
        private DevComponents.DotNetBar.LabelX labelXEmail;
        private DevComponents.DotNetBar.Controls.TextBoxX txtName;
        private DevComponents.DotNetBar.Controls.TextBoxX txtEmail;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.LabelX labelXMode;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbRosterMode;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private System.Data.DataSet dsUser;
        private System.Data.DataTable dtUserGroup;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn1;
        private DevComponents.DotNetBar.ButtonX btnNewDistribution;
        private DevComponents.DotNetBar.PanelEx panelExLine;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewXDistribution;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Data.DataSet dsUpdate;
        private System.Data.DataTable dtDistributionLink;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataTable dtMember;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataTable dtDistribution;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataTable dtDistributionLinkTemp;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxSelectDistribution;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnIsChecked;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDistributionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDistributionID;
    }
}
