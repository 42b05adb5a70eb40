/*
 * Keeps the data type last used for an assignment under section "ChangeInstruction" of its own
 * TpsFPSystemSettings, with "num" as the default when no entry exists. Unlike the path wrappers,
 * both the getter's default seeding and the setter call StoreSettings at once, so callers need no
 * separate store step.
 */
using System;
using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Settings
{
	/// <summary>
	/// FPChangeInstrSysSettings is used to get and set the last assignment data type.
	/// </summary>
	public class FPChangeInstrSysSettings : IDisposable
	{
		private const string _CHANGEINSTRUCTION = "ChangeInstruction";
		private const string _LASTASSIGNMENTDATATYPE = "Last Assignment DataType";

		private TpsFPSystemSettings _fpSysSettings = null;
		public FPChangeInstrSysSettings()
		{
			try 
			{
				_fpSysSettings = new TpsFPSystemSettings( String.Empty );
			} 
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException( this, "FPChangeInstrSysSettings", e );
			}
		}
		
		public string LastAssignmentDataType 
		{
			get
			{
				try 
				{
					string lastType = _fpSysSettings.GetProperty( _CHANGEINSTRUCTION, _LASTASSIGNMENTDATATYPE );
					// A missing entry is seeded with "num" and stored immediately, so later reads
					// find it.
					if( lastType == null ) 
					{
						_fpSysSettings.SetProperty( _CHANGEINSTRUCTION, _LASTASSIGNMENTDATATYPE, "num" );
						_fpSysSettings.StoreSettings();
						return "num";
					}
					else 
						return lastType;
				}
				catch( GeneralException ge )
				{
					ExceptionHelp.ReThrowException( this, "get LastAssignmentDataType", ge );

				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "get LastAssignmentDataType", e );
				}
				return String.Empty;
			}
			set
			{
				try 
				{
					// Only the empty string is rejected here. The ArgumentException is caught by
					// the general handler below and passed to GenerateException. A null value
					// passes this check and goes on to SetProperty.
					if( value == String.Empty ) 
					{
						throw new ArgumentException( " Value can not be an empty string! " );
					}
					
					// We don't check all possible names...
					_fpSysSettings.SetProperty( _CHANGEINSTRUCTION, _LASTASSIGNMENTDATATYPE, value );
					_fpSysSettings.StoreSettings();
				}
				catch( GeneralException ge )
				{
					ExceptionHelp.ReThrowException( this, "set LastAssignmentDataType", ge );
				}
				catch( Exception e ) 
				{
					ExceptionHelp.GenerateException( this, "set LastAssignmentDataType", e );
				}
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			try 
			{
				// Only drops the reference. Any later property access then dereferences null, and
				// the catch blocks hand the resulting exception to GenerateException.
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
