/*
 * A modal dialog for entering or editing a roster entry's name, email and reply mode and choosing
 * which distribution lists it belongs to. Callers go through ShowNewRoster or ShowEditRoster,
 * which set the mode, the incoming ';'-separated distribution IDs and the data set before
 * ShowDialog. The Load handler then fills the mode list and builds dtUserGroup from a master-list
 * row plus the caller's Distribution table, checking the rows that match the incoming IDs in new
 * mode or the roster's DistributionLink parents in edit mode. OK validates the fields, writes them
 * into mobjRoster and joins the checked IDs into mstrDistributionID, which the Show method hands
 * back through its ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using DevComponents.DotNetBar.Controls;
using System.Windows.Forms;
using DevComponents.Editors;

namespace LormeTix
{
    public partial class frmNewMember : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// ShowEditRoster replaces this with the caller's object, so a successful OK writes
        /// straight into it; in new mode this fresh instance is returned even after Cancel.
        /// </summary>
        private Roster mobjRoster = new Roster();
        /// <summary>
        /// Distributions created with btnNewDistribution are handed back even if the dialog is
        /// cancelled, since they have already been saved by then.
        /// </summary>
        private ArrayList maryNewDistributionList = new ArrayList();
        /// <summary>
        /// Holds the caller's ';'-separated IDs on entry and is replaced by the checked IDs only
        /// when OK passes validation.
        /// </summary>
        string mstrDistributionID = "";
        private OperateType mOperateType;
        /// <summary>
        /// Must contain a Distribution table, and in edit mode also a DistributionLink table.
        /// </summary>
        private DataSet mdsData;
        public frmNewMember()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks run in order (empty name, name containing '&lt;' or '&gt;', empty email, invalid
        /// email); the first failure shows its message, focuses the field and leaves the dialog
        /// open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string strName = txtName.Text.Trim();
                if (strName.Length == 0)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0086"));
                    txtName.Focus();
                    return;
                }
                else if (strName.Contains("<") || strName.Contains(">"))
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_frmNewMember_Name_Invalid"));
                    txtName.Focus();
                    return;
                }
                string strEmail = txtEmail.Text.Trim();
                if (strEmail.Length > 0)
                {
                    if (!Utils.IsValidEmail(strEmail))
                    {
                        Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0001", strEmail));
                        txtEmail.Focus();
                        return;
                    }
                }
                else
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0002"));
                    txtEmail.Focus();
                    return;
                }

                mobjRoster.Name = strName;
                mobjRoster.Email = strEmail;
                mobjRoster.Mode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(cmbRosterMode.Text);


                List<string> lstDistribution = new List<string>();
                // ID <> '' drops the master-list row, so checking it never adds an ID; e.g.
                // checked lists a and b give "a;b", and none gives "".
                foreach (DataRow row in dtUserGroup.Select("IsChecked=1 and ID <> ''"))
                {
                    lstDistribution.Add(row["ID"].ToString());
                }
                mstrDistributionID = string.Join(";", lstDistribution.ToArray());
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Blocks until the dialog closes; the mode and data set must be set before ShowDialog
        /// because the Load handler reads them.
        /// </summary>
        public Roster ShowNewRoster(ref string astrDistributionID, DataSet adsData, ref ArrayList aobjNewDistributionList)
        {
            mOperateType = OperateType.NewMember;
            this.mstrDistributionID = astrDistributionID;
            this.mdsData = adsData;
            this.ShowDialog();
            astrDistributionID = this.mstrDistributionID;
            aobjNewDistributionList = this.maryNewDistributionList;
            return mobjRoster;
        }

        public Roster ShowEditRoster(Roster aobjRoster, ref string astrDistributionID, DataSet adsData, ref ArrayList aobjNewDistributionList)
        {
            mOperateType = OperateType.EditMember;
            this.mobjRoster = aobjRoster;
            this.mstrDistributionID = astrDistributionID;
            this.mdsData = adsData;
            this.ShowDialog();
            astrDistributionID = this.mstrDistributionID;
            aobjNewDistributionList = this.maryNewDistributionList;
            return mobjRoster;
        }

        enum OperateType
        {
            NewMember,
            EditMember
        }

        /// <summary>
        /// The mode list must be filled before SelectedItem is set, and the grid build depends on
        /// mOperateType and mdsData from the Show methods.
        /// </summary>
        private void frmNewMember_Load(object sender, EventArgs e)
        {
            try
            {
                this.InitModeList();
                this.InitDistributionList();

                this.txtName.Text = mobjRoster.Name;
                this.txtEmail.Text = mobjRoster.Email;
                Hashtable hash = RosterSystem.InitailReplyModeHashTable();

                this.cmbRosterMode.SelectedItem = RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(mobjRoster.ModeText, hash);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Items come from message MT_0115 split on ';', so "A;B;C" gives three entries;
        /// btnOK_Click converts the chosen text back through RosterSystem.
        /// </summary>
        private void InitModeList()
        {
            string strMessage = Utils.GetMessage("MT_0115");
            string[] arrModes = strMessage.Split(';');
            this.cmbRosterMode.Items.Clear();
            for (int i = 0; i < arrModes.Length; i++)
            {
                this.cmbRosterMode.Items.Add(arrModes[i]);
            }
        }

        /// <summary>
        /// Enter moves focus to the next control by sending Tab instead of confirming the dialog.
        /// </summary>
        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
            {
                SendKeys.Send("\t");
            }

        }

        private void InitDistributionList()
        {
            // The master-list row has an empty ID and starts checked; the filter in btnOK_Click
            // leaves it out again.
            DataRow rowMasterList = dtUserGroup.NewRow();
            rowMasterList["ID"] = "";
            rowMasterList["Name"] = Utils.GetMessage("MT_Master_List");
            rowMasterList["IsChecked"] = true;
            dtUserGroup.Rows.Add(rowMasterList);

            // Appends the caller's distributions; columns dtUserGroup lacks are dropped by
            // MissingSchemaAction.Ignore.
            dtUserGroup.Merge(mdsData.Tables["Distribution"], true, MissingSchemaAction.Ignore);

            string strIDList = "";

            if (mOperateType == OperateType.NewMember)
            {
                // The caller's ';'-separated IDs become quoted items, so "a;b" becomes
                // ID IN ('a','b').
                strIDList = mstrDistributionID.Replace(";", "','");
            }
            else
            {
                // The roster's lists are the ParentID values of links whose ChildID is the roster
                // ID, with quotes doubled for the filter syntax; with no links only the master row
                // stays checked.
                DataTable dtDistributionLink = mdsData.Tables["DistributionLink"];
                DataRow[] rows = dtDistributionLink.Select("ChildID='" + (mobjRoster.ID + "").Replace("'", "''") + "'");
                if (rows.Length == 0)
                {
                    return;
                }
                List<string> lstID = new List<string>();
                foreach (DataRow row in rows)
                {
                    lstID.Add(row["ParentID"].ToString().Replace("'", "''"));
                }
                strIDList = string.Join("','", lstID.ToArray());
            }
            // IDs x and y build ID IN ('x','y'); an empty new-mode string gives ID IN (''), which
            // matches only the master row.
            foreach (DataRow row in dtUserGroup.Select("ID IN ('" + strIDList + "')"))
            {
                row["IsChecked"] = true;
            }
        }

        /// <summary>
        /// Row -1 is the header and column 0 is the check-box column, which toggles itself; a click
        /// on any other cell flips IsChecked on the bound DataRow.
        /// </summary>
        private void dataGridViewXDistribution_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0)
                {
                    return;
                }
                if (e.ColumnIndex == 0)
                {
                    return;
                }
                DataGridViewRow row = dataGridViewXDistribution.Rows[e.RowIndex];
                DataRowView dataRowView = (DataRowView)row.DataBoundItem;
                dataRowView.Row["IsChecked"] = !(bool)dataRowView.Row["IsChecked"];

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// A confirmed name is added to mdsData's Distribution table with a new GUID and written to
        /// the XML file at once, then added checked to the grid and to maryNewDistributionList; a
        /// cancelled one changes nothing.
        /// </summary>
        private void btnNewDistribution_Click(object sender, EventArgs e)
        {
            try
            {
                frmDistribution frm = new frmDistribution();
                string strNewName = frm.ShowNewDistribution();
                if (frm.DialogResult == DialogResult.OK)
                {
                    DataTable dtDistribution = mdsData.Tables["Distribution"];
                    DataRow rowNewDistribution = dtDistribution.NewRow();
                    string strNewID = Guid.NewGuid().ToString();
                    rowNewDistribution["ID"] = strNewID;
                    rowNewDistribution["Name"] = strNewName;
                    dtDistribution.Rows.Add(rowNewDistribution);
                    dtDistribution.AcceptChanges();
                    dtDistribution.WriteXml(RosterSystem.GetDistributionXMLFilePath());

                    DataRow rowNew = dtUserGroup.NewRow();
                    rowNew["ID"] = strNewID;
                    rowNew["Name"] = strNewName;
                    rowNew["IsChecked"] = true;
                    dtUserGroup.Rows.Add(rowNew);
                    dtUserGroup.AcceptChanges();

                    Distribution objNewDistribution = new Distribution();
                    objNewDistribution.ID = strNewID;
                    objNewDistribution.Name = strNewName;
                    this.maryNewDistributionList.Add(objNewDistribution);
                }
                frm.Dispose();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Sets every row, the master list included; BeginLoadData and EndLoadData bracket the bulk
        /// change.
        /// </summary>
        private void checkBoxSelectDistribution_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                bool bIsChecked = checkBoxSelectDistribution.Checked;
                dtUserGroup.BeginLoadData();
                foreach (DataRow row in dtUserGroup.Rows)
                {
                    row["IsChecked"] = bIsChecked;
                }
                dtUserGroup.EndLoadData();
                this.dataGridViewXDistribution.Focus();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
    }
}
