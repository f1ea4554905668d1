using System;

namespace TALVITOR.LuceneDesktop.Index
{
    /// <summary>
    /// A document as the index holds it: a file, a database object or a mail.
    /// </summary>
    public class DocumentItem
    {
        public string Path { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        public DateTime LastWriteTime { get; set; }
        public long Length { get; set; }
        /// <summary>The text; read back from the index only where it was stored.</summary>
        public string Text { get; set; }
        /// <summary>Whether the index stores the text, or only indexes it.</summary>
        public bool StoreFullText { get; set; }
    }

    /// <summary>
    /// A document found by a search, with its score scaled so that the best hit is 1.
    /// </summary>
    public class HitItem : DocumentItem
    {
        public float Score { get; set; }
    }

    public class DesktopItemEventArgs : EventArgs
    {
        public DesktopItemEventArgs(DocumentItem item)
        {
            Item = item;
        }

        public DocumentItem Item { get; private set; }
    }
}
