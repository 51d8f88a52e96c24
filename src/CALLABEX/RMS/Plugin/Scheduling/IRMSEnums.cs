/*
 * Defines the appointment-kind and recurrence enums that IRMSAppointment uses as property types,
 * plus RMSMonthValue for months 1 to 12.
 */
#region Using Directives


#endregion Using Directives

namespace CALLABEX.RMS.Plugin.Scheduling {
  public enum RMSApptType {
    Meeting      = 0,
    MacroEvent   = 1
  } // enum RMSApptType

  /// <summary>
  /// None is 0, the default of the enum type, so a zeroed value means no recurrence.
  /// </summary>
  public enum RMSApptRecurranceType {
    None     = 0,
    Daily    = 1,
    Weekly   = 2,
    Monthly  = 3,
    Yearly   = 4
  } // enum RMSApptRecurranceType

  /// <summary>
  /// EndsOnEndDate is 0, so a zeroed value means a recurrence that stops at an end date rather than
  /// one with no end.
  /// </summary>
  public enum RMSRecursionEnd {
    EndsOnEndDate          = 0,
    EndsAfterXOccurances   = 1,
    NoEndDate              = 2
  } // enum RMSRecursionEnd

  public enum RMSRecursionMode {
    ExplictDay    = 0,
    ReferenceDay  = 1
  } // enum RMSRecursionMode

  public enum RMSDaySelection {
    EveryDay         = 0,
    EveryWeekday     = 1,
    EveryWeekendDay  = 2
  } // enum RMSDaySelection

  public enum RMSDayIndex {
    First   = 1,
    Second  = 2,
    Third   = 3,
    Fourth  = 4,
    Last    = 5
  } // enum RMSDayIndex

  /// <summary>
  /// Values 1 to 7 are Sunday to Saturday; 0, 8 and 9 stand for any day, a weekday and a weekend
  /// day.
  /// </summary>
  public enum RMSInclusiveDay {
    Day         = 0,
    Sunday      = 1,
    Monday      = 2,
    Tuesday     = 3,
    Wednesday   = 4,
    Thursday    = 5,
    Friday      = 6,
    Saturday    = 7,
    Weekday     = 8,
    WeekendDay  = 9
  } // enum RMSInclusiveDay

  public enum RMSMonthValue {
    January    = 1,
    February   = 2,
    March      = 3,
    April      = 4,
    May        = 5,
    June       = 6,
    July       = 7,
    August     = 8,
    September  = 9,
    October    = 10,
    November   = 11,
    December   = 12
  } // enum RMSMonthValue
} // namespace CALLABEX.RMS.Plugin.Scheduling
