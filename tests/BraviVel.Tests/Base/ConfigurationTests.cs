/*
 * Tests that IniFiles stores typed values in a temporary INI file and reads them back through a
 * second instance, including Chinese section, key and value text, a key looked up in other letter
 * case, and a missing key that yields its default. A second test checks that SoftConfiguration's
 * ProcessDecoder setting ends up in its own INI file.
 */
using System;
using System.IO;
using Soft.Configuration;
using Xunit;

namespace BraviVel.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void IniFilesWritesAndReadsTypedValuesAndAMissingKeyYieldsItsDefault()
        {
            // A Guid-named file in the temp folder keeps runs apart; the finally deletes it even
            // when an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            try
            {
                var ini = new IniFiles(file);
                ini.WriteInteger("Global", "Port", 7077);
                ini.WriteBool("Global", "Audio", true);
                ini.WriteString("视频", "路径", "D:\\录像 1");

                var again = new IniFiles(file);
                Assert.Equal(7077, again.ReadInteger("Global", "Port", 0));
                // a key stored in other letter case is found, not overwritten with the default
                Assert.Equal(7077, again.ReadInteger("Global", "port", 0));
                Assert.True(again.ReadBool("Global", "Audio", false));
                Assert.Equal("D:\\录像 1", again.ReadString("视频", "路径", ""));
                Assert.Equal(2.5, again.ReadDouble("Global", "Missing", 2.5));
                // the missing key was written with its default, beside the others
                Assert.Contains("Missing=2.5", File.ReadAllText(file));
                Assert.True(again.KeyExist("Global", "Port"));
                // The key exists under Global, so this shows lookups are per section.
                Assert.False(again.KeyExist("APE", "Port"));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void SoftConfigurationKeepsItsSettingsInItsIniFile()
        {
            // The setting is flipped, then restored to leave the shared configuration as found;
            // the file check runs after restoring, so it expects the old value, e.g.
            // "ProcessDecoder=False" when old was false.
            bool old = SoftConfiguration.GetProcessDecoder();
            SoftConfiguration.SetProcessDecoder(!old);
            Assert.Equal(!old, SoftConfiguration.GetProcessDecoder());
            SoftConfiguration.SetProcessDecoder(old);
            Assert.Contains("ProcessDecoder=" + old, File.ReadAllText(SoftConfiguration.IniFile.FullFileName));
        }
    }
}
