/*
 * Lists every certificate found in the current-user and local-machine stores, one row per
 * certificate, and keeps each row's store path in its Tag. The list is filled when the dialog is
 * constructed. OK is enabled only while a row is selected. OK, or a double-click on a row, copies
 * that row's path into SelectedCertificatePath and into the caller's text box, and ShowDialog then
 * returns DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace RMSExchangeEWSPlugin.Configuration_Dialogs
{
    /// <summary>
    /// Lists the certificates of the certificate stores. On OK, SelectedCertificatePath holds the chosen
    /// one as "Location\Store\SerialNumber", the form X509Utils.GetCertificateFromStore reads, and the
    /// path text box shows it.
    /// </summary>
    public class SelectCertificateDialog : Form
    {
        private readonly TextBox _pathTextBox;
        private readonly ListView _certificateList = new ListView();
        private readonly Button _okButton = new Button();
        private readonly Button _cancelButton = new Button();

        /// <summary>
        /// The given text box is written only when OK is clicked; on Cancel both it and
        /// SelectedCertificatePath, which stays null, are left unchanged.
        /// </summary>
        public SelectCertificateDialog(TextBox pathTextBox)
        {
            _pathTextBox = pathTextBox;
            Text = "Select Certificate";
            ClientSize = new Size(760, 360);
            MinimizeBox = false;
            MaximizeBox = false;

            _certificateList.View = View.Details;
            _certificateList.FullRowSelect = true;
            _certificateList.MultiSelect = false;
            _certificateList.HideSelection = false;
            _certificateList.Location = new Point(12, 12);
            _certificateList.Size = new Size(736, 300);
            _certificateList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            foreach (string column in new[] { "Issued to", "Issued by", "Expires", "Store", "Serial number" })
            {
                _certificateList.Columns.Add(column, column == "Serial number" ? 200 : 130);
            }
            // MultiSelect is off, so OK is enabled exactly when a row is selected; OKButton_Click
            // relies on this when it reads SelectedItems[0].
            _certificateList.SelectedIndexChanged += delegate { _okButton.Enabled = _certificateList.SelectedItems.Count == 1; };
            // A double-click acts as OK, but only while a row is selected.
            _certificateList.DoubleClick += delegate { if (_okButton.Enabled) _okButton.PerformClick(); };

            _okButton.Text = "OK";
            _okButton.Enabled = false;
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Location = new Point(592, 322);
            _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // The button's DialogResult closes the dialog, and this handler runs before ShowDialog
            // returns, so the path is already set by then.
            _okButton.Click += OKButton_Click;
            _cancelButton.Text = "Cancel";
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Location = new Point(673, 322);
            _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            Controls.AddRange(new Control[] { _certificateList, _okButton, _cancelButton });

            ListCertificates();
        }

        public string SelectedCertificatePath { get; private set; }

        private void ListCertificates()
        {
            // Both locations are searched across every StoreName value, so a certificate held in
            // two stores appears once for each.
            foreach (StoreLocation location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                foreach (StoreName name in Enum.GetValues(typeof(StoreName)))
                {
                    var store = new X509Store(name, location);
                    try
                    {
                        // OpenExistingOnly makes opening a missing store throw instead of creating
                        // it. The catch then skips that store, and the finally still closes it.
                        store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                        foreach (X509Certificate2 certificate in store.Certificates)
                        {
                            var item = new ListViewItem(new[]
                            {
                                certificate.GetNameInfo(X509NameType.SimpleName, false),
                                certificate.GetNameInfo(X509NameType.SimpleName, true),
                                certificate.NotAfter.ToShortDateString(),
                                location + "\\" + name,
                                certificate.SerialNumber,
                            });
                            // The path is built from enum names, for example CurrentUser\My\
                            // followed by the serial number as the hexadecimal string the
                            // certificate reports.
                            item.Tag = location + "\\" + name + "\\" + certificate.SerialNumber;
                            _certificateList.Items.Add(item);
                        }
                    }
                    catch (Exception)
                    {
                        // A store that does not exist on this machine has nothing to list.
                    }
                    finally
                    {
                        store.Close();
                    }
                }
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            SelectedCertificatePath = (string)_certificateList.SelectedItems[0].Tag;
            _pathTextBox.Text = SelectedCertificatePath;
        }
    }
}
