using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

namespace LormeTix
{
    /// <summary>
    /// Adds recipients to the master roster: every one becomes a participant (Member.xml, one per
    /// e-mail address; one already there keeps its ID and takes the new name and reply mode), and
    /// when a distribution list is chosen they are also linked to it (DistributionLink.xml). The
    /// list is picked from Distribution.xml, or a new name is typed, which creates the list.
    /// "Master List" adds to the roster only. DialogResult is OK once the files are written.
    /// </summary>
    public class frmSelectDistribution : Office2007Form
    {
        private ArrayList maryRoster = new ArrayList();
        private LabelX labelXDistribution;
        private ComboBoxEx comboBoxDistribution;
        private ButtonX buttonXOK;
        private ButtonX buttonXCancel;

        public frmSelectDistribution()
        {
            this.labelXDistribution = new LabelX();
            this.comboBoxDistribution = new ComboBoxEx();
            this.buttonXOK = new ButtonX();
            this.buttonXCancel = new ButtonX();
            this.SuspendLayout();

            this.labelXDistribution.Location = new Point(12, 12);
            this.labelXDistribution.Size = new Size(336, 20);
            this.labelXDistribution.Text = Utils.GetMessage("MT_0175") + ":";
            this.labelXDistribution.Name = "labelXDistribution";

            this.comboBoxDistribution.DropDownStyle = ComboBoxStyle.DropDown;
            this.comboBoxDistribution.Location = new Point(12, 36);
            this.comboBoxDistribution.Size = new Size(336, 21);
            this.comboBoxDistribution.WatermarkText = Utils.GetMessage("MT_0171");
            this.comboBoxDistribution.Name = "comboBoxDistribution";

            this.buttonXOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.buttonXOK.Location = new Point(192, 70);
            this.buttonXOK.Size = new Size(75, 23);
            this.buttonXOK.Text = "OK";
            this.buttonXOK.Name = "buttonXOK";
            this.buttonXOK.Click += new EventHandler(this.buttonXOK_Click);

            this.buttonXCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.buttonXCancel.DialogResult = DialogResult.Cancel;
            this.buttonXCancel.Location = new Point(273, 70);
            this.buttonXCancel.Size = new Size(75, 23);
            this.buttonXCancel.Text = "Cancel";
            this.buttonXCancel.Name = "buttonXCancel";

            this.AcceptButton = this.buttonXOK;
            this.CancelButton = this.buttonXCancel;
            this.ClientSize = new Size(360, 105);
            this.Controls.Add(this.labelXDistribution);
            this.Controls.Add(this.comboBoxDistribution);
            this.Controls.Add(this.buttonXOK);
            this.Controls.Add(this.buttonXCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Utils.GetMessage("MT_0015");
            this.Name = "frmSelectDistribution";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// aryRoster holds Roster objects (Email, Name, real Mode). Shows the dialog; the caller
        /// reads DialogResult.
        /// </summary>
        public void ShowAddToMasterRoster(ArrayList aryRoster)
        {
            maryRoster = aryRoster ?? new ArrayList();
            InitDistributionList();
            this.ShowDialog();
        }

        /// <summary>The master list first (ID ""), then the lists of Distribution.xml in file order.</summary>
        private void InitDistributionList()
        {
            comboBoxDistribution.Items.Clear();
            ComboItem item = new ComboItem();
            item.Text = Utils.GetMessage("MT_Master_List");
            item.Tag = "";
            comboBoxDistribution.Items.Add(item);

            DataTable dtDistribution = LoadTable(RosterSystem.GetDistributionXMLFilePath(), "Distribution", "ID", "Name");
            foreach (DataRow row in dtDistribution.Rows)
            {
                item = new ComboItem();
                item.Text = row["Name"].ToString();
                item.Tag = row["ID"].ToString();
                comboBoxDistribution.Items.Add(item);
            }
            comboBoxDistribution.SelectedIndex = 0;
        }

        private void buttonXOK_Click(object sender, EventArgs e)
        {
            try
            {
                string distributionName = comboBoxDistribution.Text.Trim();
                if (distributionName.Length == 0)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("frmDistribution_Name_Empty"));
                    comboBoxDistribution.Focus();
                    return;
                }

                DataTable dtDistribution = LoadTable(RosterSystem.GetDistributionXMLFilePath(), "Distribution", "ID", "Name");
                string distributionId = FindDistributionId(distributionName, dtDistribution);
                bool isNewDistribution = (distributionId == null);
                if (isNewDistribution)
                {
                    // A typed name that is no list yet makes a new one, checked as the
                    // distribution list dialog checks it.
                    string checkedName = distributionName;
                    if (!RosterSystem.CheckDistributionName(ref checkedName))
                    {
                        Utils.ShowMessageWarning(Utils.GetMessage("MT_Distribution_Name_Invalid"));
                        comboBoxDistribution.Focus();
                        return;
                    }
                    distributionId = Guid.NewGuid().ToString();
                    DataRow newRow = dtDistribution.NewRow();
                    newRow["ID"] = distributionId;
                    newRow["Name"] = distributionName;
                    dtDistribution.Rows.Add(newRow);
                }

                ArrayList rosterIds = AddToMasterRoster();

                if (distributionId.Length > 0)
                {
                    if (isNewDistribution)
                    {
                        dtDistribution.AcceptChanges();
                        dtDistribution.WriteXml(RosterSystem.GetDistributionXMLFilePath());
                    }
                    AddToDistribution(distributionId, rosterIds);
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// The ID of the list of that name, ignoring case; "" for the master list; null when no
        /// list has the name.
        /// </summary>
        private string FindDistributionId(string name, DataTable dtDistribution)
        {
            ComboItem selected = comboBoxDistribution.SelectedItem as ComboItem;
            if (selected != null && String.Equals(selected.Text, name, StringComparison.CurrentCultureIgnoreCase))
            {
                return selected.Tag.ToString();
            }
            if (String.Equals(Utils.GetMessage("MT_Master_List"), name, StringComparison.CurrentCultureIgnoreCase))
            {
                return "";
            }
            foreach (DataRow row in dtDistribution.Rows)
            {
                if (String.Equals(row["Name"].ToString(), name, StringComparison.CurrentCultureIgnoreCase))
                {
                    return row["ID"].ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the recipients into Member.xml and returns their participant IDs. Participants
        /// without an ID get one, as the roster dialogs do.
        /// </summary>
        private ArrayList AddToMasterRoster()
        {
            string path = RosterSystem.GetMemberXMLFilePath();
            DataTable dtMember = LoadTable(path, "Member", "Email", "Name", "Mode", "ID");
            foreach (DataRow row in dtMember.Select("ID is null or ID=''"))
            {
                row["ID"] = Guid.NewGuid().ToString();
            }

            ArrayList ids = new ArrayList();
            foreach (Roster roster in maryRoster)
            {
                string email = (roster.Email ?? "").Trim();
                if (email.Length == 0)
                {
                    continue;
                }
                DataRow[] rows = dtMember.Select("Email='" + email.Replace("'", "''") + "'");
                DataRow row;
                if (rows.Length == 0)
                {
                    row = dtMember.NewRow();
                    row["ID"] = Guid.NewGuid().ToString();
                    row["Email"] = email;
                    row["Name"] = roster.Name ?? "";
                    row["Mode"] = roster.Mode ?? "";
                    dtMember.Rows.Add(row);
                }
                else
                {
                    row = rows[0];
                    if (!String.IsNullOrEmpty(roster.Name))
                    {
                        row["Name"] = roster.Name;
                    }
                    if (!String.IsNullOrEmpty(roster.Mode))
                    {
                        row["Mode"] = roster.Mode;
                    }
                }
                string id = row["ID"].ToString();
                if (!ids.Contains(id))
                {
                    ids.Add(id);
                }
            }
            dtMember.AcceptChanges();
            if (dtMember.Rows.Count > 0)
            {
                dtMember.WriteXml(path);
            }
            return ids;
        }

        /// <summary>Links the participants to the list in DistributionLink.xml, each pair once.</summary>
        private void AddToDistribution(string distributionId, ArrayList rosterIds)
        {
            string path = RosterSystem.GetDistributionLinkXMLFilePath();
            DataTable dtLink = LoadTable(path, "DistributionLink", "ParentID", "ChildID");
            foreach (string rosterId in rosterIds)
            {
                DataRow[] rows = dtLink.Select("ParentID='" + distributionId.Replace("'", "''") + "' and ChildID='" + rosterId.Replace("'", "''") + "'");
                if (rows.Length == 0)
                {
                    dtLink.Rows.Add(new object[] { distributionId, rosterId });
                }
            }
            dtLink.AcceptChanges();
            if (dtLink.Rows.Count > 0)
            {
                dtLink.WriteXml(path);
            }
        }

        /// <summary>
        /// A table with the given columns, filled from the rows of tableName in the file when
        /// there is one. The file is read as the roster dialogs write it (data, with or without
        /// its schema); columns the file lacks stay empty.
        /// </summary>
        private static DataTable LoadTable(string path, string tableName, params string[] columns)
        {
            DataTable table = new DataTable(tableName);
            foreach (string column in columns)
            {
                table.Columns.Add(column);
            }
            if (File.Exists(path))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path);
                DataTable source = ds.Tables.Contains(tableName) ? ds.Tables[tableName] : null;
                if (source != null)
                {
                    foreach (DataRow sourceRow in source.Rows)
                    {
                        DataRow row = table.NewRow();
                        foreach (string column in columns)
                        {
                            if (source.Columns.Contains(column) && sourceRow[column] != DBNull.Value)
                            {
                                row[column] = sourceRow[column].ToString();
                            }
                        }
                        table.Rows.Add(row);
                    }
                }
            }
            return table;
        }
    }
}
