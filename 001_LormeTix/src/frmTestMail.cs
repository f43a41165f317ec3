/*
 * Asks for one e-mail address in a small modal dialog and gives it back to the caller. Display
 * clears the stored address, fills the text box and shows the dialog. The OK handler trims and
 * checks the text, and only when it passes does it store the address and close with OK. Cancel,
 * Escape or closing the window makes Display return an empty string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace LormeTix
{
    /// <summary>
    /// Asks where the test message of the mail settings goes. Display returns the address typed,
    /// checked like every other address of the add-in, or "" when the user cancels.
    /// </summary>
    public class frmTestMail : Office2007Form
    {
        /// <summary>
        /// Written only by the OK handler once the address has passed both checks; Display reads it
        /// only after the dialog ended with OK.
        /// </summary>
        private string mAddress = "";
        private LabelX labelXEmail;
        private TextBoxX textBoxXEmail;
        private ButtonX buttonXOK;
        private ButtonX buttonXCancel;

        public frmTestMail()
        {
            this.labelXEmail = new LabelX();
            this.textBoxXEmail = new TextBoxX();
            this.buttonXOK = new ButtonX();
            this.buttonXCancel = new ButtonX();
            this.SuspendLayout();

            this.labelXEmail.Location = new Point(12, 14);
            this.labelXEmail.Size = new Size(70, 20);
            this.labelXEmail.Text = Utils.GetMessage("MT_0043");
            this.labelXEmail.Name = "labelXEmail";

            this.textBoxXEmail.Location = new Point(86, 14);
            this.textBoxXEmail.Size = new Size(262, 20);
            this.textBoxXEmail.Name = "textBoxXEmail";

            this.buttonXOK.ColorTable = eButtonColor.OrangeWithBackground;
            this.buttonXOK.Location = new Point(192, 48);
            this.buttonXOK.Size = new Size(75, 23);
            this.buttonXOK.Text = "OK";
            this.buttonXOK.Name = "buttonXOK";
            // OK has no DialogResult of its own, so a click or Enter (through AcceptButton) does
            // not close the form; the handler closes it only after validation succeeds.
            this.buttonXOK.Click += new EventHandler(this.buttonXOK_Click);

            this.buttonXCancel.ColorTable = eButtonColor.OrangeWithBackground;
            // With this DialogResult, a click on Cancel or Escape (through CancelButton) closes
            // the dialog, and Display then returns an empty string.
            this.buttonXCancel.DialogResult = DialogResult.Cancel;
            this.buttonXCancel.Location = new Point(273, 48);
            this.buttonXCancel.Size = new Size(75, 23);
            this.buttonXCancel.Text = "Cancel";
            this.buttonXCancel.Name = "buttonXCancel";

            this.AcceptButton = this.buttonXOK;
            this.CancelButton = this.buttonXCancel;
            this.ClientSize = new Size(360, 83);
            this.Controls.Add(this.labelXEmail);
            this.Controls.Add(this.textBoxXEmail);
            this.Controls.Add(this.buttonXOK);
            this.Controls.Add(this.buttonXCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Utils.GetMessage("MT_0099");
            this.Name = "frmTestMail";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the dialog with defaultAddress filled in. Returns the trimmed address on OK, ""
        /// on Cancel.
        /// </summary>
        public string Display(string defaultAddress)
        {
            mAddress = "";
            textBoxXEmail.Text = defaultAddress ?? "";
            // Selecting the suggested address lets the user replace it simply by typing.
            textBoxXEmail.SelectAll();
            if (this.ShowDialog() != DialogResult.OK)
            {
                return "";
            }
            return mAddress;
        }

        private void buttonXOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Surrounding spaces are dropped first, so a box holding only spaces counts as
                // empty.
                string address = textBoxXEmail.Text.Trim();
                if (address.Length == 0)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0002"));
                    // The dialog stays open with focus back in the box, so the user can correct
                    // the entry and press OK again.
                    textBoxXEmail.Focus();
                    return;
                }
                if (!Utils.IsValidEmail(address))
                {
                    Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0001", address));
                    textBoxXEmail.Focus();
                    return;
                }
                mAddress = address;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user and the dialog stays open without a result.
                Utils.ShowError(ex);
            }
        }
    }
}
