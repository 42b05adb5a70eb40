/*
 * Checks that TpsFPConfigurationsXML keeps one block per user in a shared file. Rewriting a user
 * replaces only that user's entry, a new instance reads from Internal/FPConfigurations.xml, and
 * setting Url moves reads and writes to another file. The second test starts from a hand-written
 * compact file with comments and checks that one rewrite keeps all three users.
 */
using System.IO;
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
            // The Internal folder is new for each test, so nothing is stored yet and the lookup
            // gives null.
            Assert.Null(conf.GetConfiguration("alice", "IO"));
            config.Value = "A1";
            conf.WriteConfiguration("alice");
            config.Value = "B1";
            conf.WriteConfiguration("bob");
            config.Value = "A2";
            // A second write for the same user replaces A1 rather than adding a second entry.
            conf.WriteConfiguration("alice");
            Assert.Equal("A2", conf.GetConfiguration("alice", "IO"));
            Assert.Equal("B1", conf.GetConfiguration("bob", "IO"));

            // A fresh instance built with an empty IOConfig still sees A2 and B1, so the values
            // come from the file.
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
            // An instance on the default file never saw carol, who was written only to Other.xml.
            Assert.Null(new TpsFPConfigurationsXML(config).GetConfiguration("carol", "IO"));
        }

        [Fact]
        public void CompactFileKeepsEveryUser()
        {
            // No whitespace, comments before and between users, and alice in the middle of three.
            File.WriteAllText(Path.Combine(Internal, "FPConfigurations.xml"), "<?xml version=\"1.0\"?><!--c--><FP><USER name=\"bob\"><IO v=\"B\"/></USER>" +
                "<USER name=\"alice\"><IO v=\"A\"/></USER><!--n--><USER name=\"carol\"><IO v=\"C\"/></USER></FP>");
            IOConfig config = new IOConfig();
            TpsFPConfigurationsXML conf = new TpsFPConfigurationsXML(config);
            Assert.Equal("A", conf.GetConfiguration("alice", "IO"));
            config.Value = "A2";
            conf.WriteConfiguration("alice");
            Assert.Equal("B", conf.GetConfiguration("bob", "IO"));
            Assert.Equal("A2", conf.GetConfiguration("alice", "IO"));
            Assert.Equal("C", conf.GetConfiguration("carol", "IO"));
            // Splitting on "<USER" gives one more piece than there are matches: three users give
            // four pieces, hence the minus one.
            Assert.Equal(3, File.ReadAllText(conf.Url).Split("<USER").Length - 1);
        }
    }
}
