using System;
using System.IO;
using System.Reflection;
using DRAVEVIO.Robotics.Tps.Settings;
using Xunit;

// The settings store is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVEVIO.Robotics.Tps.Tests
{
    /// <summary>
    /// Points HOME and INTERNAL at new temporary folders and starts each test with no store.
    /// </summary>
    public abstract class SettingsTest : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "tps-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldHome = Environment.GetEnvironmentVariable("HOME");
        protected readonly string Home;
        protected readonly string Internal;

        protected SettingsTest()
        {
            Home = Directory.CreateDirectory(Path.Combine(_root, "home")).FullName;
            Internal = Directory.CreateDirectory(Path.Combine(_root, "internal")).FullName;
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("INTERNAL", Internal);
            NewStart();
        }

        /// <summary>
        /// Clears the process's store, so that the next construction reads the files again.
        /// </summary>
        protected static void NewStart()
        {
            typeof(TpsFPSystemSettings).GetField("_systemSettingsData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            NewStart();
            Environment.SetEnvironmentVariable("HOME", _oldHome);
            Directory.Delete(_root, true);
        }
    }
}
