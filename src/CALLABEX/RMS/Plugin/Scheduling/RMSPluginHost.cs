using System;
using System.Globalization;

namespace CALLABEX.RMS.Plugin.Scheduling
{
    /// <summary>
    /// This helper class allows a managed plugin to easily use the _RMSHost object.
    /// It took away a lot of the ugly code with casting all the time... 
    /// </summary>
    public class RMSPluginHost : IRMSPluginHost
    {
        #region Fields
        /// <summary>
        /// Every host call goes by member name through this handle, so argument count and types
        /// must match the host's signature exactly, or the call fails at run time.
        /// </summary>
        private CLateBinding pluginHost;
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps the host object given by the caller; nothing is checked until the first member
        /// call.
        /// </summary>
        public RMSPluginHost(object pluginHost)
        {
            this.pluginHost = new CLateBinding(pluginHost);
        }
        #endregion

        #region Settings Methods
        /// <summary>
        /// Save a master setting for the scheduling plugin.
        /// </summary>
        /// <param name="KeyName">Key for the setting.</param>
        /// <param name="Value">Value of the setting.</param>
        /// <returns>Whether this setting was saved to the RMS Master Persistance.</returns>
        public bool SaveSetting(string KeyName, object Value)
        {
            return this.SaveSetting(KeyName, Value, false);
        }

        /// <summary>
        /// Get a Boolean value which determines whether SMTP access has been specified favorably.
        /// </summary>
        public bool SMTPEnabled
        {
            get { return this.pluginHost.GetBooleanProperty("SMTPEnabled"); }
        }


        /// <summary>
        /// Name of the Organization using RMS
        /// </summary>
        public string Owner
        {
            get { return this.pluginHost.GetStringProperty("Owner"); }
        }

        /// <summary>
        /// Save a master setting for the scheduling plugin.
        /// </summary>
        /// <param name="KeyName">Key for the setting.</param>
        /// <param name="Value">Value of the setting.</param>
        /// <param name="Encrypt">Whether to encrypt the value in the database.</param>
        /// <returns>Whether this setting was saved to the RMS Master Persistance.</returns>
        public bool SaveSetting(string KeyName, object Value, bool Encrypt)
        {
            // The three arguments are passed in the host's order: key, value, encrypt flag.
            return this.pluginHost.GetBooleanMethod("SaveSetting", KeyName, Value, Encrypt);
        }

        /// <summary>
        /// Load a master string setting for the scheduling plugin.
        /// </summary>
        /// <param name="KeyName">Key for the setting.</param>
        /// <param name="DefaultValue">Default value if the key does not exist.</param>
        /// <returns>Value of the setting or the default value.</returns>
        public string LoadSetting(string KeyName, object DefaultValue)
        {
            // Defaults to unencrypted, so a value saved with Encrypt set to true must be loaded
            // through the three-argument overload with true.
            return this.LoadSetting(KeyName, DefaultValue, false);
        }

        /// <summary>
        /// Load a master string setting for the scheduling plugin.
        /// </summary>
        /// <param name="KeyName">Key for the setting.</param>
        /// <param name="DefaultValue">Default value if the key does not exist.</param>
        /// <param name="Encrypt">Whether the value is encrypted in the database.</param>
        /// <returns>Value of the setting or the default value.</returns>
        public string LoadSetting(string KeyName, object DefaultValue, bool Encrypt)
        {
            // The encrypt flag must match the one used when the value was saved, or the stored
            // text comes back undecoded.
            return this.pluginHost.GetStringMethod("LoadSetting", KeyName, DefaultValue, Encrypt);
        }

        /// <summary>
        /// Clear a master setting from the RMS permanant storage.
        /// </summary>
        /// <param name="KeyName">Key for the setting.</param>
        /// <returns>Whether this setting was cleared from the RMS Master Persistance.</returns>
        public bool ClearSetting(string KeyName)
        {
            return this.pluginHost.GetBooleanMethod("ClearSetting", KeyName);
        }

        /// <summary>
        /// Save a setting for the scheduling plugin specific to a room.
        /// </summary>
        /// <param name="KeyName">Key for the setting.</param>
        /// <param name="Value">Value of the setting.</param>
        /// <returns>Whether this setting was saved to the RMS Master Persistance.</returns>
        public bool SaveRoomSetting(int RoomID, string KeyName, string Value)
        {
            // Defaults to unencrypted, which matches the two-argument overload of LoadRoomSetting.
            return this.SaveRoomSetting(RoomID, KeyName, Value, false);
        }

