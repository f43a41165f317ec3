/*
 * A modal embedded-browser dialog with two entry points that set a mode and a start URL before
 * calling ShowDialog. The Shown handler then starts the navigation. In trial-survey mode, a local
 * wait page loads first and then hands off to the survey address. When a page whose last path
 * segment is SendReply finishes loading, the dialog records a submission and closes. In preview
 * mode, only the given file may load, and every other navigation is cancelled and opened outside
 * the dialog. The default Explorer mode triggers neither handler.
 */
namespace LormeTix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using DevComponents.DotNetBar;
	using System.Windows.Forms;

	public class frmBrowser : DevComponents.DotNetBar.Office2007Form
	{
		private const string TRIAL_SURVEY_URL = "http://survey.example/JoinSurvey?ExcelID=YOUR_EXCEL_ID";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.Bar barStatus;
		private DevComponents.DotNetBar.LabelItem lblStatus;
		/// <summary>
		/// An empty value makes the Shown handler skip navigation entirely.
		/// </summary>
		private string mstrOpenURL = "";
		private OperateType mOperateType;
		/// <summary>
		/// Nothing here resets it to false, so a reused instance keeps an earlier true.
		/// </summary>
		private bool mblnSubmit = false; 
		private System.Windows.Forms.WebBrowser webBrowserExplorer;
		private System.Windows.Forms.Panel panelExplorer;
		private enum OperateType 
		{
			Explorer = 0,
			TrialSurvey = 1,
			Preview = 2
		}
	
		public frmBrowser() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		public bool ShowTrialSurveyURL()
		{
			mOperateType = OperateType.TrialSurvey;
			// The install directory is joined directly to the file name, so it must end with a
			// path separator.
			mstrOpenURL = Utils.GetInstallDIR() + "wait.html";
			ShowDialog();
			return mblnSubmit;
		}
		public void ShowPreview(string astrFile)
		{
			mOperateType = OperateType.Preview;
			mstrOpenURL = astrFile;
			ShowDialog();
		}

		private void webBrowserExplorer_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
			try
			{
				if (mOperateType == OperateType.TrialSurvey)
				{
					// For example, a URL with path /survey/SendReply has Segments "/", "survey/"
					// and "SendReply", and the last one is tested below.
					int lintLen = webBrowserExplorer.Url.Segments.Length;
					if (lintLen == 0)
					{
						return;
					}
					string lstrLast = webBrowserExplorer.Url.Segments[lintLen - 1];
					// Completing the local wait page is the trigger that moves on to the survey.
					if (lstrLast == "wait.html")
					{
						webBrowserExplorer.Navigate(TRIAL_SURVEY_URL);
						return;
					}
					if (lstrLast == "SendReply")
					{
						mblnSubmit = true;
						this.Close();
					}
				}
			}

			catch 
			{
			}

		}

		private void frmBrowser_Shown(object sender, System.EventArgs e)
		{
			try
			{
				// The mode and URL are set by the Show methods before ShowDialog, so both are
				// ready when Shown fires.
				if(mstrOpenURL.Length != 0)
				{
					webBrowserExplorer.Navigate(mstrOpenURL);
				}
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void webBrowserExplorer_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
		{
			// In the other modes every navigation proceeds unchanged.
			if (mOperateType == OperateType.Preview)
			{
				// The address is captured before cancelling so it can be passed on as the browser
				// reported it.
				string newURL = e.Url.OriginalString;
				// The previewed file itself loads, in whatever form the browser reports its address.
				// Any other target is cancelled and opened externally instead.
				if (e.Url.Equals(new Uri(mstrOpenURL)))
				{
					return;
				}
				e.Cancel = true;
				Utils.OpenURL(newURL);
			}
		}


		#region Component Designer generated code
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBrowser));
			this.barStatus = new DevComponents.DotNetBar.Bar();
			this.lblStatus = new DevComponents.DotNetBar.LabelItem();
			this.webBrowserExplorer = new System.Windows.Forms.WebBrowser();
			this.panelExplorer = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.barStatus)).BeginInit();
			this.panelExplorer.SuspendLayout();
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
			// webBrowserExplorer
			// 
			this.webBrowserExplorer.AccessibleDescription = null;
			this.webBrowserExplorer.AccessibleName = null;
			resources.ApplyResources(this.webBrowserExplorer, "webBrowserExplorer");
			this.webBrowserExplorer.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserExplorer.Name = "webBrowserExplorer";
			this.webBrowserExplorer.ScriptErrorsSuppressed = true;
			this.webBrowserExplorer.Url = new System.Uri("", System.UriKind.Relative);
			this.webBrowserExplorer.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowserExplorer_Navigating);
			this.webBrowserExplorer.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserExplorer_DocumentCompleted);
			// 
			// panelExplorer
			// 
			this.panelExplorer.AccessibleDescription = null;
			this.panelExplorer.AccessibleName = null;
			resources.ApplyResources(this.panelExplorer, "panelExplorer");
			this.panelExplorer.BackgroundImage = null;
			this.panelExplorer.Controls.Add(this.webBrowserExplorer);
			this.panelExplorer.Font = null;
			this.panelExplorer.Name = "panelExplorer";
			// 
			// frmBrowser
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.panelExplorer);
			this.Controls.Add(this.barStatus);
			this.Icon = null;
			this.MinimizeBox = false;
			this.Name = "frmBrowser";
			this.ShowIcon = false;
			this.Shown += new System.EventHandler(this.frmBrowser_Shown);
			((System.ComponentModel.ISupportInitialize)(this.barStatus)).EndInit();
			this.panelExplorer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
