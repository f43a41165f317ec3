/*
 * Moves survey content between the workbook and outgoing mail. Several config-sheet cells (C19,
 * C22, C25, C28–C30, C36, C37, E37) hold either "column:row" positions into the template or data
 * sheet, or stored values such as field-definition XML, the upload status and the app URL. The
 * methods here parse those positions and read or write the matching cells. Survey text goes into
 * the template sheet, with long bodies split across cells and joined again. Per-row mail bodies
 * come from an XML template, local images become cid references plus attachments, and mail goes
 * out through Outlook and Redemption, from a non-default account where configured. Template upload
 * posts generated HTML and records the outcome, and reply processing checks preconditions before
 * starting a background worker.
 */
using System;
using System.Xml;
using System.Collections;
using System.Data;
using Extensibility;

using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Collections.Specialized;
using Microsoft.Win32;

using System.Windows.Forms;
using Microsoft.Office;
using Microsoft.Office.Core;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Outlook;
using System.Net;
using Redemption;
using DevComponents.DotNetBar;
using System.Management;
using System.Security.Cryptography;



using LormeTix.OfficeRibbon;

using KMSciences.EasyLink.Active;
using System.Text.RegularExpressions;

using Application = Microsoft.Office.Interop.Excel.Application;


namespace LormeTix
{
    public partial class Connect : IDTExtensibility2, LormeTix.OfficeRibbon.IRibbonExtensibility
    {
        #region Private Function
        /// <summary>
        /// Fill templete Survey into the XL
        /// </summary>
        private void FillTemplete(Servey aobjServey)
        {
            // Each config cell read here holds a "column:row" pair: C28 for the subject, C29 for
            // the description, C30 for the instruction. For "3:5" the split gives column 3 and row
            // 5, so the value lands in template cell row 5, column 3. A value without a colon
            // throws IndexOutOfRangeException when the row part is read. Convert.ToInt16 throws on
            // non-numeric parts or numbers above 32767.
            Microsoft.Office.Interop.Excel.Range templatePos = null;
            // 得到固有问题其在XL中的位置
            templatePos = mobjConfig.get_Range("C28", Missing.Value);
            String strTemp = GetExcelRangeValue(templatePos);
            int cellColumn = Convert.ToInt16(strTemp.Split(':')[0]);
            strTemp = GetExcelRangeValue(templatePos);
            int cellROW = Convert.ToInt16(strTemp.Split(':')[1]);


            templatePos = (Microsoft.Office.Interop.Excel.Range)mobjTemplateSheet.Cells[cellROW, cellColumn];
            // Text format keeps Excel from turning the subject into a number or a date.
            templatePos.NumberFormat = "@";
            templatePos.Value2 = aobjServey.Subject;

            templatePos = mobjConfig.get_Range("C29", Missing.Value);
            strTemp = GetExcelRangeValue(templatePos);
            cellColumn = Convert.ToInt16(strTemp.Split(':')[0]);
            strTemp = GetExcelRangeValue(templatePos);
            cellROW = Convert.ToInt16(strTemp.Split(':')[1]);

            // New surveys keep the description in one cell. Every other survey type goes through
            // SetExcelAnnouncementBody, which spreads the text over consecutive cells in that row
            // without any newline conversion.
            if (aobjServey.SurveyType == SurveyType.New)
            {
                templatePos = (Microsoft.Office.Interop.Excel.Range)mobjTemplateSheet.Cells[cellROW, cellColumn];
                templatePos.NumberFormat = "@";
                if (aobjServey.Description == string.Empty)
                {
                    templatePos.Value2 = aobjServey.Description;
                }
                else
                {
                    // An empty description is written unchanged; a non-empty one has each CRLF
                    // reduced to a single \n.
                    templatePos.Value2 = aobjServey.Description.Replace("\r\n", "\n");
                }
            }
            else
            {
                SetExcelAnnouncementBody(cellROW, cellColumn, aobjServey.Description);
            }

            templatePos = mobjConfig.get_Range("C30", Missing.Value);
            strTemp = GetExcelRangeValue(templatePos);
            cellColumn = Convert.ToInt16(strTemp.Split(':')[0]);
            strTemp = GetExcelRangeValue(templatePos);
            cellROW = Convert.ToInt16(strTemp.Split(':')[1]);
            templatePos = (Microsoft.Office.Interop.Excel.Range)mobjTemplateSheet.Cells[cellROW, cellColumn];
            templatePos.NumberFormat = "@";
            // Handled like the description of new surveys: an empty instruction is written as is,
            // and otherwise CRLF becomes \n.
            if (aobjServey.Instruction == string.Empty)
            {
                templatePos.Value2 = aobjServey.Instruction;
            }
            else
            {
                templatePos.Value2 = aobjServey.Instruction.Replace("\r\n", "\n");
            }

            // Attachments and the field sheet are filled only after the three text cells are
            // written.
            FillAttachment(aobjServey);
            FillFieldSheet(aobjServey);

        }

