/*
 * Declares RMSMethodReturn and the appointment record that plugins and the host exchange:
 * identity, room and organizer, start and end times in two forms, flags, display text, auxiliary
 * slots and recurrence rules. The host's CreateAppointment returns an instance, and its
 * AddAppointment and ModifyAppointment accept one. GetAppointment and DeleteAppointment find an
 * appointment by its string scheduling ID plus a room ID. Every member except txtRecurringPattern
 * is read-write, and the recurrence enums come from IRMSEnums.
 */
using System;

namespace CALLABEX.RMS.Plugin.Scheduling
{
	#region Enums

	/// <summary>
	/// Success is the only positive value and the three failures are negative, so a sign test tells
	/// success from any error kind.
	/// </summary>
	public enum RMSMethodReturn
	{
	  Success        =  1,
    Error          = -1,
    ErrorDB        = -2,
    ErrorConflict  = -3
	}

  #endregion Enums

  public interface IRMSAppointment
	{
	  #region Properties Definitions

		int idAppointmentID
		{
			get;
			set;
		}
    
     /// <summary>
     /// The host's GetAppointment and DeleteAppointment take this string key together with a room
     /// ID; it is separate from the integer idAppointmentID above.
     /// </summary>
     string idSCHAppointmentID
     {
        get;
        set;
     }

     int idParentAppointmentID
     {
        get;
        set;
     }

     int idRoomID
     {
        get;
        set;
     }

     int idMacroID
     {
        get;
        set;
     }

     string txtOrganizerUsername             
     {
        get;
		 set;
     }

     int idUserID
     {
        get;
		 set;
     }

     /// <summary>
     /// Only Meeting (0) and MacroEvent (1) are defined.
     /// </summary>
     RMSApptType idApptType
     {
        get;
		 set;
     }

     bool bDisabled
     {
        get;
		 set;
     }

     /// <summary>
     /// The dt pair, the utc pair below and nDuration are separate settable members, and the
     /// interface derives none of them from the others.
     /// </summary>
     DateTime dtStartTime
     {
        get;
		 set;
     }

     DateTime dtEndTime
     {
        get;
		 set;
     }

     // Appointment Date/Time
     DateTime utcStartTime
     {
        get;
		 set;
     }

     DateTime utcEndTime
     {
        get;
		 set;
     }

     DateTime utcCreated
     {
        get;
		 set;
     }

     DateTime utcModified
     {
        get;
		 set;
     }

     DateTime utcLastTroll
     {
        get;
			set;
     }

     int nDuration
     {
        get;
		 set;
     }

     bool bAllDay
     {
        get;
		 set;
     }

     bool bManuallyEntered
     {
        get;
		 set;
     }

     bool bOutdoorActivity
     {
        get;
		 set;
     }

     bool bExtendedAppoinment
     {
        get;
		 set;
     }

     // The password required to "end" the meeting.
     string txtPassword
     {
        get;
		 set;
     }

     // Welcome Image
     string txtG3WelcomeImage
     {
        get;
		 set;
     }

     string txtOrganizerName
     {
        get;
		 set;
     }

     string txtOrganizerAddress
     {
        get;
		 set;
     }

     string txtLocation
     {
        get;
		 set;
     }

     // Appointment Subject
     string txtSubject
     {
        get;
		 set;
     }

     // Appointment Details
     string memDetails
     {
        get;
		 set;
     }

     // Attending
     string memAttending
     {
        get;
		 set;
     }

     // Manually Activate Preset 
     bool bExecutePresetManually
     {
        get;
		 set;
     }

     // Connect Preset Content
     string memConnectLinxPreset
     {
        get;
		 set;
     }

     // Auxillary String Fields:
      string txtWelcomeImage
     {
        get;
		 set;
     }

     string txtWelcomeMessage1
     {
        get;
		 set;
     }

     string txtWelcomeMessage2
     {
        get;
		 set;
     }

     string txtWelcomeMessage3
     {
        get;
		 set;
     }

     string txtWelcomeMessage4
     {
        get;
		 set;
     }

     string txtWelcomeMessage5
     {
        get;
		 set;
     }

     string txtSCHAuxillary1
     {
        get;
		 set;
     }

