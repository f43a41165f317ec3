/*
 * Shows a survey in two embedded browsers, one as an online page and one as an email, and lets the
 * user pick a style for the online page. Load fills the style list first, because CreateHtmlFile
 * reads the selected style, then writes each view to a temporary HTML file and navigates its
 * browser there. The mode list only toggles which browser and style controls are visible. Clicking
 * the close button writes the chosen style back to the survey, and closing disposes both browsers
 * and deletes both files.
 */
using System;
using System.IO;
using System.Web;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Xml;

using DevComponents.DotNetBar;

namespace LormeTix
{
	public partial class frmSurveyPreview : Office2007Form
	{
		#region enum

		/// <summary>
		/// Online makes CreateHtmlFile pass 1 to Utils.OrignalHtml and inline the style sheet;
		/// Email passes 0 and adds no CSS.
		/// </summary>
		private enum PreviewMode { Email, Online }

		#endregion
		#region 主窗体 Private 变量

		/// <summary>
		/// Paths of the temporary HTML files, kept so FormClosed can delete them.
		/// </summary>
		private string _OnlineFile = "";
		private string _EmailFile = "";
		private Servey mobjServey;
		/// <summary>
		/// True while Load runs, so the SelectedIndexChanged raised when InitStyleList sets a
		/// selection does not script a page that has not loaded.
		/// </summary>
		private bool mIsLoading = false;
		private bool mIsActived = false;
		#endregion

		#region 主窗体 Public 方法

		public frmSurveyPreview()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 显示问卷预览
		/// </summary>
		public void ShowSurveyPreview(Servey aobjServey)
		{
			mobjServey = aobjServey;
			this.ShowDialog();
		}

		#endregion

		#region 主窗体 Private 方法

		private void frmSurveyPreview_Load(object sender, EventArgs e)
		{
			try
			{
				mIsLoading = true;
				mIsActived = Utils.CheckIsActived();
				InitModeList();
				InitStyleList();
				// PageCount 1 turns scroll bars on; PageCount 3 leaves them off.
				webBrowserOnline.ScrollBarsEnabled = mobjServey.PageCount < 2;
				this.PreviewOnline();
				this.PreviewEmail();
				// This raises cmbMode_SelectedIndexChanged even during loading, which shows the
				// online browser and the style controls.
				cmbMode.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				Utils.ShowError(ex);
			}
			finally
			{
				mIsLoading = false;
			}
		}

