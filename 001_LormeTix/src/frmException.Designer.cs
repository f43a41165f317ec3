namespace LormeTix
{
    partial class frmException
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmException));
            this.DetailsTextbox = new System.Windows.Forms.TextBox();
            this.ErrorPicture = new System.Windows.Forms.PictureBox();
            this.DetailsButton = new System.Windows.Forms.Button();
            this.DetailsImageList = new System.Windows.Forms.ImageList(this.components);
            this.OKButton = new System.Windows.Forms.Button();
            this.MessageTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // DetailsTextbox
            // 
            this.DetailsTextbox.AccessibleDescription = null;
            this.DetailsTextbox.AccessibleName = null;
            resources.ApplyResources(this.DetailsTextbox, "DetailsTextbox");
            this.DetailsTextbox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.DetailsTextbox.BackgroundImage = null;
            this.DetailsTextbox.Font = null;
            this.DetailsTextbox.Name = "DetailsTextbox";
            this.DetailsTextbox.ReadOnly = true;
            // 
            // ErrorPicture
            // 
            this.ErrorPicture.AccessibleDescription = null;
            this.ErrorPicture.AccessibleName = null;
            resources.ApplyResources(this.ErrorPicture, "ErrorPicture");
            this.ErrorPicture.BackgroundImage = null;
            this.ErrorPicture.ErrorImage = null;
            this.ErrorPicture.Font = null;
            this.ErrorPicture.Image = LormeTix.Properties.Resources.error;
            this.ErrorPicture.ImageLocation = null;
            this.ErrorPicture.Name = "ErrorPicture";
            this.ErrorPicture.TabStop = false;
            // 
            // DetailsButton
            // 
            this.DetailsButton.AccessibleDescription = null;
            this.DetailsButton.AccessibleName = null;
            resources.ApplyResources(this.DetailsButton, "DetailsButton");
            this.DetailsButton.BackgroundImage = null;
            this.DetailsButton.Font = null;
            this.DetailsButton.ImageList = this.DetailsImageList;
            this.DetailsButton.Name = "DetailsButton";
            this.DetailsButton.UseVisualStyleBackColor = true;
            this.DetailsButton.Click += new System.EventHandler(this.DetailsButton_Click);
            // 
            // DetailsImageList
            // 
            this.DetailsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DetailsImageList.ImageStream")));
            this.DetailsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.DetailsImageList.Images.SetKeyName(0, "down.png");
            this.DetailsImageList.Images.SetKeyName(1, "up.png");
            // 
            // OKButton
            // 
            this.OKButton.AccessibleDescription = null;
            this.OKButton.AccessibleName = null;
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.BackgroundImage = null;
            this.OKButton.Font = null;
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MessageTextBox
            // 
            this.MessageTextBox.AccessibleDescription = null;
            this.MessageTextBox.AccessibleName = null;
            resources.ApplyResources(this.MessageTextBox, "MessageTextBox");
            this.MessageTextBox.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.MessageTextBox.BackgroundImage = null;
            this.MessageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MessageTextBox.Font = null;
            this.MessageTextBox.Name = "MessageTextBox";
            // 
            // frmException
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.MessageTextBox);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.DetailsButton);
            this.Controls.Add(this.ErrorPicture);
            this.Controls.Add(this.DetailsTextbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmException";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.ErrorPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox DetailsTextbox;
        private System.Windows.Forms.PictureBox ErrorPicture;
        private System.Windows.Forms.Button DetailsButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.ImageList DetailsImageList;
        private System.Windows.Forms.TextBox MessageTextBox;
    }
}
