/*
 * Drives the SCHPlugin lifecycle against an RMSHost opened on a fresh copy of the sample data:
 * initialization, registration, identity read from the plug-in's assembly, the About and global
 * configuration windows, and stored settings. Initialized passes the host by ref because
 * Initialize takes an object reference, and each test that needs a working plug-in calls it first.
 * One test loads the built plug-in DLL through Program and checks the text Program writes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALLABEX.RMS.Plugin.Scheduling;
using RMSExchangeEWSPlugin;
using RMSServer;
using Xunit;

namespace CALLABEX.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// Each test gets its own sample copy, because xUnit creates a new instance for every test.
        /// </summary>
        readonly RMSHost _host = new RMSHost(TestHost.CopySample());
        readonly SCHPlugin _plugin = new SCHPlugin();

        SCHPlugin Initialized()
        {
            object host = _host;
            Assert.True(_plugin.Initialize(ref host));
            return _plugin;
        }

        [Fact]
        public void TheRmsStandInLoadsTheRegisteredPluginAndTerminatesIt()
        {
            var output = new StringWriter();
            // CreatePlugin loads the plug-in from the built DLL by path, so this test follows the
            // host program's loading route and does not use a directly constructed SCHPlugin.
            ISCHPlugin plugin = Program.CreatePlugin(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RMSExchangeEWSPlugin.dll"));
            var program = new Program(_host, plugin, output);
            Assert.True(program.Start());
            Assert.True(program.Execute("help"));
            // Execute returns false for quit, which ends the command loop. The output must contain
            // both the registration line and the termination line.
            Assert.False(program.Execute("quit"));
            Assert.Contains("Exchange EWS Scheduling Plugin 1.0.0.0 registered", output.ToString());
            Assert.Contains("plug-in terminated", output.ToString());
        }

        [Fact]
        public void LifecycleCallsSucceedAfterInitializeAndInitializeFailsWithoutAHost()
        {
            // A null host makes Initialize return false and put the reason in ErrorDescription.
            object none = null;
            Assert.False(_plugin.Initialize(ref none));
            Assert.Equal("Initializing SCH Plugin: Failed, _pluginHost is null", _plugin.ErrorDescription);

            SCHPlugin plugin = Initialized();
            Assert.True(plugin.Register());
            Assert.True(plugin.Registered());
            Assert.True(plugin.Unregister());
            Assert.Equal("Example Corp", plugin.Owner);
            // After Terminate, Owner no longer returns the host's owner and reads Unknown.
            plugin.Terminate();
            Assert.Equal("Unknown", plugin.Owner);
        }

        [Fact]
        public void IdentityComesFromThePluginsAssembly()
        {
            SCHPlugin plugin = Initialized();
            Assert.Equal("RMSExchangeEWSPlugin", plugin.Name);
            // DLLName matches Name, and the description is checked only by its prefix.
            Assert.Equal("RMSExchangeEWSPlugin", plugin.DLLName);
            Assert.Equal("Exchange EWS Scheduling Plugin", plugin.DisplayName);
            Assert.Equal("1.0.0.0", plugin.Version);
            Assert.Equal("05/28/2015", plugin.VersionDate);
            Assert.Equal("CALLABEX", plugin.CompanyName);
            Assert.Equal("CALLABEX", plugin.LegalTrademarks);
            Assert.Equal("Copyright © CALLABEX 2015", plugin.LegalCopyright);
            Assert.StartsWith("Synchronizes RMS room schedules", plugin.Description);
            Assert.Equal("Support Email: support@vendor.example", plugin.Comments);
            Assert.True(plugin.GlobalConfigSupported);
            Assert.True(plugin.GlobalConfigRequired);
            Assert.False(plugin.ApptNotificationsSupported);
            Assert.False(plugin.AutoHandleApptNotifications);
        }

        [Fact]
        public void AboutShowsTheIdentity()
        {
            SCHPlugin plugin = Initialized();
            // Ui.WhileModal runs About, which opens a modal window, and inspects that window while
            // it is open. Each ListView row maps the label in its first column to the value in its
            // second.
            Ui.WhileModal(plugin.About, window =>
            {
                var rows = window.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                    .ToDictionary(i => i.SubItems[0].Text, i => i.SubItems[1].Text);
                Assert.Equal("Exchange EWS Scheduling Plugin", rows["Name"]);
                Assert.Equal("1.0.0.0", rows["Version"]);
                Assert.Equal("CALLABEX", rows["Company"]);
                Assert.Equal("Example Corp", rows["Licensed to"]);
            });
        }

        [Fact]
        public void SettingsKeepTheUrlForEverySignInAndTheAccountUnlessACertificateSignsIn()
        {
            var sdk = new RMSPluginHost(_host);
            // With certificate sign-in on, the login ID reloads as empty while the URL is kept.
            // Turning it off and saving again brings the login ID back on reload.
            var settings = new PluginSettings(sdk) { WebServiceURL = "https://127.0.0.1:2/EWS/Exchange.asmx", WebServiceLoginID = "rms", UseCertificateAuthentication = true };
            settings.SaveSettings();
            var loaded = new PluginSettings(sdk);
            loaded.LoadSettings();
            Assert.Equal("https://127.0.0.1:2/EWS/Exchange.asmx", loaded.WebServiceURL);
            Assert.Equal("", loaded.WebServiceLoginID);

            settings.UseCertificateAuthentication = false;
            settings.SaveSettings();
            loaded.LoadSettings();
            Assert.Equal("rms", loaded.WebServiceLoginID);
        }

        [Fact]
        public void GlobalConfigurationOpensWithTheStoredSettings()
        {
            SCHPlugin plugin = Initialized();
            // The settings are stored after Initialize, so the dialog must read them when it is
            // displayed.
            TestHost.ConfigurePlugin(_host, "https://127.0.0.1:1/EWS/Exchange.asmx");
            _host.SaveSetting("RMSTrollerDelayMinutes", "20", false);
            bool shown = false;
            Ui.WhileModal(() => Assert.True(plugin.DisplayGlobalConfig()), window =>
            {
                Assert.IsType<GlobalConfigurationDialog>(window);
                // The strings are the dialog's control field names, so renaming those fields in
                // GlobalConfigurationDialog breaks these lookups.
                Assert.Equal("https://127.0.0.1:1/EWS/Exchange.asmx", Ui.Field<TextBox>(window, "_webServiceURLText").Text);
                Assert.Equal("rms", Ui.Field<TextBox>(window, "_webServiceLoginIDText").Text);
                Assert.Equal("RmsPass1", Ui.Field<TextBox>(window, "_webServicePasswordText").Text);
                Assert.Equal("example.com", Ui.Field<TextBox>(window, "_webServiceDomainText").Text);
                Assert.True(Ui.Field<RadioButton>(window, "useWinLogonRadioBtn").Checked);
                // The sync delay control shows the stored RMSTrollerDelayMinutes value of 20.
                Assert.Equal(20m, Ui.Field<NumericUpDown>(window, "_syncDelayNumeric").Value);
                shown = true;
            });
            // The flag fails the test if WhileModal returns without ever running the window
            // callback.
            Assert.True(shown);
        }
    }
}
