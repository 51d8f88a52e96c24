/*
 * Calls ExchangeAPI directly against a local HTTPS Exchange test server whose mailboxes come from
 * a per-test copy of an XML data file. Tests cover login by password or mapped certificate under
 * each SSL policy, the first and incremental appointment sync with its sync state, creating and
 * extending appointments with conflict checks, listing rooms and the server version, mailbox
 * access checks and cancellation. Writes are confirmed by reloading the server's data file or by
 * binding the item through the EWS managed API, and the mailbox data is changed between syncs
 * through Edit and ChangeTheBoardRoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using ExchangeEWSPlugin;
using Xunit;

namespace CALLABEX.Tests
{
    public class ExchangeApiTests : IDisposable
    {
        const string Room = "boardroom@example.com";
        readonly ExchangeTestServer _server = new ExchangeTestServer();

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Returns a logged-in API with certificate validation off, because the test server's
        /// certificate is self-signed; the defaults are the account the server grants the board
        /// room, and the viewer account is passed for the access and delegate tests.
        /// </summary>
        ExchangeAPI Connect(string user = "rms", string password = "RmsPass1")
        {
            var api = new ExchangeAPI(_server.Url, "example.com", user, password, 5000);
            api.NoSSLCertificationValidation = true;
            api.AllowedSSLValidatonErrors = 0;
            api.Login();
            return api;
        }

        [Fact]
        public void LogsInWithGoodCredentialsAndRefusesBadOnes()
        {
            Connect();
            // A wrong password makes Login throw with the HTTP 401 status in its message, and a
            // call made afterwards throws exactly Exception rather than a subtype.
            var wrong = new ExchangeAPI(_server.Url, "example.com", "rms", "nope", 5000) { NoSSLCertificationValidation = true };
            var e = Assert.ThrowsAny<Exception>(() => wrong.Login());
            Assert.Contains("401", e.Message);
            Assert.Throws<Exception>(() => wrong.GetSchedulableRoomMailboxes());
        }

        [Fact]
        public void SslPolicyDecidesOnTheSelfSignedCertificate()
        {
            // Full validation with no allowed errors rejects the certificate; allowing only the
            // UntrustedRoot chain flag, passed as its integer value, is enough to log in, and
            // turning validation off also logs in.
            var strict = new ExchangeAPI(_server.Url, "example.com", "rms", "RmsPass1", 5000) { NoSSLCertificationValidation = false, AllowedSSLValidatonErrors = 0 };
            Assert.ThrowsAny<Exception>(() => strict.Login());

            var untrustedRootAllowed = new ExchangeAPI(_server.Url, "example.com", "rms", "RmsPass1", 5000)
                { NoSSLCertificationValidation = false, AllowedSSLValidatonErrors = (int)X509ChainStatusFlags.UntrustedRoot };
            untrustedRootAllowed.Login();

            var none = new ExchangeAPI(_server.Url, "example.com", "rms", "RmsPass1", 5000) { NoSSLCertificationValidation = true };
            none.Login();
        }
    
        [Fact]
        public void LogsInByAMappedCertificateOnly()
        {
            // Only the first certificate's thumbprint is mapped to the first account; it logs in
            // and sees both room mailboxes, while the unmapped one is refused at login.
            X509Certificate2 mapped = TestCertificates.Create("CN=rms service"), other = TestCertificates.Create("CN=stranger");
            _server.Edit(root => root.Elements("Account").First().Add(new XElement("Certificate", new XAttribute("Thumbprint", mapped.Thumbprint))));
            var api = new ExchangeAPI(_server.Url, mapped, 0, 5000) { NoSSLCertificationValidation = true };
            api.Login();
            Assert.Equal(2, api.GetSchedulableRoomMailboxes().Count);
            var refused = new ExchangeAPI(_server.Url, other, 0, 5000) { NoSSLCertificationValidation = true };
            Assert.ThrowsAny<Exception>(() => refused.Login());
        }

        /// <summary>
        /// Keeps the records in the order the sync returned them, which the index-based checks
        /// below depend on.
        /// </summary>
        static List<ExchangeAPI.AppointmentShallow> Of(List<ExchangeAPI.AppointmentShallow> results, string id) =>
            results.Where(r => r.Id == id).ToList();

        [Fact]
        public void SyncsSingleAndRecurringAppointmentsThenTheChangesSinceThen()
        {
            ExchangeAPI api = Connect();
            var first = new List<ExchangeAPI.AppointmentShallow>();
            // A null state starts a first sync, which returns a non-empty state and reports every
            // item as a Create.
            string state = api.SyncRoomAppointments(Room, null, DateTime.MinValue, DateTime.MinValue, first);
            Assert.False(string.IsNullOrEmpty(state));
            Assert.All(first, r => Assert.Equal(ExchangeAPI.Operation.Create, r.Operation));

            // A single appointment yields one record whose OccurrenceId equals its Id; times
            // compare to UTC dates plus hours, here tomorrow 09:00 to 10:00.
            var budget = Assert.Single(Of(first, "AAMk-board-budget"));
            DateTime tomorrow = DateTime.UtcNow.Date.AddDays(1);
            Assert.Equal("AAMk-board-budget", budget.OccurrenceId);
            Assert.Equal("Budget review", budget.Subject);
            Assert.Equal("Numbers for Q3.", budget.Details);
            Assert.Equal(tomorrow.AddHours(9), budget.StartTime);
            Assert.Equal(tomorrow.AddHours(10), budget.EndTime);
            Assert.Equal("Alice Example", budget.Requestor);
            Assert.Equal(new[] { "Bob Example", "Carol Example" }, budget.Attendees);
            Assert.False(budget.isRecurring);

            // The daily standup yields one record per occurrence, five in all, each with its own
            // OccurrenceId and the recurring flag; the first starts tomorrow at 08:30, its EndTime
            // is the fifth occurrence's end four days later at 08:45, and only the fifth is marked
            // last.
            var standup = Of(first, "AAMk-board-standup");
            Assert.Equal(5, standup.Count);
            Assert.All(standup, o => Assert.True(o.isRecurring));
            Assert.Equal(tomorrow.AddHours(8.5), standup[0].OccurrenceStartTime);
            Assert.Equal(tomorrow.AddDays(4).AddHours(8.75), standup[0].EndTime);
            Assert.Equal(new[] { false, false, false, false, true }, standup.Select(o => o.IsLastOccurrence));
            Assert.Equal(5, standup.Select(o => o.OccurrenceId).Distinct().Count());

            // The weekly series expands into 100 to 110 occurrences beginning 14 days before today
            // at 15:00, so past occurrences are included.
            var weekly = Of(first, "AAMk-board-weekly");
            Assert.InRange(weekly.Count, 100, 110);
            Assert.True(weekly.Last().IsLastOccurrence);
            Assert.Equal(DateTime.UtcNow.Date.AddDays(-14).AddHours(15), weekly[0].OccurrenceStartTime);

            // The mailbox changes: an item added, one changed, one deleted, an occurrence deleted and one modified.
            var (deletedStart, movedStart) = _server.ChangeTheBoardRoom();

            var later = new List<ExchangeAPI.AppointmentShallow>();
            // Passing the saved state returns a new state together with only the changes made
            // since it.
            string next = api.SyncRoomAppointments(Room, state, DateTime.MinValue, DateTime.MinValue, later);
            Assert.NotEqual(state, next);

            // The removed item arrives as one Delete, the added one as a Create carrying its body
            // as Details, and the renamed planning item as a Delete followed by an Update with the
            // new subject.
            Assert.Equal(ExchangeAPI.Operation.Delete, Assert.Single(Of(later, "AAMk-board-budget")).Operation);
            var added = Assert.Single(Of(later, "AAMk-board-new"));
            Assert.Equal(ExchangeAPI.Operation.Create, added.Operation);
            Assert.Equal("Candidate", added.Details);
            var planning = Of(later, "AAMk-board-planning");
            Assert.Equal(new[] { ExchangeAPI.Operation.Delete, ExchangeAPI.Operation.Update }, planning.Select(p => p.Operation).ToArray());
            Assert.Equal("Quarterly planning (moved)", planning[1].Subject);

            // For the edited series, the removed occurrence arrives with OccurrenceId
            // DELETED-OCCURRENCE and its original start; the series is also sent as a Delete with
            // no OccurrenceId, and the records after it are Updates for the four remaining
            // occurrences, none at the deleted start and one at its new start an hour later with
            // its own subject.
            var series = Of(later, "AAMk-board-standup");
            var deletion = series.Single(s => s.OccurrenceId == "DELETED-OCCURRENCE");
            Assert.Equal(deletedStart, deletion.OccurrenceStartTime);
            int seriesDelete = series.FindIndex(s => s.Operation == ExchangeAPI.Operation.Delete && s.OccurrenceId == null);
            var recreated = series.Skip(seriesDelete + 1).ToList();
            Assert.Equal(4, recreated.Count);
            Assert.All(recreated, s => Assert.Equal(ExchangeAPI.Operation.Update, s.Operation));
            Assert.DoesNotContain(recreated, s => s.OccurrenceStartTime == deletedStart);
            var moved = recreated.Single(s => s.OccurrenceStartTime == movedStart.AddHours(1));
            Assert.Equal("Standup (late)", moved.OccurrenceSubject);
            // An untouched series produces no records.
            Assert.Empty(Of(later, "AAMk-board-weekly"));

            // Syncing again from the newest state with no edits returns that same state and no
            // records.
            var none = new List<ExchangeAPI.AppointmentShallow>();
            Assert.Equal(next, api.SyncRoomAppointments(Room, next, DateTime.MinValue, DateTime.MinValue, none));
            Assert.Empty(none);
        }

        /// <summary>
        /// Reloads the data file on each call so it sees what the server wrote; returns null when
        /// no appointment has the subject.
        /// </summary>
        static XElement FindBySubject(ExchangeTestServer server, string subject) =>
            XDocument.Load(server.DataFile).Descendants("Appointment").SingleOrDefault(a => (string)a.Attribute("Subject") == subject);

        [Fact]
        public void CreatesAnAppointmentAndRefusesAndRemovesOneThatConflicts()
        {
            ExchangeAPI api = Connect();
            DateTime day = DateTime.UtcNow.Date.AddDays(2);
            // Two days ahead, 10:00 to 11:00 is created and its details are stored in the Body
            // element.
            api.CreateAppointment(Room, day.AddHours(10), day.AddHours(11), "Posted booking", "From the panel");
            XElement created = FindBySubject(_server, "Posted booking");
            Assert.Equal("From the panel", created.Element("Body").Value);

            // 13:30 to 14:00 on that day overlaps one existing meeting, so the call throws with
            // that count and nothing is written.
            var e = Assert.Throws<Exception>(() => api.CreateAppointment(Room, day.AddHours(13.5), day.AddHours(14), "Clash", ""));
            Assert.Equal("Could not create a meeting in this time slot.  It conflicts with 1 other meeting.", e.Message);
            Assert.Null(FindBySubject(_server, "Clash"));
        }

        [Fact]
        public void ExtendsAnAppointmentAndRollsBackAConflictingExtension()
        {
            ExchangeAPI api = Connect();
            DateTime day = DateTime.UtcNow.Date.AddDays(2);
            // The new end is read back by binding the item through the managed API on the same
            // service.
            api.ModifyAppointmentEndTime(Room, "AAMk-board-planning", day.AddHours(15));
            Assert.Equal(day.AddHours(15), Microsoft.Exchange.WebServices.Data.Appointment.Bind(api.ExchangeService,
                new Microsoft.Exchange.WebServices.Data.ItemId("AAMk-board-planning")).End);

            DateTime tomorrow = DateTime.UtcNow.Date.AddDays(1);
            // Occurrence ids here are the series id, an underscore and the occurrence's start as
            // yyyyMMdd followed by T083000 for 08:30, so this names tomorrow's standup.
            string occurrence = "AAMk-board-standup_" + tomorrow.ToString("yyyyMMdd") + "T083000";
            // Moving its end from 08:45 to 09:30 would overlap the budget review at 09:00 to 10:00
            // tomorrow, so the call throws and the stored end is still 08:45.
            var e = Assert.Throws<Exception>(() => api.ModifyAppointmentEndTime(Room, occurrence, tomorrow.AddHours(9.5)));
            Assert.Equal("-> Could not extend meeting.  It conflicts with 1 other meeting.", e.Message);
            Assert.Equal(tomorrow.AddHours(8.75), Microsoft.Exchange.WebServices.Data.Appointment.Bind(api.ExchangeService,
                new Microsoft.Exchange.WebServices.Data.ItemId(occurrence)).End);
        }

        [Fact]
        public void ListsRoomMailboxesAndTheServerVersion()
        {
            ExchangeAPI api = Connect();
            // Rooms come back in this order, each with its name, address and room list.
            var rooms = api.GetSchedulableRoomMailboxes();
            Assert.Equal(new[] { "Board Room|boardroom@example.com|Building A", "Huddle Room|huddle@example.com|Building A" },
                rooms.Select(r => r.MailboxName + "|" + r.MailboxEmailAddress + "|" + r.RoomList));
            Assert.Equal("15.1.2507.6 Exchange stand-in 15.1", api.GetExchangeServerVersion());
        }

        [Fact]
        public void VerifiesMailboxAccessByImpersonationOrDelegation()
        {
            // The default account reaches the board room; the viewer reaches the huddle room but
            // is refused the board room's calendar with this exact message.
            Connect().VerifyMailboxAccess(Room);
            ExchangeAPI viewer = Connect("viewer", "ViewPass1");
            viewer.VerifyMailboxAccess("huddle@example.com");
            var e = Assert.Throws<Exception>(() => viewer.VerifyMailboxAccess(Room));
            Assert.Equal("User example.com\\viewer was denied access to the Calendar folder in mailbox boardroom@example.com.", e.Message);
        }

        [Fact]
        public void CancelsAMeetingThroughTheOrganizersCopy()
        {
            ExchangeAPI api = Connect();
            // Cancelling the board room's budget item leaves both copies sharing its ICalUid, the
            // room's and the organizer's, marked as cancelled in the data file.
            api.VerifyMailboxAccess(Room);
            api.CancelAppointment("AAMk-board-budget");
            var copies = XDocument.Load(_server.DataFile).Descendants("Appointment").Where(a => (string)a.Attribute("ICalUid") == "budget-review").ToList();
            Assert.Equal(2, copies.Count);
            Assert.All(copies, a => Assert.Equal("true", (string)a.Attribute("Cancelled")));
        }

        [Fact]
        public void ADelegateCancelsThroughTheOrganizersCopyAndDeletesAnItemThatHasNone()
        {
            // The viewer is made a delegate of the organizer's mailbox and of the room, and an
            // item is added to the room whose organizer holds no copy of it.
            _server.Edit(root =>
            {
                var mailboxes = root.Elements("Mailbox").ToDictionary(m => (string)m.Attribute("Address"));
                mailboxes["alice@example.com"].Add(new XElement("Delegate", "viewer@example.com"));
                mailboxes[Room].Add(new XElement("Delegate", "viewer@example.com"), new XElement("Appointment",
                    new XAttribute("Id", "AAMk-board-orphan"), new XAttribute("Subject", "Orphan"), new XAttribute("Start", "today+4 09:00"),
                    new XAttribute("End", "today+4 10:00"), new XElement("Organizer", new XAttribute("Address", "alice@example.com"))));
            });
            ExchangeAPI viewer = Connect("viewer", "ViewPass1");
            // As a delegate the viewer cancels both copies of the budget review, while the item
            // with no organizer copy is deleted from the room instead.
            viewer.CancelAppointment("AAMk-board-budget");
            var copies = XDocument.Load(_server.DataFile).Descendants("Appointment").Where(a => (string)a.Attribute("ICalUid") == "budget-review").ToList();
            Assert.Equal(2, copies.Count);
            Assert.All(copies, a => Assert.Equal("true", (string)a.Attribute("Cancelled")));

            viewer.CancelAppointment("AAMk-board-orphan");
            Assert.Null(FindBySubject(_server, "Orphan"));
        }
    }
}
