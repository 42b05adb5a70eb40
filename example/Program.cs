/*
 * Runs a console walk-through of the pendant settings classes. It opens six settings objects,
 * prints one value from each and stores the first argument as the backup last path. It then reads,
 * rewrites and rereads the IO block of the user named by the second argument. IOConfig is the
 * object TpsFPConfigurationsXML is built with, and Main sets its Value between the first read and
 * the write.
 */
using System;
using System.Xml;
using DRAVEVIO.Robotics.Tps.Settings;

namespace DRAVEVIO.Robotics.Tps.Example
{
    /// <summary>
    /// A pendant screen's configuration block: one IO element whose v attribute holds the value.
    /// </summary>
    public class IOConfig : ITpsFPConfigXML
    {
        /// <summary>
        /// Text that WriteConfigurations emits as the v attribute; Main assigns it before asking
        /// for the write.
        /// </summary>
        public string Value;

        /// <summary>
        /// ReadSubtree limits the scan to the current element and its descendants, and disposing it
        /// leaves the outer reader at that element's end. The first element named config wins, and
        /// no match or a missing v attribute gives null. Example: config "IO" over &lt;IO
        /// v="A"/&gt; returns "A".
        /// </summary>
        public object ReadConfiguration(XmlTextReader r, string config)
        {
            using (XmlReader user = r.ReadSubtree())
            {
                while (user.Read())
                {
                    if (user.NodeType == XmlNodeType.Element && user.Name == config)
                    {
                        return user.GetAttribute("v");
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Writes one &lt;IO v="..."/&gt; element; the fixed name IO is what Main and the tests
        /// pass as config when reading back.
        /// </summary>
        public void WriteConfigurations(XmlTextWriter w)
        {
            w.WriteStartElement("IO");
            w.WriteAttributeString("v", Value);
            w.WriteEndElement();
        }
    }

    /// <summary>
    /// Plays a pendant screen: prints settings, stores a last path and a user's configuration.
    /// Usage: Example LASTPATH USER
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Missing arguments fall back to a sample path and user, so the program also runs with
            // none.
            string path = args.Length > 0 ? args[0] : "/tmp/backup";
            string user = args.Length > 1 ? args[1] : "alice";

            using (FPDefPathSysSettings defPath = new FPDefPathSysSettings())
            using (FPBackRestoreSysSettings backup = new FPBackRestoreSysSettings())
            using (FPEditorSysSettings editor = new FPEditorSysSettings())
            using (FPQuickSetSysSettings quickSet = new FPQuickSetSysSettings())
            using (FPUserSysSettings userSettings = new FPUserSysSettings())
            using (FPIOFilterSettings ioFilter = new FPIOFilterSettings())
            {
                Console.WriteLine("Default backup path:  '{0}'", defPath.BackupRestorePath);
                Console.WriteLine("Backup last path:     '{0}'", backup.LastPath);
                Console.WriteLine("Hide declarations:    {0}", editor.HideDeclarations);
                Console.WriteLine("Jog increment:        {0}", quickSet.Incremental);
                Console.WriteLine("Editor font index:    {0}", userSettings.RapidEditorFontIndex);
                Console.WriteLine("IO filter limit:      {0}", ioFilter.FilterLimit);

                // This is stored only after the prints, so the last path printed above is whatever
                // an earlier run kept.
                backup.SetAndStoreLastPath(path);
                Console.WriteLine("Stored backup last path '{0}'", path);
            }

            IOConfig config = new IOConfig();
            using (TpsFPConfigurationsXML configurations = new TpsFPConfigurationsXML(config))
            {
                // This is printed before the write, so on a first run the lookup yields null,
                // which String.Format shows as empty quotes.
                Console.WriteLine("Configuration of {0}: '{1}'", user, configurations.GetConfiguration(user, "IO"));
                config.Value = "IO of " + user + " for " + path;
                configurations.WriteConfiguration(user);
                // With no arguments this prints "IO of alice for /tmp/backup", the value just
                // written.
                Console.WriteLine("Stored configuration of {0}: '{1}'", user, configurations.GetConfiguration(user, "IO"));
            }
        }
    }
}
