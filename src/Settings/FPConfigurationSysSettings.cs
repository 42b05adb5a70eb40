/*
 * Reads and writes the control-panel configuration folder settings. The last-used path is kept
 * under section "CtrlPnl Configuration", key "LASTPATH", of its own TpsFPSystemSettings, and the
 * configured default comes from FPDefPathSysSettings.ConfigurationPath. In every member, a
 * GeneralException goes to ExceptionHelp.ReThrowException and any other exception to
 * GenerateException. Writing LastPath does not persist it; call StoreSettings or use
 * SetAndStoreLastPath. Dispose disposes the owned FPDefPathSysSettings and drops both references,
 * so no member can be used after it.
 */
using System;

using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Settings
{
	/// <summary>
	/// FPConfigurationSysSettings is used to get and set the configuration path. 
	/// </summary>
	public class FPConfigurationSysSettings : IDisposable
	{
		private const string _CONFIGURATION = "CtrlPnl Configuration";
		private const string _LASTPATHTAG	= "LASTPATH";

		/// <summary>
		/// Owned by this instance, which disposes it in Dispose; it is the source of the default
		/// configuration path.
		/// </summary>
		private FPDefPathSysSettings _defPath  = null;
		private TpsFPSystemSettings	 _fpSysSettings = null;

		public FPConfigurationSysSettings()
		{
			try 
			{
				_fpSysSettings = new TpsFPSystemSettings( String.Empty );
				_defPath = new FPDefPathSysSettings();
			} 
			catch( GeneralException ge )
			{
				ExceptionHelp.ReThrowException( this, "FPConfigurationSysSettings", ge );
			}
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "FPConfigurationSysSettings", e );
			}
		}

		// this gets the configuration path from the default setting file
		public string DefaultPath
		{
			get
			{
				try 
				{
					// An unset default comes back as an empty string, because ConfigurationPath
					// creates and stores an empty entry when none exists.
					return _defPath.ConfigurationPath;
				}
				catch( GeneralException ge ) 
				{
					ExceptionHelp.ReThrowException( this, "DefaultPath", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "DefaultPath", e );
				}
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
					pth = _fpSysSettings.GetProperty( _CONFIGURATION, _LASTPATHTAG );
					// Null means there is no entry yet. It is created empty via SetProperty but
					// not stored here, and the caller gets "" rather than null.
					if( pth == null ) 
					{
						_fpSysSettings.SetProperty( _CONFIGURATION, _LASTPATHTAG, String.Empty );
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
				return pth;
			}
			set 
			{
				try 
				{
					// There is no StoreSettings call here; the change is persisted only by
					// StoreSettings or SetAndStoreLastPath.
					_fpSysSettings.SetProperty( _CONFIGURATION, _LASTPATHTAG, value );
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
		/// Reports whether a non-empty default configuration path exists and hands it back through
		/// path. For example, a default of "CFG" yields true with path "CFG", and an unset default
		/// yields false with "".
		/// </summary>
		public bool UseDefaultPath( out string path )
		{
			// Set first because an out parameter must be assigned on every exit, including after
			// an exception.
			path = String.Empty;
			try 
			{
				path = _defPath.ConfigurationPath;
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
				// The setter runs before StoreSettings so that the new value is what gets stored.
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
				// The TpsFPSystemSettings is not disposed, only dereferenced.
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
