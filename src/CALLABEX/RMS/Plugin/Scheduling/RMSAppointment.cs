using System;

namespace CALLABEX.RMS.Plugin.Scheduling
{
    /// <summary>
    /// Summary description for RMSAppointment.
    /// </summary>
    public class RMSAppointment : IRMSAppointment
    {
        #region Fields
        /// <summary>
        /// All reads and writes go through this late-bound handle by member name, so a misspelt
        /// name compiles and only fails at run time against the host object.
        /// </summary>
        private CLateBinding appointment;
        #endregion

        #region Constructor
        /// <summary>
        /// The host object is stored as given; this wrapper holds no copy of its values, so every
        /// property read goes to the live host object.
        /// </summary>
        public RMSAppointment(object appointment)
        {
            this.appointment = new CLateBinding(appointment);
        }
        #endregion

        #region IRMSAppointment Members
        /// <summary>
        /// Returns the wrapped host object so it can be handed back to host calls such as
        /// AddAppointment and ModifyAppointment, which expect the raw object rather than this
        /// wrapper.
        /// </summary>
        public object GetObject()
        {
            return this.appointment.GetUnderlyingObject();
        }
        #endregion

        #region General Properties

        /// <summary>
        /// This is Primary Key for this appointment.
        /// </summary>
        public int idAppointmentID
        {
            get
            {
                return this.appointment.GetIntegerProperty("idAppointmentID");
            }
            set
            {
                this.appointment.SetProperty("idAppointmentID", value);
            }
        }

        /// <summary>
        /// This is the unique ID from the scheduler.
        /// </summary>
        public string idSCHAppointmentID
        {
            get
            {
                return this.appointment.GetStringProperty("idSCHAppointmentID");
            }
            set
            {
                this.appointment.SetProperty("idSCHAppointmentID", value);
            }
        }

        /// <summary>
        /// This is the Appointment ID of the parent of this appointment.
        /// </summary>
        public int idParentAppointmentID
        {
            get
            {
                return this.appointment.GetIntegerProperty("idParentAppointmentID");
            }
            set
            {
                this.appointment.SetProperty("idParentAppointmentID", value);
            }
        }

        /// <summary>
        /// Room controlled by this machine.
        /// </summary>
        public int idRoomID
        {
            get
            {
                return this.appointment.GetIntegerProperty("idRoomID");
            }
            set
            {
                this.appointment.SetProperty("idRoomID", value);
            }
        }

        /// <summary>
        /// Macro to execute.
        /// </summary>
        public int idMacroID
        {
            get
            {
                return this.appointment.GetIntegerProperty("idMacroID");
            }
            set
            {
                this.appointment.SetProperty("idMacroID", value);
            }
        }

        /// <summary>
        /// UserName of person that scheduled this appointment if known.
        /// </summary>
        public string txtOrganizerUsername
        {
            get
            {
                return this.appointment.GetStringProperty("txtOrganizerUsername");
            }
            set
            {
                this.appointment.SetProperty("txtOrganizerUsername", value);
            }
        }

        /// <summary>
        /// This value is set by the scheduling module not RMS.
        /// </summary>
        public int idUserID
        {
            get
            {
                return this.appointment.GetIntegerProperty("idUserID");
            }
            set
            {
                this.appointment.SetProperty("idUserID", value);
            }
        }

        /// <summary>
        /// Appointment generated from an RMS user.
        /// </summary>
        public RMSApptType idApptType
        {
            get
            {
                // The value is read through a method call rather than a property read, turned to
                // its string form and parsed by name or number into the enum. A value the enum
                // does not define by name still parses as a plain number, while an empty or
                // non-numeric string throws.
                return (RMSApptType)Enum.Parse(typeof(RMSApptType), this.appointment.GetShortMethod("idApptType").ToString());
            }
            set
            {
                // The enum value is passed to the host as is, with no cast to short, unlike
                // DebugPost in the plugin host which casts its enum first.
                this.appointment.SetProperty("idApptType", value);
            }
        }

