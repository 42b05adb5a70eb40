using System.Drawing;

namespace DRAVEVIO.Robotics.Tps.Controls
{
    /// <summary>
    /// A collection of TPS colors.
    /// </summary>
    public class TpsColor
    {
        /// <summary>
        /// The private constructor stops instantiation; only the static members are used.
        /// </summary>
        private TpsColor(){}

        /// <summary>
        /// Gets the InputText color.
        /// </summary>
        public static Color InputText
        {
            // A fixed colour that does not depend on any setting.
            get { return Color.Green; }
        }
 
    }
}
