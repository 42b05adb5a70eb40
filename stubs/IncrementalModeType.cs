// Stand-in for the controller API's DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType,
// which cannot be had here.
namespace DRAVEVIO.Robotics.Controllers.MotionDomain
{
    /// <summary>
    /// The jog increment sizes.
    /// </summary>
    public enum IncrementalModeType
    {
        Small,
        Medium,
        Large,
        User
    }
}
