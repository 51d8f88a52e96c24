using System;
namespace CALLABEX.RMS.Plugin.Scheduling
{
	/// <summary>
	/// Read-only view of a room as seen by a connector. Only utcCurrentTroll can be written.
	/// </summary>
	public interface IRMSRoom {
	
		string RoomName
		{
			get;
		}

		// Net Linx ID
		string idNetLinxID
		{
			get;
		}

		// Room ID
		short idRoomID
		{
			get;
		}

		// Group ID
		short idGroupID
		{
			get;
		}

		// Is Room Schedulable?
		bool bRoomIsSchedulable
		{
			get;
		}

		// Can Room be Scheduled by a User (not as auto-scheduled)
		bool bRoomIsUserSchedulable
		{
			get;
		}

		// What Plugin will handle the schedule?
		string txtSchedulingPlugin
		{
			get;
		}

		// Timezone for Scheduling
		short idTimezoneID
		{
			get;
		}

		// Use Daylight Saving for Scheduling
		bool bUseDaylightSaving
		{
			get;
		}

		// Prestige ID
		short idRoomPrestigeID
		{
			get;
		}

		// No Of Seats
		short nNumberOfSeats
		{
			get;
		}

		// Map URL
		string txtMapURL
		{
			get;
		}

		// UTC Date/Time Schedule Last Updated
		DateTime utcScheduleLastUpdated
		{
			get;
		}

		// E-Mail address to send confirmation to
		string txtSendConfirmationEmailTo
		{
			get;
		}

		// Send confirmation to orginator
		bool bSendConfirmationEmailToOrginator
		{
			get;
		}
		
		string txtEquipmentList
		{
			get;
		}

		// Has the last troll failed?
		bool bTrollFailure
		{
			get;
		}
		
		// Troll Failure Description
		string txtTrollFailure
		{
			get;
		}
		
		//ID of Macro to run when an appt is CREATED
		short idNewApptTemplateID
		{
			get;
		}

		//ID of Macro to run when an appt is MODIFIED
		short idModApptTemplateID
		{
			get;
		}

		// Current Date/Time of the last Troll operation
		DateTime utcCurrentTroll
		{
			get;
			set;
		}

    DateTime dtExpiryDate {
      get;
    }

    object GetObject();
	} // interface IRMSRoom
} // namespace CALLABEX.RMS.Plugin.Scheduling
