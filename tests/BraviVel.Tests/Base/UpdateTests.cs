using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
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

        public void Dispose()
        {
            foreach (var p in Process.GetProcessesByName("restartme")) try { p.Kill(); } catch (InvalidOperationException) { }
            Directory.Delete(_app, true);
        }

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

        [Fact]
        public void ARunningProgramIsStoppedAndRestartedOnceItsFilesAreReplaced()
        {
            // a native program that logs each start and runs until it is stopped; several instances, as
            // each one that exits on the close request before the updater kills it must not stop the restart
            File.WriteAllText(Path.Combine(_app, "r.c"), "#include <stdio.h>\n#include <unistd.h>\nint main(){FILE*f=fopen(\"starts.log\",\"a\");fputs(\"x\\n\",f);fclose(f);for(;;)pause();}");
            using (var gcc = Process.Start(new ProcessStartInfo("gcc", "-o restartme.exe r.c") { WorkingDirectory = _app, UseShellExecute = false }))
                gcc.WaitForExit();
            var running = Enumerable.Range(0, 20).Select(i => Process.Start(new ProcessStartInfo(Path.Combine(_app, "restartme.exe")) { WorkingDirectory = _app, UseShellExecute = false })).ToList();
            // the updater finds by name only the instances that have already started (written their line)
            WaitForStarts(20);
            Run("restartme", "Upd", "Bak");
            Assert.Equal("new", Read("a.txt"));
            Assert.True(running.All(p => p.WaitForExit(10000)));
            Assert.Equal(21, WaitForStarts(21));
        }

        private int WaitForStarts(int count)
        {
            var log = Path.Combine(_app, "starts.log");
            for (var waited = 0; waited < 30000 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); waited += 100)
                Thread.Sleep(100);
            return File.ReadAllLines(log).Length;
        }
    }
}
