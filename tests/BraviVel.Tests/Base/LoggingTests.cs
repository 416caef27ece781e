/*
 * Logs a GUID marker at Info level through SoftLogger.Logger, then expects some file anywhere
 * under the logs folder beside the assembly that holds SoftLogger to contain it.
 */
using System;
using System.IO;
using System.Linq;
using Soft.Logging;
using Xunit;

namespace BraviVel.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void SoftLoggerWritesItsLogFile()
        {
            string marker = "probe " + Guid.NewGuid();
            SoftLogger.Logger.Info(marker);
            string logs = Path.Combine(Path.GetDirectoryName(typeof(SoftLogger).Assembly.Location), "logs");
            Assert.Contains(Directory.GetFiles(logs, "*", SearchOption.AllDirectories), f => File.ReadAllText(f).Contains(marker));
        }
    }
}
