using System;
using System.Threading;

namespace TALVITOR.LuceneDesktop.Index
{
    /// <summary>
    /// A source of documents. IndexTools hands it the index's Add and ExistsNewer and the index's
    /// lock, then calls Next until it returns false.
    /// </summary>
    public abstract class Provider
    {
        public bool StoreFullText { get; set; }
        public Action<DocumentItem> Add { get; set; }
        public Func<string, DateTime, bool> ExistsNewer { get; set; }
        public object SyncRoot { get; set; }

        /// <summary>The kind of source, for the status line.</summary>
        public abstract string Type { get; }

        /// <summary>The item in hand, for the status line.</summary>
        public string Status { get; protected set; }

        /// <summary>Handles one item; false when there is none left.</summary>
        public abstract bool Next();

        /// <summary>
        /// Adds the document that read makes, unless the index holds that path at that time or later.
        /// </summary>
        protected void AddIfChanged(string path, DateTime lastWriteTime, Func<DocumentItem> read)
        {
            Status = path;
            // An interrupt of InterruptIndexing that is still pending lands here, before the index
            // is touched: Monitor.Enter takes it only where it has to wait. The pause also lets the
            // UI thread, which waits for the index's lock to show its status, take it between items.
            Thread.Sleep(1);
            DocumentItem item;
            lock (SyncRoot)
            {
                if (ExistsNewer(path, lastWriteTime))
                    return;
                item = read();
            }
            item.StoreFullText = StoreFullText;
            // Add takes the index's lock for the index's work, and raises DocumentAdded outside it:
            // under Mono, the window's handlers of that event wait for the UI thread, which may
            // itself wait for that lock.
            Add(item);
        }
    }
}
