/*
 * Implements the host's ISCHPlugin interface as a COM-visible object and hands scheduling work to
 * SCHImplementation. The host must call Initialize first: it wraps the host object, loads the
 * global PluginSettings and builds the implementation over them, and DisplayGlobalConfig rebuilds
 * both after its dialog closes. BeginTrollingProcess checks the blackout window, then logs in and
 * starts a troll. ProcessAppointments, AddPostedAppointment and ModifyAppointment each load a
 * fresh RoomSettings for the room and refuse unconfigured rooms, and EndTrollingProcess ends the
 * troll and logs off. Failures are caught and reported by returning false, with the reason left in
 * ErrorDescription.
 */
using System;
using System.Windows.Forms;

using CALLABEX.RMS.Plugin;
using CALLABEX.RMS.Plugin.Scheduling;
using CALLABEX.RMS.Plugin.Scheduling.Forms;

namespace RMSExchangeEWSPlugin
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class SCHPlugin : ISCHPlugin
    {
        #region Constants
        private const string PLUGIN_VERSION_DATE    = "05/28/2015";
        private const string PLUGIN_COMMENTS        = "Support Email: support@vendor.example";
        private const bool   PLUGIN_GLOBAL_CONFIGURATION_SUPPORTED = true;
        private const bool   PLUGIN_GLOBAL_CONFIGURATION_REQUIRED = true;
        /// <summary>
        /// Names the room configuration control as an assembly file name and a full type name
        /// joined by a colon. The host receives this string through ASPRoomConfigPage.
        /// </summary>
        private const string PLUGIN_ROOM_CONFIGURATION_ASP = "RMSExchangeEWSPluginWebControl.dll:CALLABEX.RMS.Plugin.Scheduling.ExchangeEWS." +
                                                             "SchedulingPluginWebControl";
        /// <summary>
        /// False here, and ProcessAppointmentNotification likewise always returns false.
        /// </summary>
        private const bool   PLUGIN_APPOINTMENT_NOTIFICATIONS_SUPPORTED = false;
        private const bool   PLUGIN_ALLOW_SERVER_TO_AUTO_HANDLE_APPOINTMENT_NOTIFICATIONS = false;
        #endregion

        #region Private variables

        /// <summary>
        /// Holds the last failure text. Failures overwrite it and a blackout skip empties it, but a
        /// successful call does not clear it, so it can still hold an earlier error.
        /// </summary>
        private string                      _errorDescription = "";
        /// <summary>
        /// Passed by ref into each RoomSettings built for a room operation;
        /// LoadPluginGlobalSettings replaces it with a new object on every call.
        /// </summary>
        private PluginSettings              _pluginSettings;

        private RMSPluginHost               _pluginHost;

        /// <summary>
        /// Null until Initialize reaches its last step. A method that uses it before then throws
        /// NullReferenceException inside its try block and returns false with that message.
        /// </summary>
        private SCHImplementation _schImplementation;

        /// <summary>
        /// Built once for the type from this assembly's attributes, and shared by the name,
        /// version, company and legal properties.
        /// </summary>
        private static readonly AssemblyInfoReader AssemblyAccess = new AssemblyInfoReader(typeof(SCHPlugin).Assembly);

        #endregion

        #region Interface Properties

        /// <summary>
        /// Name and DLLName both return the assembly title.
        /// </summary>
        public string Name             { get { return AssemblyAccess.AssemblyTitle;       } }
        public string DisplayName      { get { return AssemblyAccess.AssemblyProduct;     } }
        public string Version          { get { return AssemblyAccess.AssemblyVersion;     } }
        public string VersionDate      { get { return PLUGIN_VERSION_DATE;          } }
        public string CompanyName      { get { return AssemblyAccess.AssemblyCompany;     } }
        public string Description      { get { return AssemblyAccess.AssemblyDescription; } }
        public string DLLName          { get { return AssemblyAccess.AssemblyTitle;       } }
        public string LegalTrademarks  { get { return AssemblyAccess.AssemblyTrademark;   } }
        public string LegalCopyright   { get { return AssemblyAccess.AssemblyCopyright;   } }
        /// <summary>
        /// Path and Instance describe the hosting AppDomain rather than this plugin: its base
        /// directory and its numeric id.
        /// </summary>
        public string Path             { get { return AppDomain.CurrentDomain.BaseDirectory;  } }
        public long   Instance         { get { return AppDomain.CurrentDomain.Id;       } }

        public string ErrorDescription { get { return _errorDescription;                      } }

        /// <summary>
        /// Unlike the other properties, this one can fail. It then stores the full exception text,
        /// not just the message, and returns "Unknown" so the caller still gets a string.
        /// </summary>
        public string Owner 
        {
            get 
            {
                try { return _pluginHost.Owner; }
                catch (Exception e)
                {
                    _errorDescription = e.ToString();
                    return "Unknown";
                }
            }
        }

        public string Comments { get { return PLUGIN_COMMENTS; } }
        public string HelpFile { get { return "deprecated"; } }

        public bool GlobalConfigSupported { get { return PLUGIN_GLOBAL_CONFIGURATION_SUPPORTED; } }
        public bool GlobalConfigRequired { get { return PLUGIN_GLOBAL_CONFIGURATION_REQUIRED; } }

        public string ASPRoomConfigPage { get { return PLUGIN_ROOM_CONFIGURATION_ASP; } }

        public bool ApptNotificationsSupported { get { return PLUGIN_APPOINTMENT_NOTIFICATIONS_SUPPORTED; } }
        public bool AutoHandleApptNotifications { get { return PLUGIN_ALLOW_SERVER_TO_AUTO_HANDLE_APPOINTMENT_NOTIFICATIONS; } }

        #endregion

        #region Interface Methods

        public bool Initialize(ref Object oPluginHost)
        {
            try
            {
                _pluginHost = new RMSPluginHost(oPluginHost);

                // Because the wrapper is created with new, only the oPluginHost test can be true.
                // When it is, neither the settings nor the implementation is built.
                if ((oPluginHost == null) || (_pluginHost == null))
                {
                    _errorDescription = "Initializing SCH Plugin: Failed, _pluginHost is null";
                    return false;
                }

                // Must run before the implementation is built, because the implementation is
                // constructed from _pluginSettings. A load error only sets _errorDescription, so
                // Initialize still returns true with partly loaded settings.
                LoadPluginGlobalSettings();

                log(RMSDebugMessageType.UI, "(INIT) Initializing SCH Plugin: " + Name);

                _schImplementation = new SCHImplementation(_pluginHost, _pluginSettings);

                return true;
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }

        public bool Register()
        {
            try
            {
                log(RMSDebugMessageType.UI, "(REG) Registering SCH Plugin: " + Name);

                // The implementation's failure text is both logged and copied to ErrorDescription,
                // so the host sees the same reason that appears in the debug output.
                if(_schImplementation.Register()) { return true; }
                else
                {
                    log(RMSDebugMessageType.IMPT, "(INIT) Registering SCH Plugin: Failed: " + _schImplementation.ErrorDescription);
                    _errorDescription = _schImplementation.ErrorDescription;
                    return false;
                }
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Registered and Unregister only log and return true; neither one changes any state.
        /// </summary>
        public bool Registered()
        {
            try
            {
                log(RMSDebugMessageType.UI, "(REGS) Registered SCH Plugin: " + Name);
                return true;
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }

        public bool Unregister()
        {
            try
            {
                log(RMSDebugMessageType.UI, "(UREG) Unregistered SCH Plugin: " + Name);
                return true;
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }

        public void Terminate()
        {
            try
            {
                log(RMSDebugMessageType.UI, "(TERM) Terminating SCH Plugin: " + Name);
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
            }
            finally
            {
                // Runs even if logging threw. Once the host is null, both log overloads do
                // nothing, while the implementation and settings objects are kept.
                _pluginHost = null;
            }
        }

        public void About()
        {
            try
            {
                AboutPluginForm apfAboutPluginForm = new AboutPluginForm(this);
                // ShowDialog blocks until the form closes; an exception from the form only sets
                // ErrorDescription.
                apfAboutPluginForm.ShowDialog();
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
            }
        }


        public bool DisplayGlobalConfig()
        {
            try
            {
                // The dialog gets the host, not the settings object, so the settings are loaded
                // again after it closes to pick up whatever it saved, and the implementation,
                // which keeps its settings and its web service API, is built anew over them.
                GlobalConfigurationDialog gcdGlobalConfig = new GlobalConfigurationDialog(_pluginHost, this);
                gcdGlobalConfig.ShowDialog();
                LoadPluginGlobalSettings();
                // Rebuilt on every call, whether or not the dialog saved anything, so the previous
                // implementation object is dropped each time.
                _schImplementation = new SCHImplementation(_pluginHost, _pluginSettings);

                return true;
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }

        public bool DisplayRoomConfigUI(ref Object oRoom)
        {
            try
            {
                // Returns true without reading oRoom or opening any window.
                return true;
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }


        public bool BeginTrollingProcess()
        {
            try
            {
                // Combines today's date with the stored time of day, so the window is always
                // checked against the current calendar day.
                DateTime dblackoutTimestart = new DateTime(DateTime.Now.Year,
                        DateTime.Now.Month,
                        DateTime.Now.Day,
                        _pluginSettings.BlackoutStartTime.Hour,
                        _pluginSettings.BlackoutStartTime.Minute,
                        _pluginSettings.BlackoutStartTime.Second);

                DateTime dblackoutendtime = new DateTime(DateTime.Now.Year,
                        DateTime.Now.Month,
                        DateTime.Now.Day,
                        _pluginSettings.BlackoutEndTime.Hour,
                        _pluginSettings.BlackoutEndTime.Minute,
                        _pluginSettings.BlackoutEndTime.Second);

                // There are two cases. When start comes before end, the window falls within one
                // day and includes both ends; for example, 01:00 to 04:00 blocks 02:00. When start
                // comes after end, the window wraps past midnight; the defaults of 23:00 to 05:00
                // block both 23:30 and 02:30 but not 12:00. Equal times match neither branch, so
                // no blackout applies.
                if (_pluginSettings.BlackoutEnabled)
                {
                    if (dblackoutTimestart < dblackoutendtime)
                    {
                        if (DateTime.Now >= dblackoutTimestart && DateTime.Now <= dblackoutendtime)
                        {
                            log(RMSDebugMessageType.UI, "(BLAK) Blackout Period is effect, unable to troll");
                            // Empties the error text so a blackout skip is not reported with a
                            // stale message. False is returned as for a real failure, and no login
                            // is attempted.
                            _errorDescription = ""; return false;
                        }
                    }
                    else if (dblackoutTimestart > dblackoutendtime)
                    {
                        if (DateTime.Now >= dblackoutTimestart || DateTime.Now <= dblackoutendtime)
                        {
                            log(RMSDebugMessageType.UI, "(BLAK) Blackout Period is effect, unable to troll");
                            _errorDescription = ""; return false;
                        }
                    }
                }

                // Login comes before BeginTroll. If login fails, BeginTroll is not called, and the
                // implementation's own error text is logged and stored with a prefix.
                if (_schImplementation.Login())
                {
                    log(RMSDebugMessageType.UI, "(TROL) Begin Trolling: " + Name);

                    if (_schImplementation.BeginTroll()) { return true; }
                    else
                    {
                        _errorDescription = _schImplementation.ErrorDescription;

                        log(RMSDebugMessageType.IMPT, "(TROL) Begin Trolling Failed: " + _errorDescription);
                        return false;
                    }
                }
                else
                {
                    log(RMSDebugMessageType.IMPT, "(TROL) Begin Trolling Failed:  Logon() Failed: " + _schImplementation.ErrorDescription);
                    _errorDescription = "(TROL) Begin Trolling Failed:  Logon() Failed: " + _schImplementation.ErrorDescription;
                    return false;
                }
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }

        public bool EndTrollingProcess()
        {
            try
            {
                log(RMSDebugMessageType.UI, "(TROL) End Trolling: " + Name);

                // Logoff is called only after EndTroll succeeds. When EndTroll fails, false is
                // returned without calling Logoff.
                if (_schImplementation.EndTroll())
                {
                    if (_schImplementation.Logoff()) { return true; }
                    else
                    {
                        _errorDescription = _schImplementation.ErrorDescription;
                        log(RMSDebugMessageType.IMPT, "(TROL) End Trolling: Logoff() Failed, " + _errorDescription);
                        return false;
                    }
                }
                else
                {
                    _errorDescription = _schImplementation.ErrorDescription;
                    log(RMSDebugMessageType.IMPT, "(TROL) End Trolling: EndTroll() Failed, " + _errorDescription);
                    return false;
                }
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }

        public bool ProcessAppointments(ref Object oRoom)
        {
            // Starts false, so a caught exception or an unconfigured room returns false; only a
            // successful ProcessAppointments call sets it to true.
            bool retVal = false;

            try
            {
                RMSRoom room = new RMSRoom(oRoom);

                log(RMSDebugMessageType.UI, "(TROL) Process Room: " + room.RoomName);

                // Loaded settings for the room.
                RoomSettings settings = new RoomSettings(ref _pluginHost, ref room, ref _pluginSettings);
                // Configured, tested below, comes from the base class and is meaningful only after
                // this load.
                settings.LoadSettings();

                // Verified that the room settings have been loaded.
                log(RMSDebugMessageType.UI, "(TROL) Room Loaded: " + room.idRoomID);

                if (!settings.Configured)
                {
                    retVal = false;
                    _errorDescription = "This room has not been configured for the scheduling interface.";
                    log(RMSDebugMessageType.UI, "(TROL) ROOM NOT CONFIGURED: " + _errorDescription);
                }
                else
                {
                    // The trailing 2 is passed as the extended indent level for these two detail
                    // lines.
                    log(RMSDebugMessageType.UI, "Mail Box Address: " + settings.MailboxEmailAddress, 2);
                    log(RMSDebugMessageType.UI, "Mail Box Name   : " + settings.MailboxName, 2);
                    log(RMSDebugMessageType.UI, "(TROL) Started");

                    if (_schImplementation.ProcessAppointments(settings, room))
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                        _errorDescription = _schImplementation.ErrorDescription;
                        log(RMSDebugMessageType.IMPT, "(TROL) Failed; " + _errorDescription);
                    }

                    room = null;
                    settings = null;
                }
            }
            catch (Exception e)
            {
                // The exception message is stored but not logged here, unlike in
                // ModifyAppointment; the finally block below still logs that the room is finished.
                _errorDescription = e.Message;
            }
            finally
            {
                log(RMSDebugMessageType.UI, "(TROL) Finished Room Troll.");
            }

            return retVal;
        }

        public bool ProcessAppointmentNotification(ref Object oAppointment, ref Object oNotifyMsg)
        {
            try
            {
                // Always returns false and logs at INFO, which matches ApptNotificationsSupported
                // being false.
                log(RMSDebugMessageType.INFO, "(NOTF) Unable to Process Notification : this plug-in does not support sending notification to appointment organizers.");
                return false;
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }

        public bool AddPostedAppointment(Object oRoom, ref Object oAppointment, bool bBypassConflictCheck)
        {
            try
            {
                bool retVal = true;

                // convert passed appointment to a known type for ease of use.
                RMSRoom room = new RMSRoom(oRoom);
                // Wraps the host's appointment object; the ref parameter is only read and never
                // reassigned.
                RMSAppointment rmsappointment = new RMSAppointment(oAppointment);

                // Load settings for the room.
                RoomSettings settings = new RoomSettings(ref _pluginHost, ref room, ref _pluginSettings);
                settings.LoadSettings();

                log(RMSDebugMessageType.UI, "(ADDA) Start Adding Posted Appointment.");
                log(RMSDebugMessageType.UI, "(ADDA) RMS Room: " + room.RoomName);
                log(RMSDebugMessageType.UI, "(ADDA) Mail Box: " + settings.MailboxName + " (" + settings.MailboxEmailAddress + ")", 2);

                if (!settings.Configured)
                {
                    retVal = false;
                    _errorDescription = "This room has not been configured for the scheduling interface.";
                    log(RMSDebugMessageType.UI, "(ADDA) ROOM NOT CONFIGURED: " + _errorDescription);
                }
                else
                {
                    log(RMSDebugMessageType.UI, "(ADDA) room successfully configured.");

                    // bBypassConflictCheck is passed through unchanged, and the implementation's
                    // failure text is copied to ErrorDescription.
                    if (_schImplementation.AddPostedAppointment(settings, room, rmsappointment, bBypassConflictCheck)) { retVal = true; }
                    else
                    {
                        _errorDescription = _schImplementation.ErrorDescription;
                        log(RMSDebugMessageType.INFO, "(ADDA) process room failed; " + _errorDescription);
                        retVal = false;
                    }
                }

                settings = null;

                log(RMSDebugMessageType.UI, "(ADDA) Finished Adding Posted Appointment.");

                return retVal;
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
                return false;
            }
        }

        public bool ModifyAppointment(Object oRoom, Object oAppointment, bool bBypassConflictCheck)
        {
            try
            {
                bool retVal = true;

                RMSRoom room = new RMSRoom(oRoom);
                RMSAppointment rmsappointment = new RMSAppointment(oAppointment);

                // Logs each time with its DateTimeKind (Utc, Local or Unspecified) before any
                // settings are loaded.
                log(RMSDebugMessageType.UI, "(MODA) Start (" + rmsappointment.utcStartTime.Kind + ") "
                    + rmsappointment.utcStartTime + ", End (" + rmsappointment.utcEndTime.Kind + ") "
                    + rmsappointment.utcEndTime);
                // Load settings for the room.
                RoomSettings settings = new RoomSettings(ref _pluginHost, ref room, ref _pluginSettings);
                settings.LoadSettings();

                log(RMSDebugMessageType.UI, "(MODA) Start Modifying Posted Appointment.");
                log(RMSDebugMessageType.UI, "(MODA) RMS Room: " + room.RoomName);
                log(RMSDebugMessageType.UI, "(MODA) Mail Box: " + settings.MailboxName + " (" + settings.MailboxEmailAddress + ")", 2);

                if (!settings.Configured)
                {
                    retVal = false;
                    _errorDescription = "This room has not been configured for the scheduling interface.";
                    log(RMSDebugMessageType.UI, "(MODA) ROOM NOT CONFIGURED: " + _errorDescription);
                }
                else
                {   
                    log(RMSDebugMessageType.UI, "(MODA) room successfully configured.");

                    if (_schImplementation.ModifyAppointment(settings, room, rmsappointment, bBypassConflictCheck))
                    {
                        retVal = true;
                    }
                    else
                    {
                        _errorDescription = _schImplementation.ErrorDescription;
                        log(RMSDebugMessageType.INFO, "(MODA) process room failed; " + _errorDescription);
                        retVal = false;
                    }
                }

                settings = null;

                log(RMSDebugMessageType.UI, "(MODA) Finished Modifying Posted Appointment.");

                return retVal;
            }
            catch (Exception e)
            {
                // Unlike AddPostedAppointment, an exception here is logged at INFO as well as
                // stored.
                _errorDescription = e.Message;
                log(RMSDebugMessageType.INFO, "(MODA) process room failed; " + _errorDescription);
                return false;
            }
        }

        #endregion

        public void log(RMSDebugMessageType MessageType, string Message)
        {
            // Logging is skipped while the host is null, which is the case before Initialize and
            // after Terminate. Each message gets a fixed prefix.
            if (_pluginHost != null)
                _pluginHost.DebugPost(MessageType, "--EXCH.EWS: " + Message);
        }

        /// <summary>
        /// logs the passed text to the Debug post using the passed type. Also has extendedLevel where author can add any level
        /// of tabs to the Message as a way of indenting per their needs.
        /// </summary>
        /// <param name="MessageType"></param>
        /// <param name="Message"></param>
        /// <param name="extendedLevel"></param>
        public void log(RMSDebugMessageType MessageType, string Message, int extendedLevel)
        {
            // Uses the same null guard and prefix as the two-argument overload.
            if (_pluginHost != null)
                _pluginHost.DebugPost(MessageType, "--EXCH.EWS: " + Message, extendedLevel);
        }

        /// <summary>
        /// Builds a new settings object on every call; SCHImplementation keeps the one it was built
        /// with. If loading throws, only the error text is set and the half-loaded object is kept.
        /// </summary>
        public void LoadPluginGlobalSettings()
        {
            try
            {
                _pluginSettings = new PluginSettings(_pluginHost);
                _pluginSettings.LoadSettings();
            }
            catch (Exception e)
            {
                _errorDescription = e.Message;
            }
        }
    }
}
