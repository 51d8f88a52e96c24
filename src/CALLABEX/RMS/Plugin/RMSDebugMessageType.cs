/*
 * Categories for messages posted through the host's DebugPost, fixed as the integers 0 through 9.
 */
namespace CALLABEX.RMS.Plugin {
	public enum RMSDebugMessageType {

		Message = 0,
		Warning = 1,
		Error = 2,
		Function = 3,
		Attention = 4,
		UI = 5,
		IMPT = 6,
		INFO = 7,
		NORMAL = 8,
		IMPORTANT = 9,

	} // enum RMSDebugMessageType

} // namespace CALLABEX.RMS.Plugin
