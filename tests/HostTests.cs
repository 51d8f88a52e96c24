/*
 * Tests RMSPluginHost, the SDK wrapper, against an RMSHost opened on a private copy of a sample
 * XML file, so each test can write settings and appointments without affecting the others. xUnit
 * creates a new HostTests instance for every test, so the field initializer copies the file before
 * the constructor opens it and wraps it. The tests cover stored and encrypted settings, room
 * settings, how appointments are stored and counted with filters, time-zone conversion, and the
 * room, notification and host property wrappers. TestHost also holds the plug-in settings that the
 * sync tests use to reach a mail server.
 */
using System;
using System.IO;
using CALLABEX.RMS.Plugin;
using CALLABEX.RMS.Plugin.Scheduling;
using RMSServer;
using Xunit;

namespace CALLABEX.Tests
{
    /// <summary>A fresh copy of the RMS stand-in's sample data for each test.</summary>
    public static class TestHost
    {
        /// <summary>Stores the plug-in's settings for the sample account and configures room 1 for the board room.</summary>
        public static void ConfigurePlugin(RMSHost host, string url)
        {
            // The last argument is the encryption flag. The URL and the account are saved with it
            // set, and the plug-in must read each one with the same flag, because a mismatched
            // flag returns the stored cipher text, as the first HostTests test shows.
            host.SaveSetting("WebServiceURL", url, true);
            host.SaveSetting("WebServiceLoginID", "rms", true);
            host.SaveSetting("WebServicePassword", "RmsPass1", true);
            host.SaveSetting("WebServiceDomain", "example.com", true);
            // GlobalConfigurationOpensWithTheStoredSettings expects the Windows-logon option to be
            // checked because WindowsAuthentication is True. Blackout starts off, and
            // SyncTests.Blackout turns it on for each test that needs it.
            host.SaveSetting("WindowsAuthentication", "True", false);
            host.SaveSetting("NoSSLCertificateValidation", "True", false);
            host.SaveSetting("BlackoutEnabled", "False", false);
            // Only room 1 is marked configured and given a mailbox. Room 2 stays unconfigured, and
            // the sync tests rely on that to get the not-configured error.
            host.SaveRoomSetting(1, "Configured", "True", false);
            host.SaveRoomSetting(1, "MailboxEmailAddress", "boardroom@example.com", false);
            host.SaveRoomSetting(1, "MailboxName", "Board Room", false);
        }

        /// <summary>
        /// Copies sample-host.xml from the test output folder to a temp file with a GUID name and
        /// returns the path, so every caller changes its own copy; nothing here deletes the copies.
        /// </summary>
        public static string CopySample()
        {
            string file = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-host.xml"), file);
            return file;
        }
    }

    public class HostTests
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the copy already exists when
        /// RMSHost opens _file.
        /// </summary>
        readonly string _file = TestHost.CopySample();
        readonly RMSHost _host;
        readonly RMSPluginHost _sdk;

        public HostTests()
        {
            _host = new RMSHost(_file);
            _sdk = new RMSPluginHost(_host);
        }

        [Fact]
        public void GlobalAndRoomSettingsRoundTripAlsoEncryptedAndSurviveARestart()
        {
            // SaveSetting accepts a non-string value, and LoadSetting returns its string form, so
            // 42 comes back as "42".
            Assert.True(_sdk.SaveSetting("Plain", 42));
            Assert.True(_sdk.SaveSetting("Secret", "p@ss", true));
            Assert.True(_sdk.SaveRoomSetting(1, "Mailbox", "room@example.com", true));
            Assert.Equal("42", _sdk.LoadSetting("Plain", "0"));
            Assert.Equal("p@ss", _sdk.LoadSetting("Secret", "", true));
            Assert.Equal("room@example.com", _sdk.LoadRoomSetting(1, "Mailbox", "", true));
            // Room settings are kept per room: room 2 has no Mailbox value, so its default is
            // returned.
            Assert.Equal("none", _sdk.LoadRoomSetting(2, "Mailbox", "none"));
            // A missing key returns the default even when it is read with the encrypted flag.
            Assert.Equal("fallback", _sdk.LoadSetting("Missing", "fallback", true));

            // A mismatched flag reads the stored cipher text.
            string stored = _sdk.LoadSetting("Secret", "");
            // The stored form differs from the plain text, yet DecryptString recovers it, so
            // DecryptString reads values written by SaveSetting as well as EncryptString output.
            Assert.NotEqual("p@ss", stored);
            Assert.Equal("p@ss", _sdk.DecryptString(stored));
            Assert.Equal("p@ss", _sdk.DecryptString(_sdk.EncryptString("p@ss")));

            // A second RMSHost over the same file proves the values were written to disk and that
            // encrypted ones still decrypt in a fresh instance.
            var restarted = new RMSPluginHost(new RMSHost(_file));
            Assert.Equal("p@ss", restarted.LoadSetting("Secret", "", true));
            Assert.Equal("room@example.com", restarted.LoadRoomSetting(1, "Mailbox", "", true));
            // ClearSetting removes the key, so the next load falls back to the default.
            Assert.True(restarted.ClearSetting("Plain"));
            Assert.Equal("gone", restarted.LoadSetting("Plain", "gone"));
        }

