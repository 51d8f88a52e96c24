// Stand-in for the EWS Managed API client library: folders, items, appointments and the collections
// and views that ExchangeAPI reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ItemId
    {
        public ItemId(string uniqueId) : this(uniqueId, null) { }

        internal ItemId(string uniqueId, string changeKey)
        {
            UniqueId = uniqueId;
            ChangeKey = changeKey;
        }

        public string UniqueId { get; private set; }
        public string ChangeKey { get; private set; }
    }

    public class FolderId
    {
        public FolderId(WellKnownFolderName folderName) : this(folderName, null) { }

        public FolderId(WellKnownFolderName folderName, string mailbox)
        {
            Key = folderName + (mailbox == null ? string.Empty : ":" + mailbox);
        }

        internal FolderId(string key)
        {
            Key = key;
        }

        /// <summary>"Calendar" for the acting mailbox's calendar, "Calendar:address" for another's.</summary>
        internal string Key { get; private set; }
    }

    public class Folder
    {
        public FolderId Id { get; private set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            return Bind(service, new FolderId(name));
        }

        public static Folder Bind(ExchangeService service, FolderId id)
        {
            XElement folder = service.Call(ExchangeService.Request("GetFolder", new XAttribute("Folder", id.Key)));
            return new CalendarFolder { Id = new FolderId((string)folder.Attribute("Folder")) };
        }
    }

    public class CalendarFolder : Folder
    {
        public static new CalendarFolder Bind(ExchangeService service, WellKnownFolderName name)
        {
            return (CalendarFolder)Folder.Bind(service, name);
        }
    }

    public class MessageBody
    {
        public MessageBody(BodyType bodyType, string text)
        {
            BodyType = bodyType;
            Text = text;
        }

        public BodyType BodyType { get; set; }
        public string Text { get; set; }
    }

    public class EmailAddress
    {
        public EmailAddress(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class Attendee : EmailAddress
    {
        public Attendee(string name, string address) : base(name, address) { }
    }

    public class EmailAddressCollection : IEnumerable<EmailAddress>
    {
        private readonly List<EmailAddress> _addresses;
        internal EmailAddressCollection(List<EmailAddress> addresses) { _addresses = addresses; }
        public int Count { get { return _addresses.Count; } }
        public IEnumerator<EmailAddress> GetEnumerator() { return _addresses.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class AttendeeCollection : IEnumerable<Attendee>
    {
        private readonly List<Attendee> _attendees = new List<Attendee>();
        internal void Add(Attendee attendee) { _attendees.Add(attendee); }
        public int Count { get { return _attendees.Count; } }
        public IEnumerator<Attendee> GetEnumerator() { return _attendees.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class OccurrenceInfo
    {
        public ItemId ItemId { get; internal set; }
        public DateTime Start { get; internal set; }
        public DateTime End { get; internal set; }
        public DateTime OriginalStart { get; internal set; }
    }

    public class DeletedOccurrenceInfo
    {
        public DateTime OriginalStart { get; internal set; }
    }

    public class OccurrenceInfoCollection : Collection<OccurrenceInfo> { }

    public class DeletedOccurrenceInfoCollection : Collection<DeletedOccurrenceInfo> { }

    public class Recurrence
    {
        public bool HasEnd { get; internal set; }
    }

    public class Item
    {
        private readonly HashSet<string> _changed = new HashSet<string>();
        private string _subject;
        private MessageBody _body;

        internal Item(ExchangeService service)
        {
            Service = service;
        }

        internal ExchangeService Service { get; private set; }
        public ItemId Id { get; internal set; }
        public string ItemClass { get; internal set; }
        public DateTime DateTimeCreated { get; internal set; }
        public DateTime LastModifiedTime { get; internal set; }
        public string Subject { get { return _subject; } set { _subject = value; Changed("Subject"); } }
        public MessageBody Body { get { return _body; } set { _body = value; Changed("Body"); } }

        internal void Changed(string property) { _changed.Add(property); }
        internal bool IsChanged(string property) { return _changed.Contains(property); }
        internal void ClearChanges() { _changed.Clear(); }

        public void Load(PropertySet propertySet)
        {
            Service.LoadPropertiesForItems(new[] { this }, propertySet);
        }

        /// <summary>
        /// Every item read is built as an Appointment, whatever its ItemClass; the library picks
        /// the item type from the returned data.
        /// </summary>
        internal static Item FromXml(ExchangeService service, XElement item)
        {
            var appointment = new Appointment(service);
            appointment.Fill(item);
            return appointment;
        }

        internal virtual void Fill(XElement item)
        {
            Id = new ItemId((string)item.Attribute("Id"), (string)item.Attribute("ChangeKey"));
            ItemClass = (string)item.Attribute("ItemClass");
            _subject = (string)item.Attribute("Subject");
            XElement body = item.Element("Body");
            _body = body == null ? null : new MessageBody((BodyType)Enum.Parse(typeof(BodyType), (string)body.Attribute("Type")), body.Value);
            DateTimeCreated = ReadTime(item, "Created");
            LastModifiedTime = ReadTime(item, "Modified");
        }

        internal static DateTime ReadTime(XElement element, string name)
        {
            string value = (string)element.Attribute(name);
            // A missing attribute gives DateTime.MinValue here, and Fill likewise leaves null or
            // false for absent values, whereas the library throws ServiceObjectPropertyException
            // when a property that was not loaded is read.
            return value == null ? DateTime.MinValue : ExchangeService.Parse(value);
        }
    }

    public class Appointment : Item
    {
        private DateTime _start, _end;

        public Appointment(ExchangeService service) : base(service)
        {
            RequiredAttendees = new AttendeeCollection();
            OptionalAttendees = new AttendeeCollection();
            ModifiedOccurrences = new OccurrenceInfoCollection();
            DeletedOccurrences = new DeletedOccurrenceInfoCollection();
            ConflictingMeetings = new Collection<Appointment>();
        }

        public DateTime Start { get { return _start; } set { _start = value; Changed("Start"); } }
        public DateTime End { get { return _end; } set { _end = value; Changed("End"); } }
        public AppointmentType AppointmentType { get; private set; }
        public bool IsAllDayEvent { get; private set; }
        public bool IsCancelled { get; private set; }
        public bool IsMeeting { get; private set; }
        /// <summary>
        /// Location and IsAllDayEvent have only private setters here; the library's Appointment
        /// lets callers set them.
        /// </summary>
        public string Location { get; private set; }
        public string ICalUid { get; private set; }
        public EmailAddress Organizer { get; private set; }
        public AttendeeCollection RequiredAttendees { get; private set; }
        public AttendeeCollection OptionalAttendees { get; private set; }
        public Recurrence Recurrence { get; private set; }
        public OccurrenceInfo FirstOccurrence { get; private set; }
        public OccurrenceInfo LastOccurrence { get; private set; }
        public OccurrenceInfoCollection ModifiedOccurrences { get; private set; }
        public DeletedOccurrenceInfoCollection DeletedOccurrences { get; private set; }
        public int ConflictingMeetingCount { get; private set; }
        public Collection<Appointment> ConflictingMeetings { get; private set; }
        /// <summary>
        /// These three setters, unlike those of Subject, Body, Start and End, never call Changed,
        /// so ChangedFields never sends them; the library sends every changed property on Save or
        /// Update.
        /// </summary>
        public bool IsReminderSet { get; set; }
        public bool IsResponseRequested { get; set; }
        public LegacyFreeBusyStatus LegacyFreeBusyStatus { get; set; }

        public static Appointment Bind(ExchangeService service, ItemId id)
        {
            return Bind(service, id, new PropertySet(BasePropertySet.FirstClassProperties));
        }

        public static Appointment Bind(ExchangeService service, ItemId id, PropertySet propertySet)
        {
            var appointment = new Appointment(service) { Id = id };
            appointment.Load(propertySet);
            return appointment;
        }

        internal override void Fill(XElement item)
        {
            base.Fill(item);
            _start = ReadTime(item, "Start");
            _end = ReadTime(item, "End");
            AppointmentType = (AppointmentType)Enum.Parse(typeof(AppointmentType), (string)item.Attribute("Type"));
            IsAllDayEvent = (bool?)item.Attribute("AllDay") ?? false;
            IsCancelled = (bool?)item.Attribute("Cancelled") ?? false;
            IsMeeting = (bool?)item.Attribute("IsMeeting") ?? false;
            Location = (string)item.Attribute("Location");
            ICalUid = (string)item.Attribute("ICalUid");
            XElement organizer = item.Element("Organizer");
            Organizer = organizer == null ? null : new EmailAddress((string)organizer.Attribute("Name"), (string)organizer.Attribute("Address"));
            RequiredAttendees = ReadAttendees(item.Element("Required"));
            OptionalAttendees = ReadAttendees(item.Element("Optional"));
            XElement recurrence = item.Element("Recurrence");
            // The library's Recurrence is an abstract base with a subclass per pattern; here a
            // plain Recurrence carries only HasEnd.
            Recurrence = recurrence == null ? null : new Recurrence { HasEnd = (bool)recurrence.Attribute("HasEnd") };
            FirstOccurrence = ReadOccurrence(item.Element("First"));
            LastOccurrence = ReadOccurrence(item.Element("Last"));
            ModifiedOccurrences = new OccurrenceInfoCollection();
            foreach (XElement occurrence in Children(item, "Modified")) ModifiedOccurrences.Add(ReadOccurrence(occurrence));
            DeletedOccurrences = new DeletedOccurrenceInfoCollection();
            foreach (XElement occurrence in Children(item, "Deleted")) DeletedOccurrences.Add(new DeletedOccurrenceInfo { OriginalStart = ReadTime(occurrence, "OriginalStart") });
            ConflictingMeetings = new Collection<Appointment>();
            foreach (XElement conflict in Children(item, "Conflicts")) ConflictingMeetings.Add((Appointment)FromXml(Service, conflict));
            ConflictingMeetingCount = ConflictingMeetings.Count;
            ClearChanges();
        }

        private static IEnumerable<XElement> Children(XElement item, string name)
        {
            XElement parent = item.Element(name);
            return parent == null ? new XElement[0] : (IEnumerable<XElement>)parent.Elements();
        }

        private static AttendeeCollection ReadAttendees(XElement attendees)
        {
            var collection = new AttendeeCollection();
            if (attendees == null) return collection;
            foreach (XElement attendee in attendees.Elements()) collection.Add(new Attendee((string)attendee.Attribute("Name"), (string)attendee.Attribute("Address")));
            return collection;
        }

        private static OccurrenceInfo ReadOccurrence(XElement occurrence)
        {
            if (occurrence == null) return null;
            return new OccurrenceInfo
            {
                ItemId = new ItemId((string)occurrence.Attribute("Id"), (string)occurrence.Attribute("ChangeKey")),
                Start = ReadTime(occurrence, "Start"),
                End = ReadTime(occurrence, "End"),
                OriginalStart = ReadTime(occurrence, "OriginalStart"),
            };
        }

        private XElement ChangedFields()
        {
            var set = new XElement("Set");
            if (IsChanged("Subject")) set.SetAttributeValue("Subject", Subject ?? string.Empty);
            if (IsChanged("Start")) set.SetAttributeValue("Start", ExchangeService.Format(Service.ToUtc(Start)));
            if (IsChanged("End")) set.SetAttributeValue("End", ExchangeService.Format(Service.ToUtc(End)));
            if (IsChanged("Body") && Body != null) set.Add(new XElement("Body", new XAttribute("Type", Body.BodyType), Body.Text ?? string.Empty));
            return set;
        }

        /// <summary>
        /// sendInvitationsMode is ignored and only Subject, Start, End and Body reach the request,
        /// while the library sends every set property and mails invitations as the mode says.
        /// </summary>
        public void Save(FolderId destinationFolderId, SendInvitationsMode sendInvitationsMode)
        {
            Fill(Service.Call(ExchangeService.Request("CreateItem", new XAttribute("Folder", destinationFolderId.Key), ChangedFields())).Element("Item"));
        }

        /// <summary>
        /// Both arguments are ignored and only Id.UniqueId goes into the request; the library
        /// applies the conflict resolution mode against the ChangeKey and sends updates or
        /// cancellations as the second mode says.
        /// </summary>
        public void Update(ConflictResolutionMode conflictResolutionMode, SendInvitationsOrCancellationsMode sendInvitationsOrCancellationsMode)
        {
            Fill(Service.Call(ExchangeService.Request("UpdateItem", new XAttribute("Id", Id.UniqueId), ChangedFields())).Element("Item"));
        }

        /// <summary>
        /// deleteMode and sendCancellationsMode are ignored here, whereas the library deletes hard,
        /// soft or to Deleted Items and sends cancellations as they direct.
        /// </summary>
        public void Delete(DeleteMode deleteMode, SendCancellationsMode sendCancellationsMode)
        {
            Service.Call(ExchangeService.Request("DeleteItem", new XAttribute("Id", Id.UniqueId)));
        }

        public void CancelMeeting(string cancellationMessageText)
        {
            Service.Call(ExchangeService.Request("CancelMeeting", new XAttribute("Id", Id.UniqueId), new XAttribute("Message", cancellationMessageText ?? string.Empty)));
        }
    }

    public class ItemChange
    {
        internal ItemChange(ChangeType changeType, ItemId itemId, Item item)
        {
            ChangeType = changeType;
            ItemId = itemId;
            Item = item;
        }

        public ChangeType ChangeType { get; private set; }
        public ItemId ItemId { get; private set; }
        public Item Item { get; private set; }
    }

    public class ChangeCollection<TChange> : IEnumerable<TChange>
    {
        private readonly List<TChange> _changes = new List<TChange>();

        internal ChangeCollection(string syncState, bool moreChangesAvailable)
        {
            SyncState = syncState;
            MoreChangesAvailable = moreChangesAvailable;
        }

        internal void Add(TChange change) { _changes.Add(change); }
        public int Count { get { return _changes.Count; } }
        public string SyncState { get; private set; }
        public bool MoreChangesAvailable { get; private set; }
        public IEnumerator<TChange> GetEnumerator() { return _changes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// Unlike the library's class, there is no MoreAvailable or NextPageOffset, so paging state is
    /// not exposed.
    /// </summary>
    public class FindItemsResults<TItem> : IEnumerable<TItem>
    {
        internal FindItemsResults(int totalCount)
        {
            TotalCount = totalCount;
            Items = new Collection<TItem>();
        }

        public int TotalCount { get; private set; }
        public Collection<TItem> Items { get; private set; }
        public IEnumerator<TItem> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class CalendarView
    {
        public CalendarView(DateTime startDate, DateTime endDate, int maxItemsReturned)
        {
            StartDate = startDate;
            EndDate = endDate;
            MaxItemsReturned = maxItemsReturned;
        }

        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }
        public int MaxItemsReturned { get; private set; }
        public PropertySet PropertySet { get; set; }
    }

    public class ItemView
    {
        public ItemView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; private set; }
        public PropertySet PropertySet { get; set; }
    }

    public abstract class SearchFilter
    {
        internal abstract void AddTo(XElement request);

        public class IsEqualTo : SearchFilter
        {
            private readonly PropertyDefinitionBase _property;
            private readonly object _value;

            public IsEqualTo(PropertyDefinitionBase propertyDefinition, object value)
            {
                _property = propertyDefinition;
                _value = value;
            }

            internal override void AddTo(XElement request)
            {
                string value = _value is DateTime ? ExchangeService.Format(((DateTime)_value).ToUniversalTime()) : Convert.ToString(_value);
                request.Add(new XElement("Equal", new XAttribute("Property", _property.Name), new XAttribute("Value", value)));
            }
        }

        /// <summary>
        /// No LogicalOperator is kept: each filter is just appended to the request, whereas the
        /// library's collection combines them with And by default or with Or.
        /// </summary>
        public class SearchFilterCollection : SearchFilter
        {
            private readonly List<SearchFilter> _filters = new List<SearchFilter>();

            public void Add(SearchFilter searchFilter) { _filters.Add(searchFilter); }

            internal override void AddTo(XElement request)
            {
                foreach (SearchFilter filter in _filters) filter.AddTo(request);
            }
        }
    }
}
