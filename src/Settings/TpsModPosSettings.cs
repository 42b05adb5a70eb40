using DRAVEVIO.Robotics.Tps.Settings;

namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
    /// FlexPendant UserSettings.xml system settings for the UAS view level
    /// </summary>
	public class TpsFPSystemSettingsUAS
	{
		/// <summary>
		/// Element and attribute names in UserSettings.xml; they must match the file exactly.
		/// </summary>
		public const string tag = "UASViewLevel";
	    public const string prop_level = "level";
        public const string prop_text = "text";
        public const string prop_type = "type";
    }

    /// <summary>
    /// FlexPendant UserSettings.xml system settings for the Task control
    /// </summary>
    public class TpsFPSystemSettingsTask
    {
        /// <summary>
        /// Tag name of the task panel block and its level attribute.
        /// </summary>
        public const string tag = "TaskPanelSettings";
        public const string prop_level = "level";
    }

    /// <summary>
    /// FlexPendant UserSettings.xml system settings for the ModPos view control
    /// </summary>
    public class TpsFPSystemSettingsModPos
    {
        /// <summary>
        /// Tag name of the ModPos block and its tool and wobj attributes.
        /// </summary>
        public const string tag = "ModPosSettings";
        public const string prop_tool = "tool";
        public const string prop_wobj = "wobj";
    }
}
