/*
 * Holds the program editor's settings under section "Program Editor" of its own
 * TpsFPSystemSettings. These are the last program and module paths and the HideDeclarations and
 * ShowOnlyServiceRoutinies flags, plus read-only access to the RAPID program and module defaults
 * through an owned FPDefPathSysSettings. The path properties follow the other wrappers: a missing
 * entry is seeded with "" without storing, and writes wait for StoreSettings. The two flags are
 * kept as the bool's string form and are stored at once both when seeded on read and when written.
 * Every member hands GeneralException to ExceptionHelp.ReThrowException and other exceptions to
 * GenerateException, and Dispose must be the last call.
 */
using System;
using DRAVEVIO.Robotics.Dcl;
namespace DRAVEVIO.Robotics.Tps.Settings
{
	/// <summary>
	/// This class is used to set and get Program editor system settings.
	/// </summary>
	public class FPEditorSysSettings : IDisposable
	{
		/// <summary>
		/// Section holding all editor entries; the constants below are its keys.
		/// </summary>
		private const string _PROGRAMEDITOR				= "Program Editor";
		private const string _LASTPROGRAMPATH			= "ProgramPath";
		private const string _LASTMODULEPATH			= "ModulePath";
		private const string _HIDEDECLARATIONS			= "HideDeclarations";
		private const string _SHOWONLYSERVICEROUT		= "ShowOnlyServiceRoutines";

		/// <summary>
		/// Owned by this instance, which disposes it in Dispose; it is the source of the RAPID
		/// program and module default paths.
		/// </summary>
		private FPDefPathSysSettings _defPaths = null;
		private TpsFPSystemSettings	 _fpSysSettings = null;

		public FPEditorSysSettings()
		{
			try 
			{
				_fpSysSettings = new TpsFPSystemSettings( String.Empty );
				_defPaths = new FPDefPathSysSettings();
			} 
			catch( GeneralException ge )
			{
				ExceptionHelp.ReThrowException( this, "FPEditorSysSettings", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "FPEditorSysSettings", e );
			}
		}

		// this property returns the default path for copying files to/from the controller
		public string ProgramDefaultPath 
		{
			get
			{
				try 
				{
					// Returns "" rather than null when no default program path is set, because
					// RapidProgramsPath seeds an empty entry.
					return _defPaths.RapidProgramsPath;
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "get ProgramDefaultPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "get ProgramDefaultPath", e );
				}
				return String.Empty;
			}
		}
		
