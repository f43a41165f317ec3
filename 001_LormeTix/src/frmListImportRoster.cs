/*
 * Shows a modal dialog with a list of Roster objects in a grid. The user ticks the entries to keep
 * and picks a reply mode, and the ticked entries come back as new Roster objects carrying that
 * mode. Callers go through ShowImportList or ShowImportListWithDistribution, which store their
 * inputs in fields before ShowDialog. The Load handler then fills the grid from those fields, and
 * the OK handler fills the output list that the Show method returns once the dialog closes. The
 * distribution variant also lets the user choose a distribution or create a new one, and returns
 * both through ref parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace LormeTix
{
    public class frmListImportRoster : Office2007Form
    {
        /// <summary>
        /// Must be set by one of the Show methods before the dialog loads, because the Load handler
        /// reads it to fill the grid.
        /// </summary>
        private ArrayList maryInputList;
        /// <summary>
        /// Only the OK handler adds to this list, so a fresh dialog that is cancelled returns it
        /// empty.
        /// </summary>
        private ArrayList maryOutputList = new ArrayList();
        /// <summary>
        /// Holds the distributions created with the New button during this dialog. It is handed
        /// back even when the dialog is cancelled, matching the XML file that was already written.
        /// </summary>
        private ArrayList maryNewDistributionList = new ArrayList();
        /// <summary>
        /// Set by the chosen Show method. It decides whether the distribution panel is shown and
        /// whether OK reads the distribution combo.
        /// </summary>
        private bool mblnShowDistribution;
        /// <summary>
        /// On entry this is the ID to preselect; after OK it is the Tag of the chosen item, with
        /// the master list giving an empty string. After Cancel it keeps the value passed in.
        /// </summary>
        private string mstrDistributionID = "";
        private DataSet mdsData;
        private IContainer components;

        private DataSet dsMember;
        private DataTable dtMember;
        private DataColumn dataColumnEmail;
        private DataColumn dataColumnName;
        private DataColumn dataColumnIsChecked;

        private DataSet dsUser;
        private DataTable dtUserGroup;
        private DataColumn dataColumn7;
        private DataColumn dataColumn8;
        private Panel panelButton;
        private LabelX lblLine;
        private ButtonX buttonCancel;
        private ButtonX buttonOK;
        private Panel panelDistribution;
        private LabelX lblDistribution;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxDistribution;
        private Panel panelRoster;
        private LabelX lblCount;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbRosterMode;
        private LabelX lblTitle;
        private LabelX lblMode;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewXMember;
        private ButtonX btnNewDistribution;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxSelectRoster;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isCheckedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn emailDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;

        public frmListImportRoster()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The displayed mode is converted once, so every output roster shares the same
                // stored mode value.
                string strMode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(cmbRosterMode.Text);
                dtMember.AcceptChanges();
                // Matches rows whose boolean IsChecked is true. For example, four loaded rows with
                // one unticked produce three Rosters.
                DataRow[] drs = dtMember.Select("IsChecked=1");
                foreach (DataRow dr in drs)
                {
                    Roster roster = new Roster();
                    roster.Email = dr["Email"].ToString();
                    roster.Name = dr["Name"].ToString();
                    roster.Mode = strMode;
                    maryOutputList.Add(roster);
                }
                if (mblnShowDistribution)
                {
                    // Never null here, because InitDistributionList falls back to index 0 when no
                    // item was matched.
                    DevComponents.Editors.ComboItem item = (DevComponents.Editors.ComboItem)comboBoxDistribution.SelectedItem;
                    mstrDistributionID = item.Tag.ToString();
                }
                // Setting DialogResult before Close is what makes ShowDialog report OK to the
                // caller.
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void frmListImportRoster_Load(object sender, EventArgs e)
        {
            try
            {
                InitColumn();
                // The mode items must exist before the default text is set, since a drop-down-list
                // combo only shows text that matches one of its items.
                InitModeList();
                cmbRosterMode.Text = RosterSystem.GetDefaultModeText();

                panelDistribution.Visible = mblnShowDistribution;
                if (mblnShowDistribution)
                {
                    InitDistributionList();
                }
                // The grid is filled last, after the headers and modes are ready.
                RefreshRosterListView(maryInputList);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void InitColumn()
        {
            // The message is split on semicolons and the parts are matched to grid columns by
            // position. It therefore needs no more parts than the grid's three columns; with fewer
            // parts, the remaining columns keep their designer headers.
            string strColumns = Utils.GetMessage("MT_0085");
            string[] strArray = strColumns.Split(Convert.ToChar(";"));
            for (int i = 0; i < strArray.Length; i++)
            {
                dataGridViewXMember.Columns[i].HeaderText = strArray[i];
            }

        }

        private void InitModeList()
        {
            // Each semicolon-separated part becomes one combo item, in order. The selected text is
            // later mapped back by ChangeReplyModeFromDisplayValueToRealValue.
            string strReplyModes = Utils.GetMessage("MT_0115");
            string[] strArray = strReplyModes.Split(Convert.ToChar(";"));
            for (int i = 0; i < strArray.Length; i++)
            {
                cmbRosterMode.Items.Add(strArray[i]);
            }
        }

        private void InitDistributionList()
        {
            // The master-list item is always first, with an empty Tag, which makes index 0 the
            // fallback selection.
            DevComponents.Editors.ComboItem item = new DevComponents.Editors.ComboItem();
            item.Text = Utils.GetMessage("MT_Master_List");
            item.Tag = "";
            comboBoxDistribution.Items.Add(item);

            string strFilePath = RosterSystem.GetDistributionXMLFilePath();
            if (System.IO.File.Exists(strFilePath))
            {
                // Reads into this form's own dtUserGroup, not into the caller's data set, using
                // its ID and Name columns.
                dtUserGroup.ReadXml(strFilePath);
                foreach (DataRow dr in dtUserGroup.Rows)
                {
                    item = new DevComponents.Editors.ComboItem();
                    item.Text = dr["Name"].ToString();
                    item.Tag = dr["ID"].ToString();
                    comboBoxDistribution.Items.Add(item);
                    // Preselects the row whose ID equals the ID passed in. If several rows share
                    // that ID, the last one wins.
                    if (item.Tag.ToString() == mstrDistributionID)
                    {
                        comboBoxDistribution.SelectedItem = item;
                    }
                }
            }
            // Used when the file is absent or no ID matched, and this selects the master list.
            if (comboBoxDistribution.SelectedItem == null)
            {
                comboBoxDistribution.SelectedIndex = 0;
            }
        }

        public ArrayList ShowImportList(ArrayList aobjList)
        {
            maryInputList = aobjList;
            mblnShowDistribution = false;
            this.ShowDialog();
            return maryOutputList;
        }

        /// <summary>
        /// adsData must contain a "Distribution" table, because the New button adds rows to it.
        /// </summary>
        public ArrayList ShowImportListWithDistribution(ArrayList aobjList, ref string astrDistributionID, DataSet adsData, ref ArrayList aobjNewDistributionList)
        {
            maryInputList = aobjList;
            mstrDistributionID =astrDistributionID ;
            mdsData = adsData;
            mblnShowDistribution = true;
            this.ShowDialog();
            // Copied back after the dialog closes, so after Cancel the caller gets its own ID back
            // unchanged.
            astrDistributionID =mstrDistributionID ;
            aobjNewDistributionList = maryNewDistributionList;
            return maryOutputList;
        }

        private void RefreshRosterListView(ArrayList aobjRosterList)
        {
            int iCount = aobjRosterList.Count;
            // BeginLoadData suspends constraint checks while rows are added. Because Email is a
            // non-null primary key, a duplicate or null email fails once EndLoadData re-enables
            // the checks, and that error is shown by the Load handler.
            dtMember.BeginLoadData();
            dtMember.Clear();

            if (iCount != 0)
            {
                for (int i = 0; i < iCount; i++)
                {
                    Roster roster = (Roster)aobjRosterList[i];
                    // Every loaded roster starts ticked, matching the ticked select-all box.
                    dtMember.Rows.Add(new object[] { roster.Email, roster.Name, true });
                }
            }
            dtMember.EndLoadData();
            // Marks the loaded rows as unchanged, so only later edits count as changes.
            dtMember.AcceptChanges();
            // The total reflects the input count: five rosters give "5", whatever is ticked later.
            lblCount.Text = Utils.GetMessageFomatted("Label_Total", new string[] { iCount.ToString() });
        }

        private void btnNewDistribution_Click(object sender, EventArgs e)
        {
            try
            {
                frmDistribution frmDistribution = new frmDistribution();
                string strName = frmDistribution.ShowNewDistribution();
                if (frmDistribution.DialogResult == DialogResult.OK)
                {
                    // This local table shadows the field and is the caller's table, so the new row
                    // goes into mdsData.
                    DataTable dtUserGroup = mdsData.Tables["Distribution"];
                    DataRow dr = dtUserGroup.NewRow();
                    string strID = Guid.NewGuid().ToString();
                    dr["ID"] = strID;
                    dr["Name"] = strName;
                    dtUserGroup.Rows.Add(dr);
                    dtUserGroup.AcceptChanges();
                    // Writes the caller's whole table to the distribution file, replacing what
                    // InitDistributionList read from it.
                    dtUserGroup.WriteXml(RosterSystem.GetDistributionXMLFilePath());

                    DevComponents.Editors.ComboItem item = new DevComponents.Editors.ComboItem();
                    item.Text = strName;
                    item.Tag = strID;
                    comboBoxDistribution.Items.Add(item);
                    // Selecting the new item means OK returns its generated ID.
                    comboBoxDistribution.SelectedItem = item;

                    Distribution objdist = new Distribution();
                    objdist.ID = strID;
                    objdist.Name = strName;
                    maryNewDistributionList.Add(objdist);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void checkBoxSelectRoster_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                bool blnChecked = checkBoxSelectRoster.Checked;
                dtMember.BeginLoadData();
                // Applies the select-all state to every row. Load-data mode batches the updates,
                // and focus then returns to the grid.
                foreach (DataRow dr in dtMember.Rows)
                {
                    dr["IsChecked"] = blnChecked;
                }
                dtMember.EndLoadData();
                dataGridViewXMember.Focus();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }


        #region Components

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here, and the controls are left
            // to base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent() 
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListImportRoster));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dsMember = new System.Data.DataSet();
			this.dtMember = new System.Data.DataTable();
			this.dataColumnEmail = new System.Data.DataColumn();
			this.dataColumnName = new System.Data.DataColumn();
			this.dataColumnIsChecked = new System.Data.DataColumn();
			this.dsUser = new System.Data.DataSet();
			this.dtUserGroup = new System.Data.DataTable();
			this.dataColumn7 = new System.Data.DataColumn();
			this.dataColumn8 = new System.Data.DataColumn();
			this.panelButton = new System.Windows.Forms.Panel();
			this.lblLine = new DevComponents.DotNetBar.LabelX();
			this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
			this.buttonOK = new DevComponents.DotNetBar.ButtonX();
			this.panelDistribution = new System.Windows.Forms.Panel();
			this.btnNewDistribution = new DevComponents.DotNetBar.ButtonX();
			this.lblDistribution = new DevComponents.DotNetBar.LabelX();
			this.comboBoxDistribution = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.panelRoster = new System.Windows.Forms.Panel();
			this.checkBoxSelectRoster = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.lblCount = new DevComponents.DotNetBar.LabelX();
			this.cmbRosterMode = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.lblTitle = new DevComponents.DotNetBar.LabelX();
			this.lblMode = new DevComponents.DotNetBar.LabelX();
			this.dataGridViewXMember = new DevComponents.DotNetBar.Controls.DataGridViewX();
			this.isCheckedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.emailDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dsMember)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtMember)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).BeginInit();
			this.panelButton.SuspendLayout();
			this.panelDistribution.SuspendLayout();
			this.panelRoster.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewXMember)).BeginInit();
			this.SuspendLayout();
			// 
			// dsMember
			// 
			this.dsMember.DataSetName = "DataSetMemeber";
			this.dsMember.Tables.AddRange(new System.Data.DataTable[] {
            this.dtMember});
			// 
			// dtMember
			// 
			this.dtMember.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnEmail,
            this.dataColumnName,
            this.dataColumnIsChecked});
			this.dtMember.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "Email"}, true)});
			this.dtMember.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumnEmail};
			this.dtMember.TableName = "Member";
			// 
			// dataColumnEmail
			// 
			this.dataColumnEmail.AllowDBNull = false;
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
            this.dataColumn8});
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
			// panelButton
			// 
			this.panelButton.BackColor = System.Drawing.Color.Transparent;
			this.panelButton.Controls.Add(this.lblLine);
			this.panelButton.Controls.Add(this.buttonCancel);
			this.panelButton.Controls.Add(this.buttonOK);
			resources.ApplyResources(this.panelButton, "panelButton");
			this.panelButton.Name = "panelButton";
			// 
			// lblLine
			// 
			resources.ApplyResources(this.lblLine, "lblLine");
			this.lblLine.BackColor = System.Drawing.SystemColors.Desktop;
			this.lblLine.Name = "lblLine";
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// panelDistribution
			// 
			this.panelDistribution.BackColor = System.Drawing.Color.Transparent;
			this.panelDistribution.Controls.Add(this.btnNewDistribution);
			this.panelDistribution.Controls.Add(this.lblDistribution);
			this.panelDistribution.Controls.Add(this.comboBoxDistribution);
			resources.ApplyResources(this.panelDistribution, "panelDistribution");
			this.panelDistribution.Name = "panelDistribution";
			// 
			// btnNewDistribution
			// 
			this.btnNewDistribution.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnNewDistribution.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			resources.ApplyResources(this.btnNewDistribution, "btnNewDistribution");
			this.btnNewDistribution.Name = "btnNewDistribution";
			this.btnNewDistribution.Click += new System.EventHandler(this.btnNewDistribution_Click);
			// 
			// lblDistribution
			// 
			resources.ApplyResources(this.lblDistribution, "lblDistribution");
			this.lblDistribution.Name = "lblDistribution";
			// 
			// comboBoxDistribution
			// 
			this.comboBoxDistribution.DisplayMember = "Text";
			this.comboBoxDistribution.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxDistribution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDistribution.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxDistribution, "comboBoxDistribution");
			this.comboBoxDistribution.Name = "comboBoxDistribution";
			// 
			// panelRoster
			// 
			this.panelRoster.Controls.Add(this.checkBoxSelectRoster);
			this.panelRoster.Controls.Add(this.lblCount);
			this.panelRoster.Controls.Add(this.cmbRosterMode);
			this.panelRoster.Controls.Add(this.lblTitle);
			this.panelRoster.Controls.Add(this.lblMode);
			this.panelRoster.Controls.Add(this.dataGridViewXMember);
			resources.ApplyResources(this.panelRoster, "panelRoster");
			this.panelRoster.Name = "panelRoster";
			// 
			// checkBoxSelectRoster
			// 
			this.checkBoxSelectRoster.BackColor = System.Drawing.Color.Gainsboro;
			this.checkBoxSelectRoster.Checked = true;
			this.checkBoxSelectRoster.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSelectRoster.CheckValue = "Y";
			resources.ApplyResources(this.checkBoxSelectRoster, "checkBoxSelectRoster");
			this.checkBoxSelectRoster.Name = "checkBoxSelectRoster";
			this.checkBoxSelectRoster.TabStop = false;
			this.checkBoxSelectRoster.CheckedChanged += new System.EventHandler(this.checkBoxSelectRoster_CheckedChanged);
			// 
			// lblCount
			// 
			resources.ApplyResources(this.lblCount, "lblCount");
			this.lblCount.Name = "lblCount";
			// 
			// cmbRosterMode
			// 
			resources.ApplyResources(this.cmbRosterMode, "cmbRosterMode");
			this.cmbRosterMode.DisplayMember = "Text";
			this.cmbRosterMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbRosterMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRosterMode.FormattingEnabled = true;
			this.cmbRosterMode.Name = "cmbRosterMode";
			// 
			// lblTitle
			// 
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			// 
			// lblMode
			// 
			resources.ApplyResources(this.lblMode, "lblMode");
			this.lblMode.Name = "lblMode";
			// 
			// dataGridViewXMember
			// 
			this.dataGridViewXMember.AllowUserToAddRows = false;
			this.dataGridViewXMember.AllowUserToResizeRows = false;
			resources.ApplyResources(this.dataGridViewXMember, "dataGridViewXMember");
			this.dataGridViewXMember.AutoGenerateColumns = false;
			this.dataGridViewXMember.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGridViewXMember.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataGridViewXMember.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewXMember.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.isCheckedDataGridViewCheckBoxColumn,
            this.emailDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn});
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
			this.dataGridViewXMember.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
			this.dataGridViewXMember.HighlightSelectedColumnHeaders = false;
			this.dataGridViewXMember.Name = "dataGridViewXMember";
			this.dataGridViewXMember.RowHeadersVisible = false;
			this.dataGridViewXMember.RowTemplate.Height = 23;
			this.dataGridViewXMember.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridViewXMember.StandardTab = true;
			// 
			// isCheckedDataGridViewCheckBoxColumn
			// 
			this.isCheckedDataGridViewCheckBoxColumn.DataPropertyName = "IsChecked";
			resources.ApplyResources(this.isCheckedDataGridViewCheckBoxColumn, "isCheckedDataGridViewCheckBoxColumn");
			this.isCheckedDataGridViewCheckBoxColumn.Name = "isCheckedDataGridViewCheckBoxColumn";
			// 
			// emailDataGridViewTextBoxColumn
			// 
			this.emailDataGridViewTextBoxColumn.DataPropertyName = "Email";
			resources.ApplyResources(this.emailDataGridViewTextBoxColumn, "emailDataGridViewTextBoxColumn");
			this.emailDataGridViewTextBoxColumn.Name = "emailDataGridViewTextBoxColumn";
			this.emailDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// nameDataGridViewTextBoxColumn
			// 
			this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
			resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
			this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			// 
			// frmListImportRoster
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.panelRoster);
			this.Controls.Add(this.panelDistribution);
			this.Controls.Add(this.panelButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListImportRoster";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.frmListImportRoster_Load);
			((System.ComponentModel.ISupportInitialize)(this.dsMember)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtMember)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).EndInit();
			this.panelButton.ResumeLayout(false);
			this.panelDistribution.ResumeLayout(false);
			this.panelRoster.ResumeLayout(false);
			this.panelRoster.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewXMember)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

        #endregion
    }
}
