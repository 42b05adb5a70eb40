/*
 * Checks how TpsFPSystemSettings builds its store. On a first start, legacy FPSystem.xml and
 * progKeys.xml in HOME are taken into the store and then deleted. A named user falls back to the
 * shared store for missing keys and shadows it for its own. Compact files and empty elements lose
 * no settings. Ids from FPSystemDefault.xml beside the assembly merge with stored values without
 * overriding them. Each case is checked again after NewStart so that values are read back from the
 * files.
 */
using System.IO;
using DRAVEVIO.Robotics.Tps.Settings;
using Xunit;

namespace DRAVEVIO.Robotics.Tps.Tests
{
    public class StoreTests : SettingsTest
    {
        [Fact]
        public void FirstStartMigratesLegacyHomeFiles()
        {
            // Legacy layout: UASViewLevel carries value and textID, and each APPLICATIONDATA
            // section holds DATA property/value pairs.
            File.WriteAllText(Path.Combine(Home, "FPSystem.xml"),
                "<FPSystem>\n  <UASViewLevel value=\"Grey\" textID=\"%VIEW%\" />\n" +
                "  <APPLICATIONDATA id=\"DefaultPath\">\n    <DATA property=\"RapidPrograms\" value=\"/hd/progs\" />\n  </APPLICATIONDATA>\n</FPSystem>");
            File.WriteAllText(Path.Combine(Home, "progKeys.xml"),
                "<ProgrammableKeys>\n  <key name=\"1\" type=\"Output\" allowInAuto=\"true\" target=\"do1\" />\n</ProgrammableKeys>");

            // Building the shared store, with an empty user name, on a first start takes in both
            // legacy files.
            TpsFPSystemSettings store = new TpsFPSystemSettings(string.Empty);
            // value maps to key level and textID to key text, both under section UASViewLevel.
            Assert.Equal("Grey", store.GetProperty("UASViewLevel", "level"));
            Assert.Equal("%VIEW%", store.GetProperty("UASViewLevel", "text"));
            Assert.Equal("/hd/progs", store.GetProperty("DefaultPath", "RapidPrograms"));
            // Each programmable key named N becomes section "Programmable N", with its attributes
            // as keys.
            Assert.Equal("Output", store.GetProperty("Programmable 1", "type"));
            // Once both legacy files are gone, the lookups after NewStart show that the values now
            // live in the store itself.
            Assert.False(File.Exists(Path.Combine(Home, "FPSystem.xml")));
            Assert.False(File.Exists(Path.Combine(Home, "progKeys.xml")));

            NewStart();
            store = new TpsFPSystemSettings(string.Empty);
            Assert.Equal("Grey", store.GetProperty("UASViewLevel", "level"));
            Assert.Equal("do1", store.GetProperty("Programmable 1", "target"));
            Assert.Equal("/hd/progs", new FPDefPathSysSettings().RapidProgramsPath);
        }

        [Fact]
        public void UserFallsBackToDefaultAndBothSurviveNewStart()
        {
            TpsFPSystemSettings all = new TpsFPSystemSettings(string.Empty);
            TpsFPSystemSettings alice = new TpsFPSystemSettings("alice");
            all.SetProperty("Panel", "colour", "blue");
            all.SetProperty("Panel", "size", "large");
            // A key missing for alice falls back to the shared store; a key missing from both
            // gives null.
            Assert.Equal("blue", alice.GetProperty("Panel", "colour"));
            Assert.Null(alice.GetProperty("Panel", "unknown"));

            alice.SetProperty("Panel", "colour", "red");
            // The layout is stored as XML markup, and the plain property written after it checks
            // that reading continues past that markup.
            alice.SetProperty("Panel", "layout", "<grid rows=\"2\"><cell /></grid>", TpsFPSystemSettingsType.XMLData);
            alice.SetProperty("Panel", "note", "after the layout");
            Assert.Equal("red", alice.GetProperty("Panel", "colour"));
            Assert.Equal("blue", all.GetProperty("Panel", "colour"));
            // StoreSettings is called on alice's store only, yet the shared values set earlier are
            // also expected after NewStart.
            alice.StoreSettings();

            NewStart();
            all = new TpsFPSystemSettings(string.Empty);
            alice = new TpsFPSystemSettings("alice");
            Assert.Equal("blue", all.GetProperty("Panel", "colour"));
            Assert.Equal("red", alice.GetProperty("Panel", "colour"));
            Assert.Equal("large", alice.GetProperty("Panel", "size"));
            Assert.Equal("<grid rows=\"2\"><cell /></grid>", alice.GetProperty("Panel", "layout"));
            Assert.Equal("after the layout", alice.GetProperty("Panel", "note"));
            // The layout was set only for alice, so the shared store has none.
            Assert.Null(all.GetProperty("Panel", "layout"));
        }

