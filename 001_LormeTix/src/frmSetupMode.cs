/*
 * Lets the user pick a roster reply mode from a list and returns it as a stored value instead of
 * its displayed text. ShowSetupMode puts the current stored value in mstrMode and shows the form.
 * On Load, the combo box is filled from a ';'-separated localized list and shows the display text
 * for mstrMode, or for the default mode if mstrMode is empty. OK converts the chosen text back to
 * a stored value in mstrMode. Cancel leaves mstrMode as it was, so the caller gets its original
 * value back.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace LormeTix
{
    public partial class frmSetupMode : Office2007Form
    {
        /// <summary>
        /// Holds the stored, not the displayed, form of the mode, both as input from ShowSetupMode
        /// and as the result.
        /// </summary>
        private string mstrMode = "";

        public frmSetupMode()
        {
            InitializeComponent();
        }

        #region Control Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                //Display to Real
                mstrMode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(cmbRosterMode.Text);
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        #endregion

        private void frmSetupMode_Load(object sender, EventArgs e)
        {
            try
            {
                InitModeList();
                Hashtable ht = RosterSystem.InitailReplyModeHashTable();
                // An empty mode means none has been chosen yet, so the default mode is shown
                // instead.
                if (mstrMode.Length == 0)
                {
                    cmbRosterMode.Text = RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(RosterSystem.GetDefaultModeText(),ht);
                }
                else
                {
                    cmbRosterMode.Text = RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(mstrMode,ht);
                }
		    }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
        #region Private
        private void InitModeList()
        {
            string strModeList = Utils.GetMessage("MT_0115");

            // The string "A;B;C" gives three items. An empty message gives a single empty item,
            // not an empty list.
            string[] aryList = strModeList .Split(';');

            this.cmbRosterMode.Items.Clear();

            for (int i = 0; i < aryList.Length;i++ )
            {
                this.cmbRosterMode.Items.Add(aryList[i]);
            }
        }
        #endregion

        /// <summary>
        /// Returns the value passed in when the dialog is cancelled, and the converted selection
        /// after OK.
        /// </summary>
        public string ShowSetupMode(string astrMode)
        {
            mstrMode = astrMode;
            this.ShowDialog();
            return mstrMode;
        }

        private void lblMode_Click(object sender, EventArgs e)
        {

        }
    }
}
