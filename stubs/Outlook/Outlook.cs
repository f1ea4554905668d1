// Stand-in for Outlook's interop assembly, Microsoft.Office.Interop.Outlook, which no registry serves
// and which needs Outlook itself. It holds only the members that OutlookProvider calls, and reads a
// mailbox from the folder that the environment variable OUTLOOK_MAILBOX names: each subfolder is a
// mail folder, each .eml file in it a mail (Subject, From and Date headers, a blank line, the body).
// Without that folder, new Application() throws, as it does on a machine without Outlook.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public class Application
    {
        readonly string mailbox = Environment.GetEnvironmentVariable("OUTLOOK_MAILBOX");

        public Application()
        {
            if (String.IsNullOrEmpty(mailbox) || !Directory.Exists(mailbox))
                throw new COMException("Outlook is not installed: OUTLOOK_MAILBOX names no folder.");
        }

        public NameSpace GetNamespace(string type)
        {
            return new NameSpace { Folders = new MAPIFolder(mailbox, mailbox).Folders };
        }
    }

    public class NameSpace
    {
        public Folders Folders { get; internal set; }
    }

    public class Folders : List<MAPIFolder>
    {
        internal Folders(IEnumerable<MAPIFolder> folders) : base(folders) { }
    }

    public class Items : List<object>
    {
        internal Items(IEnumerable<object> items) : base(items) { }
    }

    public class MAPIFolder
    {
        readonly string path, mailbox;

        internal MAPIFolder(string path, string mailbox)
        {
            this.path = path;
            this.mailbox = mailbox;
        }

        public Folders Folders
        {
            get { return new Folders(Directory.GetDirectories(path).Select(folder => new MAPIFolder(folder, mailbox))); }
        }

        public Items Items
        {
            get { return new Items(Directory.GetFiles(path, "*.eml").Select(file => (object)new MailItem(file, mailbox))); }
        }
    }

    public class MailItem
    {
        internal MailItem(string file, string mailbox)
        {
            EntryID = file.Substring(mailbox.Length).TrimStart(Path.DirectorySeparatorChar);
            ReceivedTime = File.GetLastWriteTime(file);
            Size = (int)new FileInfo(file).Length;
            string[] lines = File.ReadAllLines(file);
            int blank = Array.IndexOf(lines, "");
            if (blank < 0)
                blank = lines.Length;
            foreach (string header in lines.Take(blank))
            {
                int colon = header.IndexOf(':');
                string name = colon < 0 ? "" : header.Substring(0, colon).ToLowerInvariant();
                string value = header.Substring(colon + 1).Trim();
                if (name == "subject")
                    Subject = value;
                else if (name == "from")
                    SenderName = value;
                else if (name == "date")
                    ReceivedTime = DateTime.Parse(value);
            }
            Body = String.Join(Environment.NewLine, lines.Skip(blank + 1));
        }

        public string EntryID { get; private set; }
        public string Subject { get; private set; }
        public string SenderName { get; private set; }
        public string Body { get; private set; }
        public DateTime ReceivedTime { get; private set; }
        public int Size { get; private set; }
    }
}
