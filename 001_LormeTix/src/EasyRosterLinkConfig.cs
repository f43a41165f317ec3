/*
 * Keeps the program's settings in an XML document of setting elements, each holding a Name and a
 * Value. The document is loaded from Config.xml in the user data folder or started empty. Callers
 * pick a setting by ConfigItem, and GetConfigName turns it into the Name text used in XPath
 * lookups. GetConfigValue reads the Value text or falls back to GetConfigDefaultValue, and
 * SetConfigValue edits or appends through SetXMLValue. Edits stay in memory until Save writes the
 * whole document back to the same path.
 */
using System;
using System.Xml;
using System.IO;
using Microsoft.Win32;
namespace LormeTix
{
    public class EasyRosterLinkConfig
    {

        private const string CONFIG_XML_FILE = "Config.xml";
        /// <summary>
        /// The single in-memory copy of all settings; every read and write goes through it, and
        /// lookups only look at the root's children, never the root's name.
        /// </summary>
        private XmlDocument mxmlDoc = new XmlDocument();
        /// <summary>
        /// These strings are stored as each setting's Name text, so renaming one leaves values
        /// already saved under the old name unreachable.
        /// </summary>
        private const string NAME_MailMode = "MailMode";
        private const string NAME_OutlookOutgoingAccount = "OutlookOutgoingAccount";
        private const string NAME_OutlookReplyAccount = "OutlookReplyAccount";
        private const string NAME_SMTPServer = "SMTPServer";
        private const string NAME_SMTPUser = "SMTPUser";
        private const string NAME_SMTPPassword = "SMTPPassword";
        private const string NAME_Port = "Port";
        private const string NAME_SSL = "SSL";
        private const string NAME_SPA = "SPA";
        private const string NAME_Authentication = "Authentication";
        private const string NAME_Language = "Language";
        private const string NAME_Wizard = "Wizard";
        private const string NAME_SendLog = "SendLog";
        private const string NAME_RosterMode = "RosterMode";
        private const string NAME_ReplyEmail = "ReplyEmail";
        private const string NAME_ReplyName = "ReplyName";
        private const string NAME_FillTrialSurvey = "FillTrialSurvey";
        private const string NAME_SendingInterval = "SendingInterval";
        private const string NAME_ConfigVersion = "ConfigVersion";
        private const string NAME_DoNotShowThisAgain = "DoNotShowThisAgain";
        private const string NAME_OutgoingAccountIsDefault = "OutgoingAccountIsDefault";
        /// <summary>
        /// Defaults are strings because they are returned the same way as stored Value text.
        /// </summary>
        private const string DEFAULT_MailMode = "2";
        private const string DEFAULT_SMTPServer = "smtp1.mailhost.example";

        private const string DEFAULT_SMTPUser = "service@mailhost.example";
        private const string DEFAULT_SMTPPassword = "<SMTP_PASSWORD>";
        private const string DEFAULT_Port = "25";
        private const string DEFAULT_SSL = "0";
        private const string DEFAULT_SPA = "0";
        private const string DEFAULT_Authentication = "1";
        private const string DEFAULT_Language = "en-us";
        private const string DEFAULT_Wizard = "1";
        private const string DEFAULT_SendLog = "1";
        private const string DEFAULT_RosterMode = "0";
        private const string DEFAULT_ReplyEmail = "";
        private const string DEFAULT_ReplyName = "";
        private const string DEFAULT_FillTrialSurvey = "0";
        private const string DEFAULT_SendingInterval = "1";
        private const string DEFAULT_ConfigVersion = "0";
        private const string DEFAULT_DoNotShowThisAgain = "0";

        /// <summary>
        /// Registry key under HKEY_CURRENT_USER, read only for the Language default.
        /// </summary>
        private const string Root_Key = @"Software\KM Sciences\BelraTec";
        private const string REG_VALUE_Language = "Language";

