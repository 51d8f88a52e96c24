// Stand-in for an Exchange server: accounts, room lists and mailbox calendars kept in an XML data
// file, read on every request and written back when a client changes it. Times are UTC, either
// ISO ("2030-01-02T09:00:00Z") or relative to today ("today+1 09:00").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace ExchangeServer
{
    public class StoreException : Exception
    {
        public StoreException(string code, string message) : base(message) { Code = code; }
        public string Code { get; private set; }
    }

    /// <summary>An appointment as a client sees it: a single item, a recurring master or one occurrence.</summary>
    internal class Entry
    {
        public XElement Source;            // the Appointment element (the master, for occurrences)
        public XElement Override;          // the ModifiedOccurrence element of an exception
        public string Mailbox, Id, Type, ChangeKey;
        public DateTime Start, End, OriginalStart;
        public bool Cancelled { get { return (bool?)Source.Attribute("Cancelled") ?? false; } }
    }

    public class Store
    {
        private const int ExpansionLimit = 5000;
        private readonly string _file;
        private XDocument _data;
        private bool _changed;

        public Store(string file)
        {
            _file = file;
        }

        #region Accounts

        private IEnumerable<XElement> Accounts()
        {
            return XDocument.Load(_file).Root.Elements("Account");
        }

        public XElement AccountByPassword(string user, string password)
        {
            return Accounts().FirstOrDefault(a => string.Equals((string)a.Attribute("User") + "@" + (string)a.Attribute("Domain"), user, StringComparison.OrdinalIgnoreCase)
                && (string)a.Attribute("Password") == password);
        }

        public XElement AccountByCertificate(string thumbprint)
        {
            return Accounts().FirstOrDefault(a => a.Elements("Certificate").Any(c => string.Equals((string)c.Attribute("Thumbprint"), thumbprint, StringComparison.OrdinalIgnoreCase)));
        }

        #endregion

        public XElement Execute(XElement account, XElement request)
        {
            _data = XDocument.Load(_file);
            _changed = false;
            string acting = ActingMailbox(account, (string)request.Attribute("Impersonate"));
            var response = new XElement("Response");
            string[] version = ((string)_data.Root.Attribute("Version") ?? "15.0.0.0").Split('.');
            response.SetAttributeValue("MajorVersion", version[0]);
            response.SetAttributeValue("MinorVersion", version[1]);
            response.SetAttributeValue("MajorBuildNumber", version[2]);
            response.SetAttributeValue("MinorBuildNumber", version[3]);
            response.SetAttributeValue("VersionString", (string)_data.Root.Attribute("VersionString") ?? "Exchange stand-in");

            bool text = (string)request.Attribute("BodyType") == "Text";
            switch ((string)request.Attribute("Operation"))
            {
                case "GetFolder":
                    response.SetAttributeValue("Folder", "Calendar:" + FolderMailbox(acting, (string)request.Attribute("Folder")));
                    break;
                case "GetRoomLists":
                    foreach (XElement list in _data.Root.Elements("RoomList")) response.Add(Address(list));
                    break;
                case "GetRooms":
                    XElement roomList = _data.Root.Elements("RoomList").FirstOrDefault(l => (string)l.Attribute("Address") == (string)request.Attribute("Address"));
                    if (roomList == null) throw new StoreException("ErrorItemNotFound", "No room list " + (string)request.Attribute("Address"));
                    foreach (XElement room in roomList.Elements("Room")) response.Add(Address(room));
                    break;
                case "SyncFolderItems":
                    SyncFolderItems(FolderMailbox(acting, (string)request.Attribute("Folder")), request, response, text);
                    break;
                case "FindAppointments":
                    FindAppointments(FolderMailbox(acting, (string)request.Attribute("Folder")), request, response, text);
                    break;
                case "FindItems":
                    FindItems(FolderMailbox(acting, (string)request.Attribute("Folder")), request, response);
                    break;
                case "GetItems":
                    foreach (XElement id in request.Elements("Id"))
                    {
                        Entry entry = FindEntry(acting, id.Value);
                        XElement item = ToXml(entry, text);
                        if ((bool?)request.Attribute("Conflicts") ?? false) item.Add(new XElement("Conflicts", Conflicts(entry).Select(c => ToXml(c, text))));
                        response.Add(item);
                    }
                    break;
                case "CreateItem":
                    response.Add(ToXml(CreateItem(acting, FolderMailbox(acting, (string)request.Attribute("Folder")), request.Element("Set")), text));
                    break;
                case "UpdateItem":
                    response.Add(ToXml(UpdateItem(acting, (string)request.Attribute("Id"), request.Element("Set")), text));
                    break;
                case "DeleteItem":
                    DeleteItem(FindEntry(acting, (string)request.Attribute("Id")));
                    break;
                case "CancelMeeting":
                    CancelMeeting(FindEntry(acting, (string)request.Attribute("Id")));
                    break;
                default:
                    throw new StoreException("ErrorInvalidRequest", "Unknown operation " + (string)request.Attribute("Operation"));
            }
            if (_changed) _data.Save(_file);
            return response;
        }

        #region Mailboxes and access

        private XElement Mailbox(string address)
        {
            return _data.Root.Elements("Mailbox").FirstOrDefault(m => string.Equals((string)m.Attribute("Address"), address, StringComparison.OrdinalIgnoreCase));
        }

        private string ActingMailbox(XElement account, string impersonate)
        {
            if (impersonate == null) return (string)account.Attribute("Mailbox");
            // A single Impersonation flag on the account lets it act as any existing mailbox,
            // unlike Exchange, where impersonation comes from a management role with its own
            // scope.
            if (!((bool?)account.Attribute("Impersonation") ?? false))
                throw new StoreException("ErrorImpersonateUserDenied", "The account does not have permission to impersonate the requested user.");
            if (Mailbox(impersonate) == null)
                throw new StoreException("ErrorImpersonationFailed", "Impersonation failed: no mailbox " + impersonate);
            return impersonate;
        }

        /// <summary>The mailbox of a folder key, once the acting mailbox is found to own it or be its delegate.</summary>
        private string FolderMailbox(string acting, string folder)
        {
            int colon = folder == null ? -1 : folder.IndexOf(':');
            string address = colon < 0 ? acting : folder.Substring(colon + 1);
            CheckAccess(acting, address);
            return (string)Mailbox(address).Attribute("Address");
        }

        /// <summary>
        /// Any mailbox listed as a Delegate gets full read and write access to the calendar.
        /// Exchange instead grants delegates a permission level per folder, which this check does
        /// not model.
        /// </summary>
        private void CheckAccess(string acting, string address)
        {
            XElement mailbox = Mailbox(address);
            if (mailbox == null) throw new StoreException("ErrorNonExistentMailbox", "No mailbox " + address);
            if (string.Equals(acting, address, StringComparison.OrdinalIgnoreCase)) return;
            if (mailbox.Elements("Delegate").Any(d => string.Equals(d.Value, acting, StringComparison.OrdinalIgnoreCase))) return;
            throw new StoreException("ErrorAccessDenied", "Access is denied to the calendar of " + address);
        }

        private static XElement Address(XElement element)
        {
            return new XElement("Address", new XAttribute("Name", (string)element.Attribute("Name") ?? string.Empty), new XAttribute("Address", (string)element.Attribute("Address")));
        }

        #endregion

        #region Times and change keys

        private static readonly Regex Relative = new Regex(@"^today([+-]\d+)?\s+(\d{1,2}):(\d{2})$");

        internal static DateTime Time(string value)
        {
            Match match = Relative.Match(value.Trim());
            if (match.Success)
            {
                int days = match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : 0;
                return DateTime.UtcNow.Date.AddDays(days).AddHours(int.Parse(match.Groups[2].Value)).AddMinutes(int.Parse(match.Groups[3].Value));
            }
            return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        private static DateTime Time(XElement element, string name)
        {
            string value = (string)element.Attribute(name);
            return value == null ? DateTime.MinValue : Time(value);
        }

        internal static string Format(DateTime time)
        {
            return time.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "Z";
        }

        /// <summary>Changes whenever the item, its occurrences included, changes.</summary>
        private static string ChangeKey(XElement appointment)
        {
            using (var sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(appointment.ToString(SaveOptions.DisableFormatting)));
                return Convert.ToBase64String(hash);
            }
        }

        /// <summary>
        /// An occurrence id here is the master's id, an underscore and the original start. A master
        /// "A1" starting 2030-01-02 09:00 gives "A1_20300102T090000", which FindEntry parses back.
        /// Exchange occurrence ids are opaque to clients.
        /// </summary>
        private static string OccurrenceId(XElement master, DateTime originalStart)
        {
            return (string)master.Attribute("Id") + "_" + originalStart.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
        }

        #endregion

        #region Entries and recurrence

        private IEnumerable<XElement> Calendar(string mailbox)
        {
            return Mailbox(mailbox).Elements("Appointment");
        }

        private static Entry Item(string mailbox, XElement appointment)
        {
            return new Entry
            {
                Source = appointment,
                Mailbox = mailbox,
                Id = (string)appointment.Attribute("Id"),
                Type = appointment.Element("Recurrence") == null ? "Single" : "RecurringMaster",
                ChangeKey = ChangeKey(appointment),
                Start = Time(appointment, "Start"),
                End = Time(appointment, "End"),
            };
        }

        /// <summary>
        /// The occurrences of a recurring master (daily, or weekly on listed days, every Interval days
        /// or weeks; ending after Count, on EndDate, or never), up to windowEnd for a series without an
        /// end; deleted occurrences left out, modified ones moved.
        /// </summary>
        private static List<Entry> Occurrences(string mailbox, XElement master, DateTime windowEnd)
        {
            XElement recurrence = master.Element("Recurrence");
            DateTime first = Time(master, "Start");
            TimeSpan duration = Time(master, "End") - first;
            int interval = Math.Max(1, (int?)recurrence.Attribute("Interval") ?? 1);
            int? count = (int?)recurrence.Attribute("Count");
            DateTime? endDate = recurrence.Attribute("EndDate") == null ? (DateTime?)null : Time((string)recurrence.Attribute("EndDate")).Date;
            // Only daily and weekly patterns are expanded: any Pattern other than "Weekly" is
            // treated as daily. Exchange also has monthly and yearly patterns.
            bool weekly = (string)recurrence.Attribute("Pattern") == "Weekly";
            var days = ((string)recurrence.Attribute("Days") ?? first.DayOfWeek.ToString())
                .Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(d => (DayOfWeek)Enum.Parse(typeof(DayOfWeek), d)).OrderBy(d => d).ToList();

            var starts = new List<DateTime>();
            // Weeks always start on Sunday here, so with an Interval above 1 the weeks are counted
            // from Sunday, whereas an Exchange weekly pattern carries its own first day of the
            // week.
            DateTime weekStart = first.Date.AddDays(-(int)first.DayOfWeek);
            for (int step = 0; starts.Count < ExpansionLimit; step++)
            {
                var candidates = weekly
                    ? days.Select(d => weekStart.AddDays(7 * interval * step + (int)d) + first.TimeOfDay).Where(t => t >= first)
                    : new[] { first.AddDays(interval * step) };
                bool done = false;
                foreach (DateTime start in candidates)
                {
                    if ((count.HasValue && starts.Count >= count.Value) || (endDate.HasValue && start.Date > endDate.Value)
                        || (!count.HasValue && !endDate.HasValue && start > windowEnd))
                    {
                        done = true;
                        break;
                    }
                    starts.Add(start);
                }
                if (done) break;
            }

            var deleted = new HashSet<DateTime>(master.Elements("DeletedOccurrence").Select(d => Time(d, "OriginalStart")));
            string changeKey = ChangeKey(master);
            var occurrences = new List<Entry>();
            foreach (DateTime start in starts.Where(s => !deleted.Contains(s)))
            {
                XElement modified = master.Elements("ModifiedOccurrence").FirstOrDefault(m => Time(m, "OriginalStart") == start);
                occurrences.Add(new Entry
                {
                    Source = master,
                    Override = modified,
                    Mailbox = mailbox,
                    Id = OccurrenceId(master, start),
                    Type = modified == null ? "Occurrence" : "Exception",
                    ChangeKey = changeKey,
                    OriginalStart = start,
                    Start = modified == null || modified.Attribute("Start") == null ? start : Time(modified, "Start"),
                    End = modified == null || modified.Attribute("End") == null ? start + duration : Time(modified, "End"),
                });
            }
            return occurrences;
        }

        private static bool HasEnd(XElement master)
        {
            XElement recurrence = master.Element("Recurrence");
            return recurrence.Attribute("Count") != null || recurrence.Attribute("EndDate") != null;
        }

        /// <summary>Singles and occurrences of the mailbox's calendar that overlap the window.</summary>
        private List<Entry> View(string mailbox, DateTime start, DateTime end)
        {
            var view = new List<Entry>();
            foreach (XElement appointment in Calendar(mailbox))
            {
                IEnumerable<Entry> entries = appointment.Element("Recurrence") == null
                    ? new[] { Item(mailbox, appointment) }
                    : (IEnumerable<Entry>)Occurrences(mailbox, appointment, end);
                view.AddRange(entries.Where(e => e.Start < end && e.End > start));
            }
            return view.OrderBy(e => e.Start).ToList();
        }

        private Entry FindEntry(string acting, string id)
        {
            foreach (XElement mailbox in _data.Root.Elements("Mailbox"))
            {
                string address = (string)mailbox.Attribute("Address");
                foreach (XElement appointment in mailbox.Elements("Appointment"))
                {
                    string appointmentId = (string)appointment.Attribute("Id");
                    if (appointmentId == id)
                    {
                        CheckAccess(acting, address);
                        return Item(address, appointment);
                    }
                    if (appointment.Element("Recurrence") != null && id.StartsWith(appointmentId + "_"))
                    {
                        DateTime originalStart = DateTime.SpecifyKind(DateTime.ParseExact(id.Substring(appointmentId.Length + 1), "yyyyMMddTHHmmss", CultureInfo.InvariantCulture), DateTimeKind.Utc);
                        Entry occurrence = Occurrences(address, appointment, originalStart).FirstOrDefault(o => o.Id == id);
                        if (occurrence == null) break;
                        CheckAccess(acting, address);
                        return occurrence;
                    }
                }
            }
            throw new StoreException("ErrorItemNotFound", "The specified object was not found in the store: " + id);
        }

        private List<Entry> Conflicts(Entry entry)
        {
            return View(entry.Mailbox, entry.Start, entry.End).Where(e => e.Id != entry.Id && !e.Cancelled).ToList();
        }

        #endregion

        #region Item XML

        private static XElement ToXml(Entry entry, bool text)
        {
            XElement source = entry.Source;
            XElement body = entry.Override != null && entry.Override.Element("Body") != null ? entry.Override.Element("Body") : source.Element("Body");
            string bodyType = body == null ? "Text" : (string)body.Attribute("Type") ?? "Text";
            string bodyText = body == null ? string.Empty : body.Value;
            if (text && bodyType == "HTML")
            {
                // This is a rough HTML-to-text conversion: br, /p and /div tags become line
                // breaks, all other tags are dropped, entities are decoded and the result is
                // trimmed. Exchange's own text rendering can lay out lines and spacing
                // differently.
                bodyText = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(bodyText, @"<(br|/p|/div)\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", string.Empty)).Trim();
                bodyType = "Text";
            }
            string subject = entry.Override != null && entry.Override.Attribute("Subject") != null ? (string)entry.Override.Attribute("Subject") : (string)source.Attribute("Subject");
            var item = new XElement("Item",
                new XAttribute("Id", entry.Id),
                new XAttribute("ChangeKey", entry.ChangeKey),
                new XAttribute("ItemClass", "IPM.Appointment"),
                new XAttribute("Type", entry.Type),
                new XAttribute("Subject", subject ?? string.Empty),
                new XAttribute("Start", Format(entry.Start)),
                new XAttribute("End", Format(entry.End)),
                new XAttribute("Created", Format(Time(source, "Created"))),
                new XAttribute("Modified", Format(Time(source, "Modified"))),
                new XAttribute("AllDay", (bool?)source.Attribute("AllDay") ?? false),
                new XAttribute("Cancelled", entry.Cancelled),
                new XAttribute("IsMeeting", source.Elements("Required").Any() || source.Elements("Optional").Any()),
                new XAttribute("Location", (string)source.Attribute("Location") ?? string.Empty),
                new XAttribute("ICalUid", (string)source.Attribute("ICalUid") ?? (string)source.Attribute("Id")),
                new XElement("Body", new XAttribute("Type", bodyType), bodyText),
                new XElement("Required", source.Elements("Required").Select(Attendee)),
                new XElement("Optional", source.Elements("Optional").Select(Attendee)));
            XElement organizer = source.Element("Organizer");
            if (organizer != null) item.Add(Attendee(organizer));

            if (entry.Type == "RecurringMaster")
            {
                bool hasEnd = HasEnd(source);
                List<Entry> occurrences = Occurrences(entry.Mailbox, source, hasEnd ? DateTime.MaxValue : entry.Start.AddYears(3));
                item.Add(new XElement("Recurrence", new XAttribute("HasEnd", hasEnd)));
                if (occurrences.Count > 0)
                {
                    item.Add(OccurrenceInfo("First", occurrences.First()));
                    if (hasEnd) item.Add(OccurrenceInfo("Last", occurrences.Last()));
                }
                item.Add(new XElement("Modified", occurrences.Where(o => o.Override != null).Select(o => OccurrenceInfo("Occurrence", o))));
                item.Add(new XElement("Deleted", source.Elements("DeletedOccurrence").Select(d =>
                    new XElement("Occurrence", new XAttribute("OriginalStart", Format(Time(d, "OriginalStart")))))));
            }
            return item;
        }

        private static XElement Attendee(XElement attendee)
        {
            return new XElement(attendee.Name, new XAttribute("Name", (string)attendee.Attribute("Name") ?? (string)attendee.Attribute("Address")),
                new XAttribute("Address", (string)attendee.Attribute("Address") ?? string.Empty));
        }

        private static XElement OccurrenceInfo(string name, Entry occurrence)
        {
            return new XElement(name, new XAttribute("Id", occurrence.Id), new XAttribute("ChangeKey", occurrence.ChangeKey),
                new XAttribute("Start", Format(occurrence.Start)), new XAttribute("End", Format(occurrence.End)),
                new XAttribute("OriginalStart", Format(occurrence.OriginalStart)));
        }

        #endregion

        #region Operations

        /// <summary>
        /// The sync state lists the id and change key of each item the client has; creates, updates
        /// and deletes against it are returned, at most MaxChanges at a time.
        /// </summary>
        private void SyncFolderItems(string mailbox, XElement request, XElement response, bool text)
        {
            var known = new Dictionary<string, string>();
            // The sync state is readable here: base64 of one "id TAB change key" line per item the
            // client holds. Exchange's sync state is opaque.
            string state = (string)request.Attribute("SyncState");
            if (!string.IsNullOrEmpty(state))
            {
                foreach (string line in Encoding.UTF8.GetString(Convert.FromBase64String(state)).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = line.Split('\t');
                    known[parts[0]] = parts[1];
                }
            }
            var current = Calendar(mailbox).Select(a => Item(mailbox, a)).ToList();
            var changes = new List<XElement>();
            foreach (Entry entry in current)
            {
                string changeKey;
                if (known.TryGetValue(entry.Id, out changeKey) && changeKey == entry.ChangeKey) continue;
                changes.Add(new XElement("Change", new XAttribute("Type", changeKey == null ? "Create" : "Update"),
                    new XAttribute("Id", entry.Id), new XAttribute("ChangeKey", entry.ChangeKey), ToXml(entry, text)));
            }
            foreach (string id in known.Keys.Where(k => current.All(e => e.Id != k)).ToList())
            {
                changes.Add(new XElement("Change", new XAttribute("Type", "Delete"), new XAttribute("Id", id), new XAttribute("ChangeKey", known[id])));
            }

            int max = Math.Max(1, (int)request.Attribute("MaxChanges"));
            foreach (XElement change in changes.Take(max))
            {
                if ((string)change.Attribute("Type") == "Delete") known.Remove((string)change.Attribute("Id"));
                else known[(string)change.Attribute("Id")] = (string)change.Attribute("ChangeKey");
                response.Add(change);
            }
            string newState = string.Concat(known.Select(k => k.Key + "\t" + k.Value + "\n"));
            response.SetAttributeValue("SyncState", Convert.ToBase64String(Encoding.UTF8.GetBytes(newState)));
            response.SetAttributeValue("More", changes.Count > max);
        }

        private void FindAppointments(string mailbox, XElement request, XElement response, bool text)
        {
            List<Entry> view = View(mailbox, Time((string)request.Attribute("Start")), Time((string)request.Attribute("End")));
            response.SetAttributeValue("TotalCount", view.Count);
            response.Add(view.Take((int)request.Attribute("MaxItems")).Select(e => ToXml(e, text)));
        }

        /// <summary>Singles and recurring masters of the calendar whose fields equal the filter's values.</summary>
        private void FindItems(string mailbox, XElement request, XElement response)
        {
            // Only Equal filters are understood, and any other filter element is ignored. Apart
            // from Start and End, a property is compared as the raw attribute string of the stored
            // appointment, unlike Exchange, which offers many filter kinds and typed comparisons.
            var found = Calendar(mailbox).Select(a => Item(mailbox, a)).Where(e => request.Elements("Equal").All(f =>
            {
                string property = (string)f.Attribute("Property"), value = (string)f.Attribute("Value");
                if (property == "Start") return e.Start == Time(value);
                if (property == "End") return e.End == Time(value);
                return (string)e.Source.Attribute(property) == value;
            })).ToList();
            response.SetAttributeValue("TotalCount", found.Count);
            response.Add(found.Take((int)request.Attribute("MaxItems")).Select(e => ToXml(e, false)));
        }

        private static void Apply(XElement target, XElement set)
        {
            // Only Subject, Start, End and Body are written, and any other field in the set is
            // ignored. Exchange sets every writable property it is given, such as Location or
            // attendees.
            foreach (string name in new[] { "Subject", "Start", "End" })
            {
                if (set.Attribute(name) != null) target.SetAttributeValue(name, (string)set.Attribute(name));
            }
            if (set.Element("Body") != null)
            {
                target.Elements("Body").Remove();
                target.Add(new XElement(set.Element("Body")));
            }
        }

        private Entry CreateItem(string acting, string mailbox, XElement set)
        {
            string now = Format(DateTime.UtcNow);
            XElement owner = Mailbox(acting) ?? Mailbox(mailbox);
            var appointment = new XElement("Appointment",
                new XAttribute("Id", "AAMk" + Guid.NewGuid().ToString("N")),
                new XAttribute("ICalUid", Guid.NewGuid().ToString("N")),
                new XAttribute("Created", now),
                new XAttribute("Modified", now),
                new XElement("Organizer", new XAttribute("Name", (string)owner.Attribute("Name") ?? acting), new XAttribute("Address", acting)));
            Apply(appointment, set);
            Mailbox(mailbox).Add(appointment);
            _changed = true;
            return Item(mailbox, appointment);
        }

        /// <summary>Changes an item; for an occurrence, its exception is made or changed.</summary>
        private Entry UpdateItem(string acting, string id, XElement set)
        {
            Entry entry = FindEntry(acting, id);
            entry.Source.SetAttributeValue("Modified", Format(DateTime.UtcNow));
            if (entry.Type == "Occurrence" || entry.Type == "Exception")
            {
                XElement modified = entry.Override;
                if (modified == null)
                {
                    modified = new XElement("ModifiedOccurrence", new XAttribute("OriginalStart", Format(entry.OriginalStart)),
                        new XAttribute("Start", Format(entry.Start)), new XAttribute("End", Format(entry.End)));
                    entry.Source.Add(modified);
                }
                Apply(modified, set);
            }
            else
            {
                Apply(entry.Source, set);
            }
            _changed = true;
            return FindEntry(acting, id);
        }

        private void DeleteItem(Entry entry)
        {
            if (entry.Type == "Occurrence" || entry.Type == "Exception")
            {
                if (entry.Override != null) entry.Override.Remove();
                entry.Source.Add(new XElement("DeletedOccurrence", new XAttribute("OriginalStart", Format(entry.OriginalStart))));
            }
            else
            {
                entry.Source.Remove();
            }
            _changed = true;
        }

        /// <summary>
        /// Only the organizer's own copy can be cancelled, by the organizer or a delegate (FindEntry checked the access); the
        /// meeting is then cancelled in every calendar.
        /// </summary>
        private void CancelMeeting(Entry entry)
        {
            XElement organizer = entry.Source.Element("Organizer");
            if (organizer == null || !string.Equals((string)organizer.Attribute("Address"), entry.Mailbox, StringComparison.OrdinalIgnoreCase))
            {
                throw new StoreException("ErrorCannotCancelMeeting", "Only the organizer can cancel this meeting.");
            }
            string iCalUid = (string)entry.Source.Attribute("ICalUid") ?? entry.Id;
            // Every copy with the same ICalUid, in every mailbox, is marked Cancelled at once and
            // stays in its calendar. Exchange instead sends cancellation messages, and attendee
            // copies change only when those messages are processed.
            foreach (XElement appointment in _data.Root.Elements("Mailbox").Elements("Appointment")
                .Where(a => ((string)a.Attribute("ICalUid") ?? (string)a.Attribute("Id")) == iCalUid))
            {
                appointment.SetAttributeValue("Cancelled", true);
                appointment.SetAttributeValue("Modified", Format(DateTime.UtcNow));
            }
            _changed = true;
        }

        #endregion
    }
}
