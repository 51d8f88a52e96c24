/*
 * Bridges a room-scheduling host and a Microsoft Exchange mailbox reached through the ExchangeAPI
 * wrapper. Login builds one long-lived ExchangeAPI from the plugin settings, and
 * ProcessAppointments then reuses it to pull incremental calendar changes per room and replay them
 * as host delete, add or modify calls, saving the returned sync state in the room settings.
 * Posting and editing appointments go the other way: each call builds, logs in and discards its
 * own ExchangeAPI. Failures come back as false, with the reason kept in the shared error text that
 * ErrorDescription exposes.
 */
using System;
using System.Collections.Generic;
using CALLABEX.RMS.Plugin;
using CALLABEX.RMS.Plugin.Scheduling;
using ExchangeEWSPlugin;

namespace RMSExchangeEWSPlugin
{
    public class SCHImplementation : ISCHImplementation
    {
        private RMSPluginHost _pluginHost = null;
        private PluginSettings _pluginSettings = null;
        private string _errorDescription = "";

        /// <summary>
        /// Connection shared by every ProcessAppointments call; Login creates it once and it must
        /// succeed before syncing, since ProcessAppointments uses it without a null check.
        /// </summary>
        private ExchangeAPI _webAPIForTrolling = null;

        #region SCHImplementation

        // error description
        public string ErrorDescription
        {
            // Holds the last recorded failure and is not cleared on success, so it is only
            // meaningful right after a method returns false. Some paths store the exception's full
            // ToString text, others only its Message.
            get { return this._errorDescription; }
        }

        // constructor
        public SCHImplementation(RMSPluginHost pluginHost, PluginSettings pluginSettings)
        {
            this._pluginHost = pluginHost;
            this._pluginSettings = pluginSettings;
        }
        // host object
        public IRMSPluginHost PluginHost
        {
            set
            {
                // The cast throws InvalidCastException if the supplied host is any IRMSPluginHost
                // other than RMSPluginHost.
                this._pluginHost = (RMSPluginHost)value;
            }
            get
            {
                return this._pluginHost;
            }
        }

      

        // registration
        public bool Register()
        {
            try
            {
                // Always returns true; the body holds no call that can throw.
                return true;
            }
            catch (Exception x)
            {
                this._errorDescription = x.ToString();
                return false;
            }
        }

        // login
        public bool Login()
        {
            // The connection is built only on the first call; later calls just repeat the login on
            // the existing object, whatever the settings now say.
            if (_webAPIForTrolling == null)
            {
                // Credential login is chosen when certificate authentication is off, whether or
                // not the Windows flag is set. Certificate login needs the certificate flag alone.
                // With both flags set neither branch runs, the field stays null, and the Login
                // call inside _loginImpl throws, so this method returns false with that
                // exception's message.
                if ((!_pluginSettings.UseWindowsAuthentication && !_pluginSettings.UseCertificateAuthentication) 
                    || (_pluginSettings.UseWindowsAuthentication && !_pluginSettings.UseCertificateAuthentication))
                {
                    // Use Windows Credentials
                    _webAPIForTrolling = new ExchangeAPI(_pluginSettings.WebServiceURL,
                                                         _pluginSettings.WebServiceDomain,
                                                         _pluginSettings.WebServiceLoginID,
                                                         _pluginSettings.WebServicePassword,
                                                         _pluginSettings.CalendarViewSpanPeriod);

                    _webAPIForTrolling.AllowedSSLValidatonErrors = _pluginSettings.ValidationErrorFlags;
                    _webAPIForTrolling.NoSSLCertificationValidation = _pluginSettings.NoSSLCertificateValidation;


                }
                else if (_pluginSettings.UseCertificateAuthentication && !_pluginSettings.UseWindowsAuthentication)
                {
                    // Use Certificate Credentials
                    var cert = CALLABEX.RMS.Plugin.Common.Utilities.X509Utils.GetCertificateFromStore(_pluginSettings.MappedCertificatePath);
                    // The certificate constructor takes the allowed SSL validation errors as an
                    // argument, while the credential branch assigns them through a property
                    // afterwards.
                    _webAPIForTrolling = new ExchangeAPI(_pluginSettings.WebServiceURL, cert, _pluginSettings.ValidationErrorFlags, _pluginSettings.CalendarViewSpanPeriod);
                    _webAPIForTrolling.NoSSLCertificationValidation = _pluginSettings.NoSSLCertificateValidation;
                }

            }



            // The field goes by ref, but _loginImpl never reassigns it, so the field keeps the
            // object built above.
            return _loginImpl(ref this._webAPIForTrolling);
           
        }

