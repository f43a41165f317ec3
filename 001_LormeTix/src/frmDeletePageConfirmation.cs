/*
 * Modal dialog that asks how a page deletion should treat its fields and hands the choice back as
 * a RosterSystem.DeletePageOption. ShowDeletePage disables the move options that have no
 * neighbouring page, blocks in ShowDialog, and then returns the value that the OK handler stored
 * in _deletePageOption.
 */
using System;
using System.Windows.Forms;

namespace LormeTix
{
    partial class frmDeletePageConfirmation : DevComponents.DotNetBar.Office2007Form
    {
        RosterSystem.DeletePageOption _deletePageOption;

        public frmDeletePageConfirmation()
        {
            InitializeComponent();
        }

        #region EVENT
        private void buttonXOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The radio-style boxes are tested previous first, then next, so DeleteField is
                // the fallback whenever neither move option is checked.
                if (checkBoxXMoveFieldPrevPage.Checked)
                {
                    _deletePageOption = RosterSystem.DeletePageOption.MoveFieldPrevPage;
                }
                else if (checkBoxXMoveFieldNextPage.Checked)
                {
                    _deletePageOption = RosterSystem.DeletePageOption.MoveFieldNextPage;
                }
                else
                {
                    _deletePageOption = RosterSystem.DeletePageOption.DeleteField;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                LormeTix.Utils.ShowError(ex);
            }
        }

        private void buttonXCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                LormeTix.Utils.ShowError(ex);
            }
        }
        #endregion

        /// <summary>
        /// Cancel or closing the window leaves _deletePageOption unassigned, so the caller then
        /// gets the enum's zero value.
        /// </summary>
        public RosterSystem.DeletePageOption ShowDeletePage(bool IsFisrtPage, bool IsLastPage)
        {
            if (IsFisrtPage)
            {
                checkBoxXMoveFieldPrevPage.Enabled = false;
            }
            if (IsLastPage)
            {
                checkBoxXMoveFieldNextPage.Enabled = false;
            }
            // ShowDialog blocks until a button handler calls Close.
            this.ShowDialog();
            return _deletePageOption;
        }
    }
}
