/*
 * Holds the plugin's global connection, authentication, validation, blackout and sync-delay
 * options in memory, and moves them to and from the host's settings store through the
 * RMSPluginHost given at construction. Nothing is read until LoadSettings runs; it then replaces
 * the initial field values of every key it reads. Saving is split into three calls: SaveSettings
 * writes the connection, authentication and validation keys, SaveBlackoutSettings writes the
 * blackout keys, and SaveSyncCylesDelaySettings writes the delay, so each caller writes only its
 * own group. The properties store and return the fields without any checks.
 */
using System;
using CALLABEX.RMS.Plugin;
using CALLABEX.RMS.Plugin.Scheduling;

namespace RMSExchangeEWSPlugin
{
    /// <summary>
    /// A setter only changes the in-memory value; the change reaches the store only when the
    /// matching save method is called afterwards.
    /// </summary>
    public class PluginSettings
    {
        #region Private 

        /// <summary>
        /// Saved and loaded as a decimal integer string. SaveSettings forces it to 0 whenever
        /// _allowValidationErrors is false, so a stored nonzero value survives only while that
        /// switch is on.
        /// </summary>
        private int             _validationErrorFlags = 0;

        private bool            _allowValidationErrors              = false;
        private bool            _useWindowsAuthentication = false;
        private bool            _useCertificateAuthentication = false; 
        /// <summary>
        /// Backs the property NoSSLCertificateValidation, whose name differs slightly from this
        /// field's.
        /// </summary>
        private bool            _noSSLCertificationValidation       = false;
        /// <summary>
        /// Stays false until LoadSettings runs. After loading, a missing key yields true, because
        /// the load default is the string "True".
        /// </summary>
        private bool            _blackoutEnabled                    = false;

        private RMSPluginHost   _pluginHost;

        /// <summary>
        /// Each of the four account values below is read first with the three-argument form
        /// (passing true). If that gives null or empty, it is read again with the two-argument
        /// form. MappedCertificatePath gets no such second read.
        /// </summary>
        private string          _webServiceURL                      = string.Empty;
        private string          _webServiceLoginID                  = string.Empty;
        private string          _webServicePassword                 = string.Empty;
        private string          _webServiceDomain                   = string.Empty;
        private string          _mappedCertificatePath              = string.Empty;

        /// <summary>
        /// LoadSettings and the save methods never touch these two fields, so only their setters
        /// change them from 30 and 90.
        /// </summary>
        private int             _syncWindowDaysPast                 = 30;
        private int             _syncWindowDaysFuture               = 90;
        /// <summary>
        /// None of the save methods writes this value, so a value set through the property lasts
        /// only until the next LoadSettings.
        /// </summary>
        private int             _calendarViewSpanPeriod             = 5000;
        /// <summary>
        /// The default of 15 matches the load default. SaveSyncCylesDelaySettings stores it under
        /// the key RMSTrollerDelayMinutes.
        /// </summary>
        private int             _syncCyclesDelay                    = 15;

        /// <summary>
        /// The blackout check reads only the hour, minute and second. LoadSettings parses a
        /// time-only string, which DateTime.Parse places on the current date.
        /// </summary>
        private DateTime        _blackoutStartTime                  = default(DateTime);
        private DateTime        _blackoutEndTime                    = default(DateTime);

        #endregion

        /// <summary>
        /// The host must be non-null before LoadSettings or any save method runs, since each of
        /// them dereferences it.
        /// </summary>
        public PluginSettings(RMSPluginHost pluginHost)
        {
            _pluginHost = pluginHost;
        }

        #region Public Properties

        public string WebServiceURL
        {
            get { return _webServiceURL; }
            set { _webServiceURL = value; }
        }
        public string WebServiceLoginID
        {
            get { return _webServiceLoginID; }
            set { _webServiceLoginID = value; }
        }
        public string WebServicePassword
        {
            get { return _webServicePassword; }
            set { _webServicePassword = value; }
        }
        public string WebServiceDomain
        {
            get { return _webServiceDomain; }
            set { _webServiceDomain = value; }
        }

        public string MappedCertificatePath
        {
            get { return _mappedCertificatePath; }
            set { _mappedCertificatePath = value; }
        }

