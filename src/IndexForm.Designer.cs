namespace TALVITOR.LuceneDesktop.Client
{
    partial class IndexForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexForm));
            this.btnIndex = new System.Windows.Forms.Button();
            this.Status = new System.Windows.Forms.StatusStrip();
            this.StatusSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusTask = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.nudDocNumber = new System.Windows.Forms.NumericUpDown();
            this.gbDocuments = new System.Windows.Forms.GroupBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.Status.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDocNumber)).BeginInit();
            this.gbDocuments.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnIndex
            // 
            this.btnIndex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIndex.FlatAppearance.BorderSize = 0;
            this.btnIndex.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnIndex.Location = new System.Drawing.Point(537, 1);
            this.btnIndex.Name = "btnIndex";
            this.btnIndex.Size = new System.Drawing.Size(65, 21);
            this.btnIndex.TabIndex = 0;
            this.btnIndex.Text = "&Index now";
            this.btnIndex.UseVisualStyleBackColor = true;
            this.btnIndex.Click += new System.EventHandler(this.btnIndex_Click);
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
            this.Status.TabIndex = 1;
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
            // nudDocNumber
            // 
            this.nudDocNumber.Location = new System.Drawing.Point(78, 12);
            this.nudDocNumber.Name = "nudDocNumber";
            this.nudDocNumber.Size = new System.Drawing.Size(61, 20);
            this.nudDocNumber.TabIndex = 2;
            this.nudDocNumber.ValueChanged += new System.EventHandler(this.nudDocNumber_ValueChanged);
            // 
            // gbDocuments
            // 
            this.gbDocuments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDocuments.Controls.Add(this.btnDelete);
            this.gbDocuments.Controls.Add(this.label1);
            this.gbDocuments.Controls.Add(this.nudDocNumber);
            this.gbDocuments.Location = new System.Drawing.Point(3, 37);
            this.gbDocuments.Name = "gbDocuments";
            this.gbDocuments.Size = new System.Drawing.Size(625, 350);
            this.gbDocuments.TabIndex = 3;
            this.gbDocuments.TabStop = false;
            this.gbDocuments.Text = "Documents";
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.Location = new System.Drawing.Point(145, 12);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 21);
            this.btnDelete.TabIndex = 0;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Document #";
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Enabled = false;
            this.btnStop.FlatAppearance.BorderSize = 0;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Location = new System.Drawing.Point(494, 1);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(37, 21);
            this.btnStop.TabIndex = 0;
            this.btnStop.Text = "Sto&p";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.btnSettings);
            this.panel1.Controls.Add(this.btnStop);
            this.panel1.Controls.Add(this.btnIndex);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(632, 24);
            this.panel1.TabIndex = 6;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.Location = new System.Drawing.Point(608, 1);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(21, 21);
            this.btnSearch.TabIndex = 0;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.FlatAppearance.BorderSize = 0;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettings.Location = new System.Drawing.Point(0, 1);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(72, 21);
            this.btnSettings.TabIndex = 0;
            this.btnSettings.Text = "Se&ttings...";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // IndexForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 413);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gbDocuments);
            this.Controls.Add(this.Status);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "IndexForm";
            this.Text = "Index";
            this.Status.ResumeLayout(false);
            this.Status.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDocNumber)).EndInit();
            this.gbDocuments.ResumeLayout(false);
            this.gbDocuments.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnIndex;
        private System.Windows.Forms.StatusStrip Status;
        private System.Windows.Forms.ToolStripStatusLabel StatusSize;
        private System.Windows.Forms.ToolStripStatusLabel StatusTask;
        private System.Windows.Forms.ToolStripStatusLabel StatusInfo;
        private System.Windows.Forms.NumericUpDown nudDocNumber;
        private System.Windows.Forms.GroupBox gbDocuments;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSettings;
    }
}