        /// <summary>
        /// Obsolete.
        /// </summary>
        public bool bDisabled
        {
            get
            {
                return this.appointment.GetBooleanProperty("bDisabled");
            }
            set
            {
                this.appointment.SetProperty("bDisabled", value);
            }
        }

        /// <summary>
        /// The Time at which this appointment is booked for.
        /// </summary>
        public DateTime dtStartTime
        {
            get
            {
                // The date goes through a string round trip, so the parse uses the current
                // culture. A host value that was formatted under a different culture may throw or
                // swap day and month, for example 03/04 read as March 4 instead of 3 April.
                return DateTime.Parse(this.appointment.GetProperty("dtStartTime").ToString());
            }
            set
            {
                // The DateTime is handed to the host without conversion, so its Kind is not
                // adjusted; the caller must pass room local time here and UTC in the utc
                // properties.
                this.appointment.SetProperty("dtStartTime", value);
            }
        }

        /// <summary>
        /// The Time at which this appointment finishes.
        /// </summary>
        public DateTime dtEndTime
        {
            get
            {
                // Parsed through the current culture in the same way as dtStartTime, with the same
                // risk when host and plugin cultures differ.
                return DateTime.Parse(this.appointment.GetProperty("dtEndTime").ToString());
            }
            set
            {
                this.appointment.SetProperty("dtEndTime", value);
            }
        }

        /// <summary>
        /// The Time at which this appointment is booked for.
        /// </summary>
        public DateTime utcStartTime
        {
            get
            {
                // The parsed result has an unspecified Kind even though the value is UTC, so
                // calling ToLocalTime on it would treat it as local time and shift it twice.
                return DateTime.Parse(this.appointment.GetProperty("utcStartTime").ToString());
            }
            set
            {
                this.appointment.SetProperty("utcStartTime", value);
            }
        }

        /// <summary>
        /// The Time at which this appointment finishes.
        /// </summary>
        public DateTime utcEndTime
        {
            get
            {
                // Same string round trip as utcStartTime; the returned Kind is unspecified rather
                // than Utc.
                return DateTime.Parse(this.appointment.GetProperty("utcEndTime").ToString());
            }
            set
            {
                this.appointment.SetProperty("utcEndTime", value);
            }
        }


        /// <summary>
        /// The time this appointment was created.
        /// </summary>
        public DateTime utcCreated
        {
            get
            {
                // A null from the host makes the ToString call throw a NullReferenceException, so
                // this property only works once the host has filled in the field.
                return DateTime.Parse(this.appointment.GetProperty("utcCreated").ToString());
            }
            set
            {
                this.appointment.SetProperty("utcCreated", value);
            }
        }
        /// <summary>
        /// Last time this appointment was modified.
        /// </summary>
        public DateTime utcModified
        {
            get
            {
                // A null host value throws here in the same way as utcCreated.
                return DateTime.Parse(this.appointment.GetProperty("utcModified").ToString());
            }
            set
            {
                this.appointment.SetProperty("utcModified", value);
            }
        }
        /// <summary>
        /// Time this appointment was last troll'ed for by Scheduler
        /// </summary>
        public DateTime utcLastTroll
        {
            get
            {
                // A null host value throws here in the same way as utcCreated.
                return DateTime.Parse(this.appointment.GetProperty("utcLastTroll").ToString());
            }
            set
            {
                this.appointment.SetProperty("utcLastTroll", value);
            }
        }
        /// <summary>
        /// Duration of this appointment in minutes ex: sixty is sixty minutes or one hour.
        /// </summary>
        public int nDuration
        {
            get
            {
                // Whole minutes, so a value of 90 means one and a half hours. The wrapper keeps
                // this value in no fixed relation to the start and end times; each field is
                // written to the host separately.
                return this.appointment.GetIntegerProperty("nDuration");
            }
            set
            {
                this.appointment.SetProperty("nDuration", value);
            }
        }
        /// <summary>
        /// Whether this appointment blocks out a whole day.
        /// </summary>
        public bool bAllDay
        {
            get
            {
                return this.appointment.GetBooleanProperty("bAllDay");
            }
            set
            {
                this.appointment.SetProperty("bAllDay", value);
            }
        }
        public bool bManuallyEntered
        {
            get
            {
                return this.appointment.GetBooleanProperty("bManuallyEntered");
            }
            set
            {
                this.appointment.SetProperty("bManuallyEntered", value);
            }
        }
        public bool bOutdoorActivity
        {
            get
            {
                return this.appointment.GetBooleanProperty("bOutdoorActivity");
            }
            set
            {
                this.appointment.SetProperty("bOutdoorActivity", value);
            }
        }

