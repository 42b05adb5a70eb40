namespace DRAVEVIO.Robotics.Tps.Controls
{
    /// <summary>
	/// Enumeration of the UAS view levels.
	/// </summary>
    public enum UASViewLevelTypes 
    {	
	    /// <summary>
	    /// Only Messages.
	    /// </summary>
	    Msg = 0,
	    /// <summary>
	    /// Message bar gray out other alternative are hidden.
	    /// </summary>
	    Grey,
	    /// <summary>
	    /// Message bar is hidden, the other alternatives are appearing.
	    /// </summary>
	    Hide
    };
}
