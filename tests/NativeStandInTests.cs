/*
 * Tests the file logger and the network share helper. The logger test runs one logger through its
 * whole life: create it in a temporary folder, set a level, write at three levels, dispose it,
 * then try one more write. The share test passes paths of several forms and reads the last error
 * after each.
 */
using System.IO;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.Log;
using Xunit;

namespace Tests
{
    public class NativeStandInTests
    {
        [Fact]
        public void Logger_WritesMessagesAtOrAboveTheLevel()
        {
            using (var dir = new TempFolder())
            {
                Logger logger = Logger.CreateNewLogger();
                // The log file is expected to be named from the given name followed by an
                // underscore, which the test_*.log pattern below matches.
                Assert.True(logger.Create(dir.Path, "test"));
                Assert.Equal(0, logger.SetLevel(Logger.LOGLEVEL.Warning));

                Assert.Equal(0, logger.Severe("severe {0}", 1));
                Assert.Equal(0, logger.Warning("warning"));
                // Info is below the Warning level, so no line is expected for it.
                logger.Info("info");
                logger.Dispose();

                // After Dispose, Write returns -1 and adds nothing, so the file holds exactly the
                // two lines written before it.
                Assert.Equal(-1, logger.Write(Logger.LOGLEVEL.Severe, "after dispose"));
                string[] lines = File.ReadAllLines(Assert.Single(Directory.GetFiles(dir.Path, "test_*.log")));
                Assert.Collection(lines,
                    line => Assert.EndsWith(",Severe,severe 1", line),
                    line => Assert.EndsWith(",Warning,warning", line));
            }
        }

        [Fact]
        public void NetAddConnect_ConnectsUncPathsOnly()
        {
            Assert.True(NetworkStorageHelper.NetAddConnect(@"\\host\share"));
            Assert.Equal(0, NetworkStorageHelper.GetNetAddConnectLastError());

            Assert.True(NetworkStorageHelper.NetAddConnect(@"\\host"));

            // Forward slashes are not taken as a share path: that call fails with error 53, while
            // a plain local path fails with error 0. Only the double-backslash form connects, with
            // or without a share name.
            Assert.False(NetworkStorageHelper.NetAddConnect(@"//host/share/sub"));
            Assert.Equal(53, NetworkStorageHelper.GetNetAddConnectLastError());

            Assert.False(NetworkStorageHelper.NetAddConnect("/tmp/local"));
            Assert.Equal(0, NetworkStorageHelper.GetNetAddConnectLastError());
        }
    }
}
