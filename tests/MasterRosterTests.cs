/*
 * Drives the master roster manager through its private handlers. The tests check that distribution
 * lists and their participants survive reopening and that deleting a list leaves members in other
 * lists. They also check names, addresses, multi-list membership and drop targets, and how empty
 * or damaged list files load. Each test instance gets a fresh temp folder, a temporary mail store
 * and an XDG_CONFIG_HOME inside that folder, so every file the manager writes lands there; Dispose
 * restores the old variable. Dialogs raised by a handler are answered by Answer, which watches
 * open modal forms from a WinForms timer while the handler blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using LormeTix;
using Xunit;

namespace LormeTix.Tests
{
    /// <summary>
    /// The master roster manager on a user data folder of its own (the folder of
    /// Environment.SpecialFolder.ApplicationData follows XDG_CONFIG_HOME under Mono).
    /// </summary>
    public sealed class MasterRosterTests : IDisposable
    {
        private readonly string folder = Harness.NewFolder();
        /// <summary>
        /// Read in an initializer, before the constructor overwrites it; restoring a null value
        /// removes the variable again.
        /// </summary>
        private readonly string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly TempMailStore store = new TempMailStore();

        public MasterRosterTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
        }

        public void Dispose()
        {
            // The variable goes back first, then the mail store, then the folder with everything
            // the manager saved.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
            store.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>The manager as the menu opens it: shown, and loaded by its Shown handler.</summary>
        private static frmMasterRosterManager Open()
        {
            frmMasterRosterManager form = new frmMasterRosterManager();
            form.Show();
            // Pumps messages so the Shown handler can run, for at most 50 rounds of 20 ms (about
            // one second), stopping once the list tree has a node; after that the form is returned
            // whether loaded or not.
            for (int i = 0; i < 50 && ((AdvTree)Harness.Get(form, "advDistribution")).Nodes.Count == 0; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return form;
        }

        private static AdvTree Lists(frmMasterRosterManager form)
        {
            return (AdvTree)Harness.Get(form, "advDistribution");
        }

        private static Node List(frmMasterRosterManager form, string name)
        {
            // Exact, case-sensitive match on the node text; null when no top-level node has it.
            return Lists(form).Nodes.Cast<Node>().FirstOrDefault(n => n.Text == name);
        }

        /// <summary>
        /// Runs a click whose handler opens dialogs: each dialog that comes up is given the next
        /// step, a message (frmException) is read and closed, and a dialog left without a step is
        /// cancelled. Returns the messages shown.
        /// </summary>
        private static List<string> Answer(Form owner, Action click, params Action<Form>[] steps)
        {
            List<string> messages = new List<string>();
            HashSet<Form> closing = new HashSet<Form>();
            int next = 0;
            bool busy = false;
            // A WinForms timer ticks on the UI thread, inside the message loop of any modal dialog
            // that click opened, so it fires while click is blocked in that dialog.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // The newest visible modal form that is neither the owner nor already being
                // closed.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != owner && f.Visible && f.Modal && !closing.Contains(f));
                // busy keeps a tick from acting again before the action posted by the previous
                // tick has run.
                if (top == null || busy)
                {
                    return;
                }
                busy = true;
                // Messages are read and closed without using a step; once the steps run out, any
                // further dialog is closed, which cancels it.
                if (top.GetType().Name == "frmException" || next >= steps.Length)
                {
                    if (top.GetType().Name == "frmException")
                    {
                        messages.Add(((Control)Harness.Get(top, "MessageTextBox")).Text);
                    }
                    // The form stays visible until the posted Close runs, so it is marked here to
                    // keep later ticks from picking it.
                    closing.Add(top);
                    top.BeginInvoke((Action)(() => { busy = false; top.Close(); }));
                }
                else
                {
                    Action<Form> step = steps[next++];
                    // BeginInvoke lets this tick return first; the step then runs from the
                    // dialog's own loop, so a step that opens another dialog does not block the
                    // timer.
                    top.BeginInvoke((Action)(() => { busy = false; step(top); }));
                }
            };
            timer.Start();
            try
            {
                click();
            }
            finally
            {
                // In finally, so a click that throws does not leave a timer ticking into the next
                // test.
                timer.Stop();
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>A step that types a name into the distribution list dialog and presses OK.</summary>
        private static Action<Form> ListName(string name)
        {
            return f =>
            {
                ((Control)Harness.Get(f, "textBoxName")).Text = name;
                // The handler is called directly with a null sender, as no button is clicked.
                Harness.Call(f, "btnOK_Click", null, EventArgs.Empty);
            };
        }

        private static void NewList(frmMasterRosterManager form, string name)
        {
            // Any message the name dialog raises is collected and dropped here.
            Answer(form, () => Harness.Call(form, "biDistributionListNew_Click", null, EventArgs.Empty), ListName(name));
        }

        /// <summary>What an import does once its dialog has returned the participants and the list.</summary>
        private static void Import(frmMasterRosterManager form, ArrayList rosters, string listId)
        {
            // Rows are added, linked to the list id (or several ids joined by ';'), related, then
            // written by Save; the reopening checks depend on that Save.
            Harness.Call(form, "AddBatchRosterRows", rosters);
            Harness.Call(form, "AddBatchRosterAndDistributionLink", listId);
            Harness.Call(form, "RelateRosterAndDistribution", true);
            Harness.Call(form, "Save");
        }

        /// <summary>Participants read by RosterSystem, as the import buttons read them.</summary>
        private static ArrayList Read(string method, params object[] args)
        {
            // Looks up a public static RosterSystem method by name and passes the args as given.
            return (ArrayList)typeof(Connect).Assembly.GetType("LormeTix.RosterSystem").GetMethod(method).Invoke(null, args);
        }

        private static string[] Members(frmMasterRosterManager form, string listId)
        {
            DataRow[] rows = (DataRow[])Harness.Call(form, "GetRostersbyDistributionID", listId);
            // Sorted, so the order of the stored rows does not matter.
            return rows.Select(r => r["RosterEmail"].ToString()).OrderBy(e => e).ToArray();
        }

        [Fact]
        public void MembersImportedIntoListsSurviveReopening()
        {
            string text = Path.Combine(folder, "members.txt");
            // Lines may end in CR LF or, as files made on this system do, in LF alone.
            File.WriteAllText(text, "alice@example.com\r\nerin@example.com\nfrank@example.com\n");
            string excel = Path.Combine(folder, "members.xls");
            // An XML Spreadsheet document with an .xls name: a header cell "Email" and one address
            // row; only the address is expected as a participant.
            File.WriteAllText(excel,
                "<?xml version=\"1.0\"?><Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">" +
                "<Worksheet ss:Name=\"Sheet1\"><Table><Row><Cell><Data ss:Type=\"String\">Email</Data></Cell></Row>" +
                "<Row><Cell><Data ss:Type=\"String\">bob@example.com</Data></Cell></Row></Table></Worksheet></Workbook>");
            // The Outlook import reads contacts from this folder of the mail store.
            Directory.CreateDirectory(Path.Combine(store.Root, "Contacts"));
            File.WriteAllText(Path.Combine(store.Root, "Contacts", "carol.xml"),
                "<Contact><FullName>Carol Smith</FullName><Email1Address>carol@example.com</Email1Address></Contact>");

            frmMasterRosterManager form = Open();
            NewList(form, "Team A");
            NewList(form, "Team B");
            string teamA = List(form, "Team A").TagString;
            string teamB = List(form, "Team B").TagString;
            // Each import saves on its own; Team B gets two sources and must end with both.
            Import(form, Read("GetUserListFromFile", text), teamA);
            Import(form, Read("GetUserListFromExcel", excel), teamB);
            Import(form, Read("GetUserListFromOutlook"), teamB);
            form.Close();
            form.Dispose();

            form = Open();
            // The tree starts with a node whose tag is empty, then the lists in the order they
            // were made.
            Assert.Equal(new[] { "", teamA, teamB }, Lists(form).Nodes.Cast<Node>().Select(n => n.TagString).ToArray());
            Assert.Equal(new[] { "alice@example.com", "erin@example.com", "frank@example.com" }, Members(form, teamA));
            Assert.Equal(new[] { "bob@example.com", "carol@example.com" }, Members(form, teamB));
            // An imported contact keeps its full name in the Member table.
            DataRow carol = ((DataSet)Harness.Get(form, "mdsDistributionAndRoster")).Tables["Member"].Select("Email='carol@example.com'")[0];
            Assert.Equal("Carol Smith", carol["Name"]);
            form.Close();
            form.Dispose();
        }

        [Fact]
        public void DeletingAListKeepsItsMembersInOtherLists()
        {
            string text = Path.Combine(folder, "members.txt");
            File.WriteAllText(text, "bob@example.com\n");
            frmMasterRosterManager form = Open();
            NewList(form, "Team A");
            NewList(form, "Temp List");
            string teamA = List(form, "Team A").TagString;
            Import(form, Read("GetUserListFromFile", text), teamA);
            // The same address goes into both lists, so it must outlive the deletion of one of
            // them.
            Import(form, Read("GetUserListFromFile", text), List(form, "Temp List").TagString);

            Lists(form).SelectedNode = List(form, "Temp List");
            // Setting DialogResult on a modal form closes it, here confirming the delete.
            Answer(form, () => Harness.Call(form, "biDistributionListDelete_Click", null, EventArgs.Empty), f => f.DialogResult = DialogResult.Yes);
            form.Close();
            form.Dispose();

            form = Open();
            Assert.Null(List(form, "Temp List"));
            Assert.Equal(new[] { "bob@example.com" }, Members(form, teamA));
            form.Close();
            form.Dispose();
        }

        [Fact]
        public void ListNamesAndAddressesAreChecked()
        {
            frmMasterRosterManager form = Open();
            NewList(form, "Team A");

            // A name in use, in any letter case, or an empty name is refused and no list is made.
            List<string> messages = Answer(form, () => Harness.Call(form, "biDistributionListNew_Click", null, EventArgs.Empty), ListName("team a"));
            // The existing-name message is formatted with the name as typed, not as stored.
            Assert.Equal(new[] { Utils.GetMessageFomatted("frmDistribution_Name_Exist", new string[] { "team a" }) }, messages);
            messages = Answer(form, () => Harness.Call(form, "biDistributionListNew_Click", null, EventArgs.Empty), ListName(" "));
            Assert.Equal(new[] { Utils.GetMessage("frmDistribution_Name_Empty") }, messages);
            // The leading node plus Team A only.
            Assert.Equal(2, Lists(form).Nodes.Count);

            // A renamed list gives up its old name, which a new list may then take.
            Lists(form).SelectedNode = List(form, "Team A");
            Answer(form, () => Harness.Call(form, "biDistributionListRename_Click", null, EventArgs.Empty), f =>
            {
                ((Control)Harness.Get(f, "textBoxName")).Text = "Sales";
                Harness.Call(f, "btnOK_Click", null, EventArgs.Empty);
            });
            Assert.Empty(Answer(form, () => Harness.Call(form, "biDistributionListNew_Click", null, EventArgs.Empty), ListName("Team A")));
            // Skip(1) passes over the leading node.
            Assert.Equal(new[] { "Sales", "Team A" }, Lists(form).Nodes.Cast<Node>().Skip(1).Select(n => n.Text).ToArray());

            // An invalid address keeps the new participant dialog open and adds no one.
            messages = Answer(form, () => Harness.Call(form, "biParticipantNew_Click", null, EventArgs.Empty), f =>
            {
                ((Control)Harness.Get(f, "txtName")).Text = "Dave";
                ((Control)Harness.Get(f, "txtEmail")).Text = "dave@@example";
                Harness.Call(f, "btnOK_Click", null, EventArgs.Empty);
            });
            // After the refusal the participant dialog stays open with no step left, so Answer
            // cancels it.
            Assert.Equal(new[] { Utils.GetMessageFomatted("MT_0001", "dave@@example") }, messages);
            Assert.Equal(0, ((DataSet)Harness.Get(form, "mdsDistributionAndRoster")).Tables["Member"].Rows.Count);
            form.Close();
            form.Dispose();
        }

        [Fact]
        public void ANewParticipantDialogGivenSeveralListsKeepsThemChecked()
        {
            frmMasterRosterManager form = Open();
            NewList(form, "Team A");
            NewList(form, "Team B");
            string lists = List(form, "Team A").TagString + ";" + List(form, "Team B").TagString;
            string given = lists;
            ArrayList added = null;
            // ShowNewRoster is called directly; the list ids go in joined by ';' and must come
            // back by ref as the same set, in any order.
            Answer(form, () => new frmNewMember().ShowNewRoster(ref lists, (DataSet)Harness.Get(form, "mdsDistributionAndRoster"), ref added), f =>
            {
                ((Control)Harness.Get(f, "txtName")).Text = "Dave";
                ((Control)Harness.Get(f, "txtEmail")).Text = "dave@example.com";
                Harness.Call(f, "btnOK_Click", null, EventArgs.Empty);
            });
            Assert.Equal(given.Split(';').OrderBy(id => id), lists.Split(';').OrderBy(id => id));
            form.Close();
            form.Dispose();
        }

        [Fact]
        public void ParticipantsImportedIntoTwoListsJoinBoth()
        {
            string text = Path.Combine(folder, "members.txt");
            File.WriteAllText(text, "alice@example.com\nbob@example.com\n");
            frmMasterRosterManager form = Open();
            NewList(form, "Team A");
            NewList(form, "Team B");
            string teamA = List(form, "Team A").TagString;
            string teamB = List(form, "Team B").TagString;
            Import(form, Read("GetUserListFromFile", text), teamA + ";" + teamB);
            form.Close();
            form.Dispose();

            Assert.Empty(Answer(null, () => form = Open()));
            Assert.Equal(new[] { "alice@example.com", "bob@example.com" }, Members(form, teamA));
            Assert.Equal(new[] { "alice@example.com", "bob@example.com" }, Members(form, teamB));
            form.Close();
            form.Dispose();
        }

        [Fact]
        public void ParticipantsDraggedOverEmptySpaceCannotBeDropped()
        {
            frmMasterRosterManager form = Open();
            NewList(form, "Team A");
            AdvTree lists = Lists(form);
            Rectangle teamA = lists.GetNodeBounds(List(form, "Team A"));
            Point overTeamA = lists.PointToScreen(new Point(teamA.X + 10, teamA.Y + teamA.Height / 2));
            // A point 5 pixels above the tree's bottom edge, below the only list node.
            Point overNothing = lists.PointToScreen(new Point(teamA.X + 10, lists.ClientSize.Height - 5));

            // Key state 0, screen coordinates, Copy allowed; the last argument is the effect the
            // handler starts from.
            DragEventArgs over = new DragEventArgs(new DataObject(), 0, overTeamA.X, overTeamA.Y, DragDropEffects.Copy, DragDropEffects.None);
            Harness.Call(form, "advDistribution_DragOver", lists, over);
            Assert.Equal(DragDropEffects.Copy, over.Effect);
            // Each DragOver starts from the effect the last one gave.
            over = new DragEventArgs(new DataObject(), 0, overNothing.X, overNothing.Y, DragDropEffects.Copy, over.Effect);
            Harness.Call(form, "advDistribution_DragOver", lists, over);
            Assert.Equal(DragDropEffects.None, over.Effect);
            form.Close();
            form.Dispose();
        }

        [Fact]
        public void AListFileSavedWithNoListLoadsAgain()
        {
            frmMasterRosterManager form = Open();
            form.Close();
            form.Dispose();

            // A null owner lets any visible modal form count, so a load error raised while opening
            // would be collected.
            List<string> messages = Answer(null, () => form = Open());
            Assert.Empty(messages);
            NewList(form, "Team A");
            Assert.NotNull(List(form, "Team A"));
            form.Close();
            form.Dispose();
        }

        [Fact]
        public void UnreadableListFileIsReportedAndKept()
        {
            string lists = (string)typeof(Connect).Assembly.GetType("LormeTix.RosterSystem").GetMethod("GetDistributionXMLFilePath").Invoke(null, null);
            // XML cut off inside an element name, so it cannot be parsed.
            string damaged = "<?xml version=\"1.0\" standalone=\"yes\"?>\n<DocumentElement>\n  <Distribution>\n    <ID>a1</ID>\n    <Na";
            File.WriteAllText(lists, damaged);

            frmMasterRosterManager form = null;
            List<string> messages = Answer(null, () => form = Open());
            Assert.Single(messages);
            // The file is left byte for byte as written, so the failed load did not overwrite it.
            Assert.Equal(damaged, File.ReadAllText(lists));
            // The manager still closes after the failed load.
            form.Close();
            // Close disposes a form that was shown modelessly.
            Assert.True(form.IsDisposed);
        }
    }
}