        /// <summary>
        /// The member name is spelt bExtendedAppoinment, and the host lookup uses that same
        /// spelling, so renaming it on only one side breaks the binding.
        /// </summary>
        public bool bExtendedAppoinment
        {
            get
            {
                return this.appointment.GetBooleanProperty("bExtendedAppoinment");
            }
            set
            {
                this.appointment.SetProperty("bExtendedAppoinment", value);
            }
        }
        #endregion

        #region Appointment General Information

        /// <summary>
        /// Password for G4 to use.
        /// </summary>
        public string txtPassword
        {
            // The value is read and written as plain text through this wrapper; no encryption
            // happens at this layer.
            get
            {
                return this.appointment.GetStringProperty("txtPassword");
            }
            set
            {
                this.appointment.SetProperty("txtPassword", value);
            }
        }

        public string txtG3WelcomeImage
        {
            get
            {
                return this.appointment.GetStringProperty("txtG3WelcomeImage");
            }
            set
            {
                this.appointment.SetProperty("txtG3WelcomeImage", value);
            }
        }

        /// <summary>
        /// Organizer Name
        /// </summary>
        public string txtOrganizerName
        {
            get
            {
                return this.appointment.GetStringProperty("txtOrganizerName");
            }
            set
            {
                this.appointment.SetProperty("txtOrganizerName", value);
            }
        }
        /// <summary>
        /// Organizer Company Name or contact.
        /// </summary>
        public string txtOrganizerAddress
        {
            get
            {
                return this.appointment.GetStringProperty("txtOrganizerAddress");
            }
            set
            {
                this.appointment.SetProperty("txtOrganizerAddress", value);
            }
        }
        /// <summary>
        /// Location of Meeting
        /// </summary>
        public string txtLocation
        {
            get
            {
                return this.appointment.GetStringProperty("txtLocation");
            }
            set
            {
                this.appointment.SetProperty("txtLocation", value);
            }
        }
        /// <summary>
        /// Subject Line of Appointment.
        /// </summary>
        public string txtSubject
        {
            get
            {
                return this.appointment.GetStringProperty("txtSubject");
            }
            set
            {
                this.appointment.SetProperty("txtSubject", value);
            }
        }
        /// <summary>
        /// Notes associated with appointment.
        /// </summary>
        public string memDetails
        {
            get
            {
                return this.appointment.GetStringProperty("memDetails");
            }
            set
            {
                this.appointment.SetProperty("memDetails", value);
            }
        }
        /// <summary>
        /// This is a comma seperated list of email addresses that should recieve meeting notice. 
        /// </summary>
        public string memAttending
        {
            // The value is stored exactly as given; this wrapper does not split or validate the
            // addresses.
            get
            {
                return this.appointment.GetStringProperty("memAttending");
            }
            set
            {
                this.appointment.SetProperty("memAttending", value);
            }
        }
        #endregion

