/*
 * Runs SCHPlugin end to end against an RMSHost opened on a fresh sample copy and an
 * ExchangeTestServer that is created for each test and stopped in Dispose. The constructor points
 * the plug-in's stored settings at that server before any test calls Start, which initializes and
 * registers the plug-in. Sync stamps a troll time on a room and passes the room to
 * ProcessAppointments, as the host does during trolling. Captured swaps Console.Out to read what
 * the plug-in logs. The tests cover blackout windows, failed sign-in, first and later syncs,
 * posted bookings, meeting extension and notifications.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RMSExchangeEWSPlugin;
using RMSServer;
using Xunit;

namespace CALLABEX.Tests
{
    public class SyncTests : IDisposable
    {
        const string Mailbox = "boardroom@example.com";
        readonly ExchangeTestServer _exchange = new ExchangeTestServer();
        readonly RMSHost _host = new RMSHost(TestHost.CopySample());
        readonly SCHPlugin _plugin = new SCHPlugin();

        public SyncTests()
        {
            TestHost.ConfigurePlugin(_host, _exchange.Url);
        }

        public void Dispose() => _exchange.Dispose();

        void Start()
        {
            object host = _host;
            Assert.True(_plugin.Initialize(ref host));
            Assert.True(_plugin.Register());
        }

        /// <summary>
        /// Console.Out is restored in finally, so a failing assertion inside the action does not
        /// leave later output captured.
        /// </summary>
        static string Captured(Action action)
        {
            TextWriter console = Console.Out;
            var captured = new StringWriter();
            Console.SetOut(captured);
            try { action(); }
            finally { Console.SetOut(console); }
            return captured.ToString();
        }

        bool Sync(short roomID)
        {
            Room room = _host.FindRoom(roomID);
            // The troll time is set before processing; the first sync test compares each
            // appointment's utcLastTroll with it to the second.
            room.utcCurrentTroll = DateTime.UtcNow;
            object hostRoom = room;
            return _plugin.ProcessAppointments(ref hostRoom);
        }

        void Blackout(TimeSpan start, TimeSpan end)
        {
            _host.SaveSetting("BlackoutEnabled", "True", false);
            // The times are written with ToLongTimeString, the current culture's long time format.
            // LoadPluginGlobalSettings makes the new window apply to the next
            // BeginTrollingProcess.
            _host.SaveSetting("BlackoutStartTime", DateTime.Today.Add(start).ToLongTimeString(), false);
            _host.SaveSetting("BlackoutEndTime", DateTime.Today.Add(end).ToLongTimeString(), false);
            _plugin.LoadPluginGlobalSettings();
        }

        [Fact]
        public void SyncIsRefusedInsideTheBlackoutWindowWithinADayAndAcrossMidnight()
        {
            Start();
            TimeSpan now = DateTime.Now.TimeOfDay, hour = TimeSpan.FromHours(1), noon = TimeSpan.FromHours(12);
            // Every window is built around the current time so the test passes at any hour. The
            // first spans an hour either side of now, clamped to 00:00 and 23:59:59: at 00:30 it
            // runs 00:00 to 01:30, and at 23:30 it runs 22:30 to 23:59:59.
            Blackout(now < hour ? TimeSpan.Zero : now - hour, now < TimeSpan.FromHours(22.9) ? now + hour : new TimeSpan(23, 59, 59));
            string log = Captured(() => Assert.False(_plugin.BeginTrollingProcess()));
            // A blackout refusal is only logged, so ErrorDescription stays empty.
            Assert.Equal("", _plugin.ErrorDescription);
            Assert.Contains("(BLAK) Blackout Period is effect, unable to troll", log);

            // This window wraps past midnight. After noon it runs from an hour ago to 01:00, and
            // before noon from 23:00 to an hour from now, so now is inside it either way and
            // trolling is refused.
            Blackout(now >= noon ? now - hour : TimeSpan.FromHours(23), now >= noon ? TimeSpan.FromHours(1) : now + hour);
            Assert.False(_plugin.BeginTrollingProcess());

            // Before noon this window lies one to two hours ahead, and after noon one to two hours
            // behind. Now is outside it, so trolling proceeds.
            Blackout(now < noon ? now + hour : now - hour - hour, now < noon ? now + hour + hour : now - hour);
            Assert.True(_plugin.BeginTrollingProcess());
        }

        [Fact]
        public void SyncIsRefusedWhenTheLoginFailsAndForAnUnconfiguredRoom()
        {
            // The server rejects the wrong password with 401, and that code appears in the logon
            // failure text.
            _host.SaveSetting("WebServicePassword", "wrong", true);
            Start();
            Assert.False(_plugin.BeginTrollingProcess());
            Assert.StartsWith("(TROL) Begin Trolling Failed:  Logon() Failed: ", _plugin.ErrorDescription);
            Assert.Contains("401", _plugin.ErrorDescription);

            // Room 2 has no Configured setting, so processing it fails with the configuration
            // message.
            Assert.False(Sync(2));
            Assert.Equal("This room has not been configured for the scheduling interface.", _plugin.ErrorDescription);
        }

        [Fact]
        public void FirstSyncFillsTheHostAndALaterSyncBringsItInLineWithTheMailbox()
        {
            Start();
            Assert.True(_plugin.BeginTrollingProcess());
            Assert.True(Sync(1), _plugin.ErrorDescription);
            Assert.True(_plugin.EndTrollingProcess());
            Assert.False(string.IsNullOrEmpty(_host.LoadRoomSetting(1, "SyncState", null, false)));

            DateTime tomorrow = DateTime.UtcNow.Date.AddDays(1);
            // A single meeting is stored under its mailbox item ID, which is also copied into
            // txtSCHAuxillary1. Its 09:00 to 10:00 UTC slot tomorrow gives nDuration 60.
            Appointment budget = _host.GetAppointment("AAMk-board-budget", 1);
            Assert.Equal("AAMk-board-budget", budget.txtSCHAuxillary1);
            Assert.Equal("Budget review", budget.txtSubject);
            Assert.Equal("Numbers for Q3.", budget.memDetails);
            Assert.Equal(tomorrow.AddHours(9), budget.utcStartTime);
            Assert.Equal(tomorrow.AddHours(10), budget.utcEndTime);
            Assert.Equal(60, budget.nDuration);
            Assert.Equal("Alice Example", budget.txtOrganizerName);
            Assert.Equal("Bob Example; Carol Example", budget.memAttending);
            Assert.Equal("Board Room", budget.txtLocation);
            Assert.False(budget.bRecurring);
            Assert.False(budget.bManuallyEntered);
            // Only whole seconds are compared, by dividing both tick counts by TicksPerSecond.
            Assert.Equal(_host.FindRoom(1).utcCurrentTroll.Ticks / TimeSpan.TicksPerSecond, budget.utcLastTroll.Ticks / TimeSpan.TicksPerSecond);

            // A recurring series becomes one host appointment per occurrence, all carrying the
            // series item ID in txtSCHAuxillary1. Five daily standup occurrences are expected,
            // each flagged recurring.
            var standup = _host.RoomAppointments(1).Where(a => a.txtSCHAuxillary1 == "AAMk-board-standup").OrderBy(a => a.utcStartTime).ToList();
            Assert.Equal(5, standup.Count);
            Assert.All(standup, a => Assert.True(a.bRecurring));
            Assert.Equal(new[] { false, false, false, false, true }, standup.Select(a => a.bOutdoorActivity).ToArray());
            // An occurrence ID is the series ID, an underscore and the start as yyyyMMdd'T'HHmmss,
            // here 08:30 tomorrow. dtRecurringEndTime is 08:45 on the fifth day, the end of the
            // last occurrence.
            Assert.Equal("AAMk-board-standup_" + tomorrow.ToString("yyyyMMdd") + "T083000", standup[0].idSCHAppointmentID);
            Assert.Equal(tomorrow.AddDays(4).AddHours(8.75), standup[0].dtRecurringEndTime);
            int weekly = _host.RoomAppointments(1).Count(a => a.txtSCHAuxillary1 == "AAMk-board-weekly");
            // The weekly series only has to expand to between 100 and 110 occurrences. The later
            // sync must leave that count unchanged.
            Assert.InRange(weekly, 100, 110);

            // The mailbox changes: an item added, one changed, one deleted, an occurrence deleted and one modified.
            var (deletedStart, movedStart) = _exchange.ChangeTheBoardRoom();

            Assert.True(_plugin.BeginTrollingProcess());
            Assert.True(Sync(1), _plugin.ErrorDescription);
            Assert.Null(_host.GetAppointment("AAMk-board-budget", 1));
            Assert.Equal("Interview", _host.GetAppointment("AAMk-board-new", 1).txtSubject);
            Assert.Equal("Quarterly planning (moved)", _host.GetAppointment("AAMk-board-planning", 1).txtSubject);
            standup = _host.RoomAppointments(1).Where(a => a.txtSCHAuxillary1 == "AAMk-board-standup").OrderBy(a => a.utcStartTime).ToList();
            Assert.Equal(4, standup.Count);
            Assert.DoesNotContain(standup, a => a.utcStartTime == deletedStart);
            // The modified occurrence is found an hour after the start ChangeTheBoardRoom
            // reported, and its changed subject is held in txtSCHAuxillary4.
            Appointment moved = standup.Single(a => a.utcStartTime == movedStart.AddHours(1));
            Assert.Equal("Standup (late)", moved.txtSCHAuxillary4);
            // An unchanged weekly series keeps its count, so the second sync neither duplicates
            // nor drops its occurrences.
            Assert.Equal(weekly, _host.RoomAppointments(1).Count(a => a.txtSCHAuxillary1 == "AAMk-board-weekly"));
        }

        /// <summary>
        /// Reloads the server's data file on each call and returns the one Appointment element with
        /// that Subject, or null. SingleOrDefault throws if two elements share the subject.
        /// </summary>
        static XElement BySubject(ExchangeTestServer server, string subject) =>
            XDocument.Load(server.DataFile).Descendants("Appointment").SingleOrDefault(a => (string)a.Attribute("Subject") == subject);

        /// <summary>
        /// A time without an offset is taken as UTC and one with an offset is converted to UTC, so
        /// the result compares directly with UTC DateTimes.
        /// </summary>
        static DateTime Utc(XAttribute time) =>
            DateTime.Parse((string)time, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

        /// <summary>
        /// Builds an unsaved host appointment the way a panel booking would post it. The test then
        /// expects memDetails to become the meeting body on the server.
        /// </summary>
        Appointment Posted(short roomID, DateTime start, DateTime end, string subject)
        {
            Appointment appointment = _host.CreateAppointment();
            appointment.idRoomID = roomID;
            appointment.utcStartTime = start;
            appointment.utcEndTime = end;
            appointment.txtSubject = subject;
            appointment.memDetails = "From the panel";
            return appointment;
        }

        [Fact]
        public void PostedBookingCreatesTheMeetingAndRefusesConflictsAndUnconfiguredRooms()
        {
            Start();
            DateTime day = DateTime.UtcNow.Date.AddDays(2);
            object booking = Posted(1, day.AddHours(10), day.AddHours(11), "Walk-in");
            Assert.True(_plugin.AddPostedAppointment(_host.FindRoom(1), ref booking, false), _plugin.ErrorDescription);
            Assert.Equal("From the panel", BySubject(_exchange, "Walk-in").Element("Body").Value);

            // A booking from 13:30 to 14:00 overlaps one existing mailbox meeting. It is refused,
            // the number of conflicts is reported, and nothing is created on the server.
            object clash = Posted(1, day.AddHours(13.5), day.AddHours(14), "Clash");
            Assert.False(_plugin.AddPostedAppointment(_host.FindRoom(1), ref clash, false));
            Assert.Equal("Could not create a meeting in this time slot.  It conflicts with 1 other meeting.", _plugin.ErrorDescription);
            Assert.Null(BySubject(_exchange, "Clash"));

            object elsewhere = Posted(2, day.AddHours(10), day.AddHours(11), "Huddle");
            Assert.False(_plugin.AddPostedAppointment(_host.FindRoom(2), ref elsewhere, false));
            Assert.Equal("This room has not been configured for the scheduling interface.", _plugin.ErrorDescription);
        }

        [Fact]
        public void ExtensionMovesTheEndAndAConflictingOneIsRefusedAndRolledBack()
        {
            Start();
            Assert.True(_plugin.BeginTrollingProcess());
            Assert.True(Sync(1), _plugin.ErrorDescription);
            DateTime tomorrow = DateTime.UtcNow.Date.AddDays(1);

            Appointment planning = _host.GetAppointment("AAMk-board-planning", 1);
            // Extending planning by 30 minutes must move its end on the server to 15:00 the day
            // after tomorrow.
            planning.utcEndTime = planning.utcEndTime.AddMinutes(30);
            Assert.True(_plugin.ModifyAppointment(_host.FindRoom(1), planning, false), _plugin.ErrorDescription);
            Assert.Equal(tomorrow.AddDays(1).AddHours(15), Utc(ExchangeTestServer.Appointment(XDocument.Load(_exchange.DataFile).Root, "AAMk-board-planning").Attribute("End")));

            Appointment standup = _host.GetAppointment("AAMk-board-standup_" + tomorrow.ToString("yyyyMMdd") + "T083000", 1);
            // Stretching the 08:30 to 08:45 standup occurrence to 09:30 runs into another meeting.
            // The change is refused, and the occurrence's end on the server stays at 08:45 in its
            // ModifiedOccurrence element.
            standup.utcEndTime = tomorrow.AddHours(9.5);
            Assert.False(_plugin.ModifyAppointment(_host.FindRoom(1), standup, false));
            Assert.Equal("-> Could not extend meeting.  It conflicts with 1 other meeting.", _plugin.ErrorDescription);
            XElement exception = ExchangeTestServer.Appointment(XDocument.Load(_exchange.DataFile).Root, "AAMk-board-standup").Element("ModifiedOccurrence");
            Assert.Equal(tomorrow.AddHours(8.75), Utc(exception.Attribute("End")));
        }

        [Fact]
        public void NotificationsAreDeclinedAndRoomConfigurationIsAccepted()
        {
            Start();
            object appointment = _host.CreateAppointment(), notification = new Notification { Subject = "Changed" };
            // The notification is declined with a logged reason and not through ErrorDescription,
            // while the room configuration call returns true.
            string log = Captured(() => Assert.False(_plugin.ProcessAppointmentNotification(ref appointment, ref notification)));
            Assert.Contains("(NOTF) Unable to Process Notification : this plug-in does not support sending notification to appointment organizers.", log);
            object room = _host.FindRoom(1);
            Assert.True(_plugin.DisplayRoomConfigUI(ref room));
        }
    }
}
