/*
 * Maps the default paths for RAPID programs, RAPID modules, backup/restore and configuration onto
 * one TpsFPSystemSettings section named "DefaultPath", using each DefaultPaths member's name as
 * the key. The four public getters read through _getDefaultPath. When an entry is missing, they
 * create and store an empty one through _setAndStoreDefaultPath, so an unset path reads as an
 * empty string rather than null. Property setters call only _setDefaultPath and leave persisting
 * to StoreDefaultPaths, while the SetAndStore methods set and persist in one call. Every member
 * hands GeneralException to ExceptionHelp.ReThrowException and other exceptions to
 * GenerateException.
 */
using System;
using DRAVEVIO.Robotics.Dcl;
namespace DRAVEVIO.Robotics.Tps.Settings
{
	/// <summary>
	/// FPDefPathSysSettings is used to get and set the default paths.
	/// </summary>
	public class FPDefPathSysSettings : IDisposable
	{
		/// <summary>
		/// Section shared by all four default paths; within it, the key is the DefaultPaths member
		/// name.
		/// </summary>
		private const string tag = "DefaultPath";
		/// <summary>
		/// Label passed to ExceptionHelp by the constructor, and as an extra argument by the
		/// private helpers.
		/// </summary>
		private const string _name = "FPDefPathSysSettings";

		/// <summary>
		/// Each FPDefPathSysSettings creates its own TpsFPSystemSettings, so the wrappers that own
		/// one each hold a separate instance.
		/// </summary>
		private TpsFPSystemSettings _fpSys = null;

		public FPDefPathSysSettings()
		{
			try 
			{
				_fpSys = new TpsFPSystemSettings( String.Empty );
			}
			catch( GeneralException ge )
			{
				ExceptionHelp.ReThrowException( this, _name, ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, _name, e );
			}
		}

		public string RapidProgramsPath 
		{
			get
			{
				string retV = null;
				try 
				{
					retV = _getDefaultPath( DefaultPaths.RapidPrograms );
					// A null result means there is no entry. An empty one is created and stored at
					// once, so from then on reads return "" instead of null.
					if( retV == null ) 
					{
						_setAndStoreDefaultPath( DefaultPaths.RapidPrograms, String.Empty );
						retV = String.Empty;
					}
				}
				catch(GeneralException ge )
				{
					ExceptionHelp.ReThrowException( this, "get RapidProgramsPath", ge );
				}
				catch( Exception e )
				{
					ExceptionHelp.GenerateException( this, "get RapidProgramsPath", e );
				}

				// This is null only if a helper returns after an exception.
				return retV;		
			}
			set 
			{
				try 
				{
					// Only sets the entry; call StoreDefaultPaths or
					// SetAndStoreRapidProgramsDefPath to persist it.
					_setDefaultPath( DefaultPaths.RapidPrograms, value );
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "set RapidProgramsPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set RapidProgramsPath", e );
				}
			}
		}

