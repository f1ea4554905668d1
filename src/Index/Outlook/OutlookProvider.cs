using System.Collections;
using System.Collections.Generic;
using Interop = Microsoft.Office.Interop.Outlook;

namespace TALVITOR.LuceneDesktop.Index.Outlook
{
    /// <summary>
    /// The mail of every Outlook folder and subfolder, one mail a call of Next.
    /// </summary>
    public class OutlookProvider : Provider
    {
        readonly Stack<Interop.MAPIFolder> folders = new Stack<Interop.MAPIFolder>();
        IEnumerator items;
        object current;

        /// <summary>Throws where Outlook is not installed.</summary>
        public OutlookProvider()
        {
            foreach (Interop.MAPIFolder folder in new Interop.Application().GetNamespace("MAPI").Folders)
                folders.Push(folder);
        }

        public override string Type
        {
            get { return "Outlook"; }
        }

        public override bool Next()
        {
            while (current == null)
            {
                if (items != null && items.MoveNext())
                    current = items.Current;
                else if (folders.Count == 0)
                    return false;
                else
                {
                    Interop.MAPIFolder folder = folders.Pop();
                    foreach (Interop.MAPIFolder subfolder in folder.Folders)
                        folders.Push(subfolder);
                    items = folder.Items.GetEnumerator();
                }
            }
            Interop.MailItem mail = current as Interop.MailItem;
            if (mail != null)
                AddIfChanged("outlook:" + mail.EntryID, mail.ReceivedTime, () => new DocumentItem
                {
                    Path = "outlook:" + mail.EntryID,
                    Title = mail.Subject,
                    Author = mail.SenderName,
                    LastWriteTime = mail.ReceivedTime,
                    Length = mail.Size,
                    Text = mail.Body
                });
            // The mail is let go only once it is handled, so that an interrupted run takes it again.
            current = null;
            return true;
        }
    }
}
