/*
 * Modal Yes/No prompt: the Configure button records Yes, Continue records No, and
 * ShowQuestionConfigSMTP shows the form and returns that recorded result once it closes.
 */
using System;
using System.Windows.Forms;

namespace LormeTix
{
    public partial class frmDialogBox : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Stays Cancel when the window is closed without either button.
        /// </summary>
        DialogResult mResult = DialogResult.Cancel;

        #region EVENT

        public frmDialogBox()
        {
            InitializeComponent();
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            mResult = DialogResult.Yes;
            this.Close();
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            mResult = DialogResult.No;
            this.Close();
        }
        #endregion

        #region Methods

        public DialogResult ShowQuestionConfigSMTP()
        {
            this.ShowDialog();
            return mResult;
        }
        #endregion
    }
}
