using System;
using System.Collections.Generic;
using System.Text;

namespace DRAVEVIO.Robotics.Tps.Settings
{
    /// <summary>
    /// FlexPendant QuickSet system settings
    /// </summary>
    public class FPQuickSetSysSettings : IDisposable
    {
        private const string _QUICKSET = "QuickSet";
        private const string _MECHUNITLIST = "MechUnitPanelList";
        private const string _INCREMENTTOGGLE = "IncrementToggle";
        /// <summary>
        /// Shared settings store for the QuickSet section; created once in the constructor and
        /// cleared by Dispose, after which every member fails.
        /// </summary>
        private TpsFPSystemSettings _fpSysSettings;
        /// <summary>
        /// Cache of the last value read or written, so the setter can skip a store when nothing
        /// changes. String.Empty means "not read yet", and null can also appear if the store has no
        /// entry.
        /// </summary>
        private string latestReadIncrement = String.Empty;

        /// <summary>
        /// Constructs an object for accessing FlexPendant sub-system "QuickSet" files with settings.
        /// </summary>
        public FPQuickSetSysSettings()
        {
            try
            {
                // An empty argument is passed here, as in the other settings classes that share
                // this store.
                _fpSysSettings = new TpsFPSystemSettings(String.Empty);
            }
            catch (DRAVEVIO.Robotics.Dcl.GeneralException gex)
            {
                // Library exceptions are rethrown and any other exception is wrapped. Construction
                // therefore fails loudly instead of leaving a half-built object.
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "FPQuickSetSysSettings", gex);
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "FPQuickSetSysSettings", e);
            }
        }

        /// <summary>
        /// Gets/Sets the incremental mode in the FlexPendant  sub-system "QuickSet"
        /// </summary>
        public DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType Incremental
        {
            get
            {
                // Small is the fallback when reading throws, because the handlers below swallow
                // the exception and this value is still returned.
                DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType retval =
                    DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType.Small;
                try
                {

                    // The raw text is cached before it is parsed. An unknown string such as "Tiny"
                    // is still cached even though Small is returned.
                    latestReadIncrement = _fpSysSettings.GetProperty(_QUICKSET, _INCREMENTTOGGLE);
                    if (latestReadIncrement != null)
                    {
                        // Matching is exact and case sensitive, so "small" falls through to the
                        // default branch.
                        switch (latestReadIncrement)
                        {
                            case "Small":
                                retval = DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType.Small;
                                break;
                            case "Medium":
                                retval = DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType.Medium;
                                break;
                            case "Large":
                                retval = DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType.Large;
                                break;
                            case "User":
                                retval = DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType.User;
                                break;
                            default:
                                retval = DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType.Small;
                                break;
                        }
                    }
                    else
                    {
                        // No value stored yet: store the default in the settings file.
                        retval = DRAVEVIO.Robotics.Controllers.MotionDomain.IncrementalModeType.Small;
                        // The first read writes the default back and persists it. A getter call
                        // can therefore change the settings file.
                        _fpSysSettings.SetProperty(_QUICKSET, _INCREMENTTOGGLE, retval.ToString());
                        _fpSysSettings.StoreSettings();
                        latestReadIncrement = retval.ToString();
                    }
                }
                catch (DRAVEVIO.Robotics.Dcl.GeneralException dex)
                {
                    // Unlike the constructor, get and set only handle exceptions. Callers receive
                    // the default or find nothing stored, and no exception reaches them.
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "get Incremental", dex);
                }
                catch (Exception e)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "get Incremental", e);
                }
                return retval;
            }
            set
            {
                try
                {
                    // Lazy read, used when the setter runs before any get. If the store has no
                    // entry, the cache becomes null and the comparison below then differs, so the
                    // value is written.
                    if (latestReadIncrement == String.Empty)
                    {
                        latestReadIncrement = _fpSysSettings.GetProperty(_QUICKSET, _INCREMENTTOGGLE);
                    }
                    // The enum name is compared ordinally with the cached text. A store happens
                    // only on a real change, for example Small to Large.
                    if (String.Compare(value.ToString(), latestReadIncrement) != 0)
                    {
                        _fpSysSettings.SetProperty(_QUICKSET, _INCREMENTTOGGLE, value.ToString());
                        _fpSysSettings.StoreSettings();
                        // The cache is updated only after StoreSettings returns. A failed store
                        // leaves the old value, so the next set tries again.
                        latestReadIncrement = value.ToString();
                    }
                }
                catch (DRAVEVIO.Robotics.Dcl.GeneralException dex)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "set Incremental", dex);
                }
                catch (Exception e)
                {
                    DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "set Incremental", e);
                }
            }
        }


        /// <summary>
        /// Reads a string array containing a textual representation of the selected Motion Units in the panel.
        /// </summary>
        /// <param name="expectedNumberOfUnits">The number of expected mechanical units included in the string array.</param>
        /// <param name="mechUnitList">Out string array with the textual representation of the mechanical units, e.g. {"ROB_1","EM1"}</param>
        /// <returns>Returns "true" if the number of expectedNumberOfUnits is equal to the number of mechanical units loaded in the string array. Returns "false" otherwise.</returns>
        public Boolean GetMechUnitPanelList(int expectedNumberOfUnits, out String[] mechUnitList)
        {
            // The array is allocated before any read. On a false return the caller gets an array
            // of this size filled with nulls, or partly filled only if the count matches. A
            // negative count throws here, outside the try.
            mechUnitList = new String[expectedNumberOfUnits];
            try
            {
                String unitList = _fpSysSettings.GetProperty(_QUICKSET, _MECHUNITLIST);
                if (unitList != null)
                {
                    // The stored form is " ROB_1, EM1". The split gives " ROB_1" and " EM1", and
                    // each element is trimmed below.
                    String[] unitArray = unitList.Split(",".ToCharArray());
                    // A count mismatch fails without copying anything. For example, three stored
                    // units against an expected two returns false.
                    if (unitArray.Length != mechUnitList.Length)
                    {
                        return false;
                    }
                    for (int i = 0; i < mechUnitList.Length; i++)
                    {
                        mechUnitList[i] = unitArray[i].Trim();
                    }
                    return true;
                }
            }
            catch (DRAVEVIO.Robotics.Dcl.GeneralException dex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "GetMechUnitPanelList", dex);
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "GetMechUnitPanelList", e);
            }
            // Reached when no list has been stored yet, and also after a handled exception.
            return false;
        }

        /// <summary>
        /// Sets the name of the mechanical units to be stored in the FlexPendant quickset sub-system directory.
        /// Looks like "ROB_1, ROB_2". This string is used to indicate to FlexPendant which Units are to be included in the panels.
        /// Connect to the FlexPendant prior to using the settings in PanelDialogs. New settings are not taken into account
        /// until a new session to the FlexPendant is called.
        /// </summary>
        /// <param name="mechUnitList"></param>
        public void StoreMechUnitPanelList(String[] mechUnitList)
        {
            try
            {
                StringBuilder mBuilder = new StringBuilder();
                foreach (String s in mechUnitList)
                {
                    // The element format is a leading space, then the name, then a comma.
                    // {"ROB_1","EM1"} builds " ROB_1, EM1," and the trailing comma is removed
                    // next.
                    mBuilder.Append(" ");
                    mBuilder.Append(s);
                    mBuilder.Append(",");
                }
                // With an empty array the length is 0, so this Remove throws. The exception is
                // wrapped by the handler below and nothing is stored.
                mBuilder.Remove(mBuilder.Length - 1, 1);
                // The string keeps its leading space; GetMechUnitPanelList trims it when reading.
                _fpSysSettings.SetProperty(_QUICKSET, _MECHUNITLIST, mBuilder.ToString());
                _fpSysSettings.StoreSettings();

            }
            catch (DRAVEVIO.Robotics.Dcl.GeneralException dex)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "StoreMechUnitPanelList", dex);
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "StoreMechUnitPanelList", e);
            }
        }

        /// <summary>
        /// Releases the reference to the system settings.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Only the reference is dropped. The shared store is not disposed here, because
                // other settings objects may also use one.
                _fpSysSettings = null;
            }
            catch (Exception e)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "Dispose", e);
            }
        }
    }
}
