/*
 * xUnit tests for the shared configuration panels and the message box helper. Each test builds its
 * own control, shows it inside a using block, and checks that the public properties and the named
 * inner controls such as _saveButton or _durationLabel stay in step both ways: setting a property
 * changes the control, and changing the control changes what the property reads. The tests share
 * no state. The centring test needs its WinForms timer started before the modal MessageBox.Show
 * call, because only that timer's tick can end the call.
 */
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using CALLABEX.RMS.Plugin.Common;
using CALLABEX.RMS.Plugin.Common.UI.Controls;
using Xunit;

namespace CALLABEX.Tests
{
    public class CommonControlsTests
    {
        [Fact]
        public void InstructionsAndConfigurationPagePanelsShowWithTheirResources()
        {
            var panel = new InstructionsPanel();
            using (Ui.Show(panel))
            {
                Assert.NotNull(Ui.Field<Label>(panel, "_iconLabel").Image);
                // Setting null reads back as an empty string, so code reading Instructions gets no
                // null.
                panel.Instructions = null;
                Assert.Equal(string.Empty, panel.Instructions);
                panel.Instructions = "Do this.";
                Assert.Equal("Do this.", Ui.Field<Label>(panel, "_instructionsLabel").Text);
            }
            var page = new ConfigurationPagePanel();
            using (Ui.Show(page))
            {
                // WinForms reports Visible as true only when the control and all its parents are
                // shown, so this check has to run while the page is displayed.
                Assert.True(Ui.Field<InstructionsPanel>(page, "_instructionsPanel").Visible);
            }
        }

        [Fact]
        public void CertificateValidationPanelSwitchesModesAndCollectsFailureFlags()
        {
            var panel = new CertificateValidationOptionsPanel();
            using (Ui.Show(panel))
            {
                var failures = Ui.Field<FlowLayoutPanel>(panel, "_allowedValidationFailuresPanel");
                // A new panel starts in no-validation mode with the allowed-failure checkboxes
                // disabled.
                Assert.True(panel.NoCertificateValidation);
                Assert.False(failures.Enabled);

                // Checking the radio button directly, not through the property, shows that the
                // mode properties follow the control and that the failures panel is enabled only
                // in allow-invalid mode.
                Ui.Field<RadioButton>(panel, "_allowInvalidCertificatesRadioButton").Checked = true;
                Assert.True(panel.AllowInvalidCertificates);
                Assert.False(panel.NoCertificateValidation);
                Assert.True(failures.Enabled);

                // The flags are X509ChainStatusFlags bits held in an int; UntrustedRoot alone
                // ticks only the untrusted-certificate box.
                panel.AllowedValidationFailureFlags = (int)X509ChainStatusFlags.UntrustedRoot;
                Assert.True(Ui.Field<CheckBox>(panel, "_xAllowUntrustedCert").Checked);
                var crl = Ui.Field<CheckBox>(panel, "_xAllowInvalidCRL");
                // The CRL box stands for two bits: ticking it adds RevocationStatusUnknown and
                // OfflineRevocation together, and unticking removes both, leaving UntrustedRoot.
                crl.Checked = true;
                Assert.Equal((int)(X509ChainStatusFlags.UntrustedRoot | X509ChainStatusFlags.RevocationStatusUnknown | X509ChainStatusFlags.OfflineRevocation),
                    panel.AllowedValidationFailureFlags);
                crl.Checked = false;
                Assert.Equal((int)X509ChainStatusFlags.UntrustedRoot, panel.AllowedValidationFailureFlags);
                // One of the pair is enough to tick the CRL box, yet the value read back is that
                // single bit, not the pair that ticking the box would add.
                panel.AllowedValidationFailureFlags = (int)X509ChainStatusFlags.RevocationStatusUnknown;
                Assert.True(crl.Checked);
                Assert.Equal((int)X509ChainStatusFlags.RevocationStatusUnknown, panel.AllowedValidationFailureFlags);

                Ui.Field<RadioButton>(panel, "_enforceStrictCertificateValidationRadioButton").Checked = true;
                Assert.True(panel.EnforceStrictCertificateValidation);
                Assert.False(panel.AllowInvalidCertificates);
                Assert.False(failures.Enabled);

                // The three modes exclude each other: setting one to true clears the other two.
                panel.NoCertificateValidation = true;
                Assert.True(Ui.Field<RadioButton>(panel, "_noSSLValidationRadioButton").Checked);
                Assert.False(panel.EnforceStrictCertificateValidation);
                panel.EnforceStrictCertificateValidation = true;
                Assert.False(panel.NoCertificateValidation);
            }
        }

