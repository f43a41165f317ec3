namespace LormeTix
{
    partial class frmDeletePageConfirmation
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeletePageConfirmation));
            this.checkBoxXDeleteField = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.checkBoxXMoveFieldPrevPage = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.checkBoxXMoveFieldNextPage = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelXNoteDeleteField = new DevComponents.DotNetBar.LabelX();
            this.buttonXOK = new DevComponents.DotNetBar.ButtonX();
            this.buttonXCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // checkBoxXDeleteField
            // 
            this.checkBoxXDeleteField.AccessibleDescription = null;
            this.checkBoxXDeleteField.AccessibleName = null;
            resources.ApplyResources(this.checkBoxXDeleteField, "checkBoxXDeleteField");
            this.checkBoxXDeleteField.BackgroundImage = null;
            this.checkBoxXDeleteField.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxXDeleteField.Checked = true;
            this.checkBoxXDeleteField.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxXDeleteField.CheckValue = "Y";
            this.checkBoxXDeleteField.CommandParameter = null;
            this.checkBoxXDeleteField.Font = null;
            this.checkBoxXDeleteField.Name = "checkBoxXDeleteField";
            // 
            // checkBoxXMoveFieldPrevPage
            // 
            this.checkBoxXMoveFieldPrevPage.AccessibleDescription = null;
            this.checkBoxXMoveFieldPrevPage.AccessibleName = null;
            resources.ApplyResources(this.checkBoxXMoveFieldPrevPage, "checkBoxXMoveFieldPrevPage");
            this.checkBoxXMoveFieldPrevPage.BackgroundImage = null;
            this.checkBoxXMoveFieldPrevPage.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxXMoveFieldPrevPage.CommandParameter = null;
            this.checkBoxXMoveFieldPrevPage.Font = null;
            this.checkBoxXMoveFieldPrevPage.Name = "checkBoxXMoveFieldPrevPage";
            // 
            // checkBoxXMoveFieldNextPage
            // 
            this.checkBoxXMoveFieldNextPage.AccessibleDescription = null;
            this.checkBoxXMoveFieldNextPage.AccessibleName = null;
            resources.ApplyResources(this.checkBoxXMoveFieldNextPage, "checkBoxXMoveFieldNextPage");
            this.checkBoxXMoveFieldNextPage.BackgroundImage = null;
            this.checkBoxXMoveFieldNextPage.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxXMoveFieldNextPage.CommandParameter = null;
            this.checkBoxXMoveFieldNextPage.Font = null;
            this.checkBoxXMoveFieldNextPage.Name = "checkBoxXMoveFieldNextPage";
            // 
            // labelXNoteDeleteField
            // 
            this.labelXNoteDeleteField.AccessibleDescription = null;
            this.labelXNoteDeleteField.AccessibleName = null;
            resources.ApplyResources(this.labelXNoteDeleteField, "labelXNoteDeleteField");
            this.labelXNoteDeleteField.BackgroundImage = null;
            this.labelXNoteDeleteField.CommandParameter = null;
            this.labelXNoteDeleteField.Font = null;
            this.labelXNoteDeleteField.Name = "labelXNoteDeleteField";
            // 
            // buttonXOK
            // 
            this.buttonXOK.AccessibleDescription = null;
            this.buttonXOK.AccessibleName = null;
            this.buttonXOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonXOK, "buttonXOK");
            this.buttonXOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonXOK.CommandParameter = null;
            this.buttonXOK.Font = null;
            this.buttonXOK.Name = "buttonXOK";
            this.buttonXOK.Click += new System.EventHandler(this.buttonXOK_Click);
            // 
            // buttonXCancel
            // 
            this.buttonXCancel.AccessibleDescription = null;
            this.buttonXCancel.AccessibleName = null;
            this.buttonXCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonXCancel, "buttonXCancel");
            this.buttonXCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonXCancel.CommandParameter = null;
            this.buttonXCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonXCancel.Font = null;
            this.buttonXCancel.Name = "buttonXCancel";
            this.buttonXCancel.Click += new System.EventHandler(this.buttonXCancel_Click);
            // 
            // frmDeletePageConfirmation
            // 
            this.AcceptButton = this.buttonXOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonXCancel;
            this.Controls.Add(this.buttonXCancel);
            this.Controls.Add(this.buttonXOK);
            this.Controls.Add(this.labelXNoteDeleteField);
            this.Controls.Add(this.checkBoxXMoveFieldNextPage);
            this.Controls.Add(this.checkBoxXMoveFieldPrevPage);
            this.Controls.Add(this.checkBoxXDeleteField);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeletePageConfirmation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxXDeleteField;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxXMoveFieldPrevPage;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxXMoveFieldNextPage;
        private DevComponents.DotNetBar.LabelX labelXNoteDeleteField;
        private DevComponents.DotNetBar.ButtonX buttonXOK;
        private DevComponents.DotNetBar.ButtonX buttonXCancel;
    }
}
