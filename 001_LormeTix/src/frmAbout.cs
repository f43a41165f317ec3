/*
 * About dialog. Show stores the version text and opens the form modally, and the Load handler then
 * fills the version message and the user and company line, so mVersion must be set before
 * ShowDialog. The license link opens a license dialog modally, and errors in either handler go to
 * Utils.ShowError instead of propagating.
 */
using System;
using System.Windows.Forms;

namespace LormeTix
{
    partial class frmAbout : DevComponents.DotNetBar.Office2007Form
    {
        private string mVersion;

        public frmAbout()
        {
            InitializeComponent();
        }

        public void Show(bool IsOutlook, string version)
        {
            mVersion = version;

            this.ShowDialog();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            try
            {
                InfomationLabel.Text = Utils.GetMessageFomatted("Message_00001", new string[] { mVersion });
                BelongToTextBox.Text = Utils.GetUserNameAndCompany();
                OKButton.Select();            
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void LicenseLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                frmLicense frm = new frmLicense();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
    }
}
