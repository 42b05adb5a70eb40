// Stand-in for the controller's DRAVEVIO.Robotics.Dcl.GeneralException, which cannot be had here.
using System;

namespace DRAVEVIO.Robotics.Dcl
{
    /// <summary>
    /// The exception type that the settings library catches and throws.
    /// </summary>
    public class GeneralException : Exception
    {
        /// <summary>
        /// Constructs an exception with a message that wraps the inner exception.
        /// </summary>
        public GeneralException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