        public EasyRosterLinkConfig()
        {
            // The path is a plain concatenation, so it relies on the folder string ending in a
            // path separator.
            string path = RosterSystem.GetUserDataFolder() + CONFIG_XML_FILE;

            if (System.IO.File.Exists(path))
            {
                // An existing file is used as it is; malformed XML makes Load throw out of the
                // constructor.
                mxmlDoc.Load(path);
                return;
            }



            // With no file the document is an empty root, and nothing is written to disk until
            // Save is called.
            mxmlDoc.LoadXml("<BelraTec></BelraTec>");
        }




        /// <summary>
        /// Changes only the in-memory document; an item with no name mapping is ignored by
        /// SetXMLValue.
        /// </summary>
        public void SetConfigValue(ConfigItem aItem, string astrValue)
        {
            string strName = GetConfigName(aItem);
            SetXMLValue(mxmlDoc, strName, astrValue);
        }

        /// <summary>
        /// With ConfigVersion "0", a stored value is taken as milliseconds and turned into whole
        /// seconds. For example, "2500" gives "2", and anything under 1000 gives "0". With no
        /// stored value the default, already in seconds, is returned. Other versions return the
        /// stored text unchanged.
        /// </summary>
        public string GetConfigSendIntervalValue(ConfigItem aItem)
        {
            string strReturn = DEFAULT_SendingInterval;
            string configVersion = GetConfigValue(ConfigItem.ConfigVersion);
            // ConfigVersion itself defaults to "0", so a file without that setting is read in the
            // millisecond format.
            if (configVersion == "0")
            {
                // An empty Value makes GetConfigValue return "", which Convert.ToInt32 rejects
                // just like any other non-number; the catch then leaves the default "1".
                try
                {
                    // The test needs a Value element, so a setting without one keeps the default
                    // instead of converting a fallback; "-1500" would give "-1", since integer
                    // division truncates toward zero.
                    if (mxmlDoc.DocumentElement.SelectSingleNode("setting[Name='" + GetConfigName(aItem) + "']/Value") != null)
                        strReturn = (Convert.ToInt32(GetConfigValue(aItem)) / 1000).ToString();
                }
                catch { }
            }
            else
            {
                // Any other version returns GetConfigValue's result as it is, including its
                // default when the setting is missing.
                strReturn = GetConfigValue(aItem);

            }
            return strReturn;

        }
        /// <summary>
        /// If the setting or its Value element is missing, the result is the default, but
        /// SMTPServer, SMTPUser and SMTPPassword give "" instead. A present Value gives its first
        /// child's text, or "" when Value is empty, and an unmapped item gives "". For example,
        /// with no SSL setting the result is "0", while an empty Value for SSL gives "".
        /// </summary>
        public string GetConfigValue(ConfigItem aItem)
        {
            string strReturn = "";
            string strName = GetConfigName(aItem);
            if (strName.Length > 0)
            {

                XmlNode node;

                // If several settings share a Name, SelectSingleNode returns the first in document
                // order, and SetXMLValue edits that same first one.
                node = mxmlDoc.DocumentElement.SelectSingleNode("setting[Name='" + strName + "']");
                if (node == null)
                {
                    ///If it isn't exist configuration about aItem
                    ///1.If aItem is SMTPServer/SMTPUser/SMTPPassword and it isn't exist configuration about it,return "" not a default value
                    ///2.Otherwise retrieve a default value about aItem

                    if (aItem == ConfigItem.SMTPServer || aItem == ConfigItem.SMTPUser || aItem == ConfigItem.SMTPPassword)
                        strReturn = "";
                    else
                        strReturn = GetConfigDefaultValue(aItem);


                }
                else
                {

                    node = node.SelectSingleNode("Value");
                    if (node == null)
                    {
                        if (aItem == ConfigItem.SMTPServer || aItem == ConfigItem.SMTPUser || aItem == ConfigItem.SMTPPassword)
                            strReturn = "";
                        else
                            strReturn = GetConfigDefaultValue(aItem);
                    }
                    else
                    {
                        if (node.FirstChild != null)
                            strReturn = node.FirstChild.Value;

                    }

                }


            }

            return strReturn;
        }


