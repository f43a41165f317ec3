namespace LormeTix
{
    partial class frmTrialOvertoBuy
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTrialOvertoBuy));
            this.labelXText = new DevComponents.DotNetBar.LabelX();
            this.buttonXBuy = new DevComponents.DotNetBar.ButtonX();
            this.buttonXCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelXText
            // 
            this.labelXText.AccessibleDescription = null;
            this.labelXText.AccessibleName = null;
            resources.ApplyResources(this.labelXText, "labelXText");
            this.labelXText.BackgroundImage = null;
            this.labelXText.CommandParameter = null;
            this.labelXText.Font = null;
            this.labelXText.Name = "labelXText";
            // 
            // buttonXBuy
            // 
            this.buttonXBuy.AccessibleDescription = null;
            this.buttonXBuy.AccessibleName = null;
            this.buttonXBuy.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonXBuy, "buttonXBuy");
            this.buttonXBuy.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.buttonXBuy.CommandParameter = null;
            this.buttonXBuy.Font = null;
            this.buttonXBuy.Name = "buttonXBuy";
            this.buttonXBuy.Click += new System.EventHandler(this.buttonXBuy_Click);
            // 
            // buttonXCancel
            // 
            this.buttonXCancel.AccessibleDescription = null;
            this.buttonXCancel.AccessibleName = null;
            this.buttonXCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonXCancel, "buttonXCancel");
            this.buttonXCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.buttonXCancel.CommandParameter = null;
            this.buttonXCancel.Font = null;
            this.buttonXCancel.Name = "buttonXCancel";
            this.buttonXCancel.Click += new System.EventHandler(this.buttonXCancel_Click);
            // 
            // frmTrialOvertoBuy
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.buttonXCancel);
            this.Controls.Add(this.buttonXBuy);
            this.Controls.Add(this.labelXText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTrialOvertoBuy";
            this.ShowIcon = false;
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.LabelX labelXText;
        private DevComponents.DotNetBar.ButtonX buttonXBuy;
        private DevComponents.DotNetBar.ButtonX buttonXCancel;
    }
}