     string txtSCHAuxillary2
     {
        get;
		 set;
     }

     string txtSCHAuxillary3
     {
        get;
		 set;
     }

     string txtSCHAuxillary4
     {
        get;
		 set;
     }

     string txtSCHAuxillary5
     {
        get;
		 set;
     }

     // Auxillary Numerical Fields:
     int nSCHAuxillary1
     {
        get;
		 set;
     }

     int nSCHAuxillary2
     {
        get;
		 set;
     }

     int nSCHAuxillary3
     {
        get;
		 set;
     }

     int nSCHAuxillary4
     {
        get;
		 set;
     }

     int nSCHAuxillary5
     {
        get;
		 set;
     }

     // Auxillary String Fields:
     string memSCHAuxillary1
     {
        get;
		 set;
     }

     string memSCHAuxillary2
     {
        get;
		 set;
     }

     string memSCHAuxillary3
     {
        get;
		 set;
     }

     // Recurring Info
     bool bRecurring
     {
        get;
		 set;
     }

     RMSApptRecurranceType idRecurringType
     {
        get;
		 set;
     }

     /// <summary>
     /// The values EndsOnEndDate, EndsAfterXOccurances and NoEndDate line up by name with
     /// dtRecurringEndTime, with nRecurringOccurances, and with neither of them.
     /// </summary>
     RMSRecursionEnd idRecurringEnd
     {
        get;
		 set;
     }

     int nRecurringOccurances
     {
        get;
		 set;
     }

     DateTime dtRecurringEndTime
     {
        get;
		 set;
     }

     RMSRecursionMode idRecurringMode
     {
        get;
		 set;
     }

     int nRecDayFrequency
     {
        get;
		 set;
     }

     RMSDaySelection idRecDaySelection
     {
        get;
		 set;
     }

     int nRecWeekFrequency
     {
        get;
		 set;
     }

     int nRecDaysIncluded
     {
        get;
		 set;
     }

     int nRecMonthFrequency
     {
        get;
		 set;
     }

     int  nRecDayValue
     {
        get;
		 set;
     }  

     /// <summary>
     /// RMSDayIndex runs from First = 1 to Last = 5 and has no 0 member, so (RMSDayIndex)0, the
     /// default for the enum type, names no index.
     /// </summary>
     RMSDayIndex  idRecDayIndex
     { 
        get;
		 set;
     }  

     /// <summary>
     /// RMSInclusiveDay numbers Sunday through Saturday as 1 to 7, one above System.DayOfWeek, so
     /// Monday (2) maps to DayOfWeek.Monday (1) by subtracting one; Day, Weekday and WeekendDay (0,
     /// 8, 9) have no DayOfWeek match.
     /// </summary>
     RMSInclusiveDay  idRecDayInclusive
     {
        get;
		 set;
     }

     /// <summary>
     /// This is a plain int; RMSMonthValue numbers the months 1 to 12 like DateTime.Month, so a
     /// cast between them keeps the month.
     /// </summary>
     int  nRecMonthValue
        {
        get;
		 set;
     }  
     
     /// <summary>
     /// The seven day flags are separate booleans alongside the integer nRecDaysIncluded, and the
     /// interface ties neither to the other.
     /// </summary>
     bool RecSunday
        {
        get;
		 set;
     }  

     bool  RecMonday
        {
        get;
		 set;
     }  

     bool  RecTuesday
        {
        get;
		 set;
     }

     bool  RecWednesday
        {
        get;
		 set;
     }  

     bool  RecThursday
     {
        get;
		 set;
     }  

     bool RecFriday
        {
        get;
		 set;
     }  

     bool RecSaturday
     {
        get;
		 set;
     }  

     /// <summary>
     /// This is the only get-only member, so callers can read the pattern text but cannot assign
     /// it; implementations produce it.
     /// </summary>
     string txtRecurringPattern
     {
        get;
     }  
  
     /// <summary>
     /// This is a method here, whereas ISCHPlugin exposes ErrorDescription as a read-only property.
     /// </summary>
     string ErrorDescription();

     object GetObject();
     #endregion Properties Definitions

	
	} // interface IRMSAppointment
} // namespace CALLABEX.RMS.Plugin.Scheduling
