/*
 * Builds a two-column table with one editor for each user-scoped property of the settings class,
 * reading each current value from Program.Settings by name. Each editor's Name is its setting's
 * name, and that name is how ok_Click finds the property type again. ok_Click first converts every
 * editor into a dictionary and only then writes and saves them all, so one bad value leaves every
 * setting untouched.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;

namespace TALVITOR.LuceneDesktop.Client
{
    /// <summary>
    /// Edits every setting, each in a control named after it: a check box for a switch, the folders
    /// one a line, a text box for the rest. OK saves them; Cancel leaves them as they were.
    /// </summary>
    public class SettingsForm : Form
    {
        /// <summary>
        /// The editors in table order. ok_Click walks this list rather than the table, so the
        /// labels are never read as values.
        /// </summary>
        readonly List<Control> editors = new List<Control>();

        public SettingsForm()
        {
            Text = "Settings";
            Width = 520;
            Height = 620;
            StartPosition = FormStartPosition.CenterParent;
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // Only properties marked with UserScopedSettingAttribute get an editor; any other
            // setting is neither shown nor saved here.
            foreach (var setting in typeof(Properties.Settings).GetProperties()
                .Where(p => p.IsDefined(typeof(UserScopedSettingAttribute), false)))
            {
                object value = Program.Settings[setting.Name];
                Control editor;
                // A bool gets a check box. A StringCollection gets one entry a line, with a null
                // collection shown as empty. Any other type is shown through Convert.ToString, so
                // an int of 120 reads "120".
                if (setting.PropertyType == typeof(bool))
                    editor = new CheckBox { Checked = (bool)value };
                else if (setting.PropertyType == typeof(StringCollection))
                    editor = new TextBox { Multiline = true, Height = 80, ScrollBars = ScrollBars.Vertical, Text = String.Join(Environment.NewLine, ((StringCollection)value ?? new StringCollection()).Cast<string>()) };
                else
                    editor = new TextBox { Text = Convert.ToString(value) };
                // ok_Click looks up Program.Settings.Properties by this name, and Controls.Find
                // can reach the editor by it.
                editor.Name = setting.Name;
                editor.Dock = DockStyle.Fill;
                editors.Add(editor);
                // With two columns, the table fills row by row, so each label sits in the first
                // column with its editor beside it.
                table.Controls.Add(new Label { Text = setting.Name, AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(editor);
            }
            // OK has no DialogResult, so it closes the form only when ok_Click sets one after
            // saving. Cancel's DialogResult closes the form without saving anything.
            Button ok = new Button { Text = "OK", Name = "OK" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(ok_Click);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            // Right-to-left flow puts the first control, Cancel, at the right edge and OK to its
            // left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(table);
            Controls.Add(buttons);
            // Enter clicks OK and Escape clicks Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        void ok_Click(object sender, EventArgs e)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            try
            {
                // Every value is converted before any is written. A text the type's converter
                // rejects, such as "abc" for an int, throws into the catch below.
                foreach (Control editor in editors)
                {
                    Type type = Program.Settings.Properties[editor.Name].PropertyType;
                    // A check box is chosen by its control type, every other editor by its
                    // setting's type.
                    if (editor is CheckBox)
                        values[editor.Name] = ((CheckBox)editor).Checked;
                    else if (type == typeof(StringCollection))
                    {
                        StringCollection lines = new StringCollection();
                        // Splitting on both CR and LF and dropping empty entries turns
                        // "/one\r\n/two\r\n" into "/one" and "/two". Blank lines vanish, but lines
                        // are not trimmed.
                        lines.AddRange(editor.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                        values[editor.Name] = lines;
                    }
                    else
                        values[editor.Name] = TypeDescriptor.GetConverter(type).ConvertFromString(editor.Text);
                }
            }
            catch (Exception x)
            {
                // A value that does not fit its setting keeps the dialog open, and nothing is saved.
                MessageBox.Show(this, x.Message, Text);
                return;
            }
            // Only now are the settings changed, and Save persists them.
            foreach (KeyValuePair<string, object> value in values)
                Program.Settings[value.Key] = value.Value;
            Program.Settings.Save();
            // This closes a dialog shown with ShowDialog and reports to its caller that the
            // settings were saved.
            DialogResult = DialogResult.OK;
        }
    }
}
