/*
 * A modal dialog that collects a roster member's name, email and reply mode, checks them, and
 * saves the member to the member XML file and to the link XML file for each checked distribution
 * list. A caller sets the mode through ShowNewRoster or ShowEditRoster, which then block on
 * ShowDialog. Load fills the mode list and a grid of distribution lists, with a master-list row on
 * top. OK validates the inputs, copies them into the shared roster object, and then runs
 * AddToDistribution, which calls AddToMasterRoster. The IsChecked column of the grid's table
 * decides what gets written.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace LormeTix
{
    public partial class frmNewRoster : Office2007Form
    {
        /// <summary>
        /// Both Show methods return this same object whether the dialog ended with OK or Cancel, so
        /// only DialogResult tells whether it was filled.
        /// </summary>
        private Roster mobjRoster = new Roster();
        /// <summary>
        /// Must be set before ShowDialog, because Load reads it through InitDistributionList.
        /// </summary>
        private OperateType mOperateType;
        private enum OperateType { New, Edit };

        public frmNewRoster()
        {
            InitializeComponent();
        }

        public Roster ShowNewRoster()
        {
            mOperateType = OperateType.New;
            this.ShowDialog();
            return mobjRoster;
        }

        /// <summary>
        /// mobjRoster now points at the caller's object, so OK changes that object in place.
        /// </summary>
        public Roster ShowEditRoster(Roster aobjRoster)
        {
            mobjRoster = aobjRoster;
            mOperateType = OperateType.Edit;

            this.ShowDialog();
            return mobjRoster;
        }

        /// <summary>
        /// Each failed check shows a message, focuses its field and returns, so the dialog stays
        /// open. Both values are trimmed first, so a name of "  Ann " is stored as "Ann".
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                String strRosterName;
                String strRosterEmail;

                //Name
                strRosterName = txtName.Text.Trim();
                if (strRosterName.Length == 0)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0086"));
                    txtName.Focus();
                    return;
                }
                else if (strRosterName.Contains("<") || strRosterName.Contains(">"))
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_frmNewRoster_Name_Invalid"));
                    txtName.Focus();
                    return;
                }

                //Email
                strRosterEmail = txtEmail.Text.Trim();
                if (strRosterEmail.Length > 0)
                {
                    if (Utils.IsValidEmail(strRosterEmail) == false)
                    {
                        Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0001", strRosterEmail));
                        txtEmail.Focus();
                        return;
                    }
                }
                else
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0002"));
                    txtEmail.Focus(); return;
                }

                mobjRoster.Name = strRosterName;
                mobjRoster.Email = strRosterEmail;
                // The combo shows display text, which is converted back to the stored mode value
                // here.
                mobjRoster.Mode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(cmbRosterMode.Text);

                // Must run after the three assignments above, because AddToMasterRoster writes
                // Email, Name and Mode into the member table.
                AddToDistribution();

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // On an exception the dialog stays open.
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

        #region private method

        private void frmNewRoster_Load(object sender, EventArgs e)
        {
            try
            {
                // Replaces the designer's combo items with the message-based list, so it must run
                // before SelectedItem is set below.
                InitModeList();

                txtName.Text = mobjRoster.Name;
                txtEmail.Text = mobjRoster.Email;

                System.Collections.Hashtable objHashtable = RosterSystem.InitailReplyModeHashTable();
                cmbRosterMode.SelectedItem = RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(mobjRoster.ModeText, objHashtable);

                InitDistributionList();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void InitModeList()
        {
            // The message is a semicolon-separated list, so "A;B;C" becomes three items.
            string strMode = Utils.GetMessage("MT_0115");
            string[] strModes;
            strModes = strMode.Split(';');

            cmbRosterMode.Items.Clear();
            for (int i = 0; i < strModes.Length; i++)
            {
                cmbRosterMode.Items.Add(strModes[i]);
            }
        }

        private void InitDistributionList()
        {
            // The master-list row has an empty ID, which AddToDistribution uses to exclude it from
            // the links. In Edit mode IsChecked keeps its column default of false.
            System.Data.DataRow drNew = dtUserGroup.NewRow();
            drNew["ID"] = "";
            drNew["Name"] = Utils.GetMessage("MT_Master_List");
            if (mOperateType == OperateType.New)
            {
                drNew["IsChecked"] = true;
            }
            dtUserGroup.Rows.Add(drNew);

            String strPath;
            strPath = RosterSystem.GetDistributionXMLFilePath();
            if (File.Exists(strPath))
                dtDistribution.ReadXml(strPath);
            // dtUserGroup has no primary key, so merged rows are appended after the master row.
            // The source table has no IsChecked column, so those rows get the default false.
            dtUserGroup.Merge(dtDistribution, true, MissingSchemaAction.Ignore);

        }

        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter is turned into a simulated Tab, which moves focus to the next control.
            if (e.KeyChar == '\r')
            {
                System.Windows.Forms.SendKeys.Send("\t");
            }
        }

        private void dataGridViewXDistribution_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A row index of -1 means the header row, so the click is ignored.
                if (e.RowIndex < 0)
                    return;

                // The grid toggles the checkbox column itself. Clicks on any other cell toggle
                // IsChecked here, through the bound row.
                if (e.ColumnIndex == 0)
                {
                    return;
                }

                DataGridViewRow objRow = this.dataGridViewXDistribution.Rows[e.RowIndex];
                DataRowView rowView = (DataRowView)objRow.DataBoundItem;
                rowView.Row["IsChecked"] = !(bool)rowView.Row["IsChecked"];
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void btnNewDistribution_Click(object sender, EventArgs e)
        {
            try
            {
                frmDistribution objfrmDistribution = new frmDistribution();
                string strNewDistributionName = objfrmDistribution.ShowNewDistribution();
                // The child form's DialogResult, not the returned name, tells whether the user
                // confirmed.
                if (objfrmDistribution.DialogResult == DialogResult.OK)
                {
                    DataRow dr = dtDistribution.NewRow();
                    // One GUID ties the saved distribution to its grid row, which starts checked
                    // so the new list is linked on OK.
                    string strId = Guid.NewGuid().ToString();
                    dr["ID"] = strId;
                    dr["Name"] = strNewDistributionName;
                    dtDistribution.Rows.Add(dr);
                    dtDistribution.AcceptChanges();
                    // Rewrites the whole file, including every row that was loaded at startup.
                    dtDistribution.WriteXml(RosterSystem.GetDistributionXMLFilePath());

                    DataRow drDis = dtUserGroup.NewRow();
                    drDis["ID"] = strId;
                    drDis["Name"] = strNewDistributionName;
                    drDis["IsChecked"] = true;
                    dtUserGroup.Rows.Add(drDis);
                    dtUserGroup.AcceptChanges();
                }
                objfrmDistribution.Dispose();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        // ---- Use for insert new obj

        private void AddToMasterRoster()
        {
            // Set by any change, so the member file is rewritten only when needed.
            bool bolNewItem = false;
            String strPath = RosterSystem.GetMemberXMLFilePath();
            if (File.Exists(strPath))
                dtMember.ReadXml(strPath);

            // Rows read from the file without an ID get a GUID, and the file is then rewritten
            // with it.
            foreach (DataRow dr in dtMember.Select("ID is null or ID=''"))
            {
                dr["ID"] = Guid.NewGuid().ToString();
                bolNewItem = true;
            }

            // Single quotes are doubled for the Select literal, so o'neil@x becomes 'o''neil@x'.
            DataRow[] objDRs = dtMember.Select("Email='" + (mobjRoster.Email ?? "").Replace("'", "''") + "'");
            DataRow row;
            if (objDRs.Length == 0)
            {
                mobjRoster.ID = Guid.NewGuid().ToString();
                row = dtMember.NewRow();
                row["ID"] = mobjRoster.ID;
                row["Name"] = mobjRoster.Name;
                row["Email"] = mobjRoster.Email;
                row["Mode"] = mobjRoster.Mode;
                dtMember.Rows.Add(row);
                dtMember.AcceptChanges();
                bolNewItem = true;
            }
            else
            {
                // An existing email keeps its stored row. Only that row's ID is copied to the
                // roster, and its stored Name and Mode are left unchanged.
                row = objDRs[0];
                mobjRoster.ID = row["ID"].ToString();
            }

            if (bolNewItem)
                dtMember.WriteXml(strPath);

        }

        private void AddToDistribution()
        {
            // With nothing checked, not even the master list, neither the member file nor the link
            // file is written.
            if ((dtUserGroup.Select("IsChecked=1")).Length == 0)
            {
                return;
            }

            AddToMasterRoster();

            // The master row is excluded by its empty ID. If it alone is checked, the member is
            // saved but no links are added.
            DataRow[] arrDistribution = dtUserGroup.Select("IsChecked=1" + " and ID <> ''");

            if (arrDistribution.Length == 0)
                return;

            String strPath;
            strPath = RosterSystem.GetDistributionLinkXMLFilePath();
            if (File.Exists(strPath))
                dtDistributionLink.ReadXml(strPath);

            string strRosterID = mobjRoster.ID;

            // The temp table holds (distribution ID, roster ID) pairs. dtDistributionLink's
            // primary key on both columns makes Merge match a pair that is already there instead
            // of adding it twice.
            dtDistributionLinkTemp.Clear();
            foreach (DataRow dr in arrDistribution)
            {
                dtDistributionLinkTemp.Rows.Add(new object[] { dr["ID"].ToString(), strRosterID });
            }

            dtDistributionLink.Merge(dtDistributionLinkTemp, true, MissingSchemaAction.Ignore);
            dtDistributionLink.WriteXml(strPath);
        }

        #endregion

        private void checkBoxSelectDistribution_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                Boolean bolIsSelect = checkBoxSelectDistribution.Checked;
                // BeginLoadData suspends notifications, index upkeep and constraint checks while
                // every row is set, including the master row.
                dtUserGroup.BeginLoadData();

                foreach (DataRow dr in dtUserGroup.Rows)
                {
                    dr["IsChecked"] = bolIsSelect;
                }

                dtUserGroup.EndLoadData();
                // Returns focus to the grid after the checkbox click.
                this.dataGridViewXDistribution.Focus();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }



    }
}