        [Fact]
        public void RoomSettingsBaseLoadsAndSavesAndRejectsABadConfiguredValue()
        {
            // RMSRoom wraps the host's Room record, and SCHRoomSettingsBase reads and writes that
            // room's settings through the SDK.
            var room = new RMSRoom(_host.FindRoom(1));
            var settings = new SCHRoomSettingsBase(_sdk, room);
            settings.LoadSettings();
            // Room 1 starts unconfigured here because ConfigurePlugin is not called, while RoomID
            // and RoomName come from the room record.
            Assert.False(settings.Configured);
            Assert.Equal(1, settings.RoomID);
            Assert.Equal("Board Room", settings.RoomName);

            settings.Configured = true;
            // SaveSettings writes more than Configured: the room's NetLinx ID and name are stored
            // too, as the next two asserts show.
            settings.SaveSettings();
            Assert.Equal("5001:1:0", _sdk.LoadRoomSetting(1, "NetLinxID", ""));
            Assert.Equal("Board Room", settings.GetValue("Name", ""));
            var reloaded = new SCHRoomSettingsBase(_sdk, room);
            reloaded.LoadSettings();
            Assert.True(reloaded.Configured);

            // SetValue writes one raw room setting. "True" parses, but LoadSettings throws
            // FormatException on "1" instead of falling back to a default.
            settings.SetValue("Configured", "True");
            settings.LoadSettings();
            Assert.True(settings.Configured);

            settings.SetValue("Configured", "1");
            Assert.Throws<FormatException>(() => settings.LoadSettings());
        }

        [Fact]
        public void AppointmentsAreCreatedAddedModifiedFoundAndDeleted()
        {
            // The start is UTC, and the later equality check shows it is stored unchanged.
            var start = new DateTime(2030, 5, 6, 9, 0, 0, DateTimeKind.Utc);
            IRMSAppointment single = _sdk.CreateAppointment();
            single.idSCHAppointmentID = "A1";
            single.idRoomID = 1;
            single.txtSubject = "Planning";
            single.utcStartTime = start;
            single.utcEndTime = start.AddHours(1);
            single.idApptType = RMSApptType.MacroEvent;
            single.idRecurringType = RMSApptRecurranceType.Weekly;
            _sdk.AddAppointment(single);

            // Two occurrences a day apart share txtSCHAuxillary1 "S1". That shared value is the
            // series key the delete calls below match on.
            foreach (var id in new[] { "S1-a", "S1-b" })
            {
                IRMSAppointment occurrence = _sdk.CreateAppointment();
                occurrence.idSCHAppointmentID = id;
                occurrence.txtSCHAuxillary1 = "S1";
                occurrence.idRoomID = 1;
                occurrence.utcStartTime = id == "S1-a" ? start : start.AddDays(1);
                _sdk.AddAppointment(occurrence);
            }

            IRMSAppointment found = _sdk.GetAppointment("A1", 1);
            Assert.Equal("Planning", found.txtSubject);
            Assert.Equal(RMSApptType.MacroEvent, found.idApptType);
            Assert.Equal(RMSApptRecurranceType.Weekly, found.idRecurringType);
            Assert.Equal(start, found.utcStartTime);
            Assert.Equal(string.Empty, found.ErrorDescription());
            // Lookups are scoped to a room, so the same ID in room 2 returns null.
            Assert.Null(_sdk.GetAppointment("A1", 2));

            // The modify call gets a new appointment carrying only the ID, room and subject. The
            // stored A1 takes the new subject and the count stays at 3, so the call updates the
            // record and adds none.
            IRMSAppointment changed = _sdk.CreateAppointment();
            changed.idSCHAppointmentID = "A1";
            changed.idRoomID = 1;
            changed.txtSubject = "Planning (moved)";
            _sdk.ModifyAppointment(changed);
            Assert.Equal("Planning (moved)", _sdk.GetAppointment("A1", 1).txtSubject);
            Assert.Equal(3, _sdk.AppointmentCount(1));

            // A DELETED-OCCURRENCE ID lists the series key and an occurrence start in ticks,
            // separated by commas, and removes only S1-b, which starts a day after S1-a. Deleting
            // by "S1" then removes the remaining occurrence. A second delete of A1 returns false
            // because nothing matches.
            Assert.True(_sdk.DeleteAppointment("DELETED-OCCURRENCE,S1," + start.AddDays(1).Ticks, 1));
            Assert.NotNull(_sdk.GetAppointment("S1-a", 1));
            Assert.Null(_sdk.GetAppointment("S1-b", 1));
            Assert.True(_sdk.DeleteAppointment("S1", 1));
            Assert.True(_sdk.DeleteAppointment("A1", 1));
            Assert.False(_sdk.DeleteAppointment("A1", 1));
            Assert.Equal(0, _sdk.AppointmentCount(1));
        }

