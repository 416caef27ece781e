/*
 * Checks Soft.Core's configuration storage, DES string encryption, encrypted saving, logging and
 * the CPUInfo layout. Each storage test works in its own folder from NewDir, so no saved file is
 * shared between tests. The config round trip clears the private static "configCache" Hashtable by
 * reflection to act as a fresh start. The log tests write through LogPrinter and then collect
 * every matching line from the log.txt folders that LoggedLines searches.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Soft.Core;
using Xunit;

namespace BraviVel.Tests.Core
{
    public class CoreJobTests
    {
        /// <summary>
        /// Its initial values are what GetConfig must return when the folder holds no saved file.
        /// </summary>
        public class ViewConfig
        {
            public int Width { get; set; } = 320;
            public string Name { get; set; } = "default";
        }

        private static string NewDir()
        {
            // The "N" format gives the GUID as 32 digits without hyphens, so each call yields a
            // new, empty folder.
            string dir = Path.Combine(Path.GetTempPath(), "bvtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ConfigObjectManagerSavesAndReloadsAConfigObject()
        {
            string dir = NewDir();
            ViewConfig config = ConfigObjectManager.GetConfig<ViewConfig>(dir);
            Assert.Equal(320, config.Width);
            config.Width = 640;
            config.Name = "cam 1";
            ConfigObjectManager.SaveConfig(config, dir);

            // A new run of the program starts with an empty cache and reads the file.
            ((Hashtable)typeof(ConfigObjectManager).GetField("configCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // Once the cache is cleared this must be read from the saved file; NotSame shows it
            // was not served from memory.
            ViewConfig reloaded = ConfigObjectManager.GetConfig<ViewConfig>(dir);
            Assert.NotSame(config, reloaded);
            Assert.Equal(640, reloaded.Width);
            Assert.Equal("cam 1", reloaded.Name);
        }

        [Fact]
        public void KeyValueConfigReadsBackWhatItWrites()
        {
            string path = Path.Combine(NewDir(), "MotionDetect.ini");
            var config = new KeyValueConfig(path);
            config["DetectionBlock"] = "16";
            config["Title"] = "two words";
            // The second index argument is a default. It is returned for an absent key, and the
            // later check on the reopened file expects it to be stored as well.
            Assert.Equal("0.003", config["DetectionThreshold", "0.003"]);

            var again = new KeyValueConfig(path);
            Assert.Equal("16", again["DetectionBlock"]);
            Assert.Equal("two words", again["Title"]);
            Assert.Equal("0.003", again["DetectionThreshold"]);
            // An absent key read without a default comes back as an empty string, not null.
            Assert.Equal("", again["Missing"]);
        }

        [Fact]
        public void KeyValueConfigCollectedAfterANewerOneSavedLeavesTheFile()
        {
            string path = Path.Combine(NewDir(), "RecordingSetting.ini");
            // The instance made in OpenAndDrop becomes unreachable before the newer one writes.
            // After it is collected and finalized, the file must still hold the newer value.
            OpenAndDrop(path);
            var newer = new KeyValueConfig(path);
            newer["cbType"] = "True";
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal("True", new KeyValueConfig(path)["cbType"]);
            // Keeps the newer instance reachable through the collection, so only the dropped one
            // can be finalized.
            GC.KeepAlive(newer);
        }

        /// <summary>
        /// Without inlining, the dropped instance's reference stays in its own frame and cannot be
        /// kept alive by the test method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OpenAndDrop(string path) { new KeyValueConfig(path); }

        [Fact]
        public void DesEncryptRoundTrips()
        {
            string secret = "user=admin;pwd=12 34 中文";
            string cipher = DESEncrypt.Encrypt(secret);
            // The cipher text is upper-case hex only.
            Assert.Matches("^[0-9A-F]+$", cipher);
            Assert.Equal(secret, DESEncrypt.Decrypt(cipher));
            // The second argument is used as the key, so another key gives another cipher.
            Assert.NotEqual(cipher, DESEncrypt.Encrypt(secret, "OTHER"));
        }

        [Fact]
        public void SavingAnObjectTheXmlSerializerCannotWriteLeavesTheEncryptedFileAsItWas()
        {
            string path = Path.Combine(NewDir(), "settings.dat");
            File.WriteAllText(path, "kept");
            // The type is looked up by name in DESEncrypt's assembly. XmlSerializer cannot write a
            // Hashtable because it implements IDictionary. Any exception escaping SaveEncrypted
            // would surface from Invoke and fail the test.
            MethodInfo save = typeof(DESEncrypt).Assembly.GetType("Serialization.SerializationHelper").GetMethod("SaveEncrypted");
            save.Invoke(null, new object[] { path, new Hashtable { { "a", 1 } } });
            Assert.Equal("kept", File.ReadAllText(path));
        }

        [Fact]
        public void LogPrinterWritesItsLog()
        {
            string marker = "probe " + Guid.NewGuid();
            LogPrinter.Write(marker);
            LogPrinter.Write("formatted {0}-{1}", marker, 7);
            string[] lines = LoggedLines(marker);
            // A plain Write line carries the calling class name in brackets.
            Assert.Contains(lines, l => l.Contains("[CoreJobTests]") && l.EndsWith(marker));
            Assert.Contains(lines, l => l.EndsWith("formatted " + marker + "-7"));
        }

        [Fact]
        public void LogPrinterKeepsEveryLineOfThreadsLoggingAtOnce()
        {
            // The unique marker keeps lines from earlier runs in the shared log files out of the
            // count.
            string marker = "both " + Guid.NewGuid();
            var threads = Enumerable.Range(0, 4).Select(t => new System.Threading.Thread(() =>
            {
                for (int i = 0; i < 200; i++)
                    LogPrinter.Write(marker + " " + t + "-" + i);
            })).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());
            // Four threads times 200 writes each make 800 lines. A lost or merged line changes
            // this count.
            Assert.Equal(800, LoggedLines(marker).Length);
        }

        [Fact]
        public void CpuInfoIsAsLargeAsTheSystemInfoGetSystemInfoWrites()
        {
            // SYSTEM_INFO: 36 bytes in a 32-bit process, 48 in a 64-bit one.
            Assert.Equal(IntPtr.Size == 8 ? 48 : 36, System.Runtime.InteropServices.Marshal.SizeOf(typeof(CPUInfo)));
        }

        /// <summary>The logged lines holding the marker. The log folder is log.txt beside the program, or in the temp folder
        /// when the program runs from another directory than its assembly (as under the test runner).</summary>
        private static string[] LoggedLines(string marker)
        {
            // Reads every .txt file in whichever of the two log.txt folders exists.
            return new[] { AppDomain.CurrentDomain.BaseDirectory, Path.GetTempPath() }
                .Select(root => Path.Combine(root, "log.txt")).Where(Directory.Exists)
                .SelectMany(dir => Directory.GetFiles(dir, "*.txt")).SelectMany(File.ReadAllLines)
                .Where(l => l.Contains(marker)).ToArray();
        }
    }
}