		public string RapidModulePath 
		{
			get
			{
				string retV = null;
				try 
				{
					retV = _getDefaultPath( DefaultPaths.RapidModules );
					// Same seeding as RapidProgramsPath, for the RapidModules key.
					if( retV == null ) 
					{
						_setAndStoreDefaultPath( DefaultPaths.RapidModules, String.Empty );
						retV = String.Empty;
					}
				}
				catch(GeneralException ge )
				{
					ExceptionHelp.ReThrowException( this, "get RapidModulePath", ge );
				}
				catch( Exception e )
				{
					ExceptionHelp.GenerateException( this, "get RapidModulePath", e );
				}

				return retV;		
			}
			set 
			{
				try 
				{
					_setDefaultPath( DefaultPaths.RapidModules, value );
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "set RapidModulePath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set RapidModulePath", e );
				}
			}
		}

		public string BackupRestorePath 
		{
			get
			{
				string retV = null;
				try 
				{
					retV = _getDefaultPath( DefaultPaths.BackupRestore );
					// Same seeding for the BackupRestore key. FPBackRestoreSysSettings compares
					// this result with String.Empty, and this seeding is what makes "" the unset
					// value.
					if( retV == null ) 
					{
						_setAndStoreDefaultPath( DefaultPaths.BackupRestore, String.Empty );
						retV = String.Empty;
					}
				}
				catch(GeneralException ge )
				{
					ExceptionHelp.ReThrowException( this, "get BackupRestorePath", ge );
				}
				catch( Exception e )
				{
					ExceptionHelp.GenerateException( this, "get BackupRestorePath", e );
				}

				return retV;		
			}
			set 
			{
				try 
				{
					_setDefaultPath( DefaultPaths.BackupRestore, value );
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "set BackupRestorePath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set BackupRestorePath", e );
				}
			}
		}

		public string ConfigurationPath 
		{
			get
			{
				string retV = null;
				try 
				{
					retV = _getDefaultPath( DefaultPaths.Configuration );
					// Same seeding for the Configuration key, which FPConfigurationSysSettings
					// reads as its default path.
					if( retV == null ) 
					{
						_setAndStoreDefaultPath( DefaultPaths.Configuration, String.Empty );
						retV = String.Empty;
					}
				}
				catch(GeneralException ge )
				{
					ExceptionHelp.ReThrowException( this, "get ConfigurationPath", ge );
				}
				catch( Exception e )
				{
					ExceptionHelp.GenerateException( this, "get ConfigurationPath", e );
				}

				return retV;		
			}
			set 
			{
				try 
				{
					_setDefaultPath( DefaultPaths.Configuration, value );
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "set ConfigurationPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set ConfigurationPath", e );
				}
			}			
		}

		/// <summary>
		/// Sets and persists in one call, unlike the RapidProgramsPath setter, which only sets.
		/// </summary>
		public void SetAndStoreRapidProgramsDefPath( string path )
		{
			try 
			{
				_setAndStoreDefaultPath( DefaultPaths.RapidPrograms, path );
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "SetAndStoreRapidProgramsDefPath", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "SetAndStoreRapidProgramsDefPath", e );
			}
		}

		public void SetAndStoreRapidModulesDefPath( string path )
		{
			try 
			{
				_setAndStoreDefaultPath( DefaultPaths.RapidModules, path );
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "SetAndStoreRapidModulesDefPath", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "SetAndStoreRapidModulesDefPath", e );
			}
		}

		public void SetAndStoreBackupRestoreDefPath( string path )
		{
			try 
			{
				_setAndStoreDefaultPath( DefaultPaths.BackupRestore, path );
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "SetAndStoreBackupRestoreDefPath", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "SetAndStoreBackupRestoreDefPath", e );
			}
		}

		public void SetAndStoreConfigurationDefPath( string path )
		{
			try 
			{
				_setAndStoreDefaultPath( DefaultPaths.Configuration, path );
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "SetAndStoreConfigurationDefPath", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "SetAndStoreConfigurationDefPath", e );
			}
		}

		/// <summary>
		/// The property setters do not store, so their values are written only by this call or by a
		/// SetAndStore method.
		/// </summary>
		public void StoreDefaultPaths() 
		{
			try 
			{
				_fpSys.StoreSettings();
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "StoreDefaultPaths", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "StoreDefaultPaths", e );
			}
		}

		#region Helper methods
		/// <summary>
		/// Writes the entry in section "DefaultPath" keyed by the enum name, so
		/// DefaultPaths.BackupRestore gives key "BackupRestore". Nothing is stored here.
		/// </summary>
		private void _setDefaultPath( DefaultPaths operation, string path ) 
		{
			try 
			{
				_fpSys.SetProperty( tag, operation.ToString(), path );
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( @"FPAppSysSettings.cs", "SetDefaultPath", ge, _name );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( @"FPAppSysSettings.cs", "SetDefaultPath", e, _name );
			}
		}

		/// <summary>
		/// Set first, then store, so the stored settings include the new value. This is used by the
		/// public SetAndStore methods and by the getters' missing-entry seeding.
		/// </summary>
		private void _setAndStoreDefaultPath( DefaultPaths operation, string path ) 
		{
			try 
			{
				_setDefaultPath( operation, path );
				StoreDefaultPaths();
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( @"FPAppSysSettings.cs", "SetDefaultPath", ge, _name );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( @"FPAppSysSettings.cs", "SetDefaultPath", e, _name );
			}
		}

		private string _getDefaultPath( DefaultPaths operation ) 
		{
			// The initial empty value is overwritten by GetProperty's result, so a null from it is
			// returned as null; the callers treat that null as a missing entry.
			string retV = String.Empty;
			try 
			{
				retV = _fpSys.GetProperty( tag, operation.ToString() );
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( @"FPAppSysSettings.cs", "GetDefaultPath", ge, _name );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( @"FPAppSysSettings.cs", "GetDefaultPath", e, _name );
			}
			return retV;
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			try 
			{
				// Only drops the reference. Reading any path after Dispose dereferences a null
				// _fpSys, and the exception helpers receive the resulting exception.
				_fpSys = null;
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
