/*
 * Modal picker that lists contacts from the Outlook address lists reached through a Redemption
 * RDOSession and returns the ones the user checks as Roster objects. Callers open it through
 * ShowImportList, or through ShowImportListWithDistribution to also choose or create a
 * distribution; both set mblnShowDistribution before ShowDialog, and Load reads it. Load fills the
 * mode and distribution combos, logs on and loads the address lists into cmbType, then selects
 * one. That selection fires cmbType_SelectedIndexChanged, ListAddressEntry and
 * RefreshRosterListView, which fill the bound dtMember table. OK turns the checked rows into the
 * output list, and FormClosed logs the session off.
 */
namespace LormeTix
{
    using System;
    using System.IO;
    using DevComponents.DotNetBar;
    using System.Collections;
    using System.Windows.Forms;
    using DevComponents.Editors;
    using System.Data;
    using Redemption;

    public class frmListOutlookContact : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Set by the public Show methods before ShowDialog; decides whether Load shows and fills
        /// the distribution panel and whether OK reads a distribution ID.
        /// </summary>
        private bool mblnShowDistribution;

        #region Data
        /// <summary>
        /// Rosters returned to the caller; only buttonOK_Click adds to it, so it stays empty after
        /// Cancel on a new form.
        /// </summary>
        private ArrayList maryOutputList = new System.Collections.ArrayList();
        /// <summary>
        /// Maps each cmbType item index (an int) to its RDOAddressList, so a selection is resolved
        /// without parsing the displayed, possibly indented, name.
        /// </summary>
        private Hashtable mhtAddressBook = new System.Collections.Hashtable();
        /// <summary>
        /// Caller's data set; btnNewDistribution_Click needs its Distribution table with ID and
        /// Name columns.
        /// </summary>
        private System.Data.DataSet mdsData;
        /// <summary>
        /// Distributions created while the dialog was open, handed back by
        /// ShowImportListWithDistribution whether or not OK was pressed.
        /// </summary>
        private System.Collections.ArrayList maryNewDistributionList = new System.Collections.ArrayList();
        /// <summary>
        /// In: the ID to preselect in the distribution combo. Out: the Tag of the item selected at
        /// OK, where the master-list item gives an empty string.
        /// </summary>
        private string mstrDistributionID = "";
        /// <summary>
        /// Opened in InitAddressBookList and logged off in FormClosed; the address lists read from
        /// it are used while the form is open.
        /// </summary>
        private RDOSession mSession;
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Data.DataSet dsMember;
        private System.Data.DataTable dtMember;
        private System.Data.DataColumn dataColumnEmail;
        private System.Data.DataColumn dataColumnName;
        private System.Data.DataColumn dataColumnIsChecked;
        private System.Windows.Forms.Panel panelButton;
        private DevComponents.DotNetBar.LabelX lblLine;
        private DevComponents.DotNetBar.ButtonX buttonCancel;
        private DevComponents.DotNetBar.ButtonX buttonOK;
        private System.Windows.Forms.Panel panelDistribution;
        private DevComponents.DotNetBar.LabelX lblDistribution;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxDistribution;
        private System.Data.DataSet dsUser;
        private System.Data.DataTable dtUserGroup;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn12;
        private System.Windows.Forms.Panel panelRoster;
        private DevComponents.DotNetBar.LabelX lblTitle;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewXMember;
        private DevComponents.DotNetBar.LabelX lblCount;
        private DevComponents.DotNetBar.LabelX lblMode;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbType;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbRosterMode;
        private DevComponents.DotNetBar.ButtonX btnNewDistribution;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxSelectRoster;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isCheckedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn emailDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;

