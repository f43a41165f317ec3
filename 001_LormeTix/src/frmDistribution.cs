/*
 * Modal dialog that asks for a distribution name and returns the accepted name, starting either
 * blank for a new entry or prefilled for an edit. ShowNewDistribution or ShowEditDistribution sets
 * _Name before ShowDialog, and the Load handler copies it into the text box. OK replaces _Name
 * with the trimmed text only after CheckFieldValid passes. On cancel _Name keeps its starting
 * value, so the caller gets back an empty string or the unchanged name.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace LormeTix
{
    public partial class frmDistribution : Office2007Form
    {
        string _Name = "";
        
        public frmDistribution()
        {
            InitializeComponent();
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!(CheckFieldValid()))
                {
                    return;
                }
                _Name = textBoxName.Text.Trim();                
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception Err)
            {
                Utils.ShowError(Err);
            }

        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception Err)
            {
                Utils.ShowError(Err);
            }            
        }
        private void frmDistribution_Load(object sender, EventArgs e)
        {
            try
            {
                this.textBoxName.Text = _Name;
            }
            catch (Exception Err)
            {
                Utils.ShowError(Err);
            }
        }

        public string ShowNewDistribution()
        {
            _Name = "";
            this.ShowDialog();
            return _Name;
        }
        public string ShowEditDistribution(string astrName)
        {
            _Name = astrName;
            this.ShowDialog();
            return _Name;
        }
        private bool CheckFieldValid()
        {
            string lstrName = this.textBoxName.Text.Trim();
            if (lstrName.Length == 0)
            {
                Utils.ShowMessageInformation(Utils.GetMessage("frmDistribution_Name_Empty"));
                textBoxName.Focus();
                return false;
            }
            // CheckDistributionName takes the name by ref, so the value compared and looked up
            // afterwards is whatever it leaves in lstrName.
            if (!RosterSystem.CheckDistributionName(ref lstrName))
            {
                Utils.ShowMessageWarning(Utils.GetMessage("MT_Distribution_Name_Invalid"));
                textBoxName.Focus();
                return false;
            }
            // The duplicate check is skipped when the name differs from the starting one only in
            // case, so an edit that keeps its own name is not flagged; editing "North" and
            // entering "north" passes.
            if (!String.Equals(_Name, lstrName, StringComparison.CurrentCultureIgnoreCase))
            {
                if (CheckDistributionNameExist(lstrName))
                {
                    Utils.ShowMessageInformation(Utils.GetMessageFomatted("frmDistribution_Name_Exist", new string[] { lstrName }));
                    textBoxName.Focus();
                    return false;
                }
            }
            return true;
        }
        private bool CheckDistributionNameExist(string astrName)
        {
            // The table is filled from the distribution XML file only while empty, so later checks
            // reuse the rows loaded on the first call; with no file it stays empty and no name
            // counts as existing.
            if (dtUserGroup.Rows.Count == 0)
            {
                string filePath = RosterSystem.GetDistributionXMLFilePath();
                if (System.IO.File.Exists(filePath))
                {
                    dtUserGroup.ReadXml(filePath);
                }
            }
            // Single quotes are doubled so a name such as A'B stays a valid filter literal.
            DataRow[] lRow = dtUserGroup.Select("Name='" + astrName.Replace("'", "''") + "'");
            if (lRow.Length > 0)
            {
                return true;
            }
            return false;
        }


    }
}
