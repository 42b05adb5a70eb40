namespace DRAVEVIO.Robotics.Tps.Settings
{
	/// <summary>
	/// Conditions for filtering virtual tasks
	/// </summary>
	public enum VirtualFilter
	{
		/// <summary>
		/// No filter
		/// </summary>
		All,
		/// <summary>
		/// Show only virtual tasks
		/// </summary>
		ShowVirtual,
		/// <summary>
		/// Show only non virtual tasks
		/// </summary>
		ShowNonVirtual
	}
}
