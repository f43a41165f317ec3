// Stand-in for the Outlook mail store: a folder tree on disk shared by the Outlook and Redemption
// stand-ins. A folder is a directory, an item is one plain XML file named by its EntryID. The root
// comes from the environment setting LORMETIX_MAILSTORE, else a folder under the user's application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MailStoreStandIn
{
    public static class MailStore
    {
        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("LORMETIX_MAILSTORE");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LormeTix", "MailStore");
                }
                Directory.CreateDirectory(root);
                return root;
            }
        }

        /// <summary>The directory of a folder, given as a path such as "Inbox/BelraTec Log".</summary>
        public static string FolderPath(string relative)
        {
            string path = Path.Combine(Root, relative.Replace('\\', '/'));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The directory of a default folder: "Inbox", "Sent Items", "Contacts", ...</summary>
        public static string DefaultFolderName(int kind)
        {
            switch (kind)
            {
                case 3: return "Deleted Items";
                case 4: return "Outbox";
                case 5: return "Sent Items";
                case 6: return "Inbox";
                case 9: return "Calendar";
                case 10: return "Contacts";
                case 16: return "Drafts";
                default: throw new ArgumentException("Unknown default folder " + kind);
            }
        }

        /// <summary>Finds an item by EntryID anywhere in the store, or null.</summary>
        public static string FindItemFile(string entryID)
        {
            return Directory.EnumerateFiles(Root, entryID + ".xml", SearchOption.AllDirectories).FirstOrDefault();
        }
    }

    /// <summary>An attached file of an item, with its properties (DisplayName, MimeType, ContentID, Hidden, ...).</summary>
    public class StoreAttachment
    {
        public string File;
        public readonly Dictionary<string, string> Properties = new Dictionary<string, string>();

        public string this[string name]
        {
            get { string v; return Properties.TryGetValue(name, out v) ? v : ""; }
            set { Properties[name] = value ?? ""; }
        }
    }

    /// <summary>A member of a distribution list.</summary>
    public class StoreMember
    {
        public string Name;
        public string Address;
    }

    /// <summary>One item of the store: named fields, attachments and list members, kept in one XML file.</summary>
    public class StoreItem
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public readonly List<StoreAttachment> Attachments = new List<StoreAttachment>();
        public readonly List<StoreMember> Members = new List<StoreMember>();
        public string FilePath;

        public StoreItem(string kind)
        {
            this["Kind"] = kind;
            this["EntryID"] = Guid.NewGuid().ToString("N").ToUpperInvariant();
            this["CreationTime"] = DateTime.Now.ToString("o");
        }

        public static StoreItem Load(string file)
        {
            XElement root = XElement.Load(file);
            StoreItem item = new StoreItem(root.Name.LocalName);
            item.fields.Clear();
            item.fields["Kind"] = root.Name.LocalName;
            foreach (XElement e in root.Elements())
            {
                if (e.Name == "Attachment")
                {
                    StoreAttachment a = new StoreAttachment { File = e.Value };
                    foreach (XAttribute at in e.Attributes())
                    {
                        a[at.Name.LocalName] = at.Value;
                    }
                    item.Attachments.Add(a);
                }
                else if (e.Name == "Member")
                {
                    item.Members.Add(new StoreMember { Name = (string)e.Attribute("Name") ?? "", Address = (string)e.Attribute("Address") ?? "" });
                }
                else
                {
                    item.fields[e.Name.LocalName] = e.Value;
                }
            }
            if (item["EntryID"] == "")
            {
                item["EntryID"] = Path.GetFileNameWithoutExtension(file);
            }
            item.FilePath = file;
            return item;
        }

        public string this[string name]
        {
            get { string v; return fields.TryGetValue(name, out v) ? v : ""; }
            set { fields[name] = value ?? ""; }
        }

        public string EntryID { get { return this["EntryID"]; } }

        public DateTime GetTime(string name)
        {
            DateTime t;
            return DateTime.TryParse(this[name], null, System.Globalization.DateTimeStyles.RoundtripKind, out t) ? t : DateTime.MinValue;
        }

        public bool GetBool(string name, bool defaultValue)
        {
            bool b;
            return bool.TryParse(this[name], out b) ? b : defaultValue;
        }

        /// <summary>Writes the item into a folder directory; the attachments are copied beside it.
        /// An item that lived in another folder is moved: its old file and attachments go.</summary>
        public void SaveTo(string folderDir)
        {
            string file = Path.Combine(folderDir, EntryID + ".xml");
            string oldFile = FilePath != null && Path.GetFullPath(FilePath) != Path.GetFullPath(file) ? FilePath : null;
            string dir = Path.Combine(folderDir, EntryID + ".files");
            foreach (StoreAttachment a in Attachments)
            {
                string target = Path.Combine(dir, Path.GetFileName(a.File));
                if (Path.GetFullPath(a.File) != Path.GetFullPath(target))
                {
                    Directory.CreateDirectory(dir);
                    File.Copy(a.File, target, true);
                }
                a.File = target;
            }
            XElement root = new XElement(this["Kind"]);
            foreach (KeyValuePair<string, string> f in fields)
            {
                if (f.Key != "Kind") root.Add(new XElement(f.Key, f.Value));
            }
            foreach (StoreMember m in Members)
            {
                root.Add(new XElement("Member", new XAttribute("Name", m.Name ?? ""), new XAttribute("Address", m.Address ?? "")));
            }
            foreach (StoreAttachment a in Attachments)
            {
                XElement e = new XElement("Attachment", a.File);
                foreach (KeyValuePair<string, string> p in a.Properties)
                {
                    e.Add(new XAttribute(p.Key, p.Value));
                }
                root.Add(e);
            }
            // Line breaks are kept as written (a mail body's CRLF stays CRLF).
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(file, new System.Xml.XmlWriterSettings { Indent = true, NewLineHandling = System.Xml.NewLineHandling.Entitize }))
            {
                root.Save(writer);
            }
            FilePath = file;
            if (oldFile != null && File.Exists(oldFile))
            {
                File.Delete(oldFile);
                string oldDir = Path.Combine(Path.GetDirectoryName(oldFile), EntryID + ".files");
                if (Directory.Exists(oldDir)) Directory.Delete(oldDir, true);
            }
        }

        public void Save()
        {
            SaveTo(Path.GetDirectoryName(FilePath));
        }

        public void Delete()
        {
            if (FilePath != null && File.Exists(FilePath))
            {
                File.Delete(FilePath);
                string dir = Path.Combine(Path.GetDirectoryName(FilePath), EntryID + ".files");
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
