/*
 * Reads and writes the backup/restore folder settings. The user's last-used path is kept under
 * section "Backup Restore", key "LastPath", of its own TpsFPSystemSettings, and the configured
 * default path is read through an owned FPDefPathSysSettings. Every member uses the same handling:
 * a GeneralException goes to ExceptionHelp.ReThrowException and any other exception to
 * ExceptionHelp.GenerateException. Setting LastPath only calls SetProperty, so the value is
 * persisted only by StoreSettings or SetAndStoreLastPath. Dispose drops both references, so it
 * must be the last call on an instance.
 */
using System;
using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Settings
{
	/// <summary>
	/// FPBackRestoreSysSettings is used to get and set the backup and restore path.
	/// </summary>
	public class FPBackRestoreSysSettings : IDisposable
	{
		private const string _BACKUPRESTORE = "Backup Restore";
		private const string _LASTPATHTAG	= "LastPath";

		/// <summary>
		/// Owned by this instance, which disposes it in Dispose; it supplies the default
		/// backup/restore path.
		/// </summary>
		private FPDefPathSysSettings _defPath  = null;
		private TpsFPSystemSettings	 _fpSysSettings = null;
		public FPBackRestoreSysSettings()
		{
			try 
			{
				_fpSysSettings = new TpsFPSystemSettings( String.Empty );
				_defPath = new FPDefPathSysSettings();
			} 
			catch( GeneralException ge )
			{
				ExceptionHelp.ReThrowException( this, "FPBackRestoreSysSettings", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "FPBackRestoreSysSettings", e );
			}
		}

		public string DefaultPath
		{
			get
			{
				try 
				{
					// When no default is set this gives an empty string rather than null, because
					// BackupRestorePath creates an empty entry when none exists.
					return _defPath.BackupRestorePath;
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "get DefaultPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "get DefaultPath", e );
				}
				// Reached only if an exception helper returns instead of throwing.
				return String.Empty;
			}
		}
		
		public string LastPath
		{
			get 
			{
				string pth= null;
				try 
				{
					pth = _fpSysSettings.GetProperty( _BACKUPRESTORE, _LASTPATHTAG );
					// A null result means the entry does not exist yet. It is created with an
					// empty value through SetProperty without calling StoreSettings, and the
					// caller gets "" instead of null.
					if( pth == null ) 
					{
						_fpSysSettings.SetProperty( _BACKUPRESTORE, _LASTPATHTAG, String.Empty );
						pth = String.Empty;
					}
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "get LastPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "get LastPath", e );
				}
				// This stays null only if a helper returns after an exception.
				return pth;
			}
			set 
			{
				try 
				{
					_fpSysSettings.SetProperty( _BACKUPRESTORE, _LASTPATHTAG, value );
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "set LastPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set LastPath", e );
				}
			}
		}

		/// <summary>
		/// Returns the configured default through path and reports whether it is non-empty. For
		/// example, a default of "BACKUP" gives true with path "BACKUP", while an unset default
		/// gives false with "".
		/// </summary>
		public bool UseDefaultPath( out string path )
		{
			// Assigned before the try because an out parameter must be set on every exit,
			// including the exception paths.
			path = String.Empty;
			try 
			{
				path = _defPath.BackupRestorePath;
				return( path != String.Empty );
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "UseDefaultPath", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "UseDefaultPath", e );
			}

			return false;
		}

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

		public void SetAndStoreLastPath( string path ) 
		{
			try 
			{
				// The LastPath setter runs before StoreSettings, so the stored settings contain
				// the new value.
				LastPath = path;
				StoreSettings();
			}
			catch( GeneralException ge ) 
			{
				ExceptionHelp.ReThrowException( this, "SetAndStoreLastPath", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "SetAndStoreLastPath", e );
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			try 
			{
				// Only the FPDefPathSysSettings is disposed; the TpsFPSystemSettings reference is
				// just dropped.
				if( _defPath != null ) 
				{
					_defPath.Dispose();
				}
				_defPath = null;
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
