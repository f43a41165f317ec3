/*
 * Handles the ribbon button callbacks of an Excel add-in and provides a set of worksheet helpers.
 * Each public *_Click callback only starts a 100 ms Windows Forms timer and returns. The paired
 * *_Tick handler disables that timer and then runs the real action, so the action runs once, on
 * the UI thread, after the ribbon callback has returned. Every callback and tick handler catches
 * exceptions and passes them to Utils.ShowError rather than letting them reach Excel. The helpers
 * share the class fields for the Excel application and for the data, field and template sheets,
 * and they dereference those fields directly.
 */
using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;

using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

using Extensibility;
using KMSciences.EasyLinkMail.Active;
namespace LormeTix
{
	/// <summary>The object for implementing an Add-in.</summary>
	/// <seealso class='IDTExtensibility2' />
    public partial class Connect : Extensibility.IDTExtensibility2, OfficeRibbon.IRibbonExtensibility
	{
		#region call back method
		/// <summary>
		/// Collects the e-mail addresses of the selected rows, read from column 2 of the data
		/// sheet. It returns an empty list when the active sheet is not the data sheet. Rows whose
		/// column 2 is empty are left out, so the list can be shorter than the selection.
		/// </summary>
		private ArrayList GetSelectedEmailList()
		{
			ArrayList lobjResult = new ArrayList();
			Worksheet lobjCurrentSheet;
			lobjCurrentSheet = (Worksheet)mobjExcelApplication.ActiveSheet;

			string lstrEmail;
			Range lobjCell;
			
			if (lobjCurrentSheet !=null)
			{
				// This is a reference comparison against the cached data sheet field, so any other
				// sheet yields no addresses.
				if (lobjCurrentSheet ==mobjDataSheet)
				{
					int lintRecordCount;
					bool lblnOutOfRange ;
					// The used range's row count is the bound used to stop walking a very large
					// selection early.
					lintRecordCount = lobjCurrentSheet.UsedRange.Rows.Count;
					// A selection of 65536 or more rows, such as whole columns, sets this flag.
					// The loop then stops at the first selected row past the used range instead of
					// visiting every empty row. Example: with 120 used rows starting at row 1 and
					// column A selected, rows 1 to 120 are read and row 121 ends the loop.
					lblnOutOfRange = mobjExcelApplication.ActiveWindow.RangeSelection.Rows.Count >=65536 ;
					foreach (Range lobjRange in mobjExcelApplication.ActiveWindow.RangeSelection.Rows)
					{
						if (lblnOutOfRange && lobjRange.Row >lintRecordCount)
							break;

						// The row number comes from the selection, but the column is always 2 on
						// the data sheet, whatever columns were selected.
						lobjCell = (Range)mobjDataSheet.Cells[lobjRange.Row ,2] ;
						lstrEmail = GetExcelRangeValue(lobjCell);
						if (lstrEmail.Length>0)
						{
							lobjResult.Add(lstrEmail);
						}
					}
				}
			}
            return lobjResult;
		}
		/// <summary>
		/// Ribbon image callback. The imageId is used as a file name inside the Resources folder
		/// beside the executing assembly, and a new Bitmap is loaded from disk on each call.
		/// </summary>
		public object OnLoadImages(string imageId)
		{
			return new System.Drawing.Bitmap(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Resources", imageId));
		}
		/// <summary>
		/// Every *_Click here follows the same deferral pattern: a new timer is started and the
		/// callback returns at once, so the ribbon is not held while the work runs in the tick.
		/// </summary>
		public void tlbNewSurvry_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(newSurveyTimer_Tick);
            }
            catch (Exception ex)
            {
                // Errors while creating the timer are shown to the user, not passed back to the
                // ribbon.
                Utils.ShowError(ex);
            }
		}

        /// <summary>
        /// Disabling the timer first makes the tick act only once, so NewSurvey runs once per click
        /// rather than every 100 ms.
        /// </summary>
        private void newSurveyTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The sender is the timer that raised Tick, that is, the one created in the
                // matching click callback.
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                NewSurvey();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

