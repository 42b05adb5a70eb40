/*
 * Checks how the settings classes handle bad input. A refused setter throws GeneralException
 * wrapping ArgumentException and keeps the old value, and an empty mech unit list is refused.
 * Stored text that does not parse reads back as the class default, and the store is rewritten to
 * that default where asserted. A list stored with one count is not returned for another.
 */
using System;
using DRAVEVIO.Robotics.Controllers.MotionDomain;
using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Tps.Settings;
using Xunit;

namespace DRAVEVIO.Robotics.Tps.Tests
{
    /// <summary>
    /// The mistakes that the settings classes check for.
    /// </summary>
    public class MistakeTests : SettingsTest
    {
        [Fact]
        public void RefusedValuesThrowAndKeepTheOldValue()
        {
            FPChangeInstrSysSettings change = new FPChangeInstrSysSettings();
            change.LastAssignmentDataType = "tooldata";
            // The empty string is the refused value; the earlier tooldata must still be there
            // after the throw.
            GeneralException ge = Assert.Throws<GeneralException>(() => change.LastAssignmentDataType = "");
            Assert.IsType<ArgumentException>(ge.InnerException);
            Assert.Equal("tooldata", change.LastAssignmentDataType);

            FPQuickSetSysSettings quickSet = new FPQuickSetSysSettings();
            Assert.Throws<GeneralException>(() => quickSet.StoreMechUnitPanelList(new string[0]));
            string[] units;
            // The refused store left no list, so even a request for zero units returns false.
            Assert.False(quickSet.GetMechUnitPanelList(0, out units));
        }

        [Fact]
        public void StoredTextThatCannotBeReadGivesTheDefault()
        {
            TpsFPSystemSettings store = new TpsFPSystemSettings(string.Empty);
            FPIOFilterSettings filter = new FPIOFilterSettings();
            // An empty limit is taken as the default 100, both in the class and in the shared
            // store under IO Filter.
            filter.SetAndStoreFilterLimit("");
            Assert.Equal("100", filter.FilterLimit);
            Assert.Equal("100", store.GetProperty("IO Filter", "IOFilterLimit"));

            // Text that names no VirtualFilter member reads as All, and the store afterwards holds
            // All.
            store.SetProperty("IO Filter", "IO Virtual filter", "showvirtual");
            Assert.Equal(VirtualFilter.All, filter.VirtualSetting);
            Assert.Equal("All", store.GetProperty("IO Filter", "IO Virtual filter"));

            // An unknown increment name reads as Small and an unparsable font index as 5, each
            // class's default.
            store.SetProperty("QuickSet", "IncrementToggle", "Tiny");
            Assert.Equal(IncrementalModeType.Small, new FPQuickSetSysSettings().Incremental);

            store.SetProperty("UserSettings", "RapidEditorFontIndex", "big");
            Assert.Equal(5, new FPUserSysSettings().RapidEditorFontIndex);
        }

        [Fact]
        public void MechUnitListWithAnotherCountIsRefused()
        {
            FPQuickSetSysSettings quickSet = new FPQuickSetSysSettings();
            quickSet.StoreMechUnitPanelList(new string[] { "ROB_1", "ROB_2", "EM1" });
            string[] units;
            Assert.False(quickSet.GetMechUnitPanelList(2, out units));
            // On a count mismatch the out array still has the requested length, here two nulls.
            Assert.Equal(new string[2], units);
        }
    }
}
