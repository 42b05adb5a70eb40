namespace DRAVEVIO.Robotics.Tps.Settings
{
	/// <summary>
	/// This enumeration defines the freequently used paths that the application will need.
	/// </summary>
	public enum DefaultPaths
	{
		/// <summary>
		/// Path to where the rapid programs are stored
		/// </summary>
		RapidPrograms = 0,
		/// <summary>
		/// Path to where the rapid modules are stored
		/// </summary>
		RapidModules,
		/// <summary>
		/// Path to where to backup restore information can be found
		/// </summary>
		BackupRestore,
		/// <summary>
		/// Path to where the configurations are stored
		/// </summary>
		Configuration
	}
}