        public bool AllowValidationErrors
        {
            get { return _allowValidationErrors; }
            set { _allowValidationErrors = value; }
        }
        public bool   UseWindowsAuthentication
        {
            get { return _useWindowsAuthentication; }
            set { _useWindowsAuthentication = value; }
        }
        public bool UseCertificateAuthentication
        {
            get { return _useCertificateAuthentication; }
            set { _useCertificateAuthentication = value; }
        }
        public bool NoSSLCertificateValidation
        {
            get { return _noSSLCertificationValidation; }
            set { _noSSLCertificationValidation = value; }
        }

        public int ValidationErrorFlags
        {
            get { return _validationErrorFlags; }
            set { _validationErrorFlags = value; }
        }

        public int   SyncWindowDaysPast
        {
            get { return _syncWindowDaysPast; }
            set { _syncWindowDaysPast = value; }
        }
        public int SyncWindowDaysFuture
        {
            get { return _syncWindowDaysFuture; }
            set { _syncWindowDaysFuture = value; }
        }
        public int CalendarViewSpanPeriod
        {
            get { return _calendarViewSpanPeriod; }
            set { _calendarViewSpanPeriod = value; }
        }

        public bool BlackoutEnabled
        {
            get { return _blackoutEnabled; }
            set { _blackoutEnabled = value; }
        }
        public DateTime BlackoutStartTime
        {
            get { return _blackoutStartTime; }
            set { _blackoutStartTime = value; }
        }
        public DateTime BlackoutEndTime
        {
            get { return _blackoutEndTime; }
            set { _blackoutEndTime = value; }
        }

