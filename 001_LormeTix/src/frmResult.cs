/*
 * Shows, as a modal dialog, one row per recipient from a success dictionary and a failure
 * dictionary, with a count label and a log checkbox. Display stores both dictionaries and calls
 * ShowDialog; the Load handler then sets the column titles, fills the rows and writes the counts.
 * Closing writes the checkbox state to the config only if the box was toggled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.AdvTree;

namespace LormeTix
{
    public partial class frmResult : Office2007Form
    {
        private Dictionary<int, string> dicSuccess = new Dictionary<int, string>();
        private Dictionary<int, string> dicFail = new Dictionary<int, string>();

        public frmResult()
        {
            InitializeComponent();
        }

        public void Display(Dictionary<int, string> adicSuccess, Dictionary<int, string> adicFail)
        {
            // Both dictionaries must be set before ShowDialog, because the Load handler enumerates
            // and counts them, so they must not be null.
            this.dicSuccess = adicSuccess;
            this.dicFail = adicFail;
            Utils.SetCurrnetThreadCulture();
            this.ShowDialog();
        }

        private void FillResult()
        {
            string success = Utils.GetMessage("MT_0046");
            string fail = Utils.GetMessage("MT_0047");
            foreach (KeyValuePair<int, string> kv in dicSuccess)
            {
                // The split is on the two-character text backslash-zero. For example, "1\0a@b\0X"
                // gives "1", "a@b" and "X". A value with fewer than three parts throws here, and
                // frmResult_Load catches it and shows the error.
                string[] aryParts = kv.Value.Split(new string[] { "\\0" }, StringSplitOptions.None);
                string count = aryParts[0];
                string email = aryParts[1];
                string partencyname = aryParts[2];

                Node node = new Node();
                // The node text goes in the first column, cell1 in the second and cell2 in the
                // third.
                node.Text = email;
                Cell cell1 = new Cell();
                cell1.Text = partencyname;
                node.Cells.Add(cell1);
                Cell cell2 = new Cell();
                cell2.Text = success;
                node.Cells.Add(cell2);
                advTree1.Nodes.Add(node);
            }
            foreach (KeyValuePair<int, string> kv in dicFail)
            {
                string[] aryParts = kv.Value.Split(new string[] { "\\0" }, StringSplitOptions.None);
                string count = aryParts[0];
                string email = aryParts[1];
                string reason = aryParts[2];

                Node node = new Node();
                node.Text = email;
                Cell cell1 = new Cell();
                cell1.Text = "";
                node.Cells.Add(cell1);
                Cell cell2 = new Cell();
                // The reason is appended directly to the failure text, with no separator added.
                cell2.Text = fail + reason;
                node.Cells.Add(cell2);
                advTree1.Nodes.Add(node);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (blnLogChanged)
                {
                    // If saving throws, Close is skipped, so the error is shown and the form stays
                    // open.
                    SaveLog();
                }
                
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void SaveLog()
        {
            EasyRosterLinkConfig config = new EasyRosterLinkConfig();
            // The value is inverted: checked writes "0" and unchecked writes "1".
            config.SetConfigValue(EasyRosterLinkConfig.ConfigItem.SendLog,
                chkLog.Checked ? "0" : "1");
            config.Save();
        }

        private void InitResultColumn()
        {
            // Indexes 0 to 2 rely on the three columns added in InitializeComponent.
            this.advTree1.Columns[0].Text = Utils.GetMessage("MT_0043");
            this.advTree1.Columns[1].Text = Utils.GetMessage("MT_0044");
            this.advTree1.Columns[2].Text = Utils.GetMessage("MT_0045");
        }

        private void frmResult_Load(object sender, EventArgs e)
        {
            try
            {
                InitResultColumn();
                FillResult();
                
                // The two format arguments are the entry counts of the success and failure
                // dictionaries, in that order.
                this.labelCount.Text = Utils.GetMessageFomatted("frmResult_labelCount",
                    dicSuccess.Count.ToString(),
                    dicFail.Count.ToString());
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Nothing resets this flag, so toggling the box on and back off still causes a save.
        /// </summary>
        private bool blnLogChanged = false;
        private void chkLog_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                blnLogChanged = true;
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
    }
}