        /// <summary>
        /// Joins again a body that SetExcelAnnouncementBody split. Starting at the given column, it
        /// appends each cell's text and stops at the first empty cell or past
        /// UsedRange.Columns.Count. Cells "abc", "def", "" give "abcdef", and an empty first cell
        /// gives an empty string.
        /// </summary>
        private string GetExcelAnnouncementBody(int row, int column)
        {
            string result = "";
            for (int i = column; i <= mobjTemplateSheet.UsedRange.Columns.Count; i++)
            {
                Microsoft.Office.Interop.Excel.Range bodyPos = (Microsoft.Office.Interop.Excel.Range)mobjTemplateSheet.Cells[row, i];
                string bodyPart = GetExcelRangeValue(bodyPos);
                if (bodyPart.Length == 0)
                {
                    break;
                }
                result += bodyPart;
            }
            return result;
        }

        /// <summary>
        /// Writes a long text across one row in chunks of EXCEL_CELL_LIMIT characters. It first
        /// blanks the row from the start column up to UsedRange.Columns.Count, so a shorter new
        /// text leaves no stale tail for GetExcelAnnouncementBody to read. With a limit of 100, a
        /// 250-character text fills three cells holding 100, 100 and 50 characters.
        /// </summary>
        private void SetExcelAnnouncementBody(int row, int column, string astrValue)
        {
            for (int i = column; i <= mobjTemplateSheet.UsedRange.Columns.Count; i++)
            {
                Microsoft.Office.Interop.Excel.Range bodyPos = (Microsoft.Office.Interop.Excel.Range)mobjTemplateSheet.Cells[row, i];
                bodyPos.Value2 = "";
            }

            int j = 0;
            // An empty text writes no cells, so the row stays blank after the clearing loop. When
            // less than a full chunk is left, Substring(i) takes the remainder.
            for (int i = 0, len = astrValue.Length; i < len; i = i + EXCEL_CELL_LIMIT)
            {
                Microsoft.Office.Interop.Excel.Range bodyPos = (Microsoft.Office.Interop.Excel.Range)mobjTemplateSheet.Cells[row, column + j];
                bodyPos.NumberFormat = "@";
                if (i + EXCEL_CELL_LIMIT < len)
                {
                    bodyPos.Value2 = astrValue.Substring(i, EXCEL_CELL_LIMIT);
                }
                else
                {
                    bodyPos.Value2 = astrValue.Substring(i);
                }
                j++;
            }
        }

        /// <summary>
        /// Copies the roster into the data sheet as one block starting at A3, four columns per
        /// member in the order Status, Email, Name, Mode. The 2-D array goes into the resized range
        /// in a single assignment. An empty roster writes nothing, and no existing rows are
        /// cleared.
        /// </summary>
        private void FillAddress(Servey aobjservey)
        {
            Microsoft.Office.Interop.Excel.Range objRange;
            object[,] objAddress;
            int intAddressCount = aobjservey.RosterList.Count;
            if (intAddressCount > 0)
            {
                objRange = mobjDataSheet.get_Range("A3", Missing.Value);
                objAddress = new object[intAddressCount, 4];
                for (int i = 0; i < intAddressCount; i++)
                {
                    Roster theRoster = aobjservey.RosterList[i];
                    objAddress[i, 0] = theRoster.Status;
                    objAddress[i, 1] = theRoster.Email;
                    objAddress[i, 2] = theRoster.Name;
                    objAddress[i, 3] = theRoster.Mode;
                }
                objRange = objRange.get_Resize(intAddressCount, 4);
                objRange.Value2 = objAddress;
            }
        }

