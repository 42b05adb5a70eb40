/*
 * Checks each settings class against a fresh store: its default, its setter, and the value read
 * back after NewStart has dropped the process store and forced a reread from the files. Default
 * paths are written through FPDefPathSysSettings and must be seen by the backup, configuration,
 * calibration and editor classes. Last paths, editor flags, quick-set values, user indexes and all
 * IO filters must survive a new start. Some setters persist on their own, while others need an
 * explicit store call.
 */
using DRAVEVIO.Robotics.Controllers.MotionDomain;
using DRAVEVIO.Robotics.Tps.Settings;
using Xunit;

namespace DRAVEVIO.Robotics.Tps.Tests
{
    /// <summary>
    /// Each settings class: its seeded default, its setter, and the stored value after a new start.
    /// </summary>
    public class SettingsClassTests : SettingsTest
    {
        [Fact]
        public void DefaultPathsAreSeenByTheClassesThatUseThem()
        {
            string path;
            FPBackRestoreSysSettings backup = new FPBackRestoreSysSettings();
            FPConfigurationSysSettings configuration = new FPConfigurationSysSettings();
            FPEditorSysSettings editor = new FPEditorSysSettings();
            // With nothing stored the default paths are empty, and each UseDefaultPath variant
            // returns false with an empty path.
            Assert.Equal("", backup.DefaultPath);
            Assert.False(backup.UseDefaultPath(out path));
            Assert.Equal("", path);
            Assert.False(configuration.UseDefaultPath(out path));
            Assert.False(editor.UseProgramDefaultPath(out path));
            Assert.False(editor.UseModuleDefaultPath(out path));
            Assert.Equal("", editor.ModuleDefaultPath);

            FPDefPathSysSettings defPath = new FPDefPathSysSettings();
            // Three paths go through SetAndStore methods; the module path is set by property and
            // then written by StoreDefaultPaths.
            defPath.SetAndStoreBackupRestoreDefPath("/hd/backup");
            defPath.SetAndStoreConfigurationDefPath("/hd/cfg");
            defPath.SetAndStoreRapidProgramsDefPath("/hd/progs");
            defPath.RapidModulePath = "/hd/mods";
            defPath.StoreDefaultPaths();

            // The objects below are built after NewStart, so they must read the paths back from
            // the files rather than from memory.
            NewStart();
            backup = new FPBackRestoreSysSettings();
            editor = new FPEditorSysSettings();
            // Once a backup default path is stored, UseDefaultPath returns true and hands it out.
            Assert.True(backup.UseDefaultPath(out path));
            Assert.Equal("/hd/backup", path);
            Assert.Equal("/hd/cfg", new FPConfigurationSysSettings().DefaultPath);
            // The configuration default path is shared: both FPConfigurationSysSettings and
            // FPCalibViewSysSettings return /hd/cfg.
            Assert.Equal("/hd/cfg", new FPCalibViewSysSettings().DefaultPath);
            Assert.Equal("/hd/progs", editor.ProgramDefaultPath);
            Assert.True(editor.UseModuleDefaultPath(out path));
            Assert.Equal("/hd/mods", path);
        }

        [Fact]
        public void LastPathsAreStored()
        {
            FPBackRestoreSysSettings backup = new FPBackRestoreSysSettings();
            FPConfigurationSysSettings configuration = new FPConfigurationSysSettings();
            FPCalibViewSysSettings calib = new FPCalibViewSysSettings();
            FPChangeInstrSysSettings change = new FPChangeInstrSysSettings();
            // Last paths start empty, and the assignment data type starts as num.
            Assert.Equal("", backup.LastPath);
            Assert.Equal("", configuration.LastPath);
            Assert.Equal("", calib.LoadMotorCalibLastPath);
            Assert.Equal("num", change.LastAssignmentDataType);

            backup.SetAndStoreLastPath("/tmp/bk");
            configuration.SetAndStoreLastPath("/tmp/cfg");
            // Calib and change are set by property with no store call, yet the test expects both
            // values after NewStart.
            calib.LoadMotorCalibLastPath = "/tmp/calib";
            change.LastAssignmentDataType = "robtarget";

            NewStart();
            Assert.Equal("/tmp/bk", new FPBackRestoreSysSettings().LastPath);
            Assert.Equal("/tmp/cfg", new FPConfigurationSysSettings().LastPath);
            Assert.Equal("/tmp/calib", new FPCalibViewSysSettings().LoadMotorCalibLastPath);
            Assert.Equal("robtarget", new FPChangeInstrSysSettings().LastAssignmentDataType);
        }

