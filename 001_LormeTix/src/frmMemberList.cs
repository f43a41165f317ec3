/*
 * Loads members and distribution groups from XML files into two checkable grids and, on OK, builds
 * a list of Roster objects from the ticked members plus the members of ticked groups. The Load
 * handler fills and sorts both grids and shows their row counts. Cell clicks and the two
 * select-all check boxes only flip IsChecked values in dtMember and dtDistribution. btnOK_Click
 * reads those flags and fills maryMember, which ShowAddMember returns once the modal dialog
 * closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevComponents.DotNetBar.Controls;
using System.IO;

namespace LormeTix
{
    public partial class frmMemberList : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Result list of Roster objects; filled only by btnOK_Click and cleared again if
        /// collecting fails, so it stays empty after a cancel on a first showing.
        /// </summary>
        ArrayList maryMember = new ArrayList();

        public frmMemberList()
        {
            InitializeComponent();            
        }

        #region 私有方法

        /// <summary>
        /// Ticked member rows are read first, then the link rows of ticked groups, and a Hashtable
        /// keyed by Email drops repeats; e.g. member A ticked directly and group G holding A and B
        /// ticked gives A, B, with A keeping the fields of its first occurrence.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                Hashtable htAdded = new Hashtable();
                // Ends pending row edits so the Select below reads the latest IsChecked values.
                dtMember.AcceptChanges();

                #region 获取会议成员列表
                Roster roster;
                string strKey;
                foreach (DataRow dr in dtMember.Select("IsChecked=1"))
                {
                    roster = new Roster();
                    roster.Email = dr["Email"].ToString();
                    roster.Name = dr["Name"].ToString();
                    roster.Mode = dr["Mode"].ToString();                    
                    // The key is the raw Email text, compared case-sensitively; a missing Email
                    // becomes "" through ToString, so all such rows collapse into the first one.
                    strKey = roster.Email;
                    if (!htAdded.ContainsKey(strKey))
                    {
                        maryMember.Add(roster);
                        htAdded.Add(strKey, roster);
                    }                    
                }

                // These are DistributionLink rows whose Name, Email and Mode are computed from the
                // linked Member row.
                foreach (DataRow dr in GetSelectedGroupMember())
                {
                    roster = new Roster();
                    roster.Email = dr["Email"].ToString();
                    roster.Name = dr["Name"].ToString();
                    roster.Mode = dr["Mode"].ToString();                    
                    strKey = roster.Email;
                    if (!htAdded.ContainsKey(strKey))
                    {
                        maryMember.Add(roster);
                        htAdded.Add(strKey, roster);
                    }                    
                }
                #endregion

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // Cleared so the caller never receives a partial list after an error.
                maryMember.Clear();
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
        /// Distribution is loaded before members, and AcceptChanges marks the merged rows
        /// unchanged; the counts are read from the grids after sorting, so they match the displayed
        /// rows.
        /// </summary>
        private void frmMemberList_Load(object sender, EventArgs e)
        {
            try
            {
                InitListColumn();
                ListDistribution();                
                dtDistribution.AcceptChanges();
                this.dataGridViewXDistribution.Sort(ColumnDistributionName, ListSortDirection.Ascending);

                ListMember();                
                dtMember.AcceptChanges();
                this.dataGridViewXMember.Sort(ColumnMemberName, ListSortDirection.Ascending);

                int nCount = dataGridViewXDistribution.RowCount;                
                lblDistributionCount.Text = Utils.GetMessageFomatted("Label_Total", new string[] { nCount.ToString() });

                nCount = dataGridViewXMember.RowCount;                
                lblCount.Text = Utils.GetMessageFomatted("Label_Total", new string[] { nCount.ToString() });                
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Blocks until the dialog closes and returns the same ArrayList instance every time.
        /// </summary>
        public ArrayList ShowAddMember()
        {
            this.ShowDialog();
            return maryMember;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Header texts come from one semicolon-separated message assigned by index; e.g. "A;B;C"
        /// sets columns 0, 1 and 2. The message must not have more parts than the grid has columns.
        /// </summary>
        private void InitListColumn()
        {
            string str = Utils.GetMessage("frmMemberList_dataGridViewXDistribution_Column");
            string[] aryText = str.Split(';');
            for (int i = 0; i < aryText.Length; i++)
            {
                dataGridViewXDistribution.Columns[i].HeaderText = aryText[i];
            }

            str = Utils.GetMessage("frmMemberList_dataGridViewXMember_Column");
            aryText = str.Split(';');
            for (int i = 0; i < aryText.Length; i++)
            {
                dataGridViewXMember.Columns[i].HeaderText = aryText[i];
            }
        }

        /// <summary>
        /// dtUser is loaded from the member file and merged into dtMember, whose IsChecked column
        /// defaults to false. GetSelectedGroupMember later relies on this same dtUser.
        /// </summary>
        private void ListMember()
        {
            dtUser.Clear();
            string strFilePath = RosterSystem.GetMemberXMLFilePath();
            if (File.Exists(strFilePath))
            {
                dtUser.ReadXml(strFilePath);
                dtMember.Merge(dtUser);
            }

            // Lookup rows that map each stored Mode value to its display text.
            dtMode.Rows.Add("Form", Utils.GetMessage("Roster_Mode_Form"));
            dtMode.Rows.Add("Email", Utils.GetMessage("Roster_Mode_Email"));            

            // A relation created this way also adds a unique constraint on dtMode.Mode and a
            // foreign key on dtMember.Mode. A member whose non-null Mode is neither "Form" nor
            // "Email" therefore makes this Add throw, and Load reports the error.
            if (!dsMember.Relations.Contains("Member_Mode_Link"))
            {
                dsMember.Relations.Add(
                    "Member_Mode_Link",
                    dtMode.Columns["Mode"],
                    dtMember.Columns["Mode"]);
            }

            // Computed column; e.g. a member with Mode "Email" shows the Roster_Mode_Email
            // message. The Contains checks keep repeated calls from adding the column or the
            // relation twice.
            if (!dtMember.Columns.Contains("ModeText"))
            {
                dtMember.Columns.Add(
                    "ModeText",
                    typeof(string),
                    "Parent(Member_Mode_Link).ModeText");
            }

            // Rebinds the grid column from the raw Mode value to the computed display text.
            ColumnMemberMode.DataPropertyName = "ModeText";
        }

        /// <summary>
        /// Same load-and-merge pattern as ListMember. dtUserGroup computes Type as 1, against 0 for
        /// members.
        /// </summary>
        private void ListDistribution()
        {
            dtUserGroup.Clear();
            string strFilePath = RosterSystem.GetDistributionXMLFilePath();
            if (File.Exists(strFilePath))
            {
                dtUserGroup.ReadXml(strFilePath);
                dtDistribution.Merge(dtUserGroup);
            }
        }

        /// <summary>
        /// 获取已选中通讯录成员
        /// </summary>
        /// <returns></returns>
        private DataRow[] GetSelectedGroupMember()
        {
            // Stays empty when no group is ticked or the link file does not exist.
            DataRow[] aryGroupMember = new DataRow[0];
            DataRow[] aryCheckedDistribution = dtDistribution.Select("IsChecked=1");
            if (aryCheckedDistribution.Length == 0)
            {
                return aryGroupMember;
            }

            List<string> list = new List<string>();
            foreach (DataRow dr in aryCheckedDistribution)
            {
                // Quotes are doubled for the filter literal; e.g. IDs 3 and O'x join to 3','O''x
                // and become ParentID IN ('3','O''x').
                list.Add(dr["ID"].ToString().Replace("'", "''"));
            }

            string strIDs = string.Join("','", list.ToArray());

            #region 用户数据成员数据
            string strFilePath = RosterSystem.GetDistributionLinkXMLFilePath();
            if (File.Exists(strFilePath))
            {
                // The link file is read only on the first call; later OK attempts reuse the loaded
                // rows.
                if (dtUserGroupUserLink.Rows.Count == 0)
                {
                    dtUserGroupUserLink.ReadXml(strFilePath);
                }

                // Links DistributionLink.ChildID to Member.ID in dsUser, so the parent rows are
                // the members ListMember read into dtUser.
                if (!dsUser.Relations.Contains("Member_Distribution_Link"))
                {
                    dsUser.Relations.Add("Member_Distribution_Link",
                       dsUser.Tables["Member"].Columns["ID"],
                       dsUser.Tables["DistributionLink"].Columns["ChildID"]);
                }

                if (!dtUserGroupUserLink.Columns.Contains("Name"))
                {
                    dtUserGroupUserLink.Columns.Add(
                        "Name",
                        typeof(string),
                        "Parent(Member_Distribution_Link).Name");
                }

                if (!dtUserGroupUserLink.Columns.Contains("Email"))
                {
                    dtUserGroupUserLink.Columns.Add(
                        "Email",
                        typeof(string),
                        "Parent(Member_Distribution_Link).Email");
                }

                if (!dtUserGroupUserLink.Columns.Contains("Mode"))
                {
                    dtUserGroupUserLink.Columns.Add(
                        "Mode",
                        typeof(string),
                        "Parent(Member_Distribution_Link).Mode");
                }

                // Only link rows whose ParentID is one of the checked groups are returned. Each
                // carries the Name, Email and Mode of its user through the relation above.
                aryGroupMember = dtUserGroupUserLink.Select("ParentID IN ('" + strIDs + "')");
            }
            #endregion

            return aryGroupMember;
        }

        #endregion

        /// <summary>
        /// Clicking any cell except the check box column toggles the row's flag; column 0 toggles
        /// itself. A negative RowIndex is the header row.
        /// </summary>
        private void dataGridViewXMember_CellClick(object sender, DataGridViewCellEventArgs e)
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

                DataGridViewRow dr = dataGridViewXMember.Rows[e.RowIndex];
                DataRowView drv = (DataRowView)dr.DataBoundItem;
                // Writes through the bound DataRow so that btnOK_Click's Select sees the change.
                drv.Row["IsChecked"] = !(bool)drv.Row["IsChecked"];                
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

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

                DataGridViewRow dr = dataGridViewXDistribution.Rows[e.RowIndex];
                DataRowView drv = (DataRowView)dr.DataBoundItem;
                drv.Row["IsChecked"] = !(bool)drv.Row["IsChecked"];                
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Sets every group row to the box's state; BeginLoadData and EndLoadData bracket the bulk
        /// update. Focus then moves back to the grid.
        /// </summary>
        private void checkBoxSelectDistribution_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                bool blnChecked = checkBoxSelectDistribution.Checked;
                dtDistribution.BeginLoadData();
                foreach (DataRow dr in dtDistribution.Rows)
                {
                    dr["IsChecked"] = blnChecked;
                }
                dtDistribution.EndLoadData();
                dataGridViewXDistribution.Focus();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Same bulk pattern as the distribution box, applied to every member row.
        /// </summary>
        private void checkBoxSelectRoster_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                bool blnChecked =checkBoxSelectRoster.Checked;
                dtMember.BeginLoadData();
                foreach (DataRow dr in dtMember.Rows)
                {
                    dr["IsChecked"] = blnChecked;
                }
                dtMember.EndLoadData();
                dataGridViewXMember.Focus();
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
    }
}