        #region G3 Macro Fields
        /// <summary>
        /// Tell system to execute ConnectLinxPreset automatically or allow the host to execute it manually.
        /// </summary>
        public bool bExecutePresetManually
        {
            get
            {
                return this.appointment.GetBooleanProperty("bExecutePresetManually");
            }
            set
            {
                this.appointment.SetProperty("bExecutePresetManually", value);
            }
        }
        /// <summary>
        /// ConnectLxPreset to execute.
        /// </summary>
        public string memConnectLinxPreset
        {
            get
            {
                return this.appointment.GetStringProperty("memConnectLinxPreset");
            }
            set
            {
                this.appointment.SetProperty("memConnectLinxPreset", value);
            }
        }
        /// <summary>
        /// Location of the Welcome Image to display. Must be a local path as seen from env server and touchpanel.
        /// </summary>
        public string txtWelcomeImage
        {
            get
            {
                return this.appointment.GetStringProperty("txtWelcomeImage");
            }
            set
            {
                this.appointment.SetProperty("txtWelcomeImage", value);
            }
        }
        /// <summary>
        /// String Data for Welcome Message that can be passed to the Touch Panel.
        /// </summary>
        public string txtWelcomeMessage1
        {
            get
            {
                return this.appointment.GetStringProperty("txtWelcomeMessage1");
            }
            set
            {
                this.appointment.SetProperty("txtWelcomeMessage1", value);
            }
        }
        /// <summary>
        /// String Data for Welcome Message that can be passed to the Touch Panel.
        /// </summary>
        public string txtWelcomeMessage2
        {
            get
            {
                return this.appointment.GetStringProperty("txtWelcomeMessage2");
            }
            set
            {
                this.appointment.SetProperty("txtWelcomeMessage2", value);
            }
        }
        /// <summary>
        /// String Data for Welcome Message that can be passed to the Touch Panel.
        /// </summary>
        public string txtWelcomeMessage3
        {
            get
            {
                return this.appointment.GetStringProperty("txtWelcomeMessage3");
            }
            set
            {
                this.appointment.SetProperty("txtWelcomeMessage3", value);
            }
        }
        /// <summary>
        /// String Data for Welcome Message that can be passed to the Touch Panel.
        /// </summary>
        public string txtWelcomeMessage4
        {
            get
            {
                return this.appointment.GetStringProperty("txtWelcomeMessage4");
            }
            set
            {
                this.appointment.SetProperty("txtWelcomeMessage4", value);
            }
        }
        /// <summary>
        /// String Data for Welcome Message that can be passed to the Touch Panel.
        /// </summary>
        public string txtWelcomeMessage5
        {
            get
            {
                return this.appointment.GetStringProperty("txtWelcomeMessage5");
            }
            set
            {
                this.appointment.SetProperty("txtWelcomeMessage5", value);
            }
        }
        #endregion

        #region Auxillary Data

