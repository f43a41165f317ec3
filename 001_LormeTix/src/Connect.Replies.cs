/*
 * Brings survey replies into the Excel data sheet, and also handles mail sending, send checks,
 * button state and background workers. Replies come either from the Outlook parser or, page by
 * page, from a web service. Both paths hand AnalyseRequest a SurveyList XML fragment.
 * AnalyseRequest finds the responder's row by email, or appends a new one, and passes the answer
 * text to one of two decoders. The decoders find answer columns by comparing an MD5 of each row-1
 * header with the hashes in the reply, and they read each header's type from the field list XML
 * kept in config cell C36. Column positions come from config cells whose text starts with a column
 * number and a colon.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.IO.Compression;
using System.Web;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Resources;
using System.Diagnostics;
using System.ComponentModel;
using System.Globalization;

using Extensibility;

// Core Office
using Microsoft.Office.Core;
using CommandBarButton = Microsoft.Office.Core.CommandBarButton;
using Outlook = Microsoft.Office.Interop.Outlook;

using Excel = Microsoft.Office.Interop.Excel;
using stdole;
using DevComponents.DotNetBar;
using LormeTix.OfficeRibbon;
using Microsoft.Win32;
using Redemption;

namespace LormeTix
{
	public partial class Connect : Extensibility.IDTExtensibility2, OfficeRibbon.IRibbonExtensibility
	{
        #region Internal Methods
        /// <summary>
        /// Merges each SurveyList child (MemberEmail, CreateDate, Answer) into the data sheet. It
        /// records one entry per row in dicSuccess or dicFail, and each entry joins the old row id,
        /// the email and either the time or the error text. It returns quietly when there is no
        /// data sheet, the XML is empty or the list has no children.
        /// </summary>
        private void AnalyseRequest(string xml, bool blnGoogleApp, Dictionary<int, string> dicFail, Dictionary<int, string> dicSuccess)
        {
            if (this.mobjDataSheet == null)
            {
                return;
            }

            if (xml.Length == 0)
            {
                return;
            }

            Microsoft.Office.Interop.Excel.Range rng;

            // Parse the xml message
            XmlDocument xmlMessage = new XmlDocument();            
            xmlMessage.LoadXml(xml);
            // SelectSingleNode with a plain name searches only the document's children, so
            // SurveyList must be the root element, which both callers ensure by passing the node's
            // OuterXml.
            XmlNodeList surveyNodeList = xmlMessage.SelectSingleNode("SurveyList").ChildNodes;
            if (surveyNodeList.Count == 0)
            {
                return;
            }
            //Get config Value:
            int responderIndex,replyDateTimeIndex,replyIdxIndex,updateTimeIndex;            
            // Each of these config cells holds text such as "5:..." and only the part before the
            // first colon is used, so that text gives column 5; a cell without a leading number
            // makes Convert throw.
            rng = this.mobjConfig.get_Range("C22", System.Reflection.Missing.Value);
            string configValue = GetExcelRangeValue(rng);
            replyIdxIndex = Convert.ToInt16(configValue.Split(':')[0]);
            rng = this.mobjConfig.get_Range("C19", System.Reflection.Missing.Value);
            configValue = GetExcelRangeValue(rng);
            responderIndex = Convert.ToInt16(configValue.Split(':')[0]);
            rng = this.mobjConfig.get_Range("C24", System.Reflection.Missing.Value);
            configValue = GetExcelRangeValue(rng);
            replyDateTimeIndex = Convert.ToInt16(configValue.Split(':')[0]);
            rng = this.mobjConfig.get_Range("C25", System.Reflection.Missing.Value);
            configValue = GetExcelRangeValue(rng);
            updateTimeIndex = Convert.ToInt16(configValue.Split(':')[0]);

            //Get member table
            Hashtable hMemberEmail = new Hashtable();
            // Rows 1 and 2 are headers. emailRowIndex ends as the last row holding a string email,
            // and new responders are appended below it.
            int emailRowIndex = 2;
            rng = mobjDataSheet.get_Range(mobjDataSheet.Cells[1, responderIndex],
                                mobjDataSheet.Cells[mobjDataSheet.UsedRange.Rows.Count, responderIndex]);
            // For a one-column range Value2 is a 1-based two-dimensional array, so Length equals
            // the row count and GetValue(rowNum, 1) reads row rowNum.
            System.Array myvalues = (System.Array)rng.Value2;
            for (int rowNum = 3; rowNum <= myvalues.Length; rowNum++)
            {
                string memberEmail = myvalues.GetValue(rowNum, 1) as string;
                if (memberEmail != null)
                {
                    emailRowIndex = rowNum;
                    memberEmail = memberEmail.ToLower();
                    // Emails are keyed in lower case and only the first row is kept for a
                    // duplicate, so later rows with the same address are never updated.
                    if (!hMemberEmail.ContainsKey(memberEmail))
                    {
                        hMemberEmail.Add(memberEmail, rowNum);
                    }

                }
            }

            bool modeReply = true;

            // The message text is split on ';'. Element 0 is used for web service replies and
            // element 1 for Outlook replies.
            string strUnsubscribedSurveyUserEmail = Utils.GetMessage("MT_0115");
            string[] strUnsubscribedSurveyUserEmailList = strUnsubscribedSurveyUserEmail.Split(';');
            
            //Foreach response, update matching
            foreach (XmlNode xmlSurvey in surveyNodeList)
            {
                // Replies with an empty email are skipped without a success or fail entry.
                string xmlsurveyEmail = xmlSurvey.SelectSingleNode("MemberEmail").InnerText.ToLower();
                if (xmlsurveyEmail.Length == 0)
                {
                    continue;
                }

                // find the row
                int row = 0;
                if (hMemberEmail.ContainsKey(xmlsurveyEmail))
                {
                    row = (int)hMemberEmail[xmlsurveyEmail];
                }
                else
                {
                    if (!modeReply)
                    {
                        continue;
                    }
                    // An unknown responder gets the next row after the last known email. It is
                    // added to the table so that a second reply from the same address reuses this
                    // row.
                    emailRowIndex++;
                    row = emailRowIndex;

                    //set email
                    rng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[row, responderIndex];
                    rng.Value2 = xmlsurveyEmail;

                    //set ERMID
                    string[] items = xmlsurveyEmail.Split(new string[]{"@"},StringSplitOptions.None);
                    string ermid = items[0];
                    rng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[row, replyIdxIndex];
                    rng.Value2 = ermid;

                    //Set subscription status if AnonymousEmail
                    if (!System.Text.RegularExpressions.Regex.IsMatch(xmlsurveyEmail, @"\s*Anonymous\S+@\S+", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {
                        // Reached only for addresses that don't match the Anonymous pattern. The
                        // chosen status text goes into the column configured in C25.
                        string status;
                        if (blnGoogleApp)
                        {
                            status = strUnsubscribedSurveyUserEmailList[0];
                        }
                        else
                        {
                            status = strUnsubscribedSurveyUserEmailList[1];
                        }

                        rng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[row, updateTimeIndex];
                        rng.Value2 = status;
                    }

                    hMemberEmail.Add(xmlsurveyEmail, row);
                }

                rng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[row, replyIdxIndex];
                // The id is read before any update, so the result entry shows the value the row
                // had when processing began.
                string old = GetExcelRangeValue(rng);

                try
                {
                    //check response time
                    string repTime = xmlSurvey.SelectSingleNode("CreateDate").InnerText;
                    // CreateDate is parsed with invariant culture and converted to local time. The
                    // previous stored time below is the Excel date that the cell made of the text
                    // written with CurrentInfo.
                    DateTime localTime = Convert.ToDateTime(repTime, DateTimeFormatInfo.InvariantInfo);
                    // CreateDate is parsed as invariant text, so ToLocalTime shifts it only when
                    // the parsed kind is not already local.
                    localTime = localTime.ToLocalTime();

                    string localTimeString = localTime.ToString(DateTimeFormatInfo.CurrentInfo);


                    //check oldtime
                    rng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[row, replyDateTimeIndex];
                    string oldTime = GetExcelRangeValue(rng);
                    bool canUpdate = true;
                    if (oldTime.Length != 0)
                    {
                        try
                        {
                            // Excel may have turned the earlier written text into a date serial,
                            // which Value2 returns as a double. Otherwise the stored text is
                            // parsed with the current culture. A value that can't be read leaves
                            // canUpdate true.
                            DateTime oldDate = rng.Value2 is double oldSerial ? DateTime.FromOADate(oldSerial) : Convert.ToDateTime(oldTime);
                            // An older reply never overwrites a newer one. Equal times still
                            // update, so a reply that is fetched again is applied again.
                            if (localTime < oldDate)
                            {
                                canUpdate = false;
                            }
                        }
                        catch
                        {
                        }
                    }

                    if (canUpdate)
                    {
                        // Web service answers use the quoted-pair format, and Outlook answers use
                        // the '&'-separated hash=value format.
                        if (blnGoogleApp)
                        {
                            this.UpdateAnswerToDataSheet(xmlSurvey.SelectSingleNode("Answer").InnerText, row);
                        }
                        else
                        {
                            this.UpdateOutlookAnswerToDataSheet(xmlSurvey.SelectSingleNode("Answer").InnerText, row);
                        }

                        // The time is written only after the answers, so an exception while
                        // decoding leaves the earlier time in place and the row is reported in
                        // dicFail.
                        rng.Value2 = localTimeString;
                    }

                    //Add to result list
                    if (!dicSuccess.ContainsKey(row))
                    {
                        // The separator is the two characters backslash and zero, not a NUL
                        // character. Only the first outcome for a row is kept.
                        dicSuccess.Add(row, old + @"\0" + xmlsurveyEmail + @"\0" + localTimeString);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the block, such as a missing CreateDate or Answer node,
                    // lands here with its message.
                    if (!dicFail.ContainsKey(row))
                    {
                        dicFail.Add(row, old + @"\0" + xmlsurveyEmail + @"\0" + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Decodes text of the form "hash=answer&amp;hash=answer", where "\0" inside an answer
        /// stands for '='. It first blanks every answer cell of the row, from the column after the
        /// one in C20 up to the last used column.
        /// </summary>
        private void UpdateOutlookAnswerToDataSheet(string text, int row)
        {            
            Microsoft.Office.Interop.Excel.Range rng;
            rng = this.mobjConfig.get_Range("C20", System.Reflection.Missing.Value);
            string configValue = GetExcelRangeValue(rng);
            int replyFileIndex = Convert.ToInt16(configValue.Split(':')[0]);

            // Empty segments from doubled or trailing '&' are dropped. A segment without '=' makes
            // change[1] throw, which AnalyseRequest reports as a failure.
            string[] matchs = text.Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = replyFileIndex + 1; i <= this.mobjDataSheet.UsedRange.Columns.Count; i++)
            {
                //Clear All columns
                Excel.Range objCell;
                objCell = (Excel.Range)mobjDataSheet.Cells[row, i];
                objCell.Value2 = "";
            }

            for (int j = 0; j < matchs.Length; j++)
            {
                string[] change = matchs[j].Split('=');
                for (int i = replyFileIndex + 1; i <= this.mobjDataSheet.UsedRange.Columns.Count; i++)
                {
                    rng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[1, i];
                    string sValue = GetExcelRangeValue(rng);
                    // GetFieldType reloads the C36 XML on every call, so this runs once per header
                    // column for each pair. Columns whose header is not a known field, including
                    // the blank inner cells of a merge, are skipped.
                    string fieldType = GetFieldType(sValue);
                    if (fieldType.Length != 0)
                    {
                        // The hash is taken over the header text in the system default encoding,
                        // so it matches the reply only when the sender hashed the same bytes.
                        string md5 = Utils.CreateMd5(Encoding.Default.GetBytes(sValue));

                        if (fieldType != "Multiple Selection")
                        {
                            if (md5 != change[0])
                            {
                                continue;
                            }

                            //update value
                            string answer = change[1].Replace(@"\0", "=");
                            // Windows line breaks become "\n", which is the line break Excel uses
                            // inside a cell.
                            answer = answer.Replace("\r\n", "\n");

                            // A date is tried first in the current culture and then in the
                            // invariant culture. If both fail, the raw text is kept.
                            if (fieldType == "Date")
                            {
                                try
                                {
                                    DateTime date = Convert.ToDateTime(answer, DateTimeFormatInfo.CurrentInfo);
                                    answer = date.ToShortDateString();
                                }
                                catch
                                {
                                    try
                                    {
                                        answer = Convert.ToDateTime(answer, DateTimeFormatInfo.InvariantInfo).ToShortDateString();
                                    }
                                    catch { }
                                }
                            }

                            Excel.Range answerRng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[row, i];
                            SetDataSheetAnswerRangeValue(answerRng, answer);
                            AdjustDataSheetAnswerColumnWidth(answerRng, answer.Length);
                            // Only the first header with a matching hash takes the value, and then
                            // the next pair is handled.
                            break;
                        }
                        else
                        {
                            // A multiple selection header is merged across its option columns, and
                            // row 2 holds each option's label. The pair's answer is compared with
                            // those labels.
                            if (md5 == change[0])
                            {

                                string answer = change[1].Replace(@"\0", "=");

                                // rng is the row-1 header cell, so MergeArea.Cells.Count is the
                                // number of option columns starting at i.
                                for (int k = 0; k < rng.MergeArea.Cells.Count; k++)
                                {
                                    Excel.Range titleRng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[2, i + k];
                                    string option = GetExcelRangeValue(titleRng);

                                    // The match is exact and case-sensitive. Each pair marks at
                                    // most one option, so several options need several pairs with
                                    // the same hash.
                                    if (option == answer)
                                    {
                                        Excel.Range answerRng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[row, i + k];
                                        SetDataSheetAnswerRangeValue(answerRng, "√");
                                        break;
                                    }
                                }

                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Decodes the regex-matched pair list and fills the row's answer columns by header hash.
        /// Unlike the Outlook decoder, it walks the header columns and searches the pairs for each
        /// one, and it too clears the row first.
        /// </summary>
        private void UpdateAnswerToDataSheet(string text, int row)
        {
            
            Microsoft.Office.Interop.Excel.Range rng;
            rng = this.mobjConfig.get_Range("C20", System.Reflection.Missing.Value);
            string configValue = GetExcelRangeValue(rng);
            int replyFileIndex = Convert.ToInt16(configValue.Split(':')[0]);

            for (int i = replyFileIndex + 1; i <= this.mobjDataSheet.UsedRange.Columns.Count; i++)
            {
                //Clear All columns
                Excel.Range objCell;
                objCell = (Excel.Range)mobjDataSheet.Cells[row, i];
                objCell.Value2 = "";
            }

            // Each match is a pair in the form [ (u'HEX', u'text'), where HEX is exactly 32
            // uppercase hex digits. Group 1 is compared with the MD5 of a column header, and group
            // 2 is the answer still in quotes. A pair is followed by a comma, or by the closing
            // bracket when it is the last one, as in "...')]".
            MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(text, @"[\[\s]\(u'([0-9A-F]{32,32})', u(['""].*?['""])\)[,\]]", RegexOptions.None);

            for (int i = replyFileIndex + 1; i <= this.mobjDataSheet.UsedRange.Columns.Count; i++)
            {
                //get value
                rng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[1, i];
                string sValue = GetExcelRangeValue(rng);

                // Blank headers, including the inner cells of a merged header, are skipped before
                // the field list is parsed.
                if (sValue.Length == 0)
                {
                    continue;
                }

                //get field type
                string fieldType = GetFieldType(sValue);

                if (fieldType.Length == 0)
                {
                    continue;
                }

                string md5 = Utils.CreateMd5(Encoding.Default.GetBytes(sValue));

                if (fieldType != "Multiple Selection")
                {

                    //match answer
                    foreach (Match match in matches)
                    {
                        // Group 1 is restricted to uppercase hex by the pattern, so CreateMd5 must
                        // also produce uppercase for a match.
                        string answerMd5 = match.Groups[1].Value;
                        if (md5 == answerMd5)
                        {
                            string answer = match.Groups[2].Value;

                            try
                            {
                                // Strips the quotes and resolves backslash escapes. If that fails,
                                // the answer keeps its quotes.
                                answer = UnquoteStringLiteral(answer);
                            }
                            catch { }

                            answer = answer.Replace("\r\n", "\n");

                            if (fieldType == "Date")
                            {
                                try
                                {
                                    // The answer is read as a millisecond count. For 1,000,000,000
                                    // the integer divisions give 41,666,666, then 11,574, then 11
                                    // days, so the fraction of a day is dropped.
                                    Int64 milliseconds = Convert.ToInt64(answer);
                                    double days = milliseconds / 24 / 3600 / 1000;

                                    // The day count is counted from 1 Jan 1970. For example, 0
                                    // days is 1 Jan 1970.
                                    DateTime date = new DateTime(1970, 1, 1).AddDays(days);
                                    answer = date.ToShortDateString();
                                }
                                catch
                                {
                                    try
                                    {
                                        // A non-numeric answer falls back to an invariant date
                                        // parse. If that fails, the text is written unchanged.
                                        answer = Convert.ToDateTime(answer, DateTimeFormatInfo.InvariantInfo).ToShortDateString();
                                    }
                                    catch { }
                                }
                            }

                            Excel.Range answerRng;
                            answerRng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[row, i];
                            SetDataSheetAnswerRangeValue(answerRng, answer);
                            AdjustDataSheetAnswerColumnWidth(answerRng, answer.Length);
                            // Only the first pair whose hash matches is written. Later pairs for
                            // the same header are ignored.
                            break;
                        }
                    }
                }
                else
                {
                    // Walks each option column under the merged header and reads its label from
                    // row 2.
                    for (int j = 0; j < rng.MergeArea.Cells.Count; j++)
                    {
                        Excel.Range titleRng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[2, i + j];
                        string option = GetExcelRangeValue(titleRng);

                        // Every pair with this header's hash is tested against the label, so
                        // several pairs can mark several options of one question.
                        foreach (Match m in matches)
                        {
                            string answerMd5 = m.Groups[1].Value;
                            if (md5 == answerMd5)
                            {
                                string answer = m.Groups[2].Value;

                                try
                                {
                                    answer = UnquoteStringLiteral(answer);
                                }
                                catch { }

                                answer = answer.Replace("\r\n", "\n");

                                if (option == answer)
                                {
                                    Excel.Range answerRng = (Microsoft.Office.Interop.Excel.Range)this.mobjDataSheet.Cells[row, i + j];
                                    SetDataSheetAnswerRangeValue(answerRng, "√");
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes one pair of matching outer quote characters and resolves escapes with
        /// Regex.Unescape. For example, 'Yes\n' becomes Yes followed by a newline.
        /// </summary>
        private static string UnquoteStringLiteral(string literal)
        {
            // Text shorter than two characters, or with differing first and last characters,
            // throws FormatException. Both callers catch it.
            if (literal.Length < 2 || literal[0] != literal[literal.Length - 1])
            {
                throw new FormatException();
            }

            // Regex.Unescape throws ArgumentException on an escape it can't read, which the
            // callers also catch.
            return Regex.Unescape(literal.Substring(1, literal.Length - 2));
        }
        /// <summary>
        /// Returns the type attribute of the first FieldList child whose name attribute equals the
        /// header text, or "" when none matches.
        /// </summary>
        private string GetFieldType(string name)
        {
            //get question type
            string fieldType = "";
            Excel.Range rng;

            XmlDocument m_objXMLDoc = new XmlDocument();
            // With no resolver, external entities or DTDs referenced by the config XML are not
            // fetched.
            m_objXMLDoc.XmlResolver = null;
           //mobjConfig Sheet: Range C36
            rng = this.mobjConfig.get_Range("C36", System.Reflection.Missing.Value);
            // The XML is parsed again on each call. Invalid or empty C36 text throws XmlException.
            m_objXMLDoc.LoadXml(GetExcelRangeValue(rng));


            // The // path finds a FieldList element at any depth. If there is none,
            // SelectSingleNode returns null and reading ChildNodes throws.
            XmlNodeList response = m_objXMLDoc.SelectSingleNode("//FieldList").ChildNodes;
            foreach (XmlNode r in response)
            {
                XmlElement xe = (XmlElement)r;
                if (xe.GetAttribute("name") == name)
                {
                    fieldType = xe.GetAttribute("type");                         
                    break;
                }
            }

            return fieldType;
        }


		#region Send Survey

		/// <summary>
		/// Sends one survey mail through the transport chosen by the MailMode config value. The
		/// subject and ';'-separated attachment paths come from the survey, and the reply address
		/// and name come from config.
		/// </summary>
		private bool SendMailToMember(int RowNum, string htmlBody, string to, EasyRosterLinkConfig objConfig, Outlook.Application aolApplication, Redemption.RDOSession session, Servey survey)
		{
			//get mail information
			string subject = survey.Subject;
			
			//get attachments
			string attachmentString = survey.Attachments;				
			// Empty entries are dropped, so a trailing ';' adds no attachment.
			string[] attachments = attachmentString.Split(new string[]{";"},StringSplitOptions.RemoveEmptyEntries);

			int mailMode = Convert.ToInt16(objConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.MailMode));
			string excelID = objConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyEmail);
			string excelName = objConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyName);

            // Any mode value other than the two named ones goes to SMTP.
            if (mailMode == (int)MailModeConfig.Redemption)
            {
                //outlook
                Utils.SendMailUseOutlook(objConfig, subject, to, htmlBody, attachments, true, excelID, excelName, aolApplication, session);
            }
            else if (mailMode == (int)MailModeConfig.Default)
            {
                //default
                Utils.SendMailUseDefault(objConfig, subject, to, htmlBody, attachments, true, excelID, excelName);
            }
            else
            {
                //SMTP
                Utils.SendMailUseSMTP(objConfig, subject, to, htmlBody, attachments, true, excelID, excelName);
            }
			// The result is true whenever no exception escapes. Errors from the send helpers reach
			// the caller as exceptions.
			return true;
		}
		#endregion
		#endregion

        #region Threading Member Methods
        /// <summary>
        /// Obtains a worker and its id from the threading manager and attaches a progress bar to
        /// it. It wires the handlers for the given mode and starts the worker with sendSurveyInfo
        /// as its argument.
        /// </summary>
        private void CreateBackgroundWorker(SendMode sendMode, SendReplySurveyInfo sendSurveyInfo)
        {
            string threadID = "";
            BackgroundWorker bw = null;
            // Both ref values are filled in by the manager. The id is stored on sendSurveyInfo so
            // the worker can be found again later.
            mThreadingManager.AddBackgroundWorker(ref threadID, ref bw);
            frmProgressBar bar = new frmProgressBar(bw);
            // ShowProgress points at DisplayProgress, so code on the worker side can show the bar
            // through this delegate.
            ShowProgress = new delegateShowProgress(DisplayProgress);
            sendSurveyInfo.Bar = bar;
            sendSurveyInfo.WorkerID = threadID;
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            // Send and ReceiveReply each get their own DoWork and completion handlers. Both share
            // the same progress handler.
            if (sendMode == SendMode.Send)
            {
                bw.DoWork += new DoWorkEventHandler(backgroundWorker_DoWorkSend);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompletedSend);
            }
            else if (sendMode == SendMode.ReceiveReply)
            {
                bw.DoWork += new DoWorkEventHandler(backgroundWorker_DoWorkReceive);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompletedReceiveReply);
            }

            bw.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);

            // Reading Handle forces the window handle to be created on the calling UI thread.
            // invokeControl can then marshal calls back to that thread. It is made once and kept
            // for the later workers.
            if (invokeControl == null)
            {
                invokeControl = new Control();
                IntPtr intPtr = invokeControl.Handle;
            }
            // The worker is started only after invokeControl exists, so its handlers can marshal
            // onto the UI thread from the first event.
            bw.RunWorkerAsync(sendSurveyInfo);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Returns true only when the ReplyEmail config value is not empty.
        /// </summary>
        private bool CheckFreedBackEmail()
        {
            // judge whether paperSurvey's 'ExcelId', if is so , then check whether the excel had upload to VELRADOR.
            EasyRosterLinkConfig objConfig = new EasyRosterLinkConfig();	
            string email = objConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyEmail);
            if (email == string.Empty)
            {
                return false;
            }

            return true;
        }        
        /// <summary>
        /// Checks the responder column of every data row from row 3 whose value is in the send
        /// list. Each must be a valid email and none may repeat. Valid first occurrences are
        /// appended to altRowIndex as row numbers.
        /// </summary>
        private bool CheckSendValid(ArrayList altRowIndex, Excel.Worksheet configSheet, Excel.Worksheet dataSheet)
        {
            Excel.Range rng;
            ArrayList alEmailCache = new ArrayList();
            int rowCount = dataSheet.UsedRange.Rows.Count;
     
            rng = configSheet.get_Range("C19", System.Reflection.Missing.Value);
            string configValue = GetExcelRangeValue(rng);
            //Responder
            int authEmailIndex = Convert.ToInt16(configValue.Split(':')[0]);

            // rowCount is the used range's row count. It matches the sheet's last row only when
            // the used range starts at row 1.
            for (int i = 3; i <= rowCount; i++)
            {
                rng = (Microsoft.Office.Interop.Excel.Range)dataSheet.Cells[i, authEmailIndex];
                string value = GetExcelRangeValue(rng);
                // Rows not in the send list are not checked at all, so bad or duplicate addresses
                // there don't block sending.
                if (DataMemberTable.marySendMailList.Contains(value))
                {
                    if (!Utils.IsValidEmail(GetExcelRangeValue(rng)))
                    {
                        string reason = Utils.GetMessageFomatted("MT_0001", value);
                        Utils.ShowMessageInformation(reason);
                        try
                        {
                            // Selecting can fail, for example when the data sheet is not the
                            // active sheet. The message has already been shown, so the error is
                            // ignored.
                            rng.Select();
                        }
                        catch { }


                        return false;
                    }

                    // The comparison is exact text, so addresses that differ only in case are not
                    // treated as duplicates.
                    if (!alEmailCache.Contains(value))
                    {
                        alEmailCache.Add(value);
                        altRowIndex.Add(i);
                    }
                    else
                    {
                        // On the first problem the check stops and returns false, and altRowIndex
                        // keeps the rows already added.
                        string reason = Utils.GetMessageFomatted("MT_0108", value);
                        Utils.ShowMessageInformation(reason);
                        try
                        {
                            rng.Select();
                        }
                        catch { }

                        return false;
                    }

                }
            }

            return true;
        }

        #region ReceiveReply
        /// <summary>
        /// Fetches Outlook replies through the parser, using the survey id and the field list XML
        /// from C36. The resulting SurveyList is passed to AnalyseRequest in Outlook mode.
        /// </summary>
        private void UpdateTextFormatFromOutlook(Excel.Worksheet configSheet,Dictionary<int,string> dicFail,Dictionary<int,string> dicSuccess)
        {
            OutlookParser.BLL.OutlookParser outlookParser = new OutlookParser.BLL.OutlookParser();
            //mobjConfig Sheet: Range C36            
            Excel.Range rng = configSheet.get_Range("C36", System.Reflection.Missing.Value);
            string strReply = outlookParser.ParserText(mWorkbookMetaInfor.SurveyID, GetExcelRangeValue(rng));

            // An empty parser result means there is nothing to merge.
            if (strReply == string.Empty)
            {
                return;
            }

            XmlDocument m_objXMLDoc = new XmlDocument();
            m_objXMLDoc.XmlResolver = null;
            m_objXMLDoc.LoadXml(strReply);

            XmlElement root = m_objXMLDoc.DocumentElement;
            // The // path finds SurveyList anywhere in the result. OuterXml then gives
            // AnalyseRequest a fragment with SurveyList as its root.
            XmlNode listNode = root.SelectSingleNode("//SurveyList");

            this.AnalyseRequest(listNode.OuterXml, false, dicFail, dicSuccess);
        }

        /// <summary>
        /// Pulls replies in pages newer than afterTime. afterTime moves forward to the CreateDate
        /// of the last item in each page. A failed page, or one with no items, ends the loop, as
        /// afterTime could not move on. The final time is saved so that the next run continues
        /// from there.
        /// </summary>
        private void UpdateFromGoogleApp(Dictionary<int,string> dicFail,Dictionary<int,string> dicSuccess)
        {
            Servey servey = new Servey();
            // The starting time is the value saved by the last run.
            string afterTime= servey.GetGAELastUpdateReplyTime(this.mobjConfig);
            // The loop runs as long as blnExistReply returns true for the current time.
            while (blnExistReply(afterTime))
            {
                try
                {
                    WebClient objWebClient = new WebClient();
                    objWebClient.QueryString.Add("ExcelID", mWorkbookMetaInfor.SurveyID);
                    objWebClient.QueryString.Add("AfterTime", afterTime);
                    // The survey id and the current time are sent as query string values to the
                    // ReceiveReplyAfterTime endpoint under the service URL.
                    byte[] responseArray = objWebClient.DownloadData(Utils.GetGoogleAppURL() + "ReceiveReplyAfterTime");


                    Stream responseStream = new MemoryStream(responseArray, 0, responseArray.Length);
                    // The response bytes are decoded as UTF-8 before the XML is parsed.
                    StreamReader sr = new StreamReader(responseStream, System.Text.Encoding.UTF8);
                    XmlDocument m_objXMLDoc = new XmlDocument();
                    m_objXMLDoc.XmlResolver = null;
                    m_objXMLDoc.LoadXml(sr.ReadToEnd());

                    XmlElement root = m_objXMLDoc.DocumentElement;
                    XmlNode listNode = root.SelectSingleNode("//SurveyList");

                    // Failures on single rows are recorded inside AnalyseRequest and don't stop
                    // the loop, so the page still counts as processed.
                    this.AnalyseRequest(listNode.OuterXml, true, dicFail, dicSuccess);
                    if (listNode.LastChild != null)
                    {
                        // The next request starts at the last item's CreateDate, so the service
                        // must list items in ascending time order for paging to move forward.
                        afterTime = listNode.LastChild.SelectSingleNode("CreateDate").InnerText;
                    }
                    else
                    {
                        break;
                    }
                }
                catch
                {
                    // Any network, XML or missing-node error ends paging silently. The time
                    // reached so far is still saved below.
                    break;
                }
            }

            servey.SetGAELastUpdateReplyTime(this.mobjConfig, afterTime);
        }
        #endregion

        #region Config Operation

        /// <summary>
        /// Returns Value2 as text, or "" for a null range or an empty cell. A date cell yields its
        /// serial number, because Value2 returns dates as doubles.
        /// </summary>
        private string GetExcelRangeValue(Excel.Range aobjRange)
		{
			string returnValue = "";
			//Convert Value to String
			if (aobjRange != null)
			{
				if (aobjRange.Value2 != null)
				{
					returnValue = aobjRange.Value2.ToString();
				}
			}

			return returnValue;
		}
        /// <summary>
        /// Disables every survey command. Excel 11 or earlier uses the command bar menus and
        /// toolbars, and later versions use the ribbon flags.
        /// </summary>
        private void DisableButtonStatus()
        {
            // toolBar
            try
            {
                // The major version is read from the first two characters, so "11.0" gives 11 and
                // "16.0" gives 16. A one-digit version such as "9.0" fails to convert, and the
                // catch leaves every button unchanged.
                if (Convert.ToInt32(this.mobjExcelApplication.Version.Substring(0, 2)) <= 11)
                {
                    menuNew.Enabled = false;
                    menuSend.Enabled = false;
                    menuReceiveReply.Enabled = false;
                    menuSummaryReport.Enabled = false;
                    menuEdit.Enabled = false;
                    menuUpdateTemplate.Enabled = false;
                    toolBarEdit.Enabled = false;
                    toolBarUpdateTemplate.Enabled = false;
                    toolBarSend.Enabled = false;
                    toolBarReply.Enabled = false;
                    toolBarSummaryReport.Enabled = false;
                }
                else
                {
                    _IsRibbonEnable = false;
                    _IsNewButtonRibbonEnable = false;
                    // Invalidate makes the ribbon query its callbacks again, so the changed flags
                    // take effect.
                    m_Ribbon.Invalidate();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Re-enables the New command, then restores the other commands from the state of the
        /// active workbook.
        /// </summary>
        private void RecoverButtonStatus()
        {
            try
            {
                if (Convert.ToInt32(this.mobjExcelApplication.Version.Substring(0, 2)) <= 11)
                {
                    this.menuNew.Enabled = true;
                }
                else
                {
                    // The flag is set before InitButtonStatus runs, so its ribbon Invalidate shows
                    // New as enabled as well.
                    _IsNewButtonRibbonEnable = true;
                }
                InitButtonStatus();
            }
            catch
            {
            }
            
        }
        /// <summary>
        /// Enables the survey commands only when a writable active workbook exists, its meta info
        /// is loaded and IsSurveyExcel returns true. The New command is left as it is.
        /// </summary>
        private void InitButtonStatus()
        {
            // toolBar

            try
            {
                bool enabled = false;
                // The checks run left to right, so ReadOnly is read only when a workbook exists
                // and IsSurveyExcel is called only when meta info is present.
                if ((this.mobjExcelApplication.ActiveWorkbook != null) 
                    && (!this.mobjExcelApplication.ActiveWorkbook.ReadOnly)
                    && (mWorkbookMetaInfor != null))
                {
                    enabled = mWorkbookMetaInfor.IsSurveyExcel();
                }

                if (Convert.ToInt32(this.mobjExcelApplication.Version.Substring(0, 2)) <= 11)
                {
                    menuSend.Enabled = enabled;
                    menuReceiveReply.Enabled = enabled;
                    menuSummaryReport.Enabled = enabled;
                    menuEdit.Enabled = enabled;
                    menuUpdateTemplate.Enabled = enabled;
                    toolBarEdit.Enabled = enabled;
                    toolBarUpdateTemplate.Enabled = enabled;
                    toolBarSend.Enabled = enabled;
                    toolBarReply.Enabled = enabled;
                    toolBarSummaryReport.Enabled = enabled;
                }
                else
                {
                    _IsRibbonEnable = enabled;
                    m_Ribbon.Invalidate();
                }
            }
            catch
            {
            }            
        }
        #endregion

        #region Threading Member Methods
        /// <summary>
        /// Shows the progress bar owned by the process's main window, so it stays in front of
        /// Excel. Any failure is ignored and the bar is then not shown.
        /// </summary>
        private void DisplayProgress(frmProgressBar bar)
        {
            try
            {
                //Get Current Form as Parent Form.
                NativeWindow parentForm = new NativeWindow();
                // The NativeWindow only wraps the existing handle so that it can serve as the
                // owner window.
                parentForm.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);
                bar.Show(parentForm);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Closes the bar only when its window handle exists. A bar that was never shown, or a null
        /// bar, is left alone.
        /// </summary>
        private void CloseProgressbar(frmProgressBar bar)
        {
            if (bar != null)
            {
                if (bar.IsHandleCreated)
                {
                    bar.Close();
                }
            }
        }
        #endregion
        #endregion
    }
}
