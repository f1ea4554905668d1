/*
 * Shows one DocumentItem as read-only text in a scrollable box that fills the control. Setting
 * Item rewrites the whole text, and null empties it.
 */
using System;
using System.Windows.Forms;
using TALVITOR.LuceneDesktop.Index;

namespace TALVITOR.LuceneDesktop.Client
{
    /// <summary>
    /// Shows a document of the index: its fields, then its text where the index stores it.
    /// </summary>
    public class DocumentDisplay : UserControl
    {
        readonly TextBox display = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        DocumentItem item;

        public DocumentDisplay()
        {
            Controls.Add(display);
        }

        public DocumentItem Item
        {
            get { return item; }
            set
            {
                item = value;
                // {0} is the line break, so each field gets its own line, then a blank line, then
                // Text. Where the index did not store the text, Text is null and nothing follows
                // the blank line.
                display.Text = value == null ? "" : String.Format("Path: {1}{0}Title: {2}{0}Author: {3}{0}Changed: {4}{0}Size: {5}{0}{0}{6}",
                    Environment.NewLine, value.Path, value.Title, value.Author, value.LastWriteTime,
                    Program.FormatFileSize(value.Length), value.Text);
            }
        }
    }
}
