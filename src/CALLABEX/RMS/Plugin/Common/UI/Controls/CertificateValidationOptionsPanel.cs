/*
 * Lets the user pick one of three certificate validation modes (none, strict, or accept listed
 * failures) and which X509 chain failures to tolerate, and exposes the choices as bindable
 * properties. Each setter stores its value and pushes it into a radio button or into the
 * checkboxes while holding a ReaderWriterLock writer lock. The CheckedChanged handlers copy
 * control state back into the fields and raise PropertyChanged. The strict and no-validation
 * branches, and the checkbox handler, skip that notification while the matching writer lock is
 * held. Each failure checkbox carries X509ChainStatusFlags in its Tag, and
 * AllowedValidationFailureFlags is an int mask built from those tags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

namespace CALLABEX.RMS.Plugin.Common.UI.Controls
{
    [ToolboxBitmap(typeof(CertificateValidationOptionsPanel))]
    public partial class CertificateValidationOptionsPanel : UserControl, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Notifications
        /// <summary>
        /// Raised from the CheckedChanged handlers with the name of the public property whose
        /// backing field changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The string must match a public property name exactly, because listeners look the
        /// property up by that name.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion // End INotifyPropertyChanged Notifications

        #region Properties

        [Bindable(true), DefaultValue(true), SettingsBindable(true), Description("Does not use SSL certificate validation"), Browsable(true)]
        public bool NoCertificateValidation
        {
            get { return _noCertificateValidationFlag; }
            set
            {
                // Equal values return before any locking, so the radio button is left untouched.
                if (value == _noCertificateValidationFlag) { return; }
                try
                {
                    // AcquireWriterLock waits at most 1 ms and throws on timeout, which the empty
                    // catch absorbs. While the lock is held, RadioButtonChanged runs on this
                    // thread as Checked changes below; it updates the field but skips
                    // PropertyChanged.
                    _strictLock.AcquireWriterLock(1);
                    _noCertificateValidationFlag = value;
                    // Checking this button unchecks its sibling radio buttons in the same layout
                    // panel, and their handlers update their own fields. Setting false can leave
                    // all three unchecked.
                    _noSSLValidationRadioButton.Checked = _noCertificateValidationFlag;
                }
                catch (Exception)
                {
                }
                finally
                {
                    _strictLock.ReleaseLock();
                }
            }
        }

        [Bindable(true), DefaultValue(false), SettingsBindable(true), Description("Forces strict validation of certificates."), Browsable(true)]
        public bool EnforceStrictCertificateValidation
        {
            get { return _enforceStrictCertificateValidationFlag; }
            set
            {
                if (value == _enforceStrictCertificateValidationFlag) { return; }
                try
                {
                    // Shares _strictLock with NoCertificateValidation, so RadioButtonChanged
                    // treats a change from either setter the same way: the field follows the
                    // button and no notification is raised.
                    _strictLock.AcquireWriterLock(1);
                    _enforceStrictCertificateValidationFlag = value;
                    _enforceStrictCertificateValidationRadioButton.Checked = _enforceStrictCertificateValidationFlag;
                }
                catch (Exception)
                {
                }
                finally
                {
                    _strictLock.ReleaseLock();
                }
            }
        }
        [Bindable(true), DefaultValue(false), SettingsBindable(true), Description("Allows invalid certificates."), Browsable(true)]
        public bool AllowInvalidCertificates
        {
            get { return _allowInvalidCertificatesFlag; }
            set
            {
                if (value == _allowInvalidCertificatesFlag) { return; }
                try
                {
                    _looseLock.AcquireWriterLock(1);
                    _allowInvalidCertificatesFlag = value;
                    // Changing this button runs the accept-failures branch of RadioButtonChanged,
                    // which enables or disables the failure checkbox panel to match.
                    _allowInvalidCertificatesRadioButton.Checked = _allowInvalidCertificatesFlag;
                }
                catch (Exception)
                {
                }
                finally
                {
                    _looseLock.ReleaseLock();
                }
            }
        }


        [Bindable(true), DefaultValue(0), SettingsBindable(true), Description("Bitflag of allowed certificate validation failure flags."), Browsable(true)]
        public int AllowedValidationFailureFlags
        {
            get { return _allowedFailureFlags; }
            set
            {
                if (value == _allowedFailureFlags) { return; }
                try
                {
                    // While this writer lock is held, CheckBoxCheckChanged ignores the Checked
                    // changes made by SetFlagCheckBoxes. The mask assigned here is therefore kept
                    // exactly, including bits that no checkbox covers.
                    _flagsLock.AcquireWriterLock(1);
                    _allowedFailureFlags = value;
                    SetFlagCheckBoxes();
                }
                catch (Exception)
                {
                }
                finally
                {
                    _flagsLock.ReleaseLock();
                }
            }
        }

        #endregion // End Properties

        /// <summary>
        /// Starts true to match the designer, which checks the no-validation radio button.
        /// </summary>
        private bool _noCertificateValidationFlag = true;
        private bool _enforceStrictCertificateValidationFlag;
        private bool _allowInvalidCertificatesFlag;
        private int _allowedFailureFlags;
        /// <summary>
        /// Each lock is taken by a setter so that the handlers, running on the same thread, can
        /// tell a programmatic change from a user click.
        /// </summary>
        private ReaderWriterLock _strictLock = new ReaderWriterLock();
        private ReaderWriterLock _looseLock = new ReaderWriterLock();
        private ReaderWriterLock _flagsLock = new ReaderWriterLock();

        public CertificateValidationOptionsPanel()
        {
            InitializeComponent();
            // Set tags on checkboxes
            _xAllowExpiredCert.Tag = X509ChainStatusFlags.NotTimeValid;
            _xAllowRevokedCert.Tag = X509ChainStatusFlags.Revoked;
            _xAllowInvalidSignature.Tag = X509ChainStatusFlags.NotSignatureValid;
            _xAllowInvalidKeyUsage.Tag = X509ChainStatusFlags.NotValidForUsage;
            _xAllowUntrustedCert.Tag = X509ChainStatusFlags.UntrustedRoot;
            // Some boxes stand for several chain status flags combined with OR. Checking such a
            // box sets all of them in the mask, and unchecking clears all of them.
            _xAllowInvalidCRL.Tag = (X509ChainStatusFlags.RevocationStatusUnknown | X509ChainStatusFlags.OfflineRevocation);
            _xAllowInvalidCTL.Tag = (X509ChainStatusFlags.CtlNotTimeValid | X509ChainStatusFlags.CtlNotSignatureValid | X509ChainStatusFlags.CtlNotValidForUsage);
            _xAllowInvalidChain.Tag = (X509ChainStatusFlags.Cyclic | X509ChainStatusFlags.InvalidExtension | X509ChainStatusFlags.PartialChain| X509ChainStatusFlags.NoIssuanceChainPolicy);
            _xAllowInvalidConstraints.Tag = (X509ChainStatusFlags.InvalidPolicyConstraints | X509ChainStatusFlags.InvalidBasicConstraints | X509ChainStatusFlags.InvalidNameConstraints | X509ChainStatusFlags.HasNotSupportedNameConstraint | X509ChainStatusFlags.HasNotDefinedNameConstraint | X509ChainStatusFlags.HasNotPermittedNameConstraint | X509ChainStatusFlags.HasExcludedNameConstraint);
            // Set self
            _noCertificateValidationFlag = true;
            // These run before the handlers below are attached, so neither they nor the designer's
            // initial check raise PropertyChanged.
            _enforceStrictCertificateValidationRadioButton.Checked = false;
            _allowInvalidCertificatesRadioButton.Checked = false;
            _allowedValidationFailuresPanel.Enabled = false;
            // Wire up check changed event handlers
            _noSSLValidationRadioButton.CheckedChanged += RadioButtonChanged;
            _enforceStrictCertificateValidationRadioButton.CheckedChanged += RadioButtonChanged;
            _allowInvalidCertificatesRadioButton.CheckedChanged += RadioButtonChanged;
            // Wire up failure flags
            foreach (Control control in _allowedValidationFailuresPanel.Controls)
            {
                // This is an exact type match, so a CheckBox subclass in the panel would not be
                // wired, although SetFlagCheckBoxes, which uses is, would still set it.
                if (control.GetType() == typeof(CheckBox))
                {
                    ((CheckBox)control).CheckedChanged += CheckBoxCheckChanged;
                }
            }
        }

        #region CheckBox/RadioButton handlers

        /// <summary>
        /// One handler serves all three radio buttons, told apart by sender. Any sender other than
        /// the strict or no-validation button falls to the accept-failures branch.
        /// </summary>
        private void RadioButtonChanged(object sender, EventArgs e)
        {
            if (sender == _enforceStrictCertificateValidationRadioButton)
            {
                // Handle strict radio button. The flag follows the button even during a setter,
                // which may have cleared it by checking a sibling.
                _enforceStrictCertificateValidationFlag = _enforceStrictCertificateValidationRadioButton.Checked;
                // Returns after updating the field, so sets made through the
                // EnforceStrictCertificateValidation or NoCertificateValidation setters skip the
                // panel update and the notification.
                if (_strictLock.IsWriterLockHeld) { return; }
                // This branch can only disable the panel, never enable it; enabling comes solely
                // from the accept-failures branch.
                if (_allowedValidationFailuresPanel.Enabled)
                {
                    _allowedValidationFailuresPanel.Enabled = !_enforceStrictCertificateValidationFlag;
                }
                NotifyPropertyChanged("EnforceStrictCertificateValidation");
            }
            else if (sender == _noSSLValidationRadioButton)
            {
                // Handle no SSL radio button
                _noCertificateValidationFlag = _noSSLValidationRadioButton.Checked;
                if (_strictLock.IsWriterLockHeld) { return; }
                if (_allowedValidationFailuresPanel.Enabled)
                {
                    _allowedValidationFailuresPanel.Enabled = !_noCertificateValidationFlag;
                }
                NotifyPropertyChanged("NoCertificateValidation");
            }
            else
            {
                // Handle loose radio button
                if (_looseLock.IsReaderLockHeld) { return; }
                // The panel is enabled exactly while this button is checked, so choosing another
                // mode unchecks it and greys out the failure checkboxes.
                _allowInvalidCertificatesFlag = _allowInvalidCertificatesRadioButton.Checked;
                _allowedValidationFailuresPanel.Enabled = _allowInvalidCertificatesFlag;
                NotifyPropertyChanged("AllowInvalidCertificates");
            }
        }

        /// <summary>
        /// Keeps _allowedFailureFlags in step with user clicks: checking a box adds its Tag bits
        /// with OR, and unchecking removes them.
        /// </summary>
        private void CheckBoxCheckChanged(object sender, EventArgs e)
        {
            if (_flagsLock.IsWriterLockHeld) { return; }
            // Update flags
            if (((CheckBox)sender).Checked)
            {
                // For example, a mask of 1 (NotTimeValid) plus a check on the revoked box, whose
                // Tag is Revoked = 4, gives 5.
                _allowedFailureFlags |= (Int32)((CheckBox)sender).Tag;
            }
            else
            {
                // XOR with Int32.MaxValue flips the low 31 bits of the Tag, giving a mask that
                // clears the tag bits and the sign bit. Unchecking revoked from 5 gives 5 &
                // 0x7FFFFFFB = 1.
                _allowedFailureFlags &= (Int32)(((CheckBox)sender).Tag) ^ Int32.MaxValue;
            }
            NotifyPropertyChanged("AllowedValidationFailureFlags");
        }

        #endregion // End CheckBox/RadioButton handlers

        private void SetFlagCheckBoxes()
        {
            // Set the values in the checkboxes
            foreach (Control control in _allowedValidationFailuresPanel.Controls)
            {
                // A box shows checked if any one of its Tag bits is set, so a mask holding only
                // OfflineRevocation checks the CRL box. A mask of 0 unchecks every tagged box.
                if (control is CheckBox && control.Tag != null)
                {
                    ((CheckBox)control).Checked = ((_allowedFailureFlags & (Int32)((CheckBox)control).Tag) == 0) ? false : true;
                }
            }
        }

        /// <summary>
        /// Empty, but attached to the binding source in InitializeComponent, so deleting it also
        /// needs that wiring removed.
        /// </summary>
        private void checkedStatesBindingSource_CurrentChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty, but attached as the layout panel's Paint handler in InitializeComponent.
        /// </summary>
        private void _mainLayoutPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void flowLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Empty, but attached in InitializeComponent. The real work for this button happens in
        /// RadioButtonChanged.
        /// </summary>
        private void _enforceStrictCertificateValidationRadioButton_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
