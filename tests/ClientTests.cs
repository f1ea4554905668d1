/*
 * Drives the search window, the index panel, the settings dialog and the idle detector against an
 * index built from files written into a new folder. Private controls and click handlers are
 * reached by reflection, so the tests depend on the exact names of those fields and methods. Each
 * test calls Desktop.Setup before acting, and the idle test switches the detector off again
 * afterwards.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALVITOR.LuceneDesktop.Client;
using Xunit;

namespace TALVITOR.LuceneDesktop.Tests
{
    public class ClientTests
    {
        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// call then throws NullReferenceException.
        /// </summary>
        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Calls a private handler with a null sender, as a click would. It bypasses the button, so
        /// the button's Enabled state is not checked.
        /// </summary>
        static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void SearchWindowListsHitsAndReportsAFailedSearch()
        {
            string folder = Desktop.NewFolder();
            Desktop.Write(folder, "zebra.txt", "stripes");
            Desktop.Setup(folder);
            Desktop.RunIndexing();
            SearchForm form = Program.SearchForm;
            ComboBox query = Field<ComboBox>(form, "Query");
            ToolStripStatusLabel info = Field<ToolStripStatusLabel>(form, "StatusInfo");

            query.Text = "stripes";
            Click(form, "btnSearch_Click");
            ListViewItem hit = Field<ListView>(form, "Result").Items.Cast<ListViewItem>().Single();
            // The fifth column is left out of the comparison. The seven characters of "stripes"
            // show as "7 B", and a lone hit is its own best score, so it shows 100%.
            Assert.Equal(new[] { "", System.IO.Path.Combine(folder, "zebra.txt"), "zebra.txt", "", "7 B", "100%" },
                hit.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).Where((s, i) => i != 4));
            Assert.Equal("1 items found.", info.Text);

            // "title:(" does not parse, so the search fails, yet the query still joins the history
            // after the first one.
            query.Text = "title:(";
            Click(form, "btnSearch_Click");
            Assert.Equal("Search failed", Field<ToolStripStatusLabel>(form, "StatusTask").Text);
            Assert.Equal(new[] { "stripes", "title:(" }, query.Items.Cast<string>());
        }

        [Fact]
        public void PanelBrowsesTheIndexAndDeletesADocument()
        {
            string folder = Desktop.NewFolder();
            Desktop.Write(folder, "a.txt", "apple");
            Desktop.Setup(folder);
            Desktop.RunIndexing();
            IndexForm panel = Program.IndexForm;
            NumericUpDown picker = Field<NumericUpDown>(panel, "nudDocNumber");
            Button delete = Field<Button>(panel, "btnDelete");
            panel.Show();
            try
            {
                // No document is picked yet.
                Assert.False(delete.Enabled);

                // The picker follows a run that adds a document.
                Desktop.Write(folder, "b.txt", "banana");
                Desktop.RunIndexing();
                Stopwatch watch = Stopwatch.StartNew();
                // Pumps the UI thread's messages until the picker's Maximum reaches 2 or ten
                // seconds pass. A timeout then shows up as a wrong maximum in the assert below.
                while (picker.Maximum != 2 && watch.ElapsedMilliseconds < 10000)
                    Application.DoEvents();
                Assert.Equal(2, picker.Maximum);
                Assert.False(delete.Enabled);

                // The test reads picker value 2 back as GetDocumentItem(1), so the picker counts
                // from 1.
                picker.Value = 2;
                string second = IndexTools.Index.GetDocumentItem(1).Path;
                Assert.True(delete.Enabled);
                Click(panel, "btnDelete_Click");
                Assert.Equal(1, IndexTools.Index.Count);
                Assert.Equal(-1, IndexTools.Index.IndexOf(second));
                // After the delete, 2 is past the last document and -1 is below the first, and
                // both return null instead of throwing.
                Assert.Null(IndexTools.Index.GetDocumentItem(2));
                Assert.Null(IndexTools.Index.GetDocumentItem(-1));
            }
            finally
            {
                panel.Hide();
            }
        }

        [Fact]
        public void SettingsDialogSavesEverySettingAndAppliesTheIdleOnes()
        {
            Desktop.Setup();
            using (SettingsForm form = new SettingsForm())
            {
                form.Show();
                // Editors are found by setting name. OK converts the text, so "120" becomes the
                // int 120.
                form.Controls.Find("IdleThreshold", true)[0].Text = "120";
                ((CheckBox)form.Controls.Find("EnableBackgroundIndexing", true)[0]).Checked = false;
                // The trailing line break yields no empty entry, since OK drops empty lines.
                form.Controls.Find("FoldersToIndex", true)[0].Text = "/one\r\n/two\r\n";
                ((Button)form.Controls.Find("OK", true)[0]).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // A new Settings instance reads what Save wrote, not the values held in
            // Program.Settings.
            var saved = new TALVITOR.LuceneDesktop.Client.Properties.Settings();
            Assert.Equal(120, saved.IdleThreshold);
            Assert.False(saved.EnableBackgroundIndexing);
            Assert.Equal(new[] { "/one", "/two" }, saved.FoldersToIndex.Cast<string>());
            // A setting left untouched in the dialog is saved unchanged.
            Assert.Equal(@"\.txt$", saved.TextFileRegEx);
            Assert.Equal(120, Program.IdleDetect.IdleThreshold);
            Assert.False(Program.IdleDetect.Enabled);
        }

        [Fact]
        public void IdleComputerStartsIndexingAndInputStopsIt()
        {
            string folder = Desktop.NewFolder();
            // 600 files make a run long enough for the input below to stop it part-way, which the
            // final range of 1 to 599 checks.
            for (int i = 0; i < 600; i++)
                Desktop.Write(folder, "file" + i + ".txt", "text " + i);
            Desktop.Setup(folder);
            bool started = false;
            EventHandler onStart = (sender, e) => started = true;
            IndexTools.IndexingStarted += onStart;
            // MinDate of MinValue lets SystemIdle fire as soon as the threshold is passed.
            Program.IdleDetect.MinDate = DateTime.MinValue;
            // Checked every second: input comes back while the idle time is below the threshold.
            Program.Settings.IdleThreshold = 2;
            Program.Settings.EnableBackgroundIndexing = true;
            Program.Settings.Save();
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (!started && watch.ElapsedMilliseconds < 20000)
                    Application.DoEvents();
                Assert.True(started, "no indexing after idle");

                // Moving the pointer counts as input, which ends the idle state at the next check.
                // Indexing must then stop within the remaining time.
                Process.Start("xdotool", "mousemove_relative 5 5").WaitForExit();
                while (IndexTools.Indexing && watch.ElapsedMilliseconds < 40000)
                    Application.DoEvents();
                Assert.False(IndexTools.Indexing);
                Assert.InRange(IndexTools.Index.Count, 1, 599);
            }
            finally
            {
                // Stops the detector and removes the handler, so neither can start or record
                // indexing during later tests.
                Program.IdleDetect.Enabled = false;
                IndexTools.IndexingStarted -= onStart;
            }
        }
    }
}