        /// <summary>
        /// Save a setting for the scheduling plugin specific to a room.
        /// </summary>
        /// <param name="KeyName">Key for the setting.</param>
        /// <param name="Value">Value of the setting.</param>
        /// <param name="Encrypt">Whether to encrypt the value in the database.</param>
        /// <returns>Whether this setting was saved to the RMS Master Persistance.</returns>
        public bool SaveRoomSetting(int RoomID, string KeyName, string Value, bool Encrypt)
        {
            // RoomID goes first to match the host signature; the key and the value follow it.
            return this.pluginHost.GetBooleanMethod("SaveRoomSetting", RoomID, KeyName, Value, Encrypt);
        }

        /// <summary>
        /// Load a setting for the scheduling plugin specific to a room.
        /// </summary>
        /// <param name="KeyName">Key for the setting.</param>
        /// <param name="DefaultValue">Default value if the key does not exist.</param>
        /// <returns>Value of the setting or the default value.</returns>
        public string LoadRoomSetting(int RoomID, string KeyName, string DefaultValue)
        {
            return this.LoadRoomSetting(RoomID, KeyName, DefaultValue, false);
        }

        /// <summary>
        /// Load a setting for the scheduling plugin specific to a room.
        /// </summary>
        /// <param name="KeyName">Key for the setting.</param>
        /// <param name="DefaultValue">Default value if the key does not exist.</param>
        /// <param name="Encrypt">Whether the value is encrypted in the database.</param>
        /// <returns>Value of the setting or the default value.</returns>
        public string LoadRoomSetting(int RoomID, string KeyName, string DefaultValue, bool Encrypt)
        {
            // The encrypt flag must match the one used by SaveRoomSetting for the same key.
            return this.pluginHost.GetStringMethod("LoadRoomSetting", RoomID, KeyName, DefaultValue, Encrypt);
        }
        #endregion

        #region Debug Methods
        /// <summary>
        /// Post a debug message to the debug console.
        /// </summary>
        /// <param name="MessageType">Message Type</param>
        /// <param name="Message">Message</param>
        /// <returns>Success of posting message.</returns>
        public bool DebugPost(RMSDebugMessageType MessageType, string Message)
        {
            // Zero is the Extended value used when none is given.
            return this.DebugPost(MessageType, Message, 0);
        }

        /// <summary>
        /// Posts a debug message to the RMS debug tool.
        /// </summary>
        /// <param name="MessageType">Message Type - Debug, TrueFalse, Error</param>
        /// <param name="Message">The message to be displayed</param>
        /// <param name="Extended">Extended Debug Info</param>
        public bool DebugPost(RMSDebugMessageType MessageType, string Message, int Extended)
        {
            // The enum is cast to short before the call so the argument type matches the host's
            // parameter.
            return this.pluginHost.GetBooleanMethod("DebugPost", (short)MessageType, Message, Extended);
        }
        #endregion

        #region Appointment Methods
        /// <summary>
        /// Add an Appointment to the RMS Appointment Table.
        /// </summary>
        /// <param name="Appointment"></param>
        public void AddAppointment(IRMSAppointment Appointment)
        {
            // The raw host object is passed, not this wrapper; a null Appointment throws a
            // NullReferenceException here before the host is reached.
            this.pluginHost.InvokeMethod("AddAppointment", Appointment.GetObject());
        }

        /// <summary>
        /// Modify an exisitng appointment in the RMS host.
        /// </summary>
        /// <param name="Appointment"></param>
        public void ModifyAppointment(IRMSAppointment Appointment)
        {
            this.pluginHost.InvokeMethod("ModifyAppointment", Appointment.GetObject());
        }

        /// <summary>
        /// Delete an appointment from the RMS host.
        /// </summary>
        /// <param name="SCHAppointmentID"></param>
        /// <param name="RoomID"></param>
        /// <returns></returns>
        public bool DeleteAppointment(string SCHAppointmentID, long RoomID)
        {
            // RoomID is a long here, but AppointmentCount and other methods take an int; the
            // late-bound call passes it as a long.
            return this.pluginHost.GetBooleanMethod("DeleteAppointment", SCHAppointmentID, RoomID);
        }

