/*
 * Drives the plugin's global configuration window end to end against a local HTTPS Exchange test
 * server and a host built from a sample copy. Each test opens the window non-modally, sets
 * controls found by their private field names, and checks both the controls and the settings the
 * host then holds. Modal windows raised by buttons, such as the connection test, the certificate
 * picker and message boxes, are handled through Ui.WhileModal callbacks that read or click inside
 * them. Several tests then start a new plugin or sync a room, so they prove that what the window
 * saves is what a later sync reads. xUnit builds a new instance per test, so the server, host and
 * dialog are never shared between tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml.Linq;
using CALLABEX.RMS.Plugin.Common.UI.Controls;
using CALLABEX.RMS.Plugin.Scheduling;
using RMSExchangeEWSPlugin;
using RMSExchangeEWSPlugin.Common_Utilities;
using RMSServer;
using Xunit;

namespace CALLABEX.Tests
{
    /// <summary>
    /// xUnit calls Dispose after each test, which is where the window and the server's listener are
    /// released.
    /// </summary>
    public class ConfigurationDialogTests : IDisposable
    {
        readonly ExchangeTestServer _exchange = new ExchangeTestServer();
        readonly RMSHost _host = new RMSHost(TestHost.CopySample());
        /// <summary>
        /// Stays null until Open runs; the second window built in the unsaved-changes test is never
        /// stored here and is closed by its own Cancel button.
        /// </summary>
        GlobalConfigurationDialog _dialog;

        public ConfigurationDialogTests()
        {
            // The starting URL uses port 1, which is not the test server's port, so a sync with
            // the initial settings fails until a test saves _exchange.Url; the second test relies
            // on that failure.
            TestHost.ConfigurePlugin(_host, "https://127.0.0.1:1/EWS/Exchange.asmx");
        }

        public void Dispose()
        {
            // A test may already have closed and disposed the window, so only a live one is
            // disposed before the server is stopped.
            if (_dialog != null && !_dialog.IsDisposed) _dialog.Dispose();
            _exchange.Dispose();
        }

        /// <summary>
        /// Each call builds a new plugin and initializes it with the host; Initialize must return
        /// true, so callers never receive a half-started plugin. A call made after a save stands
        /// for the next start of the service.
        /// </summary>
        SCHPlugin StartPlugin()
        {
            var plugin = new SCHPlugin();
            object host = _host;
            Assert.True(plugin.Initialize(ref host));
            return plugin;
        }

        void Open()
        {
            // Show is non-modal so the test keeps control; DoEvents then pumps the queued messages
            // so the window's load handling has filled its controls before the first assertion.
            _dialog = new GlobalConfigurationDialog(new RMSPluginHost(_host), StartPlugin());
            _dialog.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Reads a private field of the open window by name, so renaming a control in the designer
        /// breaks these tests at run time rather than at compile time.
        /// </summary>
        T Get<T>(string name) => Ui.Field<T>(_dialog, name);
        /// <summary>
        /// The dialog keeps per-tab flags that are true when the tab is saved; this helper inverts
        /// one, so it returns true once an edit has not been saved.
        /// </summary>
        bool Unsaved(string flag) => !Ui.Field<bool>(_dialog, flag);
        /// <summary>
        /// Re-read on each use, so it reflects the button's current Enabled state.
        /// </summary>
        Button Save => Get<Button>("_okSaveButton");

        /// <summary>Clicks Test Connection and returns the test dialog's output once the test has run.</summary>
        string TestConnection()
        {
            string output = null;
            // The test window is modal, so the click blocks; the first callback copies the status
            // text from inside it and the last passes the condition that its OK button is enabled,
            // which marks the run as finished.
            Ui.WhileModal(() => Get<Button>("_testWebserviceConfigurationButton").PerformClick(),
                window => output = Ui.Field<RichTextBox>(window, "_statusText").Text,
                window => Ui.Field<Button>(window, "_okButton").Enabled);
            return output;
        }

        /// <summary>
        /// Returns the text of the modal message box that the action raises, such as a validation
        /// refusal.
        /// </summary>
        string MessageFrom(Action action)
        {
            string text = null;
            Ui.WhileModal(action, box => text = Ui.MessageText(box));
            return text;
        }

        [Fact]
        public void WebServiceTabTestsThenSavesAndTheNextStartSynchronizesWithTheSavedSettings()
        {
            Open();
            Assert.Equal("https://127.0.0.1:1/EWS/Exchange.asmx", Get<TextBox>("_webServiceURLText").Text);
            Assert.Equal("example.com", Get<TextBox>("_webServiceDomainText").Text);
            Assert.False(Get<Label>("saveStatusLabelWebService").Visible);
            Assert.False(Save.Enabled);
            Assert.False(Unsaved("isDataSavedWebServiceTab"));

            // Changing any field on the tab clears its saved flag, which Unsaved then reports.
            Get<TextBox>("_webServiceURLText").Text = _exchange.Url;
            Get<TextBox>("_webServicePasswordText").Text = "wrong";
            Assert.True(Unsaved("isDataSavedWebServiceTab"));
            string failed = TestConnection();
            Assert.Contains("=-=-=-=-=-=-=    Error    =-=-=-=-=-=-=", failed);
            Assert.Contains("401", failed);
            // A failed test leaves Save disabled, so settings that did not connect cannot be
            // stored.
            Assert.False(Save.Enabled);

            Get<TextBox>("_webServicePasswordText").Text = "RmsPass1";
            Assert.Contains("Connection closed ........ OK", TestConnection());
            Assert.True(Save.Enabled);
            Save.PerformClick();
            Assert.False(Save.Enabled);
            Assert.True(Get<Label>("saveStatusLabelWebService").Visible);
            // Reading with the last argument true yields the plain URL and password, while reading
            // the password with it false yields a different stored value, so the password is not
            // kept as typed.
            Assert.Equal(_exchange.Url, _host.LoadSetting("WebServiceURL", "", true));
            Assert.NotEqual("RmsPass1", _host.LoadSetting("WebServicePassword", "", false));
            Assert.Equal("RmsPass1", _host.LoadSetting("WebServicePassword", "", true));
            Assert.Equal("True", _host.LoadSetting("WindowsAuthentication", "", false));

            // A new plugin reads the saved settings; syncing room 1 must bring in the planning
            // appointment from the test server's data.
            SCHPlugin restarted = StartPlugin();
            Assert.True(restarted.BeginTrollingProcess(), restarted.ErrorDescription);
            object room = _host.FindRoom(1);
            Assert.True(restarted.ProcessAppointments(ref room), restarted.ErrorDescription);
            Assert.NotNull(_host.GetAppointment("AAMk-board-planning", 1));
        }

        [Fact]
        public void SettingsSavedWhileTheConfigurationWindowIsOpenServeTheNextSyncWithoutARestart()
        {
            // The plugin is started once while the URL still points at port 1, so its first
            // BeginTrollingProcess fails; the URL is then saved while the configuration window is
            // modal.
            SCHPlugin plugin = StartPlugin();
            Assert.False(plugin.BeginTrollingProcess());
            // What the window's Save stores for the URL.
            Ui.WhileModal(() => Assert.True(plugin.DisplayGlobalConfig()), window => _host.SaveSetting("WebServiceURL", _exchange.Url, true));
            // The same plugin, without a new Initialize, now succeeds, so it picks up settings
            // changed during DisplayGlobalConfig rather than keeping those read at start.
            Assert.True(plugin.BeginTrollingProcess(), plugin.ErrorDescription);
            object room = _host.FindRoom(1);
            Assert.True(plugin.ProcessAppointments(ref room), plugin.ErrorDescription);
        }

        [Fact]
        public void SslPolicyDecidesTheTestAndAllowingWithoutAFailureDisablesIt()
        {
            _host.SaveSetting("WebServiceURL", _exchange.Url, true);
            Open();
            var panel = Get<CertificateValidationOptionsPanel>("wsCertificateValidationOptionPanel");
            var testGroup = Get<GroupBox>("testServerGroupBox");

            // Each validation choice is made by checking its radio button inside the options
            // panel; under strict validation the test server's certificate makes the connection
            // test fail.
            Ui.Field<RadioButton>(panel, "_enforceStrictCertificateValidationRadioButton").Checked = true;
            Assert.Contains("=-=-=-=-=-=-=    Error    =-=-=-=-=-=-=", TestConnection());

            Ui.Field<RadioButton>(panel, "_allowInvalidCertificatesRadioButton").Checked = true;
            // Allowing invalid certificates with no error type ticked disables the test group, and
            // ticking the untrusted certificate box enables it again and lets the test pass.
            Assert.False(testGroup.Enabled);
            Ui.Field<CheckBox>(panel, "_xAllowUntrustedCert").Checked = true;
            Assert.True(testGroup.Enabled);
            Assert.Contains("Connection closed ........ OK", TestConnection());

            Ui.Field<RadioButton>(panel, "_noSSLValidationRadioButton").Checked = true;
            Assert.Contains("Connection closed ........ OK", TestConnection());
        }

        [Fact]
        public void CertificateIsSelectedFromTheStoreAndTestedAndSaveRefusesAnEmptyRequiredField()
        {
            X509Certificate2 certificate = TestCertificates.Create("CN=rms certificate test");
            // The certificate sits in the current user's personal store only while the callback
            // runs. Credentials are cleared and Windows authentication turned off first, so only
            // the certificate can authenticate.
            TestCertificates.InPersonalStore(certificate, () =>
            {
                _host.SaveSetting("WebServiceURL", _exchange.Url, true);
                _host.ClearSetting("WebServiceLoginID");
                _host.ClearSetting("WebServicePassword");
                _host.ClearSetting("WebServiceDomain");
                _host.SaveSetting("WindowsAuthentication", "False", false);
                Open();
                Get<RadioButton>("useCertificateRadioBtn").Checked = true;
                Assert.True(Get<Button>("selectCertificateBtn").Enabled);
                // The picker's list items carry tags ending in the certificate's serial number;
                // the matching row is selected and OK copies the path, CurrentUser\My\ followed by
                // the serial, into the text box.
                Ui.WhileModal(() => Get<Button>("selectCertificateBtn").PerformClick(), window =>
                {
                    var list = window.Controls.OfType<ListView>().Single();
                    list.Items.Cast<ListViewItem>().Single(i => ((string)i.Tag).EndsWith(certificate.SerialNumber)).Selected = true;
                    Ui.Click(window, "OK");
                });
                string path = @"CurrentUser\My\" + certificate.SerialNumber;
                Assert.Equal(path, Get<TextBox>("certificatePathTextBox").Text);

                // Before the server maps the certificate to an account the test fails and Save
                // stays off.
                Assert.Contains("=-=-=-=-=-=-=    Error    =-=-=-=-=-=-=", TestConnection());
                Assert.False(Save.Enabled);

                // Adds the certificate's thumbprint to the first account in the server's data
                // file, which the next connection test reads.
                _exchange.Edit(root => root.Elements("Account").First().Add(new XElement("Certificate", new XAttribute("Thumbprint", certificate.Thumbprint))));
                Assert.Contains("Connection closed ........ OK", TestConnection());
                Assert.True(Save.Enabled);
                // Even after a passing test Save refuses because the login ID was cleared, and
                // nothing is stored for the certificate path.
                Assert.Contains("Web service login ID is required.", MessageFrom(() => Save.PerformClick()));
                Assert.Equal("", _host.LoadSetting("MappedCertificatePath", "", true));
            });
        }

        [Fact]
        public void OptionsTabSavesTheBlackoutAndTheSyncDelay()
        {
            Open();
            Get<TabControl>("_configurationTabControl").SelectedTab = Get<TabPage>("_blackoutTab");
            var start = Get<DateTimePicker>("_blackoutPeriodStartDateTime");
            var end = Get<DateTimePicker>("_blackoutPeriodEndDateTime");
            var saveBlackout = Get<Button>("btnSaveBlackout");
            Get<CheckBox>("_blackoutPeriodCheckBox").Checked = true;
            // Start and end are both 22:00, which the save rejects with a message while
            // BlackoutEnabled stays False.
            start.Value = DateTime.Today.AddHours(22);
            end.Value = DateTime.Today.AddHours(22);
            Assert.True(saveBlackout.Enabled);
            Assert.Contains("Blackout start and end times cannot be the same.", MessageFrom(() => saveBlackout.PerformClick()));
            Assert.Equal("False", _host.LoadSetting("BlackoutEnabled", "", false));

            // 22:00 to 04:00 is accepted, so an end earlier in the day than the start is allowed;
            // both times are stored as long time strings and the save button turns off again.
            end.Value = DateTime.Today.AddHours(4);
            saveBlackout.PerformClick();
            Assert.False(saveBlackout.Enabled);
            Assert.Equal("True", _host.LoadSetting("BlackoutEnabled", "", false));
            Assert.Equal(DateTime.Today.AddHours(22).ToLongTimeString(), _host.LoadSetting("BlackoutStartTime", "", false));
            Assert.Equal(DateTime.Today.AddHours(4).ToLongTimeString(), _host.LoadSetting("BlackoutEndTime", "", false));

            var delay = Get<CustomNumericUpDown>("_syncDelayNumeric");
            var saveDelay = Get<Button>("syncDelaySaveBtn");
            // OnMouseWheel is protected, so it is invoked by reflection on the dialog itself
            // rather than on the numeric control; a delta of 120 is one standard wheel notch.
            MethodInfo wheel = typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic);
            Action<int> scroll = delta => wheel.Invoke(_dialog, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta) });
            // From 15, one up press and a 240 wheel delta end at 17, and one down press with a
            // notch down return to 15.
            Assert.Equal(15m, delay.Value);
            delay.UpButton();
            scroll(240);
            Assert.Equal(17m, delay.Value);
            delay.DownButton();
            scroll(-120);
            Assert.Equal(15m, delay.Value);
            // At 3 Save is off; one notch up lands on 5 and a notch down stays at 5, yet the down
            // button still reaches 4, so wheel and buttons do not share the same lower limit.
            delay.Value = 3;
            Assert.False(saveDelay.Enabled);
            scroll(120);
            Assert.Equal(5m, delay.Value);
            scroll(-120);
            Assert.Equal(5m, delay.Value);
            delay.DownButton();
            Assert.Equal(4m, delay.Value);
            // At 30 neither the wheel nor the up button raises the value, so 30 is the upper end;
            // it is a value Save accepts and stores as the string 30.
            delay.Value = 30;
            scroll(120);
            delay.UpButton();
            Assert.Equal(30m, delay.Value);
            Assert.True(saveDelay.Enabled);
            saveDelay.PerformClick();
            Assert.Equal("30", _host.LoadSetting("RMSTrollerDelayMinutes", "", false));
            Assert.False(saveDelay.Enabled);
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksAndYesGoesBackToTheirTab()
        {
            Open();
            var tabs = Get<TabControl>("_configurationTabControl");
            // Ticking the blackout box leaves the Synchronization Options tab unsaved while the
            // web service tab is shown; answering Yes to the close prompt keeps the window open
            // and switches to the tab holding the changes.
            Get<CheckBox>("_blackoutPeriodCheckBox").Checked = true;
            Assert.Equal(Get<TabPage>("_webServiceTab"), tabs.SelectedTab);
            string question = null;
            Ui.WhileModal(_dialog.Close, box =>
            {
                question = Ui.MessageText(box);
                Ui.Click(box, "Yes");
            });
            Assert.Contains("There are unsaved changes in Synchronization Options tab !", question);
            Assert.True(_dialog.Visible);
            Assert.Equal(Get<TabPage>("_blackoutTab"), tabs.SelectedTab);

            // A window with no edits closes through Cancel with no prompt and is disposed; it is
            // not held in _dialog, so Dispose does not touch it.
            var fresh = new GlobalConfigurationDialog(new RMSPluginHost(_host), StartPlugin());
            fresh.Show();
            Application.DoEvents();
            Ui.Field<Button>(fresh, "_cancelButton").PerformClick();
            Assert.True(fresh.IsDisposed);
        }

        [Fact]
        public void TestDialogMenuCopiesSelectsAndSendsToOutlook()
        {
            var save = new Button();
            var fields = new[] { new TextBox(), new TextBox() };
            // The test window is built directly and runs its connection test as it is shown; a
            // pass enables the Save button it was given, while its own IsDataSaved stays false.
            var dialog = new TestWebServiceDialog(_exchange.Url, "rms", "RmsPass1", "example.com", save, 0, fields, true);
            dialog.Show();
            Application.DoEvents();
            var status = Ui.Field<RichTextBox>(dialog, "_statusText");
            Assert.Contains("Connection closed ........ OK", status.Text);
            Assert.True(save.Enabled);
            Assert.False(dialog.IsDataSaved);

            // With an empty selection Copy Selected shows a message instead of copying; selecting
            // the first eight characters copies the word Creating, which is how the status text
            // begins.
            status.Select(0, 0);
            Assert.Contains("No text is currently selected.", MessageFrom(() => Ui.Field<ToolStripMenuItem>(dialog, "copySelectedToolStripMenuItem").PerformClick()));
            status.Select(0, 8);
            Ui.Field<ToolStripMenuItem>(dialog, "copySelectedToolStripMenuItem").PerformClick();
            Assert.Equal("Creating", Clipboard.GetText());
            Ui.Field<ToolStripMenuItem>(dialog, "copyAllToolStripMenuItem").PerformClick();
            Assert.Contains("Connection verified", Clipboard.GetText());
            status.Select(0, 0);
            Ui.Field<ToolStripMenuItem>(dialog, "selectAllToolStripMenuItem").PerformClick();
            Assert.Equal(status.Text, status.SelectedText);

            // The mail action writes an HTML file matching outlook-mail-*.html into the temp
            // folder; files written more than one second before the click are ignored and the
            // newest remaining one is read.
            DateTime before = DateTime.Now.AddSeconds(-1);
            Ui.Field<ToolStripMenuItem>(dialog, "sendErrorToEmailToolStripMenuItem").PerformClick();
            FileInfo mail = new DirectoryInfo(Path.GetTempPath()).GetFiles("outlook-mail-*.html").Where(f => f.LastWriteTime >= before).OrderBy(f => f.LastWriteTime).Last();
            string written = File.ReadAllText(mail.FullName);
            Assert.Contains("RMS Configuration Wizard Results", written);
            Assert.Contains("Connection verified", written);
            Assert.Contains("End of Message", written);
            dialog.Close();
        }
    }
}
