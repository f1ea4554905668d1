namespace TALVITOR.LuceneDesktop.Client {
    partial class SearchForm {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchForm));
            this.Status = new System.Windows.Forms.StatusStrip();
            this.StatusSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusTask = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.Query = new System.Windows.Forms.ComboBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnIndex = new System.Windows.Forms.Button();
            this.Result = new System.Windows.Forms.ListView();
            this.ResultIcon = new System.Windows.Forms.ColumnHeader();
            this.ResultPath = new System.Windows.Forms.ColumnHeader();
            this.ResultTitle = new System.Windows.Forms.ColumnHeader();
            this.ResultAuthor = new System.Windows.Forms.ColumnHeader();
            this.ResultChanged = new System.Windows.Forms.ColumnHeader();
            this.ResultSize = new System.Windows.Forms.ColumnHeader();
            this.ResultRank = new System.Windows.Forms.ColumnHeader();
            this.ResultMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ResultMenuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.ResultMenuOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ResultMenuOpenNotepad = new System.Windows.Forms.ToolStripMenuItem();
            this.ResultMenuPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.NotifyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.NotifyMenuBackgroundIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.NotifyMenuIndexNow = new System.Windows.Forms.ToolStripMenuItem();
            this.NotifyMenuStopIndexing = new System.Windows.Forms.ToolStripMenuItem();
            this.NotifyMenuIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.NotifyMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.NotifyMenuSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.NotifyMenuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.NotifyMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.Status.SuspendLayout();
            this.panel1.SuspendLayout();
            this.ResultMenu.SuspendLayout();
            this.NotifyMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // Status
            // 
            this.Status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusSize,
            this.StatusTask,
            this.StatusInfo});
            this.Status.Location = new System.Drawing.Point(0, 391);
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(632, 22);
            this.Status.TabIndex = 0;
            this.Status.Text = "Status";
            // 
            // StatusSize
            // 
            this.StatusSize.Name = "StatusSize";
            this.StatusSize.Size = new System.Drawing.Size(26, 17);
            this.StatusSize.Text = "Size";
            // 
            // StatusTask
            // 
            this.StatusTask.Name = "StatusTask";
            this.StatusTask.Size = new System.Drawing.Size(29, 17);
            this.StatusTask.Text = "Task";
            // 
            // StatusInfo
            // 
            this.StatusInfo.Name = "StatusInfo";
            this.StatusInfo.Size = new System.Drawing.Size(27, 17);
            this.StatusInfo.Text = "Info";
            // 
            // Query
            // 
            this.Query.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Query.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.Query.FormattingEnabled = true;
            this.Query.Location = new System.Drawing.Point(3, 3);
            this.Query.Name = "Query";
            this.Query.Size = new System.Drawing.Size(565, 21);
            this.Query.TabIndex = 1;
            this.Query.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Query_KeyDown);
            // 
            // btnSearch
            // 
            this.btnSearch.AccessibleName = "Search";
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.Image = global::TALVITOR.LuceneDesktop.Client.Properties.Resources.SearchLarge;
            this.btnSearch.Location = new System.Drawing.Point(570, 0);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(37, 37);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Query);
            this.panel1.Controls.Add(this.btnIndex);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(632, 38);
            this.panel1.TabIndex = 3;
            // 
            // btnIndex
            // 
            this.btnIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIndex.FlatAppearance.BorderSize = 0;
            this.btnIndex.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIndex.Image = ((System.Drawing.Image)(resources.GetObject("btnIndex.Image")));
            this.btnIndex.Location = new System.Drawing.Point(608, 1);
            this.btnIndex.Name = "btnIndex";
            this.btnIndex.Size = new System.Drawing.Size(21, 21);
            this.btnIndex.TabIndex = 3;
            this.btnIndex.UseVisualStyleBackColor = true;
            this.btnIndex.Click += new System.EventHandler(this.btnIndex_Click);
            // 
            // Result
            // 
            this.Result.AllowColumnReorder = true;
            this.Result.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Result.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ResultIcon,
            this.ResultPath,
            this.ResultTitle,
            this.ResultAuthor,
            this.ResultChanged,
            this.ResultSize,
            this.ResultRank});
            this.Result.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Result.FullRowSelect = true;
            this.Result.Location = new System.Drawing.Point(0, 38);
            this.Result.MultiSelect = false;
            this.Result.Name = "Result";
            this.Result.Size = new System.Drawing.Size(632, 353);
            this.Result.TabIndex = 4;
            this.Result.UseCompatibleStateImageBehavior = false;
            this.Result.View = System.Windows.Forms.View.Details;
            this.Result.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Result_MouseDoubleClick);
            this.Result.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Result_MouseUp);
            // 
            // ResultIcon
            // 
            this.ResultIcon.Text = "";
            this.ResultIcon.Width = 20;
            // 
            // ResultPath
            // 
            this.ResultPath.DisplayIndex = 6;
            this.ResultPath.Text = "Path";
            this.ResultPath.Width = 160;
            // 
            // ResultTitle
            // 
            this.ResultTitle.DisplayIndex = 1;
            this.ResultTitle.Text = "Title";
            this.ResultTitle.Width = 160;
            // 
            // ResultAuthor
            // 
            this.ResultAuthor.DisplayIndex = 2;
            this.ResultAuthor.Text = "Author";
            this.ResultAuthor.Width = 100;
            // 
            // ResultChanged
            // 
            this.ResultChanged.DisplayIndex = 3;
            this.ResultChanged.Text = "Changed";
            this.ResultChanged.Width = 80;
            // 
            // ResultSize
            // 
            this.ResultSize.DisplayIndex = 4;
            this.ResultSize.Text = "Size";
            this.ResultSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ResultRank
            // 
            this.ResultRank.DisplayIndex = 5;
            this.ResultRank.Text = "Rank";
            this.ResultRank.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ResultRank.Width = 40;
            // 
            // ResultMenu
            // 
            this.ResultMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ResultMenuOpen,
            this.ResultMenuOpenFolder,
            this.ResultMenuOpenNotepad,
            this.ResultMenuPreview});
            this.ResultMenu.Name = "ResultMenu";
            this.ResultMenu.Size = new System.Drawing.Size(167, 92);
            // 
            // ResultMenuOpen
            // 
            this.ResultMenuOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ResultMenuOpen.Name = "ResultMenuOpen";
            this.ResultMenuOpen.Size = new System.Drawing.Size(166, 22);
            this.ResultMenuOpen.Text = "&Open";
            this.ResultMenuOpen.Click += new System.EventHandler(this.ResultMenuOpen_Click);
            // 
            // ResultMenuOpenFolder
            // 
            this.ResultMenuOpenFolder.Name = "ResultMenuOpenFolder";
            this.ResultMenuOpenFolder.Size = new System.Drawing.Size(166, 22);
            this.ResultMenuOpenFolder.Text = "Open &folder";
            this.ResultMenuOpenFolder.Click += new System.EventHandler(this.ResultMenuOpenFolder_Click);
            // 
            // ResultMenuOpenNotepad
            // 
            this.ResultMenuOpenNotepad.Name = "ResultMenuOpenNotepad";
            this.ResultMenuOpenNotepad.Size = new System.Drawing.Size(166, 22);
            this.ResultMenuOpenNotepad.Text = "Open with &notepad";
            this.ResultMenuOpenNotepad.Click += new System.EventHandler(this.ResultMenuOpenNotepad_Click);
            // 
            // ResultMenuPreview
            // 
            this.ResultMenuPreview.Name = "ResultMenuPreview";
            this.ResultMenuPreview.Size = new System.Drawing.Size(166, 22);
            this.ResultMenuPreview.Text = "&Preview";
            this.ResultMenuPreview.Click += new System.EventHandler(this.ResultMenuPreview_Click);
            // 
            // NotifyMenu
            // 
            this.NotifyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NotifyMenuBackgroundIndex,
            this.NotifyMenuIndexNow,
            this.NotifyMenuStopIndexing,
            this.NotifyMenuIndex,
            this.NotifyMenuSeparator,
            this.NotifyMenuSearch,
            this.NotifyMenuSettings,
            this.NotifyMenuExit});
            this.NotifyMenu.Name = "NotifyMenu";
            this.NotifyMenu.Size = new System.Drawing.Size(174, 186);
            // 
            // NotifyMenuBackgroundIndex
            // 
            this.NotifyMenuBackgroundIndex.Checked = true;
            this.NotifyMenuBackgroundIndex.CheckOnClick = true;
            this.NotifyMenuBackgroundIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.NotifyMenuBackgroundIndex.Name = "NotifyMenuBackgroundIndex";
            this.NotifyMenuBackgroundIndex.Size = new System.Drawing.Size(173, 22);
            this.NotifyMenuBackgroundIndex.Text = "&Background indexing";
            this.NotifyMenuBackgroundIndex.Click += new System.EventHandler(this.NotifyMenuBackgroundIndex_Click);
            // 
            // NotifyMenuIndexNow
            // 
            this.NotifyMenuIndexNow.Name = "NotifyMenuIndexNow";
            this.NotifyMenuIndexNow.Size = new System.Drawing.Size(173, 22);
            this.NotifyMenuIndexNow.Text = "Index &now";
            this.NotifyMenuIndexNow.Click += new System.EventHandler(this.NotifyMenuIndexNow_Click);
            // 
            // NotifyMenuStopIndexing
            // 
            this.NotifyMenuStopIndexing.Name = "NotifyMenuStopIndexing";
            this.NotifyMenuStopIndexing.Size = new System.Drawing.Size(173, 22);
            this.NotifyMenuStopIndexing.Text = "Sto&p indexing";
            this.NotifyMenuStopIndexing.Visible = false;
            this.NotifyMenuStopIndexing.Click += new System.EventHandler(this.NotifyMenuStopIndexing_Click);
            // 
            // NotifyMenuIndex
            // 
            this.NotifyMenuIndex.Name = "NotifyMenuIndex";
            this.NotifyMenuIndex.Size = new System.Drawing.Size(173, 22);
            this.NotifyMenuIndex.Text = "&Index panel...";
            this.NotifyMenuIndex.Visible = false;
            this.NotifyMenuIndex.Click += new System.EventHandler(this.NotifyMenuIndex_Click);
            // 
            // NotifyMenuSeparator
            // 
            this.NotifyMenuSeparator.Name = "NotifyMenuSeparator";
            this.NotifyMenuSeparator.Size = new System.Drawing.Size(170, 6);
            // 
            // NotifyMenuSearch
            // 
            this.NotifyMenuSearch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.NotifyMenuSearch.Name = "NotifyMenuSearch";
            this.NotifyMenuSearch.Size = new System.Drawing.Size(173, 22);
            this.NotifyMenuSearch.Text = "&Search...";
            this.NotifyMenuSearch.Click += new System.EventHandler(this.NotifyMenuSearch_Click);
            // 
            // NotifyMenuSettings
            // 
            this.NotifyMenuSettings.Name = "NotifyMenuSettings";
            this.NotifyMenuSettings.Size = new System.Drawing.Size(173, 22);
            this.NotifyMenuSettings.Text = "Se&ttings...";
            this.NotifyMenuSettings.Click += new System.EventHandler(this.NotifyMenuSettings_Click);
            // 
            // NotifyMenuExit
            // 
            this.NotifyMenuExit.Name = "NotifyMenuExit";
            this.NotifyMenuExit.Size = new System.Drawing.Size(173, 22);
            this.NotifyMenuExit.Text = "&Exit";
            this.NotifyMenuExit.Click += new System.EventHandler(this.NotifyMenuExit_Click);
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 413);
            this.Controls.Add(this.Result);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Status);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "SearchForm";
            this.Text = "Search";
            this.Status.ResumeLayout(false);
            this.Status.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResultMenu.ResumeLayout(false);
            this.NotifyMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip Status;
        private System.Windows.Forms.ToolStripStatusLabel StatusSize;
        private System.Windows.Forms.ToolStripStatusLabel StatusTask;
        private System.Windows.Forms.ToolStripStatusLabel StatusInfo;
        private System.Windows.Forms.ComboBox Query;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView Result;
        private System.Windows.Forms.ColumnHeader ResultPath;
        private System.Windows.Forms.ColumnHeader ResultTitle;
        private System.Windows.Forms.ColumnHeader ResultSize;
        private System.Windows.Forms.ColumnHeader ResultRank;
        private System.Windows.Forms.ColumnHeader ResultChanged;
        private System.Windows.Forms.ColumnHeader ResultAuthor;
        private System.Windows.Forms.ImageList icons;
        private System.Windows.Forms.Button btnIndex;
        private System.Windows.Forms.ContextMenuStrip ResultMenu;
        private System.Windows.Forms.ToolStripMenuItem ResultMenuOpen;
        private System.Windows.Forms.ToolStripMenuItem ResultMenuOpenFolder;
        private System.Windows.Forms.ToolStripMenuItem ResultMenuOpenNotepad;
        private System.Windows.Forms.ToolStripMenuItem ResultMenuPreview;
        private System.Windows.Forms.ContextMenuStrip NotifyMenu;
        private System.Windows.Forms.ToolStripMenuItem NotifyMenuSearch;
        private System.Windows.Forms.ToolStripMenuItem NotifyMenuIndex;
        private System.Windows.Forms.ToolStripSeparator NotifyMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem NotifyMenuBackgroundIndex;
        private System.Windows.Forms.ToolStripMenuItem NotifyMenuSettings;
        private System.Windows.Forms.ToolStripMenuItem NotifyMenuIndexNow;
        private System.Windows.Forms.ToolStripMenuItem NotifyMenuExit;
        private System.Windows.Forms.ColumnHeader ResultIcon;
        private System.Windows.Forms.ToolStripMenuItem NotifyMenuStopIndexing;
    }
}
