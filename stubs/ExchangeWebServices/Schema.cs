// Stand-in for the EWS Managed API client library: property definitions and property sets.
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public abstract class PropertyDefinitionBase
    {
        internal PropertyDefinitionBase(string name) { Name = name; }
        public string Name { get; private set; }
        public override string ToString() { return Name; }
    }

    public class PropertyDefinition : PropertyDefinitionBase
    {
        internal PropertyDefinition(string name) : base(name) { }
    }

    public class ItemSchema
    {
        public static readonly PropertyDefinition Id = new PropertyDefinition("Id");
        public static readonly PropertyDefinition ItemClass = new PropertyDefinition("ItemClass");
        public static readonly PropertyDefinition Subject = new PropertyDefinition("Subject");
        public static readonly PropertyDefinition Body = new PropertyDefinition("Body");
        public static readonly PropertyDefinition DateTimeCreated = new PropertyDefinition("Created");
        public static readonly PropertyDefinition LastModifiedTime = new PropertyDefinition("Modified");
    }

    public class AppointmentSchema : ItemSchema
    {
        public static readonly PropertyDefinition AppointmentType = new PropertyDefinition("Type");
        public static readonly PropertyDefinition Start = new PropertyDefinition("Start");
        public static readonly PropertyDefinition End = new PropertyDefinition("End");
        public static readonly PropertyDefinition IsAllDayEvent = new PropertyDefinition("AllDay");
        public static readonly PropertyDefinition IsCancelled = new PropertyDefinition("Cancelled");
        public static readonly PropertyDefinition Organizer = new PropertyDefinition("Organizer");
        public static readonly PropertyDefinition Location = new PropertyDefinition("Location");
        public static readonly PropertyDefinition IsMeeting = new PropertyDefinition("IsMeeting");
        public static readonly PropertyDefinition OptionalAttendees = new PropertyDefinition("Optional");
        public static readonly PropertyDefinition RequiredAttendees = new PropertyDefinition("Required");
        public static readonly PropertyDefinition Recurrence = new PropertyDefinition("Recurrence");
        public static readonly PropertyDefinition FirstOccurrence = new PropertyDefinition("First");
        public static readonly PropertyDefinition LastOccurrence = new PropertyDefinition("Last");
        public static readonly PropertyDefinition ModifiedOccurrences = new PropertyDefinition("ModifiedOccurrences");
        public static readonly PropertyDefinition DeletedOccurrences = new PropertyDefinition("DeletedOccurrences");
        public static readonly PropertyDefinition StartTimeZone = new PropertyDefinition("StartTimeZone");
        public static readonly PropertyDefinition EndTimeZone = new PropertyDefinition("EndTimeZone");
        public static readonly PropertyDefinition TimeZone = new PropertyDefinition("TimeZone");
        public static readonly PropertyDefinition ConflictingMeetingCount = new PropertyDefinition("ConflictingMeetingCount");
        public static readonly PropertyDefinition ConflictingMeetings = new PropertyDefinition("ConflictingMeetings");
        public static readonly PropertyDefinition ICalUid = new PropertyDefinition("ICalUid");
    }

    /// <summary>The properties a request asks for; the stand-in returns all, but conflicts and the body type follow it.</summary>
    public class PropertySet
    {
        private readonly List<PropertyDefinitionBase> _properties = new List<PropertyDefinitionBase>();

        public PropertySet(params PropertyDefinitionBase[] properties)
        {
            _properties.AddRange(properties);
        }

        /// <summary>
        /// The base property set is ignored in this stub, so the set holds only the listed
        /// properties. In the EWS Managed API, the base set decides whether the set starts from the
        /// item's first-class properties or from its id alone.
        /// </summary>
        public PropertySet(BasePropertySet basePropertySet, params PropertyDefinitionBase[] properties)
            : this(properties)
        {
        }

        public BodyType? RequestedBodyType { get; set; }

        internal bool Contains(PropertyDefinitionBase property)
        {
            return _properties.Contains(property);
        }
    }
}
