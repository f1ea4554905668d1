/*
 * Creates throwaway folders and files for the tests and resets the program's static settings and
 * IndexTools state so that each test indexes into a new, empty index. A test writes its files,
 * calls Setup with the folders to scan, then calls RunIndexing, which blocks until one indexing
 * run raises IndexingEnded.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using TALVITOR.LuceneDesktop.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TALVITOR.LuceneDesktop.Tests
{
    /// <summary>
    /// Points the program's settings at a new index and the given folders, and runs IndexTools as
    /// the program does.
    /// </summary>
    static class Desktop
    {
        public static string NewFolder()
        {
            // The "N" format gives the GUID as 32 hex digits with no dashes, so every call makes a
            // distinct folder under the temp path.
            string folder = Path.Combine(Path.GetTempPath(), "lucenedesktop-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Write(string folder, string name, string text)
        {
            string path = Path.Combine(folder, name);
            // Names may hold subfolders such as "sub/notes.txt", so the parent folder is created
            // before writing.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static void Setup(params string[] folders)
        {
            var settings = Program.Settings;
            settings.IndexFolder = NewFolder();
            settings.DisplayErrors = false;
            settings.StoreFullText = true;
            settings.IndexOutlook = false;
            settings.SqlServer = "";
            // Files ending in .txt are read as text, any path with a folder named skip is left
            // out, and IndexingTests expects text beyond MaxFileSize to be cut.
            settings.TextFileRegEx = @"\.txt$";
            settings.SkipFileRegEx = @"[\\/]skip[\\/]";
            settings.MaxFileSize = 1000;
            settings.FoldersToIndex = new StringCollection();
            settings.FoldersToIndex.AddRange(folders);
            Program.CurrentForm = Program.SearchForm;
            IndexTools.Reset();
            // Clearing Providers makes the next access build them again from the settings just
            // set.
            IndexTools.Providers = null;
        }

        /// <summary>One run of IndexTools to its end.</summary>
        public static void RunIndexing()
        {
            using (ManualResetEventSlim ended = new ManualResetEventSlim())
            {
                // The handler is kept in a variable so it can be removed; otherwise it would stay
                // on the static event after this run's wait handle is disposed.
                EventHandler handler = (sender, e) => ended.Set();
                IndexTools.IndexingEnded += handler;
                IndexTools.BeginIndexing();
                Assert.True(ended.Wait(60000), "indexing did not end");
                IndexTools.IndexingEnded -= handler;
            }
        }
    }
}
