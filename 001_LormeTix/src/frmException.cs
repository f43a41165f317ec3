/*
 * Shows a message dialog with an icon and a detail text that can be folded away. The constructor
 * fills in the message, detail and title text and picks the icon from the MessageBoxIcon value. It
 * then opens the form folded, 128 pixels high. DetailsButton_Click switches between folded and
 * unfolded, using the button's ImageIndex as the only record of which state is showing. Any
 * exception inside a handler is reported in a MessageBoxEx.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace LormeTix
{
    internal partial class frmException : Office2007Form
    {
        public frmException(string message, string detail, MessageBoxIcon iconType, string formText)
        {
            try
            {
                InitializeComponent();
                this.AcceptButton = OKButton;
                this.MessageTextBox.Text = message;
                this.DetailsTextbox.Text = detail;
                this.Text = formText;

                // MessageBoxIcon.Hand has the same value as Error and Stop, Information the same
                // as Asterisk, and Warning the same as Exclamation, so those aliases match here as
                // well. None or other values keep the error image set by the designer.
                if (iconType == MessageBoxIcon.Hand)
                {
                    this.ErrorPicture.Image = LormeTix.Properties.Resources.error;
                }
                else if (iconType == MessageBoxIcon.Information)
                {
                    this.ErrorPicture.Image = LormeTix.Properties.Resources.info;
                }
                else if (iconType == MessageBoxIcon.Warning)
                {
                    this.ErrorPicture.Image = LormeTix.Properties.Resources.Warning;
                }
                else if (iconType == MessageBoxIcon.Question)
                {
                    this.ErrorPicture.Image = LormeTix.Properties.Resources.help;
                }

                // ImageIndex 0 marks the folded state that DetailsButton_Click tests, so these
                // three settings must stay together.
                this.DetailsButton.ImageIndex = 0;
                this.DetailsTextbox.Visible = false;
                this.Height = 128;
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message + "\r\n" + ex.StackTrace, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        private void CloseButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message + "\r\n" + ex.StackTrace, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        private void DetailsButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Index 0 means folded: the click shows the details and grows the form to 304
                // pixels. Index 1 returns the form to 128 pixels.
                if (this.DetailsButton.ImageIndex == 0)
                {
                    this.DetailsButton.ImageIndex = 1;
                    this.DetailsTextbox.Visible = true;
                    this.Height = 304;
                }
                else
                {
                    this.DetailsButton.ImageIndex = 0;
                    this.DetailsTextbox.Visible = false;
                    this.Height = 128;
                }
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message + "\r\n" + ex.StackTrace, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(ex.Message + "\r\n" + ex.StackTrace, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
    }
}
