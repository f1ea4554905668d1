/*
 * End-to-end indexing tests: each writes files into a fresh temp folder, points the settings at it
 * through Desktop.Setup, runs indexing and checks searches, document counts and DocumentAdded
 * events on IndexTools.Index. The cases cover the text, skip and size rules, re-indexing only
 * changed files, interrupting and resuming a run, mail read from the folder named by
 * OUTLOOK_MAILBOX, providers that fail to start, and queries that do not parse.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Lucene.Net.QueryParsers.Classic;
using TALVITOR.LuceneDesktop.Client;
using Xunit;

namespace TALVITOR.LuceneDesktop.Tests
{
    public class IndexingTests
    {
        [Fact]
        public void FolderOfTheSettingsIsIndexedAndFound()
        {
            string folder = Desktop.NewFolder();
            string notes = Desktop.Write(folder, "sub/notes.txt", "meeting about the zebra budget");
            Desktop.Write(folder, "other.txt", "nothing here, zebra once");
            Desktop.Setup(folder);

            Desktop.RunIndexing();

            // notes.txt holds both query words and other.txt only "zebra", so notes.txt is
            // expected first with a score of exactly 1 and other.txt below it.
            var hits = IndexTools.Index.Search("budget zebra");
            Assert.Equal(new[] { notes, Path.Combine(folder, "other.txt") }, hits.Select(h => h.Path));
            Assert.Equal(1f, hits[0].Score);
            Assert.True(hits[1].Score < 1f);
            Assert.Equal("notes.txt", hits[0].Title);
            Assert.Equal(new FileInfo(notes).Length, hits[0].Length);
            Assert.Equal(2, IndexTools.Index.Count);
            // The full text can be read back because Setup turns StoreFullText on.
            Assert.Equal("meeting about the zebra budget", IndexTools.Index.GetDocumentItem(IndexTools.Index.IndexOf(notes)).Text);
        }

        [Fact]
        public void PatternsDecideWhatIsReadSkippedOrCut()
        {
            string folder = Desktop.NewFolder();
            // report.dat fails the .txt pattern, so its words are not read but it is still indexed
            // by its name.
            Desktop.Write(folder, "report.dat", "zebra inside a file that is not text");
            // This path matches the skip pattern, so the file is left out entirely.
            Desktop.Write(folder, "skip/hidden.txt", "zebra");
            // Over MaxFileSize (1000): "alpha" at the start is kept, while "zebra" after 2000 x's
            // falls beyond the cut.
            Desktop.Write(folder, "long.txt", "alpha " + new string('x', 2000) + " zebra");
            Desktop.Setup(folder);

            Desktop.RunIndexing();

            Assert.Empty(IndexTools.Index.Search("zebra"));
            Assert.Equal("report.dat", IndexTools.Index.Search("report.dat").Single().Title);
            Assert.Single(IndexTools.Index.Search("alpha"));
            Assert.Equal(2, IndexTools.Index.Count);
        }

        [Fact]
        public void UnchangedFilesAreSkippedAndAChangedOneTakenAgain()
        {
            string folder = Desktop.NewFolder();
            string changed = Desktop.Write(folder, "changed.txt", "old words");
            Desktop.Write(folder, "same.txt", "same words");
            Desktop.Setup(folder);
            int added = 0;
            // Counting DocumentAdded shows how many files each run actually wrote.
            IndexTools.Index.DocumentAdded += (sender, e) => added++;

            Desktop.RunIndexing();
            // Nothing has changed before the second run, so the count must stay at 2.
            Desktop.RunIndexing();
            Assert.Equal(2, added);

            File.WriteAllText(changed, "new words");
            // The write time is moved a minute ahead so it differs from the time seen in the first
            // run even if the rewrite lands within the same clock tick.
            File.SetLastWriteTime(changed, DateTime.Now.AddMinutes(1));
            Desktop.RunIndexing();

            Assert.Equal(3, added);
            Assert.Single(IndexTools.Index.Search("new"));
            // The changed file's old text must be replaced, not kept next to the new one.
            Assert.Empty(IndexTools.Index.Search("old"));
        }

        [Fact]
        public void StopInterruptsAndTheNextRunGoesOnFromThere()
        {
            // Enough files for the index's merges to build multi-level term indexes.
            string folder = Desktop.NewFolder();
            for (int i = 0; i < 2000; i++)
                Desktop.Write(folder, "file" + i + ".txt", "text " + i);
            Desktop.Setup(folder);
            int added = 0;
            using (ManualResetEventSlim started = new ManualResetEventSlim())
            {
                // The event fires on the indexing thread, hence Interlocked; at the fifth document
                // the test is released to interrupt mid-run.
                IndexTools.Index.DocumentAdded += (sender, e) => { if (Interlocked.Increment(ref added) == 5) started.Set(); };
                IndexTools.BeginIndexing();
                Assert.True(started.Wait(60000));
                Assert.True(IndexTools.InterruptIndexing());
            }

            Assert.False(IndexTools.Indexing);
            // At least the five documents seen before the interrupt, but not all 2000.
            Assert.InRange(IndexTools.Index.Count, 5, 1999);
            Assert.Single(IndexTools.Providers);

            Desktop.RunIndexing();
            Assert.Equal(2000, IndexTools.Index.Count);
            // 2000 adds over both runs means the second run took only the files the first did not
            // reach.
            Assert.Equal(2000, added);
            for (int i = 0; i < 2000; i++)
                Assert.True(IndexTools.Index.IndexOf(Path.Combine(folder, "file" + i + ".txt")) >= 0, "file" + i);
            Assert.Single(IndexTools.Index.Search("1234"));
        }

        [Fact]
        public void OutlookMailIsIndexedFromTheMailbox()
        {
            string mailbox = Desktop.NewFolder();
            // The Date header is given in GMT, so the check compares in UTC; the second message
            // sits in a nested folder and has no Date.
            Desktop.Write(mailbox, "Inbox/1.eml", "Subject: Budget\nFrom: Ann Smith\nDate: Tue, 01 Dec 2026 10:00:00 GMT\n\nThe zebra budget is due.");
            Desktop.Write(mailbox, "Inbox/Old/2.eml", "Subject: Lunch\nFrom: Bob\n\nSoup today.");
            Desktop.Setup();
            Program.Settings.IndexOutlook = true;
            // Cleared in finally so later tests do not find a mailbox.
            Environment.SetEnvironmentVariable("OUTLOOK_MAILBOX", mailbox);
            try
            {
                Desktop.RunIndexing();
            }
            finally
            {
                Environment.SetEnvironmentVariable("OUTLOOK_MAILBOX", null);
            }

            var mail = IndexTools.Index.Search("zebra").Single();
            // The path is "outlook:" followed by the message's path relative to the mailbox
            // folder.
            Assert.Equal("outlook:" + Path.Combine("Inbox", "1.eml"), mail.Path);
            Assert.Equal("Budget", mail.Title);
            Assert.Equal("Ann Smith", mail.Author);
            Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0, DateTimeKind.Utc), mail.LastWriteTime.ToUniversalTime());
            Assert.Equal("Bob", IndexTools.Index.Search("soup").Single().Author);
        }

        [Fact]
        public void ProviderThatCannotStartIsReportedAndTheOthersRun()
        {
            string folder = Desktop.NewFolder();
            Desktop.Write(folder, "a.txt", "apple");
            // Three faults at once: the second folder does not exist, Outlook is on with no
            // OUTLOOK_MAILBOX set, and "(" is an invalid regular expression.
            Desktop.Setup(folder, Path.Combine(folder, "missing"));
            Program.Settings.IndexOutlook = true;
            Program.Settings.TextFileRegEx = "(";
            var log = new StringWriter();
            var listener = new TextWriterTraceListener(log);
            // With DisplayErrors off, failures are caught here through Trace.
            Trace.Listeners.Add(listener);
            try
            {
                // With the bad pattern no provider is built and an ArgumentException is logged.
                Assert.Empty(IndexTools.Providers);
                Program.Settings.TextFileRegEx = @"\.txt$";
                IndexTools.Providers = null;
                // After the pattern is fixed, the missing folder and the mailbox still fail to
                // start, yet the existing folder must be indexed.
                Desktop.RunIndexing();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.Contains("ArgumentException", log.ToString());
            Assert.Contains("DirectoryNotFoundException", log.ToString());
            Assert.Contains("OUTLOOK_MAILBOX", log.ToString());
            Assert.Single(IndexTools.Index.Search("apple"));
        }

        [Fact]
        public void QueryThatDoesNotParseThrows()
        {
            Desktop.Setup(Desktop.NewFolder());
            Desktop.RunIndexing();

            // The unclosed parenthesis makes the query parser throw, and Search passes the
            // ParseException on.
            Assert.Throws<ParseException>(() => IndexTools.Index.Search("title:(zebra"));
        }
    }
}