        /// <summary>
        /// String Data that can be stored with the scheduler.
        /// </summary>
        public string txtSCHAuxillary1
        {
            get
            {
                return this.appointment.GetStringProperty("txtSCHAuxillary1");
            }
            set
            {
                this.appointment.SetProperty("txtSCHAuxillary1", value);
            }
        }
        /// <summary>
        /// String Data that can be stored with the scheduler.
        /// </summary>
        public string txtSCHAuxillary2
        {
            get
            {
                return this.appointment.GetStringProperty("txtSCHAuxillary2");
            }
            set
            {
                this.appointment.SetProperty("txtSCHAuxillary2", value);
            }
        }
        /// <summary>
        /// String Data that can be stored with the scheduler.
        /// </summary>
        public string txtSCHAuxillary3
        {
            get
            {
                return this.appointment.GetStringProperty("txtSCHAuxillary3");
            }
            set
            {
                this.appointment.SetProperty("txtSCHAuxillary3", value);
            }
        }
        /// <summary>
        /// String Data that can be stored with the scheduler.
        /// </summary>
        public string txtSCHAuxillary4
        {
            get
            {
                return this.appointment.GetStringProperty("txtSCHAuxillary4");
            }
            set
            {
                this.appointment.SetProperty("txtSCHAuxillary4", value);
            }
        }
        /// <summary>
        /// String Data that can be stored with the scheduler.
        /// </summary>
        public string txtSCHAuxillary5
        {
            get
            {
                return this.appointment.GetStringProperty("txtSCHAuxillary5");
            }
            set
            {
                this.appointment.SetProperty("txtSCHAuxillary5", value);
            }
        }
        /// <summary>
        /// Integer Data that can be stored with the scheduler.
        /// </summary>
        public int nSCHAuxillary1
        {
            get
            {
                return this.appointment.GetIntegerProperty("nSCHAuxillary1");
            }
            set
            {
                this.appointment.SetProperty("nSCHAuxillary1", value);
            }
        }
        /// <summary>
        /// Integer Data that can be stored with the scheduler.
        /// </summary>
        public int nSCHAuxillary2
        {
            get
            {
                return this.appointment.GetIntegerProperty("nSCHAuxillary2");
            }
            set
            {
                this.appointment.SetProperty("nSCHAuxillary2", value);
            }
        }
        /// <summary>
        /// Integer Data that can be stored with the scheduler.
        /// </summary>
        public int nSCHAuxillary3
        {
            get
            {
                return this.appointment.GetIntegerProperty("nSCHAuxillary3");
            }
            set
            {
                this.appointment.SetProperty("nSCHAuxillary3", value);
            }
        }
        /// <summary>
        /// Integer Data that can be stored with the scheduler.
        /// </summary>
        public int nSCHAuxillary4
        {
            get
            {
                return this.appointment.GetIntegerProperty("nSCHAuxillary4");
            }
            set
            {
                this.appointment.SetProperty("nSCHAuxillary4", value);
            }
        }
        /// <summary>
        /// Integer Data that can be stored with the scheduler.
        /// </summary>
        public int nSCHAuxillary5
        {
            get
            {
                return this.appointment.GetIntegerProperty("nSCHAuxillary5");
            }
            set
            {
                this.appointment.SetProperty("nSCHAuxillary5", value);
            }
        }
        /// <summary>
        /// Long String Data that can be stored with Scheduler.
        /// </summary>
        public string memSCHAuxillary1
        {
            get
            {
                return this.appointment.GetStringProperty("memSCHAuxillary1");
            }
            set
            {
                this.appointment.SetProperty("memSCHAuxillary1", value);
            }
        }
        /// <summary>
        /// Long String Data that can be stored with Scheduler.
        /// </summary>
        public string memSCHAuxillary2
        {
            get
            {
                return this.appointment.GetStringProperty("memSCHAuxillary2");
            }
            set
            {
                this.appointment.SetProperty("memSCHAuxillary2", value);
            }
        }
        /// <summary>
        /// Long String Data that can be stored with Scheduler.
        /// </summary>
        public string memSCHAuxillary3
        {
            get
            {
                return this.appointment.GetStringProperty("memSCHAuxillary3");
            }
            set
            {
                this.appointment.SetProperty("memSCHAuxillary3", value);
            }
        }
        #endregion

        #region Recursive Appointment Properties
        /// <summary>
        /// Whether or not this is a recurring appointment.
        /// </summary>
        public bool bRecurring
        {
            get
            {
                return this.appointment.GetBooleanProperty("bRecurring");
            }
            set
            {
                this.appointment.SetProperty("bRecurring", value);
            }
        }

