// Stand-in for Redemption (the Outlook MAPI wrapper): its objects work on the mail store on disk
// (MailStore.cs) instead of a MAPI profile.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        public IEnumerator GetEnumerator()
        {
            return Directory.GetFiles(path, "*.xml").Select(StoreItem.Load).OrderBy(i => i.GetTime("CreationTime"))
                .Select(i => (object)new RDOMail(i)).ToList().GetEnumerator();
        }
    }

    public class RDOMail
    {
        protected readonly StoreItem item;

        public RDOMail(StoreItem item)
        {
            this.item = item;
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

        public string Name { get; set; }

        public string Address { get; set; }

        public string SMTPAddress { get; set; }
    }
}