        /// <summary>
        /// Overwrites Config.xml with the whole document, including settings that were never
        /// touched in this session.
        /// </summary>
        public void Save()
        {

            string path = RosterSystem.GetUserDataFolder() + CONFIG_XML_FILE;
            mxmlDoc.Save(path);

        }

        /// <summary>
        /// A value with no case, such as an integer cast to ConfigItem, yields "", which makes
        /// GetConfigValue return "" and SetXMLValue do nothing.
        /// </summary>
        private string GetConfigName(ConfigItem aItem)
        {
            string strReturn = "";
            switch (aItem)
            {
                case ConfigItem.MailMode:
                    strReturn = NAME_MailMode;
                    break;
                case ConfigItem.OutlookOutgoingAccount:
                    strReturn = NAME_OutlookOutgoingAccount;
                    break;
                case ConfigItem.OutlookReplyAccount:
                    strReturn = NAME_OutlookReplyAccount;
                    break;
                case ConfigItem.SMTPServer:
                    strReturn = NAME_SMTPServer;
                    break;
                case ConfigItem.SMTPUser:
                    strReturn = NAME_SMTPUser;
                    break;
                case ConfigItem.SMTPPassword:
                    strReturn = NAME_SMTPPassword;
                    break;
                case ConfigItem.Port:
                    strReturn = NAME_Port;
                    break;
                case ConfigItem.SSL:
                    strReturn = NAME_SSL;
                    break;
                case ConfigItem.Authentication:
                    strReturn = NAME_Authentication;
                    break;
                case ConfigItem.Language:
                    strReturn = NAME_Language;
                    break;
                case ConfigItem.Wizard:
                    strReturn = NAME_Wizard;
                    break;
                case ConfigItem.SendLog:
                    strReturn = NAME_SendLog;
                    break;

                case ConfigItem.RosterMode:
                    strReturn = NAME_RosterMode;
                    break;
                case ConfigItem.ReplyEmail:
                    strReturn = NAME_ReplyEmail;
                    break;
                case ConfigItem.ReplyName:
                    strReturn = NAME_ReplyName;
                    break;
                case ConfigItem.FillTrialSurvey:
                    strReturn = NAME_FillTrialSurvey;
                    break;
                case ConfigItem.SendingInterval:
                    strReturn = NAME_SendingInterval;
                    break;
                case ConfigItem.DoNotShowThisAgain:
                    strReturn = NAME_DoNotShowThisAgain;
                    break;
                case ConfigItem.OutgoingAccountIsDefault:
                    strReturn = NAME_OutgoingAccountIsDefault;
                    break;
                case ConfigItem.ConfigVersion:
                    strReturn = NAME_ConfigVersion;
                    break;

                    
            }

            return strReturn;
        }

        /// <summary>
        /// Only the names matter for storage; the numbers are never written to the file, because
        /// GetConfigName maps each item to a string.
        /// </summary>
        public enum ConfigItem
        {
            MailMode = 1,
            SMTPServer = 2,
            SMTPUser = 3,
            SMTPPassword = 4,
            Port = 5,
            SSL = 6,
            Authentication = 8,
            Language = 9,
            Wizard = 10,
            SendLog = 11,
            RosterMode = 12,
            ReplyEmail = 13,
            ReplyName = 14,
            FillTrialSurvey = 15,
            OutlookOutgoingAccount = 16,
            OutlookReplyAccount = 17,
            DoNotShowThisAgain = 18,
            SendingInterval = 19,
            ConfigVersion = 20,
            OutgoingAccountIsDefault = 21,


        }

