using System.Xml;


namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
	/// This interface defines methods for implementation of configuration files that are recevied from Options and 
	/// Scanner config files
	/// </summary>
    public interface ITpsFPConfigXML
    {
        /// <summary>
        /// Method that read configuration file
        /// </summary>
        /// <param name="r">XML file configuration</param>
        /// <param name="config">configuration section</param>
        /// <returns>object that need to be stored to system settings</returns>
        object ReadConfiguration(XmlTextReader r, string config);

        /// <summary>
        /// Method that write configuration file
        /// </summary>
        /// <param name="w">XML file configuration</param>
        void WriteConfigurations(XmlTextWriter w);
    }
}