        [Fact]
        public void BlackoutPanelShowsTheDurationAlsoAcrossMidnight()
        {
            var panel = new BlackoutPeriodPanel();
            using (Ui.Show(panel))
            {
                var duration = Ui.Field<Label>(panel, "_durationLabel");
                var description = Ui.Field<Label>(panel, "_descriptionText");
                Assert.StartsWith("The [plugin type] server may not be accessible", description.Text);
                // Before any times are set, the panel shows a six-hour duration and keeps the
                // "[plugin type]" placeholder in its description.
                Assert.Equal("(6 hours, 0 minutes, 0 seconds)", duration.Text);

                panel.BlackoutBeginTime = new DateTime(2020, 1, 1, 1, 0, 0);
                // 01:00:00 to 02:01:01 gives 1 h 1 m 1 s, and each unit is written in the singular
                // when its count is one.
                panel.BlackoutEndTime = new DateTime(2020, 1, 1, 2, 1, 1);
                Assert.Equal("(1 hour, 1 minute, 1 second)", duration.Text);

                // An end time earlier on the clock than the begin time counts as the next day:
                // 22:30 to 04:00 is 1 h 30 m to midnight plus 4 h, so 5 hours 30 minutes.
                panel.BlackoutBeginTime = new DateTime(2020, 1, 1, 22, 30, 0);
                panel.BlackoutEndTime = new DateTime(2020, 1, 1, 4, 0, 0);
                Assert.Equal("(5 hours, 30 minutes, 0 seconds)", duration.Text);

                panel.EnableBlackout = true;
                Assert.True(Ui.Field<CheckBox>(panel, "_blackoutEnabledCheckBox").Checked);
                // The server type replaces the placeholder in the description text.
                panel.PluginServerType = "Exchange";
                Assert.StartsWith("The Exchange server", description.Text);
            }
        }

        [Fact]
        public void SynchronizationWindowPanelKeepsValuesWithinTheSelectorsRange()
        {
            var panel = new SynchronizationWindowPanel();
            using (Ui.Show(panel))
            {
                Assert.False(string.IsNullOrEmpty(Ui.Field<Label>(panel, "_descriptionText").Text));
                var past = Ui.Field<NumericUpDown>(panel, "_pastDaysSelector");
                panel.DateWindowPastDays = 45;
                Assert.Equal(45m, past.Value);
                // Values outside the selector's Minimum..Maximum are not clamped but ignored, so
                // 45 is still read back after both out-of-range sets.
                panel.DateWindowPastDays = (int)past.Maximum + 1;
                panel.DateWindowPastDays = (int)past.Minimum - 1;
                Assert.Equal(45, panel.DateWindowPastDays);
                panel.DateWindowFutureDays = 90;
                // 100000 is expected to lie beyond the future selector's maximum, so the earlier
                // 90 is kept.
                panel.DateWindowFutureDays = 100000;
                Assert.Equal(90, panel.DateWindowFutureDays);
            }
        }

        [Fact]
        public void SaveButtonPanelEnablesSaveAndClosesItsForm()
        {
            var panel = new SaveConfigurationButtonPanel();
            var form = Ui.Show(panel);
            var save = Ui.Field<Button>(panel, "_saveButton");
            // Save starts disabled and is enabled only through SaveButtonEnabled.
            Assert.False(save.Enabled);
            panel.SaveButtonEnabled = true;
            Assert.True(save.Enabled);
            Ui.Field<Button>(panel, "_cancelButton").PerformClick();
            // DoEvents handles the waiting window messages from the click before the form's
            // Visible state is read.
            Application.DoEvents();
            Assert.False(form.Visible);
        }

        [Fact]
        public void MessageBoxIsCentredOnTheForm()
        {
            // A manual start position with a fixed location and size puts the form's centre at (50
            // + 700/2, 40 + 500/2) = (400, 290).
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 40), Size = new Size(700, 500) })
            {
                form.Show();
                Application.DoEvents();
                Point? centre = null;
                // MessageBox.Show blocks this thread, so the checks run in a WinForms timer whose
                // Tick events are handled by the message loop of the modal call.
                var timer = new Timer { Interval = 300 };
                timer.Tick += delegate
                {
                    // The tick records the centre of the first open form other than the test form,
                    // then stops the timer and closes that form.
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open != form)
                        {
                            timer.Stop();
                            centre = new Point(open.Left + open.Width / 2, open.Top + open.Height / 2);
                            open.Close();
                            return;
                        }
                    }
                };
                timer.Start();
                // The helper is called just before MessageBox.Show, with the same owner form.
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(form);
                MessageBox.Show(form, "Centred?", "Test");
                timer.Dispose();
                Assert.NotNull(centre);
                // A 2-pixel margin either way absorbs rounding from halving widths and heights; X
                // must fall in 398..402, Y in 288..292.
                Assert.InRange(centre.Value.X, 50 + 350 - 2, 50 + 350 + 2);
                Assert.InRange(centre.Value.Y, 40 + 250 - 2, 40 + 250 + 2);
            }
        }
    }
}