        /// <summary>
        /// Type of appointment ex:Minute, Hourly, Daily, Weekly, Monthly, Yearly
        /// </summary>
        public RMSApptRecurranceType idRecurringType
        {
            get
            {
                // Same parse path as idApptType: read through a method, turned to a string, then
                // parsed into the enum.
                return (RMSApptRecurranceType)Enum.Parse(typeof(RMSApptRecurranceType), this.appointment.GetShortMethod("idRecurringType").ToString());
            }
            set
            {
                this.appointment.SetProperty("idRecurringType", value);
            }
        }
        /// <summary>
        /// Enum value indicating recurring end date or number of occurances.
        /// </summary>
        public RMSRecursionEnd idRecurringEnd
        {
            get
            {
                // Same parse path as idApptType; an undefined number comes back as a bare enum
                // value instead of throwing.
                return (RMSRecursionEnd)Enum.Parse(typeof(RMSRecursionEnd), this.appointment.GetShortMethod("idRecurringEnd").ToString());
            }
            set
            {
                this.appointment.SetProperty("idRecurringEnd", value);
            }
        }
        /// <summary>
        /// Number of occurances of the recurring appointment.
        /// </summary>
        public int nRecurringOccurances
        {
            get
            {
                return this.appointment.GetIntegerProperty("nRecurringOccurances");
            }
            set
            {
                this.appointment.SetProperty("nRecurringOccurances", value);
            }
        }
        /// <summary>
        /// End date of the recurring appointment.
        /// </summary>
        public DateTime dtRecurringEndTime
        {
            get
            {
                // Culture-dependent parse like the other date fields; a null end time from the
                // host throws.
                return DateTime.Parse(this.appointment.GetProperty("dtRecurringEndTime").ToString());
            }
            set
            {
                this.appointment.SetProperty("dtRecurringEndTime", value);
            }
        }
        /// <summary>
        /// Mode of the recursive appointment. Daily, Weekly, Monthly.
        /// </summary>
        public RMSRecursionMode idRecurringMode
        {
            get
            {
                // Same parse path as idApptType.
                return (RMSRecursionMode)Enum.Parse(typeof(RMSRecursionMode), this.appointment.GetShortMethod("idRecurringMode").ToString());
            }
            set
            {
                this.appointment.SetProperty("idRecurringMode", value);
            }
        }
        /// <summary>
        /// Number of days between appointments.
        /// </summary>
        public int nRecDayFrequency
        {
            get
            {
                return this.appointment.GetIntegerProperty("nRecDayFrequency");
            }
            set
            {
                this.appointment.SetProperty("nRecDayFrequency", value);
            }
        }
        /// <summary>
        /// Type of Day Frequency of daily recursive appointment.
        /// </summary>
        public RMSDaySelection idRecDaySelection
        {
            get
            {
                // Same parse path as idApptType.
                return (RMSDaySelection)Enum.Parse(typeof(RMSDaySelection), this.appointment.GetShortMethod("idRecDaySelection").ToString());
            }
            set
            {
                this.appointment.SetProperty("idRecDaySelection", value);
            }
        }
        /// <summary>
        /// Number of weeks for a weekly recursive appointment.
        /// </summary>
        public int nRecWeekFrequency
        {
            get
            {
                return this.appointment.GetIntegerProperty("nRecWeekFrequency");
            }
            set
            {
                this.appointment.SetProperty("nRecWeekFrequency", value);
            }
        }
        /// <summary>
        /// Days in a week that this recurring appointment should take.
        /// </summary>
        public int nRecDaysIncluded
        {
            get
            {
                // This is a separate integer from the per-day RecSunday to RecSaturday flags, and
                // the wrapper does not keep the two in step.
                return this.appointment.GetIntegerProperty("nRecDaysIncluded");
            }
            set
            {
                this.appointment.SetProperty("nRecDaysIncluded", value);
            }
        }
        /// <summary>
        /// Month frequency for monthly recursive appointments.
        /// </summary>
        public int nRecMonthFrequency
        {
            get
            {
                return this.appointment.GetIntegerProperty("nRecMonthFrequency");
            }
            set
            {
                this.appointment.SetProperty("nRecMonthFrequency", value);
            }
        }
        /// <summary>
        /// Day Value for the specific day in the month that the appoinment will occur on.
        /// </summary>
        public int nRecDayValue
        {
            get
            {
                return this.appointment.GetIntegerProperty("nRecDayValue");
            }
            set
            {
                this.appointment.SetProperty("nRecDayValue", value);
            }
        }
        /// <summary>
        /// Value For the Recurring Day Index.
        /// </summary>
        public RMSDayIndex idRecDayIndex
        {
            get
            {
                // Same parse path as idApptType.
                return (RMSDayIndex)Enum.Parse(typeof(RMSDayIndex), this.appointment.GetShortMethod("idRecDayIndex").ToString());
            }
            set
            {
                this.appointment.SetProperty("idRecDayIndex", value);
            }
        }
        /// <summary>
        /// Contains inclusive day of the week.
        /// </summary>
        public RMSInclusiveDay idRecDayInclusive
        {
            get
            {
                // Same parse path as idApptType.
                return (RMSInclusiveDay)Enum.Parse(typeof(RMSInclusiveDay), this.appointment.GetShortMethod("idRecDayInclusive").ToString());
            }
            set
            {
                this.appointment.SetProperty("idRecDayInclusive", value);
            }
        }
        /// <summary>
        /// Month Value for recursive appointment.
        /// </summary>
        public int nRecMonthValue
        {
            get
            {
                return this.appointment.GetIntegerProperty("nRecMonthValue");
            }
            set
            {
                this.appointment.SetProperty("nRecMonthValue", value);
            }
        }
        /// <summary>
        /// Sunday is a recursion day.
        /// </summary>
        public bool RecSunday
        {
            get
            {
                return this.appointment.GetBooleanProperty("RecSunday");
            }
            set
            {
                this.appointment.SetProperty("RecSunday", value);
            }
        }
        /// <summary>
        /// Monday is a recursion day.
        /// </summary>
        public bool RecMonday
        {
            get
            {
                return this.appointment.GetBooleanProperty("RecMonday");
            }
            set
            {
                this.appointment.SetProperty("RecMonday", value);
            }
        }
        /// <summary>
        /// Tuesday is a recursion day.
        /// </summary>
        public bool RecTuesday
        {
            get
            {
                return this.appointment.GetBooleanProperty("RecTuesday");
            }
            set
            {
                this.appointment.SetProperty("RecTuesday", value);
            }
        }
        /// <summary>
        /// Wednesday is a recursion day.
        /// </summary>
        public bool RecWednesday
        {
            get
            {
                return this.appointment.GetBooleanProperty("RecWednesday");
            }
            set
            {
                this.appointment.SetProperty("RecWednesday", value);
            }
        }
        /// <summary>
        /// Thursday is a recursion day.
        /// </summary>
        public bool RecThursday
        {
            get
            {
                return this.appointment.GetBooleanProperty("RecThursday");
            }
            set
            {
                this.appointment.SetProperty("RecThursday", value);
            }
        }
        /// <summary>
        /// Friday is a recursion day.
        /// </summary>
        public bool RecFriday
        {
            get
            {
                return this.appointment.GetBooleanProperty("RecFriday");
            }
            set
            {
                this.appointment.SetProperty("RecFriday", value);
            }
        }
        /// <summary>
        /// Saturday is a recursion day.
        /// </summary>
        public bool RecSaturday
        {
            get
            {
                return this.appointment.GetBooleanProperty("RecSaturday");
            }
            set
            {
                this.appointment.SetProperty("RecSaturday", value);
            }
        }
        /// <summary>
        /// Pattern in human readable form.
        /// </summary>
        public string txtRecurringPattern
        {
            // Read-only in this wrapper, because it has no setter; the text comes from the host.
            get
            {
                return this.appointment.GetStringProperty("txtRecurringPattern");
            }
        }
        #endregion
        /// <summary>
        /// Asks the host for the text of its last error on this appointment. It is read through a
        /// method call rather than a property.
        /// </summary>
        public string ErrorDescription()
        {
            return this.appointment.GetStringMethod("ErrorDescription");
        }
    }
}
