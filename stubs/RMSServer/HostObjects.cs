// Stand-in for the RMS server's host objects (rooms, appointments, notifications, time manager).
// The plug-in reaches them only by member name, so names and parameter types follow the SDK's calls.
using System;
using System.Text;
using System.Xml.Serialization;
using CALLABEX.RMS.Plugin.Scheduling;

namespace RMSServer
{
    public class TimeZoneEntry
    {
        [XmlAttribute] public short Id;
        [XmlAttribute] public string Zone;
    }

    public class Setting
    {
        [XmlAttribute] public int RoomID;
        [XmlAttribute] public string Key;
        [XmlText] public string Value;
    }

    public class Room
    {
        public string RoomName { get; set; }
        public string idNetLinxID { get; set; }
        public short idRoomID { get; set; }
        public short idGroupID { get; set; }
        public bool bRoomIsSchedulable { get; set; } = true;
        public bool bRoomIsUserSchedulable { get; set; } = true;
        public string txtSchedulingPlugin { get; set; }
        public short idTimezoneID { get; set; }
        public bool bUseDaylightSaving { get; set; }
        public short idRoomPrestigeID { get; set; }
        public short nNumberOfSeats { get; set; }
        public string txtMapURL { get; set; }
        public DateTime utcScheduleLastUpdated { get; set; }
        public string txtSendConfirmationEmailTo { get; set; }
        public bool bSendConfirmationEmailToOrginator { get; set; }
        public string txtEquipmentList { get; set; }
        public bool bTrollFailure { get; set; }
        public bool bTrolled { get; set; }
        public string txtTrollFailure { get; set; }
        public short idNewApptTemplateID { get; set; }
        public short idModApptTemplateID { get; set; }
        public DateTime utcCurrentTroll { get; set; }
        public DateTime dtExpiryDate { get; set; }
    }

    /// <summary>The stored fields of an appointment; Appointment adds the methods the SDK calls.</summary>
    public class AppointmentFields
    {
        public int idAppointmentID { get; set; }
        public string idSCHAppointmentID { get; set; }
        public int idParentAppointmentID { get; set; }
        public int idRoomID { get; set; }
        public int idMacroID { get; set; }
        public string txtOrganizerUsername { get; set; }
        public int idUserID { get; set; }
        public RMSApptType idApptType { get; set; }
        public bool bDisabled { get; set; }
        public DateTime dtStartTime { get; set; }
        public DateTime dtEndTime { get; set; }
        public DateTime utcStartTime { get; set; }
        public DateTime utcEndTime { get; set; }
        public DateTime utcCreated { get; set; }
        public DateTime utcModified { get; set; }
        public DateTime utcLastTroll { get; set; }
        public int nDuration { get; set; }
        public bool bAllDay { get; set; }
        public bool bManuallyEntered { get; set; }
        public bool bOutdoorActivity { get; set; }
        public bool bExtendedAppoinment { get; set; }
        public string txtPassword { get; set; }
        public string txtG3WelcomeImage { get; set; }
        public string txtOrganizerName { get; set; }
        public string txtOrganizerAddress { get; set; }
        public string txtLocation { get; set; }
        public string txtSubject { get; set; }
        public string memDetails { get; set; }
        public string memAttending { get; set; }
        public bool bExecutePresetManually { get; set; }
        public string memConnectLinxPreset { get; set; }
        public string txtWelcomeImage { get; set; }
        public string txtWelcomeMessage1 { get; set; }
        public string txtWelcomeMessage2 { get; set; }
        public string txtWelcomeMessage3 { get; set; }
        public string txtWelcomeMessage4 { get; set; }
        public string txtWelcomeMessage5 { get; set; }
        public string txtSCHAuxillary1 { get; set; }
        public string txtSCHAuxillary2 { get; set; }
        public string txtSCHAuxillary3 { get; set; }
        public string txtSCHAuxillary4 { get; set; }
        public string txtSCHAuxillary5 { get; set; }
        public int nSCHAuxillary1 { get; set; }
        public int nSCHAuxillary2 { get; set; }
        public int nSCHAuxillary3 { get; set; }
        public int nSCHAuxillary4 { get; set; }
        public int nSCHAuxillary5 { get; set; }
        public string memSCHAuxillary1 { get; set; }
        public string memSCHAuxillary2 { get; set; }
        public string memSCHAuxillary3 { get; set; }
        public bool bRecurring { get; set; }
        public RMSApptRecurranceType idRecurringType { get; set; }
        public RMSRecursionEnd idRecurringEnd { get; set; }
        public int nRecurringOccurances { get; set; }
        public DateTime dtRecurringEndTime { get; set; }
        public RMSRecursionMode idRecurringMode { get; set; }
        public int nRecDayFrequency { get; set; }
        public RMSDaySelection idRecDaySelection { get; set; }
        public int nRecWeekFrequency { get; set; }
        public int nRecDaysIncluded { get; set; }
        public int nRecMonthFrequency { get; set; }
        public int nRecDayValue { get; set; }
        public RMSDayIndex idRecDayIndex { get; set; } = RMSDayIndex.First;
        public RMSInclusiveDay idRecDayInclusive { get; set; }
        public int nRecMonthValue { get; set; }
        public bool RecSunday { get; set; }
        public bool RecMonday { get; set; }
        public bool RecTuesday { get; set; }
        public bool RecWednesday { get; set; }
        public bool RecThursday { get; set; }
        public bool RecFriday { get; set; }
        public bool RecSaturday { get; set; }