        [Fact]
        public void EditorSettingsAreStored()
        {
            FPEditorSysSettings editor = new FPEditorSysSettings();
            Assert.Equal("", editor.ProgramPath);
            Assert.Equal("", editor.ModulePath);
            Assert.False(editor.HideDeclarations);
            Assert.True(editor.ShowOnlyServiceRoutinies);

            editor.ProgramPath = "/hd/p";
            editor.ModulePath = "/hd/m";
            // StoreSettings runs after the two paths and before the two flags, yet the flags set
            // afterwards are still expected after NewStart.
            editor.StoreSettings();
            editor.HideDeclarations = true;
            editor.ShowOnlyServiceRoutinies = false;

            NewStart();
            editor = new FPEditorSysSettings();
            Assert.Equal("/hd/p", editor.ProgramPath);
            Assert.Equal("/hd/m", editor.ModulePath);
            Assert.True(editor.HideDeclarations);
            Assert.False(editor.ShowOnlyServiceRoutinies);
        }

        [Fact]
        public void QuickSetAndUserSettingsAreStored()
        {
            FPQuickSetSysSettings quickSet = new FPQuickSetSysSettings();
            FPUserSysSettings user = new FPUserSysSettings();
            string[] units;
            // Defaults: increment Small, no mech unit list, font index 5, load filter index 1.
            Assert.Equal(IncrementalModeType.Small, quickSet.Incremental);
            Assert.False(quickSet.GetMechUnitPanelList(1, out units));
            Assert.Equal(5, user.RapidEditorFontIndex);
            Assert.Equal(1, user.LoadFileFilterIndex);

            quickSet.Incremental = IncrementalModeType.Large;
            // Two units are stored, so only a request for two returns them after NewStart.
            quickSet.StoreMechUnitPanelList(new string[] { "ROB_1", "EM1" });
            user.RapidEditorFontIndex = 7;
            user.LoadFileFilterIndex = 3;

            NewStart();
            quickSet = new FPQuickSetSysSettings();
            user = new FPUserSysSettings();
            Assert.Equal(IncrementalModeType.Large, quickSet.Incremental);
            Assert.True(quickSet.GetMechUnitPanelList(2, out units));
            Assert.Equal(new string[] { "ROB_1", "EM1" }, units);
            Assert.Equal(7, user.RapidEditorFontIndex);
            Assert.Equal(3, user.LoadFileFilterIndex);
        }

        [Fact]
        public void IOFiltersAreStored()
        {
            FPIOFilterSettings filter = new FPIOFilterSettings();
            // Defaults: filter limit 100, empty name filters, and VirtualFilter.All.
            Assert.Equal("100", filter.FilterLimit);
            Assert.Equal("", filter.NameFilter);
            Assert.Equal("", filter.SafetySigNameFilter);
            Assert.Equal(VirtualFilter.All, filter.VirtualSetting);

            filter.SetAndStoreFilterLimit("250");
            filter.SetAndStoreNameFilter("do*");
            filter.SetAndStoreCategoryFilter("cell");
            filter.SetAndStoreVirtualSetting(VirtualFilter.ShowNonVirtual);
            filter.SetAndStoreAliasNameFilter("alias*");
            // The method name stands as written; it fills SimulatedIONameFilter, the fourth value
            // checked below.
            filter.SetAndStoreSimulateddNameFilter("sim*");
            filter.SetAndStoreDigInNameFilter("di*");
            filter.SetAndStoreDigOutNameFilter("do1*");
            filter.SetAndStoreAnalogInNameFilter("ai*");
            filter.SetAndStoreAnalogOutNameFilter("ao*");
            filter.SetAndStoreGroupInNameFilter("gi*");
            filter.SetAndStoreGroupOutNameFilter("go*");
            filter.SetAndStoreCommonNameFilter("common*");
            filter.SetAndStoreSafetySigNameFilter("safe*");

            NewStart();
            filter = new FPIOFilterSettings();
            Assert.Equal("250", filter.FilterLimit);
            Assert.Equal(VirtualFilter.ShowNonVirtual, filter.VirtualSetting);
            // The expected array follows the order of the setters above, which pairs each stored
            // filter with its own property.
            Assert.Equal(
                new string[] { "do*", "cell", "alias*", "sim*", "di*", "do1*", "ai*", "ao*", "gi*", "go*", "common*", "safe*" },
                new string[] { filter.NameFilter, filter.CategoryFilter, filter.AliasIONameFilter, filter.SimulatedIONameFilter,
                    filter.DigInputNameFilter, filter.DigOutNameFilter, filter.AnaInputNameFilter, filter.AnaOutNameFilter,
                    filter.GrpInputNameFilter, filter.GrpOutNameFilter, filter.CommonNameFilter, filter.SafetySigNameFilter });
        }
    }
}
