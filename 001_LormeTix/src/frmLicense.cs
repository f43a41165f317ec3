/*
 * Shows licence text in a read-only text box and can print it page by page. The Print button opens
 * a print dialog bound to PrintDocument; on OK it resets startPos and calls Print, which raises
 * PrintPage once per page. Each PrintPage call draws as many text-box lines as fit inside the
 * margins and moves the shared startPos forward. It then asks for another page until every line is
 * drawn. Errors in the button and load handlers go to Utils.ShowError.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace LormeTix
{
    internal class frmLicense : DevComponents.DotNetBar.Office2007Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox LcienseTextBox;
        private System.Windows.Forms.PrintDialog PrintDialog;
        public System.Drawing.Printing.PrintDocument PrintDocument;
        private DevComponents.DotNetBar.ButtonX PrintButton;
        private DevComponents.DotNetBar.ButtonX OKButton;

        // Line of the licence text where the next printed page starts.
        private int startPos = 0;

        public frmLicense()
        {
            InitializeComponent();

            // Enter clicks OK, and the OK result lets a modal ShowDialog caller see OK.
            this.AcceptButton = this.OKButton;
            this.AcceptButton.DialogResult = DialogResult.OK;

        }

        private void frmLicense_Load(object sender, EventArgs e)
        {
            try
            {
                // Gives the OK button initial focus so Enter closes the dialog at once.
                this.OKButton.Select();
            }
            catch (Exception Ex)
            {
                Utils.ShowError(Ex);
            }
        }

        private void PrintButton_Click(object sender, EventArgs e)
        {

            try
            {
                // Let the user choose the right printer and settings.
                if (PrintDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Start the document printing process.
                    startPos = 0;
                    PrintDocument.Print();
                }
            }
            catch (Exception Ex)
            {
                Utils.ShowError(Ex);
            }

        }

        private void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                System.Drawing.Graphics g = e.Graphics;
                int linesPerPage;
                int lines;
                float lineHeight = this.LcienseTextBox.Font.GetHeight(g);
                System.Drawing.Rectangle bounds = e.MarginBounds;

                // The count is truncated, so a partial line is never drawn: a 900-unit margin
                // height with 14-unit lines gives 64 lines.
                linesPerPage = (int)(bounds.Height / lineHeight);

                // startPos survives between PrintPage calls, so each page continues where the
                // previous one stopped.
                for (lines = 0; lines < linesPerPage && startPos < this.LcienseTextBox.Lines.Length; lines++, startPos++)
                {
                    g.DrawString(this.LcienseTextBox.Lines[startPos],
                        this.LcienseTextBox.Font, System.Drawing.Brushes.Black,
                        e.MarginBounds.X, e.MarginBounds.Y + (lineHeight * lines));
                }

                if (startPos < this.LcienseTextBox.Lines.Length)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    // Reset at the end of the job so a later print or preview starts from line
                    // one.
                    startPos = 0;
                }

            }
            catch
            {
                throw;
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception Ex)
            {
                Utils.ShowError(Ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is only non-null when the designer created container-owned components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicense));
            this.LcienseTextBox = new System.Windows.Forms.TextBox();
            this.PrintDialog = new System.Windows.Forms.PrintDialog();
            this.PrintDocument = new System.Drawing.Printing.PrintDocument();
            this.PrintButton = new DevComponents.DotNetBar.ButtonX();
            this.OKButton = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // LcienseTextBox
            // 
            this.LcienseTextBox.AccessibleDescription = null;
            this.LcienseTextBox.AccessibleName = null;
            resources.ApplyResources(this.LcienseTextBox, "LcienseTextBox");
            this.LcienseTextBox.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.LcienseTextBox.BackgroundImage = null;
            this.LcienseTextBox.Font = null;
            this.LcienseTextBox.Name = "LcienseTextBox";
            this.LcienseTextBox.ReadOnly = true;
            // 
            // PrintDialog
            // 
            this.PrintDialog.Document = this.PrintDocument;
            this.PrintDialog.UseEXDialog = true;
            // 
            // PrintDocument
            // 
            this.PrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PrintDocument_PrintPage);
            // 
            // PrintButton
            // 
            this.PrintButton.AccessibleDescription = null;
            this.PrintButton.AccessibleName = null;
            this.PrintButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.PrintButton, "PrintButton");
            this.PrintButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.PrintButton.CommandParameter = null;
            this.PrintButton.Font = null;
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.AccessibleDescription = null;
            this.OKButton.AccessibleName = null;
            this.OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.OKButton.CommandParameter = null;
            this.OKButton.Font = null;
            this.OKButton.Name = "OKButton";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // frmLicense
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.PrintButton);
            this.Controls.Add(this.LcienseTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense";
            this.Load += new System.EventHandler(this.frmLicense_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