        /// <summary>
        /// Turns any exception from ExchangeAPI.Login, including one raised because the reference
        /// is null, into a false result and records only the exception message.
        /// </summary>
        private bool _loginImpl(ref ExchangeAPI webServiceAPI)
        {
            try
            {
                webServiceAPI.Login();
            }
            catch (Exception x)
            {
                this._errorDescription = x.Message;
                return false;
            }

            return true;
        }

        // start troll
        public bool BeginTroll()
        {
            try
            {
                // Always returns true; the body holds no call that can throw.
                return true;
            }
            catch (Exception x)
            {
                this._errorDescription = x.ToString();
                return false;
            }
        }

        // end troll
        public bool EndTroll()
        {
            try
            {
                // Always returns true; the body holds no call that can throw.
                return true;
            }
            catch (Exception x)
            {
                this._errorDescription = x.ToString();
                return false;
            }
        }

        public bool Logoff()
        {
            // Returns true and leaves the shared connection in place for the next Login.
            return true;
        }

        /// <summary>
        /// Returns true without using its argument; the posting methods call it from their finally
        /// blocks for each per-call connection.
        /// </summary>
        private bool _logoutImpl(ref ExchangeAPI webServiceAPI)
        {
            return true;
        }
        // process appointments
        public bool ProcessAppointments(RoomSettings roomSettings,
            IRMSRoom rmsRoom)
        {
            // get the sync state. empty if not synced yet
            string syncStateValue = roomSettings.SyncState;

            // SyncState is written back only after every change has been replayed, so if anything
            // throws the stored state stays as it was and the next run asks Exchange for the same
            // changes again.
            try
            {
                log(RMSDebugMessageType.NORMAL, string.Format("ProcessAppointments for room {0}.", rmsRoom.idRoomID), 9);

                // fetch appointments from EWS server
                
                List<ExchangeAPI.AppointmentShallow> changedAppointmentsByUser = new List<ExchangeAPI.AppointmentShallow>(10000);
                // Passes the stored state and receives the new one; the list is filled with
                // changes made since that state. The preset capacity only reserves space and does
                // not cap how many changes come back.
                syncStateValue = _webAPIForTrolling.SyncRoomAppointments(roomSettings.MailboxEmailAddress,
                                                                        syncStateValue,
                                                                        DateTime.MinValue, DateTime.MinValue,
                                                                        changedAppointmentsByUser);

                // process changes
                for (int i = 0; i < changedAppointmentsByUser.Count; i++)
                {
                    #region Processing Deletions

                    // Each change goes through at most one of the Delete, Create or Update
                    // branches; any other operation value is skipped silently.
                    if (changedAppointmentsByUser[i].Operation == ExchangeAPI.Operation.Delete)
                    {
                            log(RMSDebugMessageType.NORMAL, string.Format("Deleting appointment {0}", changedAppointmentsByUser[i].Id), 9);

                            // check to see if it is a occurrence deletion
                            if ("DELETED-OCCURRENCE".Equals(changedAppointmentsByUser[i].OccurrenceId) && changedAppointmentsByUser[i].isRecurring)
                            {
                                    // A removed single occurrence of a recurring series is
                                    // identified to the host by a composite key: the marker, the
                                    // series Id and the occurrence start in ticks,
                                    // comma-separated. For Id "abc" and a start of 1000 ticks the
                                    // key is "DELETED-OCCURRENCE,abc,1000".
                                    String occurrenceID = "DELETED-OCCURRENCE," + changedAppointmentsByUser[i].Id + "," + changedAppointmentsByUser[i].OccurrenceStartTime.Ticks.ToString();
                                    _pluginHost.DeleteAppointment(occurrenceID, rmsRoom.idRoomID);
                                    
                            }
                            else
                            {
                                // Whole-item deletions, and occurrence markers on non-recurring
                                // items, use the plain Id.
                                _pluginHost.DeleteAppointment(changedAppointmentsByUser[i].Id, rmsRoom.idRoomID);
                            }
                      
                    }

                    #endregion

                    #region Processing Additions

                    else if (changedAppointmentsByUser[i].Operation == ExchangeAPI.Operation.Create)
                    {
                        log(RMSDebugMessageType.NORMAL, string.Format("Adding appointment {0}", changedAppointmentsByUser[i].OccurrenceId), 9);

                        // The host factory result is cast to RMSAppointment because
                        // _populateApptObject needs the concrete type.
                        RMSAppointment appointmentObject = (RMSAppointment)_pluginHost.CreateAppointment();


                        this._populateApptObject(ref appointmentObject,
                                                 changedAppointmentsByUser[i],
                                                 rmsRoom);

                        // Create and Update fill the object the same way and differ only in
                        // calling AddAppointment or ModifyAppointment on the host.
                        _pluginHost.AddAppointment(appointmentObject);
                    }

                        #endregion

                    #region Processing Updates / Changes

                    else if (changedAppointmentsByUser[i].Operation == ExchangeAPI.Operation.Update)
                    {
                        log(RMSDebugMessageType.NORMAL, string.Format("Updating appointment {0}", changedAppointmentsByUser[i].OccurrenceId), 9);

                        RMSAppointment appointmentObject = (RMSAppointment)_pluginHost.CreateAppointment();

                        this._populateApptObject(ref appointmentObject,
                                                 changedAppointmentsByUser[i],
                                                 rmsRoom);
                        _pluginHost.ModifyAppointment(appointmentObject);
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                // A failure at any point ends the loop; changes already sent to the host stay
                // applied.
                this._errorDescription = e.Message;
                return false;
            }


            // The key "SyncState" is what RoomSettings.SyncState reads back at the start of the
            // next call for this room.
            roomSettings.SetValue("SyncState", syncStateValue);

            return true;
        }

        #region postedAppts

        public bool AddPostedAppointment(RoomSettings schRoomSettings, IRMSRoom rmsRoom, IRMSAppointment rmsAppointment, bool bBypassConflictCheck)
        {
            // Declared outside the try so the finally block can see whether a connection object
            // was built.
            ExchangeAPI webAPI = null;
            try
            {
                #region Setupobjects
                // The Windows flag is checked first, so with both flags set this path uses
                // credentials, unlike Login. With neither flag set webAPI stays null and
                // _loginImpl returns false.
                if (_pluginSettings.UseWindowsAuthentication)
                {
                    // Use Windows Credentials
                    webAPI = new ExchangeAPI(_pluginSettings.WebServiceURL,
                                             _pluginSettings.WebServiceDomain,
                                             _pluginSettings.WebServiceLoginID,
                                             _pluginSettings.WebServicePassword,
                                             _pluginSettings.CalendarViewSpanPeriod);

                    webAPI.AllowedSSLValidatonErrors = _pluginSettings.ValidationErrorFlags;
                    webAPI.NoSSLCertificationValidation = _pluginSettings.NoSSLCertificateValidation;

                }
                else if (_pluginSettings.UseCertificateAuthentication)
                {
                    // Use Certificate Credentials
                    var cert = CALLABEX.RMS.Plugin.Common.Utilities.X509Utils.GetCertificateFromStore(_pluginSettings.MappedCertificatePath);
                    webAPI = new ExchangeAPI(_pluginSettings.WebServiceURL, cert, _pluginSettings.ValidationErrorFlags, _pluginSettings.CalendarViewSpanPeriod);
                    webAPI.NoSSLCertificationValidation = _pluginSettings.NoSSLCertificateValidation;
                }



                // Returning inside the try still runs the finally block below.
                if (!_loginImpl(ref webAPI))
                {
                    return false;
                }

                #endregion

                #region Create Appointment

                // Only mailbox, UTC start and end, subject and details are sent; the room object
                // and the conflict-check flag are not used here.
                webAPI.CreateAppointment(schRoomSettings.MailboxEmailAddress,
                                               rmsAppointment.utcStartTime,
                                               rmsAppointment.utcEndTime,
                                               rmsAppointment.txtSubject,
                                               rmsAppointment.memDetails);

            }
            catch (Exception x)
            {
                this._errorDescription = x.Message;
                return false;
			}
            finally
            {
                if (webAPI != null)
                {
                    this._logoutImpl(ref webAPI);
                }
            }

            #endregion

            return true;
        }

        public bool ModifyAppointment(RoomSettings schRoomSettings, IRMSRoom rmsRoom, IRMSAppointment rmsAppointment, bool bBypassConflictCheck)
        {
            // Built per call with the same flag order as AddPostedAppointment, independent of the
            // shared sync connection.
            ExchangeAPI webAPI = null;
            try
            {
                #region Setupobjects
                if (_pluginSettings.UseWindowsAuthentication)
                {
                    // Use Windows Credentials
                    webAPI = new ExchangeAPI(_pluginSettings.WebServiceURL,
                                             _pluginSettings.WebServiceDomain,
                                             _pluginSettings.WebServiceLoginID,
                                             _pluginSettings.WebServicePassword,
                                             _pluginSettings.CalendarViewSpanPeriod);

                    webAPI.AllowedSSLValidatonErrors = _pluginSettings.ValidationErrorFlags;
                    webAPI.NoSSLCertificationValidation = _pluginSettings.NoSSLCertificateValidation;


                }
                else if (_pluginSettings.UseCertificateAuthentication)
                {
                    // Use Certificate Credentials
                    var cert = CALLABEX.RMS.Plugin.Common.Utilities.X509Utils.GetCertificateFromStore(_pluginSettings.MappedCertificatePath);
                    webAPI = new ExchangeAPI(_pluginSettings.WebServiceURL, cert, _pluginSettings.ValidationErrorFlags, _pluginSettings.CalendarViewSpanPeriod);
                    webAPI.NoSSLCertificationValidation = _pluginSettings.NoSSLCertificateValidation;
                }

                if (!_loginImpl(ref webAPI))
                {
                    return false;
                }

                DateTime updatedEndDateTime = rmsAppointment.utcEndTime;
                // Rebuilding from the same ticks keeps the clock value and only labels its Kind as
                // Utc, with no time-zone conversion. A Local 10:00 value becomes 10:00 UTC.
                updatedEndDateTime = new DateTime(updatedEndDateTime.Ticks, DateTimeKind.Utc);
                // The log shows the Kind, so the relabelling can be confirmed in the debug output.
                log(RMSDebugMessageType.NORMAL, string.Format("(MODA) End ({0}) {1}", updatedEndDateTime.Kind, updatedEndDateTime));

                // Call the web method to update the appointment's end time
                webAPI.ModifyAppointmentEndTime(schRoomSettings.MailboxEmailAddress,
                                                     rmsAppointment.idSCHAppointmentID,
                                                     updatedEndDateTime);


            }
            catch (Exception x)
            {
                this._errorDescription = x.Message;
                return false;
            }
            finally
            {
                if (webAPI != null)
                {
                    this._logoutImpl(ref webAPI);
                }

            }

            #endregion

            return true;
        }
        #endregion

        #region private methods

        // helper to populate RMS objects given a EWS appointment
        private void _populateApptObject(ref RMSAppointment rmsAppointment,
                                       ExchangeAPI.AppointmentShallow exchangeAppointment,
                                       IRMSRoom rmsRoom)
        {
            // The host's scheduling ID is the occurrence ID, while the Exchange item Id is kept
            // separately in txtSCHAuxillary1 at the end; the delete path matches on the plain Id.
            rmsAppointment.idSCHAppointmentID = exchangeAppointment.OccurrenceId;
            rmsAppointment.idRoomID = rmsRoom.idRoomID;
            rmsAppointment.utcStartTime = exchangeAppointment.OccurrenceStartTime;
            rmsAppointment.utcEndTime = exchangeAppointment.OccurrenceEndTime;
            rmsAppointment.utcModified = exchangeAppointment.LastModifiedTime;
            // Stamps the appointment with the room's current troll time.
            rmsAppointment.utcLastTroll = rmsRoom.utcCurrentTroll;
            //do this for recurring appointments only 
            if (exchangeAppointment.isRecurring)
            {
                // For recurring items the series StartTime is stored in utcCreated and the series
                // EndTime in dtRecurringEndTime; non-recurring items take CreationTime instead.
                rmsAppointment.utcCreated = exchangeAppointment.StartTime;
                rmsAppointment.dtRecurringEndTime = exchangeAppointment.EndTime;
                rmsAppointment.bRecurring = true;

                if (exchangeAppointment.IsLastOccurrence)
                {
                    // bOutdoorActivity is reused to mark the last occurrence of a recurring
                    // series.
                    rmsAppointment.bOutdoorActivity = true;

                }
                else
                {
                    rmsAppointment.bOutdoorActivity = false;
                }

                // handle subject and details of the meeting
                if (exchangeAppointment.OccurrenceSubject != null)
                {
                    // The occurrence subject and details go to auxiliary fields only when present,
                    // so a null leaves whatever the new object held.
                    rmsAppointment.txtSCHAuxillary4 = exchangeAppointment.OccurrenceSubject;
                }

                if (exchangeAppointment.OccurrenceDetails != null)
                {
                    rmsAppointment.memSCHAuxillary1 = exchangeAppointment.OccurrenceDetails;
                }
            }
            else
            {
                rmsAppointment.utcCreated = exchangeAppointment.CreationTime;
                rmsAppointment.bRecurring = false;
            }

            // calculate duration
            TimeSpan duration = exchangeAppointment.EndTime - exchangeAppointment.StartTime;
            rmsAppointment.nDuration = (int)duration.TotalMinutes;
            rmsAppointment.bAllDay = exchangeAppointment.IsAllDay;
            rmsAppointment.bManuallyEntered = false;

            rmsAppointment.txtOrganizerName = exchangeAppointment.Requestor;

            rmsAppointment.txtSubject = exchangeAppointment.Subject;
            rmsAppointment.memDetails = exchangeAppointment.Details;
            // Location is always the host's room name, not a location taken from Exchange.
            rmsAppointment.txtLocation = rmsRoom.RoomName;  // get the room name and set it to that
     
            rmsAppointment.memAttending = "";
            for (int i = 0; i < exchangeAppointment.Attendees.Count; i++)
            {
                // Joins attendees with "; " and no trailing separator: ["a","b","c"] gives "a; b;
                // c". An empty list leaves the string empty.
                rmsAppointment.memAttending += exchangeAppointment.Attendees[i] + ((i != exchangeAppointment.Attendees.Count - 1) ? "; " : "");
             }

            // The Exchange item Id, which _getAppointmentIDsByRoom reads back from the host
            // records.
            rmsAppointment.txtSCHAuxillary1 = exchangeAppointment.Id;

        }

        public void log(RMSDebugMessageType MessageType, string Message)
        {
            // Messages are dropped when no host is attached; the prefix marks this plugin's lines
            // in the shared debug output.
            if (this._pluginHost != null)
                this._pluginHost.DebugPost(MessageType, "--EXCH.EWS: " + Message);
            return;
        }

        public void log(RMSDebugMessageType MessageType, string Message, int extendedLevel)
        {
            if (this._pluginHost != null)
                this._pluginHost.DebugPost(MessageType, "--EXCH.EWS: " + Message, extendedLevel);

            return;
        }

        /// <summary>
        /// Uses COM late binding to ask the host's appointment manager for one room's appointments
        /// within a date range, then appends each record's txtSCHAuxillary1 value to the caller's
        /// list. Existing entries in the list are kept, not cleared.
        /// </summary>
        private void _getAppointmentIDsByRoom(DateTime startDate, DateTime endDate, int roomID, ref List<String> xAppointmentIDs)
        {

            object appointmentPluginLBManager = null;
            try
            {
                #region Create Object

                // throwOnError makes an unregistered ProgID raise here instead of returning null.
                Type appointmentPluginLBManagerType = Type.GetTypeFromProgID("RMSApptInterface.RMSAppointmentMgr", throwOnError: true);

                appointmentPluginLBManager = Activator.CreateInstance(appointmentPluginLBManagerType);
                CLateBinding appointmentPluginLBManagerLateBinding = new CLateBinding(appointmentPluginLBManager);

                #endregion


                // The two trailing false flags are passed through to GetAppointments as they
                // stand; its return value is the record count.
                object[] args = { startDate, endDate, roomID, false, false };
                object appointmentPluginRecordCount = appointmentPluginLBManagerLateBinding.GetMethod("GetAppointments", args);
                int appointmentPluginAppointmentsCount = Convert.ToInt32(appointmentPluginRecordCount);
                // Items are fetched by 1-based index, so the loop runs from 1 to the count
                // inclusive.
                for (int i = 1; i <= appointmentPluginAppointmentsCount; i++)
                {
                    object appointmentPluginObject = appointmentPluginLBManagerLateBinding.GetMethod("Item", i);

                    object appointmentPluginTag = GetPropertyFromObject(appointmentPluginObject, "txtSCHAuxillary1");

                    // A record whose tag is null throws here, and the exception reaches the caller
                    // after the finally block.
                    xAppointmentIDs.Add(appointmentPluginTag.ToString());
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The COM manager is released whether or not the loop completes, and only if it
                // really is a COM object.
                if (appointmentPluginLBManager != null && System.Runtime.InteropServices.Marshal.IsComObject(appointmentPluginLBManager))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(appointmentPluginLBManager);
            }



        }

        /// <summary>
        /// Maps the room's time-zone ID to a TimeZoneInfo through the host's COM time-zone list and
        /// falls back to the server's local zone on any failure.
        /// </summary>
        private TimeZoneInfo GetRoomTimezoneInfo(IRMSRoom rmsRoom)
        {

            object tzListInterface = null;
            Type tzListInterfaceType = null;
            CLateBinding tzListInterfaceLateBinding = null;
            String timeZoneID = "Not Initialized";
            object objTimeZone = null;
            try
            {
                tzListInterfaceType = Type.GetTypeFromProgID("CALLABEXTimezone.TZList", throwOnError: true);
                tzListInterface = Activator.CreateInstance(tzListInterfaceType);
                tzListInterfaceLateBinding = new CLateBinding(tzListInterface);
                object[] args = { rmsRoom.idTimezoneID };
                objTimeZone = tzListInterfaceLateBinding.GetMethod("ItemFromID", args);
                // The StandardName text is used as the system time-zone ID for the lookup below,
                // so it must match an ID the operating system knows.
                timeZoneID = GetPropertyFromObject(objTimeZone, "StandardName").ToString();
            }
            catch (Exception e)
            {
                // Creating the COM list or reading the zone failed; the error and stack trace are
                // logged and local time is used.
                log(RMSDebugMessageType.IMPORTANT, string.Format("Error instantiating the CALLABEXTimezone.TZList interface - {0}.  Using the server's local time zone.", e.Message));
                log(RMSDebugMessageType.IMPORTANT, e.StackTrace);
                return TimeZoneInfo.Local;
            }
            try
            {
                // Throws TimeZoneNotFoundException when the name is not a known ID, which the
                // catch turns into the local-zone fallback.
                return TimeZoneInfo.FindSystemTimeZoneById(timeZoneID);
            }
            catch (Exception e)
            {
                log(RMSDebugMessageType.IMPORTANT, string.Format("Error parsing time zone from '{0}', TZID = {1}, error:  {2}.  Using the server's local time zone.", timeZoneID, rmsRoom.idTimezoneID, e.Message));
                log(RMSDebugMessageType.IMPORTANT, e.StackTrace);
                log(RMSDebugMessageType.IMPORTANT, string.Format("This is what's being returned:  {0}", TimeZoneInfo.Local.ToString()));
                return TimeZoneInfo.Local;
            }

        }
        
        
        private object GetPropertyFromObject(object targetObject, string propertyName)
        {

            // Reads a property by name through reflection; for COM objects this goes through
            // late-bound dispatch. A null target throws before the call.
            return targetObject.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.GetProperty, null, targetObject, null);
        }
        #endregion

        #endregion
    }
}
