/*
 * Per-room settings contract: the room's ID and name, a Configured flag, string values by key with
 * an optional encryption flag, and bulk LoadSettings and SaveSettings.
 */
namespace CALLABEX.RMS.Plugin.Scheduling
{
	public interface ISCHRoomSettings
	{

		int RoomID
		{
			get;
		}

		string RoomName
		{
			get;
		}

		bool Configured
		{
			get;
			set;
		}

		string GetValue(string key, string defaultValue, bool encrypted);

		string GetValue(string key, string defaultValue);

		void SetValue(string key, string value, bool encrypted);

		void SetValue(string key, string value);

		void LoadSettings();

		void SaveSettings();

	} // interface ISCHRoomSettings

} // namespace CALLABEX.RMS.Plugin.Scheduling
