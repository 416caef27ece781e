using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace BraviVel.Tests
{
    /// <summary>
    /// Runs Update.exe as its user does: "Update.exe App Upd Bak" in the folder that is updated.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        private readonly string _app = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid());

        public UpdateTests()
        {
            Directory.CreateDirectory(Path.Combine(_app, "Upd", "plugins"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update.exe"), Path.Combine(_app, "Update.exe"));
            File.WriteAllText(Path.Combine(_app, "a.txt"), "old");
            File.WriteAllText(Path.Combine(_app, "Upd", "a.txt"), "new");
            File.WriteAllText(Path.Combine(_app, "Upd", "plugins", "p.dll"), "plugin");
        }

        public void Dispose() => Directory.Delete(_app, true);

        private void Run(params string[] args)
        {
            var info = new ProcessStartInfo("mono", "Update.exe " + string.Join(" ", args)) { WorkingDirectory = _app, UseShellExecute = false };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(info))
            {
                Assert.True(p.WaitForExit(30000));
                Assert.Equal(0, p.ExitCode);
            }
        }

        private string Read(params string[] path) => File.ReadAllText(Path.Combine(_app, Path.Combine(path)));

        [Fact]
        public void ReplacesTheFilesKeepingSubfoldersAndCleansUp()
        {
            Run("App", "Upd", "Bak");
            Assert.Equal("new", Read("a.txt"));
            Assert.Equal("plugin", Read("plugins", "p.dll"));
            Assert.False(Directory.Exists(Path.Combine(_app, "Upd")));
            Assert.False(Directory.Exists(Path.Combine(_app, "Bak")));
        }

        [Fact]
        public void RollsBackFromTheBackupWhenAFileCannotBeCopied()
        {
            // a file stands where the update needs its plugins folder, so that copy fails
            File.WriteAllText(Path.Combine(_app, "plugins"), "file");
            Run("App", "Upd", "Bak");
            Assert.Equal("old", Read("a.txt"));
        }

        [Fact]
        public void AMissingUpdateFolderOrMissingArgumentsChangeNothing()
        {
            Run("App", "Missing", "Bak");
            Run();
            Assert.Equal("old", Read("a.txt"));
        }
    }
}
