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
            lock (SyncRoot)
            {
                // An interrupt of InterruptIndexing that is still pending lands here, before the
                // index is touched: Monitor.Enter takes it only where it has to wait.
                Thread.Sleep(0);
                if (ExistsNewer(path, lastWriteTime))
                    return;
                DocumentItem item = read();
                item.StoreFullText = StoreFullText;
                Add(item);
            }
        }
    }
}