        public int SyncCyclesDelay
        {
            get { return _syncCyclesDelay; }
            set { _syncCyclesDelay = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the global settings from the RMS configuration file.
        /// </summary>
        public void LoadSettings()
        {
            // Example: if the call with true returns "" and the two-argument call returns a URL,
            // that URL is kept. If both are empty, the field stays empty.
            _webServiceURL              = _pluginHost.LoadSetting("WebServiceURL", "", true);
            // For legacy support, we load the web service URL from the global section if we cannot get it from the room-agnostic.
            if (string.IsNullOrEmpty(_webServiceURL))
            {
                _webServiceURL = _pluginHost.LoadSetting("WebServiceURL", "");
            }
            _webServiceLoginID          = _pluginHost.LoadSetting("WebServiceLoginID", "", true);
            if (string.IsNullOrEmpty(_webServiceLoginID))
            {
                _webServiceLoginID = _pluginHost.LoadSetting("WebServiceLoginID", "");
            }
            _webServicePassword         = _pluginHost.LoadSetting("WebServicePassword", "", true);
            if (string.IsNullOrEmpty(_webServicePassword))
            {
                _webServicePassword = _pluginHost.LoadSetting("WebServicePassword", "");
            }
            _webServiceDomain           = _pluginHost.LoadSetting("WebServiceDomain", "", true);
            if (string.IsNullOrEmpty(_webServiceDomain))
            {
                _webServiceDomain = _pluginHost.LoadSetting("WebServiceDomain", "");
            }
            // Unlike the four keys above, there is no fallback read here, so a missing value
            // leaves the path empty.
            _mappedCertificatePath      = _pluginHost.LoadSetting("MappedCertificatePath", "", true);
            // int.Parse throws FormatException on non-numeric text. The exception escapes
            // LoadSettings and stops every later key from loading; those fields keep their
            // previous values, and SCHPlugin.LoadPluginGlobalSettings catches the exception.
            _validationErrorFlags       = int.Parse(_pluginHost.LoadSetting("ValidationErrorFlags", "0"));
            
            // load windows authentication flag
            Boolean.TryParse(_pluginHost.LoadSetting("AllowValidationErrorFlags", false), out _allowValidationErrors);
            // Boolean.TryParse accepts "True" or "False" in any letter case. On text it cannot
            // parse, it sets the out field to false, and its ignored return value means a bad
            // entry reads as off. The allow-errors switch above is read from
            // AllowValidationErrorFlags, the same key SaveSettings writes.
            Boolean.TryParse(_pluginHost.LoadSetting("WindowsAuthentication", false), out _useWindowsAuthentication);
            Boolean.TryParse(_pluginHost.LoadSetting("CertificateAuthentication", false), out _useCertificateAuthentication);
            Boolean.TryParse(_pluginHost.LoadSetting("NoSSLCertificateValidation", false), out _noSSLCertificationValidation);
            // Unlike the other switches, blackout defaults to on, because a missing key loads the
            // string "True".
            Boolean.TryParse(_pluginHost.LoadSetting("BlackoutEnabled", true.ToString()), out _blackoutEnabled);
            // With the defaults, the window runs from 23:00 to 05:00. That crosses midnight, so
            // SCHPlugin.BeginTrollingProcess takes its wrapped branch. DateTime.Parse throws
            // FormatException on unreadable text, which ends the load before the span and the
            // delay are read.
            _blackoutStartTime          = DateTime.Parse(_pluginHost.LoadSetting("BlackoutStartTime", "11:00:00 PM"));
            _blackoutEndTime            = DateTime.Parse(_pluginHost.LoadSetting("BlackoutEndTime", "5:00:00 AM"));
            // The span of the calendar views in months. When the key is missing, the value becomes
            // 3, not the field default of 5000.
            _calendarViewSpanPeriod     = int.Parse(_pluginHost.LoadSetting("CalendarViewSpanPeriodInMonths", "3"));
            // int.Parse throws on non-numeric text, as with the flags above. The value is not
            // range-checked, so 0 or a negative number is kept as given.
            _syncCyclesDelay            = int.Parse(_pluginHost.LoadSetting("RMSTrollerDelayMinutes", "15"));
        }

        /// <summary>
        /// Saves the global settings from the RMS configuration file.
        /// </summary>
        public void SaveSettings()
        {
            // The URL serves every sign-in method. The account fields are written whenever Login
            // signs in with them, that is unless certificate authentication alone is on; then the
            // values already stored are left as they were.
            _pluginHost.SaveSetting("WebServiceURL", _webServiceURL, true);
            if (_useWindowsAuthentication || !_useCertificateAuthentication)
            {
                _pluginHost.SaveSetting("WebServiceLoginID", _webServiceLoginID, true);
                _pluginHost.SaveSetting("WebServicePassword", _webServicePassword, true);
                _pluginHost.SaveSetting("WebServiceDomain", _webServiceDomain, true);
            }
            
            // Mapped path is an option for certificate authentication
            if (_useCertificateAuthentication)
            {
                // With certificate authentication off, the stored path is left as it was rather
                // than cleared.
                _pluginHost.SaveSetting("MappedCertificatePath", _mappedCertificatePath, true);
            }

            if (!_allowValidationErrors)
            {
                // This clears the in-memory field as well, so after saving ValidationErrorFlags
                // reads 0 while the switch is off. Example: flags of 6 with the switch off are
                // saved as "0" and read back as 0.
                _validationErrorFlags = 0;
            }
            
            // These five keys use only the two-argument form, unlike the account keys above, which
            // are saved with true.
            _pluginHost.SaveSetting("WindowsAuthentication", _useWindowsAuthentication.ToString());
            _pluginHost.SaveSetting("CertificateAuthentication", _useCertificateAuthentication.ToString());
            _pluginHost.SaveSetting("ValidationErrorFlags", _validationErrorFlags.ToString());
            _pluginHost.SaveSetting("AllowValidationErrorFlags", _allowValidationErrors.ToString());
            _pluginHost.SaveSetting("NoSSLCertificateValidation", _noSSLCertificationValidation.ToString());
        }

        /// <summary>
        /// Saves the blackout settings from the RMS configuration file.
        /// </summary>
        public void SaveBlackoutSettings()
        {
            // When blackout is off, only the flag is written. The stored start and end times are
            // kept and come back into effect when blackout is turned on again.
            if (_blackoutEnabled == true)
            {
                _pluginHost.SaveSetting("BlackoutEnabled", _blackoutEnabled.ToString());
                // ToLongTimeString drops the date and uses the current culture's long time
                // pattern. LoadSettings reads the value back with DateTime.Parse under the same
                // culture.
                _pluginHost.SaveSetting("BlackoutStartTime", _blackoutStartTime.ToLongTimeString());
                _pluginHost.SaveSetting("BlackoutEndTime", _blackoutEndTime.ToLongTimeString());
            }
            else
            {
                _pluginHost.SaveSetting("BlackoutEnabled", _blackoutEnabled.ToString());
            }
        }

        /// <summary>
        /// Saves the sync. cycles delay  settings from the RMS configuration file.
        /// </summary>
        public void SaveSyncCylesDelaySettings()
        {
            // Written as a decimal string under the same key that LoadSettings reads back with
            // int.Parse.
            _pluginHost.SaveSetting("RMSTrollerDelayMinutes", _syncCyclesDelay.ToString());
        }

        #endregion
    }
}
