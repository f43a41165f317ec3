/*
 * Runs the add-in's send and receive jobs on background workers, drives their progress forms, and
 * applies each job's outcome to the roster workbook once the job completes; it also holds the
 * command bar menu handlers and the ribbon markup. A DoWork handler stores its success and failure
 * dictionaries, keyed by worksheet row number, under its worker ID in mSendReplyResultManager from
 * its finally block. The matching RunWorkerCompleted handler finds that ID through
 * mThreadingManager, writes status text into column 1, saves, and then removes both entries. Excel
 * versions up to 11 use command bar menus, and later versions use the ribbon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.ComponentModel;
using System.Reflection;
using Extensibility;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Xml;
using LormeTix.Properties;
using LormeTix.OfficeRibbon;

namespace LormeTix
{
	/// <summary>
	///   The object for implementing an Add-in.
	/// </summary>
	public partial class Connect : IDTExtensibility2, LormeTix.OfficeRibbon.IRibbonExtensibility
    {
        /// <summary>
        /// Sends the survey to each row chosen by CheckSendValid. For each row it reads the address
        /// and name from data sheet columns named in the config sheet, then sends either the full
        /// survey or a plain email. It stamps the send time into the status column and records the
        /// row in dicSuccess or, with the exception message, in dicFail.
        /// </summary>
        private void backgroundWorker_DoWorkSend(Object sender, DoWorkEventArgs e)
        {
            frmProgressBar bar = null;
            BackgroundWorker backgroundWorker = null;
            Dictionary<int, string> dicFail = null;
            Dictionary<int, string> dicSuccess = null;
            SurveyMetaInfor surveyMeta = null;
            string workerId = "";
            Workbook oActiveWorkbook = null;
            SendReplySurveyInfo info;

            Object objSyncObject = null;

            try
            {
                DisableButtonStatus();

                Utils.SetCurrnetThreadCulture();
                // Counts running send jobs; the finally block decrements it again.
                mSendingCount++;
                dicFail = new System.Collections.Generic.Dictionary<int, string>();
                dicSuccess = new System.Collections.Generic.Dictionary<int, string>();


                info = (SendReplySurveyInfo)e.Argument;
                oActiveWorkbook = info.Workbook;
                Servey oSurvey = info.Survey;
                surveyMeta = info.SurveyMeta;
                bar = info.Bar;
                workerId = info.WorkerID;
                // The worker is found by its ID rather than taken from sender; it is used for the
                // cancellation checks and for every progress report in this method.
                backgroundWorker = this.mThreadingManager.FindWorkerById(info.WorkerID);
                float progress = 0;

                Microsoft.Office.Interop.Excel.Range range = null;
                ArrayList rowIndex = new ArrayList();

                Microsoft.Office.Interop.Excel.Worksheet configSheet = GetConfigSheet(oActiveWorkbook);
                Microsoft.Office.Interop.Excel.Worksheet dataSheet = GetDataSheet(oActiveWorkbook);
                // CheckSendValid fills rowIndex with data sheet row numbers. A false result or an
                // empty list ends the job here, but the finally block still stores a result, so
                // the completion handler has one to read.
                if (!CheckSendValid(rowIndex, configSheet, dataSheet))
                {
                    return;
                }

                int rowCount = rowIndex.Count;
                if (rowCount == 0)
                {
                    return;
                }

                // The progress form is shown through invokeControl.Invoke, which runs ShowProgress
                // on the thread that owns that control rather than on this worker thread.
                invokeControl.Invoke(new delegateShowProgress(ShowProgress), bar);

                // The template is loaded once per run. Each new-survey row gets its own Clone, so
                // the document passed to a row is never the shared one.
                XmlDocument templeteDef = Utils.GetTemplateXMLDoc(oSurvey, surveyMeta.SurveyID, oActiveWorkbook.Name, false, mIsActived);

                string announceBody = "";
                Redemption.RDOSession session = null;
                Microsoft.Office.Interop.Outlook.Application outlookApplication = null;
                Microsoft.Office.Interop.Outlook.NameSpace outlookNameSpace = null;
                EasyRosterLinkConfig config = new EasyRosterLinkConfig();
                // The mail mode is stored as text in the config and converted to a number before
                // it is compared with MailModeConfig values.
                int mailMode = System.Convert.ToInt16(config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.MailMode));
                // A Redemption session and an Outlook MAPI logon are opened only in Redemption
                // mode or for announcements. Otherwise session and outlookApplication stay null
                // and are passed as null to the send methods.
                if (mailMode == (int)MailModeConfig.Redemption || oSurvey.SurveyType == SurveyType.Announcement)
                {
                    session = new Redemption.RDOSession();
                    session.Logon("", "", false, false, null, false);
                    // Failures while starting Outlook or logging on are swallowed, so
                    // outlookNameSpace can stay null. The cleanup calls after the loop sit in
                    // their own try blocks.
                    try
                    {
                        outlookApplication = new Microsoft.Office.Interop.Outlook.Application();
                        if (outlookApplication == null)
                        {
                            return;
                        }
                        outlookNameSpace = outlookApplication.GetNamespace("MAPI");
                        outlookNameSpace.Logon(null, null, null, null);
                    }
                    catch
                    { }

                    if (oSurvey.SurveyType == SurveyType.Announcement)
                    {
                        // The announcement body is built once and reused unchanged for every
                        // recipient row.
                        announceBody = oSurvey.GetAnnouncementEmailBody();
                    }
                }

                // The sending interval counts one-second sleeps, not milliseconds, in the loop
                // further down.
                int intervalMilliSec = System.Convert.ToInt32(config.GetConfigSendIntervalValue(EasyRosterLinkConfig.ConfigItem.SendingInterval));

                for (int i = 0; i < rowCount; i++)
                {
                    // Setting e.Cancel lets the code after the loop close the Outlook session and
                    // then return before the survey is marked as sent.
                    if (backgroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    // Cells C19, C22 and C23 hold text whose part before the first colon is a
                    // column number; for example, "7:anything" selects column 7. These cells sit
                    // outside the per-row try, so a non-numeric value throws to the outer catch
                    // and ends the whole run.
                    range = configSheet.get_Range("C19", Missing.Value);
                    string col19 = GetExcelRangeValue(range);
                    int startColIndex = System.Convert.ToInt16(col19.Split(':')[0]);
                    range = (Microsoft.Office.Interop.Excel.Range)dataSheet.Cells[(int)rowIndex[i], startColIndex];
                    string oldEmail = GetExcelRangeValue(range);

                    range = configSheet.get_Range("C22", Missing.Value);
                    string col22 = GetExcelRangeValue(range);
                    int NameColIndex = System.Convert.ToInt16(col22.Split(':')[0]);
                    range = (Microsoft.Office.Interop.Excel.Range)dataSheet.Cells[(int)rowIndex[i], NameColIndex];
                    string Name = GetExcelRangeValue(range);


                    // The expression is evaluated in integer arithmetic before it is stored in the
                    // float. For example, row 1 of 3 gives 100 / 3 = 33, and row 3 of 3 gives 100.
                    progress = (i + 1) * 100 / rowCount;
                    ReportProgress(backgroundWorker, System.Convert.ToInt16(progress), Utils.GetMessage("Message_00004") + " " + oldEmail, Utils.GetMessage("Message_00005") + " (" + (i + 1).ToString() + "/" + rowCount.ToString() + ")", bar);

                    try
                    {
                        // Only SurveyType.New sends the full survey with a template copy. Every
                        // other type takes the plain email path, which uses the survey's subject
                        // and attachments.
                        if (oSurvey.SurveyType == SurveyType.New)
                        {
                            SendExcelOneRow((int)rowIndex[i], (XmlDocument)templeteDef.Clone()
                            , oldEmail, config, outlookApplication, session, oSurvey.Anonymous
                            , configSheet, dataSheet, info);
                        }
                        else
                        {
                            SendExcelOneRowEmail((int)rowIndex[i],
                                announceBody,
                                oldEmail,
                                Name, oSurvey.Subject,
                                oSurvey.Attachments, config, outlookApplication, session);
                        }

                        // The status column is written only after the send call returns without
                        // throwing, so a failed row keeps its previous status cell.
                        range = configSheet.get_Range("C23", Missing.Value);
                        string Col23 = GetExcelRangeValue(range);
                        int StatusColIndex = System.Convert.ToInt16(Col23.Split(':')[0]);
                        range = (Microsoft.Office.Interop.Excel.Range)dataSheet.Cells[(int)rowIndex[i], StatusColIndex];
                        Utils.SetRangeVaule2(range, System.DateTime.Now.ToString(DateTimeFormatInfo.CurrentInfo));
                        // Keys are worksheet row numbers. A row number repeated in rowIndex would
                        // throw here and drop into the failure branch, where Add can throw again.
                        // The value joins name, address and the stamped time (as the cell shows it)
                        // with the literal two-character text backslash-zero, not a NUL character.
                        dicSuccess.Add((int)rowIndex[i], Name + "\\0" + oldEmail + "\\0" + range.Text);

                        // This pause runs only after a row is sent successfully: one second per
                        // pass, so an interval of 3 waits 3 seconds. Cancellation is checked
                        // before each sleep, which ends the wait early, and the next row's check
                        // then stops the whole run.
                        for (int j = 1; j <= intervalMilliSec; j++)
                        {
                            if (backgroundWorker.CancellationPending)
                            {
                                break;
                            }

                            Thread.Sleep(1000);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A failed row stores the exception message where a successful row stores
                        // the stamped time, separated by the same literal backslash-zero text.
                        dicFail.Add((int)rowIndex[i], Name + "\\0" + oldEmail + "\\0" + ex.Message);
                    }
                }

                // This cleanup uses the same condition as the setup. SyncObjects is 1-based, so
                // index 1 is the first send/receive group; it is started before logging off and
                // the objects are released.
                if (mailMode == (int)MailModeConfig.Redemption || oSurvey.SurveyType == SurveyType.Announcement)
                {
                    try
                    {
                        objSyncObject = outlookNameSpace.SyncObjects[1];
                        ((Microsoft.Office.Interop.Outlook.SyncObject)objSyncObject).Start();
                        Utils.DisposeObject(objSyncObject);
                    }
                    catch { }

                    try
                    {
                        outlookNameSpace.Logoff();
                    }
                    catch
                    { }

                    Utils.DisposeObject(outlookNameSpace);
                    Utils.DisposeObject(outlookApplication);

                    Utils.LogoffSession(session);
                }

                // After a cancel, rows already sent stay in dicSuccess and are still reported by
                // the completion handler, but the survey is not marked as sent.
                if (e.Cancel)
                {
                    return;
                }

                // This is reached whenever the loop finishes without cancellation, including the
                // case where every row failed.
                RosterSystem.UpdateSurveyIsSendByID(surveyMeta.SurveyID);
            }
            catch (System.Exception ex)
            {
                // Errors outside the per-row try end the run. The dictionaries collected so far
                // are still passed on by the finally block.
                Utils.ShowError(ex);
            }
            finally
            {
                // The result is filed under workerId for backgroundWorker_RunWorkerCompletedSend.
                // Fields not assigned before an early failure stay null.
                SendReplyResult result = new SendReplyResult();
                result.DicFail = dicFail;
                result.DicSuccess = dicSuccess;
                result.Workbook = oActiveWorkbook;
                result.SurveyMeta = surveyMeta;
                result.WorkerId = workerId;
                result.Bar = bar;

                mSendReplyResultManager.AddResult(workerId, result);
                RecoverButtonStatus();
                // This final report uses the overload without subject or counter text, so it moves
                // the bar to 100 without supplying new text.
                ReportProgress(backgroundWorker, 100, bar);
                mSendingCount--;
            }
        }


        /// <summary>
        /// Collects replies into the active workbook. It unprotects the data sheet, reads replies
        /// from Outlook and then from the Google source into one pair of dictionaries, and protects
        /// the sheet again. The finally block stores the result, restores screen updating, saves
        /// and reports 100 percent.
        /// </summary>
        private void backgroundWorker_DoWorkReceive(Object sender, DoWorkEventArgs e)
        {
            SendReplySurveyInfo info = (SendReplySurveyInfo)e.Argument;
            frmProgressBar bar = info.Bar;
            string workerID = info.WorkerID;
            // The workbook is whichever one is active when the worker starts, not one carried in
            // the SendReplySurveyInfo argument.
            Workbook oWorkbook = mobjExcelApplication.ActiveWorkbook;
            Dictionary<int, string> dicFail = null;
            Dictionary<int, string> dicSuccess = null;

            try
            {
                DisableButtonStatus();

                invokeControl.Invoke(new delegateShowProgress(ShowProgress), bar);

                Utils.SetCurrnetThreadCulture();
                // Counts running receive jobs; the finally block decrements it.
                mAnalyingCount++;

                Microsoft.Office.Interop.Excel.Worksheet dataSheet = GetDataSheet(oWorkbook);
                Microsoft.Office.Interop.Excel.Worksheet configSheet = GetConfigSheet(oWorkbook);

                dicFail = new Dictionary<int, string>();
                dicSuccess = new Dictionary<int, string>();
                // Screen updating is switched off while the data sheet is unprotected and changed.
                // The finally block switches it back on even if something throws, and the catch
                // protects the sheet again before the workbook is saved.
                mobjExcelApplication.ScreenUpdating = false;
                UnprotectERLDataSheet(dataSheet);

                // Both sources add to the same dicFail and dicSuccess, so a row key added by the
                // Outlook pass and again by the Google pass would throw from Dictionary.Add.
                UpdateTextFormatFromOutlook(configSheet, dicFail, dicSuccess);
                UpdateFromGoogleApp(dicFail, dicSuccess);

                ProtectERLDataSheet(dataSheet);
            }
            catch (System.Exception ex)
            {
                // Re-protecting is tried on its own, with its errors ignored, so the original
                // exception is the one shown.
                try
                {
                    ProtectERLDataSheet(GetDataSheet(oWorkbook));
                }
                catch
                { }
                Utils.ShowError(ex);
            }
            finally
            {
                SendReplyResult result = new SendReplyResult();
                result.DicFail = dicFail;
                result.DicSuccess = dicSuccess;
                result.Workbook = oWorkbook;
                result.Bar = bar;

                // The result is stored before the save, so a failed save does not keep the
                // completion handler from finding it.
                mSendReplyResultManager.AddResult(workerID, result);
                RecoverButtonStatus();
                mobjExcelApplication.ScreenUpdating = true;
                try
                {
                    oWorkbook.Save();
                }
                catch
                { }

                try
                {
                    // The worker lookup and the final report are inside a try, so a missing worker
                    // does not keep mAnalyingCount from being decremented.
                    BackgroundWorker backgroundWorker = mThreadingManager.FindWorkerById(workerID);
                    ReportProgress(backgroundWorker, 100, bar);
                }
                catch
                { }

                mAnalyingCount--;
            }
        }

        /// <summary>
        /// Updates the progress form named in the report's ProgressStatus, so several running jobs
        /// can each drive their own bar. Reports without a user state are ignored.
        /// </summary>
        private void backgroundWorker_ProgressChanged(Object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState != null)
                {
                    ProgressStatus status = new ProgressStatus();
                    if (e.UserState is ProgressStatus)
                    {
                        status = (ProgressStatus)e.UserState;
                    }

                    frmProgressBar bar = status.Bar;
                    // Title receives the subject line and Progress receives the counter text, such
                    // as "(2/5)" after the message prefix.
                    bar.Value = e.ProgressPercentage;
                    bar.Title = status.Subject;
                    bar.Progress = status.Progress;
                }
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }


        /// <summary>
        /// Finishes a send job. It fetches the stored result by the worker's ID, closes the bar,
        /// and writes the sent or failed status text into column 1 of each recorded row. It marks
        /// the survey metadata as sent, saves, and shows the result dialog when logging is enabled.
        /// </summary>
        private void backgroundWorker_RunWorkerCompletedSend(Object sender, RunWorkerCompletedEventArgs e)
        {
            string workerId = "";
            try
            {
                // sender is the finished BackgroundWorker, and the reverse lookup gives back the
                // ID the DoWork handler used for storing its result.
                workerId = mThreadingManager.FindWorkerIdByValue((BackgroundWorker)sender);
                SendReplyResult result = (SendReplyResult)mSendReplyResultManager.FindResultById(workerId);
                Dictionary<int, string> dicFail = result.DicFail;
                Dictionary<int, string> dicSuccess = result.DicSuccess;
                Microsoft.Office.Interop.Excel.Worksheet worksheet = GetDataSheet(result.Workbook);
                SurveyMetaInfor surveyMeta = result.SurveyMeta;

                CloseProgressbar(result.Bar);

                string doneStatus = Utils.GetMessage("Roster_Status_Sent");
                string failStatus = Utils.GetMessage("Roster_Status_SendFailed");

                Microsoft.Office.Interop.Excel.Range range = null;
                foreach (KeyValuePair<int, string> item in dicSuccess)
                {
                    try
                    {
                        // Each status cell is written in its own try, so one bad row does not stop
                        // the rest from being marked.
                        range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[item.Key, 1];
                        Utils.SetRangeVaule2(range, doneStatus);
                    }
                    catch { }
                }

                foreach (KeyValuePair<int, string> item in dicFail)
                {
                    try
                    {
                        range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[item.Key, 1];
                        Utils.SetRangeVaule2(range, failStatus);
                    }
                    catch { }
                }

                // The metadata flag and keyword change only when at least one row succeeded. A run
                // where every row failed leaves them as they were.
                if (dicSuccess.Count > 0)
                {
                    surveyMeta.IsSend = true;
                    surveyMeta.UpdateKeyword();
                }

                try
                {
                    result.Workbook.Save();
                }
                catch { }

                // The result dialog appears only when something was attempted and IsShowLog allows
                // it.
                if (dicSuccess.Count > 0 || dicFail.Count > 0)
                {
                    if (IsShowLog())
                    {
                        frmResult dlg = new frmResult();
                        dlg.Display(dicSuccess, dicFail);
                    }
                }

                // A full collection, followed by waiting for pending finalizers, runs finalizers
                // of the objects this job no longer references before the handler returns.
                GC.Collect();
                GC.WaitForPendingFinalizers();

            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                // Both entries are removed even after an error, each in its own try. If the ID
                // lookup failed, workerId is still the empty string.
                try
                {
                    mThreadingManager.RemoveWorker(workerId);
                }
                catch
                { }

                try
                {
                    mSendReplyResultManager.RemoveResult(workerId);
                }
                catch
                { }
            }
        }


        /// <summary>
        /// Finishes a receive job the same way the send handler does, but with received and
        /// receive-failed status texts. If neither dictionary has an entry, it shows an information
        /// message and writes no cells; the workbook is still saved.
        /// </summary>
        private void backgroundWorker_RunWorkerCompletedReceiveReply(Object sender, RunWorkerCompletedEventArgs e)
        {
            string workerId = "";
            try
            {
                workerId = mThreadingManager.FindWorkerIdByValue((BackgroundWorker)sender);
                SendReplyResult result = (SendReplyResult)mSendReplyResultManager.FindResultById(workerId);
                Dictionary<int, string> dicFail = result.DicFail;
                Dictionary<int, string> dicSuccess = result.DicSuccess;
                Microsoft.Office.Interop.Excel.Worksheet worksheet = GetDataSheet(result.Workbook);
                CloseProgressbar(result.Bar);

                string doneStatus = Utils.GetMessage("Roster_Status_Received");
                string failStatus = Utils.GetMessage("Roster_Status_ReceiveFailed");

                if (dicSuccess.Count == 0 && dicFail.Count == 0)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0008"));
                }
                else
                {
                    Microsoft.Office.Interop.Excel.Range range = null;
                    foreach (KeyValuePair<int, string> item in dicSuccess)
                    {
                        try
                        {
                            range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[item.Key, 1];
                            Utils.SetRangeVaule2(range, doneStatus);
                        }
                        catch { }
                    }

                    foreach (KeyValuePair<int, string> item in dicFail)
                    {
                        try
                        {
                            range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[item.Key, 1];
                            Utils.SetRangeVaule2(range, failStatus);
                        }
                        catch { }
                    }


                    if (IsShowLog())
                    {
                        frmResult dlg = new frmResult();
                        dlg.Display(dicSuccess, dicFail);
                    }
                }

                try
                {
                    result.Workbook.Save();
                }
                catch { }

                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                try
                {
                    mThreadingManager.RemoveWorker(workerId);
                }
                catch
                { }

                try
                {
                    mSendReplyResultManager.RemoveResult(workerId);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Packs the subject, counter text and target form into a ProgressStatus for
        /// backgroundWorker_ProgressChanged. BackgroundWorker.ReportProgress throws
        /// InvalidOperationException if the worker was not set to report progress.
        /// </summary>
        private void ReportProgress(BackgroundWorker backgroundWorker, int percent, string subject, string progress, frmProgressBar bar)
        {
            ProgressStatus status = new ProgressStatus();
            status.Subject = subject;
            status.Progress = progress;
            status.Bar = bar;
            backgroundWorker.ReportProgress(percent, status);
        }

        /// <summary>
        /// Carries only the target form. It is used for the final 100 percent report, where no text
        /// is supplied.
        /// </summary>
        private void ReportProgress(BackgroundWorker backgroundWorker, int percent, frmProgressBar bar)
        {
            ProgressStatus status = new ProgressStatus();
            status.Bar = bar;
            backgroundWorker.ReportProgress(percent, status);
        }

        /// <summary>
        /// Shows or hides the activation and purchase menu items from the cached mIsActived flag.
        /// The major version comes from the first two characters of the version string, so "11.0"
        /// gives 11 and uses the command bar path. Any error is ignored.
        /// </summary>
        private void EnableMenuByActived()
        {
            try
            {
                if (System.Convert.ToInt32(mobjExcelApplication.Version.Substring(0, 2)) <= 11)
                {
                    menuProductActivation.Visible = (!mIsActived);
                    menuBuy.Visible = (!mIsActived);
                }
                else
                {
                    // On ribbon versions, Invalidate makes Office query the ribbon callbacks
                    // again, so controls that depend on activation are refreshed there.
                    m_Ribbon.Invalidate();
                }
            }
            catch
            { }

        }


        /// <summary>
        /// Reapplies localized texts after a language change. On versions up to 11 it resets every
        /// command bar menu and toolbar caption from resource messages; on every version it then
        /// updates the active workbook's survey language.
        /// </summary>
        private void ReloadAddinMenuResource()
        {
            if (System.Convert.ToInt32(mobjExcelApplication.Version.Substring(0, 2)) <= 11)
            {
                menuVELRADOR.Caption = Utils.GetMessage("MT_0035");
                menuNew.Caption = Utils.GetMessage("MT_0013");
                menuSend.Caption = Utils.GetMessage("MT_0014");
                menuEdit.Caption = Utils.GetMessage("MT_0095");
                menuUpdateTemplate.Caption = Utils.GetMessage("menu_UpdateTemplate");
                menuSystemMemberManage.Caption = Utils.GetMessage("MT_0015");
                menuReceiveReply.Caption = Utils.GetMessage("MT_0019");
                menuSummaryReport.Caption = Utils.GetMessage("menu_SummaryReport");
                menuSummaryReportPie.Caption = Utils.GetMessage("menu_SummaryReport_Pie");
                menuSummaryReportColumn.Caption = Utils.GetMessage("menu_SummaryReport_Column");
                menuConfig.Caption = Utils.GetMessage("MT_0020");
                menuTellAFriend.Caption = Utils.GetMessage("MT_0037");
                menuBuy.Caption = Utils.GetMessage("MT_0038");
                menuProductActivation.Caption = Utils.GetMessage("MT_0036");
                menuHelp.Caption = Utils.GetMessage("MT_0039");
                menuAbout.Caption = Utils.GetMessage("MT_0040");

                toolBar.NameLocal = Utils.GetMessage("toolBar");
                toolBarNew.Caption = Utils.GetMessage("MT_0013");
                toolBarNew.TooltipText = Utils.GetMessage("MT_0013");
                toolBarEdit.Caption = Utils.GetMessage("MT_0095");
                toolBarEdit.TooltipText = Utils.GetMessage("MT_0095");
                toolBarUpdateTemplate.Caption = Utils.GetMessage("toolBar_UpdateTemplate");
                toolBarUpdateTemplate.TooltipText = Utils.GetMessage("toolBar_UpdateTemplate");
                toolBarSend.Caption = Utils.GetMessage("MT_0014");
                toolBarSend.TooltipText = Utils.GetMessage("MT_0014");
                toolBarReply.Caption = Utils.GetMessage("MT_0019");
                toolBarReply.TooltipText = Utils.GetMessage("MT_0019");
                toolBarSummaryReport.Caption = Utils.GetMessage("toolBar_SummaryReport");
                toolBarSummaryReport.TooltipText = Utils.GetMessage("toolBar_SummaryReport");
                toolBarSummaryReportPie.Caption = Utils.GetMessage("toolBar_SummaryReport_Pie");
                toolBarSummaryReportPie.TooltipText = Utils.GetMessage("toolBar_SummaryReport_Pie");
                toolBarSummaryReportColumn.Caption = Utils.GetMessage("toolBar_SummaryReport_Column");
                toolBarSummaryReportColumn.TooltipText = Utils.GetMessage("toolBar_SummaryReport_Column");
            }

            // This runs on ribbon versions too, where no captions are reset here.
            ChangeSurveyLanguage(mobjExcelApplication.ActiveWorkbook);
        }



        /// <summary>
        /// Like the other menu handlers below, it runs one action and passes any exception to
        /// Utils.ShowError; CancelDefault is left unchanged.
        /// </summary>
        private void menuEdit_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                EditSurvey();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuUpdateTemplate_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                PublishTemplate();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuAddMember_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // With no workbook open, the click does nothing.
                if (mobjExcelApplication.ActiveWorkbook == null)
                {
                    return;
                }
                AddSystemMember();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuServeyManager_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
        }

        private void menuSend_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                Send();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }


        private void menuNew_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                NewSurvey();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Opens the configuration dialog and reacts to what changed in it. The culture is read
        /// before the dialog opens and compared afterwards; the captions are reloaded only if it
        /// differs.
        /// </summary>
        private void menuConfig_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string culture = Utils.GetCurrentCultureLanguage();

                frmConfig config = new frmConfig();
                // RestartExcel is set for versions above 11, where captions come from the ribbon
                // markup built by GetCustomUI rather than from the command bar captions that
                // ReloadAddinMenuResource sets.
                config.RestartExcel = (System.Convert.ToInt32(mobjExcelApplication.Version.Substring(0, 2)) > 11);
                config.ShowDialog();

                if (!Utils.GetAddinStatus())
                {
                    // Setting Connect to false on the COM add-in instance unloads the add-in. The
                    // return also skips reloading the captions.
                    mobjAddInInstance.Connect = false;
                    return;
                }

                if (culture != Utils.GetCurrentCultureLanguage())
                {
                    ReloadAddinMenuResource();
                }
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuTellAFriend_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string emailBody = Utils.GetMessage("MT_0041");
                // A new Outlook instance builds a draft mail that is displayed non-modally and
                // left for the user to send.
                Microsoft.Office.Interop.Outlook.Application app = new Microsoft.Office.Interop.Outlook.ApplicationClass();
                Microsoft.Office.Interop.Outlook.MailItem mailItem = app.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;
                mailItem.Subject = Utils.GetMessage("tellFriendSubject");
                mailItem.HTMLBody = emailBody;
                mailItem.Display(false);
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuBuy_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                Utils.BuyNow();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Runs product activation with the installed DLL path, the edition and a registry path. It
        /// then checks the activation state again and refreshes the menus only if activation
        /// succeeded.
        /// </summary>
        private void menuProductActivation_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string activex = Utils.GetInstallDIR() + "LormeTix.dll";
                string chmFileName = Utils.GetEdition();
                string regPath = "Software\\KM Sciences\\BelraTec";
                ZenmeNex.EasyLinkMail.Active.ActiveClass.ActiveProduct(activex, chmFileName, regPath);
                mIsActived = Utils.CheckIsActived();
                if (mIsActived)
                {
                    EnableMenuByActived();
                    // DoEvents lets pending window messages run, so the menu changes are processed
                    // before the handler returns.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuReceiveReply_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                PrecessReply();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuHelp_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                Utils.OpenHelp();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuAbout_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                frmAbout about = new frmAbout();
                about.Show(false, Utils.GetVersion());
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuSummaryReportPie_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                SummaryReport(Microsoft.Office.Interop.Excel.XlChartType.xl3DPie);
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void menuSummaryReportColumn_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                SummaryReport(Microsoft.Office.Interop.Excel.XlChartType.xlColumnClustered);
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }


        /// <summary>
        /// Returns true at once when activation is already cached; otherwise it checks again and
        /// refreshes the menus the first time the check succeeds. Once mIsActived is true, this
        /// method never sets it back to false.
        /// </summary>
        private bool CheckActivedAndExpired()
        {
            if (mIsActived)
            {
                return true;
            }

            mIsActived = Utils.CheckIsActived();
            if (mIsActived)
            {
                EnableMenuByActived();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Draws a summary chart of the given type for the active workbook. It first rebuilds the
        /// shared mobjServey field from that workbook's template, so later users of the field see
        /// this survey. Announcement surveys get a message instead of a chart.
        /// </summary>
        private void SummaryReport(Microsoft.Office.Interop.Excel.XlChartType aChartType)
        {
            Workbook oWorkbook = mobjExcelApplication.ActiveWorkbook;
            if (oWorkbook == null)
            {
                return;
            }

            mobjServey = CreateServeyFromTemplete(oWorkbook);

            if (mobjServey.SurveyType == SurveyType.Announcement)
            {
                Utils.ShowMessageInformation(Utils.GetMessage("MT_Announcement_Report"));
                return;
            }

            try
            {
                // The finally block restores screen updating even when drawing the chart throws.
                // That exception still propagates to the menu handler, and the save is skipped.
                mobjExcelApplication.ScreenUpdating = false;
                mobjServey.SummaryReport(oWorkbook, aChartType);
            }
            finally
            {
                mobjExcelApplication.ScreenUpdating = true;
            }

            try
            {
                oWorkbook.Save();
            }
            catch { }

        }

        private void DeleteExcelColumn(Microsoft.Office.Interop.Excel.Worksheet aobjWorksheet, string astrColumnName)
        {
            // Columns are deleted while the loop walks forward and UsedRange is reread on every
            // pass. After a delete, the column to its right moves into index i, so i is tested
            // again.
            for (int i = 1; i <= aobjWorksheet.UsedRange.Columns.Count; i++)
            {
                // Only row 1 is compared, by exact text. A match removes every column covered by
                // that header cell's merge area.
                Microsoft.Office.Interop.Excel.Range range = (Microsoft.Office.Interop.Excel.Range)aobjWorksheet.Cells[1, i];
                if (GetExcelRangeValue(range) == astrColumnName)
                {
                    range.MergeArea.EntireColumn.Delete(Missing.Value);
                    i--;
                }
            }
        }


        #region IRibbonExtensibility Members

        /// <summary>
        /// Builds the ribbon XML for Excel 12 and later; older versions get an empty string. The
        /// RibbonX resource's "MT_" tokens and numbered brace placeholders are replaced with
        /// localized messages.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            string retResult = "";
            if (System.Convert.ToInt32(mobjExcelApplication.Version.Substring(0, 2)) >= 12)
            {
                retResult = LormeTix.Properties.Resources.RibbonX;
                retResult = retResult.Replace("MT_0148", Utils.GetMessage("MT_0148"));
                retResult = retResult.Replace("{0}", Utils.GetMessage("MT_0134"));
                retResult = retResult.Replace("{1}", Utils.GetMessage("MT_0135"));
                retResult = retResult.Replace("{2}", Utils.GetMessage("MT_0136"));
                retResult = retResult.Replace("{3}", Utils.GetMessage("MT_0137"));
                retResult = retResult.Replace("{5}", Utils.GetMessage("MT_0139"));
                retResult = retResult.Replace("{6}", Utils.GetMessage("MT_0140"));
                retResult = retResult.Replace("{7}", Utils.GetMessage("MT_0141"));
                retResult = retResult.Replace("{8}", Utils.GetMessage("MT_0142"));
                retResult = retResult.Replace("{9}", Utils.GetMessage("MT_0143"));
                // "{10}" through "{13}" are separate tokens from "{1}", because "{1}" needs the
                // closing brace right after the digit, so replacing "{1}" earlier does not touch
                // them.
                retResult = retResult.Replace("{10}", Utils.GetMessage("MT_0144"));
                retResult = retResult.Replace("{11}", Utils.GetMessage("MT_0145"));
                retResult = retResult.Replace("{12}", Utils.GetMessage("MT_0146"));
                retResult = retResult.Replace("{13}", Utils.GetMessage("MT_0147"));
                retResult = retResult.Replace("MT_0150", Utils.GetMessage("MT_0150"));
                retResult = retResult.Replace("MT_0149", Utils.GetMessage("MT_0149"));
                retResult = retResult.Replace("{14}", Utils.GetMessage("MT_0158"));
            }
            return retResult;
        }

        /// <summary>
        /// Office calls this when the ribbon loads. The stored reference is what
        /// EnableMenuByActived invalidates later.
        /// </summary>
        public void OnLoadCustomUI(LormeTix.OfficeRibbon.IRibbonUI ribbon)
        {
            m_Ribbon = ribbon;
        }


        #endregion




    }
}
