namespace LormeTix
{
    partial class frmAbout
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.EasyLinkMailPictureBox = new System.Windows.Forms.PictureBox();
            this.InfomationLabel = new System.Windows.Forms.Label();
            this.BelongToLabel = new System.Windows.Forms.Label();
            this.BelongToTextBox = new System.Windows.Forms.TextBox();
            this.LicenseLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.ContainAttachmentsLineLabel = new System.Windows.Forms.Label();
            this.Waringlabel = new System.Windows.Forms.Label();
            this.OKButton = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.EasyLinkMailPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // EasyLinkMailPictureBox
            // 
            this.EasyLinkMailPictureBox.AccessibleDescription = null;
            this.EasyLinkMailPictureBox.AccessibleName = null;
            resources.ApplyResources(this.EasyLinkMailPictureBox, "EasyLinkMailPictureBox");
            this.EasyLinkMailPictureBox.BackgroundImage = null;
            this.EasyLinkMailPictureBox.Font = null;
            this.EasyLinkMailPictureBox.Image = global::LormeTix.Properties.Resources.ERL;
            this.EasyLinkMailPictureBox.ImageLocation = null;
            this.EasyLinkMailPictureBox.Name = "EasyLinkMailPictureBox";
            this.EasyLinkMailPictureBox.TabStop = false;
            // 
            // InfomationLabel
            // 
            this.InfomationLabel.AccessibleDescription = null;
            this.InfomationLabel.AccessibleName = null;
            resources.ApplyResources(this.InfomationLabel, "InfomationLabel");
            this.InfomationLabel.Font = null;
            this.InfomationLabel.Name = "InfomationLabel";
            // 
            // BelongToLabel
            // 
            this.BelongToLabel.AccessibleDescription = null;
            this.BelongToLabel.AccessibleName = null;
            resources.ApplyResources(this.BelongToLabel, "BelongToLabel");
            this.BelongToLabel.Font = null;
            this.BelongToLabel.Name = "BelongToLabel";
            // 
            // BelongToTextBox
            // 
            this.BelongToTextBox.AccessibleDescription = null;
            this.BelongToTextBox.AccessibleName = null;
            resources.ApplyResources(this.BelongToTextBox, "BelongToTextBox");
            this.BelongToTextBox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.BelongToTextBox.BackgroundImage = null;
            this.BelongToTextBox.Font = null;
            this.BelongToTextBox.Name = "BelongToTextBox";
            this.BelongToTextBox.ReadOnly = true;
            // 
            // LicenseLinkLabel
            // 
            this.LicenseLinkLabel.AccessibleDescription = null;
            this.LicenseLinkLabel.AccessibleName = null;
            resources.ApplyResources(this.LicenseLinkLabel, "LicenseLinkLabel");
            this.LicenseLinkLabel.Font = null;
            this.LicenseLinkLabel.Name = "LicenseLinkLabel";
            this.LicenseLinkLabel.TabStop = true;
            this.LicenseLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LicenseLinkLabel_LinkClicked);
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.SystemColors.HighlightText;
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // ContainAttachmentsLineLabel
            // 
            this.ContainAttachmentsLineLabel.AccessibleDescription = null;
            this.ContainAttachmentsLineLabel.AccessibleName = null;
            resources.ApplyResources(this.ContainAttachmentsLineLabel, "ContainAttachmentsLineLabel");
            this.ContainAttachmentsLineLabel.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.ContainAttachmentsLineLabel.Font = null;
            this.ContainAttachmentsLineLabel.Name = "ContainAttachmentsLineLabel";
            // 
            // Waringlabel
            // 
            this.Waringlabel.AccessibleDescription = null;
            this.Waringlabel.AccessibleName = null;
            resources.ApplyResources(this.Waringlabel, "Waringlabel");
            this.Waringlabel.Font = null;
            this.Waringlabel.Name = "Waringlabel";
            // 
            // OKButton
            // 
            this.OKButton.AccessibleDescription = null;
            this.OKButton.AccessibleName = null;
            this.OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.OKButton.CommandParameter = null;
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Font = null;
            this.OKButton.Name = "OKButton";
            // 
            // frmAbout
            // 
            this.AcceptButton = this.OKButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.Waringlabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ContainAttachmentsLineLabel);
            this.Controls.Add(this.LicenseLinkLabel);
            this.Controls.Add(this.BelongToTextBox);
            this.Controls.Add(this.BelongToLabel);
            this.Controls.Add(this.InfomationLabel);
            this.Controls.Add(this.EasyLinkMailPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.EasyLinkMailPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox EasyLinkMailPictureBox;
        private System.Windows.Forms.Label InfomationLabel;
        private System.Windows.Forms.Label BelongToLabel;
        private System.Windows.Forms.TextBox BelongToTextBox;
        private System.Windows.Forms.LinkLabel LicenseLinkLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label ContainAttachmentsLineLabel;
        private System.Windows.Forms.Label Waringlabel;
        private DevComponents.DotNetBar.ButtonX OKButton;
    }
}
