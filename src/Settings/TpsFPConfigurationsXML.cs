/*
 * Reads and writes per-user configuration blocks in an XML file on the controller, laid out as an
 * FP root holding USER elements keyed by a case-sensitive name attribute. The content of a USER
 * element is left to the ITpsFPConfigXML passed to the constructor. _confUrl is the controller
 * path and _fpFileUrl a local copy next to the executing assembly: on Windows CE the file is first
 * fetched to that copy, and elsewhere it is read straight from _confUrl. WriteConfiguration
 * rebuilds the whole file into a temporary cConf.xml, replacing or appending the user's block,
 * then saves it to _confUrl and deletes the temporary file; when no file exists, it creates one
 * holding just that user. Setting Url retargets both paths before reading or writing.
 */
using System;
using System.Xml;
using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
    /// Representation of the FlexPendant file "FPConfigurations.xml",
    /// holding configurations per user.
    /// </summary>
    public class TpsFPConfigurationsXML : IDisposable
    {
        /// <summary>
        /// File name appended to the directory given by the INTERNAL environment variable to form
        /// the default _confUrl.
        /// </summary>
        private const String _IOCONF = "FPConfigurations.xml";
        /// <summary>
        /// Reads a user's configuration from a reader positioned on its USER element and writes
        /// configurations into a writer; it is neither created nor disposed here.
        /// </summary>
        private ITpsFPConfigXML _iFpConf;
        /// <summary>
        /// Used for the existence check, fetching, saving and the environment lookup; disposed in
        /// Dispose, after which every method fails into its catch blocks.
        /// </summary>
        private DRAVEVIO.Robotics.Dcl.FileSystem _dclFile;
        
        /// <summary>
        /// Controller-side path of the configuration file; every reading or writing method uses it,
        /// and the Url setter replaces it.
        /// </summary>
        private String _confUrl = String.Empty;
        /// <summary>
        /// Local copy location, filled and parsed only on the Windows CE branches of
        /// GetConfiguration and WriteConfiguration.
        /// </summary>
        private String _fpFileUrl = String.Empty;

        /// <summary>
        /// Constructs an object for accessing the file "FPConfigurations.xml".
        /// </summary>
        public TpsFPConfigurationsXML(ITpsFPConfigXML iFpConf)
        {
            try
            {
                _iFpConf = iFpConf;
                _dclFile = new DRAVEVIO.Robotics.Dcl.FileSystem();
                // Joined with '/' like every path built in this class; Url and the ConfFile
                // helpers split on the same character.
                _confUrl = _dclFile.GetEnvironmentVariable("INTERNAL") + "/" + _IOCONF;
                // Local working copy next to the executing assembly.
                _fpFileUrl = String.Format("{0}/FPIOConf.xml", 
                                System.IO.Path.GetDirectoryName(
                                System.Reflection.Assembly.GetExecutingAssembly().Location));
            }
            catch (GeneralException gex)
            {
                ExceptionHelp.ReThrowException(this, "FPConfigurationsXML", gex);
            }
            catch (Exception e)
            {
                ExceptionHelp.GenerateException(this, "FPConfigurationsXML", e);
            }            
        }
 
        /// <summary>
        /// Gets/Sets the URL in the connected controller to the configuration file.
        /// </summary>
        public String Url
        {
            set
            {
                try
                {
                    // Substring starts at the last '/' and keeps it: for ".../data/My.xml",
                    // fileName is "/My.xml". A value with no '/' gives LastIndexOf -1, so
                    // Substring throws ArgumentOutOfRangeException, which GenerateException
                    // handles with neither path changed.
                    String fileName = value.Substring(value.LastIndexOf("/"));
                    _fpFileUrl = String.Format("{0}/{1}",
                                    System.IO.Path.GetDirectoryName(
                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                    fileName);
                    // Assigned after the local path is built, so a failure above leaves both
                    // fields as they were.
                    _confUrl = value;
                }
                catch (GeneralException gex)
                {
                    ExceptionHelp.ReThrowException(this, "set Url", gex);
                }
                catch (Exception e)
                {
                    ExceptionHelp.GenerateException(this, "set Url", e);
                }
            }
            get
            {
                // Returns the stored path as is; the setter does not check that the file exists.
                return _confUrl;
            }
        }


        /// <summary>
        /// Gets the configuration for the specified user (name is case sensitive)
        /// Constructs an object if a configuration is defined.
        /// </summary>
        /// <param name="user">User name</param>
        /// <param name="config">Configuration to read</param>
        /// <returns>null if the user not exists else the specified configuration</returns>
        public Object GetConfiguration(String user, String config)
        {
            // Declared outside try so that finally can close it on every exit, including the early
            // null return.
            XmlTextReader reader = null;
            Object obj = null;
            try
            {
                String actualFp = String.Empty;
                // A missing controller file is not an error: the method returns null before any
                // reader is opened.
                if (_dclFile.FileExists(_confUrl))
                {
                    if (Environment.OSVersion.Platform == PlatformID.WinCE)
                    {
                        // Copies the controller file to the local path, and parsing then reads
                        // that copy.
                        _dclFile.GetFileUsingPath(_confUrl, _fpFileUrl);
                        actualFp = _fpFileUrl;
                    }
                    else
                    {
                        actualFp = _confUrl;
                    }
                }
                else
                {
                    return null;
                }                
                reader = new XmlTextReader(actualFp);
                // With no resolver, external entities and DTDs referenced by the file are not
                // fetched.
                reader.XmlResolver = null;
                // parse the xml
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Every FP element in the document is searched, not only the first.
                        if (reader.Name == "FP")
                        {
                            // The loop scans only direct children of FP and stops at FP's own end
                            // tag.
                            while (reader.Read() && reader.NodeType != XmlNodeType.EndElement)
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    if (reader.Name == "USER")
                                    {
                                        // Exact, case-sensitive comparison; a USER without a name
                                        // attribute yields null and so matches only a null user.
                                        if (reader.GetAttribute("name") == user)
                                        {
                                            // The interface reads from the USER element onward;
                                            // its result, possibly null, becomes the return value.
                                            obj = _iFpConf.ReadConfiguration(reader, config);
                                            // Leaves only the inner loop; the outer loop keeps
                                            // reading to the end of the document, so a matching
                                            // USER under a later FP element replaces obj.
                                            break;
                                        }
                                    }
                                    // The unmatched element is passed over up to its own end, so
                                    // nested USER elements are never considered and the loop's
                                    // Read reaches the next sibling.
                                    reader.ReadSubtree().Close();
                                }
                            }
                        }
                    }
                }
            }
            catch (DRAVEVIO.Robotics.Dcl.GeneralException gex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "GetConfiguration", gex);
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "GetConfiguration", e);
            }
            finally
            {
                // Closes the reader whether parsing finished, stopped early or threw.
                if (reader != null)
                    reader.Close();
            }
            // Null when the file exists but no USER name matches.
            return obj;
        }

        /// <summary>
        /// Writes all configuration in XML-format
        /// </summary>
        /// <param name="user"></param>
        public void WriteConfiguration(String user)
        {
            XmlTextReader reader = null;
            XmlTextWriter writer = null; 
            try
            {
                bool exists = false;
                // Defaults to the local copy, which only the Windows CE branch fills; on other
                // platforms it is replaced by _confUrl.
                String actualFp = _fpFileUrl;
                if (_dclFile.FileExists(_confUrl))
                {
                    if (Environment.OSVersion.Platform == PlatformID.WinCE)
                    {
                        _dclFile.GetFileUsingPath(_confUrl, _fpFileUrl);
                    }
                    else
                    {
                        actualFp = _confUrl;
                    }
                }
                else
                {
                    // With no existing file, the new one holds only this user's block, and nothing
                    // is read.
                    CreateNewConfigFile(user);
                    return;
                }
                reader = new XmlTextReader(actualFp);
                reader.XmlResolver = null;
                // Temporary output next to the executing assembly, the same name
                // CreateNewConfigFile uses on Windows CE.
                String newFile = String.Format("{0}/{1}",
                                    System.IO.Path.GetDirectoryName(
                                    System.Reflection.Assembly.GetExecutingAssembly().Location),
                                    "cConf.xml");
                writer = new XmlTextWriter(newFile, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                // A fresh XML declaration is written; the source's own declaration and whitespace
                // are never copied, since only elements and comments are handled, and indentation
                // is regenerated.
                writer.WriteStartDocument();
                // parse the xml
                // Skip and WriteNode already leave the reader on the next sibling, so the loops
                // read on only when nothing was copied or skipped.
                bool moved = false;
                while(moved || reader.Read())
                {
                    moved = false;
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Each FP element is rebuilt: its child elements and comments are carried
                        // over, and text directly inside FP is dropped.
                        if (reader.Name == "FP")
                        {
                            writer.WriteStartElement("FP");
                            while ((moved || reader.Read()) && reader.NodeType != XmlNodeType.EndElement)
                            {
                                moved = false;
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    if (reader.Name == "USER")
                                    {
                                        // Every USER whose name matches is replaced by a block
                                        // freshly written by _iFpConf; its old content is skipped,
                                        // not copied.
                                        if (reader.GetAttribute("name") == user)
                                        {
                                            writer.WriteStartElement("USER");
                                            writer.WriteAttributeString("name", user);
                                            this._iFpConf.WriteConfigurations(writer);
                                            writer.WriteEndElement();
                                            exists = true;
                                            reader.Skip();
                                        }
                                        else
                                        {
                                            // WriteNode with false copies the whole subtree
                                            // without adding attributes defaulted by a DTD.
                                            writer.WriteNode(reader, false);
                                        }
                                    }
                                    else 
                                    {
                                        writer.WriteNode(reader, false);
                                    }
                                    moved = true;
                                }
                                else if (reader.NodeType == XmlNodeType.Comment)
                                {
                                    writer.WriteNode(reader, false);
                                    moved = true;
                                }
                            }
                            // No matching USER was found inside this FP, so the new block goes
                            // last, after the copied siblings.
                            if (!exists)
                            {
                                writer.WriteStartElement("USER");
                                writer.WriteAttributeString("name", user);
                                this._iFpConf.WriteConfigurations(writer);
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                    }   
                    else if(reader.NodeType == XmlNodeType.Comment)
                    {
                        writer.WriteNode(reader,false);
                        moved = true;
                    }
                }
                writer.Flush();
                writer.Close();
                // The reader lets go of the file it reads before the result is saved back to the
                // controller, on every platform as in CreateNewConfigFile.
                reader.Close();
                // The rebuilt file replaces the controller file at _confUrl.
                _dclFile.SaveFile(newFile, _confUrl);
                // Deletion happens only on success. After an exception the temporary file can
                // remain; the writer is closed in finally.
                System.IO.File.Delete(newFile);
            }
            catch (DRAVEVIO.Robotics.Dcl.GeneralException gex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "WriteConfiguration", gex);
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "WriteConfiguration", e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                // An error while closing after a failure is not thrown over the one on its way.
                if (writer != null)
                    try { writer.Close(); } catch (System.IO.IOException) { }
            }
        }

        private void CreateNewConfigFile(String user)
        {
            XmlTextWriter writer = null;
            try
            {                
                string newFile = String.Empty;
                // On Windows CE the temporary file goes next to the assembly; on other platforms
                // it goes into the INTERNAL directory.
                if (Environment.OSVersion.Platform == PlatformID.WinCE)
                {
                    newFile = String.Format("{0}/{1}",
                                System.IO.Path.GetDirectoryName(
                                System.Reflection.Assembly.GetExecutingAssembly().Location),
                                "cConf.xml");
                }
                else
                {
                    newFile = String.Format("{0}/cConf.xml", _dclFile.GetEnvironmentVariable("INTERNAL"));   
                }
                writer = new XmlTextWriter(newFile, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                // Minimal document: an FP root with one USER element named after the user.
                writer.WriteStartElement("FP");
                writer.WriteStartElement("USER");
                writer.WriteAttributeString("name", user);
                this._iFpConf.WriteConfigurations(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Flush();
                writer.Close();
                // This saves to the controller on every platform.
                _dclFile.SaveFile(newFile, _confUrl);
                // Reached only after a successful save; after an exception the temporary file can
                // remain.
                System.IO.File.Delete(newFile);
            }
            catch (DRAVEVIO.Robotics.Dcl.GeneralException gex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "CreateNewConfigFile", gex);
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "CreateNewConfigFile", e);
            }
            finally
            {
                // An error while closing after a failure is not thrown over the one on its way.
                if (writer != null)
                    try { writer.Close(); } catch (System.IO.IOException) { }
            }
        }

        private String ConfFilePath()
        {
            try
            {
                // For "/a/b/c.xml" returns "/a/b". Without any '/', the length is -1 and Substring
                // throws, so the exception goes to GenerateException.
                return _confUrl.Substring(0, _confUrl.LastIndexOf("/"));
            }
            catch (GeneralException gex)
            {
                ExceptionHelp.ReThrowException(this, "ConfFilePath", gex);
            }
            catch (Exception e)
            {
                ExceptionHelp.GenerateException(this, "ConfFilePath", e);
            }
            return String.Empty;
        }

        private String ConfFileName()
        {
            try
            {
                // For "/a/b/c.xml" returns "c.xml"; with no '/', the index -1 plus one gives 0,
                // and the whole string is returned.
                return _confUrl.Substring(_confUrl.LastIndexOf("/")+1);
            }
            catch (GeneralException gex)
            {
                ExceptionHelp.ReThrowException(this, "ConfFileName", gex);
            }
            catch (Exception e)
            {
                ExceptionHelp.GenerateException(this, "ConfFileName", e);
            }
            return String.Empty;
        }

        /// <summary>
        /// Disposes all internal resources.
        /// </summary>
        public void Dispose()
        {
            // Only the file system helper is disposed; _iFpConf is left untouched.
            if (_dclFile != null)
            {
                _dclFile.Dispose();
            }
            _dclFile = null;
        }

    }
}
