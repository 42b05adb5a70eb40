/*
 * Keeps two integers for the FlexPendant user interface, the RAPID editor font index and the
 * load-file filter index. They are stored as strings under the "UserSettings" group of one
 * TpsFPSystemSettings store, created in the constructor. Each getter reads the string, seeds a
 * default when the key is absent, and converts it with Convert.ToInt32; each setter writes the
 * value's text and stores the settings at once. Unlike the constructor, the properties hand every
 * exception to ExceptionHelp.HandleException, so when that helper returns, a getter yields its
 * default.
 */
using System;
using DRAVEVIO.Robotics.Tps.Settings;

namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
    /// FlexPendant user system settings
    /// </summary>
    public class FPUserSysSettings : IDisposable
    {
        /// <summary>
        /// Group shared by both keys below; changing it moves both values.
        /// </summary>
        private const string _USERSETTINGS = "UserSettings";
        private const string _FILEFILTERINDEX = "LoadFileFilterIndex";
        private const string _RAPIDTEXT_FONTINDEX = "RapidEditorFontIndex";

        /// <summary>
        /// Null after Dispose; a later property call then fails inside its try block and goes to
        /// HandleException.
        /// </summary>
        private TpsFPSystemSettings _fpSysSettings;

        /// <summary>
        /// Constructs an object for accessing FlexPendant sub-system "user" files with user settings.
        /// </summary>
        public FPUserSysSettings()
        {
            try
            {
                _fpSysSettings = new TpsFPSystemSettings(String.Empty);
            }
            catch (DRAVEVIO.Robotics.Dcl.GeneralException gex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "FPUserSysSettings", gex);
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "FPUserSysSettings", e);
            }
        }

        /// <summary>
        /// Rapid Editor Font Index in the Editor.
        /// </summary>
        public int RapidEditorFontIndex
        {
            get
            {
                // Default 5, returned both when the key is missing and when reading or conversion
                // fails and the handler returns.
                int retval = 5;
                try
                {
                    String val = this._fpSysSettings.GetProperty(_USERSETTINGS, _RAPIDTEXT_FONTINDEX);
                    if (val == null)
                    {
                        // Absent key: "5" is put into the store and used, but StoreSettings is not
                        // called on this path.
                        this._fpSysSettings.SetProperty(_USERSETTINGS, _RAPIDTEXT_FONTINDEX, "5");
                        val = "5";
                    }
                    // A stored value such as "12" gives 12; non-numeric text such as "abc" makes
                    // Convert.ToInt32 throw FormatException, which leaves retval at 5.
                    retval = Convert.ToInt32(val);
                }
                catch (DRAVEVIO.Robotics.Dcl.GeneralException dex)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "get RapidEditorFontIndex", dex);
                }
                catch (Exception e)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "get RapidEditorFontIndex", e);
                }
                return retval;
            }
            set
            {
                try
                {
                    this._fpSysSettings.SetProperty(_USERSETTINGS, _RAPIDTEXT_FONTINDEX, value.ToString());
                    // Written immediately and without a range check, so any int, negative values
                    // included, is stored.
                    this._fpSysSettings.StoreSettings();
                }
                catch (DRAVEVIO.Robotics.Dcl.GeneralException dex)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "set RapidEditorFontIndex", dex);
                }
                catch (Exception e)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "set RapidEditorFontIndex", e);
                }
            }
        }

        /// <summary>
        /// Get/Set load file filter index
        /// </summary>
        public int LoadFileFilterIndex
        {
            get
            {
                // Same pattern as RapidEditorFontIndex with default 1: a missing key puts "1" into
                // the store, and unreadable text returns 1.
                int retval = 1;
                try
                {
                    String val = this._fpSysSettings.GetProperty(_USERSETTINGS, _FILEFILTERINDEX);
                    if (val == null)
                    {
                        this._fpSysSettings.SetProperty(_USERSETTINGS, _FILEFILTERINDEX, "1");
                        val = "1";
                    }
                    retval = Convert.ToInt32(val);
                }
                catch (DRAVEVIO.Robotics.Dcl.GeneralException dex)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "get LoadFileFilterIndex", dex);
                }
                catch (Exception e)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "get LoadFileFilterIndex", e);
                }
                return retval;
            }
            set
            {
                try
                {
                    this._fpSysSettings.SetProperty(_USERSETTINGS, _FILEFILTERINDEX, value.ToString());
                    this._fpSysSettings.StoreSettings();
                }
                catch (DRAVEVIO.Robotics.Dcl.GeneralException dex)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "set LoadFileFilterIndex", dex);
                }
                catch (Exception e)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "set LoadFileFilterIndex", e);
                }
            }
        }

        /// <summary>
        /// Releases the reference to the system settings.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Only the reference is dropped; nothing is disposed.
                _fpSysSettings = null;
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "Dispose", e);
            }
        }
  }
}