        [Fact]
        public void CompactFilesAndEmptyElementsLoseNoSettings()
        {
            // Compact legacy files: an empty APPLICATIONDATA, and Note elements that are neither
            // DATA nor key.
            File.WriteAllText(Path.Combine(Home, "FPSystem.xml"), "<FPSystem><APPLICATIONDATA id=\"Empty\"/><APPLICATIONDATA id=\"DefaultPath\">" +
                "<Note/><DATA property=\"RapidPrograms\" value=\"/hd/progs\"/></APPLICATIONDATA></FPSystem>");
            File.WriteAllText(Path.Combine(Home, "progKeys.xml"), "<ProgrammableKeys><Note/><key name=\"1\" type=\"Output\"/></ProgrammableKeys>");
            // A store already in Internal in FP/USER/DATA/PROP form, with the shared user named
            // empty. PROP x holds child markup, DATA None is empty and bob has no data.
            File.WriteAllText(Path.Combine(Internal, "FPSystem.xml"), "<FP><Note/><USER name=\"\"><DATA id=\"Raw\"><PROP name=\"x\"><a>1</a></PROP>" +
                "<PROP name=\"y\" value=\"2\"/></DATA><DATA id=\"None\"/><DATA id=\"Next\"><Note/><PROP name=\"z\" value=\"3\"/></DATA></USER>" +
                "<USER name=\"bob\"/><USER name=\"alice\"><DATA id=\"Panel\"><PROP name=\"colour\" value=\"red\"/></DATA></USER></FP>");

            TpsFPSystemSettings store = new TpsFPSystemSettings(string.Empty);
            Assert.Equal("/hd/progs", store.GetProperty("DefaultPath", "RapidPrograms"));
            Assert.Equal("Output", store.GetProperty("Programmable 1", "type"));
            // A PROP without a value attribute gives its inner markup.
            Assert.Equal("<a>1</a>", store.GetProperty("Raw", "x"));
            Assert.Equal("2", store.GetProperty("Raw", "y"));
            Assert.Equal("3", store.GetProperty("Next", "z"));
            // alice's value comes from the Internal file and sits alongside the values taken from
            // the legacy files.
            Assert.Equal("red", new TpsFPSystemSettings("alice").GetProperty("Panel", "colour"));

            // The merged store now holds the empty ids as empty DATA elements.
            NewStart();
            store = new TpsFPSystemSettings(string.Empty);
            Assert.Equal("/hd/progs", store.GetProperty("DefaultPath", "RapidPrograms"));
            Assert.Equal("3", store.GetProperty("Next", "z"));
            Assert.Equal("red", new TpsFPSystemSettings("alice").GetProperty("Panel", "colour"));
        }

        [Fact]
        public void DefaultFileIdsMergeWithStoredOnes()
        {
            // FPSystemDefault.xml sits beside the settings assembly; the test rewrites it and
            // restores it in finally.
            string defaults = Path.Combine(Path.GetDirectoryName(typeof(TpsFPSystemSettings).Assembly.Location), "FPSystemDefault.xml");
            string original = File.ReadAllText(defaults);
            try
            {
                File.WriteAllText(defaults, "<FPSystem>\n  <UASViewLevel value=\"Msg\" />\n  <APPLICATIONDATA id=\"DefaultPath\">\n" +
                    "    <DATA property=\"BackupRestore\" value=\"/bk/default\" />\n  </APPLICATIONDATA>\n</FPSystem>");
                // The HOME file sets only UASViewLevel, so the backup default path can only come
                // from the defaults file.
                File.WriteAllText(Path.Combine(Home, "FPSystem.xml"), "<FPSystem><UASViewLevel value=\"Hide\" /></FPSystem>");
                FPBackRestoreSysSettings backup = new FPBackRestoreSysSettings();
                Assert.Equal("/bk/default", backup.DefaultPath);
                backup.SetAndStoreLastPath("/tmp/bk1");

                NewStart();
                backup = new FPBackRestoreSysSettings();
                Assert.Equal("/tmp/bk1", backup.LastPath);
                Assert.Equal("/bk/default", backup.DefaultPath);
                // The user's own default path is stored before the defaults file changes.
                new FPDefPathSysSettings().SetAndStoreBackupRestoreDefPath("/mine");

                File.WriteAllText(defaults, "<FPSystem><UASViewLevel value=\"Grey\" textID=\"%VIEW%\" /><APPLICATIONDATA id=\"DefaultPath\">" +
                    "<DATA property=\"BackupRestore\" value=\"/bk/default\" /><DATA property=\"Configuration\" value=\"/cfg/default\" />" +
                    "</APPLICATIONDATA></FPSystem>");
                // With the defaults now also holding a Configuration path and a textID, this start
                // must keep /mine and Hide and add the two new values.
                NewStart();
                TpsFPSystemSettings store = new TpsFPSystemSettings(string.Empty);
                Assert.Equal("/mine", new FPBackRestoreSysSettings().DefaultPath);
                Assert.Equal("/cfg/default", new FPDefPathSysSettings().ConfigurationPath);
                Assert.Equal("Hide", store.GetProperty("UASViewLevel", "level"));
                Assert.Equal("%VIEW%", store.GetProperty("UASViewLevel", "text"));
            }
            finally
            {
                // Restores the defaults file even when an assertion threw, so later tests see the
                // original.
                File.WriteAllText(defaults, original);
            }
        }
    }
}
