/*
 * The contract a scheduling plugin implements: read-only descriptive and capability properties,
 * then lifecycle, configuration, trolling and appointment methods that the host calls. Initialize
 * receives the host, and rooms, appointments and notification messages arrive typed as plain
 * object rather than as IRMSPluginHost, IRMSRoom or IRMSAppointment.
 */
using System;

namespace CALLABEX.RMS.Plugin.Scheduling
{
	public interface ISCHPlugin
	{

		#region Read-only Properties

		string DisplayName
		{
			get;
		}

		string Name
		{
			get;
		}

		string Version
		{
			get;
		}

		string VersionDate
		{
			get;
		}

		string Path
		{
			get;
		}

		long Instance
		{
			get;
		}
		string CompanyName
		{
			get;
		}
		string Comments
		{
			get;
		}
		string Description
		{
			get;
		}

		string DLLName
		{
			get;
		}
		string HelpFile
		{
			get;
		}

		string LegalTrademarks
		{
			get;
		}
		string LegalCopyright
		{
			get;
		}
		bool GlobalConfigSupported
		{
			get;
		}
		bool GlobalConfigRequired
		{
			get;
		}
		string ASPRoomConfigPage
		{
			get;
		}
		bool ApptNotificationsSupported
		{
			get;
		}
		bool AutoHandleApptNotifications
		{
			get;
		}

		string ErrorDescription
		{				
			get;
		}

    string Owner {
      get;
    }

		#endregion Read-only Properties

		#region Method Definitions

		bool Initialize(ref object oPluginHost);

    bool Register();

    void Terminate();

		bool Registered();
		bool Unregister();

		void About();

		bool DisplayGlobalConfig();
		/// <summary>
		/// The room is passed by ref as object, as in ProcessAppointments.
		/// </summary>
		bool DisplayRoomConfigUI(ref object oRoom);

		// Tell the plugin to begin Trolling operation...
		bool BeginTrollingProcess();

		// Tell the plugin to end the Trolling Process
		bool EndTrollingProcess();

		bool ProcessAppointments(ref object oRoom);

		bool ProcessAppointmentNotification(ref object oAppointment, ref object oNotifyMsg);

    /// <summary>
    /// Only the appointment is passed by ref, so the plugin can hand a different object back to the
    /// caller.
    /// </summary>
    bool AddPostedAppointment(object oRoom, ref object oAppointment, bool bBypassConflictCheck);

    /// <summary>
    /// Unlike AddPostedAppointment, both arguments are passed by value, so the caller does not see
    /// a replaced appointment reference.
    /// </summary>
    bool ModifyAppointment(object oRoom, object oAppointment, bool bBypassConflictCheck);

    #endregion Method Definitions

  } // interface ISCHPlugin
} // namespace CALLABEX.RMS.Plugin.Scheduling