        [Fact]
        public void AppointmentCountFiltersByExpiryAndAnEncodedConditional()
        {
            // Three appointments go into room 2 a day apart: the third is recurring, and the first
            // and third share the subject Budget.
            var start = new DateTime(2030, 1, 1, 8, 0, 0);
            string[] subjects = { "Budget", "O'Brien review", "Budget" };
            for (int i = 0; i < subjects.Length; i++)
            {
                IRMSAppointment a = _sdk.CreateAppointment();
                a.idSCHAppointmentID = "C" + i;
                a.idRoomID = 2;
                a.txtSubject = subjects[i];
                a.bRecurring = i == 2;
                a.utcStartTime = start.AddDays(i);
                a.utcEndTime = start.AddDays(i).AddHours(1);
                _sdk.AddAppointment(a);
            }
            Assert.Equal(3, _sdk.AppointmentCount(2));
            // An expiry of 10:00 on the first day drops only C0, which ends at 09:00, leaving 2.
            // DateTime.MinValue in the calls below turns that filter off, so only the condition
            // narrows the count.
            Assert.Equal(2, _sdk.AppointmentCount(2, start.AddHours(2)));
            // The condition is SQL-like text. EncodeSQLString quotes the value so the apostrophe
            // in O'Brien does not end the literal.
            Assert.Equal(1, _sdk.AppointmentCount(2, DateTime.MinValue, "txtSubject = " + _sdk.EncodeSQLString("O'Brien review")));
            // Budget combined with a recurring flag from EncodeSQLBool matches only C2, and a
            // start on or after day two, built with EncodeSQLDate, matches C1 and C2.
            Assert.Equal(1, _sdk.AppointmentCount(2, DateTime.MinValue,
                "txtSubject = " + _sdk.EncodeSQLString("Budget") + " AND bRecurring = " + _sdk.EncodeSQLBool(true)));
            Assert.Equal(2, _sdk.AppointmentCount(2, DateTime.MinValue, "utcStartTime >= " + _sdk.EncodeSQLDate(start.AddDays(1))));
            // Only C1 gets its troll time set to start. RemoveOldAppointments with start as the
            // cutoff removes the other two, and the lookup of C1 under its new ID confirms that it
            // survived.
            Assert.Equal(1, _sdk.UpdateAppointmentTrollTime(2, "C1", start));
            Assert.Equal(2, _sdk.RemoveOldAppointments(2, start));
            Assert.True(_sdk.ChangeExternalSchedulingID("C1", "C9", 2));
            Assert.NotNull(_sdk.GetAppointment("C9", 2));
        }