        public frmListOutlookContact()
        {

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region private method
        /// <summary>
        /// Builds one Roster per checked row, each with the mode chosen in cmbRosterMode converted
        /// from its display text; rows are deduplicated by Email, keeping the first.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                Hashtable objHash = new Hashtable();
                string mode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(cmbRosterMode.Text);
                foreach (DataRow recordMember in dtMember.Select("IsChecked=1"))
                {
                    Roster aobjRoster = new Roster();
                    aobjRoster.Email = recordMember["Email"].ToString();
                    aobjRoster.Name = recordMember["Name"].ToString();
                    aobjRoster.Mode = mode;
                    string keyStr = aobjRoster.Email;
                    if (!objHash.ContainsKey(keyStr))
                    {
                        maryOutputList.Add(aobjRoster);
                        objHash.Add(keyStr, aobjRoster);
                    }
                }
                // Needs a selection in comboBoxDistribution, which InitDistributionList ensures by
                // falling back to index 0.
                if (mblnShowDistribution)
                {
                    ComboItem item = (ComboItem)comboBoxDistribution.SelectedItem;
                    this.mstrDistributionID = item.Tag.ToString();
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The designer also gives buttonCancel DialogResult.Cancel and makes it the form's
                // CancelButton, so pressing Esc runs this too.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void cmbType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The combo index is the key stored by InitAddressBookList. A missing key, such as
                // index -1, gives null; ListAddressEntry then fails on Count, treats the list as
                // empty and the grid is cleared to a total of 0.
                int key = cmbType.SelectedIndex;
                RDOAddressList addressBook = (RDOAddressList)mhtAddressBook[key];
                this.ListAddressEntry(addressBook);

            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void RefreshRosterListView(ArrayList aobjRosterList)
        {
            int iLength = aobjRosterList.Count;

            // BeginLoadData holds back notifications, index upkeep and constraints while the table
            // is cleared and refilled; EndLoadData applies them once.
            dtMember.BeginLoadData();
            dtMember.Clear();
            if (iLength != 0)
            {
                for (int i = 0; i < iLength; i++)
                {
                    Roster objRoster = (Roster)aobjRosterList[i];
                    // Every row starts checked, matching checkBoxSelectRoster's designer default
                    // of Checked; values follow column order Email, Name, IsChecked.
                    dtMember.Rows.Add(new object[] { objRoster.Email, objRoster.Name, true });
                }

            }
            dtMember.EndLoadData();
            this.lblCount.Text = Utils.GetMessageFomatted("Label_Total", iLength.ToString());
        }

        private void frmListOutlookContact_Load(object sender, EventArgs e)
        {
            try
            {
                // The mode items must exist before the default mode text is applied, and the
                // distribution list must be filled before OK reads it; address lists come last
                // because selecting one loads the grid.
                this.InitColumn();

                this.InitModeList();
                this.cmbRosterMode.Text = RosterSystem.GetDefaultModeText();

                this.panelDistribution.Visible = this.mblnShowDistribution;
                if (this.mblnShowDistribution)
                {
                    this.InitDistributionList();
                }

                this.InitAddressBookList();

                #region 預設開啟通訊錄
                // With two or more lists the second one is opened, otherwise the only one; each
                // assignment raises cmbType_SelectedIndexChanged. With no lists, the grid stays
                // empty.
                int iLength = cmbType.Items.Count;
                if (iLength > 0)
                {
                    if (iLength > 1)
                    {
                        cmbType.SelectedIndex = 1;
                    }
                    else
                    {
                        cmbType.SelectedIndex = 0;
                    }
                }
                #endregion

            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void InitColumn()
        {
            // MT_0085 holds ';'-separated headers applied by position to the check, Email and Name
            // columns; more parts than columns makes Columns[i] throw, which Load catches and
            // shows, skipping the rest of Load.
            string columnName = Utils.GetMessage("MT_0085");

            string[] strHeaderTextAry = columnName.Split(';');
            for (int i = 0; i < strHeaderTextAry.Length; i++)
            {
                this.dataGridViewXMember.Columns[i].HeaderText = strHeaderTextAry[i];
            }
        }

        private void InitModeList()
        {
            // MT_0115 holds ';'-separated mode display texts; buttonOK_Click converts the chosen
            // one back through RosterSystem.
            string modeListStr = Utils.GetMessage("MT_0115");

            string[] strModeAry = modeListStr.Split(';');
            for (int i = 0; i < strModeAry.Length; i++)
            {
                this.cmbRosterMode.Items.Add(strModeAry[i]);
            }
        }

        private void InitDistributionList()
        {
            // Item 0 is the master list with an empty Tag, which buttonOK_Click returns if it
            // stays selected.
            ComboItem item = new ComboItem();
            item.Text = Utils.GetMessage("MT_Master_List");
            item.Tag = "";
            this.comboBoxDistribution.Items.Add(item);

            string xmlPath = RosterSystem.GetDistributionXMLFilePath();
            if (File.Exists(xmlPath))
            {
                // ID and Name are read into the designer-defined table; its Type column is a
                // read-only expression fixed at 1.
                this.dtUserGroup.ReadXml(xmlPath);
                foreach (DataRow record in this.dtUserGroup.Rows)
                {
                    item = new ComboItem();
                    item.Text = record["Name"].ToString();
                    item.Tag = record["ID"].ToString();
                    this.comboBoxDistribution.Items.Add(item);
                    // Preselects the entry whose ID the caller passed in; if several match, the
                    // last one wins.
                    if (item.Tag.ToString() == this.mstrDistributionID)
                    {
                        this.comboBoxDistribution.SelectedItem = item;
                    }
                }
            }
            // No file or no match leaves nothing selected, so the master list is chosen and
            // item.Tag in buttonOK_Click never runs on null.
            if (this.comboBoxDistribution.SelectedItem == null)
            {
                this.comboBoxDistribution.SelectedIndex = 0;
            }
        }

        private void frmListOutlookContact_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the session opened in InitAddressBookList; clearing the field drops the
            // form's reference to it.
            Utils.LogoffSession(mSession);
            mSession = null;
        }

        private void InitAddressBookList()
        {
            try
            {
                mSession = new RDOSession();
                mSession.Logon("", "", false, true, null, false);
                // RDO collections are 1-based, so the loops run from 1 to Count.
                RDOAddressLists addrLists = mSession.AddressBook.AddressLists(true);

                for (int i = 1; i <= addrLists.Count; i++)
                {
                    // Each list and sub-list has its own empty catch, so an unreadable one is
                    // skipped without ending the loop; the outer catch leaves cmbType with
                    // whatever was added before a logon or enumeration failure.
                    try
                    {
                        RDOAddressList addressBook = addrLists[i];
                        // The index returned by Add becomes the mhtAddressBook key, keeping the
                        // combo and the map in step; nested lists get four leading spaces and only
                        // one level is read.
                        int index = this.cmbType.Items.Add(addressBook.Name);
                        this.mhtAddressBook.Add(index, addressBook);

                        if (addressBook.AddressLists != null)
                        {
                            for (int j = 1; j <= addressBook.AddressLists.Count; j++)
                            {
                                try
                                {
                                    RDOAddressList subAddressBook = addressBook.AddressLists[j];
                                    index = this.cmbType.Items.Add("    " + subAddressBook.Name);
                                    this.mhtAddressBook.Add(index, subAddressBook);
                                }
                                catch
                                {

                                }
                            }
                        }

                    }
                    catch
                    {
                    }


                }
            }
            catch
            {
            }
        }

        private void ListAddressEntry(RDOAddressList aAddressBook)
        {
            string email = "";
            string name = "";
            ArrayList objMemberList = new ArrayList();
            System.Collections.Hashtable objHash = new Hashtable();

            int iLength = 0;
            try
            {
                // A null list or a failed Count leaves iLength at 0, so the grid is cleared.
                iLength = aAddressBook.AddressEntries.Count;
            }
            catch
            {
            }

            for (int i = 1; i <= iLength; i++)
            {
                try
                {
                    RDOAddressEntry aAddressEntry = aAddressBook.AddressEntries[i];
                    // Entries with an SMTP address become one Roster named "FirstName LastName",
                    // trimmed so a missing part leaves no stray space.
                    if (aAddressEntry.SMTPAddress != null)
                    {
                        name = (aAddressEntry.FirstName + " " + aAddressEntry.LastName).Trim();
                        email = aAddressEntry.SMTPAddress;
                        Roster objRoster = new Roster();
                        objRoster.Email = email.ToLower();
                        objRoster.Name = name;

                        string keyStr = objRoster.Email;
                        if (!objHash.ContainsKey(keyStr))
                        {
                            objMemberList.Add(objRoster);
                            objHash.Add(keyStr, objRoster);
                        }
                    }
                    else
                    {
                        // Entries without an SMTP address are expanded through their Members,
                        // named by Name; members without an address are skipped, so deeper groups
                        // are not expanded.
                        for (int j = 1; j <= aAddressEntry.Members.Count; j++)
                        {
                            // A failing member is skipped on its own; a failing entry, such as one
                            // whose Members is null, is skipped by the outer catch.
                            try
                            {
                                RDOAddressEntry aMember = aAddressEntry.Members[j];
                                if (aMember.SMTPAddress != null)
                                {
                                    name = aMember.Name;
                                    email = aMember.SMTPAddress;
                                    Roster objRoster = new Roster();
                                    objRoster.Email = email.ToLower();
                                    objRoster.Name = name;

                                    string keyStr = objRoster.Email;
                                    if (!objHash.ContainsKey(keyStr))
                                    {
                                        objMemberList.Add(objRoster);
                                        objHash.Add(keyStr, objRoster);
                                    }
                                }

                            }
                            catch
                            {

                            }

                        }

                    }
                }
                catch
                {
                }

            }

            this.RefreshRosterListView(objMemberList);
        }
        #endregion

        #region public method
        /// <summary>
        /// Blocks until the dialog closes and returns the selected Rosters, with the distribution
        /// panel hidden.
        /// </summary>
        public ArrayList ShowImportList()
        {
            this.mblnShowDistribution = false;
            this.ShowDialog();
            return this.maryOutputList;
        }

        /// <summary>
        /// astrDistributionID is both the preselection and the result; on Cancel it comes back
        /// unchanged, because only OK rewrites mstrDistributionID. aobjNewDistributionList receives
        /// the distributions created in the dialog, which are already saved.
        /// </summary>
        public ArrayList ShowImportListWithDistribution(ref string astrDistributionID, DataSet adsData, ref ArrayList aobjNewDistributionList)
        {
            mstrDistributionID = astrDistributionID;
            this.mdsData = adsData;
            this.mblnShowDistribution = true;

            this.ShowDialog();
            astrDistributionID = this.mstrDistributionID;
            aobjNewDistributionList = this.maryNewDistributionList;
            return this.maryOutputList;
        }

        #endregion

        #region 編輯通訊錄名冊
        /// <summary>
        /// Asks frmDistribution for a name and, on OK, adds a row with a new GUID ID to the
        /// caller's Distribution table. After AcceptChanges the whole table is written over the XML
        /// file that InitDistributionList reads, so the distribution is saved at once, even if this
        /// dialog is later cancelled.
        /// </summary>
        private void btnNewDistribution_Click(object sender, System.EventArgs e)
        {
            try
            {
                frmDistribution frmID = new frmDistribution();
                string strName = frmID.ShowNewDistribution();
                if (frmID.DialogResult == DialogResult.OK)
                {
                    DataTable dtDistribution = this.mdsData.Tables["Distribution"];
                    DataRow objNewRow = dtDistribution.NewRow();
                    string strNewID = System.Guid.NewGuid().ToString();
                    objNewRow["ID"] = strNewID;
                    objNewRow["Name"] = strName;
                    dtDistribution.Rows.Add(objNewRow);
                    dtDistribution.AcceptChanges();
                    dtDistribution.WriteXml(RosterSystem.GetDistributionXMLFilePath());

                    #region 更新列表內容
                    // The new item is selected so that OK returns its ID, and it is recorded for
                    // the caller in maryNewDistributionList.
                    ComboItem item = new ComboItem();
                    item.Text = strName;
                    item.Tag = strNewID;
                    this.comboBoxDistribution.Items.Add(item);
                    this.comboBoxDistribution.SelectedItem = item;
                    Distribution objNewDistribution = new Distribution();
                    objNewDistribution.ID=strNewID;
                    objNewDistribution.Name=strName;
                    maryNewDistributionList.Add(objNewDistribution);
                    #endregion
                }

            }
            catch (Exception ex)
            {
                LormeTix.Utils.ShowError(ex);
            }
        }
        #endregion
        #region 全選切換
        private void checkBoxSelectRoster_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Sets every row, including ones the user changed by hand, to the box's state;
                // focusing the grid afterwards moves focus off the box.
                bool blnChecked = this.checkBoxSelectRoster.Checked;
                dtMember.BeginLoadData();
                foreach (DataRow record in dtMember.Rows)
                {
                    record["IsChecked"] = blnChecked;
                }
                dtMember.EndLoadData();
                this.dataGridViewXMember.Focus();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }


        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The grid binds to dsMember's Member table with AutoGenerateColumns off, so only the
        /// three designer columns show; Email is read-only, while IsChecked and Name stay editable.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListOutlookContact));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dsMember = new System.Data.DataSet();
            this.dtMember = new System.Data.DataTable();
            this.dataColumnEmail = new System.Data.DataColumn();
            this.dataColumnName = new System.Data.DataColumn();
            this.dataColumnIsChecked = new System.Data.DataColumn();
            this.panelButton = new System.Windows.Forms.Panel();
            this.lblLine = new DevComponents.DotNetBar.LabelX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOK = new DevComponents.DotNetBar.ButtonX();
            this.panelDistribution = new System.Windows.Forms.Panel();
            this.btnNewDistribution = new DevComponents.DotNetBar.ButtonX();
            this.lblDistribution = new DevComponents.DotNetBar.LabelX();
            this.comboBoxDistribution = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.dsUser = new System.Data.DataSet();
            this.dtUserGroup = new System.Data.DataTable();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.panelRoster = new System.Windows.Forms.Panel();
            this.cmbType = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.checkBoxSelectRoster = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblTitle = new DevComponents.DotNetBar.LabelX();
            this.dataGridViewXMember = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.isCheckedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.emailDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblCount = new DevComponents.DotNetBar.LabelX();
            this.lblMode = new DevComponents.DotNetBar.LabelX();
            this.cmbRosterMode = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.dsMember)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtMember)).BeginInit();
            this.panelButton.SuspendLayout();
            this.panelDistribution.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).BeginInit();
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
            // panelRoster
            // 
            this.panelRoster.BackColor = System.Drawing.Color.Transparent;
            this.panelRoster.Controls.Add(this.cmbType);
            this.panelRoster.Controls.Add(this.checkBoxSelectRoster);
            this.panelRoster.Controls.Add(this.lblTitle);
            this.panelRoster.Controls.Add(this.dataGridViewXMember);
            this.panelRoster.Controls.Add(this.lblCount);
            this.panelRoster.Controls.Add(this.lblMode);
            this.panelRoster.Controls.Add(this.cmbRosterMode);
            resources.ApplyResources(this.panelRoster, "panelRoster");
            this.panelRoster.Name = "panelRoster";
            // 
            // cmbType
            // 
            this.cmbType.DisplayMember = "Text";
            this.cmbType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbType, "cmbType");
            this.cmbType.Name = "cmbType";
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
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
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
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
            // lblCount
            // 
            resources.ApplyResources(this.lblCount, "lblCount");
            this.lblCount.Name = "lblCount";
            // 
            // lblMode
            // 
            resources.ApplyResources(this.lblMode, "lblMode");
            this.lblMode.Name = "lblMode";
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
            // frmListOutlookContact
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
            this.Name = "frmListOutlookContact";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.frmListOutlookContact_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmListOutlookContact_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dsMember)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtMember)).EndInit();
            this.panelButton.ResumeLayout(false);
            this.panelDistribution.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUserGroup)).EndInit();
            this.panelRoster.ResumeLayout(false);
            this.panelRoster.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewXMember)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }

}
