/*
 * Notification enums and a read-only view of one outgoing message: its kind, its subject, its To
 * and Cc addresses, and HTML, long, short and log renderings of the body.
 */
namespace CALLABEX.RMS.Plugin.Scheduling
{
  #region Enums

  /// <summary>
  /// No explicit values are given, so Application is 0, SMTP is 1 and NONE is 2.
  /// </summary>
  public enum NotificationMethod
  {
    Application,
    SMTP,
    NONE
  }

  public enum RMSNotificationType
  {
    New,
    Modified
  }

  #endregion Enums

  public interface IRMSNotification
  {
    #region Properties Definitions

    RMSNotificationType NotificationType
    {
      get;
    }

    string Subject
    {
      get;
    }

    string MessageTo
    {
      get;
    }

    string MessageCC
    {
      get;
    }

    string MessageHTML
    {
      get;
    }

    string MessageLong
    {
      get;
    }

    string MessageShort
    {
      get;
    }

    string MessageLog
    {
      get;
    }

    object GetObject();

    #endregion Properties Definitions

  } // interface IRMSNotification
} // namespace CALLABEX.RMS.Plugin.Scheduling