        /// <summary>
        /// Config cell C36 stores the field definitions as XML. An empty cell leaves the survey's
        /// current definitions untouched. The rest of the configuration is always loaded from the
        /// config sheet afterwards.
        /// </summary>
        private void GetFieldFromRange(Servey aobjServey)
        {
            Microsoft.Office.Interop.Excel.Range fieldRange = mobjConfig.get_Range("C36", Missing.Value);
            string strFieldText = GetExcelRangeValue(fieldRange);
            if (strFieldText.Length != 0)
            {
                aobjServey.SetFieldDefineXML(strFieldText);
            }

            aobjServey.LoadConfigFromExcel(mobjConfig);
        }

        /// <summary>
        /// Counterpart of GetFieldFromRange: writes the field XML to C36 and the configuration to
        /// the config sheet, then saves the active workbook. A failed save is swallowed, so the
        /// cells change in memory even when the file is not written.
        /// </summary>
        private void SaveFieldToRange(Servey aobjServey)
        {
            Microsoft.Office.Interop.Excel.Range fieldRange = mobjConfig.get_Range("C36", Missing.Value);
            fieldRange.Value2 = aobjServey.GetFieldDefineXML();

            aobjServey.SaveConfigToExcel(mobjConfig);

            try
            {
                mobjExcelApplication.ActiveWorkbook.Save();
            }
            catch
            {
            }


        }
        //发送一行
        private void SendExcelOneRow(int row, XmlDocument xmlDoc, String Email, EasyRosterLinkConfig objConfig,
                                      Microsoft.Office.Interop.Outlook.Application aolApplication,
                                      Redemption.RDOSession session, bool anonymous,
                                      Microsoft.Office.Interop.Excel.Worksheet configSheet, Microsoft.Office.Interop.Excel.Worksheet dataSheet, SendReplySurveyInfo sendSurveyInfo)
        {
            // For anonymous sends the body gets an empty address, so GethtmlBody adds no
            // MemberEmail parameter and leaves To empty. The real address is still passed to
            // SendMailToMember as the recipient.
            string strTemp = "";
            if (!anonymous)
            {
                strTemp = Email;
            }

            string htmlBody = GethtmlBody(row, xmlDoc, strTemp, configSheet, dataSheet, sendSurveyInfo.Workbook, sendSurveyInfo.SurveyMeta);
            SendMailToMember(row, htmlBody, Email, objConfig, aolApplication, session, sendSurveyInfo.Survey);

        }



