/*
 * Wraps a room object supplied by the host behind the IRMSRoom interface. Each member reads its
 * value by a string name through CLateBinding, so a misspelled or renamed name fails only when the
 * property is read, not at compile time. Nearly every member is read-only; only utcCurrentTroll
 * can also be written back. RMSPluginHost reads idTimezoneID and bUseDaylightSaving for its time
 * conversions, and passes GetObject's result to the host whenever a room is an argument.
 */
using System;

namespace CALLABEX.RMS.Plugin.Scheduling
{
    public class RMSRoom : IRMSRoom
    {
        #region Fields
        /// <summary>
        /// Every member below reads or writes the host's room through this binding.
        /// </summary>
        private CLateBinding room;
        #endregion

        #region Constructor
        public RMSRoom(object room)
        {
            this.room = new CLateBinding(room);
        }
        #endregion

        #region IRMSRoom Members
        public string RoomName
        {
            get { return this.room.GetStringProperty("RoomName"); }
        }

        public string idNetLinxID
        {
            get { return this.room.GetStringProperty("idNetLinxID"); }
        }

        public short idRoomID
        {
            get { return this.room.GetShortProperty("idRoomID"); }
        }

        public short idGroupID
        {
            get { return this.room.GetShortProperty("idGroupID"); }
        }

        public bool bRoomIsSchedulable
        {
            get { return this.room.GetBooleanProperty("bRoomIsSchedulable"); }
        }

        public bool bRoomIsUserSchedulable
        {
            get { return this.room.GetBooleanProperty("bRoomIsUserSchedulable"); }
        }

        public string txtSchedulingPlugin
        {
            get { return this.room.GetStringProperty("txtSchedulingPlugin"); }
        }

        public short idTimezoneID
        {
            get { return this.room.GetShortProperty("idTimezoneID"); }
        }

        public bool bUseDaylightSaving
        {
            get { return this.room.GetBooleanProperty("bUseDaylightSaving"); }
        }

        public short idRoomPrestigeID
        {
            get { return this.room.GetShortProperty("idRoomPrestigeID"); }
        }

        public short nNumberOfSeats
        {
            get { return this.room.GetShortProperty("nNumberOfSeats"); }
        }

        public string txtMapURL
        {
            get { return this.room.GetStringProperty("txtMapURL"); }
        }

        public DateTime utcScheduleLastUpdated
        {
            // The value is read as an object, turned into text and parsed again with
            // DateTime.Parse, which uses the current culture. The host's value must therefore
            // format to text that this culture can parse back.
            get { return DateTime.Parse(this.room.GetProperty("utcScheduleLastUpdated").ToString()); }
        }

        public string txtSendConfirmationEmailTo
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool bSendConfirmationEmailToOrginator
        {
            get { return this.room.GetBooleanProperty("bSendConfirmationEmailToOrginator"); }
        }

        public string txtEquipmentList
        {
            get { return this.room.GetStringProperty("txtEquipmentList"); }
        }

        public bool bTrollFailure
        {
            get { return this.room.GetBooleanProperty("bTrollFailure"); }
        }

        public bool bTrolled
        {
            get { return this.room.GetBooleanProperty("bTrolled"); }
        }

        public string txtTrollFailure
        {
            get { return this.room.GetStringProperty("txtTrollFailure"); }
        }

        public short idNewApptTemplateID
        {
            get { return this.room.GetShortProperty("idNewApptTemplateID"); }
        }

        public short idModApptTemplateID
        {
            get { return this.room.GetShortProperty("idModApptTemplateID"); }
        }

        public DateTime utcCurrentTroll
        {
            get { return DateTime.Parse(this.room.GetProperty("utcCurrentTroll").ToString()); }
            // Writes the DateTime straight to the host, without the text round trip that the
            // getter uses.
            set { this.room.SetProperty("utcCurrentTroll", value); }
        }

        public DateTime dtExpiryDate
        {
            get { return DateTime.Parse(this.room.GetProperty("dtExpiryDate").ToString()); }
        }
        #endregion
        public object GetObject()
        {
            // RMSPluginHost passes this to host methods such as AddPostedAppointment and
            // UpdateRoomTrollTime, which take the room object itself rather than this wrapper.
            return this.room.GetUnderlyingObject();
        }
    }
}
