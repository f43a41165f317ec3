/*
 * Runs the add-in's reply command end to end. A survey workbook is created through the add-in, and
 * reply mails are built from that survey's own mail template and put in the store. RunWorker then
 * starts "PrecessReply" as a click would, and the ERL_DATA sheet is read back from the saved file.
 * RunWorker counts on the threading manager's dictionary emptying as workers finish, and it pumps
 * messages so that a timer can close any modal dialog the command shows.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using LormeTix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix.Tests
{
    public class ReceiveTests
    {
        /// <summary>What a recipient's mail client sends back: the survey mail's text, each bracket filled in turn.</summary>
        private static string Reply(Servey survey, string surveyID, params string[] answers)
        {
            // IsBody is set to "1" before the body is built. Closing div and br tags become CRLF,
            // the other tags are stripped, entities are decoded and non-breaking spaces turn into
            // plain spaces, which gives text like a plain-text reply. Each empty or space-only
            // bracket then takes the next answer, so answers must have one entry per such bracket.
            XmlDocument doc = Utils.GetTemplateXMLDoc(survey, surveyID, "Survey.xls", false, false);
            doc.SelectSingleNode("//IsBody").InnerText = "1";
            string text = Regex.Replace(Utils.OrignalBody(doc), "</div>|<br\\s*/?>", "\r\n");
            text = HttpUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", "")).Replace('\u00a0', ' ');
            int next = 0;
            return Regex.Replace(text, "\\[ *\\]", m => "[" + answers[next++] + "]");
        }

        /// <summary>Runs a command as the user's click does, pumping messages until its worker is done; dialogs it opens are closed.</summary>
        public static void RunWorker(Connect connect, string method)
        {
            // The timer ticks only while this thread pumps messages in the loop below. Each tick
            // closes at most one modal form.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        form.Close();
                        break;
                    }
                }
            };
            closer.Start();
            // The dictionary is a live reference, so its Count drops as the workers started by the
            // command finish.
            IDictionary workers = (IDictionary)Harness.Get(Harness.Get(connect, "mThreadingManager"), "mThreadingDictionary");
            Harness.Call(connect, method);
            // The wait is capped at 60 seconds. If workers are still running then, the assertion
            // below fails.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (workers.Count > 0 && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            closer.Stop();
            Assert.Equal(0, workers.Count);
        }

        [Fact]
        public void ReplyMailsBecomeAnswersOnTheDataSheet()
        {
            using (TempMailStore store = new TempMailStore())
            {
                Connect connect = StartupTests.Start("12.0");
                string folder = Harness.NewFolder();
                Servey survey = SurveyServiceTests.LunchSurvey();
                Excel.Workbook workbook = Harness.NewSurvey(connect, folder, survey, SurveyServiceTests.Members);
                string id = new SurveyMetaInfor(workbook).SurveyID;

                DateTime time = DateTime.Now.AddMinutes(-5);
                // Trace for the first reply: "c" is the third colour, Blue. "a, Plum" ticks Apple,
                // and Plum, which is not an option, gets a √ of its own. "12" goes to Guests.
                store.PutMail("Inbox/BelraTec Log", "ann@example.org", Reply(survey, id, "c", "a, Plum", "12"), time);
                store.PutMail("Inbox/BelraTec Log", "dee@example.org", Reply(survey, id, "Red", "b", "2"), time);
                // Only blank answers, so this reply does not parse and its row stays unchanged.
                store.PutMail("Inbox/BelraTec Log", "cy@example.org", Reply(survey, id, " ", "", " "), time);

                RunWorker(connect, "PrecessReply");

                // Every mail in the log folder has been consumed, the unparsed one included.
                Assert.Empty(Directory.GetFiles(Path.Combine(store.Root, "Inbox", "BelraTec Log")));
                // The workbook is reopened from disk, so the checks prove the results were saved
                // and not only changed in memory.
                Excel.Workbook saved = new Excel.Application().Workbooks.Open(workbook.FullName, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                Excel.Worksheet data = Harness.ByCode(saved, "ERL_DATA");
                Assert.Equal("Blue", SurveyServiceTests.Answer(data, "ann@example.org", "Colour", null));
                Assert.Equal("√", SurveyServiceTests.Answer(data, "ann@example.org", "Fruit", "Apple"));
                Assert.Equal("", SurveyServiceTests.Answer(data, "ann@example.org", "Fruit", "Pear"));
                Assert.Equal("√", SurveyServiceTests.Answer(data, "ann@example.org", "Fruit", "Plum"));
                Assert.Equal("12", SurveyServiceTests.Answer(data, "ann@example.org", "Guests", null));
                Assert.Equal("Red", SurveyServiceTests.Answer(data, "dee@example.org", "Colour", null));
                Assert.Equal("√", SurveyServiceTests.Answer(data, "dee@example.org", "Fruit", "Pear"));
                Assert.Equal("2", SurveyServiceTests.Answer(data, "dee@example.org", "Guests", null));
                // The reply that did not parse left its row as it was; the unknown sender got a new row.
                Assert.Equal("", SurveyServiceTests.Answer(data, "cy@example.org", "Colour", null));
                // Row 3 is marked received, rows 4 and 5 are left as they were, and row 6 is the
                // new row for the sender who was not on the roster.
                Assert.Equal(new[] { "Received", "Not Sent", "Not Sent", "Received" },
                    new[] { Harness.Text(data, "A3"), Harness.Text(data, "A4"), Harness.Text(data, "A5"), Harness.Text(data, "A6") });
                Assert.Equal("dee@example.org", Harness.Text(data, "B6"));
                // The new row's name is the part of the address before "@".
                Assert.Equal("dee", Harness.Text(data, "C6"));
                Assert.Equal("Email", Harness.Text(data, "D6"));
                // F3 holds the mail's time as an OLE Automation date. It is compared through the
                // "g" format, to the minute, so sub-second rounding does not matter.
                Assert.Equal(time.ToString("g"), DateTime.FromOADate(Convert.ToDouble(Harness.Text(data, "F3"))).ToString("g"));
                Assert.Equal("", Harness.Text(data, "F5"));
            }
        }

        [Fact]
        public void NewestReplyOfARecipientIsKept()
        {
            using (TempMailStore store = new TempMailStore())
            {
                Connect connect = StartupTests.Start("12.0");
                Servey survey = SurveyServiceTests.LunchSurvey();
                Excel.Workbook workbook = Harness.NewSurvey(connect, Harness.NewFolder(), survey, SurveyServiceTests.Members);
                string id = new SurveyMetaInfor(workbook).SurveyID;

                // Ann answers online, then by mail a minute later; the mail is read first, the older online answer after it.
                WebClient web = new WebClient();
                web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // The form key is the MD5 of the field name, the same key the mail parser writes.
                web.UploadString(Harness.SurveyServiceURL() + "SendReply", "ExcelID=" + id + "&MemberEmail=ann%40example.org&" + Utils.CreateMd5("Colour") + "=Green");
                store.PutMail("Inbox/BelraTec Log", "ann@example.org", Reply(survey, id, "Red", "a", "1"), DateTime.Now.AddMinutes(1));

                RunWorker(connect, "PrecessReply");

                Assert.Equal("Red", SurveyServiceTests.Answer(Harness.ByCode(workbook, "ERL_DATA"), "ann@example.org", "Colour", null));
            }
        }
    }
}