        /// <summary>
        /// Creates a new Appointment
        /// </summary>
        /// <returns></returns>
        public IRMSAppointment CreateAppointment()
        {
            // Wraps whatever the host returns; a null is not checked, so the failure only shows on
            // the first property access.
            return new RMSAppointment(this.pluginHost.GetMethod("CreateAppointment"));
        }

        /// <summary>
        /// Gets an appointment from the RMS host.
        /// </summary>
        /// <param name="SCHAppointmentID"></param>
        /// <param name="RoomID"></param>
        /// <returns></returns>
        public IRMSAppointment GetAppointment(string SCHAppointmentID, long RoomID)
        {
            IRMSAppointment appointment=null;
            try
            {
                // Any exception from the host is caught below and turned into a null return, so a
                // caller cannot tell "not found" apart from a failed call.
                object Appointment = this.pluginHost.GetMethod("GetAppointment", SCHAppointmentID, RoomID);
                if (Appointment == null)
                    return null;
                else
                    appointment = new RMSAppointment(Appointment);
            }
            catch (Exception e)
            {
                // The exception is posted through DebugPost; if DebugPost itself throws, that
                // exception leaves this method.
                DebugPost(RMSDebugMessageType.Error, "EXCEPTION IN GetAppointment: " + e.Message);
                return null;
            }
            return appointment;

        }

        /// <summary>
        /// Returns the appointment count for the specific room.
        /// </summary>
        /// <param name="RoomID">RMS Room ID</param>
        /// <returns></returns>
        public int AppointmentCount(int RoomID)
        {
            // The overloads differ only by argument count, so the host must accept each of these
            // argument lists.
            return this.pluginHost.GetIntegerMethod("AppointmentCount", RoomID);
        }

        /// <summary>
        /// Returns the appointment count for the specific room.
        /// </summary>
        /// <param name="RoomID">RMS Room ID</param>
        /// <param name="ExpiryDate">Only count appointments after this date.</param>
        /// <returns></returns>
        public int AppointmentCount(int RoomID, DateTime ExpiryDate)
        {
            return this.pluginHost.GetIntegerMethod("AppointmentCount", RoomID, ExpiryDate);
        }

        /// <summary>
        /// This function returns the appointment count of undestroyed appointments for the specified room ID.
        /// </summary>
        /// <param name="RoomID">RMS Room ID.</param>
        /// <param name="ExpiryDate">Date after which previous appointments are expired.</param>
        /// <param name="SQLConditional">SQL Conditional appointments must match or appointment will not be counted.</param>
        /// <returns></returns>
        public int AppointmentCount(int RoomID, DateTime ExpiryDate, string SQLConditional)
        {
            // The conditional string is passed on as given; values put into it should go through
            // the EncodeSQL helpers first.
            return this.pluginHost.GetIntegerMethod("AppointmentCount", RoomID, ExpiryDate, SQLConditional);
        }

        /// <summary>
        /// Update when the last troll was for the specified schedulingid.
        /// </summary>
        /// <param name="RoomID"></param>
        /// <param name="SCHAppointmentID"></param>
        /// <param name="TimeStamp"></param>
        /// <returns></returns>
        public int UpdateAppointmentTrollTime(int RoomID, string SCHAppointmentID, DateTime TimeStamp)
        {
            return this.pluginHost.GetIntegerMethod("UpdateAppointmentTrollTime", RoomID, SCHAppointmentID, TimeStamp);
        }


        /// <summary>
        /// Removes old appointments created by the current schedulingid.
        /// </summary>
        /// <param name="RoomID"></param>
        /// <param name="TimeStamp"></param>
        /// <returns></returns>
        public int RemoveOldAppointments(int RoomID, DateTime TimeStamp)
        {
            return this.pluginHost.GetIntegerMethod("RemoveOldAppointments", RoomID, TimeStamp);
        }
        #endregion

        #region Miscellaneous Methods
        /// <summary>
        /// Encodes a string for SQL format.
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public string EncodeSQLString(string sValue)
        {
            return this.pluginHost.GetStringMethod("EncodeSQLString", sValue);
        }

        /// <summary>
        /// Encodes a date for SQL format.
        /// </summary>
        /// <param name="dtDate"></param>
        /// <returns></returns>
        public string EncodeSQLDate(DateTime dtDate)
        {
            return this.pluginHost.GetStringMethod("EncodeSQLDate", dtDate);
        }