        /// <summary>
        /// Sends one prepared body to one address. Both name placeholders are replaced with the
        /// member's name before the images are processed. Nothing happens when no Outlook
        /// application is given.
        /// </summary>
        private void SendExcelOneRowEmail(int row,string body, string address, string name, string subject, string attachmentName,  EasyRosterLinkConfig objConfig, Microsoft.Office.Interop.Outlook.Application application, Redemption.RDOSession session)
        {
            if (application != null)
            {
                string finalBody = body.Replace(ROSTER_NAME_EXAMPLE, name);
                finalBody = finalBody.Replace(ROSTER_NAME_EXAMPLE_OLD, name);
                // ResetHtmlBody fills this list and AddEmbedImages reads it, so the body must be
                // reset before the images are attached.
                ArrayList images = new ArrayList();
                var mail = application.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;                
                mail.To = address;
                mail.Subject = subject;
                mail.HTMLBody = ResetHtmlBody(finalBody, images);
                // The Redemption wrapper carries the embedded images and performs the send when
                // the default account is used.
                Redemption.SafeMailItem safeMail = new Redemption.SafeMailItem();
                safeMail.Item = mail;
                AddAttachments(mail, attachmentName);
                AddEmbedImages(safeMail, images);                
                string strSendAccount = objConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.OutlookOutgoingAccount);
                bool defaultaccount = Utils.CurrentAccountIsDefaultAccount(session, strSendAccount, objConfig);

                // When the configured outgoing account is not the default, the item is first saved
                // so it has an EntryID. It is then reopened through the RDO session from the
                // default store, given the configured account and sent from there. If the account
                // lookup throws or returns null, the message still goes out with whatever account
                // the saved item carries.
                if (defaultaccount)
                {
                    safeMail.Send();
                }
                else
                {
                    mail.Save();
                    Redemption.RDOMail savedMail = session.GetMessageFromID(mail.EntryID, session.Stores.DefaultStore.EntryID, 16);
                    try
                    {
                        Redemption.RDOAccount account = session.Accounts[objConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.OutlookOutgoingAccount)];
                        if (account != null)
                        {
                            savedMail.Account = account;
                        }
                    }
                    catch
                    {
                    }

                    savedMail.Send();
                }
            }

        }

        /// <summary>
        /// Walks an RDO message's attachments. Where the MIME-type property 0x370E001E (the one
        /// AddEmbedImages fills) has a value, it shows only attachments typed
        /// application/x-msdownload and hides every other. Attachments without that property keep
        /// their current Hidden flag.
        /// </summary>
        private void DisplayAttachments(Redemption.RDOMail mail)
        {
            if (mail != null)
            {
                Redemption.RDOAttachments attachments = mail.Attachments;
                foreach (Redemption.RDOAttachment attachment in attachments)
                {
                    object value = attachment.get_Fields(0x370E001E);
                    if (value != null)
                    {
                        if (string.Equals(value.ToString(), "application/x-msdownload", StringComparison.CurrentCultureIgnoreCase))
                        {
                            attachment.Hidden = false;
                        }
                        else
                        {
                            attachment.Hidden = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes a semicolon-separated list of file paths and attaches each existing file by value.
        /// Missing paths and empty entries, such as one after a trailing ';', are skipped without
        /// notice, and a null or empty list adds nothing.
        /// </summary>
        private void AddAttachments(Microsoft.Office.Interop.Outlook.MailItem mail, string attachmentsName)
        {
            if (mail != null && attachmentsName != null && attachmentsName.Length > 0)
            {
                Microsoft.Office.Interop.Outlook.Attachments attachments = mail.Attachments;
                string[] attachmentsArray = attachmentsName.Split(';');
                foreach (string fullName in attachmentsArray)
                {
                    if (File.Exists(fullName))
                    {
                        FileInfo file = new FileInfo(fullName);
                        attachments.Add(fullName, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, 1, "");
                    }
                }
            }
        }


        /// <summary>
        /// Attaches each collected image file and tags it so the cid links written by Fixup point
        /// to it. Property 0x3712001E gets the MD5 of the path with backslashes, colons, spaces and
        /// slashes removed, the same string Fixup hashes. Property failures are ignored, which
        /// leaves the file attached but possibly unlinked. Paths that no longer exist are skipped.
        /// </summary>
        private void AddEmbedImages(Redemption.SafeMailItem mail, System.Collections.ArrayList images)
        {
            if (mail == null)
            {
                return;
            }

            if (images.Count == 0)
            {
                return;
            }

            Redemption.Attachments attachments = mail.Attachments;
            foreach (string image in images)
            {
                string path = image;
                if (File.Exists(path))
                {

                    FileInfo file = new FileInfo(path);
                    Redemption.Attachment att = attachments.Add(path, Redemption.rdoAttachmentType.olByValue, 1, "");
                    try
                    {
                        // For "C:\Pics\logo.png" the extension is "png", giving "image/png", and
                        // jpg is mapped to jpeg. A name without a dot yields the whole file name,
                        // because LastIndexOf returns -1.
                        string type = file.Name.Substring(file.Name.LastIndexOf(".") + 1);
                        if (type.Equals("jpg", StringComparison.CurrentCultureIgnoreCase))
                        {
                            type = "jpeg";
                        }
                        att.set_Fields(0x370E001E, "image/" + type);
                        att.set_Fields(0x3712001E, Utils.CreateMd5(Regex.Replace(path, @"(\\|:| |/)+", "")));
                    }
                    catch
                    {
                    }

                }
            }
        }

        private string ResetHtmlBody(string htmlBody, System.Collections.ArrayList images)
        {
            string patternForImg = "<\\s*img[^>]+src\\s*=\\s*['\"]?([^'\"]*)['\"]?[^>]*>";
            Regex r = new Regex(patternForImg, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            MatchCollection matches = r.Matches(htmlBody);

            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    string path = m.Groups[1].Value;
                    path = path.Replace("%20", " ");
                    path = Regex.Replace(path, "file:///", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    path = Regex.Replace(path, "/", "\\", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (!Regex.IsMatch(path, "^http(s)?://", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                    {
                        if (!images.Contains(path))
                        {
                            images.Add(path);
                        }
                    }
                }
            }

            // Replace runs Fixup over the same pattern, so the paths in images and the cid values
            // in the body come from identical normalisation.
            htmlBody = r.Replace(htmlBody, new MatchEvaluator(Fixup));

            return htmlBody;
        }

        /// <summary>
        /// Match evaluator for ResetHtmlBody. It returns the tag unchanged for an empty or http(s)
        /// src. Otherwise it swaps the raw src text for cid: plus the MD5 of the normalised path
        /// with separators stripped. For C:\My Pics\a.png the hashed string is CMyPicsa.png,
        /// matching what AddEmbedImages stores on the attachment.
        /// </summary>
        private string Fixup(Match m)
        {
            string path = m.Groups[1].Value;
            if (path.Length == 0)
            {
                return m.Value;
            }
            if (Regex.IsMatch(path, "^http(s)?://", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                return m.Value;
            }
            string path1 = path.Replace("%20", " ");
            path1 = Regex.Replace(path1, "file:///", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            path1 = Regex.Replace(path1, "/", "\\", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            string newPath = string.Format("cid:{0}", Utils.CreateMd5(Regex.Replace(path1, @"(\\|:| |/|file:///)+", "", RegexOptions.IgnoreCase | RegexOptions.Singleline)));
            return m.Value.Replace(path, newPath);
        }

        /// <summary>
        /// Fills the per-member nodes of the template XML and renders the body with
        /// Utils.OrignalBody. xmlDoc is changed in place, so when one document serves several rows,
        /// each call overwrites the previous row's values. Every node selected here must exist, or
        /// the assignment throws NullReferenceException.
        /// </summary>
        private string GethtmlBody(int row, XmlDocument xmlDoc, String Email, Microsoft.Office.Interop.Excel.Worksheet configSheet, Microsoft.Office.Interop.Excel.Worksheet dataSheet, Microsoft.Office.Interop.Excel.Workbook activeWorkbook, SurveyMetaInfor surveyMeta)
        {
            Microsoft.Office.Interop.Excel.Range templatePos;
            string tempFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Templates);
            tempFile = tempFile + "\\" + System.Guid.NewGuid().ToString() + ".html";
            XmlNode xmlNode;
            // ReplyURL and the join link both start from the base URL returned by
            // Utils.GetGoogleAppURL, and the join link carries the survey ID as ExcelID.
            xmlNode = xmlDoc.SelectSingleNode("//ReplyURL");
            xmlNode.InnerText = Utils.GetGoogleAppURL() + "SendReply";
            xmlNode = xmlDoc.SelectSingleNode("//htmlFile");
            xmlNode.InnerText = Utils.GetGoogleAppURL() + "JoinSurvey?ExcelID=" + surveyMeta.SurveyID;
            // Without an address the join link gets no MemberEmail parameter.
            if (Email != null && Email.Length > 0)
            {
                // The member's address is URL-encoded, so a '+' or '&' in it reaches the page as typed.
                xmlNode.InnerText = xmlNode.InnerText + "&MemberEmail=" + Uri.EscapeDataString(Email);
            }
            xmlNode = xmlDoc.SelectSingleNode("//ExcelID");
            xmlNode.InnerText = surveyMeta.SurveyID;
            xmlNode = xmlDoc.SelectSingleNode("//ExcelName");
            xmlNode.InnerText = activeWorkbook.Name.ToString();
            xmlNode = xmlDoc.SelectSingleNode("//To");
            // To gets the address unencoded, and an empty string for anonymous sends.
            xmlNode.InnerText = Email;

            // Config cells C25 and C22 give, in the column part of their "column:row" value, the
            // data-sheet columns holding each member's mode and name; the row is the member's own
            // row. A mode cell equal to the localised Roster_Mode_Email text sets SurveyMode to 0.
            // Any other value, an empty cell included, sets 2.
            xmlNode = xmlDoc.SelectSingleNode("//SurveyMode");
            templatePos = configSheet.get_Range("C25", Missing.Value);
            string strTemp = GetExcelRangeValue(templatePos);
            int cellColumn = Convert.ToInt16(strTemp.Split(':')[0]);
            templatePos = (Microsoft.Office.Interop.Excel.Range)dataSheet.Cells[row, cellColumn];
            string strmode = GetExcelRangeValue(templatePos);
            if (strmode == Utils.GetMessage("Roster_Mode_Email"))
            {
                xmlNode.InnerText = "0";
            }
            else
            {
                xmlNode.InnerText = "2";
            }

            xmlNode = xmlDoc.SelectSingleNode("//MemberName");
            templatePos = configSheet.get_Range("C22", Missing.Value);
            strTemp = GetExcelRangeValue(templatePos);
            cellColumn = Convert.ToInt16(strTemp.Split(':')[0]);
            templatePos = (Microsoft.Office.Interop.Excel.Range)dataSheet.Cells[row, cellColumn];
            string strName = GetExcelRangeValue(templatePos);
            // A non-empty name is placed into the localised header greeting through the
            // ROSTER_NAME_EXAMPLE placeholder; an empty name leaves MemberName empty.
            if (strName.Length != 0)
            {
                strName = Utils.GetMessage("Email_Body_Header_Survey").Replace(ROSTER_NAME_EXAMPLE, strName);
            }
            xmlNode.InnerText = strName;
            xmlNode = xmlDoc.SelectSingleNode("//IsBody");
            // IsBody 1 marks this render as a mail body, while GetTemplete sets 0 for the uploaded
            // page.
            xmlNode.InnerText = "1";
            return Utils.OrignalBody(xmlDoc);

        }


        /// <summary>
        /// 同服务器取得的XL格式相同
        /// </summary>
        private string InsertStyle(string strDesc)
        {
            // Loads the CSS file for the current survey style and wraps it in a STYLE element
            // inside an HTML comment. The block is inserted at the index of the last "<head>", so
            // it lands directly before that tag. The search is case-sensitive, and with no
            // "<head>" LastIndexOf returns -1 and Insert throws ArgumentOutOfRangeException.
            string strStyleFile = Utils.GetStyleFile(mobjServey.Style);
            StreamReader strmStyleFile = null;
            strmStyleFile = new StreamReader(strStyleFile);
            string strCSSPart = strmStyleFile.ReadToEnd();
            strmStyleFile.Close();

            strCSSPart = "<STYLE TYPE=\'text/css\' MEDIA=screen>\n<!--\n" + strCSSPart + "\n-->\n</STYLE>\n";

            int intPartPos = strDesc.LastIndexOf("<head>");
            strDesc = strDesc.Insert(intPartPos, strCSSPart);

            return strDesc;
        }

        /// <summary>
        /// Posts the generated template HTML, the survey ID and the workbook name as form fields to
        /// the UpdateTemplate endpoint. On any failure with ablnAllowRetry true, the user is asked
        /// and the loop repeats on Yes; otherwise one failure ends it. The outcome is written to
        /// C37, and only a success records the base URL in E37.
        /// </summary>
        private bool UploadTemplate(bool ablnAllowRetry)
        {
            // GetTemplete runs before any request, so an error while building the HTML throws out
            // of this method and no status is written.
            string strTempResult = GetTemplete();
            WebClient webClient = new WebClient();
            NameValueCollection nameValueCollection = new NameValueCollection();
            nameValueCollection.Add("ExcelID", this.mWorkbookMetaInfor.SurveyID);
            nameValueCollection.Add("ExcelName", this.mobjExcelApplication.ActiveWorkbook.Name.ToString());
            nameValueCollection.Add(VELRADOR_TEMPLATE_SHEET_NAME, strTempResult);
            Uri appUrl = new Uri(Utils.GetGoogleAppURL() + "UpdateTemplate");
            bool blnRetry = true;
            bool blnUpdated = false;
            while (blnRetry)
            {
                try
                {
                    webClient.UploadValues(appUrl, nameValueCollection);
                    blnRetry = false;
                    blnUpdated = true;
                }
                catch
                {
                    if (ablnAllowRetry)
                    {

                        if (Utils.ShowMessageQuestionYesNo(Utils.GetMessage("MT_0110")) == DialogResult.Yes)
                        {
                            blnRetry = true;
                        }
                        else
                        {
                            blnRetry = false;
                        }
                    }
                    else
                    {
                        blnRetry = false;
                    }
                }
            }
            // The same form fields are resent unchanged on every retry, and the client is disposed
            // only once the loop ends.
            webClient.Dispose();
            SetOnlineTemplateUpdateStatus(mobjConfig, blnUpdated);
            if (blnUpdated)
            {
                SetSurveyGoogleAppURL(mobjConfig, Utils.GetGoogleAppURL());
            }
            return blnUpdated;

        }

        /// <summary>
        /// Stores the upload result in C37 as the text "1" or "0". A null sheet leaves nothing
        /// written.
        /// </summary>
        private void SetOnlineTemplateUpdateStatus(Worksheet aobjSheetConfig, bool ablnUpdated)
        {
            if (aobjSheetConfig == null)
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Range updateStatus = aobjSheetConfig.get_Range("C37", Missing.Value);
            if (updateStatus != null)
            {
                string status = "1";
                if (!ablnUpdated)
                {
                    status = "0";
                }
                updateStatus.Value2 = status;
            }
        }

        private bool GetOnlineTemplateUpdateStatus(Worksheet aobjSheetConfig)
        {
            bool blnUpdated = false;
            if (aobjSheetConfig != null)
            {
                Microsoft.Office.Interop.Excel.Range updateStatus = aobjSheetConfig.get_Range("C37", Missing.Value);
                string strValue = GetExcelRangeValue(updateStatus);
                // Only an exact "1" counts as updated; an empty cell, any other text or a null
                // sheet yields false.
                if (strValue == "1")
                {
                    blnUpdated = true;
                }
            }
            return blnUpdated;
        }

        /// <summary>
        /// Writes the base URL to E37 only while that cell is empty, so the URL from the first
        /// successful upload stays recorded even if Utils.GetGoogleAppURL later returns another. A
        /// null sheet or an empty URL changes nothing.
        /// </summary>
        private void SetSurveyGoogleAppURL(Worksheet aobjSheetConfig, string astrGoogleAppURL)
        {
            if (aobjSheetConfig == null)
            {
                return;
            }
            if (astrGoogleAppURL.Length == 0)
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Range surveyURL = aobjSheetConfig.get_Range("E37", Missing.Value);
            if (surveyURL != null)
            {
                string strSurveyURL = GetExcelRangeValue(surveyURL);
                if (strSurveyURL.Length == 0)
                {
                    surveyURL.Value2 = astrGoogleAppURL;
                }
            }
        }

        /// <summary>
        /// Returns the URL kept in E37, or an empty string when the sheet is null or the cell is
        /// empty.
        /// </summary>
        private string GetSurveyGoogleAppURL(Worksheet aobjSheetConfig)
        {
            string strURL = "";
            if (aobjSheetConfig != null)
            {
                Microsoft.Office.Interop.Excel.Range surveyURL = aobjSheetConfig.get_Range("E37", Missing.Value);
                if (surveyURL != null)
                {
                    strURL = GetExcelRangeValue(surveyURL);
                }
            }
            return strURL;
        }

        /// <summary>
        /// Builds the page that UploadTemplate posts. The template XML gets the reply URL, IsBody 0
        /// and the survey ID, and is rendered by Utils.OrignalHtml. Only &amp;lt; and &amp;gt; are
        /// turned back into angle brackets, so escaped markup becomes real tags while other
        /// entities stay encoded. InsertStyle then adds the style block.
        /// </summary>
        private string GetTemplete()
        {

            String strResult = "";

            XmlDocument tempxmlDoc = Utils.GetTemplateXMLDoc(mobjServey, mWorkbookMetaInfor.SurveyID, mobjExcelApplication.ActiveWorkbook.Name, false, mIsActived);
            XmlNode xmlNode = tempxmlDoc.SelectSingleNode("//ReplyURL");
            xmlNode.InnerText = Utils.GetGoogleAppURL() + "SendReply";
            xmlNode = tempxmlDoc.SelectSingleNode("//IsBody");
            xmlNode.InnerText = "0";
            xmlNode = tempxmlDoc.SelectSingleNode("//ExcelID");
            xmlNode.InnerText = mWorkbookMetaInfor.SurveyID;


            strResult = Utils.OrignalHtml(tempxmlDoc, 1);
            strResult = strResult.Replace("&lt;", "<");
            strResult = strResult.Replace("&gt;", ">");
            strResult = this.InsertStyle(strResult);

            return strResult;
        }

        /// <summary>
        /// Checks the email column of the data sheet. C19 gives the column in its "column:row"
        /// value, rows 1 and 2 are skipped, and each later address is trimmed and lower-cased. The
        /// first invalid address or first repeat shows a message, selects that cell and returns
        /// false. Blank and non-text cells are ignored.
        /// </summary>
        private bool CheckEmailValid()
        {

            Microsoft.Office.Interop.Excel.Range emailPos = mobjConfig.get_Range("C19", Missing.Value);
            string strTemp = GetExcelRangeValue(emailPos);
            int cellColumn = Convert.ToInt16(strTemp.Split(':')[0]);

            Hashtable hashEmail = new Hashtable();
            Microsoft.Office.Interop.Excel.Range objRange = mobjDataSheet.get_Range(
                mobjDataSheet.Cells[1, cellColumn], mobjDataSheet.Cells[mobjDataSheet.UsedRange.Rows.Count, cellColumn]);
            // Value2 of a one-column range is a 1-based two-dimensional array, so vAddr.Length
            // equals the row count and GetValue(i, 1) reads row i.
            Array vAddr = (Array)objRange.Value2;
            for (int i = 3; i <= vAddr.Length; i++)
            {
                string strAddr = vAddr.GetValue(i, 1) as string;

                if (strAddr != null)
                {
                    strAddr = strAddr.Trim().ToLower();

                    if (strAddr.Length > 0)
                    {
                        if (!Utils.IsValidEmail(strAddr))
                        {
                            Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0152", strAddr));

                            // A failed Select is ignored, so the message and the false result
                            // still apply.
                            try
                            {
                                Microsoft.Office.Interop.Excel.Range emailCell = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[i, cellColumn];
                                emailCell.Select();
                            }
                            catch
                            {
                            }
                            return false;
                        }

                        if (!hashEmail.ContainsKey(strAddr))
                        {
                            hashEmail.Add(strAddr, i);
                        }
                        else
                        {
                            Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0153", strAddr));

                            try
                            {
                                Microsoft.Office.Interop.Excel.Range emailCell = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[i, cellColumn];
                                emailCell.Select();
                            }
                            catch
                            {
                            }
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Starts collecting replies for the active workbook. The survey and its metadata are read
        /// first. The method then stops with a message for an announcement, for a workbook still in
        /// edit, or for a missing internet connection, checked in that order. With a non-empty
        /// survey ID it starts a ReceiveReply background worker and saves the workbook, ignoring
        /// save errors; an empty ID ends without a message.
        /// </summary>
        private void PrecessReply()
        {
            if (mobjExcelApplication.ActiveWorkbook == null)
            {
                return;
            }
            Workbook currentWorkbook = mobjExcelApplication.ActiveWorkbook;
            SendReplySurveyInfo sendSurveyInfo = new SendReplySurveyInfo();
            sendSurveyInfo.Survey = CreateServeyFromTemplete(currentWorkbook);
            sendSurveyInfo.Workbook = currentWorkbook;
            sendSurveyInfo.SurveyMeta = new SurveyMetaInfor(currentWorkbook);
            if (sendSurveyInfo.Survey.SurveyType == SurveyType.Announcement)
            {
                Utils.ShowMessageInformation(Utils.GetMessage("MT_Announcement_Receive"));
                return;
            }
            if (IsExcelInEdit())
            {
                Utils.ShowMessageInformation(Utils.GetMessage("MT_Connect_Receive_Excel_In_Edit"));
                return;
            }
            if (!Utils.IsInternetConnected())
            {
                Utils.ShowMessageWarning(Utils.GetMessage("MT_0168"));
                return;
            }
            if (sendSurveyInfo.SurveyMeta.SurveyID != String.Empty)
            {
                CreateBackgroundWorker(SendMode.ReceiveReply, sendSurveyInfo);
                try
                {
                    currentWorkbook.Save();
                }
                catch
                {
                }
            }
        }
        #endregion
    }

}
