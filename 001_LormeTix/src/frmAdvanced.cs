/*
 * A modal dialog that edits a server port and an SSL flag. The caller sets Port and SSL before
 * showing it, and the Load handler copies them into the controls. OK copies the controls back into
 * the properties and closes with DialogResult.OK. Cancel closes through its preset DialogResult
 * and leaves the properties as they were. The port stays plain text and is never parsed or
 * range-checked here.
 */
using LormeTix;

namespace LormeTix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for frmAdvanced.
	/// </summary>
	internal class frmAdvanced : DevComponents.DotNetBar.Office2007Form
	{
		/// <summary>
		/// Holds the port exactly as typed in the text box, so it may be empty or non-numeric.
		/// </summary>
		private string mPort;
		private bool mSSL;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevComponents.DotNetBar.ButtonX btnxOK;
		private DevComponents.DotNetBar.ButtonX btnxCancel;
		private DevComponents.DotNetBar.Controls.CheckBoxX chkUseSSL;
		private DevComponents.DotNetBar.ButtonX cmdDefault;
		private DevComponents.DotNetBar.Controls.TextBoxX txtServerPort;
		private DevComponents.DotNetBar.LabelX lblServerPort;
		private DevComponents.DotNetBar.LabelX lblServerPortNumber;

		public frmAdvanced()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public string Port 
		{
			get
			{
				return(mPort);
			}
			set
			{
				mPort = value;
			}
		}

		public bool SSL
		{
			get
			{
				return(mSSL);
			}
			set
			{
				mSSL = value;
			}
		}

		private void cmdDefault_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Resets only the controls; Port and SSL change only if OK is pressed afterwards.
				txtServerPort.Text = "25";
				chkUseSSL.Checked = false;
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void btnxOK_Click(object sender, System.EventArgs e)
		{
		
			try
			{
				SSL = chkUseSSL.Checked;
				Port = txtServerPort.Text;
				// Setting DialogResult on a modal form closes it, and OK tells the caller the
				// properties now hold the edited values.
				DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void frmAdvanced_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Load runs when the form is shown, so Port and SSL must already be set before
				// ShowDialog is called.
				chkUseSSL.Checked = SSL;
				txtServerPort.Text = Port;
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvanced));
			this.btnxOK = new DevComponents.DotNetBar.ButtonX();
			this.btnxCancel = new DevComponents.DotNetBar.ButtonX();
			this.chkUseSSL = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cmdDefault = new DevComponents.DotNetBar.ButtonX();
			this.txtServerPort = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.lblServerPort = new DevComponents.DotNetBar.LabelX();
			this.lblServerPortNumber = new DevComponents.DotNetBar.LabelX();
			this.SuspendLayout();
			// 
			// btnxOK
			// 
			this.btnxOK.AccessibleDescription = null;
			this.btnxOK.AccessibleName = null;
			this.btnxOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnxOK, "btnxOK");
			this.btnxOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnxOK.CommandParameter = null;
			this.btnxOK.Font = null;
			this.btnxOK.Name = "btnxOK";
			this.btnxOK.Click += new System.EventHandler(this.btnxOK_Click);
			// 
			// btnxCancel
			// 
			this.btnxCancel.AccessibleDescription = null;
			this.btnxCancel.AccessibleName = null;
			this.btnxCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnxCancel, "btnxCancel");
			this.btnxCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnxCancel.CommandParameter = null;
			this.btnxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnxCancel.Font = null;
			this.btnxCancel.Name = "btnxCancel";
			// 
			// chkUseSSL
			// 
			this.chkUseSSL.AccessibleDescription = null;
			this.chkUseSSL.AccessibleName = null;
			resources.ApplyResources(this.chkUseSSL, "chkUseSSL");
			this.chkUseSSL.BackColor = System.Drawing.Color.Transparent;
			this.chkUseSSL.BackgroundImage = null;
			this.chkUseSSL.CommandParameter = null;
			this.chkUseSSL.Font = null;
			this.chkUseSSL.Name = "chkUseSSL";
			// 
			// cmdDefault
			// 
			this.cmdDefault.AccessibleDescription = null;
			this.cmdDefault.AccessibleName = null;
			this.cmdDefault.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.cmdDefault, "cmdDefault");
			this.cmdDefault.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.cmdDefault.CommandParameter = null;
			this.cmdDefault.Font = null;
			this.cmdDefault.Name = "cmdDefault";
			this.cmdDefault.Click += new System.EventHandler(this.cmdDefault_Click);
			// 
			// txtServerPort
			// 
			this.txtServerPort.AccessibleDescription = null;
			this.txtServerPort.AccessibleName = null;
			resources.ApplyResources(this.txtServerPort, "txtServerPort");
			this.txtServerPort.BackgroundImage = null;
			this.txtServerPort.Border.Class = "TextBoxBorder";
			// 
			// 
			// 
			this.txtServerPort.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("txtServerPort.ButtonCustom.DisplayPosition")));
			this.txtServerPort.ButtonCustom.Image = null;
			this.txtServerPort.ButtonCustom.Text = resources.GetString("txtServerPort.ButtonCustom.Text");
			// 
			// 
			// 
			this.txtServerPort.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("txtServerPort.ButtonCustom2.DisplayPosition")));
			this.txtServerPort.ButtonCustom2.Image = null;
			this.txtServerPort.ButtonCustom2.Text = resources.GetString("txtServerPort.ButtonCustom2.Text");
			this.txtServerPort.Font = null;
			this.txtServerPort.Name = "txtServerPort";
			// 
			// lblServerPort
			// 
			this.lblServerPort.AccessibleDescription = null;
			this.lblServerPort.AccessibleName = null;
			resources.ApplyResources(this.lblServerPort, "lblServerPort");
			this.lblServerPort.BackColor = System.Drawing.Color.Transparent;
			this.lblServerPort.BackgroundImage = null;
			this.lblServerPort.CommandParameter = null;
			this.lblServerPort.Font = null;
			this.lblServerPort.Name = "lblServerPort";
			// 
			// lblServerPortNumber
			// 
			this.lblServerPortNumber.AccessibleDescription = null;
			this.lblServerPortNumber.AccessibleName = null;
			resources.ApplyResources(this.lblServerPortNumber, "lblServerPortNumber");
			this.lblServerPortNumber.BackColor = System.Drawing.Color.Transparent;
			this.lblServerPortNumber.BackgroundImage = null;
			this.lblServerPortNumber.CommandParameter = null;
			this.lblServerPortNumber.Font = null;
			this.lblServerPortNumber.Name = "lblServerPortNumber";
			// 
			// frmAdvanced
			// 
			this.AcceptButton = this.btnxOK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.CancelButton = this.btnxCancel;
			this.Controls.Add(this.chkUseSSL);
			this.Controls.Add(this.cmdDefault);
			this.Controls.Add(this.txtServerPort);
			this.Controls.Add(this.lblServerPort);
			this.Controls.Add(this.lblServerPortNumber);
			this.Controls.Add(this.btnxCancel);
			this.Controls.Add(this.btnxOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAdvanced";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmAdvanced_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
