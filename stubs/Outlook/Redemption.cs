// Stand-in for Redemption (the Outlook MAPI wrapper): its objects work on the mail store on disk
// (MailStore.cs) instead of a MAPI profile. Contacts and distribution lists are items of the store's
// "Contacts" folder; the accounts come from the file accounts.xml in the store's root.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using MailStoreStandIn;

namespace Redemption
{
    public enum rdoDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderDrafts = 16
    }

    public class RDOSession
    {
        public bool LoggedOn { get; private set; }

        public void Logon(object ProfileName = null, object Password = null, object ShowDialog = null, object NewSession = null, object ParentWindowHandle = null, object NoMailbox = null)
        {
            LoggedOn = MailStore.Root != null;
        }

        public void Logoff()
        {
            LoggedOn = false;
        }

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType)
        {
            return new RDOFolder(MailStore.FolderPath(MailStore.DefaultFolderName((int)FolderType)));
        }

        public RDOStores Stores { get { return new RDOStores(); } }

        public RDOAccounts Accounts { get { return new RDOAccounts(); } }

        public RDOAddressBook AddressBook { get { return new RDOAddressBook(); } }

        /// <summary>The user of the default account.</summary>
        public RDOAddressEntry CurrentUser
        {
            get
            {
                RDOAccount account = Accounts.DefaultAccount;
                return new RDOAddressEntry(account.DisplayName, account.SMTPAddress);
            }
        }

        /// <summary>Opens an item by its EntryID, wherever it is in the store.</summary>
        public RDOMail GetMessageFromID(string EntryIDItem, object EntryIDStore = null, object Flags = null)
        {
            string store = EntryIDStore as string;
            string file = string.IsNullOrEmpty(EntryIDItem) ? null : MailStore.FindItemFile(EntryIDItem);
            if (file == null || (!string.IsNullOrEmpty(store) && store != Stores.DefaultStore.EntryID))
            {
                throw new COMException("The message " + EntryIDItem + " was not found in the mail store.", unchecked((int)0x8004010F));
            }
            return RDOMail.FromItem(StoreItem.Load(file));
        }
    }

    public class RDOStores
    {
        public RDOStore DefaultStore { get { return new RDOStore(); } }
    }

    /// <summary>The mail store; its EntryID is made from the store's root path.</summary>
    public class RDOStore
    {
        public string EntryID
        {
            get
            {
                using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
                {
                    byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(System.IO.Path.GetFullPath(MailStore.Root)));
                    return "STORE" + BitConverter.ToString(hash).Replace("-", "");
                }
            }
        }

        public string Name { get { return System.IO.Path.GetFileName(MailStore.Root); } }
    }

    public enum rdoAccountType
    {
        atExchange = 0,
        atPOP3 = 1,
        atIMAP = 2,
        atHTTP = 3,
        atLDAP = 4,
        atOther = 5
    }

    public enum rdoAccountCategory
    {
        acStore = 1,
        acMail = 2,
        acAddressBook = 3
    }

    /// <summary>An account of the profile, read from accounts.xml.</summary>
    public class RDOAccount
    {
        public string Name { get; set; }

        public rdoAccountType AccountType { get; set; }

        /// <summary>The address mail of this account is sent from.</summary>
        public string SMTPAddress { get; set; }

        /// <summary>The user name shown as sender.</summary>
        public string DisplayName { get; set; }

        public bool IsDefault { get; set; }
    }

    /// <summary>
    /// The accounts of the profile, from the file accounts.xml in the store's root:
    /// &lt;Accounts&gt;&lt;Account Name="..." Type="POP3" SMTPAddress="..." DisplayName="..." Default="true"/&gt;&lt;/Accounts&gt;
    /// (Type is an rdoAccountType without "at"). Without the file there is one POP3 account of the user.
    /// </summary>
    public class RDOAccounts : IEnumerable
    {
        private readonly List<RDOAccount> accounts = new List<RDOAccount>();

        public RDOAccounts()
        {
            string file = System.IO.Path.Combine(MailStore.Root, "accounts.xml");
            if (File.Exists(file))
            {
                foreach (XElement e in XElement.Load(file).Elements("Account"))
                {
                    string type = (string)e.Attribute("Type") ?? "POP3";
                    accounts.Add(new RDOAccount
                    {
                        Name = (string)e.Attribute("Name") ?? "",
                        AccountType = (rdoAccountType)Enum.Parse(typeof(rdoAccountType), "at" + type, true),
                        SMTPAddress = (string)e.Attribute("SMTPAddress") ?? "",
                        DisplayName = (string)e.Attribute("DisplayName") ?? "",
                        IsDefault = string.Equals((string)e.Attribute("Default"), "true", StringComparison.OrdinalIgnoreCase)
                    });
                }
            }
            else
            {
                string user = Environment.UserName;
                accounts.Add(new RDOAccount { Name = user + "@localhost", AccountType = rdoAccountType.atPOP3, SMTPAddress = user + "@localhost", DisplayName = user });
            }
            if (accounts.Count > 0 && !accounts.Any(a => a.IsDefault))
            {
                accounts[0].IsDefault = true;
            }
        }

        public int Count { get { return accounts.Count; } }

        /// <summary>An account by 1-based index or by name; null when there is none of that name.</summary>
        public RDOAccount this[object index]
        {
            get
            {
                if (index is int)
                {
                    return accounts[(int)index - 1];
                }
                return accounts.FirstOrDefault(a => string.Equals(a.Name, Convert.ToString(index), StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>The default account, or null when the profile has none.</summary>
        public RDOAccount DefaultAccount { get { return accounts.FirstOrDefault(a => a.IsDefault); } }

        /// <summary>The accounts of a category, the default one first (mail: every account but LDAP).</summary>
        public RDOAccountOrderList GetOrder(rdoAccountCategory Category)
        {
            IEnumerable<RDOAccount> list = accounts;
            if (Category == rdoAccountCategory.acAddressBook)
            {
                list = accounts.Where(a => a.AccountType == rdoAccountType.atLDAP || a.AccountType == rdoAccountType.atExchange);
            }
            else
            {
                list = accounts.Where(a => a.AccountType != rdoAccountType.atLDAP);
            }
            return new RDOAccountOrderList(list.OrderBy(a => a.IsDefault ? 0 : 1).ToList());
        }

        public IEnumerator GetEnumerator()
        {
            return accounts.GetEnumerator();
        }
    }

    public class RDOAccountOrderList : IEnumerable
    {
        private readonly List<RDOAccount> accounts;

        public RDOAccountOrderList(List<RDOAccount> accounts)
        {
            this.accounts = accounts;
        }

        public int Count { get { return accounts.Count; } }

        public RDOAccount this[int index] { get { return accounts[index - 1]; } }

        public IEnumerator GetEnumerator()
        {
            return accounts.GetEnumerator();
        }
    }

    public class RDOSessionClass : RDOSession
    {
    }

    public class RDOFolder
    {
        public readonly string Path;

        public RDOFolder(string path)
        {
            Path = path;
        }

        public string Name { get { return System.IO.Path.GetFileName(Path); } }

        public RDOFolders Folders { get { return new RDOFolders(Path); } }

        public RDOItems Items { get { return new RDOItems(Path); } }
    }

    public class RDOFolders : IEnumerable
    {
        private readonly string path;

        public RDOFolders(string path)
        {
            this.path = path;
        }

        /// <summary>A subfolder by name (or 1-based index); null when there is none.</summary>
        public RDOFolder this[object index]
        {
            get
            {
                List<string> dirs = Directory.GetDirectories(path).Where(d => !d.EndsWith(".files")).OrderBy(d => d).ToList();
                if (index is int)
                {
                    return new RDOFolder(dirs[(int)index - 1]);
                }
                string dir = dirs.FirstOrDefault(d => string.Equals(System.IO.Path.GetFileName(d), index.ToString(), StringComparison.OrdinalIgnoreCase));
                return dir == null ? null : new RDOFolder(dir);
            }
        }

        public RDOFolder Add(string Name)
        {
            return new RDOFolder(Directory.CreateDirectory(System.IO.Path.Combine(path, Name)).FullName);
        }

        public IEnumerator GetEnumerator()
        {
            return Directory.GetDirectories(path).Where(d => !d.EndsWith(".files")).OrderBy(d => d).Select(d => new RDOFolder(d)).GetEnumerator();
        }
    }

    /// <summary>The items of a folder, read when enumerated, oldest first.</summary>
    public class RDOItems : IEnumerable
    {
        private readonly string path;

        public RDOItems(string path)
        {
            this.path = path;
        }

        public int Count { get { return Directory.GetFiles(path, "*.xml").Length; } }

        private List<object> Read()
        {
            return Directory.GetFiles(path, "*.xml").Select(StoreItem.Load).OrderBy(i => i.GetTime("CreationTime"))
                .Select(i => (object)RDOMail.FromItem(i)).ToList();
        }

        /// <summary>The item at a 1-based index: an RDOMail, RDOContactItem or RDODistListItem.</summary>
        public object Item(object Index)
        {
            return Read()[Convert.ToInt32(Index) - 1];
        }

        public IEnumerator GetEnumerator()
        {
            return Read().GetEnumerator();
        }
    }

    public class RDOMail
    {
        protected readonly StoreItem item;

        public RDOMail(StoreItem item)
        {
            this.item = item;
        }

        /// <summary>The object for an item of the store, by its kind (the root element's name).</summary>
        public static RDOMail FromItem(StoreItem item)
        {
            switch (item["Kind"])
            {
                case "Contact": return new RDOContactItem(item);
                case "DistList": return new RDODistListItem(item);
                default: return new RDOMail(item);
            }
        }

        internal StoreItem StoreItem { get { return item; } }

        public string To { get { return item["To"]; } set { item["To"] = value; } }

        public RDOAttachments Attachments { get { return new RDOAttachments(item); } }

        /// <summary>The account the mail is sent through; null for the default account.</summary>
        public RDOAccount Account
        {
            get { return item["Account"] == "" ? null : new RDOAccounts()[item["Account"]]; }
            set { item["Account"] = value == null ? "" : value.Name; }
        }

        public void Save()
        {
            Transport.Save(item);
        }

        public void Send()
        {
            Transport.Send(item);
        }

        public string EntryID { get { return item.EntryID; } }

        public string Subject { get { return item["Subject"]; } set { item["Subject"] = value; } }

        public string Body { get { return item["Body"]; } set { item["Body"] = value; } }

        public string HTMLBody { get { return item["HTMLBody"]; } set { item["HTMLBody"] = value; } }

        public DateTime CreationTime { get { return item.GetTime("CreationTime"); } }

        /// <summary>Read or unread; a change is written to the store at once.</summary>
        public bool UnRead
        {
            get { return item.GetBool("UnRead", true); }
            set { item["UnRead"] = value.ToString(); if (item.FilePath != null) item.Save(); }
        }

        public RDOAddressEntry Sender
        {
            get { return item["SenderEmailAddress"] == "" ? null : new RDOAddressEntry(item["SenderName"], item["SenderEmailAddress"]); }
        }

        public void Delete(object DeleteFlags = null)
        {
            item.Delete();
        }
    }

    public class RDOAddressEntry
    {
        public RDOAddressEntry(string name, string address)
        {
            Name = name;
            SMTPAddress = address;
            Address = address;
        }

        /// <summary>An entry for a distribution list: no address of its own, only members.</summary>
        public RDOAddressEntry(string name, RDOAddressEntries members)
        {
            Name = name;
            Members = members;
        }

        public string Name { get; set; }

        public string Address { get; set; }

        public string SMTPAddress { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>The members of a distribution list; null for a single recipient.</summary>
        public RDOAddressEntries Members { get; private set; }
    }

    public class RDOAddressEntries : IEnumerable
    {
        private readonly List<RDOAddressEntry> entries;

        public RDOAddressEntries(List<RDOAddressEntry> entries)
        {
            this.entries = entries;
        }

        public int Count { get { return entries.Count; } }

        /// <summary>An entry by 1-based index.</summary>
        public RDOAddressEntry this[int index] { get { return entries[index - 1]; } }

        public IEnumerator GetEnumerator()
        {
            return entries.GetEnumerator();
        }
    }

    /// <summary>A contact: a "Contact" item of the Contacts folder.</summary>
    public class RDOContactItem : RDOMail
    {
        public RDOContactItem(StoreItem item) : base(item)
        {
        }

        public string FullName { get { return item["FullName"] != "" ? item["FullName"] : (FirstName + " " + LastName).Trim(); } set { item["FullName"] = value; } }

        /// <summary>The first name; without one, the first word of the full name (as Outlook splits it).</summary>
        public string FirstName
        {
            get
            {
                if (item["FirstName"] != "" || item["LastName"] != "") return item["FirstName"];
                string full = item["FullName"].Trim();
                int space = full.IndexOf(' ');
                return space < 0 ? full : full.Substring(0, space);
            }
            set { item["FirstName"] = value; }
        }

        public string LastName
        {
            get
            {
                if (item["FirstName"] != "" || item["LastName"] != "") return item["LastName"];
                string full = item["FullName"].Trim();
                int space = full.IndexOf(' ');
                return space < 0 ? "" : full.Substring(space + 1).Trim();
            }
            set { item["LastName"] = value; }
        }

        public string Email1Address { get { return item["Email1Address"]; } set { item["Email1Address"] = value; } }
    }

    /// <summary>A distribution list: a "DistList" item of the Contacts folder with Member elements.</summary>
    public class RDODistListItem : RDOMail
    {
        public RDODistListItem(StoreItem item) : base(item)
        {
        }

        public string DLName { get { return item["DLName"]; } set { item["DLName"] = value; } }

        public RDOAddressEntries Members
        {
            get { return new RDOAddressEntries(item.Members.Select(m => new RDOAddressEntry(m.Name, m.Address)).ToList()); }
        }

        /// <summary>A member by 1-based index.</summary>
        public RDOAddressEntry GetMember(int Index)
        {
            return Members[Index];
        }
    }

    /// <summary>The address book: one address list per contacts folder, the subfolders nested under it.</summary>
    public class RDOAddressBook
    {
        public RDOAddressLists AddressLists(object Hierarchical = null)
        {
            string contacts = MailStore.FolderPath(MailStore.DefaultFolderName((int)rdoDefaultFolders.olFolderContacts));
            List<string> dirs = new List<string> { contacts };
            if (!(Hierarchical is bool && (bool)Hierarchical))
            {
                dirs.AddRange(Directory.GetDirectories(contacts, "*", SearchOption.AllDirectories).Where(d => !d.EndsWith(".files")).OrderBy(d => d));
            }
            return new RDOAddressLists(dirs);
        }
    }

    public class RDOAddressLists : IEnumerable
    {
        private readonly List<RDOAddressList> lists;

        public RDOAddressLists(IEnumerable<string> dirs)
        {
            lists = dirs.Select(d => new RDOAddressList(d)).ToList();
        }

        public int Count { get { return lists.Count; } }

        /// <summary>A list by 1-based index.</summary>
        public RDOAddressList this[int index] { get { return lists[index - 1]; } }

        public IEnumerator GetEnumerator()
        {
            return lists.GetEnumerator();
        }
    }

    /// <summary>The address list of a contacts folder: its contacts with an address and its distribution lists.</summary>
    public class RDOAddressList
    {
        private readonly string path;

        public RDOAddressList(string path)
        {
            this.path = path;
        }

        public string Name { get { return System.IO.Path.GetFileName(path); } }

        public RDOAddressLists AddressLists
        {
            get { return new RDOAddressLists(Directory.GetDirectories(path).Where(d => !d.EndsWith(".files")).OrderBy(d => d)); }
        }

        public RDOAddressEntries AddressEntries
        {
            get
            {
                List<RDOAddressEntry> entries = new List<RDOAddressEntry>();
                foreach (object o in new RDOItems(path))
                {
                    RDOContactItem contact = o as RDOContactItem;
                    RDODistListItem list = o as RDODistListItem;
                    if (contact != null && contact.Email1Address != "")
                    {
                        entries.Add(new RDOAddressEntry(contact.FullName, contact.Email1Address) { FirstName = contact.FirstName, LastName = contact.LastName });
                    }
                    else if (list != null)
                    {
                        entries.Add(new RDOAddressEntry(list.DLName, list.Members));
                    }
                }
                return new RDOAddressEntries(entries);
            }
        }
    }

    public enum rdoAttachmentType
    {
        olByValue = 1
    }

    /// <summary>Property tags of attachments and named properties, kept as named properties of the store's items.</summary>
    internal static class PropTags
    {
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>
        {
            { 0x370E001E, "MimeType" },
            { 0x3712001E, "ContentID" }
        };

        public static string Name(int tag)
        {
            string name;
            lock (names)
            {
                if (names.TryGetValue(tag, out name) || names.TryGetValue(tag & unchecked((int)0xFFFF0000), out name)) return name;
            }
            return "0x" + tag.ToString("X8");
        }

        /// <summary>The tag of a named property (ids from 0x8000 up); its value is the item's field of that name.</summary>
        public static int NamedTag(string name)
        {
            lock (names)
            {
                foreach (KeyValuePair<int, string> p in names)
                {
                    if ((p.Key & 0xFFFF) == 0 && p.Value == name) return p.Key;
                }
                int tag = (0x8000 + names.Count) << 16;
                names[tag] = name;
                return tag;
            }
        }
    }

    public class RDOAttachment
    {
        internal readonly StoreAttachment attachment;

        internal RDOAttachment(StoreAttachment attachment)
        {
            this.attachment = attachment;
        }

        public string FileName { get { return System.IO.Path.GetFileName(attachment.File); } }

        public string DisplayName { get { return attachment["DisplayName"] != "" ? attachment["DisplayName"] : FileName; } }

        public bool Hidden
        {
            get { return attachment["Hidden"] == "True"; }
            set { attachment["Hidden"] = value.ToString(); }
        }

        /// <summary>A property by tag; null when it is not set.</summary>
        public object get_Fields(int PropTag)
        {
            string name = PropTags.Name(PropTag);
            return attachment.Properties.ContainsKey(name) ? attachment[name] : null;
        }

        public void set_Fields(int PropTag, object Value)
        {
            attachment[PropTags.Name(PropTag)] = Convert.ToString(Value);
        }
    }

    public class RDOAttachments : IEnumerable
    {
        internal readonly StoreItem item;

        internal RDOAttachments(StoreItem item)
        {
            this.item = item;
        }

        public int Count { get { return item.Attachments.Count; } }

        public RDOAttachment this[int index] { get { return new RDOAttachment(item.Attachments[index - 1]); } }

        public IEnumerator GetEnumerator()
        {
            return item.Attachments.Select(a => new RDOAttachment(a)).ToList().GetEnumerator();
        }
    }

    /// <summary>An attachment seen through a SafeMailItem.</summary>
    public class Attachment : RDOAttachment
    {
        internal Attachment(StoreAttachment attachment) : base(attachment)
        {
        }
    }

    /// <summary>The attachments of a SafeMailItem.</summary>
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
            return new Attachment(Transport.Attach(item, Convert.ToString(Source), DisplayName as string));
        }

        public IEnumerator GetEnumerator()
        {
            return item.Attachments.Select(a => new Attachment(a)).ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// Redemption's safe wrapper around an Outlook item: set Item to a MailItem (or an RDOMail), then work on it.
    /// </summary>
    public class SafeMailItem
    {
        private object mailItem;

        public object Item
        {
            get { return mailItem; }
            set { mailItem = value; }
        }

        private StoreItem Stored
        {
            get
            {
                Microsoft.Office.Interop.Outlook.MailItem outlookMail = mailItem as Microsoft.Office.Interop.Outlook.MailItem;
                if (outlookMail != null) return outlookMail.StoreItem;
                RDOMail rdoMail = mailItem as RDOMail;
                if (rdoMail != null) return rdoMail.StoreItem;
                throw new InvalidOperationException("SafeMailItem.Item is not set to a mail item.");
            }
        }

        public string Body { get { return Stored["Body"]; } set { Stored["Body"] = value; } }

        public Attachments Attachments { get { return new Attachments(Stored); } }

        /// <summary>The tag of a named property; the property is kept as the item's field of that name.</summary>
        public int GetIDsFromNames(string GUID, string ID)
        {
            return PropTags.NamedTag(ID);
        }

        public object get_Fields(int PropTag)
        {
            return Stored[PropTags.Name(PropTag)];
        }

        public void set_Fields(int PropTag, object Value)
        {
            Stored[PropTags.Name(PropTag)] = Convert.ToString(Value);
        }

        public void Send()
        {
            Transport.Send(Stored);
        }
    }

    /// <summary>Saving and sending the store's mail items, shared by the Outlook and Redemption stand-ins.</summary>
    internal static class Transport
    {
        public static StoreAttachment Attach(StoreItem item, string source, string displayName)
        {
            if (!File.Exists(source))
            {
                throw new FileNotFoundException("Cannot find the file to attach: " + source, source);
            }
            StoreAttachment a = new StoreAttachment { File = System.IO.Path.GetFullPath(source) };
            a["DisplayName"] = string.IsNullOrEmpty(displayName) ? System.IO.Path.GetFileName(source) : displayName;
            item.Attachments.Add(a);
            return a;
        }

        /// <summary>Saves the item where it is, a new one into Drafts.</summary>
        public static void Save(StoreItem item)
        {
            if (item.FilePath == null)
            {
                item.SaveTo(MailStore.FolderPath(MailStore.DefaultFolderName((int)rdoDefaultFolders.olFolderDrafts)));
            }
            else
            {
                item.Save();
            }
        }

        /// <summary>Sends the item through its account (else the default one): it moves into Sent Items.</summary>
        public static void Send(StoreItem item)
        {
            if (item["To"].Trim() == "" && item["CC"].Trim() == "" && item["BCC"].Trim() == "")
            {
                throw new InvalidOperationException("There must be at least one name in the To, Cc, or Bcc box.");
            }
            RDOAccounts accounts = new RDOAccounts();
            RDOAccount account = (item["Account"] == "" ? null : accounts[item["Account"]]) ?? accounts.DefaultAccount;
            if (account == null)
            {
                throw new InvalidOperationException("The profile has no account to send the mail through.");
            }
            item["Account"] = account.Name;
            item["SenderName"] = account.DisplayName;
            item["SenderEmailAddress"] = account.SMTPAddress;
            item["SentOn"] = DateTime.Now.ToString("o");
            item["UnRead"] = false.ToString();
            item.SaveTo(MailStore.FolderPath(MailStore.DefaultFolderName((int)rdoDefaultFolders.olFolderSentMail)));
        }
    }
}
