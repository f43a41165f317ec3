/*
 * Gives each test a throwaway mail folder tree. The constructor creates a uniquely named directory
 * and publishes it through LORMETIX_MAILSTORE. PutMail writes one XML mail file per call into a
 * subfolder. Dispose clears the variable and deletes the tree. Parallel test runs are turned off
 * for the whole assembly, since these process-wide variables would clash.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LormeTix.Tests
{
    /// <summary>A temporary mail store that the stand-ins use while a test runs.</summary>
    public sealed class TempMailStore : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so Root is set when the directory is
        /// created.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "lormetix-store-" + Guid.NewGuid().ToString("N"));

        public TempMailStore()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("LORMETIX_MAILSTORE", Root);
        }

        /// <summary>Puts a mail into a folder of the store as a recipient's mail client would.</summary>
        public string PutMail(string folder, string fromAddress, string body, DateTime created)
        {
            string dir = Path.Combine(Root, folder);
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".xml");
            new XElement("Mail",
                new XElement("Subject", "RE: survey"),
                new XElement("SenderName", fromAddress),
                new XElement("SenderEmailAddress", fromAddress),
                new XElement("CreationTime", created.ToString("o")),
                new XElement("UnRead", "true"),
                new XElement("Body", body)).Save(file);
            return file;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("LORMETIX_MAILSTORE", null);
            // Recursive, so folders and mails that tests added go too.
            Directory.Delete(Root, true);
        }
    }
}
