using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Collections;
using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Settings
{
    public class TpsFPSystemSettings
    {
        // shared data
        private static TpsFPSystemSettingsData _systemSettingsData = null;
        private string _user = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public TpsFPSystemSettings(string user) 
        {
            try 
            {
                _user = user;
                // The null check and the creation are not locked, so two first constructions at
                // the same time may each build a data object.
                if (null == _systemSettingsData) 
                {
                    _systemSettingsData = new TpsFPSystemSettingsData();
                }
            }
            catch (Exception ex) 
            {
                // After a failure, _systemSettingsData may still be null, and later calls will
                // then fail in their own catch.
                ExceptionHelp.GenerateException(this, "TpsFPSystemSettings", ex);
            }
        }

        
        /// <summary>
        /// This method will write all settings to file (FPSystem.xml)
        /// </summary>
        public void StoreSettings() 
        {
            try 
            {
                _systemSettingsData.StoreSettings();
            }
            catch (Exception ex) 
            {
                ExceptionHelp.GenerateException(this, "StoreSettings", ex);
            }
        }

        public string GetProperty(string id, string property) 
        {
            // If an exception is handled, this returns the empty string. When nothing is found the
            // data layer returns null.
            string ret = string.Empty;

            try 
            {
                ret = _systemSettingsData.GetProperty(_user, id, property);
            }
            catch (Exception ex) 
            {
                ExceptionHelp.GenerateException(this, "GetProperty", ex);
            }
            return ret;
        }

        public void SetProperty(string id, string property, string propvalue, TpsFPSystemSettingsType type) 
        {
            try 
            {
                _systemSettingsData.SetProperty(_user, id, property, propvalue, type);
            }
            catch (Exception ex) 
            {
                ExceptionHelp.GenerateException(this, "SetProperty", ex);
            }
        }

        public void SetProperty(string id, string property, string propvalue) 
        {
            try 
            {
                // The default storage type is an XML attribute, so the value is written back to
                // the file.
                SetProperty(id, property, propvalue, TpsFPSystemSettingsType.XMLAttrubute);
            }
            catch (Exception ex) 
            {
                ExceptionHelp.GenerateException(this, "SetProperty", ex);
            }
        }

        /// <summary>
        /// Summary description for TpsFPSystemData.
        /// </summary>
        private class TpsFPSystemSettingsData
        {
            private class TpsFPSystemSettingsDataProperty 
            {
                public string _name = null;
                public string _propvalue = null;
                public TpsFPSystemSettingsType _storagetype = TpsFPSystemSettingsType.LocalData;
                public TpsFPSystemSettingsDataProperty(string name, string propvalue, TpsFPSystemSettingsType storagetype)
                {
                    _name = name;
                    _propvalue = propvalue;
                    _storagetype = storagetype;
                }
            }

            /// <summary>
            /// This is a list of properties. It is used as support for the hashtable. This class is much faster than using the ArrayList directly since
            /// there is no need for casting when returning values from the list
            /// </summary>
            private class TpsFPSystemSettingsDataList 
            {
                public TpsFPSystemSettingsDataProperty[] _propArray = null;

                public TpsFPSystemSettingsDataList() {}
            }


            /// <summary>
            /// This is the hashtable that contains settings data for a specific user
            /// </summary>
            private class TpsFPSystemSettingsDataHashTable : Hashtable 
            {
                /// <summary>
                /// This is the user that the data belongs to. Empty mean default values (all users)
                /// </summary>
                public string _user;
                public TpsFPSystemSettingsDataHashTable(string user) : base()
                {
                    _user = user;
                }
            }
        
            private ArrayList _systemSettingsHashTableArr;
        
            
            
            /// <summary>
            /// Possible string postfixes depending on locaiton
            /// </summary>
            private string _fpSettingsXML_local;    
            private string _fpSettingsXML_onctrl;    






        

        


			private XmlTextReader CreateReader(string xmlfragment)
			{
				XmlTextReader r = null;

				try 
				{
					// An empty fragment gives a null reader.
					if (xmlfragment.Length > 0)
					{
						XmlParserContext ctx = new XmlParserContext(null, null, null, XmlSpace.None);
						r = new XmlTextReader(xmlfragment, XmlNodeType.Document, ctx);

						if (null != r)
						{
							// Setting XmlResolver to null stops DTDs and external entities in the
							// fragment from being fetched.
							r.XmlResolver = null;
							r.WhitespaceHandling = WhitespaceHandling.None;
						}
					}
				}
				catch (Exception ex) 
				{
					ExceptionHelp.GenerateException(this, "CreateReader", ex);
				}

				return r;
			}

			/// <summary>
			/// Returns the property list of id in hashtbl. With ignoreExisting false a new list is
			/// added, and an id already present makes Hashtable.Add throw ArgumentException. With
			/// true a list already loaded is reused, so its properties are merged one by one.
			/// </summary>
			private ArrayList GetPropertyList(TpsFPSystemSettingsDataHashTable hashtbl, string id, bool ignoreExisting)
			{
				if ((false == ignoreExisting) || (false == hashtbl.ContainsKey(id))) 
				{
					ArrayList proplist = new ArrayList();
					hashtbl.Add(id, proplist);
					return proplist;
				}
				return (ArrayList)hashtbl[id];
			}

			/// <summary>
			/// Method for extracting data from xml file and setting the found values in a hashtable for default users.
			/// </summary>
			/// <param name="hashtblDefaultUser"></param>
			/// <param name="xmlfilename"></param>
			private void ExtractDataFromXMLFile(TpsFPSystemSettingsDataHashTable hashtblDefaultUser, string xmlfilename, bool ignoreExisting) 
			{
				XmlTextReader xmlfile = null;
				
				try 
				{
					xmlfile = new XmlTextReader(xmlfilename);
					// External resources referenced by the settings files are not resolved.
					xmlfile.XmlResolver = null;

					while(xmlfile.Read())
					{
						if (xmlfile.NodeType == XmlNodeType.Element)
						{
							// The root element decides the format: FP for the merged settings
							// file, ProgrammableKeys for progKeys.xml, and FPSystem for the
							// default and legacy file. Any other root is skipped.
							if (xmlfile.Name == "FP")
							{
								while(xmlfile.Read() && XmlNodeType.EndElement!=xmlfile.NodeType)
								{
									if (xmlfile.NodeType == XmlNodeType.Element)
									{
										if (xmlfile.Name == "USER")
										{
											string user = xmlfile.GetAttribute("name");
											TpsFPSystemSettingsDataHashTable newuserhashtbl;
											// GetAttribute returns null when name is missing, so
											// only an explicit empty name maps to the default
											// table. A missing name creates a table with a null
											// user.
											if (user == string.Empty) 
											{
												newuserhashtbl = hashtblDefaultUser;
											} 
											else 
											{
												newuserhashtbl = new TpsFPSystemSettingsDataHashTable(user);
												// Each named USER element adds a new table, so a
												// user that appears in two files ends up with two
												// tables. The lookups use the first match in
												// SetProperty and the last one in GetProperty.
												_systemSettingsHashTableArr.Add(newuserhashtbl);
											}

											// An empty element has no end tag for the loop to stop at.
											if (!xmlfile.IsEmptyElement)
											while(xmlfile.Read() && XmlNodeType.EndElement!=xmlfile.NodeType)
											{
												if (xmlfile.NodeType == XmlNodeType.Element)
												{
													if (xmlfile.Name == "DATA")
													{
														string settingsid = xmlfile.GetAttribute("id");

														ArrayList settingsidlist = GetPropertyList(newuserhashtbl, settingsid, ignoreExisting);

														// An empty element has no end tag for the loop to stop at.
														if (!xmlfile.IsEmptyElement)
														while(xmlfile.Read() && XmlNodeType.EndElement!=xmlfile.NodeType)
														{
															if (xmlfile.NodeType == XmlNodeType.Element)
															{
																if (xmlfile.Name == "PROP")
																{
																	string propname = xmlfile.GetAttribute("name");
																	string propvalue = xmlfile.GetAttribute("value");															
																	TpsFPSystemSettingsType storagetype = TpsFPSystemSettingsType.XMLAttrubute;

																	if (propvalue == null)
																	{
																		// A PROP without a value attribute keeps its child
																		// markup as raw XML and is marked XMLData, so
																		// StoreSettings writes it back as node content and
																		// not as an attribute. Read through a subtree, the
																		// reader stops on the end tag, so the loop's Read
																		// reaches the next sibling.
																		using (XmlReader prop = xmlfile.ReadSubtree())
																		{
																			prop.Read();
																			propvalue = prop.ReadInnerXml();
																		}
																		storagetype = TpsFPSystemSettingsType.XMLData;
																	} 
																	else if (!xmlfile.IsEmptyElement)
																	{
																		while (xmlfile.Read() && XmlNodeType.EndElement != xmlfile.NodeType);
																	}

																	if (propname != null && propvalue != null)
																	{
																		if (false == ignoreExisting) 
																		{
																			settingsidlist.Add(new TpsFPSystemSettingsDataProperty(propname, propvalue, storagetype));
																		} 
																		else 
																		{
																			// overwrite is false, so a property already in the
																			// list keeps its earlier value. The first file read
																			// wins, e.g. "dll" loaded from HOME is not replaced
																			// by the value in FPSystemDefault.xml.
																			SetProperty(newuserhashtbl, settingsidlist, settingsid, propname, propvalue, storagetype, false);
																		}
																	}
																} 
																else 
																{
																	xmlfile.ReadSubtree().Close();
																}
															}
														}
													}
													else 
													{
														xmlfile.ReadSubtree().Close();
													}
												}
											}
										}
										else 
										{
											xmlfile.ReadSubtree().Close();
										}
									}
								}
							}
							else if (xmlfile.Name == "ProgrammableKeys") 
							{
								while(xmlfile.Read() && XmlNodeType.EndElement!=xmlfile.NodeType)
								{
									if (xmlfile.NodeType == XmlNodeType.Element)
									{
										if (xmlfile.Name == "key")
										{
											string key = xmlfile.GetAttribute("name");														
											if (key != null) 
											{
												key = "Programmable " + key;

												ArrayList proplist = new ArrayList();
												// Programmable keys are stored under "Programmable "
												// + name, e.g. key "1" becomes id "Programmable 1".
												// Add throws if that id is already present, e.g.
												// when progKeys.xml was read into a table that
												// already holds that key.
												hashtblDefaultUser.Add(key, proplist);

												string propvalue = xmlfile.GetAttribute("type");
												if (propvalue != null) { proplist.Add(new TpsFPSystemSettingsDataProperty("type", propvalue, TpsFPSystemSettingsType.XMLAttrubute)); }

												propvalue = xmlfile.GetAttribute("allowInAuto");
												if (propvalue != null) { proplist.Add(new TpsFPSystemSettingsDataProperty("allowInAuto", propvalue, TpsFPSystemSettingsType.XMLAttrubute)); }

												propvalue = xmlfile.GetAttribute("pressed");
												if (propvalue != null) { proplist.Add(new TpsFPSystemSettingsDataProperty("pressed", propvalue, TpsFPSystemSettingsType.XMLAttrubute)); }

												propvalue = xmlfile.GetAttribute("target");
												if (propvalue != null) { proplist.Add(new TpsFPSystemSettingsDataProperty("target", propvalue, TpsFPSystemSettingsType.XMLAttrubute)); }
											}

											if (!xmlfile.IsEmptyElement)
											{
												while (xmlfile.Read() && XmlNodeType.EndElement != xmlfile.NodeType);
											} 
										}
										else 
										{
											xmlfile.ReadSubtree().Close();
										}
									}
								}
							}
							else if (xmlfile.Name == "FPSystem") 
							{
								while(xmlfile.Read() && XmlNodeType.EndElement!=xmlfile.NodeType)
								{
									if (xmlfile.NodeType == XmlNodeType.Element)
									{
										if (xmlfile.Name == "APPLICATIONDATA")
										{
											string id = xmlfile.GetAttribute("id");
											// With ignoreExisting an id already loaded keeps its list,
											// and only properties new to it are added.
											ArrayList proplist = GetPropertyList(hashtblDefaultUser, id, ignoreExisting);

											// An empty element has no end tag for the loop to stop at.
											if (!xmlfile.IsEmptyElement)
											while(xmlfile.Read() && XmlNodeType.EndElement!=xmlfile.NodeType)
											{
												if (xmlfile.NodeType == XmlNodeType.Element)
												{
													if (xmlfile.Name == "DATA")
													{
														string property = xmlfile.GetAttribute("property");
														string data = xmlfile.GetAttribute("value");
														TpsFPSystemSettingsType storagetype = TpsFPSystemSettingsType.XMLAttrubute;
																
														if (!xmlfile.IsEmptyElement)
														{
															while (xmlfile.Read() && XmlNodeType.EndElement != xmlfile.NodeType);
														} 

														// A DATA element with no property or no value
														// attribute is dropped, but its id still gets an
														// empty list.
														if (property != null && data != null)
														{
															if (false == ignoreExisting) 
															{
																proplist.Add(new TpsFPSystemSettingsDataProperty(property, data, storagetype));
															} 
															else 
															{
																SetProperty(hashtblDefaultUser, proplist, id, property, data, storagetype, false);
															}
														}
													}
													else 
													{
														xmlfile.ReadSubtree().Close();
													}
												}
											}
										}
										else 
										{
											//Now we have a generic tag looking like this <topstatusbar textID="%APP_INFO_BANNER/PRODUCT%" value="SoftPointer" type="text" />
											string id = xmlfile.Name;
											// The element name itself becomes the id. Its
											// attributes are renamed: textID becomes "text", and
											// value becomes "level" for UASViewLevel but "dll" for
											// every other element. With ignoreExisting an id already
											// loaded keeps its list and its values.
											ArrayList proplist = GetPropertyList(hashtblDefaultUser, id, ignoreExisting);
											
											string textid = xmlfile.GetAttribute("textID");
											string propvalue = xmlfile.GetAttribute("value");
											string proptype = xmlfile.GetAttribute("type");

											if (textid != null) {SetProperty(hashtblDefaultUser, proplist, id, "text", textid, TpsFPSystemSettingsType.XMLAttrubute, false);}
											if (propvalue != null) 
											{
												if (id == "UASViewLevel")
												{
													SetProperty(hashtblDefaultUser, proplist, id, "level", propvalue, TpsFPSystemSettingsType.XMLAttrubute, false);
												} 
												else 
												{
													SetProperty(hashtblDefaultUser, proplist, id, "dll", propvalue, TpsFPSystemSettingsType.XMLAttrubute, false);
												}
											
											}
											if (proptype != null) {SetProperty(hashtblDefaultUser, proplist, id, "type", proptype, TpsFPSystemSettingsType.XMLAttrubute, false);}

											if (!xmlfile.IsEmptyElement)
											{
												while (xmlfile.Read() && XmlNodeType.EndElement != xmlfile.NodeType);
											} 					
										}
									}
								}
							}
							else 
							{
								xmlfile.Skip();
							}
						}
					}
				}
				catch(FileNotFoundException fnfex) 
				{

					// Now it is up to the call in the inner most section to catch this. It will ignore the
					// exception and continue. But this code will remain anyway since we do not need to 
					// write all default settings back to file at startup.
					throw fnfex;
				}
				catch(XmlException xmlex)
				{
					ExceptionHelp.ReThrowException(this, "ExtractDataFromXMLFile", xmlex);
				}
				catch(Exception ex) 
				{
					ExceptionHelp.GenerateException(this, "ExtractDataFromXMLFile", ex);
				}
				finally 
				{
					if (null != xmlfile) 
					{ 
						xmlfile.Close();
					}
				}
			}


            public TpsFPSystemSettingsData()
            {
                try 
                {
                    bool dataFound = false;
                    string fpSettingsXML_onctrl_old = string.Empty;
                    string progKeysXML_onctrl = string.Empty;


                    //------------------------
                    // THIS IS AN IMPORTANT NOTE. Keep this in mind:

                    // The object is created from VC++ and therefore the enry assembly is an instance of Exe.manifest
                    // This means that the folder will be 
                    //   \Program files\DRAVEVIO Robotics\RobotStudio 5.0(.1)\Bin\ and NOT the path to Tps.SystemSettings.dll


                    string exeDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    // Paths are built with "/" as the separator.
                    string fpSettingsDefault = string.Format("{0}/FPSystemDefault.xml", exeDir);

                    // Generate local data
                    _fpSettingsXML_local = string.Format("{0}/FPSystem.xml", exeDir);

                    using (FileSystem filesys = new FileSystem()) 
                    {
                        string HomeValue = filesys.GetEnvironmentVariable("HOME");
                        string internalValue = filesys.GetEnvironmentVariable("INTERNAL");

                        // INTERNAL holds the merged settings file, while HOME holds the legacy
                        // FPSystem.xml and progKeys.xml. An empty variable gives a path such as
                        // "/FPSystem.xml".
                        _fpSettingsXML_onctrl = internalValue + "/FPSystem.xml";
                        fpSettingsXML_onctrl_old = HomeValue + "/FPSystem.xml";
                        progKeysXML_onctrl = HomeValue + "/progKeys.xml";

                        _systemSettingsHashTableArr = new ArrayList();
                        TpsFPSystemSettingsDataHashTable hashtblDefaultUser = new TpsFPSystemSettingsDataHashTable(string.Empty);
                        _systemSettingsHashTableArr.Add(hashtblDefaultUser);

                        // It is ok to load settings from the book format
                        try 
                        {
                            if (Environment.OSVersion.Platform == PlatformID.WinCE) 
                            {
                                // On WinCE each controller file is first copied to the local
                                // FPSystem.xml and parsed from there. Every source reuses that one
                                // local path, so it is overwritten at each step.
                                filesys.GetFileUsingPath(fpSettingsXML_onctrl_old, _fpSettingsXML_local);                               
                                ExtractDataFromXMLFile(hashtblDefaultUser, _fpSettingsXML_local, false);
                            } 
                            else 
                            {
                                ExtractDataFromXMLFile(hashtblDefaultUser, fpSettingsXML_onctrl_old, false);
                            }
                            dataFound = true;
                            // The legacy file is removed only after it was parsed without an
                            // exception, so a failed read leaves it in HOME for the next start.
                            filesys.RemoveFile(fpSettingsXML_onctrl_old);
                        } 
                        catch(GeneralException genex) 
                        {
                            genex.ToString();
                        } 
                        catch(FileNotFoundException fnf) 
                        {
                            fnf.ToString();
                        } 
                        catch(XmlException xmlex) 
                        {
                            ExceptionHelp.TraceHandledSystemExceptions(this, "TpsFPSystemSettingsData", xmlex, "fpSettingsXML_onctrl_old");                            
                        } 
                        catch(Exception ex) 
                        {
                            ExceptionHelp.TraceUnhandledSystemExceptions(this, "TpsFPSystemSettingsData", ex, "fpSettingsXML_onctrl_old");                            
                        } 


                        // ok, we need to read another format as well
                        try 
                        {
                            if (Environment.OSVersion.Platform == PlatformID.WinCE) 
                            {
                                filesys.GetFileUsingPath(progKeysXML_onctrl, _fpSettingsXML_local);                               
                                ExtractDataFromXMLFile(hashtblDefaultUser, _fpSettingsXML_local, true);
                            } 
                            else 
                            {
                                ExtractDataFromXMLFile(hashtblDefaultUser, progKeysXML_onctrl, true);
                            }
                            dataFound = true;
                            filesys.RemoveFile(progKeysXML_onctrl);
                        } 
                        catch(GeneralException genex) 
                        {
                            genex.ToString();
                        } 
                        catch(FileNotFoundException fnf) 
                        {
                            fnf.ToString();
                        } 
                        catch(XmlException xmlex) 
                        {
                            ExceptionHelp.TraceHandledSystemExceptions(this, "TpsFPSystemSettingsData", xmlex, "progKeysXML_onctrl");                            
                        } 
                        catch(Exception ex) 
                        {
                            ExceptionHelp.TraceUnhandledSystemExceptions(this, "TpsFPSystemSettingsData", ex, "progKeysXML_onctrl");                            
                        } 


                        // Now the local file is copied from controller to local (if the
                        // local storage is read only)
                        try 
                        {
                            if (Environment.OSVersion.Platform == PlatformID.WinCE) 
                            {
                                filesys.GetFileUsingPath(_fpSettingsXML_onctrl, _fpSettingsXML_local);
                                ExtractDataFromXMLFile(hashtblDefaultUser, _fpSettingsXML_local, true);
                            } 
                            else 
                            {
                                ExtractDataFromXMLFile(hashtblDefaultUser, _fpSettingsXML_onctrl, true);
                            }
                        } 
                        catch(GeneralException genex) 
                        {
                            genex.ToString();
                        } 
                        catch(FileNotFoundException fnf) 
                        {
                            fnf.ToString();
                        } 
                        catch(XmlException xmlex) 
                        {
                            ExceptionHelp.TraceHandledSystemExceptions(this, "TpsFPSystemSettingsData", xmlex, "_fpSettingsXML_onctrl");                            
                        } 
                        catch(Exception ex) 
                        {
                            ExceptionHelp.TraceUnhandledSystemExceptions(this, "TpsFPSystemSettingsData", ex, "_fpSettingsXML_onctrl");                            
                        } 
                        
                        // Now we have loaded the on ctrl settings. We want to check for
                        // in the default settings that are new and add them to the default
                        // list. These wont be the correct values for the users but it is 
                        // better then no values at all.
                        ExtractDataFromXMLFile(hashtblDefaultUser, fpSettingsDefault, true);
                        
                        // Only rewrite the merged file when a legacy source (FPSystem.xml or
                        // progKeys.xml in HOME) was read; that data has already been removed from
                        // HOME, so skipping this write would lose it. If only the INTERNAL file
                        // and the defaults were read, nothing is written at startup.
                        if (dataFound) 
                        {
                            StoreSettings();
                        }
                    
                    }
                }
                catch(Exception ex) 
                {
                    ExceptionHelp.GenerateException(this, "TpsFPSystemData", ex);
                }
            }


			public void StoreSettings() 
			{
				XmlTextWriter xmlfile = null;
				try 
				{

					// On WinCE the file is written locally and then copied to the INTERNAL path on
					// the controller. On other platforms it is written straight to the INTERNAL
					// path.
					if (Environment.OSVersion.Platform == PlatformID.WinCE) 
					{
						xmlfile = new XmlTextWriter(_fpSettingsXML_local, Encoding.UTF8);
					} 
					else 
					{
						xmlfile = new XmlTextWriter(_fpSettingsXML_onctrl, Encoding.UTF8);
					}

					xmlfile.Formatting = Formatting.Indented;
					xmlfile.WriteStartDocument();
					xmlfile.WriteComment("Comments: Settings for the FlexPendant.");

					xmlfile.WriteStartElement("FP");
					// SetProperty takes the same lock, so the tables cannot change while written.
					lock(this)
					foreach(TpsFPSystemSettingsDataHashTable hashtbl in _systemSettingsHashTableArr) 
					{
						xmlfile.WriteStartElement("USER");
						xmlfile.WriteAttributeString("name", hashtbl._user);
						IDictionaryEnumerator i = hashtbl.GetEnumerator();
						while(i.MoveNext()) 
						{
							xmlfile.WriteStartElement("DATA");
							xmlfile.WriteAttributeString("id", (string)i.Key);

							ArrayList proplist = (ArrayList)i.Value;
							foreach(TpsFPSystemSettingsDataProperty prop in proplist)					
							{
								xmlfile.WriteStartElement("PROP");
								xmlfile.WriteAttributeString("name", prop._name);

								if (prop._storagetype == TpsFPSystemSettingsType.XMLAttrubute) 
								{
									xmlfile.WriteAttributeString("value", prop._propvalue);
								} 
								else if (prop._storagetype == TpsFPSystemSettingsType.XMLData ) 
								{
									// XMLData values are written unescaped, so they must be
									// well-formed XML. LocalData properties only get a PROP
									// element with a name and no value, so their value is not kept
									// on disk.
									xmlfile.WriteRaw(prop._propvalue);
								}
								xmlfile.WriteEndElement();
							}
							xmlfile.WriteEndElement();
						}
						xmlfile.WriteEndElement();
					}
					xmlfile.WriteEndElement();

					xmlfile.Flush();
					xmlfile.Close();

					if (Environment.OSVersion.Platform == PlatformID.WinCE) 
					{
						using(FileSystem filesys = new FileSystem())
						{
							filesys.SaveFile(_fpSettingsXML_local, _fpSettingsXML_onctrl);
						}
					}
				}
				catch(Exception ex) 
				{
					ExceptionHelp.GenerateException(this, "StoreSettings", ex);
				}
				finally 
				{
					// An error while closing after a failure is not thrown over the one on its way.
					if (null != xmlfile) 
						try { xmlfile.Close(); } catch (IOException) { }
				}
			}


			public string GetProperty(string user, string id, string property) 
			{
				TpsFPSystemSettingsDataHashTable defaulthashtbl = null;
				TpsFPSystemSettingsDataHashTable userhashtbl = null;

				try 
				{
					// This lock protects lookups against a concurrent SetProperty or StoreSettings.
					lock(this) 
					{
						// First get the hashtable for this user
						foreach(TpsFPSystemSettingsDataHashTable h in _systemSettingsHashTableArr) 
						{
							// The named user table wins over the default table. An empty user only
							// reads defaults. For the fallback, the last default-named table in
							// the list is used; if no id or property matches in either, null is
							// returned.
							if (user != string.Empty && h._user == user) 
							{
								userhashtbl = h;
							} 
							else if (h._user == string.Empty) 
							{
								defaulthashtbl = h;
							}
						}

						if (userhashtbl != null && userhashtbl.ContainsKey(id) == true) 
						{
							ArrayList proplist = (ArrayList)userhashtbl[id];
							foreach( TpsFPSystemSettingsDataProperty p in proplist) 
							{
								if (p._name == property) 
								{
									return p._propvalue;
								}
							}
						} 

						// The default table is always created first in the constructor, so
						// defaulthashtbl is set here as long as construction got that far.
						if (defaulthashtbl.ContainsKey(id) == true) 
						{
							ArrayList proplist = (ArrayList)defaulthashtbl[id];
							foreach( TpsFPSystemSettingsDataProperty p in proplist) 
							{
								if (p._name == property) 
								{
									return p._propvalue;
								}
							}
						}
					}
				}
				catch(Exception ex) 
				{
					ExceptionHelp.GenerateException(this, "GetProperty", ex);
				}

				return null;
			}

			private void SetProperty(TpsFPSystemSettingsDataHashTable hashtbl, ArrayList proplist, string id, string property, string propvalue, TpsFPSystemSettingsType type, bool overwrite) 
			{
				try 
				{
					foreach( TpsFPSystemSettingsDataProperty p in proplist) 
					{
						if (p._name == property) 
						{
							if (overwrite) 
							{
								p._propvalue = propvalue;
								p._storagetype = type;
							}
							return;
						}
					}

					// the property was not found
					proplist.Add(new TpsFPSystemSettingsDataProperty(property, propvalue, type));
				}
				catch(Exception ex) 
				{
					ExceptionHelp.GenerateException(this, "SetProperty", ex);
				}
			}

			public void SetProperty(string user, string id, string property, string propvalue, TpsFPSystemSettingsType type) 
			{
				try 
				{
					lock(this) 
					{
                        // we first need to find the right user hashtable
						TpsFPSystemSettingsDataHashTable userhashtbl = null;
						foreach(TpsFPSystemSettingsDataHashTable h in _systemSettingsHashTableArr) 
						{
							// An empty user matches the default table, so a setting made with user
							// "" changes the defaults for all users.
							if (h._user == user) 
							{
								userhashtbl = h;
								break;
							}
						}

						// if the user has not been found, we note that data will be written that diffs from
						// default setting and thus a user is needed
						if (userhashtbl == null) 
						{
							userhashtbl = new TpsFPSystemSettingsDataHashTable(user);
							_systemSettingsHashTableArr.Add(userhashtbl);
						}

						// we now have the right userhashtbl, add or update the property
						ArrayList proplist = null;
						if (false == userhashtbl.ContainsKey(id)) 
						{
							proplist = new ArrayList();
							userhashtbl.Add(id, proplist);
						} 
						else 
						{
							proplist = (ArrayList)userhashtbl[id];
						}

						SetProperty(userhashtbl, proplist, id, property, propvalue, type, true);
					}
				}
				catch(Exception ex) 
				{
					ExceptionHelp.GenerateException(this, "SetProperty", ex);
				}
			}


        }

    }
}
