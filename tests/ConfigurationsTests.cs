using DRAVEVIO.Robotics.Tps.Example;
using DRAVEVIO.Robotics.Tps.Settings;
using Xunit;

namespace DRAVEVIO.Robotics.Tps.Tests
{
    public class ConfigurationsTests : SettingsTest
    {
        [Fact]
        public void UsersAreWrittenAndReadBack()
        {
            IOConfig config = new IOConfig();
            TpsFPConfigurationsXML conf = new TpsFPConfigurationsXML(config);
            Assert.Null(conf.GetConfiguration("alice", "IO"));
            config.Value = "A1";
            conf.WriteConfiguration("alice");
            config.Value = "B1";
            conf.WriteConfiguration("bob");
            config.Value = "A2";
            conf.WriteConfiguration("alice");
            Assert.Equal("A2", conf.GetConfiguration("alice", "IO"));
            Assert.Equal("B1", conf.GetConfiguration("bob", "IO"));

            conf = new TpsFPConfigurationsXML(new IOConfig());
            Assert.Equal(Internal + "/FPConfigurations.xml", conf.Url);
            Assert.Equal("A2", conf.GetConfiguration("alice", "IO"));
            Assert.Equal("B1", conf.GetConfiguration("bob", "IO"));
            Assert.Null(conf.GetConfiguration("carol", "IO"));

            conf = new TpsFPConfigurationsXML(config);
            conf.Url = Internal + "/Other.xml";
            config.Value = "C1";
            conf.WriteConfiguration("carol");
            config.Value = "A3";
            conf.WriteConfiguration("alice");
            Assert.Equal("C1", conf.GetConfiguration("carol", "IO"));
            Assert.Equal("A3", conf.GetConfiguration("alice", "IO"));
            Assert.Null(new TpsFPConfigurationsXML(config).GetConfiguration("carol", "IO"));
        }
    }
}