		// this property returns the default path for copying files to/from the controller
		public string ModuleDefaultPath
		{
			get
			{
				try 
				{
					// Same as ProgramDefaultPath, but for the RapidModules default.
					return _defPaths.RapidModulePath;
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "get ProgramDefaultPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "get ProgramDefaultPath", e );
				}
				return String.Empty;
			}
		}
		public string ProgramPath
		{
			get
			{
				string retVal = null;
				try 
				{
					retVal = _fpSysSettings.GetProperty( _PROGRAMEDITOR, _LASTPROGRAMPATH );
					// A missing entry is set to "" through SetProperty without storing, and "" is
					// returned.
					if( retVal == null ) 
					{
						_fpSysSettings.SetProperty( _PROGRAMEDITOR, _LASTPROGRAMPATH, String.Empty );
						retVal = String.Empty;
					}
				} 
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "get ProgramPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "get ProgramPath", e );
				}

				return retVal;
			}
			set
			{
				try 
				{
					// Not stored here; call StoreSettings to persist the value.
					_fpSysSettings.SetProperty( _PROGRAMEDITOR, _LASTPROGRAMPATH, value );
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "set ProgramPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set ProgramPath", e );
				}
			}
		}

		public string ModulePath
		{
			get
			{
				string retVal = null;
				try 
				{
					retVal = _fpSysSettings.GetProperty( _PROGRAMEDITOR, _LASTMODULEPATH );
					if( retVal == null ) 
					{
						_fpSysSettings.SetProperty( _PROGRAMEDITOR, _LASTMODULEPATH, String.Empty );
						retVal = String.Empty;
					}
				} 
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "get ModulePath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "get ModulePath", e );
				}

				return retVal;
			}
			set
			{
				try 
				{
					// Like ProgramPath, this write is persisted only by StoreSettings.
					_fpSysSettings.SetProperty( _PROGRAMEDITOR, _LASTMODULEPATH, value );
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "set ModulePath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set ModulePath", e );
				}
			}
		}

		public bool HideDeclarations
		{
			get
			{
				try 
				{
					string hide = _fpSysSettings.GetProperty( _PROGRAMEDITOR, _HIDEDECLARATIONS );
					// A missing flag is written as false.ToString(), which is "False", stored at
					// once, and false is returned. Otherwise Convert.ToBoolean parses the stored
					// text ignoring case, so "True" or "true" gives true, and any other text
					// throws a FormatException that goes to GenerateException.
					if( hide == null ) 
					{
						_fpSysSettings.SetProperty( _PROGRAMEDITOR, _HIDEDECLARATIONS, false.ToString() );
						_fpSysSettings.StoreSettings();
						return false;
					}
					else 
						return Convert.ToBoolean( hide );
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "get HideDeclarations", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "get HideDeclarations", e );
				}
				// Reached only if an exception helper returns instead of throwing.
				return false;
			}
			set
			{
				try 
				{
					// Stored as "True" or "False", the form that the getter's Convert.ToBoolean
					// reads back.
					_fpSysSettings.SetProperty( _PROGRAMEDITOR, _HIDEDECLARATIONS, value.ToString() );
					_fpSysSettings.StoreSettings();
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "set HideDeclarations", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set HideDeclarations", e );
				}
			}
		}

		public bool ShowOnlyServiceRoutinies
		{
			get
			{
				try 
				{
					string onlyServ = _fpSysSettings.GetProperty( _PROGRAMEDITOR, _SHOWONLYSERVICEROUT );
					if( onlyServ == null ) 
					{
						// Unlike HideDeclarations, a missing flag defaults to true: "True" is
						// written and stored, and true is returned. The fallback at the end of
						// this getter is still false.
						_fpSysSettings.SetProperty( _PROGRAMEDITOR, _SHOWONLYSERVICEROUT, true.ToString() );
						_fpSysSettings.StoreSettings();
						return true;
					}
					else 
						return Convert.ToBoolean( onlyServ );
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "get ShowOnlyServiceRoutinies", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "get ShowOnlyServiceRoutinies", e );
				}
				return false;
			}
			set
			{
				try 
				{
					_fpSysSettings.SetProperty( _PROGRAMEDITOR, _SHOWONLYSERVICEROUT, value.ToString() );
					_fpSysSettings.StoreSettings();
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "set HideDeclarations", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set HideDeclarations", e );
				}
			}
		}

		/// <summary>
		/// Reports whether a non-empty default program path exists and returns it through path; an
		/// unset default gives false and "".
		/// </summary>
		public bool UseProgramDefaultPath( out string path ) 
		{
			// Assigned first because out parameters must be set on every exit path.
			path = String.Empty;
			try 
			{
				path = _defPaths.RapidProgramsPath;
				return( path != String.Empty );
			} 
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "UseProgramDefaultPath", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "UseProgramDefaultPath", e );
			}
			return false;
		}

		/// <summary>
		/// Same as UseProgramDefaultPath, but for the RapidModules default path.
		/// </summary>
		public bool UseModuleDefaultPath( out string path ) 
		{
			path = String.Empty;
			try 
			{
				path = _defPaths.RapidModulePath;
				return( path != String.Empty );
			} 
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "UseModuleDefaultPath", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "UseModuleDefaultPath", e );
			}
			return false;
		}

		/// <summary>
		/// Needed after setting ProgramPath or ModulePath, whose setters do not call StoreSettings;
		/// the flag setters call it themselves.
		/// </summary>
		public void StoreSettings() 
		{
			try 
			{
				_fpSysSettings.StoreSettings();
			} 
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "StoreSettings", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "StoreSettings", e );
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			try 
			{
				// Only the owned FPDefPathSysSettings is disposed. The settings reference is just
				// dropped, so later member calls fail on the null fields.
				if( _defPaths != null ) 
				{
					_defPaths.Dispose();
				}
				_defPaths = null;
				_fpSysSettings = null;
			} 
			catch( GeneralException ge )
			{
				ExceptionHelp.ReThrowException( this, "Dispose", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "Dispose", e );
			}
		}

		#endregion
	}
}
