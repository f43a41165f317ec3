namespace LormeTix
{
    partial class frmNewMember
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewMember));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.txtEmail = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelXEmail = new DevComponents.DotNetBar.LabelX();
            this.labelXName = new DevComponents.DotNetBar.LabelX();
            this.labelXMode = new DevComponents.DotNetBar.LabelX();
            this.cmbRosterMode = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.dsUser = new System.Data.DataSet();
            this.dtUserGroup = new System.Data.DataTable();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataGridViewXDistribution = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColumnIsChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnDistributionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDistributionID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelExLine = new DevComponents.DotNetBar.PanelEx();
            this.btnNewDistribution = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.checkBoxSelectDistribution = new DevComponents.DotNetBar.Controls.CheckBoxX();
            ((System.ComponentModel.ISupportInitialize)(this.dsUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXDistribution)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtEmail
            // 
            // 
            // 
            // 
            this.txtEmail.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // txtName
            // 
            // 
            // 
            // 
            this.txtName.Border.Class = "TextBoxBorder";
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
            // 
            // labelXEmail
            // 
            resources.ApplyResources(this.labelXEmail, "labelXEmail");
            this.labelXEmail.Name = "labelXEmail";
            // 
            // labelXName
            // 
            resources.ApplyResources(this.labelXName, "labelXName");
            this.labelXName.Name = "labelXName";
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
            this.cmbRosterMode.Name = "cmbRosterMode";
            this.cmbRosterMode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Control_KeyPress);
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
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewXDistribution.DefaultCellStyle = dataGridViewCellStyle2;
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
            this.panelExLine.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelExLine.Style.GradientAngle = 90;
            // 
            // btnNewDistribution
            // 
            this.btnNewDistribution.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnNewDistribution, "btnNewDistribution");
            this.btnNewDistribution.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btnNewDistribution.Name = "btnNewDistribution";
            this.btnNewDistribution.Click += new System.EventHandler(this.btnNewDistribution_Click);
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
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx1.Style.GradientAngle = 90;
            // 
            // checkBoxSelectDistribution
            // 
            this.checkBoxSelectDistribution.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.checkBoxSelectDistribution, "checkBoxSelectDistribution");
            this.checkBoxSelectDistribution.Name = "checkBoxSelectDistribution";
            this.checkBoxSelectDistribution.TabStop = false;
            this.checkBoxSelectDistribution.CheckedChanged += new System.EventHandler(this.checkBoxSelectDistribution_CheckedChanged);
            // 
            // frmNewMember
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.checkBoxSelectDistribution);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.btnNewDistribution);
            this.Controls.Add(this.panelExLine);
            this.Controls.Add(this.dataGridViewXDistribution);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.labelXName);
            this.Controls.Add(this.labelXEmail);
            this.Controls.Add(this.cmbRosterMode);
            this.Controls.Add(this.labelXMode);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewMember";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.frmNewMember_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXDistribution)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.Controls.TextBoxX txtEmail;
        private DevComponents.DotNetBar.Controls.TextBoxX txtName;
        private DevComponents.DotNetBar.LabelX labelXEmail;
        private DevComponents.DotNetBar.LabelX labelXName;
        private DevComponents.DotNetBar.LabelX labelXMode;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbRosterMode;
        private System.Data.DataSet dsUser;
        private System.Data.DataTable dtUserGroup;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn1;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewXDistribution;
        private DevComponents.DotNetBar.PanelEx panelExLine;
        private DevComponents.DotNetBar.ButtonX btnNewDistribution;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxSelectDistribution;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnIsChecked;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDistributionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDistributionID;



    }
}
