namespace LormeTix
{
    partial class frmMemberList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMemberList));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblMember = new DevComponents.DotNetBar.LabelX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.panelExLine = new DevComponents.DotNetBar.PanelEx();
            this.dsMember = new System.Data.DataSet();
            this.dtMember = new System.Data.DataTable();
            this.dataColumnEmail = new System.Data.DataColumn();
            this.dataColumnName = new System.Data.DataColumn();
            this.dataColumnIsChecked = new System.Data.DataColumn();
            this.dataColumnMode = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dtDistribution = new System.Data.DataTable();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dtMode = new System.Data.DataTable();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataGridViewXMember = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColumnMemberIsChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnMemberType = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnMemberName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMemberEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMemberMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dsUser = new System.Data.DataSet();
            this.dtUser = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dtUserGroup = new System.Data.DataTable();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dtUserGroupUserLink = new System.Data.DataTable();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.lblCount = new DevComponents.DotNetBar.LabelX();
            this.dataGridViewXDistribution = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColumnDistributionIsChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnDistributionType = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnDistributionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblDistribution = new DevComponents.DotNetBar.LabelX();
            this.lblDistributionCount = new DevComponents.DotNetBar.LabelX();
            this.checkBoxSelectDistribution = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.checkBoxSelectRoster = new DevComponents.DotNetBar.Controls.CheckBoxX();

            ((System.ComponentModel.ISupportInitialize)(this.dsMember)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtMember)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDistribution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXMember)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroupUserLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXDistribution)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMember
            // 
            this.lblMember.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblMember, "lblMember");
            this.lblMember.Name = "lblMember";
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;            
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;            
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panelExLine
            // 
            resources.ApplyResources(this.panelExLine, "panelExLine");
            this.panelExLine.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExLine.Name = "panelExLine";
            this.panelExLine.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelExLine.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBackground;
            this.panelExLine.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBackground2;
            this.panelExLine.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelExLine.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(157)))), ((int)(((byte)(217)))));
            this.panelExLine.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelExLine.Style.GradientAngle = 90;
            // 
            // dsMember
            // 
            this.dsMember.DataSetName = "DataSetMemeber";
            this.dsMember.Tables.AddRange(new System.Data.DataTable[] {
            this.dtMember,
            this.dtDistribution,
            this.dtMode});
            // 
            // dtMember
            // 
            this.dtMember.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnEmail,
            this.dataColumnName,
            this.dataColumnIsChecked,
            this.dataColumnMode,
            this.dataColumn9});
            this.dtMember.TableName = "Member";
            // 
            // dataColumnEmail
            // 
            this.dataColumnEmail.ColumnName = "Email";
            // 
            // dataColumnName
            // 
            this.dataColumnName.ColumnName = "Name";
            // 
            // dataColumnIsChecked
            // 
            this.dataColumnIsChecked.ColumnName = "IsChecked";
            this.dataColumnIsChecked.DataType = typeof(bool);
            this.dataColumnIsChecked.DefaultValue = false;
            // 
            // dataColumnMode
            // 
            this.dataColumnMode.ColumnName = "Mode";
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "ID";
            // 
            // dtDistribution
            // 
            this.dtDistribution.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn13,
            this.dataColumn15,
            this.dataColumn14});
            this.dtDistribution.TableName = "Distribution";
            // 
            // dataColumn13
            // 
            this.dataColumn13.ColumnName = "Name";
            // 
            // dataColumn15
            // 
            this.dataColumn15.ColumnName = "IsChecked";
            this.dataColumn15.DataType = typeof(bool);
            this.dataColumn15.DefaultValue = false;
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "ID";
            // 
            // dtMode
            // 
            this.dtMode.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn10,
            this.dataColumn16});
            this.dtMode.TableName = "Mode";
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "Mode";
            // 
            // dataColumn16
            // 
            this.dataColumn16.Caption = "Mode";
            this.dataColumn16.ColumnName = "ModeText";
            // 
            // dataGridViewXMember
            // 
            this.dataGridViewXMember.AllowUserToAddRows = false;
            this.dataGridViewXMember.AllowUserToDeleteRows = false;
            this.dataGridViewXMember.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridViewXMember, "dataGridViewXMember");
            this.dataGridViewXMember.AutoGenerateColumns = false;
            this.dataGridViewXMember.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewXMember.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewXMember.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewXMember.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnMemberIsChecked,
            this.ColumnMemberType,
            this.ColumnMemberName,
            this.ColumnMemberEmail,
            this.ColumnMemberMode});
            this.dataGridViewXMember.DataMember = "Member";
            this.dataGridViewXMember.DataSource = this.dsMember;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewXMember.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewXMember.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.dataGridViewXMember.HighlightSelectedColumnHeaders = false;
            this.dataGridViewXMember.MultiSelect = false;
            this.dataGridViewXMember.Name = "dataGridViewXMember";
            this.dataGridViewXMember.RowHeadersVisible = false;
            this.dataGridViewXMember.RowTemplate.Height = 23;
            this.dataGridViewXMember.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewXMember.StandardTab = true;
            this.dataGridViewXMember.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewXMember_CellClick);
            // 
            // ColumnMemberIsChecked
            // 
            this.ColumnMemberIsChecked.DataPropertyName = "IsChecked";
            resources.ApplyResources(this.ColumnMemberIsChecked, "ColumnMemberIsChecked");
            this.ColumnMemberIsChecked.Name = "ColumnMemberIsChecked";
            this.ColumnMemberIsChecked.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnMemberType
            // 
            resources.ApplyResources(this.ColumnMemberType, "ColumnMemberType");
            this.ColumnMemberType.Image = global::LormeTix.Properties.Resources.contact;
            this.ColumnMemberType.Name = "ColumnMemberType";
            this.ColumnMemberType.ReadOnly = true;
            this.ColumnMemberType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnMemberName
            // 
            this.ColumnMemberName.DataPropertyName = "Name";
            resources.ApplyResources(this.ColumnMemberName, "ColumnMemberName");
            this.ColumnMemberName.Name = "ColumnMemberName";
            this.ColumnMemberName.ReadOnly = true;
            // 
            // ColumnMemberEmail
            // 
            this.ColumnMemberEmail.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnMemberEmail.DataPropertyName = "Email";
            resources.ApplyResources(this.ColumnMemberEmail, "ColumnMemberEmail");
            this.ColumnMemberEmail.Name = "ColumnMemberEmail";
            this.ColumnMemberEmail.ReadOnly = true;
            // 
            // ColumnMemberMode
            // 
            resources.ApplyResources(this.ColumnMemberMode, "ColumnMemberMode");
            this.ColumnMemberMode.Name = "ColumnMemberMode";
            this.ColumnMemberMode.ReadOnly = true;
            // 
            // dsUser
            // 
            this.dsUser.DataSetName = "DataSetUser";
            this.dsUser.Tables.AddRange(new System.Data.DataTable[] {
            this.dtUser,
            this.dtUserGroup,
            this.dtUserGroupUserLink});
            // 
            // dtUser
            // 
            this.dtUser.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn6,
            this.dataColumn11});
            this.dtUser.TableName = "Member";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Email";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Name";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Mode";
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "ID";
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "Type";
            this.dataColumn11.DataType = typeof(short);
            this.dataColumn11.Expression = "0";
            this.dataColumn11.ReadOnly = true;
            // 
            // dtUserGroup
            // 
            this.dtUserGroup.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn12});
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
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "Type";
            this.dataColumn12.DataType = typeof(short);
            this.dataColumn12.Expression = "1";
            this.dataColumn12.ReadOnly = true;
            // 
            // dtUserGroupUserLink
            // 
            this.dtUserGroupUserLink.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn4,
            this.dataColumn5});
            this.dtUserGroupUserLink.TableName = "DistributionLink";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "ParentID";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "ChildID";
            // 
            // lblCount
            // 
            resources.ApplyResources(this.lblCount, "lblCount");
            this.lblCount.BackColor = System.Drawing.Color.Transparent;
            this.lblCount.Name = "lblCount";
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
            this.dataGridViewXDistribution.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewXDistribution.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnDistributionIsChecked,
            this.ColumnDistributionType,
            this.ColumnDistributionName});
            this.dataGridViewXDistribution.DataMember = "Distribution";
            this.dataGridViewXDistribution.DataSource = this.dsMember;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewXDistribution.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewXDistribution.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.dataGridViewXDistribution.HighlightSelectedColumnHeaders = false;
            this.dataGridViewXDistribution.MultiSelect = false;
            this.dataGridViewXDistribution.Name = "dataGridViewXDistribution";
            this.dataGridViewXDistribution.RowHeadersVisible = false;
            this.dataGridViewXDistribution.RowTemplate.Height = 23;
            this.dataGridViewXDistribution.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewXDistribution.StandardTab = true;
            this.dataGridViewXDistribution.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewXDistribution_CellClick);
            // 
            // ColumnDistributionIsChecked
            // 
            this.ColumnDistributionIsChecked.DataPropertyName = "IsChecked";
            resources.ApplyResources(this.ColumnDistributionIsChecked, "ColumnDistributionIsChecked");
            this.ColumnDistributionIsChecked.Name = "ColumnDistributionIsChecked";
            this.ColumnDistributionIsChecked.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnDistributionType
            // 
            resources.ApplyResources(this.ColumnDistributionType, "ColumnDistributionType");
            this.ColumnDistributionType.Image = global::LormeTix.Properties.Resources.group;
            this.ColumnDistributionType.Name = "ColumnDistributionType";
            this.ColumnDistributionType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnDistributionName
            // 
            this.ColumnDistributionName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDistributionName.DataPropertyName = "Name";
            resources.ApplyResources(this.ColumnDistributionName, "ColumnDistributionName");
            this.ColumnDistributionName.Name = "ColumnDistributionName";
            this.ColumnDistributionName.ReadOnly = true;
            // 
            // lblDistribution
            // 
            this.lblDistribution.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDistribution, "lblDistribution");
            this.lblDistribution.Name = "lblDistribution";
            // 
            // lblDistributionCount
            // 
            resources.ApplyResources(this.lblDistributionCount, "lblDistributionCount");
            this.lblDistributionCount.BackColor = System.Drawing.Color.Transparent;
            this.lblDistributionCount.Name = "lblDistributionCount";
            // 
            // checkBoxSelectDistribution
            // 
            this.checkBoxSelectDistribution.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.checkBoxSelectDistribution, "checkBoxSelectDistribution");
            this.checkBoxSelectDistribution.Name = "checkBoxSelectDistribution";
            this.checkBoxSelectDistribution.TabStop = false;
            this.checkBoxSelectDistribution.CheckedChanged += new System.EventHandler(this.checkBoxSelectDistribution_CheckedChanged);
            // 
            // checkBoxSelectRoster
            // 
            this.checkBoxSelectRoster.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.checkBoxSelectRoster, "checkBoxSelectRoster");
            this.checkBoxSelectRoster.Name = "checkBoxSelectRoster";
            this.checkBoxSelectRoster.TabStop = false;
            this.checkBoxSelectRoster.CheckedChanged += new System.EventHandler(this.checkBoxSelectRoster_CheckedChanged);
            // 
            // frmMemberList
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.checkBoxSelectRoster);
            this.Controls.Add(this.checkBoxSelectDistribution);
            this.Controls.Add(this.lblDistributionCount);
            this.Controls.Add(this.lblDistribution);
            this.Controls.Add(this.dataGridViewXDistribution);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.dataGridViewXMember);
            this.Controls.Add(this.panelExLine);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblMember);
            this.MaximizeBox = false;            
            this.MinimizeBox = false;
            this.Name = "frmMemberList";            
            this.ShowIcon = false;            
            this.Load += new System.EventHandler(this.frmMemberList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsMember)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtMember)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDistribution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXMember)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroupUserLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXDistribution)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX lblMember;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.PanelEx panelExLine;
        private System.Data.DataSet dsMember;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewXMember;
        private System.Data.DataTable dtMember;
        private System.Data.DataColumn dataColumnEmail;
        private System.Data.DataColumn dataColumnName;
        private System.Data.DataColumn dataColumnIsChecked;
        private System.Data.DataSet dsUser;       
        private System.Data.DataTable dtUser;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumnMode;
        private System.Data.DataColumn dataColumn6;        
        private System.Data.DataTable dtUserGroup;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataTable dtUserGroupUserLink;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private DevComponents.DotNetBar.LabelX lblCount;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewXDistribution;
        private DevComponents.DotNetBar.LabelX lblDistribution;
        private DevComponents.DotNetBar.LabelX lblDistributionCount;
        private System.Data.DataTable dtDistribution;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn14;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxSelectDistribution;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxSelectRoster;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnDistributionIsChecked;
        private System.Windows.Forms.DataGridViewImageColumn ColumnDistributionType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDistributionName;
        private System.Data.DataTable dtMode;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn16;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnMemberIsChecked;
        private System.Windows.Forms.DataGridViewImageColumn ColumnMemberType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMemberName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMemberEmail;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMemberMode;        
    }
}