        /// <summary>
        /// Encodes a boolean value for SQL format.
        /// </summary>
        /// <param name="bState"></param>
        /// <returns></returns>
        public string EncodeSQLBool(bool bState)
        {
            return this.pluginHost.GetStringMethod("EncodeSQLBool", bState);
        }



        /// <summary>
        /// Sends an email via SMTP based on information from RMS
        /// </summary>
        /// <param name="MessageTo">Destination Email Address</param>
        /// <param name="MessageCC">Copy Email Address(es)</param>
        /// <param name="Subject">Subject of the message</param>
        /// <param name="Message">Actual message</param>
        /// <returns>true/false</returns>
        public bool SendEmail(string MessageTo, string MessageCC, string Subject, string Message)
        {
            return this.pluginHost.GetBooleanMethod("SendEmail", MessageTo, MessageCC, Subject, Message);
        }

        /// <summary>
        /// Encrypts a string through the RMS host.
        /// </summary>
        /// <param name="Text">Text to encrypt.</param>
        /// <returns>The encrypted string.</returns>
        public string EncryptString(string Text)
        {
            return this.pluginHost.GetStringMethod("EncryptString", Text);
        }

        /// <summary>
        /// Decrypts a string through the RMS host.
        /// </summary>
        /// <param name="Cypher">Encrypted string to decrypt.</param>
        /// <returns>The decrypted string.</returns>
        public string DecryptString(string Cypher)
        {
            return this.pluginHost.GetStringMethod("DecryptString", Cypher);
        }

        #endregion
        /// <summary>
        /// This method is used to add an appointment on demand if it does not exist.
        /// </summary>
        /// <param name="Room">Room that the appointment is added to</param>
        /// <param name="Appointment">Appointment being added.</param>
        /// <returns>Success of addition.</returns>
        public bool AddPostedAppointment(IRMSRoom Room, IRMSAppointment Appointment)
        {
            // Both wrappers are unwrapped to their host objects, and a null Room or Appointment
            // throws before the call is made.
            return this.pluginHost.GetBooleanMethod("AddPostedAppointment", Room.GetObject(), Appointment.GetObject());
        }

        /// <summary>
        /// Sends a message to an RMS panel via the Messenger to extend it's current appointment.
        /// </summary>
        /// <param name="Room">RMS Room to send the message to.</param>
        /// <param name="Appointment">Appointment to extend the end date to.</param>
        /// <returns>Whether the message was successfully sent.</returns>
        public bool ExtendAppointment(IRMSRoom Room, IRMSAppointment Appointment)
        {
            // Asks for a response by default; pass false to the overload to skip it.
            return this.ExtendAppointment(Room, Appointment, true);
        }

        /// <summary>
        /// Sends a message to an RMS panel via the Messenger to extend it's current appointment.
        /// </summary>
        /// <param name="Room">RMS Room to send the message to.</param>
        /// <param name="Appointment">Appointment to extend the end date to.</param>
        /// <param name="SendResponse">Whether the messenger should send a response to the calling RMS host.</param>
        /// <returns>Whether the message was successfully sent.</returns>
        public bool ExtendAppointment(IRMSRoom Room, IRMSAppointment Appointment, bool SendResponse)
        {
            return this.pluginHost.GetBooleanMethod("ExtendAppointment", Room.GetObject(), Appointment.GetObject(), SendResponse);
        }

        /// <summary>
        /// Sends a message to an RMS panel via the Messenger to immediately end it's appointment.
        /// </summary>
        /// <param name="Room">RMS Room to send the message to.</param>
        /// <param name="Appointment">Appointment to end.</param>
        /// <returns>Whether the message was successfully sent.</returns>
        public bool EndAppointment(IRMSRoom Room, IRMSAppointment Appointment)
        {
            // Asks for a response by default, the same as ExtendAppointment.
            return this.EndAppointment(Room, Appointment, true);
        }

        /// <summary>
        /// Sends a message to an RMS panel via the Messenger to immediately end it's appointment.
        /// </summary>
        /// <param name="Room">RMS Room to send the message to.</param>
        /// <param name="Appointment">Appointment to end.</param>
        /// <param name="SendResponse">Whether the messenger should send a response to the calling RMS host.</param>
        /// <returns>Whether the message was successfully sent.</returns>
        public bool EndAppointment(IRMSRoom Room, IRMSAppointment Appointment, bool SendResponse)
        {
            return this.pluginHost.GetBooleanMethod("EndAppointment", Room.GetObject(), Appointment.GetObject(), SendResponse);
        }

