using System;
using System.Web;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
namespace LormeTix
{
	partial class frmSurveyPreview
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSurveyPreview));
            this.barStatus = new DevComponents.DotNetBar.Bar();
            this.lblStatus = new DevComponents.DotNetBar.LabelItem();
            this.lblPreview = new DevComponents.DotNetBar.LabelX();
            this.cmbMode = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lblTheme = new DevComponents.DotNetBar.LabelX();
            this.cmbStyle = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelExBody = new DevComponents.DotNetBar.PanelEx();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.webBrowserOnline = new System.Windows.Forms.WebBrowser();
            this.webBrowserEmail = new System.Windows.Forms.WebBrowser();
            this.panelExHeader = new DevComponents.DotNetBar.PanelEx();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.barStatus)).BeginInit();
            this.panelMain.SuspendLayout();
            this.panelExBody.SuspendLayout();
            this.panelPreview.SuspendLayout();
            this.panelExHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // barStatus
            // 
            resources.ApplyResources(this.barStatus, "barStatus");
            this.barStatus.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.barStatus.AntiAlias = true;
            this.barStatus.BackgroundImage = null;
            this.barStatus.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.barStatus.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.barStatus.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
    this.lblStatus});
            this.barStatus.Name = "barStatus";
            this.barStatus.Stretch = true;
            this.barStatus.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.barStatus.TabStop = false;
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.CommandParameter = null;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Stretch = true;
            // 
            // lblPreview
            // 
            this.lblPreview.AccessibleDescription = null;
            this.lblPreview.AccessibleName = null;
            resources.ApplyResources(this.lblPreview, "lblPreview");
            this.lblPreview.BackgroundImage = null;
            this.lblPreview.CommandParameter = null;
            this.lblPreview.Font = null;
            this.lblPreview.Name = "lblPreview";
            // 
            // cmbMode
            // 
            this.cmbMode.AccessibleDescription = null;
            this.cmbMode.AccessibleName = null;
            resources.ApplyResources(this.cmbMode, "cmbMode");
            this.cmbMode.BackgroundImage = null;
            this.cmbMode.CommandParameter = null;
            this.cmbMode.DisplayMember = "Text";
            this.cmbMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.Font = null;
            this.cmbMode.FormattingEnabled = true;
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
            // 
            // lblTheme
            // 
            this.lblTheme.AccessibleDescription = null;
            this.lblTheme.AccessibleName = null;
            resources.ApplyResources(this.lblTheme, "lblTheme");
            this.lblTheme.BackgroundImage = null;
            this.lblTheme.CommandParameter = null;
            this.lblTheme.Font = null;
            this.lblTheme.Name = "lblTheme";
            this.lblTheme.Tag = "";
            // 
            // cmbStyle
            // 
            this.cmbStyle.AccessibleDescription = null;
            this.cmbStyle.AccessibleName = null;
            resources.ApplyResources(this.cmbStyle, "cmbStyle");
            this.cmbStyle.BackgroundImage = null;
            this.cmbStyle.CommandParameter = null;
            this.cmbStyle.DisplayMember = "Text";
            this.cmbStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStyle.Font = null;
            this.cmbStyle.FormattingEnabled = true;
            this.cmbStyle.Name = "cmbStyle";
            this.cmbStyle.SelectedIndexChanged += new System.EventHandler(this.cmbStyle_SelectedIndexChanged);
            // 
            // panelMain
            // 
            this.panelMain.AccessibleDescription = null;
            this.panelMain.AccessibleName = null;
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.BackgroundImage = null;
            this.panelMain.Controls.Add(this.panelExBody);
            this.panelMain.Controls.Add(this.panelExHeader);
            this.panelMain.Font = null;
            this.panelMain.Name = "panelMain";
            // 
            // panelExBody
            // 
            this.panelExBody.AccessibleDescription = null;
            this.panelExBody.AccessibleName = null;
            resources.ApplyResources(this.panelExBody, "panelExBody");
            this.panelExBody.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExBody.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExBody.Controls.Add(this.panelPreview);
            this.panelExBody.Font = null;
            this.panelExBody.Name = "panelExBody";
            this.panelExBody.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelExBody.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelExBody.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelExBody.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelExBody.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelExBody.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelExBody.Style.GradientAngle = 90;
            // 
            // panelPreview
            // 
            this.panelPreview.AccessibleDescription = null;
            this.panelPreview.AccessibleName = null;
            resources.ApplyResources(this.panelPreview, "panelPreview");
            this.panelPreview.BackgroundImage = null;
            this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelPreview.Controls.Add(this.webBrowserOnline);
            this.panelPreview.Controls.Add(this.webBrowserEmail);
            this.panelPreview.Font = null;
            this.panelPreview.Name = "panelPreview";
            // 
            // webBrowserOnline
            // 
            this.webBrowserOnline.AccessibleDescription = null;
            this.webBrowserOnline.AccessibleName = null;
            resources.ApplyResources(this.webBrowserOnline, "webBrowserOnline");
            this.webBrowserOnline.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserOnline.Name = "webBrowserOnline";
            this.webBrowserOnline.ScrollBarsEnabled = false;
            // 
            // webBrowserEmail
            // 
            this.webBrowserEmail.AccessibleDescription = null;
            this.webBrowserEmail.AccessibleName = null;
            resources.ApplyResources(this.webBrowserEmail, "webBrowserEmail");
            this.webBrowserEmail.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserEmail.Name = "webBrowserEmail";
            // 
            // panelExHeader
            // 
            this.panelExHeader.AccessibleDescription = null;
            this.panelExHeader.AccessibleName = null;
            resources.ApplyResources(this.panelExHeader, "panelExHeader");
            this.panelExHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelExHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelExHeader.Controls.Add(this.btnClose);
            this.panelExHeader.Controls.Add(this.lblPreview);
            this.panelExHeader.Controls.Add(this.cmbMode);
            this.panelExHeader.Controls.Add(this.cmbStyle);
            this.panelExHeader.Controls.Add(this.lblTheme);
            this.panelExHeader.Font = null;
            this.panelExHeader.Name = "panelExHeader";
            this.panelExHeader.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelExHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelExHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelExHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelExHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelExHeader.Style.GradientAngle = 90;
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = null;
            this.btnClose.AccessibleName = null;
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClose.CommandParameter = null;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmSurveyPreview
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.barStatus);
            this.Icon = null;
            this.MinimizeBox = false;
            this.Name = "frmSurveyPreview";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.frmSurveyPreview_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSurveyPreview_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.barStatus)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelExBody.ResumeLayout(false);
            this.panelPreview.ResumeLayout(false);
            this.panelExHeader.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion
        private Bar barStatus;
        private LabelItem lblStatus;
        private LabelX lblPreview;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbMode;
        private LabelX lblTheme;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cmbStyle;
        private Panel panelMain;
        private Panel panelPreview;
        private WebBrowser webBrowserOnline;
        private WebBrowser webBrowserEmail;
        private PanelEx panelExBody;
        private PanelEx panelExHeader;
        private ButtonX btnClose;
    }
}
