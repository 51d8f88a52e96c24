/*
 * Builds a fixed-size dialog, centred on the screen, that shows a scheduling plug-in's identity as
 * one labelled row per field in a two-column list with no header. The plug-in's properties are
 * read once, in the constructor, so the form does not reflect later changes. A single OK button
 * closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALLABEX.RMS.Plugin.Scheduling.Forms
{
    /// <summary>
    /// Shows a scheduling plug-in's identity: its name, version, company, description and legal notices.
    /// </summary>
    public class AboutPluginForm : Form
    {
        private readonly ListView _fields = new ListView();
        private readonly Button _okButton = new Button();

        public AboutPluginForm(ISCHPlugin plugin)
        {
            Text = "About " + plugin.DisplayName;
            ClientSize = new Size(760, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;

            _fields.View = View.Details;
            _fields.HeaderStyle = ColumnHeaderStyle.None;
            _fields.FullRowSelect = true;
            _fields.Location = new Point(12, 12);
            _fields.Size = new Size(736, 240);
            _fields.Columns.Add("Field", 130);
            _fields.Columns.Add("Value", 600);
            Add("Name", plugin.DisplayName);
            Add("Plug-in", plugin.Name);
            Add("Version", plugin.Version);
            Add("Version date", plugin.VersionDate);
            Add("Company", plugin.CompanyName);
            Add("Description", plugin.Description);
            Add("File", plugin.DLLName);
            Add("Trademarks", plugin.LegalTrademarks);
            Add("Copyright", plugin.LegalCopyright);
            Add("Comments", plugin.Comments);
            Add("Licensed to", plugin.Owner);

            _okButton.Text = "OK";
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Location = new Point(673, 262);
            // OK is both the accept and the cancel button, so Enter and Esc both close the dialog
            // with DialogResult.OK.
            AcceptButton = _okButton;
            CancelButton = _okButton;
            Controls.Add(_fields);
            Controls.Add(_okButton);
        }

        /// <summary>
        /// Adds one row: the label goes in the Field column and the plug-in's value goes in the
        /// Value sub-item.
        /// </summary>
        private void Add(string field, string value)
        {
            _fields.Items.Add(new ListViewItem(new[] { field, value }));
        }
    }
}
