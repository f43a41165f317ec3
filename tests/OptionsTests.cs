/*
 * Opens the add-in's Options dialog through the ribbon's timer handler and plays the user on it.
 * The tests check that settings reach Config.xml and the registry and show again next time, and
 * that a new language is kept and written into an open survey. They also check that a survey saved
 * under another name gets a new identity, that closing waits for running jobs and that the
 * interval defaults when there is no config. KeptSettings snapshots the config file, two registry
 * values and the thread culture and restores them on dispose. User queues steps keyed by form type
 * name and runs each once that form is the newest visible one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LormeTix;
using Microsoft.Win32;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using Timer = System.Windows.Forms.Timer;

namespace LormeTix.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Holds the Outlook filter switch; AddInKey holds the add-in's LoadBehavior.
        /// </summary>
        private const string ProductKey = @"Software\KM Sciences\BelraTec";
        private const string AddInKey = @"Software\Microsoft\Office\Excel\Addins\LormeTix.Connect";

        /// <summary>
        /// The user's Config.xml, the add-in and Outlook filter switches and the UI culture, put
        /// back as they were after a test; the add-in is switched on meanwhile.
        /// </summary>
        private sealed class KeptSettings : IDisposable
        {
            private readonly string file = Path.Combine(Path.Combine(Utils.GetAppDataDIR(), "BelraTec"), "Config.xml");
            private readonly byte[] config;
            /// <summary>
            /// CreateSubKey opens or creates the key; GetValue gives null when the value is absent,
            /// which Dispose reads as "delete it".
            /// </summary>
            private readonly object filter = Registry.CurrentUser.CreateSubKey(ProductKey).GetValue("EnableOutlookAddin");
            private readonly object load = Registry.CurrentUser.CreateSubKey(AddInKey).GetValue("LoadBehavior");
            private readonly CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

            public KeptSettings()
            {
                // Null means no file existed, so Dispose deletes whatever the test wrote.
                config = File.Exists(file) ? File.ReadAllBytes(file) : null;
                // The registry values were captured by the field initializers, which run before
                // this body.
                Utils.SetAddinStatus(true);
            }

            public void Dispose()
            {
                if (config == null) File.Delete(file); else File.WriteAllBytes(file, config);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProductKey))
                {
                    if (filter == null) key.DeleteValue("EnableOutlookAddin", false); else key.SetValue("EnableOutlookAddin", filter);
                }
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddInKey))
                {
                    if (load == null) key.DeleteValue("LoadBehavior", false); else key.SetValue("LoadBehavior", load);
                }
                Thread.CurrentThread.CurrentUICulture = culture;
                // CurrentCulture is given the saved UI culture, not its own earlier value.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Plays the user on the dialogs that the add-in opens: each step waits, on a timer, for the
        /// newest open form to be of its type and then acts on it from a timer of its own, since a
        /// timer is not called again while it is busy; a step that opens another dialog is thus
        /// answered by the next step from inside that dialog's loop.
        /// </summary>
        private static Timer User(params KeyValuePair<string, Action<Form>>[] steps)
        {
            Queue<KeyValuePair<string, Action<Form>>> queue = new Queue<KeyValuePair<string, Action<Form>>>(steps);
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Steps run strictly in order; while the newest form is of another type or still
                // hidden, the tick does nothing.
                if (queue.Count == 0 || Application.OpenForms.Count == 0) return;
                Form form = Application.OpenForms[Application.OpenForms.Count - 1];
                if (form.GetType().Name != queue.Peek().Key || !form.Visible) return;
                // Dequeued before acting, so a tick inside a dialog that act opens moves on to the
                // next step instead of repeating this one.
                Action<Form> act = queue.Dequeue().Value;
                Timer once = new Timer { Interval = 1 };
                // Disposed before act runs, so the one-shot timer fires only once.
                once.Tick += delegate { once.Dispose(); act(form); };
                once.Start();
            };
            timer.Start();
            return timer;
        }

        private static KeyValuePair<string, Action<Form>> On(string form, Action<Form> act)
        {
            return new KeyValuePair<string, Action<Form>>(form, act);
        }

        private static T Control<T>(Form form, string name)
        {
            return (T)Harness.Get(form, name);
        }

        private static void Type(Form form, string name, string text)
        {
            Control<Control>(form, name).Text = text;
        }

        /// <summary>Options as the ribbon opens it: the dialog shown by optionTimer_Tick, answered by the steps.</summary>
        private static void Options(Connect connect, params KeyValuePair<string, Action<Form>>[] steps)
        {
            using (Timer user = User(steps))
            {
                // A fresh Timer serves as sender; the call returns when the dialog closes, and
                // disposing the step timer drops any steps left.
                Harness.Call(connect, "optionTimer_Tick", new Timer(), EventArgs.Empty);
            }
        }

        [Fact]
        public void OptionsAreKeptInConfigAndComeBackTheNextTime()
        {
            using (new KeptSettings())
            {
                Connect connect = StartupTests.Start("12.0");
                string refusal = null;
                Options(connect,
                    On("frmConfig", form =>
                    {
                        // Uses the dialog's own ciOther item, so the later reference comparison
                        // can match.
                        Control<ComboBox>(form, "cboServiceType").SelectedItem = Harness.Get(form, "ciOther");
                        Type(form, "txtMailServer", "127.0.0.1");
                        Type(form, "txtMailUser", "ann@localhost");
                        Type(form, "txtMailPassword", "secret");
                        Type(form, "textBoxXUserName", "Ann");
                        // Not a valid address, so the first OK is refused with a message and the
                        // dialog stays open.
                        Type(form, "textBoxXReplyEmail", "ann at example");
                        Control<CheckBox>(form, "chkLog").Checked = false;
                        Control<CheckBox>(form, "chkOutlookFilter").Checked = false;
                        Control<NumericUpDown>(form, "iInterval").Value = 3;
                        // Opens the advanced dialog modally; the next step answers it from inside
                        // that dialog's loop.
                        Harness.Call(form, "btnxAdvancedSetting_Click", null, EventArgs.Empty);
                    }),
                    On("frmAdvanced", form =>
                    {
                        Type(form, "txtServerPort", "2525");
                        Control<CheckBox>(form, "chkUseSSL").Checked = true;
                        Harness.Call(form, "btnxOK_Click", null, EventArgs.Empty);
                    }),
                    On("frmConfig", form => Harness.Call(form, "cmdOK_Click", null, EventArgs.Empty)),
                    On("frmException", form =>
                    {
                        refusal = Control<Control>(form, "MessageTextBox").Text;
                        form.Close();
                    }),
                    On("frmConfig", form =>
                    {
                        Type(form, "textBoxXReplyEmail", "ann@example.org");
                        Harness.Call(form, "cmdOK_Click", null, EventArgs.Empty);
                    }));

                Assert.Equal(Utils.GetMessageFomatted("MT_0001", "ann at example"), refusal);
                EasyRosterLinkConfig config = new EasyRosterLinkConfig();
                // Choosing ciOther is stored as mail mode "1".
                Assert.Equal("1", config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.MailMode));
                Assert.Equal("2525", config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.Port));
                Assert.Equal("ann@example.org", config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyEmail));
                // The unchecked Outlook filter box ends up in the registry switch.
                Assert.False(Utils.IsEnableERLOutlookAddin());

                // The next time the dialog shows what was kept.
                Dictionary<string, object> shown = new Dictionary<string, object>();
                Options(connect, On("frmConfig", form =>
                {
                    shown["mode"] = Control<ComboBox>(form, "cboServiceType").SelectedItem == Harness.Get(form, "ciOther");
                    shown["server"] = Control<Control>(form, "txtMailServer").Text;
                    // Port and SSL are kept in dialog fields rather than controls, as they are set
                    // in the advanced dialog.
                    shown["port"] = Harness.Get(form, "mServerPort");
                    shown["ssl"] = Harness.Get(form, "mServerSSL");
                    shown["name"] = Control<Control>(form, "textBoxXUserName").Text;
                    shown["log"] = Control<CheckBox>(form, "chkLog").Checked;
                    shown["interval"] = Control<NumericUpDown>(form, "iInterval").Value;
                    Harness.Call(form, "cmdCancel_Click", null, EventArgs.Empty);
                }));
                Assert.Equal(true, shown["mode"]);
                Assert.Equal("127.0.0.1", shown["server"]);
                Assert.Equal("2525", shown["port"]);
                Assert.Equal(true, shown["ssl"]);
                Assert.Equal("Ann", shown["name"]);
                Assert.Equal(false, shown["log"]);
                // NumericUpDown.Value is a decimal, hence 3m.
                Assert.Equal(3m, shown["interval"]);
            }
        }

        [Fact]
        public void ANewLanguageIsKeptAndRewritesTheOpenSurvey()
        {
            using (new KeptSettings())
            {
                Connect connect = StartupTests.Start("11.0");
                Excel.Workbook workbook = Harness.NewSurvey(connect, Harness.NewFolder(), SurveyServiceTests.LunchSurvey(), SurveyServiceTests.Members);
                Excel.Worksheet config = Harness.ByCode(workbook, "ERL_CFG_SHEET");
                // Cell C43 of the config sheet holds the survey's language code.
                Assert.Equal("en-us", Harness.Text(config, "C43"));

                // Only English texts ship, so a second language is offered to the dialog here and chosen.
                Options(connect, On("frmConfig", form =>
                {
                    // The culture list and combo items are kept in step, so index 1 maps to
                    // "de-de".
                    Harness.Set(form, "arrayCultureInfo", new string[] { "en-us", "de-de" });
                    ComboBox languages = Control<ComboBox>(form, "LanguageComboBox");
                    languages.Items.Add("Deutsch");
                    languages.SelectedIndex = 1;
                    Harness.Call(form, "cmdOK_Click", null, EventArgs.Empty);
                }));

                Assert.Equal("de-de", Utils.GetCurrentCultureLanguage());
                Assert.Equal("de-de", Thread.CurrentThread.CurrentUICulture.Name.ToLowerInvariant());
                Assert.Equal("de-de", Harness.Text(config, "C43"));
                // The file on disk has the new code too, so the workbook was saved after the
                // rewrite.
                Assert.Contains("de-de", File.ReadAllText(workbook.FullName));
                Assert.Equal(Utils.GetMessage("MT_0035"), ((Microsoft.Office.Core.CommandBarPopup)Harness.Get(connect, "menuVELRADOR")).Caption);
            }
        }

        [Fact]
        public void ASurveySavedUnderAnotherNameGetsItsOwnIdentityAndClosingWaitsForARunningJob()
        {
            Connect connect = StartupTests.Start("12.0");
            string folder = Harness.NewFolder();
            Excel.Workbook workbook = Harness.NewSurvey(connect, folder, SurveyServiceTests.LunchSurvey(), SurveyServiceTests.Members);
            // Read before SaveAs, to compare with the copy's identity.
            string id = new SurveyMetaInfor(workbook).SurveyID;

            // The copy keeps the identity until its config sheet recalculates.
            workbook.SaveAs(Path.Combine(folder, "Copy.xls"));
            Assert.Equal(id, new SurveyMetaInfor(workbook).SurveyID);
            // Recalculating the config sheet gives the copy its new identity and updates Connect's
            // metadata.
            Harness.ByCode(workbook, "ERL_CFG_SHEET").Calculate();
            SurveyMetaInfor copy = new SurveyMetaInfor(workbook);
            Assert.NotEqual(id, copy.SurveyID);
            Assert.Equal(workbook.FullName, copy.FileName);
            Assert.Equal(copy.SurveyID, ((SurveyMetaInfor)Harness.Get(connect, "mWorkbookMetaInfor")).SurveyID);

            // While a send or a reply check runs, closing is refused.
            Excel.Application app = workbook.Application;
            // A nonzero count refuses the close, so the workbook stays open.
            Harness.Set(connect, "mAnalyingCount", 1);
            workbook.Close(false);
            Assert.Equal(1, app.Workbooks.Count);
            Harness.Set(connect, "mAnalyingCount", 0);
            workbook.Close(false);
            Assert.Equal(0, app.Workbooks.Count);
        }

        [Fact]
        public void WithNoConfigOptionsShowTheDefaultSendingIntervalOfOneSecond()
        {
            using (new KeptSettings())
            {
                // File.Delete does not throw when the file is already missing.
                File.Delete(Path.Combine(Path.Combine(Utils.GetAppDataDIR(), "BelraTec"), "Config.xml"));
                Connect connect = StartupTests.Start("12.0");
                decimal interval = -1;
                Options(connect, On("frmConfig", form =>
                {
                    interval = Control<NumericUpDown>(form, "iInterval").Value;
                    Harness.Call(form, "cmdCancel_Click", null, EventArgs.Empty);
                }));
                Assert.Equal(1m, interval);
            }
        }
    }
}
