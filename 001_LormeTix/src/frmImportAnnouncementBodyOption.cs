/*
 * Asks whether to import the header of a named file and returns the answer as ImportOption flags.
 * ShowImport stores the file name before showing the dialog, because the Load handler puts that
 * name into the localized prompt.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace LormeTix
{
    internal partial class frmImportAnnouncementBodyOption : Office2007Form
    {
        /// <summary>
        /// The values are combined as bit flags with |=, so Import_Header and Import_Footer can be
        /// set together.
        /// </summary>
        public enum ImportOption
        {
            Import_None = 0,
            Import_Header = 1,
            Import_Footer = 2
        }

        /// <summary>
        /// Starts as Import_None (0), so Cancel, or OK with the box unchecked, returns Import_None.
        /// </summary>
        private ImportOption _Result;
        private string _FileName = "";

        public frmImportAnnouncementBodyOption()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxHeader.Checked)
                {
                    _Result |= ImportOption.Import_Header;
                }
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void frmImportAnnouncementBodyOption_Load(object sender, EventArgs e)
        {
            try
            {
                // The file name is placed into the localized message template as its first
                // argument.
                labelImport.Text = Utils.GetMessageFomatted("frmImportAnnouncementBodyOption_labelImport", new string[] { _FileName });
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        public ImportOption ShowImport(string astrFileName)
        {
            _FileName = astrFileName;
            // Blocks until OK or Cancel closes the form; _Result is read only after that.
            this.ShowDialog();
            return _Result;
        }
    }
}
