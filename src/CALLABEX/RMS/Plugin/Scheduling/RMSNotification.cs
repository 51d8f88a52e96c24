using CALLABEX.RMS.Plugin;

namespace CALLABEX.RMS.Plugin.Scheduling
{
	/// <summary>
	/// Wrapper to RMSNotificaton implemented in the RMS COM server
	/// </summary>
    public class RMSNotification : IRMSNotification
    {
        private CLateBinding notification;

        /// <summary>
        /// Constructor which accepts the original object.
        /// </summary>
        /// <param name="notification">The COM object. Can not be a managed object. Have to be a reference to the COM object itself.</param>
        public RMSNotification(object notification)
        {
            // The wrapper is always created, even for a null notification. Every string property
            // then reads as an empty string and NotificationType as value 0.
            this.notification = new CLateBinding(notification);
        }

        /// <summary>
        /// Type of the notification
        /// </summary>
        public RMSNotificationType NotificationType
        {
            get
            {
                // GetShortMethod gives 0 on any failure, so an unreadable type is parsed as the
                // value 0. Enum.Parse accepts a number that names no member and returns it
                // unchecked. Enum.Parse throws only for text it cannot read at all.
                return (RMSNotificationType) System.Enum.Parse(typeof(RMSNotificationType), notification.GetShortMethod("NotificationType").ToString());
            }
        }

        /// <summary>
        /// Subject to be used in the eMail notification.
        /// </summary>
        public string Subject
        {
            get
            {
                return notification.GetStringProperty("Subject");
            }
        }

        /// <summary>
        /// This and the other message properties read by name and give an empty string when the
        /// property is missing, null or fails.
        /// </summary>
        public string MessageTo
        {
            get
            {
                return notification.GetStringProperty("MessageTo");
            }
        }

        public string MessageCC
        {
            get
            {
                return notification.GetStringProperty("MessageCC");
            }
        }

        public string MessageHTML
        {
            get
            {
                return notification.GetStringProperty("MessageHTML");
            }
        }

        public string MessageLong
        {
            get
            {
                return notification.GetStringProperty("MessageLong");
            }
        }

        public string MessageShort
        {
            get
            {
                return notification.GetStringProperty("MessageShort");
            }
        }

        public string MessageLog
        {
            get
            {
                return notification.GetStringProperty("MessageLog");
            }
        }

        /// <summary>
        /// This returns the COM object passed to the constructor, not the wrapper.
        /// </summary>
        public object GetObject()
        {
            return notification.GetUnderlyingObject();
        }
    }
}
