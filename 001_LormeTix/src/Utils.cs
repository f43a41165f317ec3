using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Redemption;
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LormeTix
{
    /// <summary>
    /// Shared helpers of the add-in: messages and message boxes, install paths and settings, checks,
    /// the survey's rendering (template XML, online page, mail body), mail sending and shell calls.
    /// </summary>
    public static class Utils
    {
        /// <summary>Called by the questionnaire form to save or to send the survey it edits.</summary>
        public delegate void delegateApplyQuestion(Servey survey);

        /// <summary>
        /// The tag of the "all rosters" node of the master roster tree; real distribution lists are
        /// tagged with their ids.
        /// </summary>
        public const string RosterListNodeTag = "";

        private const string ROOT_KEY = @"Software\KM Sciences\BelraTec";
        private const string ROOT_KEY_OLD = @"Software\KM Sciences\CooWire";
        private const string ADDIN_KEY = @"Software\Microsoft\Office\Excel\Addins\LormeTix.Connect";
        private const string REG_VALUE_LOAD_BEHAVIOR = "LoadBehavior";
        private const string REG_VALUE_OUTLOOK_ADDIN = "EnableOutlookAddin";
        private const string REG_VALUE_ACTIVE_CODE = "ActiveCode";
        private const string REG_VALUE_USER_NAME = "UserName";
        private const string REG_VALUE_COMPANY = "Company";
        private const string EDITION = "Standard";
        private const string HELP_FILE = "help.html";
        private const string STYLE_FOLDER = "Styles";
        private const string BUY_URL = "http://www.lormetix.example/buy";
        private const string SURVEY_URL_SETTING = "LORMETIX_SURVEY_URL";
        private const string DEFAULT_SURVEY_URL = "http://127.0.0.1:8765/";
        private const string ROSTERID = "ExcelID=";

        #region Messages

        /// <summary>
        /// The text of a message in the current UI culture; a key that the messages lack gives the
        /// key itself, so a missing text shows up instead of leaving a blank.
        /// </summary>
        public static string GetMessage(string key)
        {
            string text = null;
            try
            {
                text = LormeTix.Resources.Message.ResourceManager.GetString(key, Thread.CurrentThread.CurrentUICulture);
            }
            catch (MissingManifestResourceException)
            {
            }
            return text ?? key;
        }

        /// <summary>The message with {0}, {1}... filled in; text that is no valid format is returned as it is.</summary>
        public static string GetMessageFomatted(string key, params object[] args)
        {
            string text = GetMessage(key);
            try
            {
                return string.Format(text, args ?? new object[0]);
            }
            catch (FormatException)
            {
                return text;
            }
        }

        /// <summary>A picture of the messages (e.g. "text_exa"), or null.</summary>
        public static Bitmap GetMessageImage(string key)
        {
            try
            {
                return LormeTix.Resources.Message.ResourceManager.GetObject(key, Thread.CurrentThread.CurrentUICulture) as Bitmap;
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }

        public static void ShowError(Exception ex)
        {
            if (ex == null)
            {
                return;
            }
            ShowMessage(ex.Message, ex.ToString(), MessageBoxIcon.Error);
        }

        public static void ShowError(string message)
        {
            ShowMessage(message, "", MessageBoxIcon.Error);
        }

        public static void ShowMessageInformation(string message)
        {
            ShowMessage(message, "", MessageBoxIcon.Information);
        }

        public static void ShowMessageWarning(string message)
        {
            ShowMessage(message, "", MessageBoxIcon.Warning);
        }

        /// <summary>Asks a yes/no question; frmException has only an OK button, so this uses the message box.</summary>
        public static DialogResult ShowMessageQuestionYesNo(string message)
        {
            return DevComponents.DotNetBar.MessageBoxEx.Show(message, GetMessage("MC_0001"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private static void ShowMessage(string message, string detail, MessageBoxIcon icon)
        {
            using (frmException form = new frmException(message, detail, icon, GetMessage("MC_0001")))
            {
                form.ShowDialog();
            }
        }

        #endregion

        #region Paths and settings

        /// <summary>
        /// The folder of LormeTix.dll, ending with a separator. The original location is used, not
        /// a shadow copy, since the data files lie beside the original.
        /// </summary>
        public static string GetInstallDIR()
        {
            Assembly assembly = typeof(Utils).Assembly;
            string path = null;
            try
            {
#pragma warning disable 618
                Uri codeBase = new Uri(assembly.CodeBase);
#pragma warning restore 618
                if (codeBase.IsFile)
                {
                    path = codeBase.LocalPath;
                }
            }
            catch
            {
            }
            if (string.IsNullOrEmpty(path))
            {
                path = assembly.Location;
            }
            return WithSeparator(Path.GetDirectoryName(path));
        }

        /// <summary>The user's application data folder, ending with a separator.</summary>
        public static string GetAppDataDIR()
        {
            return WithSeparator(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        }

        /// <summary>The folder part of a path, without a separator at the end: "C:\a\b.html" gives "C:\a".</summary>
        public static string GetParentPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }
            int index = path.LastIndexOfAny(new char[] { '\\', '/' });
            if (index < 0)
            {
                return "";
            }
            return path.Substring(0, index);
        }

        /// <summary>A registry value as text, or the default when the key or value is missing.</summary>
        public static string GetStrRegVal(RegistryKey root, string subKey, string valueName, string defaultValue)
        {
            try
            {
                using (RegistryKey key = root.OpenSubKey(subKey, false))
                {
                    if (key == null)
                    {
                        return defaultValue;
                    }
                    object value = key.GetValue(valueName);
                    return value == null ? defaultValue : value.ToString();
                }
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// The style sheet of a survey style: Styles/style{n}.css in the install folder; a style
        /// without its file falls back to style 0.
        /// </summary>
        public static string GetStyleFile(int style)
        {
            string folder = Path.Combine(GetInstallDIR(), STYLE_FOLDER);
            string file = Path.Combine(folder, "style" + style.ToString(CultureInfo.InvariantCulture) + ".css");
            if (!File.Exists(file))
            {
                string first = Path.Combine(folder, "style0.css");
                if (File.Exists(first))
                {
                    return first;
                }
            }
            return file;
        }

        public static string GetVersion()
        {
            return typeof(Utils).Assembly.GetName().Version.ToString();
        }

        /// <summary>The edition, as the licence component is told.</summary>
        public static string GetEdition()
        {
            return EDITION;
        }

        /// <summary>Who the product is registered to: the user's name and, on a second line, the company.</summary>
        public static string GetUserNameAndCompany()
        {
            string name = GetStrRegVal(Registry.CurrentUser, ROOT_KEY, REG_VALUE_USER_NAME, "");
            if (name.Length == 0)
            {
                name = Environment.UserName;
            }
            string company = GetStrRegVal(Registry.CurrentUser, ROOT_KEY, REG_VALUE_COMPANY, "");
            return company.Length == 0 ? name : name + "\r\n" + company;
        }

        /// <summary>The language setting as stored, e.g. "en-us" (one of the message "cultureInfo" list).</summary>
        public static string GetCurrentCultureLanguage()
        {
            return new EasyRosterLinkConfig().GetConfigValue(EasyRosterLinkConfig.ConfigItem.Language);
        }

        /// <summary>Makes the current thread use the language setting.</summary>
        public static void SetCurrnetThreadCulture()
        {
            SetCurrnetThreadCulture(GetCurrentCultureLanguage());
        }

        /// <summary>Makes the current thread use a culture, e.g. "en-us"; an unknown name changes nothing.</summary>
        public static void SetCurrnetThreadCulture(string culture)
        {
            if (string.IsNullOrEmpty(culture))
            {
                return;
            }
            CultureInfo info;
            try
            {
                info = new CultureInfo(culture);
            }
            catch (ArgumentException)
            {
                return;
            }
            Thread.CurrentThread.CurrentUICulture = info;
            Thread.CurrentThread.CurrentCulture = info;
        }

        /// <summary>Whether Excel loads the add-in: its LoadBehavior says "load" (3), or it has none yet.</summary>
        public static bool GetAddinStatus()
        {
            string value = GetStrRegVal(Registry.CurrentUser, ADDIN_KEY, REG_VALUE_LOAD_BEHAVIOR, "");
            int behavior;
            if (!int.TryParse(value, out behavior))
            {
                return true;
            }
            return (behavior & 1) == 1;
        }

        public static void SetAddinStatus(bool enabled)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ADDIN_KEY))
            {
                key.SetValue(REG_VALUE_LOAD_BEHAVIOR, enabled ? 3 : 2, RegistryValueKind.DWord);
            }
        }

        /// <summary>Whether the Outlook companion files replies into the log folder; on unless turned off.</summary>
        public static bool IsEnableERLOutlookAddin()
        {
            return GetStrRegVal(Registry.CurrentUser, ROOT_KEY, REG_VALUE_OUTLOOK_ADDIN, "1") != "0";
        }

        public static void SetEnableERLOutlookAddin(bool enabled)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ROOT_KEY))
            {
                key.SetValue(REG_VALUE_OUTLOOK_ADDIN, enabled ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// True only when the licence component has recorded an activation: an activation code
        /// under the product's key (either of the two keys the code hands to it).
        /// </summary>
        public static bool CheckIsActived()
        {
            return GetStrRegVal(Registry.CurrentUser, ROOT_KEY, REG_VALUE_ACTIVE_CODE, "").Trim().Length > 0
                || GetStrRegVal(Registry.CurrentUser, ROOT_KEY_OLD, REG_VALUE_ACTIVE_CODE, "").Trim().Length > 0;
        }

        /// <summary>The product's logo goes into what is sent until the product is activated.</summary>
        public static bool IsDisplayBelraTecLogo(bool isActived)
        {
            return !isActived;
        }

        /// <summary>
        /// The address of the online survey service, ending with "/": the setting
        /// LORMETIX_SURVEY_URL (environment), else the service on this machine.
        /// </summary>
        public static string GetGoogleAppURL()
        {
            string url = Environment.GetEnvironmentVariable(SURVEY_URL_SETTING);
            if (string.IsNullOrEmpty(url) || url.Trim().Length == 0)
            {
                url = DEFAULT_SURVEY_URL;
            }
            url = url.Trim();
            if (!url.EndsWith("/"))
            {
                url += "/";
            }
            return url;
        }

        private static string WithSeparator(string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                return "";
            }
            if (folder.EndsWith(Path.DirectorySeparatorChar.ToString()) || folder.EndsWith("/") || folder.EndsWith("\\"))
            {
                return folder;
            }
            return folder + Path.DirectorySeparatorChar;
        }

        #endregion

        #region Checks

        private static readonly Regex EmailPattern = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?(\.[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?)*$",
            RegexOptions.Compiled);

        /// <summary>
        /// One plain address, "name@domain", without spaces or a display name: the name is dot-separated
        /// words of letters, digits and !#$%&amp;'*+/=?^_`{|}~-; the domain dot-separated labels of
        /// letters, digits and inner hyphens (a one-label domain such as "localhost" is allowed).
        /// </summary>
        public static bool IsValidEmail(string address)
        {
            if (string.IsNullOrEmpty(address) || address.Length > 254)
            {
                return false;
            }
            return EmailPattern.IsMatch(address);
        }

        /// <summary>A number as the current culture writes it, e.g. "12", "-3.5", "1,000".</summary>
        public static bool IsNumeric(string text)
        {
            double value;
            return !string.IsNullOrEmpty(text)
                && double.TryParse(text.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value);
        }

        /// <summary>Whether the survey service answers: a TCP connection to its host and port succeeds.</summary>
        public static bool IsInternetConnected()
        {
            try
            {
                Uri url = new Uri(GetGoogleAppURL());
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult result = client.BeginConnect(url.Host, url.Port, null, null);
                    if (!result.AsyncWaitHandle.WaitOne(2000))
                    {
                        return false;
                    }
                    client.EndConnect(result);
                    return client.Connected;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Outlook (here the Outlook stand-in and its mail store) is always installed.</summary>
        public static bool CheckOutlookInstalled()
        {
            return true;
        }

        /// <summary>Whether the Outlook profile has an account to send mail through.</summary>
        public static bool HasAccountInOutlook()
        {
            RDOSession session = null;
            try
            {
                session = new RDOSession();
                session.Logon("", "", false, false, null, false);
                RDOAccountOrderList accounts = GetMailAccountsInOutlook(session);
                return accounts != null && accounts.Count > 0;
            }
            catch
            {
                return false;
            }
            finally
            {
                try
                {
                    if (session != null)
                    {
                        session.Logoff();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Whether a program runs, by process name without ".exe" (case ignored). Outlook runs as a
        /// process only on Windows; elsewhere the Outlook stand-in inside this process plays it, and
        /// it counts as running when its application object can be had.
        /// </summary>
        public static bool IsProcessOpen(string name)
        {
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    if (string.Equals(process.ProcessName, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
                catch
                {
                }
                finally
                {
                    process.Dispose();
                }
            }
            if (string.Equals(name, "Outlook", StringComparison.OrdinalIgnoreCase) && !IsWindows())
            {
                try
                {
                    Outlook.Application app = new Outlook.Application();
                    return app.GetNamespace("MAPI") != null;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        #endregion

        #region Survey rendering

        /// <summary>
        /// The survey as XML, the input of OrignalHtml and OrignalBody. The callers fill in
        /// ReplyURL, htmlFile, ExcelID, ExcelName, To, SurveyMode, MemberName and IsBody before
        /// rendering; FieldList is the survey's field list as Servey.GetFieldDefineXML writes it.
        /// </summary>
        public static XmlDocument GetTemplateXMLDoc(Servey survey, string surveyID, string excelName, bool isPreview, bool isActived)
        {
            surveyID = surveyID ?? "";
            string serviceURL = GetGoogleAppURL();
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Survey");
            doc.AppendChild(root);

            int pageCount = survey.PageCount;
            foreach (Field field in survey.FieldList)
            {
                pageCount = Math.Max(pageCount, field.PageNo);
            }

            AddNode(root, "ExcelID", surveyID);
            AddNode(root, "ExcelName", excelName ?? "");
            AddNode(root, "Title", string.IsNullOrEmpty(survey.Title) ? survey.Subject : survey.Title);
            AddNode(root, "Subject", survey.Subject);
            AddNode(root, "Description", survey.Description);
            AddNode(root, "Instruction", survey.Instruction);
            AddNode(root, "Style", survey.Style.ToString(CultureInfo.InvariantCulture));
            AddNode(root, "SurveyType", survey.SurveyType.ToString(CultureInfo.InvariantCulture));
            AddNode(root, "Anonymous", survey.Anonymous ? "1" : "0");
            AddNode(root, "PageCount", Math.Max(pageCount, 1).ToString(CultureInfo.InvariantCulture));
            AddNode(root, "IsPreview", isPreview ? "1" : "0");
            AddNode(root, "IsActived", isActived ? "1" : "0");
            AddNode(root, "ShowLogo", IsDisplayBelraTecLogo(isActived) ? "1" : "0");
            AddNode(root, "ReplyURL", serviceURL + "SendReply");
            AddNode(root, "htmlFile", surveyID.Length == 0 ? "" : serviceURL + "JoinSurvey?ExcelID=" + surveyID);
            AddNode(root, "To", "");
            AddNode(root, "MemberName", "");
            AddNode(root, "SurveyMode", "0");
            AddNode(root, "IsBody", "0");

            XmlElement fieldList = doc.CreateElement("FieldList");
            foreach (Field field in survey.FieldList)
            {
                fieldList.AppendChild(field.ToXMLElement(doc));
            }
            root.AppendChild(fieldList);
            return doc;
        }

        /// <summary>
        /// The survey as a page: 1 gives the online form (posted to ReplyURL), any other value the
        /// mail body as OrignalBody writes it.
        /// </summary>
        public static string OrignalHtml(XmlDocument xmlDoc, int isPreview)
        {
            if (isPreview == 1)
            {
                return RenderPage(xmlDoc);
            }
            return OrignalBody(xmlDoc);
        }

        /// <summary>
        /// The survey as a mail body (HTML). In e-mail mode (SurveyMode 0) the questions are numbered
        /// "N. name", choices are listed with letters A, B, ... and every answer gets a bracket "[ ]"
        /// for the reply; the body ends with "ExcelID=id", which OutlookParser reads back. In form
        /// mode (any other SurveyMode) the body links to the online page instead of listing the questions.
        /// </summary>
        public static string OrignalBody(XmlDocument xmlDoc)
        {
            string memberName = NodeText(xmlDoc, "MemberName");
            string description = NodeText(xmlDoc, "Description");
            string instruction = NodeText(xmlDoc, "Instruction");
            string link = NodeText(xmlDoc, "htmlFile");
            string excelID = NodeText(xmlDoc, "ExcelID");
            bool emailMode = NodeText(xmlDoc, "SurveyMode") != "2";

            StringBuilder html = new StringBuilder();
            html.Append("<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n</head>\r\n<body>\r\n");
            html.Append("<div style=\"font-family:Arial,Helvetica,sans-serif;font-size:10pt;\">\r\n");
            if (memberName.Length > 0)
            {
                html.Append("<div>" + EncodeLines(memberName) + "</div>\r\n<div>&nbsp;</div>\r\n");
            }
            if (description.Length > 0)
            {
                html.Append("<div>" + EncodeLines(description) + "</div>\r\n<div>&nbsp;</div>\r\n");
            }
            if (link.Length > 0)
            {
                html.Append("<div><a href=\"" + Encode(link) + "\">Answer this survey online</a></div>\r\n<div>&nbsp;</div>\r\n");
            }
            if (instruction.Length > 0)
            {
                html.Append("<div>" + EncodeLines(instruction) + "</div>\r\n<div>&nbsp;</div>\r\n");
            }
            if (emailMode)
            {
                html.Append("<div><i>To answer by mail, reply to this message and type each answer between the square brackets below its question. "
                    + "For a choice type its letter; for several choices type their letters separated by commas.</i></div>\r\n");
                int number = 0;
                foreach (Field field in ReadFields(xmlDoc))
                {
                    string type = field.NumberFormatName;
                    html.Append("<div>&nbsp;</div>\r\n");
                    if (type == "Descriptive Text")
                    {
                        html.Append("<div>" + EncodeLines(field.Name) + "</div>\r\n");
                        continue;
                    }
                    number++;
                    html.Append("<div><b>" + number.ToString(CultureInfo.InvariantCulture) + ". " + Encode(field.Name) + "</b></div>\r\n");
                    string[] options = GetOptions(field);
                    if (type == "Single Selection" || type == "List Box Selection" || type == "Multiple Selection")
                    {
                        for (int i = 0; i < options.Length; i++)
                        {
                            string letter = i < 26 ? ((char)('A' + i)).ToString() + "." : "-";
                            // A bracket in an option would be read as the answer, so options show
                            // parentheses instead; the parser takes the option's value from the field list.
                            string text = options[i].Replace("[", "(").Replace("]", ")");
                            html.Append("<div>&nbsp;&nbsp;&nbsp;" + letter + " " + Encode(text) + "</div>\r\n");
                        }
                        html.Append("<div><i>" + (type == "Multiple Selection" ? "(type the letters of your choices, separated by commas)" : "(type the letter of your choice)") + "</i></div>\r\n");
                    }
                    else if (type == "Date")
                    {
                        html.Append("<div><i>(a date, " + Encode(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern) + ")</i></div>\r\n");
                    }
                    else if (type == "Number")
                    {
                        html.Append("<div><i>(a number)</i></div>\r\n");
                    }
                    html.Append("<div>[&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;]</div>\r\n");
                }
                html.Append("<div>&nbsp;</div>\r\n");
            }
            if (NodeText(xmlDoc, "ShowLogo") == "1")
            {
                html.Append(GetLogoHtml() + "\r\n");
            }
            html.Append("<div style=\"color:#999999;font-size:8pt;\">" + ROSTERID + Encode(excelID) + "</div>\r\n");
            html.Append("</div>\r\n</body>\r\n</html>\r\n");
            return html.ToString();
        }

        /// <summary>
        /// The online form: one input per question, named by CreateMd5 of the question's name (the
        /// key the reply import matches against the data sheet's headers); choices post their
        /// option text, a multiple choice once per ticked option. Hidden fields ExcelID and
        /// MemberEmail go with it (the page fills MemberEmail from its address when empty). Pages
        /// are shown one at a time. A preview page, or one opened with "cancelvalid=1", posts nothing.
        /// </summary>
        private static string RenderPage(XmlDocument xmlDoc)
        {
            string title = NodeText(xmlDoc, "Title");
            if (title.Length == 0)
            {
                title = NodeText(xmlDoc, "Subject");
            }
            string description = NodeText(xmlDoc, "Description");
            string instruction = NodeText(xmlDoc, "Instruction");
            bool preview = NodeText(xmlDoc, "IsPreview") == "1";
            List<Field> fields = ReadFields(xmlDoc);
            int pageCount = 1;
            int.TryParse(NodeText(xmlDoc, "PageCount"), out pageCount);
            foreach (Field field in fields)
            {
                pageCount = Math.Max(pageCount, field.PageNo);
            }
            pageCount = Math.Max(pageCount, 1);

            StringBuilder html = new StringBuilder();
            html.Append("<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n");
            html.Append("<title>" + Encode(title) + "</title>\r\n");
            html.Append("<style type=\"text/css\" id=\"lormetix-base\">\r\n"
                + "#survey { max-width: 760px; margin: 0 auto; padding: 8px; }\r\n"
                + ".question { margin: 14px 0; }\r\n"
                + ".question-title { font-weight: bold; margin-bottom: 4px; }\r\n"
                + ".option { display: block; margin: 2px 0 2px 16px; }\r\n"
                + ".descriptive { margin: 14px 0; }\r\n"
                + ".buttons { margin-top: 18px; }\r\n"
                + "</style>\r\n");
            html.Append("<script type=\"text/javascript\">\r\n"
                + "var pageCount = " + pageCount.ToString(CultureInfo.InvariantCulture) + ";\r\n"
                + "var currentPage = 1;\r\n"
                + "var isPreview = " + (preview ? "true" : "false") + ";\r\n"
                + "function queryValue(name) {\r\n"
                + "  var match = new RegExp('[?&]' + name + '=([^&?#]*)').exec(window.location.search);\r\n"
                + "  return match ? decodeURIComponent(match[1].replace(/\\+/g, ' ')) : '';\r\n"
                + "}\r\n"
                + "function showPage(n) {\r\n"
                + "  if (n < 1 || n > pageCount) return;\r\n"
                + "  for (var i = 1; i <= pageCount; i++) {\r\n"
                + "    var page = document.getElementById('page' + i);\r\n"
                + "    if (page) page.style.display = (i == n) ? 'block' : 'none';\r\n"
                + "  }\r\n"
                + "  currentPage = n;\r\n"
                + "  document.getElementById('btnPrev').style.display = n > 1 ? 'inline' : 'none';\r\n"
                + "  document.getElementById('btnNext').style.display = n < pageCount ? 'inline' : 'none';\r\n"
                + "  document.getElementById('btnSubmit').style.display = n == pageCount ? 'inline' : 'none';\r\n"
                + "}\r\n"
                + "function changeStyle(file) {\r\n"
                + "  var styles = document.getElementsByTagName('style');\r\n"
                + "  for (var i = styles.length - 1; i >= 0; i--) {\r\n"
                + "    if (styles[i].id != 'lormetix-base') styles[i].parentNode.removeChild(styles[i]);\r\n"
                + "  }\r\n"
                + "  var links = document.getElementsByTagName('link');\r\n"
                + "  var link = null;\r\n"
                + "  for (var j = 0; j < links.length; j++) {\r\n"
                + "    if (links[j].rel == 'stylesheet') { link = links[j]; break; }\r\n"
                + "  }\r\n"
                + "  if (!link) {\r\n"
                + "    link = document.createElement('link');\r\n"
                + "    link.rel = 'stylesheet';\r\n"
                + "    link.type = 'text/css';\r\n"
                + "    document.getElementsByTagName('head')[0].appendChild(link);\r\n"
                + "  }\r\n"
                + "  link.href = file;\r\n"
                + "}\r\n"
                + "function submitSurvey() {\r\n"
                + "  if (isPreview || queryValue('cancelvalid') == '1') return false;\r\n"
                + "  var inputs = document.getElementsByTagName('input');\r\n"
                + "  for (var i = 0; i < inputs.length; i++) {\r\n"
                + "    var input = inputs[i];\r\n"
                + "    if (input.className == 'number' && input.value.replace(/^\\s+|\\s+$/g, '') != '' && isNaN(Number(input.value))) {\r\n"
                + "      showPage(Number(input.getAttribute('data-page')));\r\n"
                + "      alert('Please enter a number.');\r\n"
                + "      input.focus();\r\n"
                + "      return false;\r\n"
                + "    }\r\n"
                + "  }\r\n"
                + "  return true;\r\n"
                + "}\r\n"
                + "function initSurvey() {\r\n"
                + "  var member = document.getElementById('MemberEmail');\r\n"
                + "  if (member && member.value == '') member.value = queryValue('MemberEmail');\r\n"
                + "  showPage(1);\r\n"
                + "}\r\n"
                + "</script>\r\n");
            html.Append("</head>\r\n<body>\r\n<div id=\"survey\">\r\n");
            html.Append("<h1 class=\"survey-title\">" + Encode(title) + "</h1>\r\n");
            if (description.Length > 0)
            {
                html.Append("<div class=\"survey-description\">" + EncodeLines(description) + "</div>\r\n");
            }
            if (instruction.Length > 0)
            {
                html.Append("<div class=\"survey-instruction\">" + EncodeLines(instruction) + "</div>\r\n");
            }
            html.Append("<form id=\"surveyForm\" name=\"surveyForm\" method=\"post\" action=\"" + Encode(NodeText(xmlDoc, "ReplyURL"))
                + "\" accept-charset=\"utf-8\" onsubmit=\"return submitSurvey();\">\r\n");
            html.Append("<input type=\"hidden\" name=\"ExcelID\" value=\"" + Encode(NodeText(xmlDoc, "ExcelID")) + "\">\r\n");
            html.Append("<input type=\"hidden\" name=\"MemberEmail\" id=\"MemberEmail\" value=\"" + Encode(NodeText(xmlDoc, "To")) + "\">\r\n");

            int number = 0;
            for (int page = 1; page <= pageCount; page++)
            {
                html.Append("<div class=\"survey-page\" id=\"page" + page.ToString(CultureInfo.InvariantCulture) + "\">\r\n");
                foreach (Field field in fields)
                {
                    if (Math.Max(field.PageNo, 1) != page)
                    {
                        continue;
                    }
                    if (field.NumberFormatName == "Descriptive Text")
                    {
                        html.Append("<div class=\"descriptive\">" + EncodeLines(field.Name) + "</div>\r\n");
                        continue;
                    }
                    number++;
                    html.Append(RenderQuestion(field, number, page));
                }
                html.Append("</div>\r\n");
            }
            html.Append("<div class=\"buttons\">\r\n"
                + "<input type=\"button\" id=\"btnPrev\" class=\"button\" value=\"&lt;&lt; Previous\" onclick=\"showPage(currentPage - 1);\">\r\n"
                + "<input type=\"button\" id=\"btnNext\" class=\"button\" value=\"Next &gt;&gt;\" onclick=\"showPage(currentPage + 1);\">\r\n"
                + "<input type=\"submit\" id=\"btnSubmit\" class=\"button\" value=\"Submit\">\r\n"
                + "</div>\r\n</form>\r\n");
            if (NodeText(xmlDoc, "ShowLogo") == "1")
            {
                html.Append("<div class=\"logo\">" + GetLogoHtml() + "</div>\r\n");
            }
            html.Append("</div>\r\n<script type=\"text/javascript\">initSurvey();</script>\r\n</body>\r\n</html>\r\n");
            return html.ToString();
        }

        private static string RenderQuestion(Field field, int number, int page)
        {
            string key = CreateMd5(Encoding.Default.GetBytes(field.Name));
            string type = field.NumberFormatName;
            StringBuilder html = new StringBuilder();
            html.Append("<div class=\"question\">\r\n<div class=\"question-title\"><span class=\"question-number\">"
                + number.ToString(CultureInfo.InvariantCulture) + ".</span> " + Encode(field.Name) + "</div>\r\n<div class=\"question-answer\">\r\n");
            string[] options = GetOptions(field);
            string pageAttribute = " data-page=\"" + page.ToString(CultureInfo.InvariantCulture) + "\"";
            switch (type)
            {
                case "Single Selection":
                case "Multiple Selection":
                    string inputType = type == "Single Selection" ? "radio" : "checkbox";
                    foreach (string option in options)
                    {
                        html.Append("<label class=\"option\"><input type=\"" + inputType + "\" name=\"" + key + "\" value=\"" + Encode(option) + "\"" + pageAttribute + "> "
                            + Encode(option) + "</label>\r\n");
                    }
                    break;
                case "List Box Selection":
                    html.Append("<select name=\"" + key + "\"" + pageAttribute + ">\r\n<option value=\"\"></option>\r\n");
                    foreach (string option in options)
                    {
                        html.Append("<option value=\"" + Encode(option) + "\">" + Encode(option) + "</option>\r\n");
                    }
                    html.Append("</select>\r\n");
                    break;
                case "Multi-line Text":
                    html.Append("<textarea name=\"" + key + "\" rows=\"5\" cols=\"60\"" + pageAttribute + ">" + Encode(field.DefaultValue) + "</textarea>\r\n");
                    break;
                case "Number":
                    html.Append("<input type=\"text\" class=\"number\" name=\"" + key + "\" size=\"20\" value=\"" + Encode(field.DefaultValue) + "\"" + pageAttribute + ">\r\n");
                    break;
                case "Date":
                    html.Append("<input type=\"text\" class=\"date\" name=\"" + key + "\" size=\"20\" value=\"" + Encode(field.GetDefaultValueFormated())
                        + "\" title=\"" + Encode(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern) + "\"" + pageAttribute + ">\r\n");
                    break;
                default:
                    html.Append("<input type=\"text\" class=\"text\" name=\"" + key + "\" size=\"60\" value=\"" + Encode(field.DefaultValue) + "\"" + pageAttribute + ">\r\n");
                    break;
            }
            html.Append("</div>\r\n</div>\r\n");
            return html.ToString();
        }

        private static List<Field> ReadFields(XmlDocument xmlDoc)
        {
            List<Field> fields = new List<Field>();
            XmlNode list = xmlDoc.SelectSingleNode("//FieldList");
            if (list == null)
            {
                return fields;
            }
            foreach (XmlNode node in list.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                {
                    continue;
                }
                Field field = new Field();
                field.InitFromXMLElement(element);
                fields.Add(field);
            }
            return fields;
        }

        /// <summary>The options of a choice, in letter order: Formula1 split on the literal backslash-zero, as the reply parser splits it.</summary>
        private static string[] GetOptions(Field field)
        {
            return (field.Formula1 ?? "").Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>The product's mark for what is sent, without its picture, which lives in the install folder and would not reach a recipient.</summary>
        private static string GetLogoHtml()
        {
            string logo = GetMessage("Email_Body_CooWire_Logo").Replace("GetInstallDIR()", GetInstallDIR());
            return Regex.Replace(logo, "<\\s*img[^>]*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private static void AddNode(XmlElement parent, string name, string text)
        {
            XmlElement node = parent.OwnerDocument.CreateElement(name);
            node.InnerText = text ?? "";
            parent.AppendChild(node);
        }

        private static string NodeText(XmlDocument xmlDoc, string name)
        {
            XmlNode node = xmlDoc.SelectSingleNode("//" + name);
            return node == null ? "" : node.InnerText;
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? "");
        }

        private static string EncodeLines(string text)
        {
            return Encode(text).Replace("\r\n", "\n").Replace("\n", "<br>\r\n");
        }

        /// <summary>Uppercase hex MD5 of bytes, as OutlookParser writes the keys of its answers.</summary>
        public static string CreateMd5(byte[] input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(input ?? new byte[0]);
                StringBuilder text = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    text.Append(b.ToString("X2"));
                }
                return text.ToString();
            }
        }

        /// <summary>Uppercase hex MD5 of a text in the system's default encoding, as OutlookParser hashes names.</summary>
        public static string CreateMd5(string input)
        {
            return CreateMd5(Encoding.Default.GetBytes(input ?? ""));
        }

        /// <summary>The letters of a 1-based column number: 1 gives "A", 26 "Z", 27 "AA".</summary>
        public static string ExcelColumnIndexToName(int index)
        {
            if (index < 1)
            {
                throw new ArgumentOutOfRangeException("index", index, "Excel columns are numbered from 1.");
            }
            string name = "";
            while (index > 0)
            {
                int rest = (index - 1) % 26;
                name = (char)('A' + rest) + name;
                index = (index - 1) / 26;
            }
            return name;
        }

        public static void SetRangeVaule2(Excel.Range range, string value)
        {
            range.Value2 = value;
        }

        #endregion

        #region Mail

        /// <summary>
        /// Sends through the Outlook profile: from the configured outgoing account, else the
        /// default one. Attachments that do not exist are left out.
        /// </summary>
        public static void SendMailUseOutlook(EasyRosterLinkConfig config, string subject, string to, string body, string[] attachments,
            bool isHtml, string replyEmail, string replyName, Outlook.Application application, RDOSession session)
        {
            if (application == null)
            {
                application = new Outlook.Application();
            }
            bool ownSession = session == null;
            if (ownSession)
            {
                session = new RDOSession();
                session.Logon("", "", false, false, null, false);
            }
            try
            {
                Outlook.MailItem mail = (Outlook.MailItem)application.CreateItem(Outlook.OlItemType.olMailItem);
                mail.To = to;
                mail.Subject = subject;
                if (isHtml)
                {
                    mail.HTMLBody = body;
                }
                else
                {
                    mail.Body = body;
                }
                if (attachments != null)
                {
                    foreach (string attachment in attachments)
                    {
                        string path = (attachment ?? "").Trim();
                        if (path.Length > 0 && File.Exists(path))
                        {
                            mail.Attachments.Add(path, Outlook.OlAttachmentType.olByValue, 1, "");
                        }
                    }
                }
                string account = config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.OutlookOutgoingAccount);
                if (CurrentAccountIsDefaultAccount(session, account, config))
                {
                    SafeMailItem safeMail = new SafeMailItem();
                    safeMail.Item = mail;
                    safeMail.Send();
                }
                else
                {
                    mail.Save();
                    RDOMail saved = session.GetMessageFromID(mail.EntryID, session.Stores.DefaultStore.EntryID, 16);
                    RDOAccount sendAccount = session.Accounts[account];
                    if (sendAccount != null)
                    {
                        saved.Account = sendAccount;
                    }
                    saved.Send();
                }
            }
            finally
            {
                if (ownSession)
                {
                    try
                    {
                        session.Logoff();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Sends through the built-in service account (the default SMTP settings), with the reply
        /// address and the organizer's name shown as the sender.
        /// </summary>
        public static void SendMailUseDefault(EasyRosterLinkConfig config, string subject, string to, string body, string[] attachments,
            bool isHtml, string replyEmail, string replyName)
        {
            string server = config.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPServer);
            int port = ToInt(config.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.Port), 25);
            bool ssl = config.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SSL) == "1";
            string user = config.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPUser);
            string password = config.GetConfigDefaultValue(EasyRosterLinkConfig.ConfigItem.SMTPPassword);
            SMTPServer smtp = new SMTPServer(server, port, ssl, user, password);
            smtp.SendMail(to, subject, body, isHtml, attachments ?? new string[0], replyEmail ?? "", replyName ?? "", replyName ?? "");
        }

        /// <summary>
        /// Sends through the SMTP server of the settings (server, port, SSL, authentication, user,
        /// password); AOL's servers go through ESMTPServer, as the settings dialog tests them.
        /// </summary>
        public static void SendMailUseSMTP(EasyRosterLinkConfig config, string subject, string to, string body, string[] attachments,
            bool isHtml, string replyEmail, string replyName)
        {
            string server = config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPServer).Trim();
            int port = ToInt(config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.Port), 25);
            bool ssl = config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SSL) == "1";
            bool authentication = config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.Authentication) != "0";
            // Without a login the mail goes out from the reply address of the settings.
            string user = authentication ? config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPUser).Trim() : (replyEmail ?? "");
            string password = config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SMTPPassword);
            if (server.ToLower().EndsWith("aol.com"))
            {
                ESMTPServer esmtp = new ESMTPServer(server, port, ssl, user, password);
                esmtp.SendMail(to, subject, body, isHtml, attachments ?? new string[0]);
            }
            else
            {
                SMTPServer smtp = new SMTPServer(server, port, ssl, authentication, user, password);
                smtp.SendMail(to, subject, body, isHtml, attachments ?? new string[0], replyEmail ?? "", replyName ?? "");
            }
        }

        private static int ToInt(string text, int defaultValue)
        {
            int value;
            return int.TryParse((text ?? "").Trim(), out value) ? value : defaultValue;
        }

        /// <summary>The accounts that can send mail, the default one first.</summary>
        public static RDOAccountOrderList GetMailAccountsInOutlook(RDOSession session)
        {
            return session.Accounts.GetOrder(rdoAccountCategory.acMail);
        }

        /// <summary>The address of an account; an Exchange account's is the Exchange user's address.</summary>
        public static string GetAccountAddress(RDOAccount account, string exchangeAddress)
        {
            if (account == null)
            {
                return "";
            }
            if (account.AccountType == rdoAccountType.atExchange && !string.IsNullOrEmpty(exchangeAddress))
            {
                return exchangeAddress;
            }
            return account.SMTPAddress ?? "";
        }

        /// <summary>The user name of an account; an Exchange account's is the Exchange user's name.</summary>
        public static string GetAccountUserName(RDOAccount account, string exchangeName)
        {
            if (account == null)
            {
                return "";
            }
            if (account.AccountType == rdoAccountType.atExchange && !string.IsNullOrEmpty(exchangeName))
            {
                return exchangeName;
            }
            return account.DisplayName ?? "";
        }

        /// <summary>Whether the account of that name is the profile's default account.</summary>
        public static bool CurrentAccountIsDefaultAccount(RDOSession session, string accountName)
        {
            RDOAccount account = GetDefaultAccountInOutlook(session);
            return account != null && string.Equals(account.Name, accountName, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Whether mail to be sent from the configured outgoing account goes out through the
        /// default account: no account chosen, an account the profile no longer has, or the
        /// default one itself (the setting OutgoingAccountIsDefault decides when the profile has none).
        /// </summary>
        public static bool CurrentAccountIsDefaultAccount(RDOSession session, string accountName, EasyRosterLinkConfig config)
        {
            if (string.IsNullOrEmpty(accountName))
            {
                return true;
            }
            if (session.Accounts[accountName] == null)
            {
                return true;
            }
            if (GetDefaultAccountInOutlook(session) == null)
            {
                return config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.OutgoingAccountIsDefault) != "0";
            }
            return CurrentAccountIsDefaultAccount(session, accountName);
        }

        /// <summary>The name of the account mail goes out from: the configured one while the profile has it, else the default one.</summary>
        public static string GetCurrentAccount(EasyRosterLinkConfig config, RDOSession session)
        {
            string name = config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.OutlookOutgoingAccount);
            if (!string.IsNullOrEmpty(name) && session.Accounts[name] != null)
            {
                return session.Accounts[name].Name;
            }
            RDOAccount account = GetDefaultAccountInOutlook(session);
            return account == null ? "" : account.Name;
        }

        /// <summary>The profile's default account, else its first mail account, else null.</summary>
        public static RDOAccount GetDefaultAccountInOutlook(RDOSession session)
        {
            RDOAccount account = session.Accounts.DefaultAccount;
            if (account == null)
            {
                RDOAccountOrderList accounts = GetMailAccountsInOutlook(session);
                if (accounts.Count > 0)
                {
                    account = accounts[1];
                }
            }
            return account;
        }

        /// <summary>
        /// The address and name of the Exchange user, when the profile has an Exchange account;
        /// otherwise both stay as they are.
        /// </summary>
        public static void GetExchangeUserInfo(RDOSession session, ref string address, ref string name)
        {
            try
            {
                bool hasExchange = false;
                foreach (RDOAccount account in session.Accounts)
                {
                    if (account.AccountType == rdoAccountType.atExchange)
                    {
                        hasExchange = true;
                        break;
                    }
                }
                if (!hasExchange)
                {
                    return;
                }
                RDOAddressEntry user = session.CurrentUser;
                if (user != null)
                {
                    address = user.SMTPAddress ?? address;
                    name = user.Name ?? name;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Shell

        /// <summary>Opens a web address in the browser; where nothing can open it, nothing happens.</summary>
        public static void OpenURL(string url)
        {
            Open(url);
        }

        /// <summary>Opens a file with its program; where nothing can open it, nothing happens.</summary>
        public static void OpenFile(string path)
        {
            Open(path);
        }

        /// <summary>Opens the help page, help.html in the install folder.</summary>
        public static void OpenHelp()
        {
            string file = GetInstallDIR() + HELP_FILE;
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("The help page is missing: " + file, file);
            }
            Open(file);
        }

        /// <summary>Opens the purchase page.</summary>
        public static void BuyNow()
        {
            OpenURL(BUY_URL);
        }

        private static void Open(string target)
        {
            if (string.IsNullOrEmpty(target))
            {
                return;
            }
            if (IsWindows())
            {
                Process.Start(target);
                return;
            }
            string opener = FindProgram("xdg-open");
            if (opener == null)
            {
                return;
            }
            ProcessStartInfo start = new ProcessStartInfo(opener, "\"" + target.Replace("\"", "\\\"") + "\"");
            start.UseShellExecute = false;
            using (Process.Start(start))
            {
            }
        }

        private static bool IsWindows()
        {
            PlatformID platform = Environment.OSVersion.Platform;
            return platform != PlatformID.Unix && platform != PlatformID.MacOSX;
        }

        private static string FindProgram(string name)
        {
            string path = Environment.GetEnvironmentVariable("PATH") ?? "";
            foreach (string folder in path.Split(Path.PathSeparator))
            {
                if (folder.Length == 0)
                {
                    continue;
                }
                string file = Path.Combine(folder, name);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>Moves the selected item of a list one place up.</summary>
        public static void ListViewUpMove(ListView listView)
        {
            MoveSelected(listView, -1);
        }

        /// <summary>Moves the selected item of a list one place down.</summary>
        public static void ListViewDownMove(ListView listView)
        {
            MoveSelected(listView, 1);
        }

        private static void MoveSelected(ListView listView, int step)
        {
            if (listView == null || listView.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = listView.SelectedItems[0];
            int index = item.Index;
            int target = index + step;
            if (target < 0 || target >= listView.Items.Count)
            {
                return;
            }
            listView.BeginUpdate();
            try
            {
                listView.Items.RemoveAt(index);
                listView.Items.Insert(target, item);
                item.Selected = true;
                item.Focused = true;
            }
            finally
            {
                listView.EndUpdate();
            }
            item.EnsureVisible();
        }

        /// <summary>
        /// Lets go of an Office object: a COM object's reference is released; a .NET object (as the
        /// stand-ins are) is left to the garbage collector, and is not disposed, since Excel and
        /// Outlook live on after the add-in lets go.
        /// </summary>
        public static void DisposeObject(object obj)
        {
            try
            {
                if (obj != null && Marshal.IsComObject(obj))
                {
                    Marshal.ReleaseComObject(obj);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Logs a Redemption session off, if there is one, and lets go of it; a failed logoff is
        /// ignored.
        /// </summary>
        public static void LogoffSession(RDOSession session)
        {
            try
            {
                if (session != null)
                {
                    session.Logoff();
                }
            }
            catch
            {
            }
            DisposeObject(session);
        }

        #endregion
    }
}
