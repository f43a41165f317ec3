// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook): new mail items live on the mail
// store on disk (MailStore.cs). Save keeps a mail in "Drafts", Send moves it with its attachments into
// "Sent Items", Display shows it in a plain window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MailStoreStandIn;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlAttachmentType
    {
        olByValue = 1
    }

    public interface _Application
    {
        object CreateItem(OlItemType ItemType);

        NameSpace GetNamespace(string Type);
    }

    public class Application : _Application
    {
        public object CreateItem(OlItemType ItemType)
        {
            // Only mail items exist here; Outlook also creates appointments, contacts, tasks and
            // other items.
            if (ItemType != OlItemType.olMailItem)
            {
                throw new ArgumentException("Only mail items can be created.");
            }
            return new MailItem();
        }

        public NameSpace GetNamespace(string Type)
        {
            if (!string.Equals(Type, "MAPI", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Unknown namespace " + Type + "; only MAPI is supported.");
            }
            return new NameSpace();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class NameSpace
    {
        public bool LoggedOn { get; private set; }

        public void Logon(object Profile = null, object Password = null, object ShowDialog = null, object NewSession = null)
        {
            // The profile, password and dialog arguments are ignored; Outlook logs on to the given
            // profile.
            LoggedOn = MailStore.Root != null;
        }

        public void Logoff()
        {
            LoggedOn = false;
        }

        public SyncObjects SyncObjects { get { return new SyncObjects(); } }
    }

    /// <summary>The send/receive groups: one, "All Accounts".</summary>
    public class SyncObjects : IEnumerable
    {
        private readonly List<SyncObject> groups = new List<SyncObject> { new SyncObject("All Accounts") };

        public int Count { get { return groups.Count; } }

        /// <summary>A group by 1-based index or by name.</summary>
        public SyncObject this[object Index]
        {
            get
            {
                if (Index is int) return groups[(int)Index - 1];
                SyncObject group = groups.FirstOrDefault(g => string.Equals(g.Name, Convert.ToString(Index), StringComparison.OrdinalIgnoreCase));
                if (group == null) throw new ArgumentException("No send/receive group " + Index);
                return group;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return groups.GetEnumerator();
        }
    }

    public class SyncObject
    {
        public SyncObject(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>Send/receive: whatever waits in the Outbox is sent.</summary>
        public void Start()
        {
            // Hands every Outbox mail to Transport.Send before returning. In Outlook, Start runs
            // in the background and reports progress through SyncStart and SyncEnd events.
            string outbox = MailStore.FolderPath(MailStore.DefaultFolderName(4));
            foreach (string file in Directory.GetFiles(outbox, "*.xml"))
            {
                Redemption.Transport.Send(StoreItem.Load(file));
            }
        }
    }

    public class MailItem
    {
        private readonly StoreItem item = new StoreItem("Mail");

        internal StoreItem StoreItem { get { return item; } }

        /// <summary>The EntryID; empty until the item is saved.</summary>
        public string EntryID { get { return item.FilePath == null ? "" : item.EntryID; } }

        public string To { get { return item["To"]; } set { item["To"] = value; } }

        public string CC { get { return item["CC"]; } set { item["CC"] = value; } }

        public string Subject { get { return item["Subject"]; } set { item["Subject"] = value; } }

        /// <summary>The plain text; without one, the text of the HTML body.</summary>
        public string Body
        {
            get { return item["Body"] != "" ? item["Body"] : HtmlToText(item["HTMLBody"]); }
            set { item["Body"] = value; }
        }

        public string HTMLBody { get { return item["HTMLBody"]; } set { item["HTMLBody"] = value; } }

        public Attachments Attachments { get { return new Attachments(item); } }

        public void Save()
        {
            Redemption.Transport.Save(item);
        }

        public void Send()
        {
            Redemption.Transport.Send(item);
        }

        /// <summary>Shows the mail in a window: its headers, attachments and body as text.</summary>
        public void Display(object Modal = null)
        {
            Form form = new Form();
            form.Text = (Subject == "" ? "Untitled" : Subject) + " - Message";
            form.Size = new Size(640, 480);
            form.StartPosition = FormStartPosition.CenterScreen;
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Both;
            text.Dock = DockStyle.Fill;
            text.Font = new Font(FontFamily.GenericMonospace, 9f);
            text.Text = "To: " + To + "\r\nCc: " + CC + "\r\nSubject: " + Subject + "\r\n"
                + (item.Attachments.Count == 0 ? "" : "Attachments: " + string.Join("; ", item.Attachments.Select(a => a["DisplayName"]).ToArray()) + "\r\n")
                + "\r\n" + Body.Replace("\r\n", "\n").Replace("\n", "\r\n");
            form.Controls.Add(text);
            form.Shown += (sender, e) => text.Select(0, 0);
            if (Modal is bool && (bool)Modal)
            {
                form.ShowDialog();
            }
            else
            {
                form.Show();
            }
        }

        internal static string HtmlToText(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"\s+", " ");
            text = Regex.Replace(text, @"<\s*(br|/p|/div|/tr|/h\d|/li)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            text = WebUtility.HtmlDecode(text);
            return string.Join("\n", text.Split('\n').Select(l => l.Trim()).ToArray()).Trim();
        }
    }

    public class Attachments : IEnumerable
    {
        private readonly StoreItem item;

        internal Attachments(StoreItem item)
        {
            this.item = item;
        }

        public int Count { get { return item.Attachments.Count; } }

        /// <summary>Attaches a file (by value: it is copied into the store when the mail is saved or sent).</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            // Type and Position are ignored here, so every attachment is by value; Outlook honours
            // both.
            return new Attachment(Redemption.Transport.Attach(item, Convert.ToString(Source), DisplayName as string));
        }

        public IEnumerator GetEnumerator()
        {
            return item.Attachments.Select(a => new Attachment(a)).ToList().GetEnumerator();
        }
    }

    public class Attachment
    {
        private readonly StoreAttachment attachment;

        internal Attachment(StoreAttachment attachment)
        {
            this.attachment = attachment;
        }

        public string FileName { get { return Path.GetFileName(attachment.File); } }

        public string DisplayName { get { return attachment["DisplayName"]; } }
    }
}
