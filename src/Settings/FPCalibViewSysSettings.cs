/*
 * Gives the calibration view two settings: a default configuration path read from an
 * FPDefPathSysSettings, and the last folder used when loading motor calibration files, kept under
 * the "Calibration view" group of a TpsFPSystemSettings store. Both helpers are created together
 * in the constructor, used by the properties, and cleared by Dispose. Every member sends a
 * GeneralException to ExceptionHelp.ReThrowException and any other exception to
 * ExceptionHelp.GenerateException, tagged with the member's name.
 */
using System;

namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
    /// Representation of FlexPendant Calibration View settings.
    /// </summary>
    public class FPCalibViewSysSettings : IDisposable
    {
        /// <summary>
        /// Group and key under which the last load path is read and written; the getter and the
        /// setter must use the same pair.
        /// </summary>
        private const string _CALIBRATIONVIEW = "Calibration view";
        private const string _LMC_LASTPATH = "Load Motor Calib path";

        /// <summary>
        /// Store for the last load path; Dispose only drops this reference and does not dispose it.
        /// </summary>
        private TpsFPSystemSettings _fpSys;
        private FPDefPathSysSettings _defPath;

        /// <summary>
        /// Constructs an object for accessing FlexPendant sub-system Calibration View files with settings.
        /// </summary>
        public FPCalibViewSysSettings()
        {
            try
            {
                _fpSys = new TpsFPSystemSettings(String.Empty);
                // If this constructor call fails, _fpSys is already assigned and _defPath stays
                // null.
                _defPath = new FPDefPathSysSettings();
            }
            catch(DRAVEVIO.Robotics.Dcl.GeneralException gex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "FPCalibViewSysSettings", gex);
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "FPCalibViewSysSettings", e);
            }
        }

        /// <summary>
        /// Gets the default configuration path.
        /// </summary>
        public String DefaultPath
        {
            get
            {
                try
                {
                    return _defPath.ConfigurationPath;
                }
                catch (DRAVEVIO.Robotics.Dcl.GeneralException gex)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "get DefaultPath", gex);
                }
                catch (Exception e)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "get DefaultPath", e);
                }
                // Reached only if one of the exception helpers returns instead of throwing.
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets/Sets the last path of the Load Motor Calibration files dialog
        /// </summary>
        public String LoadMotorCalibLastPath
        {
            get
            {
                String retval = null;
                try
                {
                    retval = _fpSys.GetProperty(_CALIBRATIONVIEW, _LMC_LASTPATH);
                    // A missing key is seeded with an empty string in the store, so callers get ""
                    // rather than null; this path calls SetProperty without StoreSettings.
                    if (retval == null)
                    {
                        _fpSys.SetProperty(_CALIBRATIONVIEW, _LMC_LASTPATH, String.Empty);
                        retval = String.Empty;
                    }
                }
                catch (DRAVEVIO.Robotics.Dcl.GeneralException gex)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "get LoadMotorCalibLastPath", gex);
                }
                catch (Exception e)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "get LoadMotorCalibLastPath", e);
                }
                // Stays null if GetProperty threw and the helper returned.
                return retval;
            }
            set
            {
                try
                {
                    _fpSys.SetProperty(_CALIBRATIONVIEW, _LMC_LASTPATH, value);
                    // Persisted right away, so each assignment writes the settings.
                    _fpSys.StoreSettings();
                }
                catch (DRAVEVIO.Robotics.Dcl.GeneralException gex)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "set LoadMotorCalibLastPath", gex);
                }
                catch (Exception e)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "set LoadMotorCalibLastPath", e);
                }
            }
        }

        /// <summary>
        /// Disposes the default path settings and releases the system settings.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_defPath != null)
                {
                    _defPath.Dispose();
                }
                _defPath = null;
                // After this, a property access dereferences a null field, and the resulting
                // NullReferenceException goes through GenerateException.
                _fpSys = null;
            }
            catch (DRAVEVIO.Robotics.Dcl.GeneralException gex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "Dispose", gex);
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "Dispose", e);
            }
        }
    }
}
