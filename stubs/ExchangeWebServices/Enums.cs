// Stand-in for the EWS Managed API client library: the enumerations ExchangeAPI uses.
namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// The library also defines later versions such as Exchange2013_SP1.
    /// </summary>
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013 }

    /// <summary>
    /// Only Calendar exists here; the library's WellKnownFolderName also lists Inbox, Contacts and
    /// many other folders.
    /// </summary>
    public enum WellKnownFolderName { Calendar }

    public enum BodyType { HTML, Text }

    public enum BasePropertySet { IdOnly, FirstClassProperties }

    public enum AppointmentType { Single, Occurrence, Exception, RecurringMaster }

    public enum ChangeType { Create, Update, Delete, ReadFlagChange }

    public enum SyncFolderItemsScope { NormalItems, NormalAndAssociatedItems }

    public enum ConnectingIdType { PrincipalName, SID, SmtpAddress }

    public enum DeleteMode { HardDelete, SoftDelete, MoveToDeletedItems }

    public enum SendCancellationsMode { SendToNone, SendOnlyToAll, SendToAllAndSaveCopy }

    public enum SendInvitationsMode { SendToNone, SendOnlyToAll, SendToAllAndSaveCopy }

    public enum SendInvitationsOrCancellationsMode { SendToNone, SendOnlyToAll, SendOnlyToChanged, SendToAllAndSaveCopy, SendToChangedAndSaveCopy }

    public enum ConflictResolutionMode { NeverOverwrite, AutoResolve, AlwaysOverwrite }

    public enum LegacyFreeBusyStatus { Free, Tentative, Busy, OOF, NoData }

    /// <summary>The error codes the server stand-in answers with.</summary>
    public enum ServiceError
    {
        NoError = 0,
        ErrorAccessDenied = 1,
        ErrorItemNotFound = 2,
        ErrorFolderNotFound = 3,
        ErrorInvalidRequest = 4,
        ErrorNonExistentMailbox = 5,
        ErrorImpersonateUserDenied = 101,
        ErrorImpersonationDenied = 102,
        ErrorImpersonationFailed = 103,
        ErrorCannotCancelMeeting = 208,
    }
}
