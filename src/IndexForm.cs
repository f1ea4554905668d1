/*
 * Shows the index size and indexing progress in a status bar, starts and stops indexing runs, and
 * lets a document be picked by number, shown and deleted. IndexTools events arrive on the indexing
 * thread and are posted to the UI thread, where the handlers for a run's start, each added
 * document, status changes and the end update the labels and button states. The picker's value is
 * one more than the index position, with zero meaning no document, and its maximum follows the
 * index count on load and after each run.
 */
using System;
using System.Windows.Forms;
using TALVITOR.LuceneDesktop.Index;

namespace TALVITOR.LuceneDesktop.Client
{
    public partial class IndexForm : Form
    {
        public IndexForm()
        {
            // Controls are created first because making the first control installs the Windows
            // Forms synchronization context captured below, so the form must be constructed on the
            // UI thread.
            InitializeComponent();
            //Set up doc refreshing actions
            // The indexing thread raises these events; the handlers set controls, so they run on the
            // UI thread, where the status bar is painted.
            System.Threading.SynchronizationContext ui = System.Threading.SynchronizationContext.Current;
            IndexTools.Index.DocumentAdded += (sender, args) => ui.Post(delegate { Index_DocumentAdded(sender, args); }, null);
            IndexTools.IndexingStarted += (sender, args) => ui.Post(delegate { IndexTools_IndexingStarted(sender, args); }, null);
            IndexTools.IndexingEnded += (sender, args) => ui.Post(delegate { IndexTools_IndexingEnded(sender, args); }, null);
            IndexTools.StatusChanged += (sender, args) =>
            {
                // One status update at a time waits for the UI thread; it shows the latest status.
                if (statusPosted) return;
                statusPosted = true;
                // The flag is set on the raising thread and cleared on the UI thread just before
                // the handler runs, so a status change raised during the handler is posted again
                // rather than dropped.
                ui.Post(delegate { statusPosted = false; IndexTools_StatusChanged(sender, args); }, null);
            };
        }

        /// <summary>
        /// Counts DocumentAdded events of the current run; reset when a run starts and reported
        /// when it ends, so three additions show as "3 items indexed".
        /// </summary>
        int documentsAdded;
        volatile bool statusPosted;


        /// <summary>
        /// The index and indexing events are subscribed once, when the form is made (Mono raises
        /// Load again each time the window is shown again). The form exists only once, through
        /// Program.IndexForm.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetInfo("", ""); StatusSize.Text = IndexTools.GetIndexStatus();
            // Values run from 0 to Count: with Count 5, value 5 shows the document at position 4.
            // Without an index the NumericUpDown keeps its default maximum of 100.
            if (IndexTools.Index.Exists) { nudDocNumber.Maximum = IndexTools.Index.Count; }
            SetButtonEnabled(IndexTools.Indexing);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The index size may have changed while the window was hidden, so it is read again on
            // each show.
            if (Visible) { StatusSize.Text = IndexTools.GetIndexStatus(); }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (WindowState == FormWindowState.Minimized) { Program.FormVisible = false; }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so these keys reach the form whichever control
            // has focus.
            if (e.KeyCode == Keys.Escape) { Program.FormVisible = false; e.Handled = true; }
            else if (e.KeyCode == Keys.S && e.Modifiers == Keys.Control)
            {
                Program.Switch(this, Program.SearchForm);
            }
            base.OnKeyUp(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Closing this window ends the whole application, including the tray icon and any
            // indexing run.
            Program.Exit();
        }

        private void SetInfo(string task, string info)
        {
            try
            {
                // A null argument leaves its label unchanged, while an empty string clears it.
                if (task != null) { StatusTask.Text = task; }
                if (info != null) { StatusInfo.Text = info; }
            } catch(Exception e) { Program.Error(e); }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Program.Switch(this, Program.SearchForm);
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            new SettingsForm().ShowDialog(this);
        }

        private void SetButtonEnabled(bool indexing)
        {
            // Stop is the only button enabled during indexing. Starting, settings, browsing and
            // deleting are all locked until indexing ends; deleting also needs a document number.
            btnStop.Enabled = indexing;
            nudDocNumber.Enabled = !indexing;
            btnIndex.Enabled = !indexing;
            btnSettings.Enabled = !indexing;
            btnDelete.Enabled = !indexing && nudDocNumber.Value > 0;
        }

        void IndexTools_IndexingStarted(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.TraceInformation("IndexForm:IndexTools_IndexingStarted");
            documentsAdded = 0;
            SetInfo("Scanning", "");
            SetButtonEnabled(true);
        }

        void IndexTools_StatusChanged(object sender, EventArgs e)
        {
            SetInfo("Scanning", IndexTools.Status);
            StatusSize.Text = IndexTools.GetIndexStatus();
            // The form shown now may be the search form, so that one is repainted rather than this
            // one.
            Program.CurrentForm.Invalidate();
        }

        void IndexTools_IndexingEnded(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.TraceInformation("IndexForm:IndexTools_IndexingEnded");
            SetInfo("", documentsAdded + " items indexed"); SetButtonEnabled(false);
            StatusSize.Text = IndexTools.GetIndexStatus();
            // The run may have added documents, so the picker's cap follows the new count.
            if (IndexTools.Index.Exists) { nudDocNumber.Maximum = IndexTools.Index.Count; }
        }

        void Index_DocumentAdded(object sender, DesktopItemEventArgs e)
        {
            documentsAdded++;
            // The length is formatted by Program.FormatFileSize, so a 1536-byte item appears as
            // "title (1.5 kB)".
            SetInfo("Added", string.Format("{0} ({1})", e.Item.Title, Program.FormatFileSize(e.Item.Length)));
        }

        private void btnIndex_Click(object sender, EventArgs e)
        {            
            // Only requests a run; the buttons change when IndexingStarted arrives through the
            // posted handler.
            IndexTools.BeginIndexing();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {            
            IndexTools.InterruptIndexing();
        }

        DocumentDisplay currentDocument;
        public DocumentDisplay CurrentDocument
        {
            get
            {
                if (currentDocument == null)
                {
                    currentDocument = new DocumentDisplay();
                    gbDocuments.Controls.Add(currentDocument);
                    // Placed 40 pixels down, below the number row, with margins taken from the
                    // group box size; the anchors then keep it filling the box on resize.
                    currentDocument.Left = 3; currentDocument.Top = 40; currentDocument.Height = gbDocuments.Height - 50; currentDocument.Width = gbDocuments.Width - 20;
                    currentDocument.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }
                return currentDocument;
            }
        }

        private void nudDocNumber_ValueChanged(object sender, EventArgs e)
        {
            // Delete is disabled first and re-enabled only when the index returns a document for
            // the picked number, so a miss leaves the previous item displayed with Delete off.
            btnDelete.Enabled = false;
            if (nudDocNumber.Value > 0)
            {
                // Converts to the zero-based index position: value 1 reads document 0.
                int n = (int)nudDocNumber.Value - 1;
                DocumentItem document = IndexTools.Index.GetDocumentItem(n);
                if (document != null)
                {
                    btnDelete.Enabled = true;
                    CurrentDocument.Item = document;
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            IndexTools.Index.Delete((int)nudDocNumber.Value - 1);
            if (currentDocument != null) { currentDocument.Enabled = false; }
        }

    }
}
