/*
 * Shows a dialog with Buy and Cancel buttons: Buy calls Utils.BuyNow and closes, Cancel only
 * closes, and exceptions go to Utils.ShowError.
 */
using System;

namespace LormeTix
{
    public partial class frmTrialOvertoBuy : DevComponents.DotNetBar.Office2007Form
    {


        public frmTrialOvertoBuy()
        {
            InitializeComponent();
        }


        private void buttonXBuy_Click(object sender, EventArgs e)
        {
            try
            {
                // If BuyNow throws, Close is skipped and the dialog stays open.
                Utils.BuyNow();
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void buttonXCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
    }
}