        /// <summary>
        /// Method that returns the Routines interface used for adding handlers to RMS events.
        /// </summary>
        /// <returns>RoutinesEngine interface object.</returns>
        public object Interface()
        {
            return this.pluginHost.GetObjectMethod("Interface");
        }

        /// <summary>
        /// Abort flag that the scheduler service sets when the user decides to terminate the program.
        /// </summary>
        public bool Abort
        {
            get { return this.pluginHost.GetBooleanProperty("Abort"); }
        }

        /// <summary>
        /// Used to update the trolltime for a specified RMS room.  This should be called only on successful synchronization.
        /// </summary>
        /// <param name="Room">Room to update the UTC Last Troll time for.</param>
        /// <param name="Timestamp">Timestamp of when the sync has occured.</param>
        /// <returns>Success of update.</returns>
        public bool UpdateRoomTrollTime(IRMSRoom Room, DateTime Timestamp)
        {
            return this.pluginHost.GetBooleanMethod("UpdateRoomTrollTime", Room.GetObject(), Timestamp);
        }

        /// <summary>
        /// Change the SchedulingID for all appointments in a room.
        /// </summary>
        /// <param name="oldid">Old ID from appointment.</param>
        /// <param name="newid">New ID from appointment.</param>
        /// <param name="roomid">Room to change id for.</param>
        /// <returns></returns>
        public bool ChangeExternalSchedulingID(string oldid, string newid, int roomid)
        {
            return this.pluginHost.GetBooleanMethod("ChangeExternalSchedulingID", oldid, newid, roomid);
        }

        /// <summary>
        /// Get the embedded object in this wrapper class.
        /// </summary>
        /// <returns></returns>
        public object GetObject()
        {
            return this.pluginHost.GetUnderlyingObject();
        }

        /// <summary>
        /// Turns room time into UTC through the host's time manager, then into this machine's local
        /// time. When the manager is missing or the call throws, the current server time is
        /// returned and an error is posted. A caller cannot tell that fallback from a real result.
        /// </summary>
        public DateTime ConvertRoomTimeToServerTime(DateTime roomtime, IRMSRoom Room)
        {
            // Fallback result: the current server time, returned whenever the conversion does not
            // happen.
            DateTime convertedtime = DateTime.Now;
            CLateBinding tmgr = null;
            object Manager = null;
            try
            {
                Manager = this.pluginHost.GetProperty("TimeMgr");
                if (Manager != null)
                {
                    tmgr = new CLateBinding(Manager);
                    int tz = Room.idTimezoneID;
                    bool daylight = Room.bUseDaylightSaving;
                    // Room.idTimezoneID is a short and is widened to int here, so the host
                    // receives an int. The cast requires the host to return a DateTime and throws
                    // otherwise.
                    convertedtime = (DateTime)tmgr.GetMethod("GetUTC", roomtime, tz, daylight);
                    // The host result is taken as UTC; if its Kind is Local, ToLocalTime leaves it
                    // unchanged and no conversion happens.
                    convertedtime = convertedtime.ToLocalTime();
                }
                else
                    this.DebugPost(RMSDebugMessageType.Error, "ConvertRoomTimeToServerTime TimeManager is NULL");
            }
            catch (Exception e)
            {
                this.DebugPost(RMSDebugMessageType.Error, "ConvertRoomTimeToServerTime TimeManager exception: " + e.Message);
            }
            finally
            {
                // Clearing these locals has no effect on the outcome; they go out of scope when
                // the method returns.
                tmgr = null;
                Manager = null;
            }
            return convertedtime;
        }