        [Fact]
        public void TimeConversionsFollowTheRoomsZoneAndFallBackWithoutATimeManager()
        {
            var berlin = new RMSRoom(_host.FindRoom(1));      // Europe/Berlin with daylight saving
            var newYork = new RMSRoom(_host.FindRoom(2));     // America/New_York, standard time only
            var summerNoon = new DateTime(2030, 7, 1, 12, 0, 0);
            // Room time is converted to UTC by subtracting the room's offset. Noon in Berlin in
            // summer is UTC+2, giving 10:00. New York without daylight saving is UTC-5, giving
            // 17:00.
            Assert.Equal(new DateTime(2030, 7, 1, 10, 0, 0), _sdk.ConvertRoomTimeToUTC(summerNoon, berlin));
            Assert.Equal(new DateTime(2030, 7, 1, 17, 0, 0), _sdk.ConvertRoomTimeToUTC(summerNoon, newYork));
            // The reverse conversion adds the offset, so noon UTC is 14:00 in Berlin.
            Assert.Equal(new DateTime(2030, 7, 1, 14, 0, 0), _sdk.ConvertUtcToRoomTime(summerNoon, berlin));
            // Server time is the machine's local time, so the expected value is the UTC result
            // passed through ToLocalTime, and the test works in any zone.
            Assert.Equal(new DateTime(2030, 7, 1, 10, 0, 0).ToLocalTime(), _sdk.ConvertRoomTimeToServerTime(summerNoon, berlin));
            // Noon UTC expressed as server-local time comes out at 07:00 New York standard time.
            var serverNoon = DateTime.SpecifyKind(summerNoon, DateTimeKind.Utc).ToLocalTime();
            Assert.Equal(new DateTime(2030, 7, 1, 7, 0, 0), _sdk.ConvertServerTimeToRoomTime(serverNoon, newYork));

            // Over a plain object the conversions return the current time, so the result can only
            // be checked against clock readings taken just before and after the call.
            var noManager = new RMSPluginHost(new object());
            DateTime before = DateTime.Now, beforeUtc = DateTime.UtcNow;
            DateTime fallback = noManager.ConvertRoomTimeToUTC(summerNoon, berlin);
            Assert.InRange(fallback, beforeUtc, DateTime.UtcNow);
            Assert.InRange(noManager.ConvertUtcToRoomTime(summerNoon, berlin), before, DateTime.Now);
        }

        [Fact]
        public void RoomNotificationAndHostPropertiesReadThroughTheWrappers()
        {
            // The expected values are those of room 1 in the sample file, read through the RMSRoom
            // wrapper.
            var hostRoom = _host.FindRoom(1);
            var room = new RMSRoom(hostRoom);
            Assert.Equal("Board Room", room.RoomName);
            Assert.Equal("5001:1:0", room.idNetLinxID);
            Assert.Equal(3, room.idTimezoneID);
            Assert.True(room.bUseDaylightSaving);
            Assert.Equal(12, room.nNumberOfSeats);
            Assert.Equal("RMSExchangeEWSPlugin", room.txtSchedulingPlugin);
            var troll = new DateTime(2030, 2, 3, 4, 5, 6);
            // utcCurrentTroll can be written through the wrapper, and UpdateRoomTrollTime copies
            // the troll time into utcScheduleLastUpdated.
            room.utcCurrentTroll = troll;
            Assert.Equal(troll, room.utcCurrentTroll);
            Assert.True(_sdk.UpdateRoomTrollTime(room, troll));
            Assert.Equal(troll, room.utcScheduleLastUpdated);
            // Reading txtSendConfirmationEmailTo throws a plain Exception. Assert.Throws needs
            // that exact type; a subclass would fail it.
            Assert.Throws<Exception>(() => room.txtSendConfirmationEmailTo);

            // Fields the notification leaves unset read back as empty strings, as MessageCC shows.
            var notification = new RMSNotification(new Notification { Type = RMSNotificationType.Modified, Subject = "Changed", MessageTo = "a@example.com", MessageHTML = "<b>x</b>" });
            Assert.Equal(RMSNotificationType.Modified, notification.NotificationType);
            Assert.Equal("Changed", notification.Subject);
            Assert.Equal("a@example.com", notification.MessageTo);
            Assert.Equal("<b>x</b>", notification.MessageHTML);
            Assert.Equal(string.Empty, notification.MessageCC);

            // Owner and SMTPEnabled come from the sample host data. SendEmail reports success even
            // with an empty CC argument.
            Assert.Equal("Example Corp", _sdk.Owner);
            Assert.True(_sdk.SMTPEnabled);
            Assert.False(_sdk.Abort);
            Assert.True(_sdk.DebugPost(RMSDebugMessageType.Warning, "posted", 2));
            Assert.True(_sdk.SendEmail("to@example.com", "", "Subject", "Body"));
        }
    }
}
