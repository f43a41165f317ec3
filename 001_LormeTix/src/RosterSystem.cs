/*
 * Gathers e-mail contacts into de-duplicated Roster lists from three sources: a text file, the
 * default Contacts folder of an RDO session, or the tables of an Excel workbook read through OLE
 * DB. It also keeps survey records in an XML file under a per-user data folder. The three
 * importers share one pattern: each address is lowercased and kept only the first time it appears,
 * with a Hashtable keyed on the address beside an ArrayList that holds the result in order.
 * SaveSurveyInfo creates or updates one Field element per survey ID, UpdateSurveyIsSendByID flags
 * it as sent, and the count and lookup methods query those Field elements. Config-backed helpers
 * read the trial survey flag and the default reply mode, and map between the stored Form/Email
 * values and display text split from a message resource.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Data.OleDb;
using System.Data;

namespace LormeTix
{
    internal static class RosterSystem
    {
        private const string SURVEY_XML_FILE = "Survey.xml";
        private const string MEMBER_XML_FILE = "Member.xml";
        private const string DISTRIBUTION_XML_FILE = "Distribution.xml";
        private const string DISTRIBUTIONLINK_XML_FILE = "DistributionLink.xml";
        private const string Item_SetupDate = "InstallDate";
        private const int TrailDays = 15;
        public const string DistrubutionID_PredefinedDistributionList = "00000000-0000-0000-0000-000000000000";
        public const int TRAIL_PROMPT_SURVEY_LIMIT = 2;
        public const int TRAIL_OVER_SURVEY_LIMIT = 5;


        public enum DeletePageOption
        {
            DeleteField,
            MoveFieldPrevPage,
            MoveFieldNextPage
        }

        public static ArrayList GetUserListFromFile(string astrFileName)
        {
            ArrayList userList = new ArrayList();
            Hashtable userHash = new Hashtable();
            string[] arrContacts;
            Roster user;
            string email;

            if (astrFileName.Length > 0)
            {
                string sText = System.IO.File.ReadAllText(astrFileName);

                // Line breaks split as CR LF pairs or as a bare LF.
                arrContacts = sText.Split(new string[] { " ", ",", ";", "\"", "\r\n", "\n", "[", "]", "\t" }, StringSplitOptions.RemoveEmptyEntries);
                // A token is any run of text between the separators, so an address survives only
                // if no separator falls inside it; each token is then left to Utils.IsValidEmail.
                foreach (string sContact in arrContacts)
                {
                    if (Utils.IsValidEmail(sContact))
                    {
                        user = new Roster();
                        user.Email = sContact.ToLower();
                        user.Name = sContact.Split('@')[0];
                        email = user.Email;
                        // The lowercased address is the key, so duplicates that differ only in
                        // case are dropped after the first.
                        if (!userHash.ContainsKey(email))
                        {
                            userList.Add(user);
                            userHash.Add(email, user);
                        }
                    }
                }
            }
            return userList;
        }


        /// <summary>
        /// Walks the default Contacts folder, taking Email1Address and FullName from contact items
        /// and Address and Name from each member of distribution-list items; other item types are
        /// ignored. An empty name falls back to the part of the address before '@', and entries
        /// with an empty address are skipped. Duplicates are dropped by lowercased address, exactly
        /// as in GetUserListFromFile.
        /// </summary>
        public static ArrayList GetUserListFromOutlook()
        {
            string strEmail = "";
            string strName = "";
            ArrayList userList = new ArrayList();
            Hashtable userHash = new Hashtable();

            Redemption.RDOSession Session = null;
            Redemption.RDOFolder myFolder;
            try
            {
                Session = new Redemption.RDOSession();
                Session.Logon("", "", false, true, null, false);

                myFolder = Session.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderContacts);
                // The index runs from 1 to Items.Count inclusive, matching the 1-based Item(i) and
                // GetMember(j) calls.
                for (int i = 1; i <= myFolder.Items.Count; i++)
                {
                    // An item that throws while being read is skipped silently, so one bad entry
                    // does not stop the scan; the same holds for single list members below.
                    try
                    {
                        Object obj = myFolder.Items.Item(i);
                        if (obj is Redemption.RDOContactItem)
                        {
                            Redemption.RDOContactItem contact = (Redemption.RDOContactItem)obj;
                            strEmail = contact.Email1Address;
                            strName = contact.FullName;
                            if (strName.Length == 0)
                            {
                                strName = strEmail.Split('@')[0];
                            }
                            if (strEmail.Length > 0)
                            {
                                Roster user = new Roster();
                                user.Email = strEmail.ToLower();
                                user.Name = strName;
                                string email = user.Email;
                                if (!userHash.ContainsKey(email))
                                {
                                    userList.Add(user);
                                    userHash.Add(email, user);
                                }
                            }
                        }
                        else if (obj is Redemption.RDODistListItem)
                        {
                            Redemption.RDODistListItem list = (Redemption.RDODistListItem)obj;
                            for (int j = 1; j <= list.Members.Count; j++)
                            {
                                try
                                {
                                    Redemption.RDOAddressEntry entry = list.GetMember(j);
                                    strEmail = entry.Address;
                                    strName = entry.Name;
                                    if (strName.Length == 0)
                                    {
                                        strName = strEmail.Split('@')[0];
                                    }
                                    if (strEmail.Length > 0)
                                    {
                                        Roster user = new Roster();
                                        user.Email = strEmail.ToLower();
                                        user.Name = strName;
                                        string email = user.Email;
                                        if (!userHash.ContainsKey(email))
                                        {
                                            userList.Add(user);
                                            userHash.Add(email, user);
                                        }
                                    }
                                }
                                catch
                                { 
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                // A session that was logged on is logged off on every path; a failure reaches the
                // caller.
                if (Session != null && Session.LoggedOn)
                {
                    Session.Logoff();
                }
            }
            return userList;
        }

        /// <summary>
        /// A .xls extension, in any case, uses the Jet 4.0 provider with Excel 8.0, and every other
        /// extension uses the ACE 12.0 provider with Excel 12.0. Every table listed in the schema
        /// is read whole. For each column, the header text is scanned first and then each cell from
        /// top to bottom. Both are split on spaces and square brackets, and valid addresses are
        /// kept by the same first-seen, lowercased rule as the other importers.
        /// </summary>
        public static ArrayList GetUserListFromExcel(string astrFileName)
        {
            ArrayList userList = new ArrayList();
            Hashtable userHash = new Hashtable();

            string strCon = "";
            FileInfo fileInfo = new FileInfo(astrFileName);
            if (fileInfo.Extension.ToLower() == ".xls")
            {
                strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + astrFileName +
                ";Extended Properties=Excel 8.0;";
            }
            else
            {
                strCon = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + astrFileName +
                ";Extended Properties=Excel 12.0;";
            }
            // The connection is created before the try block, so the finally can still attempt
            // Close when Open itself fails.
            OleDbConnection myConn = new OleDbConnection(strCon);
            try
            {
                myConn.Open();
                DataTable dt = myConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A table whose query or scan throws is skipped, and addresses already
                    // collected from earlier tables are kept.
                    try
                    {
                        string str = dt.Rows[i]["TABLE_NAME"].ToString();
                        OleDbDataAdapter myCommand = new OleDbDataAdapter("select * from [" + str + "]", myConn);
                        DataSet myDataSet = new DataSet();
                        myCommand.Fill(myDataSet);
                        for (int j = 0; j < myDataSet.Tables[0].Columns.Count; j++)
                        {
                            string sColName = myDataSet.Tables[0].Columns[j].ToString().Replace('#', '.').Trim();
                            if (sColName.Length > 0)
                            {
                                string[] arrContacts = sColName.Split(new char[] { ' ', '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string sContact in arrContacts)
                                {
                                    if (Utils.IsValidEmail(sContact))
                                    {
                                        Roster user = new Roster();
                                        user.Email = sContact.ToLower();
                                        user.Name = sContact.Split('@')[0];
                                        string email = user.Email;
                                        if (!userHash.ContainsKey(email))
                                        {
                                            userList.Add(user);
                                            userHash.Add(email, user);
                                        }
                                    }
                                }
                            }
                            for (int k = 0; k < myDataSet.Tables[0].Rows.Count; k++)
                            {
                                // Rows[k][j] picks cell j of row k, so cells are visited column by
                                // column; DBNull cells convert to an empty string and fail the
                                // length check.
                                string strCol = myDataSet.Tables[0].Rows[k][j].ToString().Trim();
                                if (strCol.Length > 0)
                                {
                                    string[] arrContacts = strCol.Split(new char[] { ' ', '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (string sContact in arrContacts)
                                    {
                                        if (Utils.IsValidEmail(sContact))
                                        {
                                            Roster user = new Roster();
                                            user.Email = sContact.ToLower();
                                            user.Name = sContact.Split('@')[0];
                                            string email = user.Email;
                                            if (!userHash.ContainsKey(email))
                                            {
                                                userList.Add(user);
                                                userHash.Add(email, user);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
            finally
            {
                // A failure while closing is swallowed, so it cannot replace an exception already
                // leaving the try block or stop the list being returned.
                try
                {
                    myConn.Close();
                }
                catch { }
            }
            return userList;
        }

        /// <summary>
        /// Each path getter goes through GetUserDataFolder, so asking for a path also creates the
        /// data folder if it is missing.
        /// </summary>
        public static string GetMemberXMLFilePath()
        {
            return GetUserDataFolder() + MEMBER_XML_FILE;
        }

        public static string GetDistributionXMLFilePath()
        {
            return GetUserDataFolder() + DISTRIBUTION_XML_FILE;
        }

        public static string GetDistributionLinkXMLFilePath()
        {
            return GetUserDataFolder() + DISTRIBUTIONLINK_XML_FILE;
        }

        public static string GetSurveyXMLFilePath()
        {
            return GetUserDataFolder() + SURVEY_XML_FILE;
        }

        /// <summary>
        /// Counts every child node under the SendFileList root, which SaveSurveyInfo fills with one
        /// Field element per survey; a missing file or root gives 0.
        /// </summary>
        public static int GetSurveyCount()
        {
            int count = 0;
            string xmlFile = GetSurveyXMLFilePath();
            if (File.Exists(xmlFile))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlFile);
                XmlNode root = doc.SelectSingleNode("SendFileList");
                if (root != null)
                {
                    count = root.ChildNodes.Count;
                }
            }
            return count;
        }

        /// <summary>
        /// Get Count of Send Surveys
        /// </summary>
        public static int GetSurveySendCount()
        {
            return GetSurveySendCountExceptID("");
        }

        public static int GetSurveySendCountExceptID(string astrSurveyID)
        {
            int count = 0;
            string xmlFile = GetSurveyXMLFilePath();
            if (File.Exists(xmlFile))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlFile);

                string sCondition = "//Field[@IsSend='1'";
                if (astrSurveyID.Length > 0)
                {
                    sCondition += " and @ExcelID!='" + astrSurveyID + "'";
                }
                sCondition += "]";
                count = doc.SelectNodes(sCondition).Count;
            }
            return count;
        }

        /// <summary>
        /// Remembered trial flag, filled by GetFillTrialSurveyStatus.
        /// </summary>
        private static bool mIsFillTrialSurvey = false;

        /// <summary>
        /// Caches only a true result: once the flag reads as "1", the config is not read again,
        /// while a false result is read from the config again on every call.
        /// </summary>
        public static bool GetFillTrialSurveyStatus()
        {
            if (mIsFillTrialSurvey == true)
            {
                return mIsFillTrialSurvey;
            }
            EasyRosterLinkConfig config = new EasyRosterLinkConfig();
            string sValue = config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.FillTrialSurvey);
            mIsFillTrialSurvey = (sValue == "1");
            return mIsFillTrialSurvey;
        }

        /// <summary>
        /// Writes "1" for true and "0" for false and saves the config at once; the cached
        /// mIsFillTrialSurvey field is not changed here.
        /// </summary>
        public static void SetFillTrialSurveyStatus(bool value)
        {
            string sValue = "0";
            if (value)
            {
                sValue = "1";
            }
            EasyRosterLinkConfig config = new EasyRosterLinkConfig();
            config.SetConfigValue(EasyRosterLinkConfig.ConfigItem.FillTrialSurvey, sValue);
            config.Save();
        }

        /// <summary>
        /// Returns the ExcelPath attribute of the Field whose ExcelID matches. It returns an empty
        /// string when the file is missing, when no Field matches, or when the attribute is absent,
        /// because reading Value on the null attribute throws and the exception is caught.
        /// </summary>
        public static string GetSurveyFilePathByID(string astrSurveyID)
        {
            string strPath = "";
            string xmlFile = GetSurveyXMLFilePath();
            if (File.Exists(xmlFile))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlFile);
                XmlNode node = doc.SelectSingleNode("//Field[@ExcelID='" + astrSurveyID + "']");
                if (node != null)
                {
                    try
                    {
                        strPath = node.Attributes["ExcelPath"].Value;
                    }
                    catch
                    { 
                    }
                }
            }
            return strPath;
        }

        /// <summary>
        /// Marks the matching Field as sent by setting IsSend to "1", the value
        /// GetSurveySendCountExceptID counts. The file is saved only when a match exists, and
        /// nothing happens if the file is missing.
        /// </summary>
        public static void UpdateSurveyIsSendByID(string astrSurveyID)
        {
            XmlDocument doc = new XmlDocument();
            string xmlFile = GetSurveyXMLFilePath();
            if (File.Exists(xmlFile))
            {
                doc.Load(xmlFile);
                XmlNode node = doc.SelectSingleNode("//Field[@ExcelID='" + astrSurveyID + "']");
                if (node != null)
                {
                    XmlElement elem = (XmlElement)node;
                    elem.SetAttribute("IsSend", "1");
                    doc.Save(xmlFile);
                }
            }
        }

        /// <summary>
        /// Loads the survey file, or starts an empty SendFileList document when the file does not
        /// exist. It then updates the Field with the same ExcelID or appends a new one to the root.
        /// ExcelID, ExcelPath, Name and Time are rewritten on each call, so saving an ID again
        /// replaces its path and timestamp and leaves any IsSend flag in place.
        /// </summary>
        public static void SaveSurveyInfo(SurveyMetaInfor aobjSurveyInfo)
        {
            XmlDocument doc = new XmlDocument();

            string xmlFile = GetSurveyXMLFilePath();
            if (File.Exists(xmlFile))
            {
                doc.Load(xmlFile);
            }
            else
            {
                doc.LoadXml("<SendFileList></SendFileList>");
            }

            XmlNode node = doc.SelectSingleNode("//Field[@ExcelID='" + aobjSurveyInfo.SurveyID + "']");
            if (node == null)
            {
                node = doc.CreateElement("Field");                
                doc.DocumentElement.AppendChild(node);
            }
            XmlElement elem = (XmlElement)node;
            elem.SetAttribute("ExcelID", aobjSurveyInfo.SurveyID);
            string path = aobjSurveyInfo.FileName;
            elem.SetAttribute("ExcelPath", path);
            FileInfo fileInfo = new FileInfo(path);
            // Name holds only the file-name part of the path; for example, C:\a\b.xls gives b.xls.
            elem.SetAttribute("Name", fileInfo.Name);
            // Time uses a fixed month/day/year pattern with 24-hour time and the invariant
            // culture, so the stored text does not vary with the user's locale.
            elem.SetAttribute("Time", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo));

            doc.Save(xmlFile);
        }

        /// <summary>
        /// Appends a fixed subfolder to Utils.GetAppDataDIR() and creates it when missing. The
        /// returned path ends in a backslash, so the XML file names above are appended to it
        /// directly.
        /// </summary>
        public static string GetUserDataFolder()
        {
            string baseDIR = Utils.GetAppDataDIR() + "BelraTec\\";
            if (!Directory.Exists(baseDIR))
            {
                Directory.CreateDirectory(baseDIR);
            }
            return baseDIR;
        }

        /// <summary>
        /// Strips every listed punctuation character by splitting on each one and joining the
        /// pieces with nothing between them; the cleaned name is written back through ref. Returns
        /// true only when nothing was removed. Example: "Team.A (x)" becomes "TeamA x" and returns
        /// false, while "Team A" is left as it is and returns true.
        /// </summary>
        public static bool CheckDistributionName(ref string astrName)
        {
            int lengthBefore = astrName.Length;
            string[] arrName = astrName.Split(
                new string[]
                {
                    "`",
                    "=",
                    "[",
                    "]",
                    "\\",
                    ";",
                    "'",
                    ",",
                    ".",
                    "/",
                    "~",
                    "!",
                    "@",
                    "#",
                    "$",
                    "%",
                    "^",
                    "&",
                    "*",
                    "(",
                    ")",
                    "+",
                    "{",
                    "}",
                    "|",
                    ":",
                    "\"",
                    "<",
                    ">",
                    "?"
                },
                StringSplitOptions.None);
            astrName = string.Join("", arrName);
            int lengthAfter = astrName.Length;
            return (lengthBefore == lengthAfter);
        }

        #region ReplyMode Functions

        /// <summary>
        /// Get The default reply mode from the config
        /// </summary>
        public static string GetDefaultMode()
        {
            EasyRosterLinkConfig config = new EasyRosterLinkConfig();
            // Convert.ToInt16 turns a null value into 0 and throws on non-numeric text; 1 selects
            // Email, and any other number selects Form.
            int rosterMode = Convert.ToInt16(config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.RosterMode));
            string mode = "Form";
            if (rosterMode == 1)
            {
                mode = "Email";
            }
            return mode;
        }

        /// <summary>
        /// Get the Default reply mode string
        /// </summary>
        public static string GetDefaultModeText()
        {
            // Builds the lookup table on each call and maps the configured mode to its display
            // text, falling back to the raw mode name.
            Hashtable HashTable = InitailReplyModeHashTable();
            return ChangeReplyModeFromRealValueToDisplayValue(GetDefaultMode(), HashTable);
        }

        /// <summary>
        /// Initaliza the Hastable.
        /// real value-display value
        /// </summary>
        public static Hashtable InitailReplyModeHashTable()
        {
            Hashtable HashTable;
            string[] arrReplyMode;
            string strValue;
            HashTable = new Hashtable();
            strValue = Utils.GetMessage("MT_0115");
            // The message text is split on ';', with the first part used as the Form display text
            // and the second as the Email one; text with fewer than two parts throws
            // IndexOutOfRangeException.
            arrReplyMode = strValue.Split(new char[] { ';' });
            HashTable.Add("Form", arrReplyMode[0]);
            HashTable.Add("Email", arrReplyMode[1]);
            return HashTable;
        }

        /// <summary>
        /// From real value change into the display value.
        /// </summary>
        public static string ChangeReplyModeFromRealValueToDisplayValue(string realValue, Hashtable replyModeTable)
        {
            string displayValue;

            // A key missing from the table indexes to null, so both a missing and an empty display
            // text fall back to the real value; for example, a mode not in the table is returned
            // unchanged.
            displayValue = (string)replyModeTable[realValue];
            if (displayValue == null || displayValue.Length == 0)
            {
                displayValue = realValue;
            }
            return displayValue;
        }

        /// <summary>
        /// From display value change into the real value.
        /// </summary>
        public static string ChangeReplyModeFromDisplayValueToRealValue(string displayValue)
        {
            string realValue;
            string strValue;
            string[] arrReplyMode;
            realValue = "";
            strValue = Utils.GetMessage("MT_0115");
            arrReplyMode = strValue.Split(new char[] { ';' });
            // Only a case-insensitive match with the first (Form) display text gives Form; any
            // other text, including an empty or unknown one, maps to Email.
            if (String.Equals(arrReplyMode[0], displayValue, StringComparison.CurrentCultureIgnoreCase))
            {
                realValue = "Form";
            }
            else
            {
                realValue = "Email";
            }

            return realValue;
        }
        #endregion
    }
}