		public void tlbEditSurvry_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(editSurveyTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void editSurveyTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                EditSurvey();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		
		public void tlbUpdateTemplate_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(publishTemplateTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void publishTemplateTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                PublishTemplate();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

		public void tblSend_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(sendTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void sendTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                Send();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		
		public void ReportPie_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(reportPieTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void reportPieTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                // The chart type is the only difference between the pie and column report buttons;
                // both go through SummaryReport.
                SummaryReport(XlChartType.xlPie);

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		public void ReportColumn_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(reportColumnTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void reportColumnTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                SummaryReport(XlChartType.xlColumnClustered);

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		public void TellAFriend_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(tellAFriendTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void tellAFriendTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                // The message resource text is used as the HTML body of the mail.
                string lstrHTML = Utils.GetMessage("MT_0041");
                // Obtains the Outlook application through COM and creates a new mail item whose
                // subject and body come from message resources. Display(false) shows the item
                // without blocking, and the user sends it.
                Outlook._Application lostApplication = new Microsoft.Office.Interop.Outlook.Application();
                Outlook.MailItem lostItem = lostApplication.CreateItem(Outlook.OlItemType.olMailItem) as Outlook.MailItem;
                lostItem.Subject = Utils.GetMessage("tellFriendSubject");
                lostItem.HTMLBody = lstrHTML;
                lostItem.Display(false);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		public void MasterRoster_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(masterRosterTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void masterRosterTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                // With no open workbook there is nothing to work on, so the tick ends without a
                // message.
                if (mobjExcelApplication.ActiveWorkbook == null)
                    return;
                AddSystemMember();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
        public void Option_Click(OfficeRibbon.IRibbonControl control)
        {
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(optionTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void optionTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                // The language is read before the options dialog so that a change made inside the
                // dialog can be detected afterwards.
                string lstrLanauageSetting = Utils.GetCurrentCultureLanguage();
                frmConfig lfrmConfig = new frmConfig();
                // The major version is parsed from the first two characters of the version string.
                // Example: "12.0" gives 12 and sets RestartExcel to true, while "11.0" gives 11
                // and false.
                lfrmConfig.RestartExcel = System.Convert.ToInt32(mobjExcelApplication.Version.Substring(0, 2)) > 11;
                lfrmConfig.ShowDialog();
                // If the dialog left the add-in switched off, the add-in is disconnected from
                // Excel and the language check below is skipped.
                if (Utils.GetAddinStatus() == false)
                {
                    mobjAddInInstance.Connect = false;
                    return;
                }
                // Menu resources are reloaded only when the language differs from the one read
                // before the dialog was shown.
                if (lstrLanauageSetting != Utils.GetCurrentCultureLanguage())
                    ReloadAddinMenuResource();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		public void Buy_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(buyTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void buyTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                Utils.BuyNow();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

		public void Activation_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(activationTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void activationTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                // The install directory is joined to the file name by plain concatenation, so the
                // returned directory must end with a path separator.
                string lstrFilePath = Utils.GetInstallDIR() + "LormeTix.dll";
                string lstrEdition = Utils.GetEdition();
                string lstrRegPath = @"Software\KM Sciences\CooWire";

                ActiveClass.ActiveProduct( lstrFilePath,lstrEdition, lstrRegPath);
                // Activation state is re-read through Utils after ActiveProduct, not taken from
                // that call, and is cached in mIsActived.
                mIsActived = Utils.CheckIsActived();

                if (mIsActived)
                {
                    EnableMenuByActived();
                    // DoEvents lets Excel process pending messages so the re-enabled menu items
                    // are redrawn straight away.
                    System.Windows.Forms.Application.DoEvents();
                }

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		public void About_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(aboutTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void aboutTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                frmAbout lfrmAbout = new frmAbout();

                lfrmAbout.Show(false, Utils.GetVersion());
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		public void Help_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(helpTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void helpTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                Utils.OpenHelp();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		public void Receive_Click(OfficeRibbon.IRibbonControl control)
		{
            try
            {
                System.Windows.Forms.Timer lobjTimer = new System.Windows.Forms.Timer();
                lobjTimer.Interval = 100;
                lobjTimer.Enabled = true;
                lobjTimer.Tick += new EventHandler(receiveTimer_Tick);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        private void receiveTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Timer lobjTimer = sender as System.Windows.Forms.Timer;
                lobjTimer.Enabled = false;
                PrecessReply();

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
		#endregion
		#region method
		/// <summary>
		/// Builds the survey from the active workbook. Only a survey of type New is uploaded, and
		/// only when an internet connection exists; any other survey type just shows an
		/// announcement. With no workbook open it does nothing.
		/// </summary>
		private void PublishTemplate()
		{

			if (mobjExcelApplication.ActiveWorkbook == null)
				return;

			InitSheet();
			// The result is stored in mobjServey, replacing any survey the class held before.
			mobjServey = CreateServeyFromTemplete(mobjExcelApplication.ActiveWorkbook);
			if ( mobjServey.SurveyType == LormeTix.SurveyType.New )
			{
				if (Utils.IsInternetConnected() == false)
				{
					// A missing connection and a failed upload both show this same warning
					// message.
					Utils.ShowMessageWarning(Utils.GetMessage("MT_0169"));
					return;
				}
				if (UploadTemplate(false) == true)
				{
					Utils.ShowMessageInformation(Utils.GetMessage("MT_0161"));
				}
				else
				{
					Utils.ShowMessageWarning(Utils.GetMessage("MT_0169"));
				}
			}
			else
			{
				Utils.ShowMessageInformation(Utils.GetMessage("MT_Announcement_Publish"));
			}
		}

		/// <summary>
		/// Unlocks every cell, then locks only rows 1 and 2. After protection, the first two rows
		/// are read-only and the rest of the sheet stays editable.
		/// </summary>
		private void ProtectERLDataSheet(Worksheet aobjDataSheet)
		{
			aobjDataSheet.Cells.Locked = false;
            ((Range)aobjDataSheet.Rows["1:2", System.Reflection.Missing.Value]).Locked = true;
            // These are Excel's positional Protect arguments. No password is set. Drawing objects,
            // contents and scenarios are protected, and UserInterfaceOnly is true, so code can
            // still change the sheet while the user cannot. Formatting cells, columns and rows,
            // inserting hyperlinks, deleting rows, sorting, filtering and pivot tables are
            // allowed. Inserting columns and rows and deleting columns keep their defaults.
            aobjDataSheet.Protect(System.Reflection.Missing.Value, true, true, true, true, true,
										true, true, System.Reflection.Missing.Value, 
										System.Reflection.Missing.Value, true,
										System.Reflection.Missing.Value, true, true,
										true, true);
		}

		private void ProtectERLFieldSheet(Worksheet aobjFieldSheet)
		{
			// Every cell is locked and Protect is called with all defaults, so the whole sheet
			// becomes read-only to the user.
			aobjFieldSheet.Cells.Locked = true;
			aobjFieldSheet.Protect(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
				System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
				System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
				System.Reflection.Missing.Value, System.Reflection.Missing.Value,
				System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
				System.Reflection.Missing.Value, System.Reflection.Missing.Value,
				System.Reflection.Missing.Value, System.Reflection.Missing.Value);
		}

		private void ProtectERLTemplateSheet(Worksheet aobjTemplateSheet)
		{
			// Cell lock flags are left as they are; apart from the defaults, only formatting
			// cells, columns and rows is allowed while the sheet is protected.
			aobjTemplateSheet.Protect(System.Reflection.Missing.Value, System.Reflection.Missing.Value,
				System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
				true, true, true, 
				System.Reflection.Missing.Value, System.Reflection.Missing.Value,
				System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
				System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
				System.Reflection.Missing.Value, System.Reflection.Missing.Value);
		}

		private void UnprotectERLDataSheet(Worksheet aobjDataSheet)
		{
			// No password is passed, matching the protect helpers, which never set one.
			aobjDataSheet.Unprotect(System.Reflection.Missing.Value);
		}

		private void UnprotectERLFieldSheet(Worksheet aobjFieldSheet)
		{
			aobjFieldSheet.Unprotect(System.Reflection.Missing.Value);
		}

		private void UnprotectERLTemplateSheet(Worksheet aobjTemplateSheet)
		{
			aobjTemplateSheet.Unprotect(System.Reflection.Missing.Value);
		}

		/// <summary>
		/// Relies on mobjTemplateSheet, mobjField and mobjDataSheet already pointing at the
		/// workbook's sheets. UnprotectERLSheet performs the same three steps in reverse order.
		/// </summary>
		private void ProtectERLSheet()
		{
			//先保护Template表
			ProtectERLTemplateSheet(mobjTemplateSheet);

			//保护Field表
			ProtectERLFieldSheet(mobjField);

			//最后保护Data表
			ProtectERLDataSheet(mobjDataSheet);
		}

		private void UnprotectERLSheet()
		{
			//先Unprotect Data表
			UnprotectERLDataSheet(mobjDataSheet);

			//再Unprotect Field表
			UnprotectERLFieldSheet(mobjField);

			//再Unprotect Template表
			UnprotectERLTemplateSheet(mobjTemplateSheet);
		}
		/// <summary>
		/// Returns true only when a connection exists and UploadTemplate(false) succeeds. The
		/// connection is checked first, so no upload is attempted offline.
		/// </summary>
		private bool CheckInternetAndUpdateGAETemplate()
		{
				if (Utils.IsInternetConnected() == false)
				{
					return false;
				}
				if (UploadTemplate(false) == false)
				{
					return false;
				}
			return true;
		}
		/// <summary>
		/// Answers shorter than 100 characters get the text format "@", so Excel keeps them as
		/// typed; for example, "007" stays "007" and is not turned into the number 7. At 100
		/// characters or more, the format is reset to General before the value is written.
		/// </summary>
		private void SetDataSheetAnswerRangeValue(Range aobjRange, string astrAnswer)
		{
			int lintLength = astrAnswer.Length;
			if (lintLength >=100)
				aobjRange.NumberFormat = ""; 
			else
				aobjRange.NumberFormat = "@";
			aobjRange.Value2 = astrAnswer;
		}

		/// <summary>
		/// Only ever widens the column: nothing happens unless the length exceeds the current
		/// width. Below 30, the width becomes the length with no wrapping. Otherwise the width is
		/// capped at 30, 50 or 100 and wrapping is turned on. Example: width 20 with length 45
		/// gives width 30 and wrap, while length 12 on width 20 changes nothing.
		/// </summary>
		private void AdjustDataSheetAnswerColumnWidth(Range aobjRange, int aintLength)
		{
			// The current width is rounded to an int by Convert.ToInt32 before the comparison.
			int lintCurrentColumnWidth =System.Convert.ToInt32(aobjRange.EntireColumn.ColumnWidth);
			if (aintLength >lintCurrentColumnWidth)
			{
				if (aintLength <30)
				{
					aobjRange.EntireColumn.ColumnWidth = aintLength;
					aobjRange.WrapText = false;
				}
				else if (aintLength >=30 && aintLength<50)
				{
					aobjRange.EntireColumn.ColumnWidth = 30;
					aobjRange.WrapText = true;
				}
				else if (aintLength >=50 && aintLength<100)
				{
					aobjRange.EntireColumn.ColumnWidth = 50;
					aobjRange.WrapText = true;
				}
				else if (aintLength >=100)
				{
					aobjRange.EntireColumn.ColumnWidth = 100;
					aobjRange.WrapText = true;
				}
			}
		}

		/// <summary>
		/// Looks up a built-in command bar control by its id. When the control exists and is
		/// disabled, Excel is taken to be in edit mode. A control that cannot be found counts as
		/// not editing.
		/// </summary>
		private bool IsExcelInEdit()
		{
			CommandBarControl lobjPrint = mobjExcelApplication.CommandBars.FindControl(System.Reflection.Missing.Value, 108, "",System.Reflection.Missing.Value);
            if (lobjPrint != null)
			{
			if ( lobjPrint.Enabled == false )
				return true;
			}
			return false;
		}
		#endregion
	}
}
