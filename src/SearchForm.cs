/*
 * Runs a query typed into the combo box against the index held by IndexTools and fills the details
 * list with one row per hit, each with a shell icon cached per file extension. Loading wires the
 * tray icon's double-click and context menu, the indexing start and end events and the
 * settings-saving event, then hides the form so it starts in the tray. Showing and hiding go
 * through Program.FormVisible, and minimizing clears the results and the icon cache. The image
 * list and iconExtensions must grow and be cleared together, because an extension's position in
 * the list is its image index. Row actions read the path from the Path sub-item and open the file,
 * its folder, notepad or a preview.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using TALVITOR.LuceneDesktop.Index;
using System.ComponentModel;
using System.IO;

namespace TALVITOR.LuceneDesktop.Client
{
    ///<summary>
    /// search form, entry for client functions
    ///</summary>
    public partial class SearchForm : Form
    {
        ///<summary>
        /// Constructor.
        ///</summary>
        public SearchForm()
        {
            InitializeComponent();
        }

        #region status update

        ///<summary>
        /// set text on status bar
        ///</summary>
        ///<param name="group">message group (optional)</param>
        ///<param name="message">message (optional)</param>
        void SetInfo(string group, string message)
        {
            // A null argument leaves that label unchanged, while an empty string clears it.
            if (group != null)
                StatusTask.Text = group;
            if (message != null)
                StatusInfo.Text = message;
        }

        #endregion

        #region form events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Empty strings clear the placeholder texts the designer put on both labels.
            SetInfo("", "");
            LoadNotifyIcon();

            // Hidden after the tray icon is set up, so the form stays reachable through the tray.
            Visible = false;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Minimizing hides the form through Program.FormVisible and calls Clear, releasing the
            // results and cached icons.
            if (WindowState == FormWindowState.Minimized)
            {
                Program.FormVisible = false;
                Clear();
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Escape hides the form rather than closing it; OnKeyDown handles the same keys as
            // well.
            if (e.KeyCode == Keys.Escape)
            {
                Program.FormVisible = false;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.S && e.Modifiers == Keys.Control)
            {
                Query.Focus();
            }

            base.OnKeyUp(e);
        }

        #endregion

        #region misc functions

        ///<summary>
        /// clear form
        ///</summary>
        public void Clear()
        {
            // The image list and iconExtensions are reset together so extension positions keep
            // matching image indices; the Icons getter builds a new list on next use.
            if (icons != null) { icons.Dispose(); }
            icons = null;
            iconExtensions.Clear();
            Result.Items.Clear();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
            {
                // The index status is refreshed each time the form is shown.
                StatusSize.Text = IndexTools.GetIndexStatus();
                Query.Focus();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
            {
                Program.FormVisible = false;
                return;
            }

            // Here Ctrl+S only moves focus; when Query already has focus, Query_KeyDown runs a
            // search on the same keys.
            if (e.KeyCode == Keys.S && e.Modifiers == Keys.Control)
            {
                Query.Focus();
                return;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Closing the form ends the program through Program.Exit.
            Program.Exit();
            base.OnFormClosed(e);
        }

        #endregion

        #region search events

        /// <summary>
        /// handle btnSearch's click event
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search(Query.Text);
        }

        ///<summary>
        /// search document by given query
        ///</summary>
        ///<param name="query">query string</param>
        private void Search(string query)
        {
            // An empty query returns before anything changes, so previous results stay listed.
            if (query.Length == 0) return;

            Cursor = Cursors.WaitCursor;

            UpdateQueryComboBox(query);
            Result.Items.Clear();
            btnSearch.Enabled = false;
            // Reading Icons recreates the image list if Clear disposed it.
            Result.StateImageList = Icons;
            SetInfo("Searching", "");

            List<HitItem> result = null;

            try
            {
                result = IndexTools.Index.Search(query);
            }
            catch (Exception ex)
            {
                // The error goes to Program.Error and result stays null, which leads to "Search
                // failed" below; the button and cursor are restored either way.
                Program.Error(ex);
            }

            btnSearch.Enabled = true;
            Cursor = Cursors.Default;

            if (result != null)
            {
                // For example, three hits show "3 items found.".
                SetInfo("", result.Count + " items found.");
                Result.SmallImageList = Icons;

                foreach (HitItem item in result)
                {
                    // Values follow the designer's column order: an empty text for the icon
                    // column, then Path at index 1, Title, Author, Changed, Size and Rank. The
                    // "0%" format scales the score by 100, so 0.873 shows as "87%".
                    ListViewItem listItem = new ListViewItem(new String[]
                    {
                        "",
                        item.Path,
                        item.Title,
                        item.Author,
                        item.LastWriteTime.ToString(),
                        Program.FormatFileSize(item.Length),
                        item.Score.ToString("0%")
                    });

                    // GetIconIndex returns -1 when no shell icon is found, leaving the row without
                    // an image.
                    listItem.ImageIndex = GetIconIndex(item.Path);
                    Result.Items.Add(listItem);
                }
            }
            else
            {
                SetInfo("Search failed", "");
            }
        }

        ///<summary>
        /// update combo box items
        ///</summary>
        void UpdateQueryComboBox(string query)
        {
            // The loop runs one step past the end: a match returns early so no duplicate is added,
            // and reaching i equal to Count appends. With 11 entries, i reaches 11, the oldest at
            // index 0 is removed and the query is added, so the history tops out at 11.
            for (int i = 0; i <= Query.Items.Count; ++i)
            {
                if (i >= Query.Items.Count)
                {
                    if (i > 10)
                    {
                        Query.Items.RemoveAt(0);
                    }

                    Query.Items.Add(query);
                    return;
                }

                if (query == Query.Items[i].ToString())
                    return;
            }
        }

        #endregion

        #region query events

        ///<summary>
        /// handle query's key down event, search when enter is pressed
        ///</summary>
        private void Query_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and Ctrl+S both search; SuppressKeyPress keeps the key from reaching the combo
            // box.
            if (e.KeyCode == Keys.Return)
            {
                Search(Query.Text);
                e.SuppressKeyPress = true;
                return;
            }

            if (e.KeyCode == Keys.S && e.Modifiers == Keys.Control)
            {
                Search(Query.Text);
                e.SuppressKeyPress = true;
                return;
            }
        }

        #endregion

        #region icon functions

        ///<summary>
        /// get or create image list for icons
        ///</summary>
        ImageList Icons
        {
            get
            {
                // Created lazily because Clear disposes and nulls it; 32-bit depth keeps icon
                // transparency.
                if (icons == null)
                {
                    icons = new ImageList();
                    icons.ColorDepth = ColorDepth.Depth32Bit;
                }

                return icons;
            }
        }

        ///<summary>
        ///gets icon index for file at the given path
        ///</summary>
        ///<param name="path">file path</param>
        ///<returns>icon index</returns>
        int GetIconIndex(string path)
        {
            // Files sharing an extension share the icon fetched for the first such file.
            string extension = Path.GetExtension(path);
            int index = iconExtensions.IndexOf(extension);

            if (index < 0)
            {
                // The index is taken before both lists append, so the new image lands at it: with
                // two cached extensions, a new ".pdf" gets index 2 in both.
                index = iconExtensions.Count;
                Icon icon = ShellIcon.GetIcon(path);

                if (icon != null)
                {
                    iconExtensions.Add(extension);
                    Icons.Images.Add(icon);
                }
                else
                {
                    // A failed lookup is not cached, so ShellIcon is asked again for the next file
                    // with that extension.
                    return -1;
                }
            }

            return index;
        }

        #endregion

        private void btnIndex_Click(object sender, EventArgs e)
        {
            Program.Switch(this, Program.IndexForm);
        }

        private void Result_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && Result.SelectedItems.Count > 0)
            {
                // The menu only opens with a row selected, since its handlers read the first
                // selected item.
                ResultMenu.Show((sender as Control).PointToScreen(e.Location));
            }
        }

        private void Result_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            StartFile(GetSelectedHitPath());
        }

        private void ResultMenuOpen_Click(object sender, EventArgs e)
        {
            StartFile(GetSelectedHitPath());
        }

        private void ResultMenuOpenFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder(GetSelectedHitPath());
        }

        private void ResultMenuOpenNotepad_Click(object sender, EventArgs e)
        {
            OpenFileWithNotepad(GetSelectedHitPath());
        }

        private void ResultMenuPreview_Click(object sender, EventArgs e)
        {
            PreviewForm preview = new PreviewForm();
            // The path is mapped to a document number in the index, then the stored item for that
            // number is loaded.
            preview.CurrentItem = IndexTools.Index.GetDocumentItem(IndexTools.Index.IndexOf(GetSelectedHitPath()));
            preview.Show();
        }

        void StartFile(string path)
        {
            try
            {
                // Starting a bare path opens it with its associated program; a Win32Exception from
                // that leads to an offer to use notepad, with the error as the caption.
                Process.Start(path);
            }
            catch (Win32Exception x)
            {
                if (MessageBox.Show("Open with notepad?", x.Message, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    OpenFileWithNotepad(path);
                }
            }
        }

        static void OpenFileWithNotepad(string path)
        {
            Process.Start("notepad.exe", path);
        }

        static void OpenContainingFolder(string path)
        {
            // "/select," makes Explorer open the parent folder with the file highlighted; the
            // quotes keep a path with spaces as one argument.
            Process.Start("explorer.exe", "/select,\"" + path + "\"");
        }

        /// <summary>
        /// Position of the Path sub-item in the rows built by Search.
        /// </summary>
        const int PathItemIndex = 1;

        string GetSelectedHitPath()
        {
            return Result.SelectedItems[0].SubItems[PathItemIndex].Text;
        }

        private void LoadNotifyIcon()
        {
            // The tray menu check mirrors the saved setting.
            NotifyMenuBackgroundIndex.Checked = Program.Settings.EnableBackgroundIndexing;

            Program.Notify.DoubleClick += new EventHandler(Notify_DoubleClick);
            Program.Notify.Icon = this.Icon;
            Program.Notify.ContextMenuStrip = NotifyMenu;
            Program.Notify.Visible = true;

            // Indexing start and end swap which of "Stop indexing" and "Index now" is visible.
            IndexTools.IndexingStarted += new EventHandler(IndexTools_IndexingStarted);
            IndexTools.IndexingEnded += new EventHandler(IndexTools_IndexingEnded);
            // Re-syncs the check whenever settings are saved, including from the settings dialog.
            Program.Settings.SettingsSaving += new SettingsSavingEventHandler(Settings_SettingsSaving);
        }

        void Settings_SettingsSaving(object sender, CancelEventArgs e)
        {
            NotifyMenuBackgroundIndex.Checked = Program.Settings.EnableBackgroundIndexing;
        }

        void IndexTools_IndexingStarted(object sender, EventArgs e)
        {
            NotifyMenuStopIndexing.Visible = true;
            NotifyMenuIndexNow.Visible = false;
        }

        void IndexTools_IndexingEnded(object sender, EventArgs e)
        {
            NotifyMenuStopIndexing.Visible = false;
            NotifyMenuIndexNow.Visible = true;
        }

        private void NotifyMenuBackgroundIndex_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the item, so Checked holds the new value; Save then
            // raises SettingsSaving, which writes the same value back.
            Program.Settings.EnableBackgroundIndexing = NotifyMenuBackgroundIndex.Checked;
            Program.Settings.Save();
        }

        private void NotifyMenuIndexNow_Click(object sender, EventArgs e)
        {
            IndexTools.BeginIndexing();
        }

        private void NotifyMenuStopIndexing_Click(object sender, EventArgs e)
        {
            IndexTools.InterruptIndexing();
        }

        private void NotifyMenuIndex_Click(object sender, EventArgs e)
        {
            Program.FormVisible = true;
            // The hidden form is shown first, then the current form is switched to the index form.
            Program.Switch(Program.CurrentForm, Program.IndexForm);
        }

        private void NotifyMenuSettings_Click(object sender, EventArgs e)
        {
            Program.FormVisible = true;
            new SettingsForm().ShowDialog(Program.CurrentForm);
        }

        void Notify_DoubleClick(object sender, EventArgs e)
        {
            Program.FormVisible = true;
        }

        private void NotifyMenuSearch_Click(object sender, EventArgs e)
        {
            // If the search form is current it is just shown; otherwise it replaces whichever form
            // is current.
            if (Program.CurrentForm == Program.SearchForm)
                Program.FormVisible = true;
            else
                Program.Switch(Program.CurrentForm, Program.SearchForm);
        }

        private void NotifyMenuExit_Click(object sender, EventArgs e)
        {
            Program.Exit();
        }

        /// <summary>
        /// Extension at position n has its icon at image index n; extensions with no icon are never
        /// stored.
        /// </summary>
        List<string> iconExtensions = new List<string>();
    }
}
