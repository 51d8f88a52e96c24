/*
 * Per-room settings built on SCHRoomSettingsBase. The base class loads and saves its own values
 * first; this class then reads and writes the mailbox address, the mailbox name and the sync state
 * through the base GetValue and SetValue calls. SCHPlugin builds a fresh instance for each room
 * operation and calls LoadSettings before it reads Configured or the mailbox values.
 */
using System;
using CALLABEX.RMS.Plugin;
using CALLABEX.RMS.Plugin.Scheduling;

namespace RMSExchangeEWSPlugin
{
    public class RoomSettings : SCHRoomSettingsBase
    {
        #region Private

        /// <summary>
        /// Loads as null when the key is missing, unlike the two mailbox fields, whose load default
        /// is empty.
        /// </summary>
        private string          _syncState;

        private string          _mailboxEmailAddress                 = string.Empty;
        private string          _mailboxName                         = string.Empty;

        private   RMSPluginHost     _pluginHost;
        private   PluginSettings    _pluginSettings;

        #endregion

        /// <summary>
        /// The ref parameters are only read; none of the caller's references is reassigned here.
        /// </summary>
        public RoomSettings(ref RMSPluginHost PluginHost, ref RMSRoom Room, ref PluginSettings PluginSettings)
            : base(PluginHost, Room)
        {
            _pluginHost     = PluginHost;
            _pluginSettings = PluginSettings;
        }

        #region Public Properties

        /// <summary>
        /// Read-only: the mailbox values are set only by LoadSettings, and SaveSettings writes them
        /// back unchanged.
        /// </summary>
        public string MailboxEmailAddress
        {
            get { return _mailboxEmailAddress; }
        }

        public string MailboxName
        {
            get { return _mailboxName; }
        }

        public string SyncState
        {
            get { return _syncState; }
            set { _syncState = value; }
        }

        #endregion

        #region Public Methods

        public override void LoadSettings()
        {
            base.LoadSettings();
                
            // A failure here is logged and swallowed. Fields read before the throw keep their new
            // values, later ones keep their old values, and the base values loaded above stay in
            // place.
            try
            {
                _mailboxEmailAddress            = base.GetValue("MailboxEmailAddress", "");
                _mailboxName                    = base.GetValue("MailboxName", "");
                _syncState                      = base.GetValue("SyncState", null);
            }
            catch (Exception e)
            {
                _pluginHost.DebugPost(RMSDebugMessageType.IMPT, "Error encountered in RoomSettings::LoadSettings() - " + e.Message);
            }
        }

        public override void SaveSettings()
        {
            base.SaveSettings();

            // Follows the same log-and-swallow rule as LoadSettings, so a failure partway through
            // leaves the earlier keys already written.
            try
            {
                base.SetValue("MailboxEmailAddress", _mailboxEmailAddress);
                base.SetValue("MailboxName", _mailboxName);
                base.SetValue("SyncState", _syncState);
            }
            catch (Exception e)
            {
                _pluginHost.DebugPost(RMSDebugMessageType.IMPT, "Error encountered in RoomSettings::SaveSettings() - " + e.Message);
            }
        }
        #endregion
    }
}
