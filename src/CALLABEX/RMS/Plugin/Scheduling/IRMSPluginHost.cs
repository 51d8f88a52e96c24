/*
 * Services a scheduling plugin calls on its host: global and per-room settings with optional
 * encryption, debug posts, appointment storage and counting, SQL literal encoding, e-mail, string
 * encryption, and posting, extending or ending appointments for a room. Appointments are
 * identified by a string scheduling ID and a room ID, and the room ID's integer type varies
 * between int and long across these methods.
 */
using System;

namespace CALLABEX.RMS.Plugin.Scheduling
{

	public interface IRMSPluginHost {

		#region Properties

     bool SMTPEnabled
     {
        get;
     }

     string Owner
     {
        get;
     }

     #endregion Properties Definitions

     #region Settings Methods Definitions

		/// <summary>
		/// Values go in as object but come back from LoadSetting as string, so callers parse
		/// whatever they load.
		/// </summary>
		bool SaveSetting(string KeyName, object Value);

		bool SaveSetting(string KeyName, object Value, bool Encrypt);

		string LoadSetting(string KeyName, object DefaultValue);

		string LoadSetting(string KeyName, object DefaultValue, bool Encrypt);

		bool ClearSetting(string KeyName);

		/// <summary>
		/// Room settings are string-only and keyed by room ID plus key name; SCHRoomSettingsBase
		/// calls the Encrypt overloads for a single room.
		/// </summary>
		bool SaveRoomSetting(int RoomID, string KeyName, string Value);

		bool SaveRoomSetting(int RoomID, string KeyName, string Value, bool Encrypt);
		
		string LoadRoomSetting(int RoomID, string KeyName, string DefaultValue);

		string LoadRoomSetting(int RoomID, string KeyName, string DefaultValue, bool Encrypt);

		#endregion Settings Methods Definitions

		#region Debugging Methods Definitions

		bool DebugPost(RMSDebugMessageType MessageType, string Message);

		bool DebugPost(RMSDebugMessageType MessageType, string Message, int Extended);

		#endregion Debugging Method Definitions


		#region Appointment Methods Definitions

		void AddAppointment(IRMSAppointment RMSAppointment);

		void ModifyAppointment(IRMSAppointment RMSAppointment);

		/// <summary>
		/// RoomID is long here but int in the counting methods and short on IRMSRoom; a short or an
		/// int widens to long implicitly.
		/// </summary>
		bool DeleteAppointment(String SCHAppointmentID, long RoomID);

		IRMSAppointment CreateAppointment();

		IRMSAppointment GetAppointment(String SCHAppointmentID, long RoomID);

		int AppointmentCount(int RoomID);

		int AppointmentCount(int RoomID, DateTime ExpiryDate);

		int AppointmentCount(int RoomID, DateTime ExpiryDate, string SQLConditional);

		int UpdateAppointmentTrollTime(int RoomID, string SCHAppointmentID, DateTime TimeStamp);

		int RemoveOldAppointments(int RoomID, DateTime TimeStamp);

		#endregion Appointment Methods Definitions

    #region SQLString Methods Definitions

    string EncodeSQLString(string sValue);

		string EncodeSQLDate(DateTime dtDate);

		string EncodeSQLBool(bool bState);

		#endregion SQLString Methods Definitions

    #region SMTP Methods Definitions

    bool SendEmail(string MessageTo, string MessageCC, string Subject, string Message);

    #endregion SMTP Methods Definitions

    #region Encryption Methods Definitions

    string EncryptString(string Text);

    string DecryptString(string Cypher);

    #endregion Encryption Methods Definitions

    bool AddPostedAppointment(IRMSRoom Room, IRMSAppointment Appointment);

		bool ExtendAppointment(IRMSRoom Room, IRMSAppointment Appointment);

		/// <summary>
		/// The two-argument forms of ExtendAppointment and EndAppointment leave out SendResponse.
		/// </summary>
		bool ExtendAppointment(IRMSRoom Room, IRMSAppointment Appointment, bool SendResponse);

		bool EndAppointment(IRMSRoom Room, IRMSAppointment Appointment);

		bool EndAppointment(IRMSRoom Room, IRMSAppointment Appointment, bool SendResponse);

		object Interface();

		bool Abort{ get; }
		
		bool UpdateRoomTrollTime(IRMSRoom Room, DateTime Timestamp);

		object GetObject();

	} // interface IRMSPluginHost

} // namespace CALLABEX.RMS.Plugin.Scheduling
