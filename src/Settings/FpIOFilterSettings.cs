/*
 * Reads and writes the FlexPendant IO viewer's filter choices as named text entries in the
 * FlexPendant system settings, all under one section key. One TpsFPSystemSettings object, created
 * in the constructor, is shared by every getter and setter. Each getter reads its key and, when
 * the key is missing, writes a default and stores it before returning, so even a first read can
 * change the persisted settings. Each public SetAndStore method wraps a private helper that sets
 * one key and at once calls StoreSettings, so every change is saved on its own. Dispose drops the
 * shared object, after which members reach a null reference.
 */
using System;
using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Settings
{
	/// <summary>
	/// FPIOFilterSettings have settings for the FlexPendant IO Filters.
	/// IO filters are active in the following DRAVEVIO.Robotics.TPSDesktop.GUI.IOViewer.Filter
	/// windows: (digital/analog/group) input/output filter, IO signal Names filter,
	/// IO category filter,... The settings are stored in system settings.
	/// </summary>
	public class FPIOFilterSettings : IDisposable
	{
		#region Constants
		// Constants for storing the IO Filter settings in the "TPSDesktop.Settings.FlexPendant_Sys.xml"
		private const string _IOFILTER = "IO Filter";
		/// <summary>
		/// Every constant from here down is a key inside the section named by _IOFILTER. The text
		/// must match what is already stored: a renamed key reads back as missing, and its getter
		/// then writes a fresh default, so the saved filter is ignored.
		/// </summary>
		private const string _IOFILTERVALUE = "IOFilterLimit" ;
		private const string _IONAMEFILTER = "IO Name filter";
		private const string _IOCATEGORYFILTER = "IO Category filter";
		private const string _IOVIRTUALFILTER = "IO Virtual filter";
		private const string _DIFILTER = "Digital Input Filter";
		private const string _DOFILTER = "Digital Output Filter";
		private const string _AIFILTER = "Analog Input Filter";
		private const string _AOFILTER = "Analog Output Filter";
		private const string _GRPIFILTER = "Group Input Filter";
		private const string _GRPOFILTER = "Group Output Filter";
		private const string _MOSTCOMMONFILTER = "Most Common Filter";
		private const string _SAFETYFILTER = "Safety Signal Filter";		// #1480
		private const string _ALIASFILTER = "Alias IO Filter";
		private const string _SIMULATEDFILTER = "Simulated IO FIlter";
		#endregion

		/// <summary>
		/// Every read and write in this class goes through this single instance; it is assigned
		/// only in the constructor and cleared only by Dispose.
		/// </summary>
		TpsFPSystemSettings _fpSys;		// FlexPendant settings in system XML

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public FPIOFilterSettings()
		{
			// The two-branch pattern used in every member starts here: a GeneralException goes to
			// ReThrowException and any other exception to GenerateException, each given a label
			// naming the member.
			try
			{
				// If this constructor call fails, _fpSys stays null, and any member used
				// afterwards dereferences null inside its own try block.
				_fpSys = new TpsFPSystemSettings(string.Empty);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "FPIOFilterSettings", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "FPIOFilterSettings", e);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns the limit as text, not as a number; nothing here parses it or checks a range, so
		/// callers must convert it. Unlike the name filters, an empty stored value counts as
		/// missing.
		/// </summary>
		public string FilterLimit
		{
			get
			{
				string limit = string.Empty;
				try
				{
					limit = _fpSys.GetProperty(_IOFILTER, _IOFILTERVALUE);
					// Both null (key absent) and an empty string trigger the default. Example: a
					// stored empty value is rewritten as "100" and saved, so the next read finds
					// "100" and writes nothing.
					if (limit == null || limit == string.Empty)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreFilterLimit("100");
						// Set directly rather than read again, since the helper has just written
						// this same text.
						limit = "100";
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get FilterLimit", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get FilterLimit", e);
				}
				return limit;
			}
		}
		/// <summary>
		/// Empty text is the default here; unlike FilterLimit, a stored empty value is returned as
		/// it is and causes no write.
		/// </summary>
		public string NameFilter
		{
			get
			{
				string nameFilter = null;
				try
				{
					nameFilter = _fpSys.GetProperty(_IOFILTER, _IONAMEFILTER);
					// Only null counts as missing, so the default is written once, on the first
					// read after the key is absent.
					if (nameFilter == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreNameFilter(string.Empty);
						nameFilter = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get NameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get NameFilter", e);
				}
				return nameFilter;
			}
		}
		/// <summary>
		/// Same read-or-create-default steps as NameFilter, using the category key.
		/// </summary>
		public string CategoryFilter
		{
			get
			{
				string catFilter = null;
				try
				{
					catFilter = _fpSys.GetProperty(_IOFILTER, _IOCATEGORYFILTER);
					if (catFilter == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreCategoryFilter(string.Empty);
						catFilter = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get CategoryFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get CategoryFilter", e);
				}
				return catFilter;
			}
		}
		/// <summary>
		/// Maps the stored text to a VirtualFilter member by exact, case-sensitive match; a missing
		/// key or any other text yields All and stores "All". Example: a stored "showvirtual"
		/// matches no case, so All is returned and the entry is overwritten with "All".
		/// </summary>
		public VirtualFilter VirtualSetting
		{
			get
			{
				VirtualFilter virtualSett = VirtualFilter.All;
				string fil = null;
				try
				{
					fil = _fpSys.GetProperty(_IOFILTER, _IOVIRTUALFILTER);
					if (fil == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreVirtualSetting(VirtualFilter.All);
						// Returning here keeps null out of the switch, whose default branch would
						// otherwise store All a second time.
						return VirtualFilter.All;
					}
					switch (fil)
					{
						// These labels must stay in step with the strings written by
						// _setAndStoreVirtualSetting, or a saved choice reads back as unknown and
						// is reset to All.
						case "All":
							virtualSett = VirtualFilter.All;
							break;
						case "ShowVirtual":
							virtualSett = VirtualFilter.ShowVirtual;
							break;
						case "ShowNonVirtual":
							virtualSett = VirtualFilter.ShowNonVirtual;
							break;
						default:		// incorrect value, set to "All" as default
							virtualSett = VirtualFilter.All;
							// save "All" in FlexPendant_Sys.xml
							_setAndStoreVirtualSetting(VirtualFilter.All);
							break;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get VirtualSetting", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get VirtualSetting", e);
				}
				return virtualSett;
			}
		}
		/// <summary>
		/// Returns the alias filter text; a missing key is created as empty text and saved during
		/// this read.
		/// </summary>
		public string AliasIONameFilter
		{
			get
			{
				string aliasIOName = null;
				try
				{
					aliasIOName = _fpSys.GetProperty(_IOFILTER, _ALIASFILTER);
					if (aliasIOName == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreAliasNameFilter(string.Empty);
						aliasIOName = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get AliasIONameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get AliasIONameFilter", e);
				}
				return aliasIOName;
			}
		}
		/// <summary>
		/// Reads the key held in _SIMULATEDFILTER; that exact key text is what ties this getter to
		/// SetAndStoreSimulateddNameFilter.
		/// </summary>
		public string SimulatedIONameFilter
		{
			get
			{
				string simIO = null;
				try
				{
					simIO = _fpSys.GetProperty(_IOFILTER, _SIMULATEDFILTER);
					if (simIO == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreSimulateddNameFilter(string.Empty);
						simIO = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get SimulatedIONameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get SimulatedIONameFilter", e);
				}
				return simIO;
			}
		}
		/// <summary>
		/// The labels passed to the exception helpers say DigInNameFilter, so reported errors from
		/// this getter carry that name rather than the property's.
		/// </summary>
		public string DigInputNameFilter
		{
			get
			{
				string digIn = null;
				try
				{
					digIn = _fpSys.GetProperty(_IOFILTER, _DIFILTER);
					if (digIn == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreDigInNameFilter(string.Empty);
						digIn = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get DigInNameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get DigInNameFilter", e);
				}
				return digIn;
			}
		}
		/// <summary>
		/// Same pattern for digital outputs; a missing key is saved as empty text before being
		/// returned.
		/// </summary>
		public string DigOutNameFilter
		{
			get
			{
				string digOut = null;
				try
				{
					digOut = _fpSys.GetProperty(_IOFILTER, _DOFILTER);
					if (digOut == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreDigOutNameFilter(string.Empty);
						digOut = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get DigOutNameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get DigOutNameFilter", e);
				}
				return digOut;
			}
		}
		/// <summary>
		/// Analog input filter text; null from the store creates and saves the empty default.
		/// </summary>
		public string AnaInputNameFilter
		{
			get
			{
				string analogIn = null;
				try
				{
					analogIn = _fpSys.GetProperty(_IOFILTER, _AIFILTER);
					if (analogIn == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreAnalogInNameFilter(string.Empty);
						analogIn = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get AnaInputNameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get AnaInputNameFilter", e);
				}
				return analogIn;
			}
		}
		/// <summary>
		/// Analog output filter text, read and defaulted like the other name filters.
		/// </summary>
		public string AnaOutNameFilter
		{
			get
			{
				string analogOut = null;
				try
				{
					analogOut = _fpSys.GetProperty(_IOFILTER, _AOFILTER);
					if (analogOut == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreAnalogOutNameFilter(string.Empty);
						analogOut = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get AnaOutNameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get AnaOutNameFilter", e);
				}
				return analogOut;
			}
		}
		/// <summary>
		/// Group input filter text; only a missing key triggers a write.
		/// </summary>
		public string GrpInputNameFilter
		{
			get
			{
				string grpIn = null;
				try
				{
					grpIn = _fpSys.GetProperty(_IOFILTER, _GRPIFILTER);
					if (grpIn == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreGroupInNameFilter(string.Empty);
						grpIn = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get GrpInputNameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get GrpInputNameFilter", e);
				}
				return grpIn;
			}
		}
		/// <summary>
		/// Group output filter text, defaulted to empty on first read.
		/// </summary>
		public string GrpOutNameFilter
		{
			get
			{
				string grpOut = null;
				try
				{
					grpOut = _fpSys.GetProperty(_IOFILTER, _GRPOFILTER);
					if (grpOut == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreGroupOutNameFilter(string.Empty);
						grpOut = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get GrpOutNameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get GrpOutNameFilter", e);
				}
				return grpOut;
			}
		}
		/// <summary>
		/// Reads the key held in _MOSTCOMMONFILTER; a missing key becomes empty text, saved at
		/// once.
		/// </summary>
		public string CommonNameFilter
		{
			get
			{
				string common = null;
				try
				{
					common = _fpSys.GetProperty(_IOFILTER, _MOSTCOMMONFILTER);
					if (common == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreCommonNameFilter(string.Empty);
						common = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get CommonNameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get CommonNameFilter", e);
				}
				return common;
			}
		}
		/// <summary>
		/// Safety signal filter text, using the same read-or-create-default steps as the other name
		/// filters.
		/// </summary>
		public string SafetySigNameFilter	// #1480
		{
			get
			{
				string safetySig = null;
				try
				{
					safetySig = _fpSys.GetProperty(_IOFILTER, _SAFETYFILTER);
					if (safetySig == null)
					{
						// no value has been found in the XML file
						// create default value
						_setAndStoreSafetySigNameFilter(string.Empty);
						safetySig = string.Empty;
					}
				}
				catch (GeneralException ge)
				{
					ExceptionHelp.ReThrowException(this, "get SafetySigNameFilter", ge);
				}
				catch (Exception e)
				{
					ExceptionHelp.GenerateException(this, "get SafetySigNameFilter", e);
				}
				return safetySig;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Stores the text exactly as passed; no number check is made, and an empty value will be
		/// replaced by "100" on the next FilterLimit read.
		/// </summary>
		public void SetAndStoreFilterLimit(string no)
		{
			try
			{
				_setAndStoreFilterLimit(no);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreFilterLimit", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreFilterLimit", e);
			}
		}
		/// <summary>
		/// Writes and saves at once; there is no null check here, so a null argument is passed
		/// straight on to SetProperty.
		/// </summary>
		public void SetAndStoreNameFilter(string name)
		{
			try
			{
				_setAndStoreNameFilter(name);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreNameFilter", e);
			}
		}
		public void SetAndStoreCategoryFilter(string category)
		{
			try
			{
				_setAndStoreCategoryFilter(category);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreCategoryFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreCategoryFilter", e);
			}
		}
		/// <summary>
		/// A VirtualFilter value other than All, ShowVirtual or ShowNonVirtual sets nothing, though
		/// the helper still calls StoreSettings.
		/// </summary>
		public void SetAndStoreVirtualSetting(VirtualFilter selection)
		{
			try
			{
				_setAndStoreVirtualSetting(selection);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreVirtualSetting", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreVirtualSetting", e);
			}
		}
		/// <summary>
		/// Each public setter adds a second catch layer naming the public method, on top of the one
		/// in its private helper.
		/// </summary>
		public void SetAndStoreAliasNameFilter(string aliasName)
		{
			try
			{
				_setAndStoreAliasNameFilter(aliasName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreAliasNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreAliasNameFilter", e);
			}
		}
		/// <summary>
		/// Passes the text to the helper that writes the key held in _SIMULATEDFILTER and saves it.
		/// </summary>
		public void SetAndStoreSimulateddNameFilter(string simulatedName)
		{
			try
			{
				_setAndStoreSimulateddNameFilter(simulatedName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreSimulateddNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreSimulateddNameFilter", e);
			}
		}
		/// <summary>
		/// Saved text is what DigInputNameFilter returns on its next read.
		/// </summary>
		public void SetAndStoreDigInNameFilter(string digInName)
		{
			try
			{
				_setAndStoreDigInNameFilter(digInName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreDigInNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreDigInNameFilter", e);
			}
		}
		public void SetAndStoreDigOutNameFilter(string digOutName)
		{
			try
			{
				_setAndStoreDigOutNameFilter(digOutName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreDigOutNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreDigOutNameFilter", e);
			}
		}
		/// <summary>
		/// Writes the analog input key and saves; no validation of the text is done.
		/// </summary>
		public void SetAndStoreAnalogInNameFilter(string anInName)
		{
			try
			{
				_setAndStoreAnalogInNameFilter(anInName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreAnalogInNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreAnalogInNameFilter", e);
			}
		}
		public void SetAndStoreAnalogOutNameFilter(string anOutName)
		{
			try
			{
				_setAndStoreAnalogOutNameFilter(anOutName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreAnalogOutNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreAnalogOutNameFilter", e);
			}
		}
		/// <summary>
		/// Writes the group input key and saves at once.
		/// </summary>
		public void SetAndStoreGroupInNameFilter(string grpInName)
		{
			try
			{
				_setAndStoreGroupInNameFilter(grpInName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreGroupInNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreGroupInNameFilter", e);
			}
		}
		public void SetAndStoreGroupOutNameFilter(string grpOutName)
		{
			try
			{
				_setAndStoreGroupOutNameFilter(grpOutName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreGroupOutNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreGroupOutNameFilter", e);
			}
		}
		/// <summary>
		/// Writes the key held in _MOSTCOMMONFILTER and saves at once.
		/// </summary>
		public void SetAndStoreCommonNameFilter(string commonName)
		{
			try
			{
				_setAndStoreCommonNameFilter(commonName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreCommonNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreCommonNameFilter", e);
			}
		}
		/// <summary>
		/// Writes the safety signal key and saves at once; CommonNameFilter and the other name
		/// filters are unaffected.
		/// </summary>
		public void SetAndStoreSafetySigNameFilter(string safetySigName)
		{
			try
			{
				_setAndStoreSafetySigNameFilter(safetySigName);
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "SetAndStoreSafetySigNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "SetAndStoreSafetySigNameFilter", e);
			}
		}
		/// <summary>
		/// StoreSettings must follow SetProperty for the new value to be saved; because each helper
		/// saves on its own, changing several filters causes several stores. Also called by
		/// FilterLimit to create the "100" default.
		/// </summary>
		private void _setAndStoreFilterLimit(string no)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER , _IOFILTERVALUE, no);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				// The source label passed here is a fixed string, not this object, unlike in the
				// public members.
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreFilterLimit", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreFilterLimit", e);
			}
		}
		/// <summary>
		/// Also called by the NameFilter getter to create its empty default, so a read can lead
		/// here.
		/// </summary>
		private void _setAndStoreNameFilter(string name)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _IONAMEFILTER, name);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreNameFilter", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreCategoryFilter and by the CategoryFilter getter when the key is
		/// missing.
		/// </summary>
		private void _setAndStoreCategoryFilter(string category)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _IOCATEGORYFILTER, category);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreCategoryFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreCategoryFilter", e);
			}
		}
		/// <summary>
		/// Turns the enum into the exact text the VirtualSetting getter matches; StoreSettings runs
		/// after the switch whether or not a case matched.
		/// </summary>
		private void _setAndStoreVirtualSetting(VirtualFilter vf)
		{
			try
			{
				switch (vf)
				{
					case VirtualFilter.All:
						_fpSys.SetProperty(_IOFILTER, _IOVIRTUALFILTER, "All");
						break;
					case VirtualFilter.ShowVirtual:
						_fpSys.SetProperty(_IOFILTER, _IOVIRTUALFILTER, "ShowVirtual");
						break;
					case VirtualFilter.ShowNonVirtual:
						_fpSys.SetProperty(_IOFILTER, _IOVIRTUALFILTER, "ShowNonVirtual");
						break;
				}
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreVirtualSetting", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreVirtualSetting", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreAliasNameFilter and by AliasIONameFilter to create its default.
		/// </summary>
		private void _setAndStoreAliasNameFilter(string aliasName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _ALIASFILTER, aliasName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreAliasNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreAliasNameFilter", e);
			}
		}
		/// <summary>
		/// Writes the key held in _SIMULATEDFILTER; called by the public setter and by
		/// SimulatedIONameFilter for its default.
		/// </summary>
		private void _setAndStoreSimulateddNameFilter(string simulatedName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _SIMULATEDFILTER, simulatedName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreSimulateddNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreSimulateddNameFilter", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreDigInNameFilter and by DigInputNameFilter when its key is missing.
		/// </summary>
		private void _setAndStoreDigInNameFilter(string DigInName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _DIFILTER, DigInName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreDigInNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreDigInNameFilter", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreDigOutNameFilter and by DigOutNameFilter for its default.
		/// </summary>
		private void _setAndStoreDigOutNameFilter(string DigOutName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _DOFILTER, DigOutName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreDigOutNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreDigOutNameFilter", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreAnalogInNameFilter and by AnaInputNameFilter for its default.
		/// </summary>
		private void _setAndStoreAnalogInNameFilter(string AnalogInName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _AIFILTER, AnalogInName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreAnalogInNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreAnalogInNameFilter", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreAnalogOutNameFilter and by AnaOutNameFilter for its default.
		/// </summary>
		private void _setAndStoreAnalogOutNameFilter(string AnalogOutName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _AOFILTER, AnalogOutName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreAnalogOutNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreAnalogOutNameFilter", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreGroupInNameFilter and by GrpInputNameFilter for its default.
		/// </summary>
		private void _setAndStoreGroupInNameFilter(string GrpInName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _GRPIFILTER, GrpInName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreGroupInNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreGroupInNameFilter", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreGroupOutNameFilter and by GrpOutNameFilter for its default.
		/// </summary>
		private void _setAndStoreGroupOutNameFilter(string GrpOutName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _GRPOFILTER, GrpOutName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreGroupOutNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreGroupOutNameFilter", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreCommonNameFilter and by CommonNameFilter for its default.
		/// </summary>
		private void _setAndStoreCommonNameFilter(string CommonName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _MOSTCOMMONFILTER, CommonName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreCommonNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreCommonNameFilter", e);
			}
		}
		/// <summary>
		/// Called by SetAndStoreSafetySigNameFilter and by SafetySigNameFilter for its default.
		/// </summary>
		private void _setAndStoreSafetySigNameFilter(string SafetySigName)
		{
			try
			{
				_fpSys.SetProperty(_IOFILTER, _SAFETYFILTER, SafetySigName);
				_fpSys.StoreSettings();
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException("FPAppSysSettings.cs", "_setAndStoreSafetySigNameFilter", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException("FPAppSysSettings.cs", "_setAndStoreSafetySigNameFilter", e);
			}
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Only drops the reference to the shared settings object and stores nothing; since every
		/// setter saves at once, no change is left waiting here.
		/// </summary>
		public void Dispose()
		{
			try
			{
				// After this, every property and method dereferences a null _fpSys, which falls
				// into the generic catch and is passed to GenerateException.
				_fpSys = null;
			}
			catch (GeneralException ge)
			{
				ExceptionHelp.ReThrowException(this, "Dispose", ge);
			}
			catch (Exception e)
			{
				ExceptionHelp.GenerateException(this, "Dispose", e);
			}
		}
		#endregion
	}
}
