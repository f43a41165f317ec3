namespace LormeTix
{
    partial class frmDialogBox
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDialogBox));
            this.lblInfo = new DevComponents.DotNetBar.LabelX();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.btnConfigure = new DevComponents.DotNetBar.ButtonX();
            this.btnContinue = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AccessibleDescription = null;
            this.lblInfo.AccessibleName = null;
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.BackgroundImage = null;
            this.lblInfo.CommandParameter = null;
            this.lblInfo.Font = null;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.lblInfo.WordWrap = true;
            // 
            // picIcon
            // 
            this.picIcon.AccessibleDescription = null;
            this.picIcon.AccessibleName = null;
            resources.ApplyResources(this.picIcon, "picIcon");
            this.picIcon.BackgroundImage = null;
            this.picIcon.Font = null;
            this.picIcon.Image = global::LormeTix.Properties.Resources.help;
            this.picIcon.ImageLocation = null;
            this.picIcon.Name = "picIcon";
            this.picIcon.TabStop = false;
            // 
            // btnConfigure
            // 
            this.btnConfigure.AccessibleDescription = null;
            this.btnConfigure.AccessibleName = null;
            this.btnConfigure.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnConfigure, "btnConfigure");
            this.btnConfigure.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnConfigure.CommandParameter = null;
            this.btnConfigure.Font = null;
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.AccessibleDescription = null;
            this.btnContinue.AccessibleName = null;
            this.btnContinue.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnContinue, "btnContinue");
            this.btnContinue.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnContinue.CommandParameter = null;
            this.btnContinue.Font = null;
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // frmDialogBox
            // 
            this.AcceptButton = this.btnConfigure;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDialogBox";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevComponents.DotNetBar.LabelX lblInfo;
        private System.Windows.Forms.PictureBox picIcon;
        private DevComponents.DotNetBar.ButtonX btnConfigure;
        private DevComponents.DotNetBar.ButtonX btnContinue;
    }
}
