/*
 * Tests sending a survey. The survey goes out in Outlook mode into the store's Sent Items, and the
 * mail text and the data sheet status are checked. The send designer is checked with a given
 * roster DataSet, and the SMTP class is driven against a minimal SMTP server on a loopback socket.
 * The Outlook test overwrites the user's Config.xml and restores it in a finally block. Private
 * members of the add-in are reached by reflection through Harness helpers and direct FieldInfo
 * calls.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using LormeTix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix.Tests
{
    public class SendTests
    {
        /// <summary>The recipients ticked in the designer, as its Send button leaves them for the worker.</summary>
        private static void Tick(params string[] emails)
        {
            // A static ArrayList that all instances share, read by reflection. It is cleared first
            // so that addresses from an earlier test do not stay ticked.
            ArrayList list = (ArrayList)typeof(Connect).Assembly.GetType("LormeTix.DataMemberTable").GetField("marySendMailList").GetValue(null);
            list.Clear();
            list.AddRange(emails);
        }

        /// <summary>Pumps the UI thread, which shows the progress and takes the worker's result, until the worker is done.</summary>
        private static void WaitForSend(Excel.Worksheet data)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            // Waits only on the first roster row leaving the unsent status, for at most 30
            // seconds. The other rows are checked after the wait.
            while (Harness.Text(data, "A3") == Utils.GetMessage("Roster_Status_UnSent") && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // One more pump handles messages that were queued after the first row changed.
            Application.DoEvents();
        }

        [Fact]
        public void SurveyGoesToEachTickedRecipientAndTheDataSheetShowsIt()
        {
            // savedConfig stays null when no config exists, so the finally block deletes the file
            // instead of rewriting it.
            string configFile = Path.Combine(Utils.GetAppDataDIR() + "BelraTec", "Config.xml");
            string savedConfig = File.Exists(configFile) ? File.ReadAllText(configFile) : null;
            try
            {
                using (TempMailStore store = new TempMailStore())
                {
                    // Outlook mode, no pause between mails, the send log off (frmResult would wait
                    // for a click), a reply address set.
                    EasyRosterLinkConfig config = new EasyRosterLinkConfig();
                    config.SetConfigValue(EasyRosterLinkConfig.ConfigItem.MailMode, "0");
                    config.SetConfigValue(EasyRosterLinkConfig.ConfigItem.SendingInterval, "0");
                    config.SetConfigValue(EasyRosterLinkConfig.ConfigItem.SendLog, "0");
                    config.SetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyEmail, "organizer@example.org");
                    // The settings are saved before Start, so the add-in starts with them already
                    // in the file.
                    config.Save();

                    Connect connect = StartupTests.Start("12.0");
                    string folder = Harness.NewFolder();
                    Servey survey = SurveyServiceTests.LunchSurvey();
                    Excel.Workbook workbook = Harness.NewSurvey(connect, folder, survey, SurveyServiceTests.Members);
                    string id = new SurveyMetaInfor(workbook).SurveyID;
                    Tick("ann@example.org", "bob@example.org", "cy@example.org");

                    // The survey object is passed to the private send method, as the designer's
                    // Send button does.
                    Harness.Call(connect, "DelegateSurveySend", survey);
                    Excel.Worksheet data = Harness.ByCode(workbook, "ERL_DATA");
                    WaitForSend(data);

                    // Each sent mail is stored as one XML file with Subject, To and HTMLBody
                    // elements. There is one file per ticked address.
                    string[] sent = Directory.GetFiles(Path.Combine(store.Root, "Sent Items"));
                    Assert.Equal(3, sent.Length);
                    string ann = null, bob = null;
                    foreach (string file in sent)
                    {
                        XElement mail = XElement.Load(file);
                        Assert.Equal("Lunch", (string)mail.Element("Subject"));
                        if ((string)mail.Element("To") == "ann@example.org") ann = (string)mail.Element("HTMLBody");
                        if ((string)mail.Element("To") == "bob@example.org") bob = (string)mail.Element("HTMLBody");
                    }
                    // A recipient who answers by e-mail gets the numbered questions with brackets to fill in...
                    Assert.Contains("Dear Ann", ann);
                    Assert.Contains("1. Colour", ann);
                    Assert.Contains("3. Guests", ann);
                    Assert.Contains("[", ann);
                    Assert.Contains("ExcelID=" + id, ann);
                    // The "&" in the link is escaped as "&amp;" because the body is HTML, and "@"
                    // in the address is URL-encoded as %40.
                    Assert.Contains(Harness.SurveyServiceURL() + "JoinSurvey?ExcelID=" + id + "&amp;MemberEmail=ann%40example.org", ann);
                    // ...one who answers on the web form the link alone; both carry the mark while not activated.
                    Assert.Contains("JoinSurvey?ExcelID=" + id + "&amp;MemberEmail=bob%40example.org", bob);
                    Assert.DoesNotContain("1. Colour", bob);
                    Assert.Contains("Sent with LormeTix", ann);
                    // No message key with the Email_Body_ prefix is left unreplaced in the body.
                    Assert.DoesNotContain("Email_Body_", ann);

                    // Rows 3 to 5 hold the three ticked recipients. Each must show the sent status
                    // and a non-empty column E.
                    for (int row = 3; row <= 5; row++)
                    {
                        Assert.Equal(Utils.GetMessage("Roster_Status_Sent"), Harness.Text(data, "A" + row));
                        Assert.NotEqual("", Harness.Text(data, "E" + row));
                    }
                    Assert.True(new SurveyMetaInfor(workbook).IsSend);
                    // The raw file is searched as text to show the workbook was saved to disk
                    // after sending.
                    Assert.Contains("ann@example.org", File.ReadAllText(workbook.FullName));
                    Assert.Contains(Utils.GetMessage("Roster_Status_Sent"), File.ReadAllText(workbook.FullName));
                }
            }
            finally
            {
                // Restores the config to its state before the test, or removes it if there was
                // none.
                if (savedConfig == null) File.Delete(configFile); else File.WriteAllText(configFile, savedConfig);
            }
        }

        [Fact]
        public void SendOpensTheDesignerWithTheRosterOfTheDataSheet()
        {
            Connect connect = StartupTests.Start("12.0");
            Excel.Workbook workbook = Harness.NewSurvey(connect, Harness.NewFolder(), SurveyServiceTests.LunchSurvey(), SurveyServiceTests.Members);
            DataSet roster = (DataSet)Harness.Call(connect, "GetRosterDataSet");
            // Delete followed by AcceptChanges removes the first row outright, so the grid below
            // must show this DataSet as passed.
            roster.Tables[0].Rows[0].Delete();
            roster.AcceptChanges();

            // As Send shows it, without waiting for a click.
            frmQuestionnaire designer = new frmQuestionnaire();
            // Fills the same private fields that Send fills. The operation type is set by enum
            // name through the field's own type.
            Harness.Set(designer, "mobjServey", Harness.Call(connect, "CreateServeyFromTemplete", workbook));
            Harness.Set(designer, "mobjDataSet", roster);
            FieldInfo operate = typeof(frmQuestionnaire).GetField("mOperateType", BindingFlags.Instance | BindingFlags.NonPublic);
            operate.SetValue(designer, Enum.Parse(operate.FieldType, "SendSurvey"));
            // Show rather than ShowDialog keeps the test from blocking, and DoEvents lets the form
            // handle its pending messages before the grid is read.
            designer.Show();
            Application.DoEvents();
            try
            {
                DataGridView grid = (DataGridView)Harness.Get(designer, "dgvRoster");
                Assert.Equal(3, ((BindingSource)grid.DataSource).Count);
                Assert.Equal("ann@example.org", grid.Rows[0].Cells["EmailColumn"].Value);
            }
            finally
            {
                designer.Dispose();
            }
        }

        /// <summary>
        /// Mail with an attachment through ESMTPServer, which the SMTP send takes for AOL's servers,
        /// reaches the SMTP server with the file attached.
        /// </summary>
        [Fact]
        public void SmtpMailThroughESMTPServerCarriesItsAttachment()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
            // the client is built.
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            string received = null;
            Thread server = new Thread(() =>
            {
                // A client that gives up mid-session leaves the connection open: the read times out.
                using (System.Net.Sockets.TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    client.ReceiveTimeout = 5000;
                    writer.WriteLine("220 localhost");
                    System.Text.StringBuilder data = null;
                    string line;
                    try
                    {
                        // The session ends at QUIT or at the end of the stream.
                        while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
                        {
                            // DATA starts collecting the message and answers 354.
                            if (data == null && line.StartsWith("DATA"))
                            {
                                data = new System.Text.StringBuilder();
                                writer.WriteLine("354 go on");
                            }
                            else if (data == null || line == ".")
                            {
                                received = data == null ? received : data.ToString();
                                data = null;
                                writer.WriteLine("250 OK");
                            }
                            else
                            {
                                // Message lines are collected as sent, without undoing any
                                // dot-stuffing.
                                data.AppendLine(line);
                            }
                        }
                        writer.WriteLine("221 bye");
                    }
                    catch (IOException)
                    {
                    }
                }
            }) { IsBackground = true };
            server.Start();
            try
            {
                string file = Path.Combine(Harness.NewFolder(), "menu.txt");
                File.WriteAllText(file, "Soup of the day");
                // The constructor arguments are passed in order: host, the listener's port, a
                // flag, the sender address and an empty string.
                object smtp = Activator.CreateInstance(typeof(Connect).Assembly.GetType("LormeTix.ESMTPServer"),
                    "127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port, false, "organizer@example.org", "");

                Harness.Call(smtp, "SendMail", "ann@example.org", "Lunch", "See the menu.", false, new string[] { file });
                // Waits up to ten seconds for the session to end before received is read.
                server.Join(10000);
                Assert.Contains("menu.txt", received);
                // The attachment must appear as the base64 of the file's UTF-8 bytes, together
                // with its file name.
                Assert.Contains(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Soup of the day")), received);
            }
            finally
            {
                // Stopping the listener in finally frees the port even when an assertion fails.
                listener.Stop();
            }
        }
    }
}
