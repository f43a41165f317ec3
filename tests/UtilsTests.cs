/*
 * Exercises the Utils helpers and the mail reply parser against a five-question lunch survey. The
 * areas covered are the mail body and web page built from the survey template, message and image
 * lookup, the ribbon markup, address checks and column naming. FillIn imitates a reader filling in
 * the brackets of the mail body. The parser must turn that text back into the same hashed name and
 * value pairs the web form posts.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using LormeTix;
using Xunit;

namespace LormeTix.Tests
{
    public class UtilsTests
    {
        private const string SurveyID = "0a1b2c3d-4e5f-6071-8293-a4b5c6d7e8f9";

        private static Servey LunchSurvey()
        {
            Servey survey = new Servey();
            survey.Subject = "Lunch";
            survey.Description = "Tell us what you like.";
            survey.SetFieldDefineXML("<FieldList>" +
                "<Field id=\"1\" name=\"Colour\" type=\"Single Selection\" value=\"Red\\0Green\\0Blue\" PageNo=\"1\" />" +
                "<Field id=\"2\" name=\"About fruit\" type=\"Descriptive Text\" value=\"\" PageNo=\"1\" />" +
                "<Field id=\"3\" name=\"Fruit\" type=\"Multiple Selection\" value=\"Apple\\0Pear\\0Plum\" PageNo=\"1\" />" +
                "<Field id=\"4\" name=\"Guests\" type=\"Number\" value=\"\" PageNo=\"1\" />" +
                "<Field id=\"5\" name=\"Comment\" type=\"Text\" value=\"\" PageNo=\"1\" />" +
                "</FieldList>");
            return survey;
        }

        /// <summary>What a mail client sends back: the body as text, each bracket filled in turn.</summary>
        private static string FillIn(string htmlBody, params string[] answers)
        {
            // Closing divs and br tags become line breaks. The other tags are stripped, entities
            // are decoded and non-breaking spaces become plain ones, so the text reads like a
            // plain-text reply.
            string text = Regex.Replace(htmlBody, "</div>|<br\\s*/?>", "\r\n");
            text = HttpUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", "")).Replace('\u00a0', ' ');
            int next = 0;
            // Each "[ ]", with any spaces inside, is filled with the next answer in order.
            return Regex.Replace(text, "\\[ *\\]", m => "[" + answers[next++] + "]");
        }

        [Fact]
        public void SurveyMailBodyIsReadBackFromTheReply()
        {
            Servey survey = LunchSurvey();
            XmlDocument doc = Utils.GetTemplateXMLDoc(survey, SurveyID, "Lunch.xls", false, false);
            doc.SelectSingleNode("//IsBody").InnerText = "1";
            string body = Utils.OrignalBody(doc);
            Assert.Contains("ExcelID=" + SurveyID, body);

            using (TempMailStore store = new TempMailStore())
            {
                // Answers go by position: "c" picks the third Colour option, Blue, and "a, Plum"
                // mixes a letter and a name to give Apple and Plum. Five questions take four
                // answers because the Descriptive Text question has no bracket.
                store.PutMail("Inbox/BelraTec Log", "ann@example.org", FillIn(body, "c", "a, Plum", "12", "Fine"), DateTime.UtcNow);
                XmlDocument result = new XmlDocument();
                result.LoadXml(new OutlookParser.BLL.OutlookParser().ParserText(SurveyID, survey.GetFieldDefineXML()));

                Assert.Equal("ann@example.org", result.SelectSingleNode("//MemberEmail").InnerText);
                // Pairs come out in question order, with Fruit once per chosen option, each pair
                // followed by an ampersand and nothing for the descriptive question.
                Assert.Equal(
                    Utils.CreateMd5("Colour") + "=Blue&" + Utils.CreateMd5("Fruit") + "=Apple&" + Utils.CreateMd5("Fruit") + "=Plum&" +
                    Utils.CreateMd5("Guests") + "=12&" + Utils.CreateMd5("Comment") + "=Fine&",
                    result.SelectSingleNode("//Answer").InnerText);
            }
        }

        [Fact]
        public void OnlinePageNamesItsInputsByTheHashOfTheQuestion()
        {
            XmlDocument doc = Utils.GetTemplateXMLDoc(LunchSurvey(), SurveyID, "Lunch.xls", false, false);
            string page = Utils.OrignalHtml(doc, 1);

            Assert.Contains("name=\"" + Utils.CreateMd5("Fruit") + "\"", page);
            // The pattern accepts the name and value attributes in either order.
            Assert.Matches("<input[^>]*name=\"ExcelID\"[^>]*value=\"" + SurveyID + "\"|<input[^>]*value=\"" + SurveyID + "\"[^>]*name=\"ExcelID\"", page);
            Assert.Contains("name=\"MemberEmail\"", page);
            Assert.Contains(doc.SelectSingleNode("//ReplyURL").InnerText, page);
        }

        [Fact]
        public void MessagesComeFromTheResourcesAndTheirParsedLists()
        {
            // MT_0115 is a two-item list, and the language and culture lists must line up item for
            // item.
            Assert.Equal(2, Utils.GetMessage("MT_0115").Split(';').Length);
            Assert.Equal(Utils.GetMessage("language").Split(';').Length, Utils.GetMessage("cultureInfo").Split(';').Length);
            Assert.Contains("a@b.org", Utils.GetMessageFomatted("MT_0005", "a@b.org"));
            Assert.Contains("{%Receiver.Name%}", Utils.GetMessage("Email_Body_Header_Survey"));
            // An unknown key comes back as the key itself, not null.
            Assert.Equal("No_Such_Message", Utils.GetMessage("No_Such_Message"));
            Assert.NotNull(Utils.GetMessageImage("check_exa"));
        }

        [Fact]
        public void RibbonMarkupCallsTheAddInsCallbacks()
        {
            XmlDocument ribbon = new XmlDocument();
            ribbon.LoadXml(StartupTests.Start("12.0").GetCustomUI("Microsoft.Excel.Workbook"));
            XmlNamespaceManager ns = new XmlNamespaceManager(ribbon.NameTable);
            ns.AddNamespace("ui", ribbon.DocumentElement.NamespaceURI);

            Assert.Equal("OnLoadCustomUI", ribbon.DocumentElement.GetAttribute("onLoad"));
            foreach (XmlElement button in ribbon.SelectNodes("//ui:button", ns))
            {
                // GetMethod given only a name finds public methods, so each onAction must name a
                // public member of Connect.
                Assert.NotNull(typeof(Connect).GetMethod(button.GetAttribute("onAction")));
                // No label may be empty or still hold a numbered placeholder such as {0}.
                Assert.DoesNotMatch("\\{\\d+\\}|^$", button.GetAttribute("label"));
            }
            Assert.Equal(14, ribbon.SelectNodes("//ui:button", ns).Count);
        }

        [Theory]
        [InlineData("ann@example.org", true)]
        [InlineData("first.last@mail.example.co.uk", true)]
        [InlineData("ann@example..org", false)]
        [InlineData("ann example@org.com", false)]
        [InlineData("ann.example.org", false)]
        [InlineData("", false)]
        public void EmailAddressesAreChecked(string address, bool valid)
        {
            Assert.Equal(valid, Utils.IsValidEmail(address));
        }

        [Fact]
        public void ColumnNamesCountFromA()
        {
            Assert.Equal("A", Utils.ExcelColumnIndexToName(1));
            Assert.Equal("Z", Utils.ExcelColumnIndexToName(26));
            Assert.Equal("AA", Utils.ExcelColumnIndexToName(27));
            // Letters count in base 26 with no zero: 26 is Z, 27 starts AA, and 53 is one past AZ
            // (52), giving BA.
            Assert.Equal("BA", Utils.ExcelColumnIndexToName(53));
        }
    }
}
