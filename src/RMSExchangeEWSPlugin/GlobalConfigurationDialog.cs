using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using log4net;
using log4net.Config;
using CALLABEX.RMS.Plugin.Scheduling;
using System.Text;
using CALLABEX.RMS.Plugin.Common;
using RMSExchangeEWSPlugin.Configuration_Dialogs;

namespace RMSExchangeEWSPlugin
{
    // Disable CS1591 : "Missing XML Documentation for public visible type or member"
#pragma warning disable 1591
    public partial class GlobalConfigurationDialog : System.Windows.Forms.Form
    {
        private SCHPlugin _plugin;
        private RMSPluginHost _pluginHost;
        private PluginSettings _pluginSettings;
        /// <summary>
        /// Each flag is true when its area has no unsaved change. The web service, blackout and
        /// sync-delay areas are saved by separate buttons.
        /// </summary>
        private bool isDataSavedWebServiceTab = true;
        private bool isDataSavedBlackoutTab = true;
        private bool isDataSavedSyncDelay = true;

        public GlobalConfigurationDialog(RMSPluginHost pluginHostObject, SCHPlugin pluginObject)
        {
            // Any exception during setup is shown in a message box and is not thrown to the
            // caller.
            try
            {
                InitializeComponent();
                this.Load += new EventHandler(GlobalConfigurationDialog_Load);
                this.FormClosing += new FormClosingEventHandler(OnClosingEventHandler);
                this._syncDelayNumeric.TextChanged += new EventHandler(syncDelayNumeric_TextChanged);
                // This is subscribed on the form, not on the numeric control. Wheel events that
                // the form raises therefore step the sync delay no matter which control the
                // pointer is over.
                this.MouseWheel += new MouseEventHandler(syncDelayNumeric_MouseWheel);
                this._syncDelayNumeric.UpButtonClicked += new EventHandler(_syncDelayNumeric_UpButonClicked);
                this._syncDelayNumeric.DownButtonClicked += new EventHandler(_syncDelayNumeric_DownButonClicked);
                _pluginHost = pluginHostObject;
                _plugin = pluginObject;
                // The settings are created here but read only in the Load handler.
                _pluginSettings = new PluginSettings(_pluginHost);
                // Toltip initialization
                toolTip = new ToolTip();
                toolTip.ShowAlways = true;
                toolTip.InitialDelay = 100;
                toolTip.ToolTipIcon = ToolTipIcon.Warning;
                toolTip.ToolTipTitle = "No checkbox selection";
                // Register CheckedChanged event handler for each of the Radio buttons and Checkboxes of Certificate Option panel.
                foreach (Control outerCtrl in this.wsCertificateValidationOptionPanel.Controls)
                {
                    // Only RadioButtons directly inside a TableLayoutPanel, and CheckBoxes inside
                    // a FlowLayoutPanel within it, are wired. Controls nested any other way do not
                    // mark the tab unsaved.
                    if (outerCtrl is TableLayoutPanel)
                    {
                        foreach (Control innerCtrl in outerCtrl.Controls)
                        {
                            // For the Radio buttons.
                            if (innerCtrl is RadioButton)
                            {
                                RadioButton radioButton = (RadioButton)innerCtrl;
                                radioButton.CheckedChanged += new EventHandler(ControlCheckedChanged);
                            }
                            // For the Checkbox which is inside the panel that also contains the radio button
                            else if (innerCtrl is FlowLayoutPanel)
                            {
                                foreach (Control c in innerCtrl.Controls)
                                {
                                    if (c is CheckBox)
                                    {
                                        CheckBox chkBox = (CheckBox)c;
                                        chkBox.CheckedChanged += new EventHandler(ControlCheckedChanged);
                                    }
                                }
                            }
                        }
                    }
                }

                this._webServiceURLText.TextChanged += new EventHandler(this.TextBox_TextChangedHandler);
                this._webServiceLoginIDText.TextChanged += new EventHandler(this.TextBox_TextChangedHandler);
                this._webServicePasswordText.TextChanged += new EventHandler(this.TextBox_TextChangedHandler);
                this._webServiceDomainText.TextChanged += new EventHandler(this.TextBox_TextChangedHandler);
                this.wsCertificateValidationOptionPanel.MouseEnter += new EventHandler(this.WSCertificateValidationOptionPanel_MouseEvent);
                this.wsCertificateValidationOptionPanel.MouseLeave += new EventHandler(this.WSCertificateValidationOptionPanel_MouseEvent);
                // The designer already subscribes _testWebserviceConfigurationButton_Click to this
                // button. Handlers run in subscription order, so the save label is hidden before
                // the test dialog opens.
                this._testWebserviceConfigurationButton.Click += new EventHandler(this.TestWebservice);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.ToString(), "Plugin Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }




        // Event for On Closing
        public void OnClosingEventHandler(object sender, CancelEventArgs ev)
        {
            // This check and its message are duplicated in executeOnCloseEvent, so a change to one
            // should be made in both. The blackout and sync-delay flags both belong to the Options
            // tab and share one message line.
            if (!isDataSavedBlackoutTab || !isDataSavedWebServiceTab || !isDataSavedSyncDelay)
            {
                StringBuilder stringBuilder = new StringBuilder();

                if (!isDataSavedWebServiceTab)
                {
                    stringBuilder.Append("There are unsaved changes in Web Service Configuration tab !\n");
                }

                if (!isDataSavedBlackoutTab || !isDataSavedSyncDelay)
                {
                    stringBuilder.Append("There are unsaved changes in Synchronization Options tab !\n");
                }
                
                stringBuilder.Append("\nDo you wish to return and save these changes ?");
               
                // Displays the MessageBox.
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                DialogResult dialogResult = MessageBox.Show(stringBuilder.ToString(), "Unsaved Data Warning",
                                                            MessageBoxButtons.YesNo,
                                                            MessageBoxIcon.Exclamation);
                if (dialogResult == DialogResult.Yes)
                {
                    // When both tabs have unsaved changes, the web service tab is shown first.
                    if (!isDataSavedWebServiceTab)
                    {
                        _configurationTabControl.SelectedTab = _webServiceTab;
                    }
                    else if (!isDataSavedBlackoutTab || !isDataSavedSyncDelay)
                    {
                        _configurationTabControl.SelectedTab = _blackoutTab;
                    }
                    // Answering Yes cancels the close. Answering No lets it continue with the
                    // flags unchanged.
                    ev.Cancel = true;
                    this.Activate();
                    return;
                }
            }
        }

        public void TextBox_TextChangedHandler(object sender, EventArgs ev)
        {
            TextBox textBox = (TextBox)sender;
            textBox.BackColor = System.Drawing.ColorTranslator.FromHtml("#D1F0FF");
            // Any edit disables Save until a new test. The designer also starts the button
            // disabled, and Enter activates it as the AcceptButton only while it is enabled.
            _okSaveButton.Enabled = false;

            // Hiding the data saved label for web service tab as change occured on this tab !
            saveStatusLabelWebService.Hide();
            isDataSavedWebServiceTab = false;
        }

        //Normally the ToolTip is shown on control mouse over event.
        //In this case, the tooltip will be shown when the panel contained is mouse enter and leave.
        //This is done so as to ensure that the tooltip does not inadvertently get triggered when the user simply clicks the radio button.
        //(i.e. awaiting user to select the checkbox item for validation failures allowed).
        public void WSCertificateValidationOptionPanel_MouseEvent(object sender, EventArgs evArgs)
        {
            if (wsCertificateValidationOptionPanel.Enabled)
            {
                /*  No controls are searched outside this form. Hence last argument supplied is true ! */
                Control[] cArray = this.Controls.Find("_allowInvalidCertificatesRadioButton", true);
                if (cArray.Length == 1 && cArray[0] is RadioButton)
                {
                    RadioButton radioButton = (RadioButton)cArray[0];

                    // Checking if the tooltip for validation failure has to shown .
                    // This is done only if allow validation failure is selected and none of the check box items are selected.
                    if (radioButton.Checked && wsCertificateValidationOptionPanel.AllowedValidationFailureFlags == 0)
                    {
                        // Position the tooltip to show in the middle/near the check box item.
                        toolTip.Show("Please select at least one checkbox to test the service !", wsCertificateValidationOptionPanel,
                            (((wsCertificateValidationOptionPanel.Width) / 10)), wsCertificateValidationOptionPanel.Height / 2, 5000);
                    }
                }
            }
        }

        public void ControlCheckedChanged(object sender, EventArgs ev)
        {
            // Radio button checked change handler
            if (sender is RadioButton)
            {
                RadioButton rdButton = (RadioButton)sender;
                // These names must match controls inside CertificateValidationOptionsPanel. If a
                // control is renamed, its branch silently stops running.
                if (rdButton.Name.Equals("_allowInvalidCertificatesRadioButton"))
                {
                    // The test group is enabled only while at least one allowed failure is ticked.
                    // With none ticked, a test could not accept any invalid certificate.
                    if (this.wsCertificateValidationOptionPanel.AllowedValidationFailureFlags == 0)
                    {
                        testServerGroupBox.Enabled = false;
                        // Tooltip to warn user for selecting checkbox item so as to allow validation failure.
                        toolTip.Show("Please select at least one checkbox to test the service !", wsCertificateValidationOptionPanel,
                                    (((wsCertificateValidationOptionPanel.Width) / 10)), wsCertificateValidationOptionPanel.Height / 2, 5000);
                    }
                    else if (this.wsCertificateValidationOptionPanel.AllowedValidationFailureFlags > 0)
                    {
                        testServerGroupBox.Enabled = true;
                        toolTip.Hide(wsCertificateValidationOptionPanel);
                    }
                }
                else if (rdButton.Name.Equals("_enforceStrictCertificateValidationRadioButton"))
                {
                    testServerGroupBox.Enabled = true;
                    // Active means the tooltip is enabled, not that it is currently visible.
                    if (toolTip.Active)
                    {
                        toolTip.Hide(wsCertificateValidationOptionPanel);
                    }
                }
                else if (rdButton.Name.Equals("_noSSLValidationRadioButton"))
                {
                    testServerGroupBox.Enabled = true;
                    if (toolTip.Active)
                    {
                        toolTip.Hide(wsCertificateValidationOptionPanel);
                    }
                }
            }
            // Check box checked change handler
            else if (sender is CheckBox)
            {
                if (this.wsCertificateValidationOptionPanel.AllowedValidationFailureFlags == 0)
                {
                    testServerGroupBox.Enabled = false;
                    // Tooltip to warn user for selecting checkbox item so as to allow validation failure.
                    toolTip.Show("Please select at least one checkbox to test the service !", wsCertificateValidationOptionPanel,
                                (((wsCertificateValidationOptionPanel.Width) / 10)), wsCertificateValidationOptionPanel.Height / 2, 5000);
                }
                else if (this.wsCertificateValidationOptionPanel.AllowedValidationFailureFlags > 0)
                {
                    testServerGroupBox.Enabled = true;
                    toolTip.Hide(wsCertificateValidationOptionPanel);
                }
            }

            // Disabling the save button when certificate settings change !
            _okSaveButton.Enabled = false;

            // Hiding the data saved label for web service tab as change occured on this tab !
            saveStatusLabelWebService.Hide();
            isDataSavedWebServiceTab = false;
        }

        private void TestWebservice(object sender, EventArgs e)
        {
            int flags = 0;

            //Checking if certification validation should be ignored.
            bool noSSLValidationSelected = wsCertificateValidationOptionPanel.NoCertificateValidation;

            // Failure flags are forwarded only in allow-invalid mode; in every other mode the test
            // gets 0.
            if (this.wsCertificateValidationOptionPanel.AllowInvalidCertificates)
            {
                flags = wsCertificateValidationOptionPanel.AllowedValidationFailureFlags;
            }

            // If neither radio is checked, no test runs and the saved flag is left as it was.
            if (this.useWinLogonRadioBtn.Checked)
            {
                //Using Directory Account using WindowsLogon button)
                TestWebServiceDialog testWebServiceDialog = new TestWebServiceDialog(_webServiceURLText.Text, _webServiceLoginIDText.Text, _webServicePasswordText.Text,
                                                                _webServiceDomainText.Text, _okSaveButton, flags,
                                                                new TextBox[] { _webServiceURLText, _webServiceLoginIDText, _webServicePasswordText, _webServiceDomainText },
                                                                noSSLValidationSelected);
                testWebServiceDialog.ShowDialog(this);
                // The flag is replaced by whatever the test dialog reports, not merely set to
                // false. The dialog also receives _okSaveButton; this class itself never sets that
                // button back to enabled.
                isDataSavedWebServiceTab = testWebServiceDialog.IsDataSaved;
            }
            else if (this.useCertificateRadioBtn.Checked)
            {
                TestWebServiceDialog testWebServiceDialog = new TestWebServiceDialog(_webServiceURLText.Text, this.certificatePathTextBox.Text, _okSaveButton, _webServiceURLText,
                    flags, noSSLValidationSelected);
                testWebServiceDialog.ShowDialog(this);
                isDataSavedWebServiceTab = testWebServiceDialog.IsDataSaved;
            }
        }

        private void GlobalConfigurationDialog_Load(object sender, EventArgs e)
        {
            this._loadConfiguration();
            // Setting the blackout checkbox and times during load enables this button through
            // their change handlers, so it is disabled again once loading has finished.
            this.btnSaveBlackout.Enabled = false;

            // Loading the saved values raises the TextChanged, CheckedChanged and ValueChanged
            // handlers, and those mark each tab as unsaved. The flags are reset only after
            // _loadConfiguration for that reason; moving this above the load would make a freshly
            // opened window report unsaved changes.
            isDataSavedBlackoutTab = true;
            isDataSavedWebServiceTab = true;
            // for syncDelay
            isDataSavedSyncDelay = true;
            // pre-hiding this label
            saveSyncDelayTimeLabel.Hide();
            // DISABLE sync save button until a change is made !
            syncDelaySaveBtn.Enabled = false;

            _webServiceURLText.Focus(); // Setting the focus in the 1st tab
        }

        private void _okButton_Click(object sender, System.EventArgs e)
        {
            string errorMessage = string.Empty;
            // On failure, _validateControls has already switched to the tab and focused the
            // offending field, so only the message is shown here.
            if (!this._validateControls(ref errorMessage))
            {
                System.Windows.Forms.MessageBox.Show(this, errorMessage, "Invalid Configuration", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            // Only the Web Service Configuration fields are written. Blackout and sync delay are
            // saved separately by their own buttons.
            this._saveConfiguration();
            saveStatusLabelWebService.Show();
            _okSaveButton.Enabled = false;
            isDataSavedWebServiceTab = true;
        }

        private void _blackoutPeriodCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            this._blackoutPeriodStartDateTime.Enabled = this._blackoutPeriodCheckBox.Checked;
            this._blackoutPeriodEndDateTime.Enabled = this._blackoutPeriodCheckBox.Checked;
            // Hiding the changes label of the options tab
            saveBlackoutLabel.Hide();
            // Enabling the save button upon change on the options tab
            btnSaveBlackout.Enabled = true;

            isDataSavedBlackoutTab = false;
        }

        /// <summary>
        /// Load plugin configuration.
        /// </summary>
        /// <param name>none</param>
        /// <returns>None</returns>
        private void _loadConfiguration()
        {

            this._pluginSettings.LoadSettings();

            this._webServiceURLText.Text = this._pluginSettings.WebServiceURL;
            this._webServiceLoginIDText.Text = this._pluginSettings.WebServiceLoginID;
            this._webServicePasswordText.Text = this._pluginSettings.WebServicePassword;
            this._webServiceDomainText.Text = this._pluginSettings.WebServiceDomain;
            // Setting Text above runs TextBox_TextChangedHandler, which tints each box as edited.
            // This puts the loaded fields back to white.
            _webServiceURLText.BackColor = System.Drawing.Color.White;
            _webServiceLoginIDText.BackColor = System.Drawing.Color.White;
            _webServicePasswordText.BackColor = System.Drawing.Color.White;
            _webServiceDomainText.BackColor = System.Drawing.Color.White;

            // With neither method stored, any non-empty login, password or domain selects Windows
            // logon. When all three are empty, the radio keeps its designer default, which is
            // Windows logon.
            if (!this._pluginSettings.UseWindowsAuthentication && !this._pluginSettings.UseCertificateAuthentication)
            {
                if (!this._pluginSettings.WebServiceLoginID.Equals(string.Empty) || !this._pluginSettings.WebServicePassword.Equals(string.Empty) || !this._pluginSettings.WebServiceDomain.Equals(string.Empty))
                {
                    this.useWinLogonRadioBtn.Checked = true;
                    this.winLogonAuthPanel.Enabled = true;
                }
            }
            else
            {
                this.useWinLogonRadioBtn.Checked = this._pluginSettings.UseWindowsAuthentication;
                this.winLogonAuthPanel.Enabled = this._pluginSettings.UseWindowsAuthentication;
            }

            // Both radios sit in flowLayoutPanel1, so checking this one clears
            // useWinLogonRadioBtn. If both authentication flags are stored as true, the
            // certificate method ends up selected.
            this.useCertificateRadioBtn.Checked = this._pluginSettings.UseCertificateAuthentication;
            this.selectCertificateBtn.Enabled = this._pluginSettings.UseCertificateAuthentication;
            this.certificatePathTextBox.Text = this._pluginSettings.MappedCertificatePath;

            // If enforce strict validation is enabled :  AllowValidationErrors = False, NoSSLCertificateValidation = False
            if (!this._pluginSettings.AllowValidationErrors && !this._pluginSettings.NoSSLCertificateValidation)
            {
                this.wsCertificateValidationOptionPanel.EnforceStrictCertificateValidation = true;
                this.wsCertificateValidationOptionPanel.NoCertificateValidation = false;
            }
            // If Accept Invalid SSL certificates is enabled :  AllowValidationErrors = True, NoSSLCertificateValidation = False
            else if (this._pluginSettings.AllowValidationErrors && !this._pluginSettings.NoSSLCertificateValidation)
            {
                // The failure flags are assigned before the radio is switched on. The
                // _allowInvalidCertificatesRadioButton branch of ControlCheckedChanged disables
                // the test group and shows the warning while the flags are 0, so reversing these
                // two lines would lock testing after every load.
                this.wsCertificateValidationOptionPanel.AllowedValidationFailureFlags = this._pluginSettings.ValidationErrorFlags;
                this.wsCertificateValidationOptionPanel.AllowInvalidCertificates = this._pluginSettings.AllowValidationErrors;
                this.wsCertificateValidationOptionPanel.NoCertificateValidation = false;
            }
            // If No SSL Validation is enabled :  AllowValidationErrors = False, NoSSLCertificateValidation = True
            else if (!this._pluginSettings.AllowValidationErrors && this._pluginSettings.NoSSLCertificateValidation)
            {
                this.wsCertificateValidationOptionPanel.NoCertificateValidation = this._pluginSettings.NoSSLCertificateValidation;
            }


            this._blackoutPeriodCheckBox.Checked = this._pluginSettings.BlackoutEnabled;
            this._blackoutPeriodStartDateTime.Value = this._pluginSettings.BlackoutStartTime;
            this._blackoutPeriodEndDateTime.Value = this._pluginSettings.BlackoutEndTime;

            //start of reading settings for sync delay
            this._syncDelayNumeric.Value = this._pluginSettings.SyncCyclesDelay;
            //end of reading settings for sync delay
        }

        /// <summary>
        /// Save plugin configuration.
        /// </summary>
        /// <param name>none</param>
        /// <returns>None</returns>
        private void _saveConfiguration()
        {
            this._pluginSettings.WebServiceURL = this._webServiceURLText.Text;
            this._pluginSettings.WebServiceLoginID = this._webServiceLoginIDText.Text;
            this._pluginSettings.WebServicePassword = this._webServicePasswordText.Text;
            this._pluginSettings.WebServiceDomain = this._webServiceDomainText.Text;
            this._pluginSettings.UseWindowsAuthentication = this.useWinLogonRadioBtn.Checked;
            this._pluginSettings.UseCertificateAuthentication = this.useCertificateRadioBtn.Checked;
            this._pluginSettings.MappedCertificatePath = this.certificatePathTextBox.Text;

            this._pluginSettings.AllowValidationErrors = this.wsCertificateValidationOptionPanel.AllowInvalidCertificates;
            this._pluginSettings.ValidationErrorFlags = this.wsCertificateValidationOptionPanel.AllowedValidationFailureFlags;
            this._pluginSettings.NoSSLCertificateValidation = this.wsCertificateValidationOptionPanel.NoCertificateValidation;

            this._pluginSettings.SaveSettings();
        }

        private void _saveBlackoutConfiguration()
        {
            this._pluginSettings.BlackoutEnabled = this._blackoutPeriodCheckBox.Checked;
            this._pluginSettings.BlackoutStartTime = this._blackoutPeriodStartDateTime.Value;
            this._pluginSettings.BlackoutEndTime = this._blackoutPeriodEndDateTime.Value;
            // This persists through its own call, independent of SaveSettings and of the
            // sync-delay save.
            this._pluginSettings.SaveBlackoutSettings();
        }

        private void _saveSyncDelayCycleConfiguration()
        {
            // The cast truncates, but Save is reached only with whole values from 5 to 30.
            this._pluginSettings.SyncCyclesDelay = (int)this._syncDelayNumeric.Value;
            this._pluginSettings.SaveSyncCylesDelaySettings();
        }

        private bool _validateControls(ref string errorMessage)
        {
            // Checks run in the order URL, login, password, domain. The first empty field gets the
            // focus and the error message, and all four are required whichever authentication
            // radio is selected.
            if (string.IsNullOrEmpty(this._webServiceURLText.Text))
            {
                _configurationTabControl.SelectTab(_webServiceTab);
                this._webServiceURLText.Focus();
                errorMessage = "Web service URL is required.";

                return false;
            }
            if (string.IsNullOrEmpty(this._webServiceLoginIDText.Text))
            {
                _configurationTabControl.SelectTab(_webServiceTab);
                this._webServiceLoginIDText.Focus();
                errorMessage = "Web service login ID is required.";

                return false;
            }
            if (string.IsNullOrEmpty(this._webServicePasswordText.Text))
            {
                _configurationTabControl.SelectTab(_webServiceTab);
                this._webServicePasswordText.Focus();
                errorMessage = "Web service password is required.";

                return false;
            }

            if (string.IsNullOrEmpty(this._webServiceDomainText.Text))
            {
                _configurationTabControl.SelectTab(_webServiceTab);
                this._webServiceDomainText.Focus();
                errorMessage = "Web service domain is required.";

                return false;
            }
            return true;
        }

        private bool _validateBlackoutControls(ref string errorMessage)
        {
            bool isValid = true;
            // Start and end are compared as full DateTime values, date included. A start after the
            // end is accepted, so 23:00 to 05:00 is a six-hour window that crosses midnight.
            if (this._blackoutPeriodCheckBox.Checked && this._blackoutPeriodEndDateTime.Value == this._blackoutPeriodStartDateTime.Value)
            {
                _configurationTabControl.SelectTab(_blackoutTab);
                this._blackoutPeriodEndDateTime.Focus();
                errorMessage = "Blackout start and end times cannot be the same.";
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck, so this runs every time the
        /// authentication method changes either way.
        /// </summary>
        private void useWinLogonRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            this.winLogonAuthPanel.Enabled = this.useWinLogonRadioBtn.Checked;
            if (!this.testServerGroupBox.Enabled)
            {
                this.testServerGroupBox.Enabled = true;
            }

            // The test group ends up enabled unless invalid certificates are allowed with no
            // failure flag ticked. That case disables it and shows the warning.
            if (this.wsCertificateValidationOptionPanel.AllowedValidationFailureFlags > 0)
            {
                if (!this.testServerGroupBox.Enabled)
                {
                    this.testServerGroupBox.Enabled = true;
                }
            }
            // Check if the AllowInvalidCertificates has been checked, in which case the flags for the check boxes will not be checked !
            else if (!this.wsCertificateValidationOptionPanel.AllowInvalidCertificates)
            {
                if (!this.testServerGroupBox.Enabled)
                {
                    this.testServerGroupBox.Enabled = true;
                }
    
            }
            else 
            {
                testServerGroupBox.Enabled = false;
                // Tooltip to warn user for selecting checkbox item so as to allow validation failure.
                toolTip.Show("Please select at least one checkbox to test the service !", wsCertificateValidationOptionPanel,
                            (((wsCertificateValidationOptionPanel.Width) / 10)), wsCertificateValidationOptionPanel.Height / 2, 5000);
            }
            

            this.selectCertificateBtn.Enabled = false;
            this.certificatePathTextBox.Enabled = false;
            // Disabling the save button when authentication method changes !
            _okSaveButton.Enabled = false;

            // Hiding the data saved label for web service tab as change occured on this tab !
            saveStatusLabelWebService.Hide();
            isDataSavedWebServiceTab = false;
        }

        private void selectCertificateBtn_Click(object sender, EventArgs e)
        {
            SelectCertificateDialog certDialog = new SelectCertificateDialog(this.certificatePathTextBox);
            certDialog.StartPosition = FormStartPosition.CenterParent;
            if (DialogResult.OK == certDialog.ShowDialog(this))
            {
                // This changes only the in-memory settings. _saveConfiguration later overwrites
                // the value from certificatePathTextBox, and nothing is persisted here.
                this._pluginSettings.MappedCertificatePath = certDialog.SelectedCertificatePath;
            }
        }

        private void useCertificateRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            // The certificate controls follow this radio's state. The Windows-logon handler always
            // disables them.
            this.selectCertificateBtn.Enabled = this.useCertificateRadioBtn.Checked;
            this.certificatePathTextBox.Enabled = this.useCertificateRadioBtn.Checked;

            if (this.wsCertificateValidationOptionPanel.AllowedValidationFailureFlags > 0)
            {
                if (!this.testServerGroupBox.Enabled)
                {
                    this.testServerGroupBox.Enabled = true;
                }
            }
            // Check if the AllowInvalidCertificates has been checked, in which case the flags for the check boxes will not be checked !
            else if (!this.wsCertificateValidationOptionPanel.AllowInvalidCertificates)
            {
                if (!this.testServerGroupBox.Enabled)
                {
                    this.testServerGroupBox.Enabled = true;
                }

            }
            else
            {
                testServerGroupBox.Enabled = false;
                // Tooltip to warn user for selecting checkbox item so as to allow validation failure.
                toolTip.Show("Please select at least one checkbox to test the service !", wsCertificateValidationOptionPanel,
                            (((wsCertificateValidationOptionPanel.Width) / 10)), wsCertificateValidationOptionPanel.Height / 2, 5000);
            }
            
            // Disabling the save button when authentication method changes !
            _okSaveButton.Enabled = false;

            // Hiding the data saved label for web service tab as change occured on this tab !
            saveStatusLabelWebService.Hide();
            isDataSavedWebServiceTab = false;
        }

        /// <summary>
        /// This event 'Load' of certificate panel hides away the save status label !
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wsCertificateValidationOptionPanel_Load(object sender, EventArgs e)
        {
            saveStatusLabelWebService.Hide();
        }
        /// <summary>
        /// This event disables the save/OK button when certificate path changes, 
        /// even though no change in the certification panel change.
        /// This occurs due to change in selection of the authentication method.
        /// By default, when we select authentication method "Exchange certificate-based authentication",
        /// a certificate is automatically selected, which is essentially a change in it's text.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void certificatePathTextBox_TextChanged(object sender, EventArgs e)
        {
            _okSaveButton.Enabled = false;
            // Hiding the data saved label for web service tab as change occured on this tab !
            saveStatusLabelWebService.Hide();
            // Choosing a certificate changes the path text, so the tab counts as edited even when
            // no other field changed.
            isDataSavedWebServiceTab = false;
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            executeOnCloseEvent(e);
        }

        private void executeOnCloseEvent(EventArgs e)
        {
            if (!isDataSavedBlackoutTab || !isDataSavedWebServiceTab || !isDataSavedSyncDelay)
            {
                StringBuilder stringBuilder = new StringBuilder();

                if (!isDataSavedWebServiceTab)
                {
                    stringBuilder.Append("There are unsaved changes in Web Service Configuration tab !\n");
                }

                if (!isDataSavedBlackoutTab || !isDataSavedSyncDelay)
                {
                    stringBuilder.Append("There are unsaved changes in Synchronization Options tab !\n");
                }
                stringBuilder.Append("\nDo you wish to return and save these changes ?");
               
                // Displays the MessageBox.
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                DialogResult dialogResult = MessageBox.Show(stringBuilder.ToString(), "Unsaved Data Warning",
                                                            MessageBoxButtons.YesNo,
                                                            MessageBoxIcon.Exclamation);
                if (dialogResult == DialogResult.Yes)
                {
                    if (!isDataSavedWebServiceTab)
                    {
                        _configurationTabControl.SelectedTab = _webServiceTab;
                    }
                    else if (!isDataSavedBlackoutTab || !isDataSavedSyncDelay)
                    {
                        _configurationTabControl.SelectedTab = _blackoutTab;
                    }
                    // No close is in progress on this path, so returning is enough to keep the
                    // window open.
                    this.Activate();
                    return;
                }
                else if (dialogResult == DialogResult.No)
                {
                    // The flags are cleared before Dispose, so any closing check that reads them
                    // afterwards finds nothing unsaved and does not ask a second time.
                    isDataSavedBlackoutTab = true;
                    isDataSavedWebServiceTab = true;
                    isDataSavedSyncDelay = true;
                    //Documented way to close the form.
                    Dispose();
                    return;
                }
            }
            else
            {
                //Documented way to close the form.
                Dispose();
            }
        }

        private void btnSaveBlackout_Click(object sender, EventArgs e)
        {
            string errorMessage = string.Empty;
            if (!this._validateBlackoutControls(ref errorMessage))
            {
                System.Windows.Forms.MessageBox.Show(this, errorMessage, "Invalid Blackout Configuration", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            this._saveBlackoutConfiguration();
            saveBlackoutLabel.Show();
            btnSaveBlackout.Enabled = false;
            isDataSavedBlackoutTab = true;
        }

        private void _blackoutPeriodStartDateTime_ValueChanged(object sender, EventArgs e)
        {
            // Hiding the changes label of the options tab
            saveBlackoutLabel.Hide();
            // Enabling the save button upon change on the options tab
            btnSaveBlackout.Enabled = true;

            isDataSavedBlackoutTab = false;
        }

        private void _blackoutPeriodEndDateTime_ValueChanged(object sender, EventArgs e)
        {
            // Hiding the changes label of the options tab
            saveBlackoutLabel.Hide();
            // Enabling the save button upon change on the options tab
            btnSaveBlackout.Enabled = true;

            isDataSavedBlackoutTab = false;
        }

        private void _testWebserviceConfigurationButton_Click(object sender, EventArgs e)
        {
            saveStatusLabelWebService.Hide();
        }

        private void syncDelayNumeric_ValueChanged(object sender, EventArgs e)
        {
            saveSyncDelayTimeLabel.Hide();
            isDataSavedSyncDelay = false;

            int delayTime = (int)this._syncDelayNumeric.Value;

            // The control allows 1..30, but only 5..30 may be saved. A value of 3 disables the
            // button, and 5 enables it.
            if (delayTime < 5)
            {
                syncDelaySaveBtn.Enabled = false;
            }
            else
            {
                syncDelaySaveBtn.Enabled = true;
            }
        }

        private void syncDelaySaveBtn_Click(object sender, EventArgs e)
        {
            // The range is checked again here because the button can still be enabled while the
            // text holds a value outside 5..Maximum.
            int delayTime = (int)this._syncDelayNumeric.Value;
            //Setting the upper limit
            if (delayTime < 5 || ((int)(this._syncDelayNumeric.Maximum) < delayTime))
            {
                syncDelaySaveBtn.Enabled = false;
                return;
            }
            this._saveSyncDelayCycleConfiguration();
            saveSyncDelayTimeLabel.Show();
            isDataSavedSyncDelay = true;
            syncDelaySaveBtn.Enabled = false;
        }
        public void syncDelayNumeric_TextChanged(object sender, EventArgs ev)
        {
            String txt = _syncDelayNumeric.Text;
            if (txt == null || (txt != null && txt.Length <= 0))    // If the value in the text field is all clear !
            {
                syncDelaySaveBtn.Enabled = false;
            }
            else
            {
                // Value may still hold the last committed number while text is being typed, as the
                // wheel handler notes, so this check can lag the visible text.
                int delayTime = (int)this._syncDelayNumeric.Value;
                int maxValue = (int)this._syncDelayNumeric.Maximum;
                if (delayTime < 5 || (maxValue < delayTime))
                {
                    syncDelaySaveBtn.Enabled = false;
                }
                else
                {
                    syncDelaySaveBtn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Each wheel event moves the value by exactly one, whatever the size of Delta: 120 and 240
        /// both add 1, and 0 changes nothing. The wheel range is 5..Maximum even though the control
        /// allows a minimum of 1.
        /// </summary>
        public void syncDelayNumeric_MouseWheel(object sender, MouseEventArgs eArgs)
        {
            // An empty box is reset to 5, the lowest value Save accepts, and this wheel event is
            // not applied as a step.
            if (string.IsNullOrEmpty(_syncDelayNumeric.Text))
            {
                _syncDelayNumeric.Value = 5;
                return;
            }

            // Throughout this function we cannot read the present value in the dialog box, 
            // we rely on the member _syncDelayNumeric.Value variabe which holds the past value !
            int delta = eArgs.Delta;
            int preValue = (int)_syncDelayNumeric.Value;
            int scrollDirection = 0;
            
            // -ve value : Scroll down : decrement value !
            // +ve value : Scroll up : increment value !
            if (delta < 0)
            {
                scrollDirection = -1;  // scroll down : decrements value !
            }
            else if (delta > 0)
            {
                scrollDirection = 1; // scroll up : increments value !
            }
            
            // Normal behaviour while scrolling
            if (scrollDirection == -1) // (mouse) scrolling down
            {
                // If the value is already 5 (minValue) - MousewheelScroll de-crement is not allowed !
                if (preValue <= 5)
                {
                    return;
                }
                // Else de-crement. Check not required.
                else    // preValue > minValue
                {
                    _syncDelayNumeric.Value = preValue - 1;
                }
            }
            else if (scrollDirection == 1)    // (mouse) scrolling up
            {
                // If the value is already 30 (MaximumValue) - MousewheelScroll in-crement is not allowed !
                if (preValue == (int)_syncDelayNumeric.Maximum)
                {
                    return;
                }
                // If the value is well below minValue while there are in-crements due to MousewheelScroll,
                // value is set to 5 (minValue)  
                else if (preValue < 4)
                {
                    _syncDelayNumeric.Value = 5;
                }
                // Else in-crement, no check performed here as it is handled in the above if-else conditions
                else
                {
                    _syncDelayNumeric.Value = preValue + 1;
                }
            }
        }

        // Up button clicked : increments value
        public void _syncDelayNumeric_UpButonClicked(object sender, EventArgs evArgs)
        {
            // Unlike the wheel, the buttons step through 1..4 as well. For example, 1 goes up to
            // 2, and Save stays disabled until the value reaches 5.
            int value = (int)_syncDelayNumeric.Value;
            // If the value is below the minimum, it is set to the minimum !
            if (value < _syncDelayNumeric.Minimum)
            {
                _syncDelayNumeric.Value = _syncDelayNumeric.Minimum;
                return;
            }
            // If the value is less than maxValue while there are in-crements due to Up Button click,
            // value is increments ! 
            if (value < (int)_syncDelayNumeric.Maximum)
            {
                _syncDelayNumeric.Value++;
            }
        }

        // Down button clicked : decrements value
        public void _syncDelayNumeric_DownButonClicked(object sender, EventArgs evArgs)
        {
            // Down stops at Minimum (1), not at 5. Stepping below 5 disables Save through
            // syncDelayNumeric_ValueChanged.
            int value = (int)_syncDelayNumeric.Value;
            // If the value is already at the minimum - Down Button decrement is not allowed !
            if (value  <= _syncDelayNumeric.Minimum)
            {
                return;
            }
            // Else decrement 
            _syncDelayNumeric.Value--;
        }
    }
#pragma warning restore 1591
}
