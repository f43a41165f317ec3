/*
 * Reads survey reply mails from a named subfolder of the default inbox through a Redemption RDO
 * session and returns the answers for one survey ID as XML. ParserText takes the field names from
 * the field-list XML, logs on, and keeps only mails whose first ExcelID= GUID equals the requested
 * ID. For each kept mail it adds a Survey node and then marks the mail read and deletes it.
 * GetMiddleTextAnswer finds each field's numbered heading in the body and cuts the text between
 * headings. It reads the bracketed answer there and encodes it as MD5(field name)=value& pairs,
 * using question types and option lists looked up again in the same field-list XML.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using Redemption;
using System.Security.Cryptography;

namespace OutlookParser.BLL
{
    /// <summary>
    /// Holds no instance state, so all data moves through parameters; each ParserText call opens
    /// and closes its own session.
    /// </summary>
    public class OutlookParser
    {
        // 用于广播{ 文件夹 }
        private const string ERL_FOLDER_NAME = "BelraTec Log";
        // 用于广播{ 文本中的编号 }
        private const string ROSTERID = "ExcelID=";

        /// <summary>
        /// 解析邮件信息
        /// </summary>
        /// <param name="strID"></param>
        /// <returns></returns>
        public string ParserText(string strID, string strFields)
        {
            
            // With no usable field names there is nothing to match in a body, so no session is
            // opened and the result is an empty string, not an empty ResultList.
            ArrayList aryFields = GetExcelField(strFields);
            if (aryFields.Count == 0)
            {
                return "";
            }
            // 创建activeX对象
            RDOSession mySession = null;
            // 获取收件箱
            RDOFolder inboxFolder = null;
            // The try/finally wraps every early return below, so the logoff also runs when the
            // inbox or subfolder is missing.
            try
            {
                try
                {
                    // Any failure in creating the session, logging on or opening the inbox is
                    // swallowed; the null inbox check below turns it into an empty result.
                    mySession = new RDOSession();
                    mySession.Logon("", "", false, true, null, false);
                    // 获取收件箱
                    inboxFolder = mySession.GetDefaultFolder(rdoDefaultFolders.olFolderInbox);
                }
                catch
                { }
                if (inboxFolder == null)
                {
                    return "";
                }
                // 广播{ 文件夹 }
                RDOFolder itemsfolder = null;
                try
                {
                    // The indexer may throw for a missing subfolder, so both a throw and a null
                    // lead to the empty-string return.
                    itemsfolder = inboxFolder.Folders[ERL_FOLDER_NAME];
                }
                catch
                {

                }
                if (itemsfolder == null)
                {
                    return "";
                }
                // 初始化输出xml
                XmlDocument xDoc = new XmlDocument();
                // The result shape is ResultList/Result(ID=strID)/SurveyList, and one Survey child
                // is appended per accepted mail.
                xDoc.LoadXml("<ResultList>" + "<Result>" + "<SurveyList></SurveyList>" + "</Result>" + "</ResultList>");
                ((XmlElement)xDoc.SelectSingleNode("//Result")).SetAttribute("ID", strID);
                //取得内网服务器内指定文件夹的所有邮件
                // The mails are listed before any is deleted, as deleting shifts the folder's items.
                ArrayList aryMails = new ArrayList();
                foreach (RDOMail mailitem in itemsfolder.Items)
                {
                    aryMails.Add(mailitem);
                }
                foreach (RDOMail mailitem in aryMails)
                {
                    string strText = mailitem.Body;
                    // Line breaks are removed before matching so an ID split across two lines is
                    // still found as one token.
                    strText = strText.Replace("\r\n", "");

                    // IgnoreCase lets the lowercase hex classes also match uppercase GUID digits.
                    Regex rg = new Regex("ExcelID=([a-f0-9]{8,8}-[a-f0-9]{4,4}-[a-f0-9]{4,4}-[a-f0-9]{4,4}-[a-f0-9]{12,12})", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    MatchCollection mc = rg.Matches(strText);
                    if (mc.Count != 0)
                    {
                        // Only the first ExcelID= in the body is compared; mails with no ID or
                        // another ID are left in the folder untouched.
                        string strUserID = mc[0].Groups[1].Value;
                        // 核对返回的邮件编号和用户编号
                        if (strUserID.ToUpper() != strID.ToUpper())
                        {
                            continue;
                        }
                        // 关键字符串解析
                        XmlNode node = xDoc.SelectSingleNode("//SurveyList");
                        // The Survey node is built from the original body, not from strText with
                        // its line breaks removed.
                        node.AppendChild(TextAnswerNode(xDoc, mailitem, aryFields, strFields));
                        // 删除
                        mailitem.UnRead = false;//将邮件置为已读
                        // Deletion follows the append, so a mail is removed only after its answers
                        // are in the XML.
                        mailitem.Delete(false);//删除邮件
                    }
                }
                // Returns the XML with only the attributed Result and an empty SurveyList when no
                // mail matched.
                return xDoc.OuterXml;
            }
            finally
            {
                // The session is logged off however the parsing ends.
                try
                {
                    if (mySession != null)
                    {
                        mySession.Logoff();
                    }
                }
                catch
                {
                }
            }
        }

        // 字段解析
        private ArrayList GetExcelField(string strFields)
        {
            // Returns the name attribute of each child of the first FieldList element, in document
            // order; unparsable XML or a missing FieldList gives an empty list.
            ArrayList aryFields = new ArrayList();
            XmlDocument xDoc = new XmlDocument();
            // With the resolver cleared, no external DTDs or entities are fetched while parsing
            // the caller's XML.
            xDoc.XmlResolver = null;
            try
            {
                xDoc.LoadXml(strFields);
            }
            catch
            {
                // ignored
            }
            if (xDoc.SelectSingleNode("//FieldList") == null)
            {
                return aryFields;
            }
            XmlNodeList nodelist = xDoc.SelectSingleNode("//FieldList").ChildNodes;
            foreach (XmlNode node in nodelist)
            {
                // Every child is cast to XmlElement, and a missing name attribute adds an empty
                // string.
                XmlElement subelem = (XmlElement)node;
                aryFields.Add(subelem.GetAttribute("name"));
            }
            return aryFields;
        }

        // 字符串解析(信件)
        private XmlElement TextAnswerNode(XmlDocument xDoc, RDOMail mailItem, ArrayList aryFields, string strFields)
        {
            // 取得回答结果
            string strData = GetMiddleTextAnswer(aryFields, strFields, mailItem);
            // 取得Survey结点
            XmlElement surveyNode = xDoc.CreateElement("Survey");
            // 取得MemberEmail结点
            XmlElement emailNode = xDoc.CreateElement("MemberEmail");
            // The sender address is filled only when at least one answer was found; otherwise
            // MemberEmail and Answer both stay empty.
            if (strData.Length > 0)
            {
                RDOAddressEntry mailfrom = mailItem.Sender;
                if (mailfrom != null)
                {
                    emailNode.InnerText = mailfrom.SMTPAddress;
                }
            }
            surveyNode.AppendChild(emailNode);
            // 取得回答结果
            XmlElement answerNode = xDoc.CreateElement("Answer");
            answerNode.InnerText = strData;
            surveyNode.AppendChild(answerNode);
            // 取得回答时间(邮件发送时间)
            XmlElement dateNode = xDoc.CreateElement("CreateDate");
            // Uses the item's creation time in UTC, in the invariant month-first format, as the
            // answer time.
            dateNode.InnerText = mailItem.CreationTime.ToUniversalTime().ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            surveyNode.AppendChild(dateNode);
            return surveyNode;
        }

        // 字符串处理(邮件)
        private string GetMiddleTextAnswer(ArrayList aryFields, string FieldsXml, RDOMail mailItem)
        {
            // blnNoAnswer stays true until some answer is non-empty, so a mail with only blank
            // answers yields an empty string.
            bool blnNoAnswer = true;
            string returntext = "";
            try
            {
                ArrayList aryIndex = new ArrayList();
                Regex rg;
                MatchCollection mc;
                // Removing "\r\n>" joins lines quoted with a leading '>' back onto the previous
                // line, so headings and brackets split by quoting still match.
                string strText = mailItem.Body.Replace("\r\n>", "");
                Hashtable hsHeadings = new Hashtable();
                for (int i = 0; i < aryFields.Count; i++)
                {
                    string strName = aryFields[i].ToString();
                    strName = EscapeRegex(strName);
                    // The pattern requires a number and a dot, then at most 10 non-digit
                    // characters, then the escaped field name, so "3. Name" matches for field
                    // "Name". Only the first match not already taken by an earlier field is
                    // kept, so "Name" after "Full Name" skips the "1. Full Name" heading.
                    rg = new Regex("\\d+[.]\\D{0,10}?" + strName, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    mc = rg.Matches(strText);
                    foreach (Match match in mc)
                    {
                        // Keyed by match start so sorting the keys gives the questions in body
                        // order. Value is "length\0name" using a literal backslash-zero separator.
                        if (!hsHeadings.ContainsKey(match.Index))
                        {
                            hsHeadings.Add(match.Index, match.Length + "\\0" + aryFields[i].ToString());
                            // Breaking after the first free match means each field claims at most
                            // one heading.
                            break;
                        }
                    }
                }
                // Sorting the match positions puts the fields in body order whatever their order
                // in the field list, and fields with no heading drop out.
                ArrayList keyList = new ArrayList(hsHeadings.Keys);
                keyList.Sort();
                for (int i = 0; i < keyList.Count; i++)
                {
                    // Each entry becomes "start\0length\0name", with the same literal
                    // backslash-zero separator.
                    aryIndex.Add(keyList[i].ToString() + "\\0" + hsHeadings[keyList[i]]);
                }
                // The last ExcelID= marks the end of the final answer; without one, the final
                // answer runs to the end of the body.
                int intRoster = strText.LastIndexOf(ROSTERID);
                if (intRoster < 0)
                {
                    intRoster = strText.Length;
                }
                // The end marker is a bare number; only its first split part is used, as the end
                // of the last segment.
                aryIndex.Add(intRoster);
                for (int i = 0; i < aryIndex.Count - 1; i++)
                {
                    try
                    {
                        string[] strBegin = aryIndex[i].ToString().Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                        string[] strEnd = aryIndex[i + 1].ToString().Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                        // The answer starts right after the heading and runs to the next heading's
                        // start; e.g. "1. Name" at 10 (length 7) and the next heading at 30 give
                        // Substring(17, 13).
                        int showBegin = Convert.ToInt32(strBegin[0]) + Convert.ToInt32(strBegin[1]);
                        int showEnd = Convert.ToInt32(strEnd[0]) - showBegin;
                        // Overlapping headings give a negative length, so Substring throws and the
                        // inner catch skips only that question.
                        string strBakText = strText.Substring(showBegin, showEnd);
                        // 将描述型题目的问题部分先过滤掉
                        strBakText = RemoveDescriptive(strBakText, aryFields, FieldsXml);
                        
                        // A field with no type attribute throws here or in RemoveDescriptive,
                        // which also skips the question.
                        string strQuestionType = GetQuestionType(FieldsXml, strBegin[2]);
                        #region 文本，数字，日期
                        if (strQuestionType == "Text" || strQuestionType == "Number" || strQuestionType == "Date" || strQuestionType == "Multi-line Text")
                        {
                            // 去除前后空格
                            strBakText = strBakText.Trim();
                            // Singleline lets a bracketed text answer span several lines.
                            rg = new Regex("[[](.*?)[]]", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            mc = rg.Matches(strBakText);
                            if (mc.Count > 0)
                            {
                                string strReturn = "";
                                foreach (Match matGroup in mc)
                                {
                                    // The first bracket with non-blank content wins; if every
                                    // bracket is blank, strReturn ends empty.
                                    strReturn = matGroup.Groups[1].Value.Trim();
                                    if (strReturn.Length > 0)
                                    {
                                        break;
                                    }
                                }
                                if (strReturn.Length > 0)
                                {
                                    blnNoAnswer = false;
                                }
                                // A literal "=" in the value becomes backslash-zero so it cannot
                                // be taken as the key/value separator.
                                returntext += CreateMd5(strBegin[2]) + "=" + strReturn.Replace("=", "\\0") + "&";
                            }
                        }
                        #endregion 文本，数字，日期
                        #region 单选，下拉框
                        else if (strQuestionType == "Single Selection" || strQuestionType == "List Box Selection")
                        {
                            // Without Singleline, '.' stops at a line break, so a selection's
                            // brackets must close on the same line.
                            rg = new Regex("[[](.*?)[]]", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            mc = rg.Matches(strBakText);
                            if (mc.Count > 0)
                            {
                                string strChoice = mc[0].Groups[1].Value;
                                string optionValues = GetOptionValues(strBegin[2], FieldsXml);
                                string[] aryChoice = optionValues.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                                strChoice = strChoice.Trim();
                                string strReturn = "";
                                // A single letter picks an option by position, e.g. "[b]" with
                                // options "Red\0Green\0Blue" gives "Green"; any other text is kept
                                // as typed.
                                int index = GetChoiceIndex(strChoice, aryChoice.Length);
                                if (index != -1)
                                {
                                    strReturn = aryChoice[index];
                                }
                                else
                                {
                                    strReturn = strChoice;
                                }
                                if (strReturn.Length > 0)
                                {
                                    blnNoAnswer = false;
                                }
                                returntext += CreateMd5(strBegin[2]) + "=" + strReturn.Replace("=", "\\0") + "&";
                            }
                        }
                        #endregion 单选，下拉框
                        #region 多选
                        else if (strQuestionType == "Multiple Selection")
                        {
                            rg = new Regex("[[](.*?)[]]", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            mc = rg.Matches(strBakText);
                            if (mc.Count > 0)
                            {
                                string strChoice = mc[0].Groups[1].Value;
                                // Choices split on ASCII or full-width commas; "[A, c]" with the
                                // options above gives two pairs with the same key, one Red and one
                                // Blue.
                                string[] aryChoice = strChoice.Split(new string[] { ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
                                string optionValues = GetOptionValues(strBegin[2], FieldsXml);
                                string[] aryOption = optionValues.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                                for (int j = 0; j < aryChoice.Length; j++)
                                {
                                    string strAnswer = aryChoice[j].Trim();
                                    string strReturn = "";
                                    int index = GetChoiceIndex(strAnswer, aryOption.Length);
                                    if (index != -1)
                                    {
                                        strReturn = aryOption[index];
                                    }
                                    else
                                    {
                                        strReturn = strAnswer;
                                    }
                                    if (strReturn.Length > 0)
                                    {
                                        blnNoAnswer = false;
                                    }
                                    returntext += CreateMd5(strBegin[2]) + "=" + strReturn.Replace("=", "\\0") + "&";
                                }
                            }
                        }
                        #endregion 多选
                        
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            catch
            {
                // ignored
            }
            // A result with only empty values is cleared so the caller sees no answer at all.
            if (blnNoAnswer)
            {
                returntext = "";
            }
            return returntext;
        }

        /// <summary>
        /// 获取字母A-Z对应的数值，超出A-Z范围返回-1
        /// </summary>
        /// <param name="answer"></param>
        /// <param name="optionsNum"></param>
        /// <returns></returns>
        private int GetChoiceIndex(string answer, int optionsNum)
        {
            // Multi-character answers are never treated as letters. After upper-casing, 'A' is 65,
            // so index is the zero-based option position.
            if (answer.Length != 1)
            {
                return -1;
            }
            // After upper-casing, 'A' (65) maps to 0, so 'C' gives 2, valid only when fewer than
            // optionsNum.
            answer = answer.ToUpper();
            char c = char.Parse(answer);
            int index = c - 65;
            if (index < optionsNum && index >= 0)
                return index;
            else
                return -1;
        }

        // 取得选项值
        private string GetOptionValues(string astrKey, string strXml)
        {
            // using XmlDocument
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(strXml);
            XmlNode node;
            XmlNodeList nodeList = doc.GetElementsByTagName("FieldList");
            // The leading // searches the whole document from the root, and the first element with
            // the matching name attribute wins.
            node = nodeList.Item(0).SelectSingleNode("//*[@name=" + XPathLiteral(astrKey) + "]");
            if (node != null)
            {
                // A matching element with no value attribute throws, and the caller's catch skips
                // the question.
                return node.Attributes["value"].Value;
            }
            else
            {
                return "";
            }
        }

        // 替换特殊字符
        private string EscapeRegex(string str)
        {
            // Backslash is escaped first so the backslashes added by the later replacements are
            // not doubled.
            str = str.Replace("\\", "\\\\");
            str = str.Replace("$", "\\$");
            str = str.Replace("(", "\\(");
            str = str.Replace(")", "\\)");
            str = str.Replace("*", "\\*");
            str = str.Replace("+", "\\+");
            str = str.Replace(".", "\\.");
            str = str.Replace("[", "\\[");
            str = str.Replace("]", "\\]");
            str = str.Replace("?", "\\?");
            str = str.Replace("^", "\\^");
            str = str.Replace("{", "\\{");
            str = str.Replace("}", "\\}");
            str = str.Replace("|", "\\|");
            return str;
        }

        /// <summary>
        /// 对源字符串进行md5加密，返回加密后的字符串
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string CreateMd5(string input)
        {
            // Hashes the bytes from Encoding.Default, so the same name gives the same key only
            // under the same default encoding.
            Byte[] clearBytes = Encoding.Default.GetBytes(input);
            string strReturn = "";
            MD5 md5 = MD5.Create();
            Byte[] hashedBytes = md5.ComputeHash(clearBytes);
            for (int i = 0; i < hashedBytes.Length; i++)
            {
                // "X2" gives two uppercase hex digits per byte, so the 16-byte hash becomes a
                // 32-character key.
                strReturn += hashedBytes[i].ToString("X2");
            }
            return strReturn;
        }

        /// <summary>
        /// 取得题目类型
        /// </summary>
        /// <param name="strFields"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetQuestionType(string strFields, string name)
        {
            // using XmlDocument
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(strFields);
            //取得结点fieldlist结点
            XmlNodeList nodeList = doc.GetElementsByTagName("FieldList");
            // Like GetOptionValues, this searches the whole document and throws if FieldList or
            // the type attribute is missing.
            XmlNode node = nodeList.Item(0).SelectSingleNode("//*[@name=" + XPathLiteral(name) + "]");
            return node.Attributes["type"].Value;
        }

        // 生成XPath字符串常量
        private static string XPathLiteral(string value)
        {
            // Quotes with double quotes when possible, otherwise with single quotes when the value
            // has none.
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            // A value with both quote kinds is split at its double quotes, e.g. a"b'c becomes
            // concat("a", '"', "b'c").
            return "concat(\"" + value.Replace("\"", "\", '\"', \"") + "\")";
        }

        /// <summary>
        /// 去掉描述型题目的问题部分
        /// </summary>
        /// <param name="strAnswer"></param>
        /// <returns></returns>
        private string RemoveDescriptive(string strAnswer, ArrayList aryFields, string FieldsXml)
        {
            // Descriptive fields have no answer, so their heading text would otherwise appear in
            // the segment and be read as an answer.
            string strBakText = strAnswer;
            for (int i = 0; i < aryFields.Count; i++)
            {
                string strQuestion = aryFields[i].ToString();
                string strQuestionType = GetQuestionType(FieldsXml, strQuestion);
                if (strQuestionType == "Descriptive Text")
                {
                    // Removes every exact, case-sensitive occurrence of the descriptive field's
                    // name, wherever it appears in the segment.
                    strBakText = strBakText.Replace(strQuestion, "");
                }
            }
            return strBakText;
        }
    }
}
