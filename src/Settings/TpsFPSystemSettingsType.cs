namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
	/// Enumeration of the values that can be stored in the file.
	/// </summary>
	public enum TpsFPSystemSettingsType 
	{
		/// <summary>
		/// The setting will not be stored in the xml data file. It can be represented in memory though.
		/// </summary>
		LocalData	= 0,
		/// <summary>
		/// The setting will be serialized as a xml attribute. This is useful for settings that are simple and of type string.
		/// </summary>
		XMLAttrubute,
		/// <summary>
		/// The setting will be serialized as complete node data.
		/// </summary>
		XMLData,
	};
}
