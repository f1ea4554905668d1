using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;

namespace TALVITOR.LuceneDesktop.Index
{
    /// <summary>
    /// The Lucene index in one folder. A document is known by its path; each change is committed at
    /// once, so that a search, and the next start of the program, see it.
    /// </summary>
    public class Index
    {
        const LuceneVersion Version = LuceneVersion.LUCENE_48;
        static readonly string[] SearchFields = { "text", "title", "path" };

        readonly string folder;
        readonly Analyzer analyzer = new StandardAnalyzer(Version);
        FSDirectory directory;
        IndexWriter writer;
        DirectoryReader reader;

        public Index(string folder)
        {
            this.folder = folder;
        }

        public event EventHandler<DesktopItemEventArgs> DocumentAdded;

        public object SyncRoot { get; } = new object();

        public bool Exists
        {
            get { lock (SyncRoot) return writer != null || DirectoryReader.IndexExists(Directory); }
        }

        /// <summary>The number of documents.</summary>
        public int Count
        {
            get { lock (SyncRoot) return Reader.NumDocs; }
        }

        /// <summary>The bytes of the index folder.</summary>
        public long Size
        {
            get { return new DirectoryInfo(folder).GetFiles().Sum(f => f.Length); }
        }

        FSDirectory Directory
        {
            get { return directory ?? (directory = FSDirectory.Open(folder)); }
        }

        IndexWriter Writer
        {
            // Merges run on the indexing thread, so that it never waits for another thread, where
            // an interrupt of InterruptIndexing could land inside Lucene.
            get { return writer ?? (writer = new IndexWriter(Directory, new IndexWriterConfig(Version, analyzer) { MergeScheduler = new SerialMergeScheduler() })); }
        }

        /// <summary>A reader of the last commit.</summary>
        DirectoryReader Reader
        {
            get
            {
                if (reader == null)
                    return reader = DirectoryReader.Open(Directory);
                DirectoryReader newer = DirectoryReader.OpenIfChanged(reader);
                if (newer != null)
                {
                    reader.Dispose();
                    reader = newer;
                }
                return reader;
            }
        }

        /// <summary>Makes the index empty.</summary>
        public void Initialize()
        {
            lock (SyncRoot)
            {
                Writer.DeleteAll();
                Writer.Commit();
            }
        }

        public void AddOrReplace(DocumentItem item)
        {
            Document document = new Document
            {
                new StringField("id", item.Path, Field.Store.YES),
                new TextField("path", item.Path, Field.Store.NO),
                new TextField("title", item.Title ?? "", Field.Store.YES),
                new StringField("author", item.Author ?? "", Field.Store.YES),
                new StoredField("date", item.LastWriteTime.Ticks),
                new StoredField("length", item.Length),
                new TextField("text", item.Text ?? "", item.StoreFullText ? Field.Store.YES : Field.Store.NO)
            };
            lock (SyncRoot)
            {
                Writer.UpdateDocument(new Term("id", item.Path), document);
                Writer.Commit();
            }
            DocumentAdded?.Invoke(this, new DesktopItemEventArgs(item));
        }

        /// <summary>True when the index holds the path at that time or later.</summary>
        public bool ExistsNewer(string path, DateTime lastWriteTime)
        {
            lock (SyncRoot)
            {
                // IndexOf has brought the reader up to date.
                int n = IndexOf(path);
                return n >= 0 && reader.Document(n).GetField("date").GetInt64Value() >= lastWriteTime.Ticks;
            }
        }

        /// <summary>The number of the document with that path, or -1.</summary>
        public int IndexOf(string path)
        {
            lock (SyncRoot)
            {
                TopDocs top = new IndexSearcher(Reader).Search(new TermQuery(new Term("id", path)), 1);
                return top.TotalHits > 0 ? top.ScoreDocs[0].Doc : -1;
            }
        }

        /// <summary>
        /// Searches the text, title and path with Lucene's query syntax, best hit first; a query that
        /// does not parse throws ParseException.
        /// </summary>
        public List<HitItem> Search(string query)
        {
            Query parsed = new MultiFieldQueryParser(Version, SearchFields, analyzer).Parse(query);
            lock (SyncRoot)
            {
                DirectoryReader current = Reader;
                IndexSearcher searcher = new IndexSearcher(current);
                TopDocs top = searcher.Search(parsed, Math.Max(1, current.MaxDoc));
                return top.ScoreDocs.Select(hit =>
                {
                    HitItem item = ToItem<HitItem>(searcher.Doc(hit.Doc));
                    item.Score = hit.Score / top.MaxScore;
                    return item;
                }).ToList();
            }
        }

        /// <summary>The n-th document, from 0, or null where there is none.</summary>
        public DocumentItem GetDocumentItem(int n)
        {
            lock (SyncRoot)
            {
                if (!Exists)
                    return null;
                DirectoryReader current = Reader;
                if (n < 0 || n >= current.MaxDoc)
                    return null;
                IBits live = MultiFields.GetLiveDocs(current);
                return live == null || live.Get(n) ? ToItem<DocumentItem>(current.Document(n)) : null;
            }
        }

        public void Delete(int n)
        {
            lock (SyncRoot)
            {
                DocumentItem item = GetDocumentItem(n);
                if (item != null)
                {
                    Writer.DeleteDocuments(new Term("id", item.Path));
                    Writer.Commit();
                }
            }
        }

        static T ToItem<T>(Document document) where T : DocumentItem, new()
        {
            return new T
            {
                Path = document.Get("id"),
                Title = document.Get("title"),
                Author = document.Get("author"),
                LastWriteTime = new DateTime(document.GetField("date").GetInt64Value() ?? 0),
                Length = document.GetField("length").GetInt64Value() ?? 0,
                Text = document.Get("text")
            };
        }
    }
}