        /// <summary>
        /// Items with no case here, such as ReplyName, OutlookOutgoingAccount, OutlookReplyAccount
        /// and OutgoingAccountIsDefault, get "". GetConfigValue never asks this method for the
        /// three SMTP items, so their defaults come only from calling it directly.
        /// </summary>
        public string GetConfigDefaultValue(ConfigItem aItem)
        {

            string strReturn = "";
            switch (aItem)
            {

                case ConfigItem.MailMode:

                    // Utils.CheckOutlookInstalled runs on every call, so this default is worked
                    // out again each time rather than stored.
                    if (Utils.CheckOutlookInstalled())//using outlook
                    {
                        strReturn = "0";
                    }
                    else//using mail
                    {
                        strReturn = DEFAULT_MailMode;
                    }
                    break;
                case ConfigItem.SMTPServer:
                    strReturn = DEFAULT_SMTPServer;
                    break;
                case ConfigItem.SMTPUser:
                    strReturn = DEFAULT_SMTPUser;
                    break;

                case ConfigItem.SMTPPassword:
                    strReturn = DEFAULT_SMTPPassword;
                    break;
                case ConfigItem.Port:
                    strReturn = DEFAULT_Port;
                    break;
                case ConfigItem.SSL:
                    strReturn = DEFAULT_SSL;
                    break;

                case ConfigItem.Authentication:
                    strReturn = DEFAULT_Authentication;
                    break;
                case ConfigItem.Language:
                    // Reads the Language value under Root_Key, using "" as the fallback; an empty
                    // or missing value leads to DEFAULT_Language.
                    strReturn = Utils.GetStrRegVal(Registry.CurrentUser, Root_Key, REG_VALUE_Language, "");
                    if (strReturn.Length == 0)
                        strReturn = DEFAULT_Language;
                    break;
                case ConfigItem.Wizard:
                    strReturn = DEFAULT_Wizard;
                    break;

                case ConfigItem.SendLog:
                    strReturn = DEFAULT_SendLog;
                    break;
                case ConfigItem.RosterMode:
                    strReturn = DEFAULT_RosterMode;
                    break;
                case ConfigItem.ReplyEmail:
                    strReturn = DEFAULT_ReplyEmail;
                    break;
                case ConfigItem.FillTrialSurvey:
                    strReturn = "0";
                    break;
                case ConfigItem.SendingInterval:
                    strReturn = DEFAULT_SendingInterval;
                    break;
                case ConfigItem.DoNotShowThisAgain:
                    strReturn = DEFAULT_DoNotShowThisAgain;
                    break;
                case ConfigItem.ConfigVersion:
                    strReturn = DEFAULT_ConfigVersion;
                    break;


            }

            return strReturn;


        }
        /// <summary>
        /// Returns without doing anything on a null document or an empty name. A missing setting is
        /// appended at the end of the root as a setting with Name and Value children. An existing
        /// one gets its Value text replaced, or a new text node when Value is empty. Values are
        /// stored as text nodes, so characters such as &lt; are escaped when saved.
        /// </summary>
        private void SetXMLValue(XmlDocument axmlDoc, string astrName, string astrValue)
        {
            if (axmlDoc == null)
                return;

            if (astrName.Length == 0)
                return;

            XmlNode node;

            node = axmlDoc.DocumentElement.SelectSingleNode("setting[Name='" + astrName + "']");
            if (node == null)
            {
                //add setting node 
                node = axmlDoc.CreateElement("setting");

                //add Name node to setting
                XmlNode Name = axmlDoc.CreateElement("Name");
                Name.AppendChild(axmlDoc.CreateTextNode(astrName));
                node.AppendChild(Name);

                //add Value node to setting
                XmlNode Value = axmlDoc.CreateElement("Value");
                Value.AppendChild(axmlDoc.CreateTextNode(astrValue));
                node.AppendChild(Value);

                axmlDoc.DocumentElement.AppendChild(node);

                return;
            }

            XmlNode valuenode = node.SelectSingleNode("Value");
            XmlText valuetext = (XmlText)valuenode.FirstChild;
            
            // An empty Value has no first child, so a text node is added instead of assigned.
            if (valuetext == null)
            {
                valuenode.AppendChild(axmlDoc.CreateTextNode(astrValue));
                return;
            }
            valuetext.Value = astrValue;
        }
    }
}
