/*
 * Lets the user pick the Outlook account that sends mail and saves that choice. The Load handler
 * opens a Redemption session, fills the combo box with the profile's accounts and preselects one.
 * The OK handler writes the selection and the checkbox state to the settings, saves them and
 * closes with DialogResult.OK. The session is opened in Load and logged off in FormClosed.
 * mDefaultAccount is set during Load and compared in the OK handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using Redemption;

namespace LormeTix
{
    /// <summary>
    /// Asked before mail goes out through Outlook: which Outlook account sends it. OK stores the
    /// account in the settings (OutlookOutgoingAccount, OutgoingAccountIsDefault) the way the
    /// Options dialog does, and "do not show this again" turns the question off
    /// (DoNotShowThisAgain). Cancel stops the send and changes nothing.
    /// </summary>
    public class frmOutlookAccounts : Office2007Form
    {
        /// <summary>
        /// The same settings object is read in Load (current account, DoNotShowThisAgain) and
        /// written in the OK handler, so one Save writes all three values together.
        /// </summary>
        private EasyRosterLinkConfig mobjConfig = new EasyRosterLinkConfig();
        /// <summary>
        /// Opened in Load and logged off, then cleared, in FormClosed.
        /// </summary>
        private RDOSession mSession;
        /// <summary>
        /// The combo item of the account the session reports as default. It stays null when no
        /// listed account is the default, and then OK stores OutgoingAccountIsDefault as "0".
        /// </summary>
        private ComboItem mDefaultAccount;
        private LabelX labelXAccount;
        private ComboBoxEx cboxAccounts;
        private CheckBoxX chkxDoNotShowThisAgain;
        private ButtonX buttonXOK;
        private ButtonX buttonXCancel;

        public frmOutlookAccounts()
        {
            this.labelXAccount = new LabelX();
            this.cboxAccounts = new ComboBoxEx();
            this.chkxDoNotShowThisAgain = new CheckBoxX();
            this.buttonXOK = new ButtonX();
            this.buttonXCancel = new ButtonX();
            this.SuspendLayout();

            this.labelXAccount.Location = new Point(12, 12);
            this.labelXAccount.Size = new Size(336, 20);
            this.labelXAccount.Text = "Send the messages from this Outlook account:";
            this.labelXAccount.Name = "labelXAccount";

            // DropDownList allows only listed accounts to be chosen, so the saved name always
            // matches an account shown here.
            this.cboxAccounts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxAccounts.DrawMode = DrawMode.OwnerDrawFixed;
            this.cboxAccounts.ItemHeight = 18;
            this.cboxAccounts.Location = new Point(12, 36);
            this.cboxAccounts.Size = new Size(336, 24);
            this.cboxAccounts.Name = "cboxAccounts";

            this.chkxDoNotShowThisAgain.Location = new Point(12, 68);
            this.chkxDoNotShowThisAgain.Size = new Size(336, 20);
            this.chkxDoNotShowThisAgain.Text = "Do not show this again";
            this.chkxDoNotShowThisAgain.Name = "chkxDoNotShowThisAgain";

            this.buttonXOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.buttonXOK.Location = new Point(192, 98);
            this.buttonXOK.Size = new Size(75, 23);
            this.buttonXOK.Text = "OK";
            this.buttonXOK.Name = "buttonXOK";
            this.buttonXOK.Click += new EventHandler(this.buttonXOK_Click);

            this.buttonXCancel.ColorTable = eButtonColor.OrangeWithBackground;
            // Cancel closes the dialog through its DialogResult without a handler, so nothing is
            // written. OK has no DialogResult and sets one only after saving, so a failed save
            // leaves the dialog open.
            this.buttonXCancel.DialogResult = DialogResult.Cancel;
            this.buttonXCancel.Location = new Point(273, 98);
            this.buttonXCancel.Size = new Size(75, 23);
            this.buttonXCancel.Text = "Cancel";
            this.buttonXCancel.Name = "buttonXCancel";

            this.AcceptButton = this.buttonXOK;
            this.CancelButton = this.buttonXCancel;
            this.ClientSize = new Size(360, 133);
            this.Controls.Add(this.labelXAccount);
            this.Controls.Add(this.cboxAccounts);
            this.Controls.Add(this.chkxDoNotShowThisAgain);
            this.Controls.Add(this.buttonXOK);
            this.Controls.Add(this.buttonXCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Utils.GetMessage("MT_0035");
            this.Name = "frmOutlookAccounts";
            this.Load += new EventHandler(this.frmOutlookAccounts_Load);
            this.FormClosed += new FormClosedEventHandler(this.frmOutlookAccounts_FormClosed);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lists the profile's mail accounts (not LDAP or other kinds, as in Options), the default
        /// one marked, and selects the account the settings name, else the default one.
        /// </summary>
        private void frmOutlookAccounts_Load(object sender, EventArgs e)
        {
            try
            {
                mSession = new RDOSession();
                // The session must be logged on before the account and Exchange queries below run.
                mSession.Logon("", "", false, false, null, false);

                string exchangeAddress = "";
                string exchangeName = "";
                // The Exchange address found here is passed to GetAccountAddress for every
                // account, which fills the item's Tag.
                Utils.GetExchangeUserInfo(mSession, ref exchangeAddress, ref exchangeName);

                foreach (RDOAccount objAccount in Utils.GetMailAccountsInOutlook(mSession))
                {
                    if (objAccount.AccountType == rdoAccountType.atOther
                        || objAccount.AccountType == rdoAccountType.atLDAP)
                    {
                        continue;
                    }
                    ComboItem item = new ComboItem();
                    item.Text = objAccount.Name;
                    item.Tag = Utils.GetAccountAddress(objAccount, exchangeAddress);
                    // If more than one account reports as default, the last one in the loop
                    // becomes mDefaultAccount.
                    if (Utils.CurrentAccountIsDefaultAccount(mSession, objAccount.Name))
                    {
                        item.Image = LormeTix.Properties.Resources.defaultUser;
                        mDefaultAccount = item;
                    }
                    else
                    {
                        item.Image = LormeTix.Properties.Resources.user;
                    }
                    cboxAccounts.Items.Add(item);
                }

                // The stored account name is matched without regard to case, and the first
                // matching item is selected.
                string account = Utils.GetCurrentAccount(mobjConfig, mSession);
                foreach (ComboItem objItem in cboxAccounts.Items)
                {
                    if (String.Equals(account, objItem.Text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        cboxAccounts.SelectedItem = objItem;
                        break;
                    }
                }
                // When no name matches, for example when the settings name an account that is no
                // longer in the profile, the first listed item is selected.
                if (cboxAccounts.SelectedItem == null && cboxAccounts.Items.Count > 0)
                {
                    cboxAccounts.SelectedItem = cboxAccounts.Items[0];
                }
                // With no accounts the box is disabled and SelectedItem stays null, so OK saves
                // only the checkbox.
                cboxAccounts.Enabled = cboxAccounts.Items.Count > 0;
                // Any stored value other than "0" checks the box.
                chkxDoNotShowThisAgain.Checked = mobjConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.DoNotShowThisAgain) != "0";
            }
            catch (Exception ex)
            {
                // An exception partway through leaves the accounts added so far in the list, and
                // the dialog still shows.
                Utils.ShowError(ex);
            }
        }

        private void buttonXOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Null when the list is empty. The account settings then keep their earlier
                // values.
                ComboItem item = cboxAccounts.SelectedItem as ComboItem;
                if (item != null)
                {
                    mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.OutlookOutgoingAccount, item.Text);
                    // This is a reference comparison against the item kept in Load, so only that
                    // exact item counts as the default.
                    mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.OutgoingAccountIsDefault,
                        item == mDefaultAccount ? "1" : "0");
                }
                mobjConfig.SetConfigValue(EasyRosterLinkConfig.ConfigItem.DoNotShowThisAgain,
                    chkxDoNotShowThisAgain.Checked ? "1" : "0");
                // If Save throws, the error is shown, DialogResult is not set and the form stays
                // open.
                mobjConfig.Save();

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void frmOutlookAccounts_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosed runs on every way of closing (OK, Cancel, Esc or the window's close box),
            // so the session is always released here.
            Utils.LogoffSession(mSession);
            mSession = null;
        }
    }
}
