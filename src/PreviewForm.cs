/*
 * A 600 by 450 window holding one DocumentDisplay, to which CurrentItem is handed straight
 * through.
 */
using System.Windows.Forms;
using TALVITOR.LuceneDesktop.Index;

namespace TALVITOR.LuceneDesktop.Client
{
    /// <summary>
    /// A window with a document as the index holds it.
    /// </summary>
    public class PreviewForm : Form
    {
        readonly DocumentDisplay display = new DocumentDisplay { Dock = DockStyle.Fill };

        public PreviewForm()
        {
            Text = "Preview";
            Width = 600;
            Height = 450;
            Controls.Add(display);
        }

        public DocumentItem CurrentItem
        {
            get { return display.Item; }
            set
            {
                display.Item = value;
                // Null clears the display but leaves the caption as it was, since only an item
                // changes the caption.
                if (value != null)
                    Text = value.Title + " - Preview";
            }
        }
    }
}