        public string txtRecurringPattern
        {
            get
            {
                if (!bRecurring) return string.Empty;
                var pattern = new StringBuilder(idRecurringType.ToString());
                if (idRecurringEnd == RMSRecursionEnd.EndsAfterXOccurances) pattern.Append(", " + nRecurringOccurances + " times");
                else if (idRecurringEnd == RMSRecursionEnd.EndsOnEndDate) pattern.Append(", until " + dtRecurringEndTime.ToString("yyyy-MM-dd HH:mm"));
                return pattern.ToString();
            }
        }
    }

    /// <summary>
    /// A host appointment. The SDK reads the enum fields through methods of the same names (a COM
    /// server answers a property get and a method call alike), so these methods stand beside the
    /// inherited properties.
    /// </summary>
    public class Appointment : AppointmentFields
    {
        public new short idApptType() { return (short)base.idApptType; }
        public new short idRecurringType() { return (short)base.idRecurringType; }
        public new short idRecurringEnd() { return (short)base.idRecurringEnd; }
        public new short idRecurringMode() { return (short)base.idRecurringMode; }
        public new short idRecDaySelection() { return (short)base.idRecDaySelection; }
        public new short idRecDayIndex() { return (short)base.idRecDayIndex; }
        public new short idRecDayInclusive() { return (short)base.idRecDayInclusive; }

        [XmlIgnore] public string LastError = string.Empty;

        public string ErrorDescription() { return LastError; }
    }

    /// <summary>A prepared notice about a new or changed appointment.</summary>
    public class Notification
    {
        public RMSNotificationType Type;
        public short NotificationType() { return (short)Type; }
        public string Subject { get; set; }
        public string MessageTo { get; set; }
        public string MessageCC { get; set; }
        public string MessageHTML { get; set; }
        public string MessageLong { get; set; }
        public string MessageShort { get; set; }
        public string MessageLog { get; set; }
    }

    /// <summary>Converts between UTC and a room's time by the time zone its id names in the data file.</summary>
    public class TimeManager
    {
        private readonly RMSHost _host;

        public TimeManager(RMSHost host)
        {
            _host = host;
        }

        private TimeZoneInfo Zone(int timezoneID)
        {
            foreach (TimeZoneEntry entry in _host.Data.TimeZones)
            {
                if (entry.Id == timezoneID) return TimeZoneInfo.FindSystemTimeZoneById(entry.Zone);
            }
            throw new ArgumentException("Unknown time zone id " + timezoneID);
        }

        public DateTime GetUTC(DateTime roomTime, int timezoneID, bool useDaylightSaving)
        {
            TimeZoneInfo zone = Zone(timezoneID);
            DateTime local = DateTime.SpecifyKind(roomTime, DateTimeKind.Unspecified);
            if (!useDaylightSaving) return DateTime.SpecifyKind(local - zone.BaseUtcOffset, DateTimeKind.Utc);
            return TimeZoneInfo.ConvertTimeToUtc(local, zone);
        }

        public DateTime ConvertUTCtoLocal(DateTime utcTime, int timezoneID, bool useDaylightSaving)
        {
            TimeZoneInfo zone = Zone(timezoneID);
            DateTime utc = DateTime.SpecifyKind(utcTime, DateTimeKind.Utc);
            if (!useDaylightSaving) return DateTime.SpecifyKind(utc + zone.BaseUtcOffset, DateTimeKind.Unspecified);
            return TimeZoneInfo.ConvertTimeFromUtc(utc, zone);
        }
    }
}