        /// <summary>
        /// Same steps as ConvertRoomTimeToServerTime, without the final move to local time. It
        /// falls back to the current time in UTC on failure.
        /// </summary>
        public DateTime ConvertRoomTimeToUTC(DateTime roomtime, IRMSRoom Room)
        {
            DateTime convertedtime = DateTime.UtcNow;
            CLateBinding tmgr = null;
            object Manager = null;
            try
            {
                Manager = this.pluginHost.GetProperty("TimeMgr");
                if (Manager != null)
                {
                    tmgr = new CLateBinding(Manager);
                    int tz = Room.idTimezoneID;
                    bool daylight = Room.bUseDaylightSaving;
                    convertedtime = (DateTime)tmgr.GetMethod("GetUTC", roomtime, tz, daylight);
                }
                else
                    this.DebugPost(RMSDebugMessageType.Error, "ConvertRoomTimeToUTC TimeManager is NULL");
            }
            catch (Exception e)
            {
                this.DebugPost(RMSDebugMessageType.Error, "ConvertRoomTimeToUTC TimeManager exception: " + e.Message);
            }
            finally
            {
                tmgr = null;
                Manager = null;
            }
            return convertedtime;
        }

        /// <summary>
        /// The server time is first moved to UTC so the host only has to convert UTC to room time.
        /// On failure the current server time is returned.
        /// </summary>
        public DateTime ConvertServerTimeToRoomTime(DateTime servertime, IRMSRoom Room)
        {
            DateTime convertedtime = DateTime.Now;
            CLateBinding tmgr = null;
            object Manager = null;
            try
            {
                Manager = this.pluginHost.GetProperty("TimeMgr");
                if (Manager != null)
                {
                    tmgr = new CLateBinding(Manager);
                    int tz = Room.idTimezoneID;
                    bool daylight = Room.bUseDaylightSaving;
                    // A value whose Kind is Unspecified is treated as local by ToUniversalTime,
                    // and one whose Kind is Utc is left as it is.
                    servertime = servertime.ToUniversalTime();
                    // The error text below spells the method name differently from this method's
                    // own name.
                    convertedtime = (DateTime)tmgr.GetMethod("ConvertUTCtoLocal", servertime, tz, daylight);
                }
                else
                    this.DebugPost(RMSDebugMessageType.Error, "ConvertServerToTimeRoomTime TimeManager is NULL");
            }
            catch (Exception e)
            {
                this.DebugPost(RMSDebugMessageType.Error, "ConvertServerTimeToRoomTime TimeManager exception: " + e.Message);
            }
            finally
            {
                tmgr = null;
                Manager = null;
            }
            return convertedtime;
        }

        /// <summary>
        /// Passes the value straight to the host with no Kind check, so the caller must already
        /// have a UTC time. On failure the current server time is returned.
        /// </summary>
        public DateTime ConvertUtcToRoomTime(DateTime utctime, IRMSRoom Room)
        {
            DateTime convertedtime = DateTime.Now;
            CLateBinding tmgr = null;
            object Manager = null;
            try
            {
                Manager = this.pluginHost.GetProperty("TimeMgr");
                if (Manager != null)
                {
                    tmgr = new CLateBinding(Manager);
                    int tz = Room.idTimezoneID;
                    bool daylight = Room.bUseDaylightSaving;
                    convertedtime = (DateTime)tmgr.GetMethod("ConvertUTCtoLocal", utctime, tz, daylight);
                }
                else
                    this.DebugPost(RMSDebugMessageType.Error, "ConvertUtcToRoomTime TimeManager is NULL");
            }
            catch (Exception e)
            {
                this.DebugPost(RMSDebugMessageType.Error, "ConvertUtcToRoomTime TimeManager exception: " + e.Message);
            }
            finally
            {
                tmgr = null;
                Manager = null;
            }
            return convertedtime;
        }

        /// <summary>
        /// Fixed culture-independent pattern, for example 15 March 2024 gives 20240315.
        /// </summary>
        public static string GetInternationalDateString(DateTime toFormat)
        {
            return toFormat.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Two-digit 24-hour fields joined by colons, for example 9:05:07 PM gives 21:05:07. The
        /// separators are literal, so culture has no effect.
        /// </summary>
        public static string GetInternationalTimeString(DateTime toFormat)
        {
            return string.Format("{0}:{1}:{2}", toFormat.Hour.ToString("D2"), 
                toFormat.Minute.ToString("D2"), toFormat.Second.ToString("D2"));
        }

        /// <summary>
        /// Joins the date and time with one space, for example 20240315 21:05:07.
        /// </summary>
        public static string GetInternationalDateTimeString(DateTime toFormat)
        {
            return GetInternationalDateString(toFormat) + " " + GetInternationalTimeString(toFormat);
        }

    }
}
