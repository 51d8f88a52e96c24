/*
 * Declares the contract a scheduling implementation offers the plugin host: login, logoff and
 * register calls, a troll begin/end pair, and per-room appointment processing, adding and
 * changing. Every operation reports its outcome as a bool.
 */
namespace RMSExchangeEWSPlugin
{
    public interface ISCHImplementation
    {
        string ErrorDescription
        {
            get;
        }
        /// <summary>
        /// Settable as well as readable, so the host reference can be assigned to an implementation
        /// after construction.
        /// </summary>
        CALLABEX.RMS.Plugin.Scheduling.IRMSPluginHost PluginHost
        {
            get;
            set;
        }

        bool Register();
        bool Logoff();
        bool Login();
        bool BeginTroll();
        bool EndTroll();
        bool ProcessAppointments(RoomSettings schRoomSettings, CALLABEX.RMS.Plugin.Scheduling.IRMSRoom rmsRoom);
        bool AddPostedAppointment(RoomSettings schRoomSettings, CALLABEX.RMS.Plugin.Scheduling.IRMSRoom rmsRoom, CALLABEX.RMS.Plugin.Scheduling.IRMSAppointment rmsAppointment, bool bBypassConflictCheck);
        bool ModifyAppointment(RoomSettings schRoomSettings, CALLABEX.RMS.Plugin.Scheduling.IRMSRoom rmsRoom, CALLABEX.RMS.Plugin.Scheduling.IRMSAppointment rmsAppointment, bool bBypassConflictCheck);
    }
}
