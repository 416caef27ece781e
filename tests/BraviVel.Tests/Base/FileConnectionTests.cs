/*
 * Tests FileConnection's locking of a file name: a connection made through GetConnection(0) can be
 * found again by its ConnectID, and it takes either the one write lock or one of many read locks
 * on its FileName. The lock ends on Close, on Dispose, or after thirty idle seconds. Each test
 * uses a fresh GUID file name, so tests never share a lock.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Soft.Net.FileTransfer;
using Xunit;

namespace BraviVel.Tests
{
    public class FileConnectionTests
    {
        private static FileConnection Connect(string file)
        {
            // GetConnection(0) gives a new connection each time: in the first test, three of them
            // hold different locks on one file.
            FileConnection connection = FileConnection.GetConnection(0);
            connection.FileName = file;
            Assert.Same(connection, FileConnection.GetConnection(connection.ConnectID));
            return connection;
        }

        [Fact]
        public void AFileHasOneWriterOrManyReadersUntilTheConnectionCloses()
        {
            string file = "/data/" + Guid.NewGuid() + ".avi";
            using (FileConnection writer = Connect(file))
            using (FileConnection second = Connect(file))
            using (FileConnection reader = Connect(file))
            {
                Assert.True(writer.Open(true));
                // A second writer is refused while the first holds the file.
                Assert.False(second.Open(true));
                // Readers are refused while a writer holds it, too.
                Assert.False(reader.Open(false));
                writer.Close();
                Assert.True(reader.Open(false));
                // Read locks are shared, so a second reader joins the first.
                Assert.True(second.Open(false));
                // A writer is refused while any reader holds the file.
                Assert.False(writer.Open(true));
                // Opening a connection that is already open throws rather than returning false,
                // and so does renaming it.
                Assert.Throws<InvalidOperationException>(() => reader.Open(false));
                Assert.Throws<InvalidOperationException>(() => reader.FileName = file + ".2");
            }
            // Disposing the three connections released every lock, so a new writer gets the file.
            using (FileConnection again = Connect(file))
                Assert.True(again.Open(true));
        }

        [Fact]
        public void CloseAndOpenGoOnWhileAnotherThreadAsksIsOpened()
        {
            FileConnection connection = Connect("/data/" + Guid.NewGuid() + ".avi");
            Assert.True(connection.Open(true));
            bool done = false;
            // This thread keeps reading IsOpened while the task below closes and reopens ten
            // times; every Open must succeed within 30 s.
            var asker = new Thread(() => { while (!Volatile.Read(ref done)) { bool open = connection.IsOpened; Thread.Sleep(10); } }) { IsBackground = true };
            asker.Start();
            Task<bool> reopened = Task.Run(() =>
            {
                bool opened = true;
                for (int i = 0; i < 10 && opened; i++)
                {
                    connection.Close();
                    opened = connection.Open(true);
                }
                return opened;
            });
            Assert.True(reopened.Wait(30000) && reopened.Result);
            Volatile.Write(ref done, true);
            asker.Join();
            connection.Dispose();
        }

        [Fact]
        public void AnIdleLockIsReleasedAfterThirtySeconds()
        {
            string file = "/data/" + Guid.NewGuid() + ".avi";
            using (FileConnection idle = Connect(file))
            using (FileConnection other = Connect(file))
            {
                Assert.True(idle.Open(true));
                // 31 s is just past the 30 s idle limit, so the lock has expired and another
                // connection can write.
                Thread.Sleep(31000);
                Assert.False(idle.IsOpened);
                Assert.True(other.Open(true));
            }
        }
    }
}
