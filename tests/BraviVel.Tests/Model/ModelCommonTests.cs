/*
 * Tests for the BraviVel.Model.Common helpers: the ini-style ConfigManager and CustomConfig, the
 * app.config ConfigHelper, Code encryption, ConfigCom checks, SerializeCom files, CreatorCom type
 * lookup, HardwareIDCom and IniFileCom. Most tests make their own file in the temp folder or the
 * program folder and delete it in a finally block. ConfigHelper is tested in two fresh app domains
 * that share one config file, and each domain hands back its answer as app domain data under
 * "result".
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using BraviVel.Model.Common;
using Xunit;

namespace BraviVel.Tests.Model
{
    public class ModelCommonTests
    {
        /// <summary>
        /// Marked Serializable so BinarySerialize can write it; XmlSerializer needs it public with
        /// a parameterless constructor.
        /// </summary>
        [Serializable]
        public class Clip
        {
            public string Name { get; set; }
            public int Frames { get; set; }
        }

        /// <summary>
        /// A GUID in "N" form (32 hex digits, no dashes) keeps names unique between tests; only the
        /// path is built, no file is created.
        /// </summary>
        private static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), "bvtest-" + Guid.NewGuid().ToString("N") + ext);
        }

        [Fact]
        public void ConfigManagerChangesAndSavesItsFileKeepingCommentsAndEmptyValues()
        {
            string file = TempFile(".ini");
            try
            {
                // UTF-16 text with a Chinese section and value, a blank line, an empty value and a
                // value that holds '=' and '?'; the Url check shows that only the first '=' splits
                // key from value.
                File.WriteAllText(file, "[视频设置]\r\nPath=D:\\录像\r\n\r\nLast=\r\nUrl=http://h/a?b=c\r\n", Encoding.Unicode);
                var config = new ConfigManager(file);
                Assert.Equal("D:\\录像", config["Path"]);
                Assert.Equal("http://h/a?b=c", config["Url"]);
                // "Last=" is a key with an empty value, so its default does not replace it
                Assert.Equal("", config["Last", "E:\\"]);

                // Both the set and the read of the unknown Count with default "5" reach the file:
                // the ReadAllLines check finds Path changed in place, Count=5 appended, and the
                // blank line and empty Last kept.
                config["Path"] = "E:\\out";
                Assert.Equal("5", config["Count", "5"]);

                Assert.Equal(new[] { "[视频设置]", "Path=E:\\out", "", "Last=", "Url=http://h/a?b=c", "Count=5" },
                    File.ReadAllLines(file, Encoding.Unicode));
                // A second instance rereads the file, so the change was saved and not only held in
                // memory.
                Assert.Equal("E:\\out", new ConfigManager(file)["Path"]);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void CustomConfigReadsItsFileInTheProgramsConfigFolder()
        {
            // CustomConfig.CustomModle works on Config/CustomConfig.ini under the program folder,
            // so the folder is made before the file is written.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "CustomConfig.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "IsShowLogo=True\r\n", Encoding.Unicode);
            try
            {
                Assert.Equal("True", CustomConfig.CustomModle["IsShowLogo", true]);
                CustomConfig.CustomModle["CacheFolder", false] = "D:\\cache";
                Assert.Contains("CacheFolder=D:\\cache", File.ReadAllText(file, Encoding.Unicode));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void ConfigManagerThatCouldNotReadItsFileLeavesTheStoredKeys()
        {
            string file = TempFile(".ini");
            File.WriteAllText(file, "a=1\r\nb=2\r\n", Encoding.Unicode);
            try
            {
                ConfigManager config;
                // FileShare.None keeps the constructor from reading the file; the later content
                // check shows that setting c then leaves a and b untouched instead of writing a
                // file with c alone.
                using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    config = new ConfigManager(file);
                config["c"] = "3";
                Assert.Equal("a=1\r\nb=2\r\n", File.ReadAllText(file, Encoding.Unicode));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void ConfigHelperWritesTheAppConfigThatTheNextRunReads()
        {
            // ConfigurationManager caches appSettings for the run (as ConfigHelper's comment says), so the
            // write and the read are two runs here: two app domains on the same config file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            // A minimal config whose appSettings starts empty, so the write run adds the skin key
            // itself.
            File.WriteAllText(file, "<?xml version=\"1.0\"?><configuration><appSettings/></configuration>");
            try
            {
                // One key and a one-entry dictionary answer True, an empty dictionary answers
                // False; the read run then sees the later value "off" both ways and the default
                // "d" for a missing key.
                Assert.Equal("True|True|False", InRun(file, nameof(WriteConfig)));
                Assert.Equal("off|off|d", InRun(file, nameof(ReadConfig)));
            }
            finally { File.Delete(file); }
        }

        private static string InRun(string configFile, string method)
        {
            // The same ApplicationBase lets the new domain load this test assembly;
            // ConfigurationFile points it at the temp config.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile };
            AppDomain run = AppDomain.CreateDomain("run", null, setup);
            try
            {
                // DoCallBack takes a static method with no arguments, looked up by name among
                // private statics; the domain is unloaded in finally so each run starts with
                // nothing cached.
                run.DoCallBack((CrossAppDomainDelegate)Delegate.CreateDelegate(typeof(CrossAppDomainDelegate), typeof(ModelCommonTests).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static)));
                return (string)run.GetData("result");
            }
            finally { AppDomain.Unload(run); }
        }

        private static void WriteConfig()
        {
            AppDomain.CurrentDomain.SetData("result", ConfigHelper.SetConfig("skin", "on") + "|"
                + ConfigHelper.SetConfig(new Dictionary<string, string> { { "skin", "off" } }) + "|"
                + ConfigHelper.SetConfig(new Dictionary<string, string>()));
        }

        private static void ReadConfig()
        {
            AppDomain.CurrentDomain.SetData("result", ConfigHelper.GetConfig("skin") + "|" + ConfigHelper.GetConfig()["skin"] + "|"
                + ConfigHelper.GetConfig("missing", "d"));
        }

        [Fact]
        public void CodeEncryptsToHexAndDecryptsBack()
        {
            // The result must be uppercase hex pairs, differ from DESEncrypt with key "87654321",
            // and come back through Desd.
            string hex = Code.Dese("BIOS01-0108");
            Assert.Matches("^([0-9A-F]{2})+$", hex);
            Assert.NotEqual(hex, Code.DESEncrypt("BIOS01-0108", "87654321"));
            Assert.Equal("BIOS01-0108", Code.Desd(hex));
        }

        [Fact]
        public void ConfigComChecksMailPhoneAndNames()
        {
            Assert.True(ConfigCom.IsEmail("li.lei@example.com"));
            Assert.False(ConfigCom.IsEmail("li.lei#example.com"));
            Assert.True(ConfigCom.IsTelPhone("13912345678"));
            Assert.True(ConfigCom.IsTelPhone("(010)15912345678"));
            Assert.False(ConfigCom.IsTelPhone("0571-8888"));
            Assert.True(ConfigCom.IsBadString("a<b"));
            // 1536 bytes is 1.5 KB, which shows as "2 KB".
            Assert.Equal("2 KB", ConfigCom.FileCountSize(1536));
        }

        [Fact]
        public void SerializeComRoundTripsXmlAndBinaryFiles()
        {
            string xml = TempFile(".xml"), bin = TempFile(".dat");
            try
            {
                Assert.True(SerializeCom.XmlSerialize(xml, new Clip { Name = "门口", Frames = 250 }));
                var x = (Clip)SerializeCom.XmlDeSerialize(xml, typeof(Clip));
                Assert.Equal("门口", x.Name);
                Assert.Equal(250, x.Frames);

                Assert.True(SerializeCom.BinarySerialize(bin, new Clip { Name = "路口", Frames = 25 }));
                var b = (Clip)SerializeCom.BinaryDeserialize(bin);
                Assert.Equal("路口", b.Name);

                // A missing file and a Frames value that is not a number both give null instead of
                // an exception.
                Assert.Null(SerializeCom.XmlDeSerialize(xml + ".none", typeof(Clip)));
                File.WriteAllText(xml, "<Clip><Frames>x</Frames></Clip>");
                Assert.Null(SerializeCom.XmlDeSerialize(xml, typeof(Clip)));
            }
            finally { File.Delete(xml); File.Delete(bin); }
        }

        [Fact]
        public void CreatorComCreatesATypeByItsName()
        {
            Assert.IsType<RandomChinese>(CreatorCom.CreateObject("BraviVel.Model.Common", "RandomChinese"));
            // The nested class is named with '+', as reflection names nested types; an unknown
            // class name gives null.
            Assert.Equal(typeof(Clip), CreatorCom.GetObjType("BraviVel.Tests", "BraviVel.Tests.Model", "ModelCommonTests+Clip"));
            Assert.Null(CreatorCom.CreateObject("BraviVel.Model.Common", "NoSuchClass"));
        }

        [Fact]
        public void HardwareIdIsStableOnThisMachine()
        {
            // The program's BaseDirectory ends in a separator (the test host's does not).
            string file = AppDomain.CurrentDomain.BaseDirectory + "symccl.dat";
            // Deleted first so the first call has to create symccl.dat.
            File.Delete(file);
            try
            {
                string id = HardwareIDCom.GetHardWareID();
                Assert.NotEqual("", id);
                Assert.True(File.Exists(file));
                // The file holds something other than the returned id, while later calls and GetID
                // give the same id.
                Assert.NotEqual(id, File.ReadAllText(file).Trim());
                Assert.Equal(id, HardwareIDCom.GetHardWareID());
                Assert.Equal(id, HardwareIDCom.GetID());
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void IniFileComReadsAndWritesCommonIni()
        {
            // IniFileCom.IniFile writes Common.ini in the program folder; this test leaves that
            // file in place.
            IniFileCom.IniFile.WriteString("Language", "Type", "zh-CN");
            Assert.Equal("zh-CN", IniFileCom.IniFile.ReadString("Language", "Type", ""));
            Assert.Contains("Type=zh-CN", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common.ini")));
        }
    }
}
