/*
 * Tests the reply-mail parser. Each test writes mail files into a TempMailStore, calls
 * OutlookParser.ParserText with a survey ID and a field-list XML, and checks the returned
 * ResultList XML and which mail files are still on disk. The mails copy the text a recipient sends
 * back: numbered questions, lettered options, answers in brackets and a closing ExcelID line.
 * Answers come back as one string of MD5-keyed pairs.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Xunit;

namespace LormeTix.Tests
{
    public class OutlookParserTests
    {
        /// <summary>
        /// Folder inside the store that PutMail writes to and the parser reads from.
        /// </summary>
        private const string Folder = "Inbox/BelraTec Log";
        private const string SurveyID = "0a1b2c3d-4e5f-6071-8293-a4b5c6d7e8f9";
        /// <summary>
        /// The C# escape "\\0" gives a backslash followed by 0, not a NUL character, so the options
        /// are separated by that two-character sequence.
        /// </summary>
        private const string Fields =
            "<FieldList>" +
            "<Field name=\"Favourite colour\" type=\"Single Selection\" value=\"Red\\0Green\\0Blue\" />" +
            "<Field name=\"Fruits\" type=\"Multiple Selection\" value=\"Apple\\0Banana\\0Cherry\" />" +
            "<Field name=\"Comment\" type=\"Text\" value=\"\" />" +
            "</FieldList>";

        /// <summary>
        /// Upper-case hex of the MD5 of the text's Encoding.Default bytes, two digits per byte and
        /// 32 characters in all. This gives the keys the parser writes into Answer.
        /// </summary>
        private static string Md5(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in MD5.Create().ComputeHash(Encoding.Default.GetBytes(text)))
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each bracket holds the answer as typed. The ExcelID line links the mail to a survey.
        /// </summary>
        private static string Reply(string id, string colour, string fruits, string comment)
        {
            return "Dear organiser,\r\n" +
                "1. Favourite colour\r\n(A) Red (B) Green (C) Blue\r\n[" + colour + "]\r\n" +
                "2. Fruits\r\n(A) Apple (B) Banana (C) Cherry\r\n[" + fruits + "]\r\n" +
                "3. Comment\r\n[" + comment + "]\r\n" +
                "ExcelID=" + id + "\r\n";
        }

        /// <summary>
        /// LoadXml throws on an empty string, so tests that expect no output call ParserText
        /// directly instead.
        /// </summary>
        private static XmlDocument Parse(string id, string fields = Fields)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(new OutlookParser.BLL.OutlookParser().ParserText(id, fields));
            return doc;
        }

        [Fact]
        public void ReplyMailComesBackAsAnswersAndLeavesTheStore()
        {
            using (TempMailStore store = new TempMailStore())
            {
                DateTime sent = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
                // PutMail returns the file path of the mail, which is checked later to see whether
                // the parser removed it.
                string mail = store.PutMail(Folder, "ann@example.org", Reply(SurveyID, "b", "A, c", "Fine"), sent);

                // The ID is upper-cased here while the mail carries it in lower case, so the match
                // ignores case and the ID attribute repeats the argument as given.
                XmlDocument doc = Parse(SurveyID.ToUpper());

                Assert.Equal(SurveyID.ToUpper(), doc.SelectSingleNode("/ResultList/Result/@ID").Value);
                XmlNodeList surveys = doc.SelectNodes("//SurveyList/Survey");
                Assert.Equal(1, surveys.Count);
                Assert.Equal("ann@example.org", surveys[0]["MemberEmail"].InnerText);
                Assert.Equal("03/04/2026 05:06:07", surveys[0]["CreateDate"].InnerText);
                // Trace: "b" picks the second option, Green. "A, c" is split at the comma and
                // matched without regard to case, giving Apple and Cherry, each as its own
                // key=value pair. Every pair ends with "&".
                Assert.Equal(
                    Md5("Favourite colour") + "=Green&" + Md5("Fruits") + "=Apple&" + Md5("Fruits") + "=Cherry&" + Md5("Comment") + "=Fine&",
                    surveys[0]["Answer"].InnerText);
                // A mail that has been parsed is deleted from the store.
                Assert.False(File.Exists(mail));
            }
        }

        [Fact]
        public void AnswersOutsideTheOptionLettersAreKeptAsTyped()
        {
            using (TempMailStore store = new TempMailStore())
            {
                // "Purple" and "d" are not among the option letters a to c, so they are kept as
                // typed. Fruits are split on a full-width comma here. In "a=b" the "=" is stored
                // as the backslash-zero sequence, so it cannot split the key=value pair.
                store.PutMail(Folder, "bob@example.org", Reply(SurveyID, "Purple", "d，Banana", "a=b"), DateTime.UtcNow);

                string answer = Parse(SurveyID).SelectSingleNode("//Answer").InnerText;

                Assert.Equal(
                    Md5("Favourite colour") + "=Purple&" + Md5("Fruits") + "=d&" + Md5("Fruits") + "=Banana&" + Md5("Comment") + "=a\\0b&",
                    answer);
            }
        }

        [Fact]
        public void MailsOfOtherSurveysStayAndEmptyRepliesHaveNoSender()
        {
            using (TempMailStore store = new TempMailStore())
            {
                // This mail carries another ExcelID, so it is neither parsed nor deleted.
                string other = store.PutMail(Folder, "cy@example.org", Reply("ffffffff-4e5f-6071-8293-a4b5c6d7e8f9", "a", "a", "x"), DateTime.UtcNow);
                // Blank answers still yield a Survey element, with empty MemberEmail and Answer,
                // and the mail is still deleted.
                string empty = store.PutMail(Folder, "dee@example.org", Reply(SurveyID, " ", "", ""), DateTime.UtcNow);

                XmlNodeList surveys = Parse(SurveyID).SelectNodes("//Survey");

                Assert.Equal(1, surveys.Count);
                Assert.Equal("", surveys[0]["MemberEmail"].InnerText);
                Assert.Equal("", surveys[0]["Answer"].InnerText);
                Assert.True(File.Exists(other));
                Assert.False(File.Exists(empty));
            }
        }

        [Fact]
        public void AFieldNameEndingAnotherKeepsBothAnswers()
        {
            using (TempMailStore store = new TempMailStore())
            {
                // "Name" is the ending of "Full Name", so the "2. Name" answer must not be taken
                // for, or overwrite, the "1. Full Name" answer.
                store.PutMail(Folder, "ann@example.org", "1. Full Name\r\n[Ann Smith]\r\n2. Name\r\n[Ann]\r\nExcelID=" + SurveyID + "\r\n", DateTime.UtcNow);

                string answer = Parse(SurveyID, "<FieldList><Field name=\"Full Name\" type=\"Text\" /><Field name=\"Name\" type=\"Text\" /></FieldList>")
                    .SelectSingleNode("//Answer").InnerText;

                Assert.Equal(Md5("Full Name") + "=Ann Smith&" + Md5("Name") + "=Ann&", answer);
            }
        }

        [Fact]
        public void NoFieldsOrNoLogFolderGiveNothing()
        {
            using (TempMailStore store = new TempMailStore())
            {
                // No mail has been stored yet, and the parser returns an empty string rather than
                // an empty ResultList.
                Assert.Equal("", new OutlookParser.BLL.OutlookParser().ParserText(SurveyID, Fields));
                store.PutMail(Folder, "ann@example.org", Reply(SurveyID, "a", "a", "x"), DateTime.UtcNow);
                // A field list without a FieldList root gives an empty string even when a matching
                // mail is present.
                Assert.Equal("", new OutlookParser.BLL.OutlookParser().ParserText(SurveyID, "<Other/>"));
            }
        }
    }
}
