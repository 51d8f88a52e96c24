/*
 * Runs a connection test against a web service through ExchangeAPI as soon as the dialog is first
 * displayed, and logs each step into a read-only rich text box. The two constructors choose the
 * kind of test: one logs in with user ID, password and domain, the other with a certificate looked
 * up by store path. Each constructor hooks Shown to its own handler. On success the caller's save
 * button is enabled, the caller's input boxes turn white and IsDataSaved becomes false. On failure
 * the save button is disabled, the exception chain is printed and IsDataSaved stays true. The
 * context menu copies or selects the log, or puts it in an HTML mail item.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing;
using System.Windows.Forms;

using CALLABEX.RMS.Plugin.Common.Utilities;
using ExchangeEWSPlugin;

namespace RMSExchangeEWSPlugin
{
    public class TestWebServiceDialog : Form
    {
        /// <summary>
        /// Test settings copied in by the constructors. The certificate constructor leaves user ID,
        /// password and domain empty, and the credential constructor leaves the certificate path
        /// empty.
        /// </summary>
        string _serviceAddress = string.Empty;
        string _serviceUserID = string.Empty;
        string _servicePassword = string.Empty;
        string _serviceDomain = string.Empty;
        string _mappedCertificatePath = string.Empty;
        /// <summary>
        /// The caller's button. This dialog enables it only when both login and logout finish
        /// without throwing, and disables it on any failure.
        /// </summary>
        Button _saveButton;
        /// <summary>
        /// The caller's input boxes, set to white after a successful credential test. The
        /// certificate constructor leaves this null and uses _serviceAddressTextBox instead.
        /// </summary>
        TextBox[] _fields;
        TextBox _serviceAddressTextBox;
        /// <summary>
        /// Handed to ExchangeAPI unchanged as the SSL validation failures to accept. The credential
        /// path sets it as a property; the certificate path passes it to the constructor.
        /// </summary>
        int _allowedSSLFailureFlags;
        bool _noSSLCertificateValidation;
        /// <summary>
        /// Starts true and becomes false only at the end of a successful test. A failed or aborted
        /// test leaves it true, and the public property lets the caller read it after the dialog
        /// closes.
        /// </summary>
        bool _isDataSaved = true;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.RichTextBox _statusText;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copySelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem copyAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem sendErrorToEmailToolStripMenuItem;

        /// <summary>
        /// Credential constructor. The event handlers are attached after InitializeComponent
        /// because _okButton and _statusText do not exist before that call.
        /// </summary>
        public TestWebServiceDialog(string serviceAddress, string serviceUserID, string servicePassword, string serviceDomain,
            Button saveButton, int allowedValidationFailureFlags, TextBox[] fields, bool noSSLCertificateValidation)
        {
            _serviceAddress = serviceAddress;
            _serviceUserID = serviceUserID;
            _servicePassword = servicePassword;
            _serviceDomain = serviceDomain;
            _saveButton = saveButton;
            _fields = fields;
            _allowedSSLFailureFlags = allowedValidationFailureFlags;
            _noSSLCertificateValidation = noSSLCertificateValidation;
            IsDataSaved = true;

            InitializeComponent(); 

            // Shown fires after the form is first painted, so the empty log box is already visible
            // when the blocking test starts on the UI thread.
            Shown += new EventHandler(TestWebServiceDialog_Shown);
            // The designer also attaches the empty _okButton_Click. Both handlers run, and this
            // one closes the form.
            _okButton.Click += new EventHandler(OKButton_Click);
            _statusText.KeyUp += new KeyEventHandler(_statusText_KeyUpHandler);
            _statusText.LinkClicked += new LinkClickedEventHandler(_statusText_LinkClickedHandler);
        }

        /// <summary>
        /// Certificate constructor. It wires Shown to the certificate handler, and only the single
        /// address box is affected on success.
        /// </summary>
        public TestWebServiceDialog(string serviceAddress, string mappedCertificatePath, Button saveButton,
            TextBox serviceAddressTextBox, int allowedSSLFailureFlags, bool noCertificateValidation)
        {
            _serviceAddress = serviceAddress;
            _mappedCertificatePath = mappedCertificatePath;
            _saveButton = saveButton;
            _serviceAddressTextBox = serviceAddressTextBox;
            _allowedSSLFailureFlags = allowedSSLFailureFlags;
            _noSSLCertificateValidation = noCertificateValidation;
            IsDataSaved = true;

            InitializeComponent(); 

            Shown += new EventHandler(TestWebServiceDialog_ShownCertificate);
            _okButton.Click += new EventHandler(OKButton_Click);
            _statusText.KeyUp += new KeyEventHandler(_statusText_KeyUpHandler);
            _statusText.LinkClicked += new LinkClickedEventHandler(_statusText_LinkClickedHandler);
        }

        public bool IsDataSaved
        {
            get { return _isDataSaved; }
            set { _isDataSaved = value; }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The test runs synchronously on the UI thread, so paint messages are not processed during
        /// it. The explicit Update calls force what has been logged so far onto the screen. OK
        /// stays disabled until the test ends, so the dialog cannot be closed midway.
        /// </summary>
        private void TestWebServiceDialog_Shown(object sender, EventArgs e)
        {
            _okButton.Enabled = false;

            this.Cursor = Cursors.WaitCursor;
            this.Update();

            try
            {
                _statusText.AppendText("Creating web service API ..." + System.Environment.NewLine);
                // ExchangeAPI takes the domain before the user ID, which is a different order from
                // this class's constructor arguments.
                ExchangeAPI serviceAPI = new ExchangeAPI(_serviceAddress, _serviceDomain, _serviceUserID, _servicePassword, 2000);
                serviceAPI.AllowedSSLValidatonErrors = _allowedSSLFailureFlags;
                serviceAPI.NoSSLCertificationValidation = _noSSLCertificateValidation;
                _statusText.AppendText("Web service URL:  " + _serviceAddress + System.Environment.NewLine);
                _statusText.AppendText("Web service login ID:  " + _serviceUserID + System.Environment.NewLine);
                _statusText.AppendText("Web service domain:  " + _serviceDomain + System.Environment.NewLine);
                _statusText.AppendText("Verifying Connection... Please wait..." + System.Environment.NewLine);
                _statusText.AppendText(System.Environment.NewLine);

                // try to run an operation using the credentials
                serviceAPI.Login();
                // Update paints the text appended so far. The half-second sleeps pace the steps so
                // that each line appears on its own.
                _statusText.Update();
                System.Threading.Thread.Sleep(500);
                _statusText.AppendText("Connection verified ...... ");
                // A zero-length selection at the end of the text sets the insertion format, so
                // only the "OK" appended next is green and bold. The font keeps the box's family
                // and the current selection size.
                _statusText.Select(_statusText.TextLength, 0);
                _statusText.SelectionColor = Color.Green;
                _statusText.SelectionFont = new Font(_statusText.Font.Name, _statusText.SelectionFont.Size, FontStyle.Bold);
                _statusText.AppendText("OK");
                _statusText.AppendText(System.Environment.NewLine);
                _statusText.Update();

                System.Threading.Thread.Sleep(500);
                _statusText.AppendText("Closing connection ....... ");
                _statusText.Select(_statusText.TextLength, 0);
                _statusText.SelectionColor = Color.Green;
                _statusText.SelectionFont = new Font(_statusText.Font.Name, _statusText.SelectionFont.Size, FontStyle.Bold);
                _statusText.AppendText("OK");
                _statusText.AppendText(System.Environment.NewLine);

                // Logout runs after "Closing connection ... OK" has already been written. If
                // Logout throws, that OK is followed by the error banner.
                serviceAPI.Logout();
                _statusText.Update();
                System.Threading.Thread.Sleep(500);
                _statusText.AppendText("Connection closed ........ ");
                _statusText.Select(_statusText.TextLength, 0);
                _statusText.SelectionColor = Color.Green;
                _statusText.SelectionFont = new Font(_statusText.Font.Name, _statusText.SelectionFont.Size, FontStyle.Bold);
                _statusText.AppendText("OK ");

                // Reached only when Login and Logout both returned normally.
                _saveButton.Enabled = true;

                foreach (TextBox inputBox in _fields)
                {
                    inputBox.BackColor = Color.White;
                }
                // Marks a verified configuration that the caller has not saved yet.
                IsDataSaved = false;
            }
            catch (Exception ex)
            {
                // The email handler matches this exact banner text to style it, so the two strings
                // must stay identical.
                _statusText.AppendText("=-=-=-=-=-=-=    Error    =-=-=-=-=-=-=");

                int errorLineIndex = 0;
                // AppendText leaves the caret at the end, so the current line is the banner's
                // line. When Login or Logout throws, the text before it ends in a newline, so the
                // line is just the 39-character banner and only the banner gets the red
                // background.
                errorLineIndex = _statusText.GetFirstCharIndexOfCurrentLine();
                int lineNumber = _statusText.GetLineFromCharIndex(errorLineIndex);
                string errorLine = _statusText.Lines[lineNumber];
                _statusText.Select(errorLineIndex, errorLine.Length);
                _statusText.SelectionBackColor = Color.Red;

                _statusText.AppendText(System.Environment.NewLine + System.Environment.NewLine);

                // Walks the exception chain from outermost to innermost, writing the message and
                // then the stack trace for each. For example, a wrapper with one inner exception
                // yields four lines.
                StringBuilder strError = new StringBuilder();
                while (ex != null)
                {
                    strError.AppendLine(ex.Message);
                    strError.AppendLine(ex.StackTrace);
                    ex = ex.InnerException;
                }

                _statusText.AppendText(strError.ToString());
                // Moving the caret to position 0 scrolls the view back to the top, where the URL
                // and settings lines are.
                _statusText.SelectionStart = 0;
                _statusText.ScrollToCaret();


                _saveButton.Enabled = false;
                IsDataSaved = true;
            }
            // This runs on both the success and the failure path, so OK is re-enabled only once
            // the test has finished.
            this.Cursor = Cursors.Default;
            _okButton.Enabled = true;
            this.Update();
        }

        /// <summary>
        /// Same flow as the credential handler, but it resets IsDataSaved to true at the start and
        /// logs the certificate path instead of the login and domain.
        /// </summary>
        public void TestWebServiceDialog_ShownCertificate(object sender, EventArgs evArgs)
        {
            _okButton.Enabled = false;
            IsDataSaved = true;
            this.Cursor = Cursors.WaitCursor;
            this.Update();

            try
            {
                _statusText.AppendText("Creating web service API using SSL Certificate..." + System.Environment.NewLine);
                // The lookup is inside the try block, so a certificate that cannot be found or
                // loaded is reported like a login failure and disables saving.
                X509Certificate2 userCertificate = X509Utils.GetCertificateFromStore(_mappedCertificatePath);

                ExchangeAPI serviceAPI = new ExchangeAPI(_serviceAddress, userCertificate, _allowedSSLFailureFlags, 2000);
                serviceAPI.NoSSLCertificationValidation = _noSSLCertificateValidation;
                _statusText.AppendText("SSL Certificate Path : " + _mappedCertificatePath + System.Environment.NewLine);
                _statusText.AppendText("Web service URL :  " + _serviceAddress + System.Environment.NewLine);
                _statusText.AppendText("Verifying Connection... Please wait..." + System.Environment.NewLine);
                _statusText.AppendText(System.Environment.NewLine);

                // try to run an operation using the credentials
                serviceAPI.Login();
                System.Threading.Thread.Sleep(500);
                _statusText.AppendText("Connection verified ...... ");
                _statusText.Select(_statusText.TextLength, 0);
                _statusText.SelectionColor = Color.Green;
                _statusText.SelectionFont = new Font(_statusText.Font.Name, _statusText.SelectionFont.Size, FontStyle.Bold);
                _statusText.AppendText("OK");
                _statusText.AppendText(System.Environment.NewLine);
                _statusText.Update();

                System.Threading.Thread.Sleep(500);
                _statusText.AppendText("Closing connection ....... ");
                _statusText.Select(_statusText.TextLength, 0);
                _statusText.SelectionColor = Color.Green;
                _statusText.SelectionFont = new Font(_statusText.Font.Name, _statusText.SelectionFont.Size, FontStyle.Bold);
                _statusText.AppendText("OK");
                _statusText.AppendText(System.Environment.NewLine);

                serviceAPI.Logout();
                _statusText.Update();
                System.Threading.Thread.Sleep(500);
                _statusText.AppendText("Connection closed ........ ");
                _statusText.Select(_statusText.TextLength, 0);
                _statusText.SelectionColor = Color.Green;
                _statusText.SelectionFont = new Font(_statusText.Font.Name, _statusText.SelectionFont.Size, FontStyle.Bold);
                _statusText.AppendText("OK ");

                _saveButton.Enabled = true;
                // Only the address box is reset here, because this constructor does not receive
                // _fields.
                _serviceAddressTextBox.BackColor = Color.White;
                IsDataSaved = false;
            }
            catch (Exception ex)
            {
                _statusText.AppendText("=-=-=-=-=-=-=    Error    =-=-=-=-=-=-=");

                int errorLineIndex = 0;
                errorLineIndex = _statusText.GetFirstCharIndexOfCurrentLine();
                int lineNumber = _statusText.GetLineFromCharIndex(errorLineIndex);
                string errorLine = _statusText.Lines[lineNumber];
                _statusText.Select(errorLineIndex, errorLine.Length);
                _statusText.SelectionBackColor = Color.Red;

                _statusText.AppendText(System.Environment.NewLine + System.Environment.NewLine);

                StringBuilder strError = new StringBuilder();
                while (ex != null)
                {
                    strError.AppendLine(ex.Message);
                    strError.AppendLine(ex.StackTrace);
                    ex = ex.InnerException;
                }

                _statusText.AppendText(strError.ToString());
                _statusText.SelectionStart = 0;
                _statusText.ScrollToCaret();


                _saveButton.Enabled = false;
                IsDataSaved = true;
            }

            this.Cursor = Cursors.Default;
            _okButton.Enabled = true;
            this.Update();
        }

        /// <summary>
        /// Handles Ctrl+C on key release. The empty check is needed because Clipboard.SetText
        /// throws on an empty string, so a warning is shown instead.
        /// </summary>
        private void _statusText_KeyUpHandler(Object sender, KeyEventArgs kEvArg)
        {
            if (kEvArg.Control && kEvArg.KeyCode == Keys.C)
            {
                if (!String.IsNullOrEmpty(this._statusText.SelectedText))
                {
                    System.Windows.Forms.Clipboard.SetText(this._statusText.SelectedText);
                }
                else
                {
                    MessageBox.Show("No text is currently selected.", "Info Window", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// LinkText is passed straight to Process.Start. Any exception is shown in full in a
        /// message box rather than escaping the event handler.
        /// </summary>
        private void _statusText_LinkClickedHandler(object sender, LinkClickedEventArgs linkClkEvArgs)
        {
            try
            {
                System.Diagnostics.Process.Start(linkClkEvArgs.LinkText);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The internet browser failed to start ! \nIt could be missing from the local machine . \n\n----------------------------------------------------------------------------\n\nError Stack Trace : " + ex.ToString() + "\n\n----------------------------------------------------------------------------", "Internet Browser Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void _okButton_Click(object sender, EventArgs e)
        {

        }

        private void _statusText_TextChanged(object sender, EventArgs e)
        {

        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Select All only changes the selection and copies nothing.
        /// </summary>
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._statusText.SelectAll();
        }

        /// <summary>
        /// Selects the whole log before copying, so the highlight stays visible afterwards. The
        /// warning appears only when the log is empty.
        /// </summary>
        private void copyAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._statusText.SelectAll();

            if (!String.IsNullOrEmpty(this._statusText.SelectedText))
            {
                System.Windows.Forms.Clipboard.SetText(this._statusText.SelectedText);
            }
            else
            {
                MessageBox.Show("No text is currently selected.", "Info Window", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same empty-selection guard as the Ctrl+C handler.
        /// </summary>
        private void copySelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this._statusText.SelectedText))
            {
                System.Windows.Forms.Clipboard.SetText(this._statusText.SelectedText);
            }
            else
            {
                MessageBox.Show("No text is currently selected.", "Info Window", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void _statusText_TextChanged_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selects everything first, so the whole log is sent regardless of what the user had
        /// highlighted. Any failure, including COM creation, is caught below and shown in a message
        /// box.
        /// </summary>
        private void sendErrorToEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._statusText.SelectAll();

            if (!String.IsNullOrEmpty(this._statusText.SelectedText))
            {
                try
                {
                    Microsoft.Office.Interop.Outlook.Application outlookApp = new Microsoft.Office.Interop.Outlook.Application();

                    Microsoft.Office.Interop.Outlook._MailItem outlookMailItem = (Microsoft.Office.Interop.Outlook._MailItem)outlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);

                    string selectedText = this._statusText.SelectedText;
                    // Looks in the Signatures folder under the roaming application data folder. If
                    // it is missing or holds no .htm file, the signature stays empty.
                    string signatureFolderPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Microsoft\\Signatures";
                    outlookMailItem.Subject = "RMS Configuration Wizard Results";
                    string signatureHTMLText = string.Empty;

                    DirectoryInfo outlookSignatureDirectory = new DirectoryInfo(signatureFolderPath);
                    if (outlookSignatureDirectory.Exists)
                    {
                        // Only the first .htm file that GetFiles returns is used, and any other
                        // signatures are ignored.
                        FileInfo[] outlookSignatureFiles = outlookSignatureDirectory.GetFiles("*.htm");
                        if (outlookSignatureFiles.Length > 0)
                        {
                            StreamReader streamRdr = new StreamReader(outlookSignatureFiles[0].FullName, Encoding.Default);
                            signatureHTMLText = streamRdr.ReadToEnd();
                            if (!string.IsNullOrEmpty(signatureHTMLText))
                            {
                                // Signature HTML refers to its images relatively. For "Work.htm"
                                // the base name is "Work", so "Work_files/" becomes
                                // "<folder>/Work_files/" and the images still resolve from the
                                // mail body.
                                string htmlBaseFileName = outlookSignatureFiles[0].Name.Replace(outlookSignatureFiles[0].Extension, string.Empty);
                                signatureHTMLText = signatureHTMLText.Replace((htmlBaseFileName + "_files/"), (signatureFolderPath + "/" + htmlBaseFileName + "_files/"));
                            }
                        }
                    }

                    // The header is prepended before newlines are converted, so its own <br> tags
                    // are left as they are.
                    string textToAppend = "<br>" + "<br>"
                        + "******* &nbsp;&nbsp;&nbsp;&nbsp;This message was generated by RMS Configuration Wizard on : &nbsp;"
                        + DateTime.Now.ToString("MMM dd, yyyy - HH:mm:ss") + " &nbsp;&nbsp;&nbsp;&nbsp;*******"
                        + "<br>" + "<br>";

                    selectedText = textToAppend + selectedText;
                    // The log text uses "\n" line breaks, so each log line becomes an HTML break
                    // in the body.
                    selectedText = selectedText.Replace("\n", "<br>");
                    // Must match the banner written by the Shown handlers exactly, or the error
                    // line is not highlighted.
                    selectedText = selectedText.Replace("=-=-=-=-=-=-=    Error    =-=-=-=-=-=-=",
                        "<span style=\"background-color:#D2263A;font-size:13pt;\">=-=-=-=-=-=-= &nbsp;&nbsp;&nbsp Error &nbsp;&nbsp;&nbsp =-=-=-=-=-=-=</span>");

                    outlookMailItem.HTMLBody = selectedText + "<br>" + "<br>"
                        + "<span style=\"font-size:12pt;\">********************************** &nbsp;&nbsp;&nbsp;&nbsp;&nbsp; End of Message &nbsp;&nbsp;&nbsp;&nbsp;&nbsp; ***********************************</span>"
                        + "<br>" + "<br>" + signatureHTMLText;

                    // Passing true shows the mail item modally, so this call returns only when the
                    // item's window closes.
                    outlookMailItem.Display(true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Outlook failed to start ! \nIt could be missing from the local machine . \n\n----------------------------------------------------------------------------\n\nError Stack Trace : " + ex.ToString() + "\n\n----------------------------------------------------------------------------", "Outlook Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("No text is currently selected.", "Info Window", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container, which owns the context menu. The caller's
            // controls passed into the constructors are not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK starts disabled and becomes the AcceptButton, so Enter closes the dialog only after a
        /// test finishes. The log box is read-only, does not wrap, and uses a monospaced font so
        /// the dotted step labels line up in columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._okButton = new System.Windows.Forms.Button();
            this._statusText = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copySelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.copyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.sendErrorToEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            this._okButton.Enabled = false;
            this._okButton.Location = new System.Drawing.Point(317, 245);
            this._okButton.Margin = new System.Windows.Forms.Padding(4);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(100, 28);
            this._okButton.TabIndex = 1;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // _statusText
            // 
            this._statusText.ContextMenuStrip = this.contextMenuStrip1;
            this._statusText.Font = new System.Drawing.Font("Courier New", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._statusText.Location = new System.Drawing.Point(12, 12);
            this._statusText.Name = "_statusText";
            this._statusText.ReadOnly = true;
            this._statusText.Size = new System.Drawing.Size(704, 226);
            this._statusText.TabIndex = 2;
            this._statusText.Text = "";
            this._statusText.WordWrap = false;
            this._statusText.TextChanged += new System.EventHandler(this._statusText_TextChanged_1);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copySelectedToolStripMenuItem,
            this.toolStripSeparator1,
            this.copyAllToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.toolStripSeparator2,
            this.sendErrorToEmailToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(323, 128);
            // 
            // copySelectedToolStripMenuItem
            // 
            this.copySelectedToolStripMenuItem.Name = "copySelectedToolStripMenuItem";
            this.copySelectedToolStripMenuItem.Size = new System.Drawing.Size(322, 28);
            this.copySelectedToolStripMenuItem.Text = "Copy Selected";
            this.copySelectedToolStripMenuItem.Click += new System.EventHandler(this.copySelectedToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(319, 6);
            // 
            // copyAllToolStripMenuItem
            // 
            this.copyAllToolStripMenuItem.Name = "copyAllToolStripMenuItem";
            this.copyAllToolStripMenuItem.Size = new System.Drawing.Size(322, 28);
            this.copyAllToolStripMenuItem.Text = "Copy All";
            this.copyAllToolStripMenuItem.Click += new System.EventHandler(this.copyAllToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(322, 28);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(319, 6);
            // 
            // sendErrorToEmailToolStripMenuItem
            // 
            this.sendErrorToEmailToolStripMenuItem.Name = "sendErrorToEmailToolStripMenuItem";
            this.sendErrorToEmailToolStripMenuItem.Size = new System.Drawing.Size(322, 28);
            this.sendErrorToEmailToolStripMenuItem.Text = "Send Content To Outlook";
            this.sendErrorToEmailToolStripMenuItem.Click += new System.EventHandler(this.sendErrorToEmailToolStripMenuItem_Click);
            // 
            // TestWebServiceDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(728, 285);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._statusText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestWebServiceDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Test Web Service Parameters";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
