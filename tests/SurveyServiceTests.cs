/*
 * Tests the round trip between a survey workbook and the web service that hosts its page.
 * LunchSurvey and Members supply a three-question survey and three members that other test classes
 * reuse. Answer finds a member's cell by address, header and option, so the checks do not depend
 * on column positions. The first test posts a reply to the service and pulls it back with
 * UpdateFromGoogleApp. The second answers from a local HTTP listener in the service's list format,
 * to check the parsing and that the fetch stops.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LormeTix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix.Tests
{
    public class SurveyServiceTests
    {
        public static Servey LunchSurvey()
        {
            Servey survey = new Servey();
            survey.Subject = "Lunch";
            survey.FieldChange = true;
            survey.RosterChange = true;
            survey.SetFieldDefineXML("<FieldList>" +
                "<Field id=\"1\" name=\"Colour\" type=\"Single Selection\" value=\"Red\\0Green\\0Blue\" PageNo=\"1\" />" +
                "<Field id=\"2\" name=\"Fruit\" type=\"Multiple Selection\" value=\"Apple\\0Pear\\0Plum\" PageNo=\"1\" />" +
                "<Field id=\"3\" name=\"Guests\" type=\"Number\" value=\"\" PageNo=\"1\" />" +
                "</FieldList>");
            return survey;
        }

        /// <summary>
        /// Each entry is address, name and delivery mode; in the first test Bob replies through the
        /// web form.
        /// </summary>
        public static readonly string[][] Members =
        {
            new string[] { "ann@example.org", "Ann", "Email" },
            new string[] { "bob@example.org", "Bob", "Web Form" },
            new string[] { "cy@example.org", "Cy", "Email" },
        };

        /// <summary>The row of a member on the data sheet, and its cell under a row-1 header.</summary>
        public static string Answer(Excel.Worksheet data, string email, string header, string option)
        {
            // Rows 1 and 2 hold the headers and option names, so members start at row 3, with the
            // address in column 2.
            for (int row = 3; row <= data.UsedRange.Rows.Count; row++)
            {
                if (email.Equals(((Excel.Range)data.Cells[row, 2]).Value2))
                {
                    for (int column = 1; column <= data.UsedRange.Columns.Count; column++)
                    {
                        Excel.Range head = (Excel.Range)data.Cells[1, column];
                        // A header spanning several option columns is merged, and only its
                        // top-left cell holds the text. Comparing that cell makes every column
                        // under the header match, and option then picks one column by its row-2
                        // name.
                        if (header.Equals(head.MergeArea.Cells.Count > 0 ? ((Excel.Range)head.MergeArea.Cells[1, 1]).Value2 : null)
                            && (option == null || option.Equals(((Excel.Range)data.Cells[2, column]).Value2)))
                        {
                            // Convert.ToString turns an empty cell's null into an empty string. So
                            // "" means the column exists but is blank, while null means no row or
                            // column matched.
                            return Convert.ToString(((Excel.Range)data.Cells[row, column]).Value2);
                        }
                    }
                }
            }
            return null;
        }

        [Fact]
        public void PublishedPageTakesRepliesThatComeBackIntoTheDataSheet()
        {
            Connect connect = StartupTests.Start("12.0");
            string folder = Harness.NewFolder();
            Excel.Workbook workbook = Harness.NewSurvey(connect, folder, LunchSurvey(), Members);
            string url = Harness.SurveyServiceURL();
            Excel.Worksheet config = Harness.ByCode(workbook, "ERL_CFG_SHEET");
            // Creating the survey leaves 1 in C37 and the service address in E37 of the config
            // sheet.
            Assert.Equal("1", Harness.Text(config, "C37"));
            Assert.Equal(url, Harness.Text(config, "E37"));

            string id = new SurveyMetaInfor(workbook).SurveyID;
            WebClient web = new WebClient();
            // The join page is requested by survey ID and member address, and it must name its
            // inputs by the hash Utils.CreateMd5 gives for each question name.
            string page = web.DownloadString(url + "JoinSurvey?ExcelID=" + id + "&MemberEmail=bob@example.org");
            Assert.Contains("bob@example.org", page);
            Assert.Contains(Utils.CreateMd5("Colour"), page);

            // As the page's form posts it: a ticked option is one pair each.
            web.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            // Fruit is sent twice, once for each ticked option, as a browser posts a multi-select
            // form.
            web.UploadString(url + "SendReply", "ExcelID=" + id + "&MemberEmail=bob%40example.org&" + Utils.CreateMd5("Colour") + "=Green&" +
                Utils.CreateMd5("Fruit") + "=Apple&" + Utils.CreateMd5("Fruit") + "=Plum&" + Utils.CreateMd5("Guests") + "=3");
            Assert.True((bool)Harness.Call(connect, "blnExistReply", "2009-09-01 00:00:00.000000"));

            Dictionary<int, string> failed = new Dictionary<int, string>(), received = new Dictionary<int, string>();
            Harness.Call(connect, "UpdateFromGoogleApp", failed, received);

            Excel.Worksheet data = Harness.ByCode(workbook, "ERL_DATA");
            // Bob is the second member, so his row is 4; the received map is keyed by data row,
            // and failed stays empty.
            Assert.Equal(new int[] { 4 }, new List<int>(received.Keys).ToArray());
            Assert.Empty(failed);
            Assert.Equal("Green", Answer(data, "bob@example.org", "Colour", null));
            Assert.Equal("√", Answer(data, "bob@example.org", "Fruit", "Apple"));
            Assert.Equal("", Answer(data, "bob@example.org", "Fruit", "Pear"));
            Assert.Equal("√", Answer(data, "bob@example.org", "Fruit", "Plum"));
            Assert.Equal("3", Answer(data, "bob@example.org", "Guests", null));
            // The time of the last reply is kept, so the next fetch asks for newer ones only.
            Assert.False((bool)Harness.Call(connect, "blnExistReply", new Servey().GetGAELastUpdateReplyTime(config)));
        }

        [Fact]
        public void RepliesInTheServicesListFormAreReadAndTheFetchEnds()
        {
            Connect connect = StartupTests.Start("12.0");
            Servey survey = new Servey();
            survey.Subject = "Visit";
            survey.FieldChange = true;
            survey.RosterChange = true;
            survey.SetFieldDefineXML("<FieldList>" +
                "<Field id=\"1\" name=\"Dish\" type=\"Text\" value=\"\" PageNo=\"1\" />" +
                "<Field id=\"2\" name=\"Visit\" type=\"Date\" value=\"\" PageNo=\"1\" />" +
                "</FieldList>");
            Excel.Workbook workbook = Harness.NewSurvey(connect, Harness.NewFolder(), survey, Members);

            // A service answering as the online one does: the pairs as a list whose last pair ends
            // with "')]", a date as milliseconds since 1970, and a count of one even once the page
            // after its last reply is empty.
            const string time = "2024-01-02 10:00:00.000000";
            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so that HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            HttpListener service = new HttpListener();
            service.Prefixes.Add(url);
            service.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = service.GetContext();
                        // Any other path is answered with "1", the count the comment above
                        // mentions.
                        string text = "1";
                        if (context.Request.Url.AbsolutePath.EndsWith("ReceiveReplyAfterTime"))
                        {
                            // The list holds Ann's reply only when AfterTime differs from that
                            // reply's time. Once the fetch asks for replies after it, the list
                            // comes back empty and the loop has to stop.
                            text = "<ResultList><Result><SurveyList>" + (context.Request.QueryString["AfterTime"] == time ? "" :
                                "<Survey><MemberEmail>ann@example.org</MemberEmail><Answer>[(u'" + Utils.CreateMd5("Visit") + "', u'1704067200000'), (u'" +
                                Utils.CreateMd5("Dish") + "', u'Soup')]</Answer><CreateDate>" + time + "</CreateDate></Survey>") + "</SurveyList></Result></ResultList>";
                        }
                        byte[] bytes = Encoding.UTF8.GetBytes(text);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            // The fetch is pointed at the local listener through this variable, and the finally
            // block calls SurveyServiceURL again afterwards.
            Environment.SetEnvironmentVariable("LORMETIX_SURVEY_URL", url);
            try
            {
                Task fetch = Task.Run(() => Harness.Call(connect, "UpdateFromGoogleApp", new Dictionary<int, string>(), new Dictionary<int, string>()));
                // A 20-second wait on the task turns a fetch that never ends into a failed
                // assertion instead of a hung run.
                Assert.True(fetch.Wait(20000));

                Excel.Worksheet data = Harness.ByCode(workbook, "ERL_DATA");
                Assert.Equal("Soup", Answer(data, "ann@example.org", "Dish", null));
                // The milliseconds value must come back as a date cell showing 1 January 2024 in
                // the machine's short date form.
                Assert.Equal(new DateTime(2024, 1, 1).ToShortDateString(), Answer(data, "ann@example.org", "Visit", null));
            }
            finally
            {
                // Closing the listener makes the thread's pending GetContext throw, and the empty
                // catch lets the thread end.
                service.Close();
                Harness.SurveyServiceURL();
            }
        }
    }
}