		private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				bool isOnline = cmbMode.SelectedIndex == 0;
				webBrowserOnline.Visible = isOnline;
				webBrowserEmail.Visible = !isOnline;
				lblTheme.Visible = isOnline;
				cmbStyle.Visible = isOnline;
			}
			catch (Exception ex)
			{
				Utils.ShowError(ex);
			}
		}
		
		private void cmbStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (mIsLoading)
				{
					return;
				}
				ComboBoxItem cbi = ((ComboBoxItem)(cmbStyle.SelectedItem));
				string strStyle = cbi.Tag.ToString();
				string styleFile = Utils.GetStyleFile(Convert.ToInt32(strStyle));
				object[] paras = new object[1];
				paras[0] = styleFile;
				// Before the online page finishes loading the script is not called, but
				// btnClose_Click still saves the selection.
				if (webBrowserOnline.ReadyState == WebBrowserReadyState.Complete)
				{
					this.webBrowserOnline.Document.InvokeScript("changeStyle", paras);
				}
			}
			catch (Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void InitModeList()
		{
			string strMode = Utils.GetMessage("MT_0115");
			string[] items = strMode.Split(';');
			for (int i = 0; i < items.Length; i++)
			{
				cmbMode.Items.Add(items[i]);
			}
		}

		private void InitStyleList()
		{
			string strStyle = Utils.GetMessage("message_style");
			string[] items = strStyle.Split(';');
			string curStyle = mobjServey.Style.ToString();
			ComboBoxItem cbiSel = null;
			this.cmbStyle.Items.Clear();
			for (int i = 0; i < items.Length; i++)
			{
				ComboBoxItem cbi = new ComboBoxItem();
				// An entry such as Name,3 shows Name with Tag 3; an entry with no comma makes the
				// index 1 lookup throw.
				cbi.Text = items[i].Split(',')[0];
				cbi.Tag = items[i].Split(',')[1];
				this.cmbStyle.Items.Add(cbi);
				// Tags are compared with the survey's Style as strings; with no match the first
				// item is selected.
				if (cbi.Tag.ToString() == curStyle)
				{
					cbiSel = cbi;
				}
			}
			if (cbiSel != null)
			{
				cmbStyle.SelectedItem = cbiSel;
			}
			else
			{ 
				cmbStyle.SelectedIndex = 0;
			}
		}

		private void PreviewEmail()
		{
			XmlDocument xmlDoc = Utils.GetTemplateXMLDoc(mobjServey, "", "", true, this.mIsActived);
			this._EmailFile = this.CreateHtmlFile(xmlDoc, PreviewMode.Email);
			string url = this._EmailFile + "?fix=1";
			webBrowserEmail.Navigate(url);
		}

		private void PreviewOnline()
		{
			XmlDocument xmlDoc = Utils.GetTemplateXMLDoc(mobjServey, "", "", true, this.mIsActived);
			this._OnlineFile = this.CreateHtmlFile(xmlDoc, PreviewMode.Online);
			string url = this._OnlineFile + "?fix=1" + "&cancelvalid=1";
			webBrowserOnline.Navigate(url);
		}

		private string CreateHtmlFile(XmlDocument xmlDoc, PreviewMode PrewMode)
		{
			string tempFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Templates);
			// A fresh GUID names each file in the user's Templates folder, so the two views never
			// share a file.
			string tempFile = tempFilePath + "\\" + Guid.NewGuid().ToString() + ".html";
			ComboBoxItem cbi = ((ComboBoxItem)(cmbStyle.SelectedItem));
			string strStyle = cbi.Tag.ToString();

			int isPreview = 0;
			if (PrewMode == PreviewMode.Online)
			{
				isPreview = 1;
			}
			string strHTML = Utils.OrignalHtml(xmlDoc, isPreview);

			if (PrewMode == PreviewMode.Online)
			{
				string styleFile = Utils.GetStyleFile(Convert.ToInt32(strStyle));

				StreamReader mystreamReader = null;
				mystreamReader = new StreamReader(styleFile);

				string strCss = mystreamReader.ReadToEnd();
				mystreamReader.Close();

				strCss = "<STYLE TYPE='text/css' MEDIA=screen>" + "\n<!--\n" + strCss + "\n-->" + "\n</STYLE>" + "\n";
				strCss += "<link href='' rel='stylesheet' type='text/css'>" + "\n";
				// With no lowercase <body> in the HTML, idx is -1 and Insert throws, which Load's
				// catch reports.
				int idx = strHTML.LastIndexOf("<body>");
				strHTML = strHTML.Insert(idx, strCss);
			}
			StreamWriter myStream = null;
			myStream = new StreamWriter(tempFile, false, System.Text.Encoding.UTF8);
			myStream.Write(strHTML);
			myStream.Close();

			return tempFile;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			try
			{
				ComboBoxItem cbi = ((ComboBoxItem)(cmbStyle.SelectedItem));
				string strStyle = cbi.Tag.ToString();
				// Only this button, which Esc also triggers through CancelButton, stores the
				// style; closing another way leaves Style unchanged.
				mobjServey.Style = Convert.ToInt32(strStyle);
				this.Close();
			}
			catch (Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void frmSurveyPreview_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// Each step has its own catch so one failure does not skip the rest, and the
				// browsers are disposed before their files are deleted.
				this.webBrowserEmail.Dispose();
			}
			catch
			{ }

			try
			{
				this.webBrowserOnline.Dispose();
			}
			catch
			{ }

			try
			{
				File.Delete(this._EmailFile);
			}
			catch
			{ }

			try
			{
				File.Delete(this._OnlineFile);
			}
			catch
			{ }

		}
		#endregion


	}
}
