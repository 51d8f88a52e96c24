/*
 * Implements per-room settings by forwarding each key to the plugin host's room-setting store
 * under the room's idRoomID. Each read and write catches any exception, posts it to the host's
 * debug log as an Error and carries on: a failed read yields the default and a failed write is
 * dropped. Configured lives in memory and reaches the store only through SaveSettings, while
 * LoadSettings refreshes it from the stored Configured key.
 */
using System;

namespace CALLABEX.RMS.Plugin.Scheduling
{

	public class SCHRoomSettingsBase : ISCHRoomSettings
	{

		#region Local Declarations

		private IRMSPluginHost pluginHost;
		private IRMSRoom room;
		private bool configured;

		#endregion Local Declarations

		#region Constructors and Destructors

		/// <summary>
		/// Neither argument is checked; a null room makes RoomID and RoomName throw, and with a
		/// null host every catch block below throws from its own DebugPost call.
		/// </summary>
		public SCHRoomSettingsBase(IRMSPluginHost PluginHost, IRMSRoom Room)
		{
			this.pluginHost = PluginHost;
			this.room = Room;
		}

		#endregion Constructors and Destructors

		#region ISCHRoomSettings Members

		public int RoomID
		{
			// idRoomID is a short, widened here to int.
			get { return this.room.idRoomID; }
		}

		public string RoomName
		{
			get { return room.RoomName; }
		}

		public bool Configured
		{
			get { return configured; }
			set { configured = value; }
		}

		public string GetValue(string key, string defaultValue, bool encrypted)
		{
			try
			{
				return this.pluginHost.LoadRoomSetting(this.room.idRoomID, key, defaultValue, encrypted);
			}

			catch (Exception ex)
			{
				this.pluginHost.DebugPost(RMSDebugMessageType.Error, ex.ToString());
				return defaultValue;
			}
		}

		public string GetValue(string key, string defaultValue)
		{
			try
			{
				return GetValue(key, defaultValue, false);
			}

			catch (Exception ex)
			{
				this.pluginHost.DebugPost(RMSDebugMessageType.Error, ex.ToString());
				return defaultValue;
			}
		}

		public void SetValue(string key, string value, bool encrypted)
		{
			try
			{
				this.pluginHost.SaveRoomSetting(this.room.idRoomID, key, value, encrypted);
			}

			catch (Exception ex)
			{
				this.pluginHost.DebugPost(RMSDebugMessageType.Error, ex.ToString());
			}
		}

		public void SetValue(string key, string value)
		{
			try
			{
				SetValue(key, value, false);
			}

			catch (Exception ex)
			{
				this.pluginHost.DebugPost(RMSDebugMessageType.Error, ex.ToString());
			}
		}

		public virtual void LoadSettings()
		{
			// bool.Parse ignores case, so the "True" or "False" that SaveSettings writes reads
			// back correctly; a stored value that isn't a boolean makes bool.Parse throw
			// FormatException out of this method, because GetValue's catch blocks don't cover the
			// parse.
			this.configured = bool.Parse(GetValue("Configured", "false"));
		}

		public virtual void SaveSettings()
		{
			// These keys hold copies of the room's identity and are rewritten on every save, with
			// the Configured flag that LoadSettings reads back.
			SetValue("Configured", this.configured.ToString());
			SetValue("ID", this.room.idRoomID.ToString());
			SetValue("Name", this.room.RoomName);
			SetValue("NetLinxID", this.room.idNetLinxID);
			SetValue("GroupID", this.room.idGroupID.ToString());
		}

		#endregion  ISCHRoomSettings Members
	} // class SCHRoomSettingsBase
} // namespace CALLABEX.RMS.Plugin.Scheduling
