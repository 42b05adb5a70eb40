namespace DRAVEVIO.Robotics.Tps.Settings
{
	/// <summary>
	/// Conditions for selecting tasks in Task Panel
	/// </summary>
	public enum TaskPanelSetting
	{
		/// <summary>
		/// Only Normal Tasks shown
		/// </summary>
		OnlyNormalTasks,
		/// <summary>
		/// All tasks shown in general
		/// </summary>
		AllTasks
	}
}
