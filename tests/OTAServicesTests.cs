/*
 * Exercises OTAServices against a local OtaServer that publishes one package as version 1.3.0 with
 * code 7. The static constructor builds the package, starts the shared server before any test runs
 * and points EAGLE_HOST at it. The tests check the upgrade decision and returned metadata,
 * downloading the served file through the progress callback, a failed download of an unknown file,
 * and the failure result when the server is stopped. After stopping the server, that last test
 * starts a new one for the rest.
 */
using Brisalor.OTA.Stubs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Brisalor.OTA.Tests
{
    public class OTAServicesTests
    {
        private static readonly int Port;
        private static readonly string PackageFile;
        private static OtaServer _server;

        static OTAServicesTests()
        {
            // Binding to port 0 makes the OS pick a free port, which is read and then released for
            // the server to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // A new GUID folder keeps runs apart; the file name matters because the download test
            // expects the same name in its target folder.
            PackageFile = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "app-1.3.0.zip");
            var bytes = new byte[100000];
            // The fixed seed 7 yields the same 100000 bytes on each run, and the size check in the
            // first test depends on that length.
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(PackageFile, bytes);
            _server = new OtaServer(Port, PackageFile, "1.3.0", 7);
            _server.Start();
            // The tests expect OTAServices to send its requests to this address.
            Environment.SetEnvironmentVariable("EAGLE_HOST", $"http://127.0.0.1:{Port}");
        }

        /// <summary>
        /// Collects every event from OTAServices.DownLoad and returns once one reports completion
        /// or an exception, failing the test if that takes longer than 30 seconds.
        /// </summary>
        private static List<DownloadEventArgs> DownLoad(string url, string folder)
        {
            var events = new List<DownloadEventArgs>();
            var done = new ManualResetEventSlim();
            new OTAServices().DownLoad(url, folder, (sender, e) =>
            {
                events.Add(e);
                if (e.IsCompleted || e.HasException)
                    done.Set();
            });
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            return events;
        }

        [Fact]
        public async Task CheckForUpgradeComparesWithRelease()
        {
            var input = new CheckUpgradeInputModel("1.2.3.45", "com.brisalor.app", "SN001");
            Assert.Equal(("1.2.3", 45), (input.VersionName, input.VersionCode));

            var result = await new OTAServices().CheckForUpgrade(input);

            Assert.True(result.IsSuccessful);
            // Names are compared first: 1.3.0 is above 1.2.3, so there is an update even though
            // code 45 is larger than 7.
            Assert.True(result.Data.HasNew);
            Assert.Equal(100000, result.Data.Size);
            using (var md5 = MD5.Create())
                Assert.Equal(BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(PackageFile))).Replace("-", "").ToLowerInvariant(), result.Data.FileMD5);
            Assert.Equal("1.3.0", result.Data.VersionName);
            Assert.Equal(7, result.Data.VersionCode);
            // With name 1.3.0 and code 7 both equal to the release, 7 > 7 is false, so no update
            // is reported.
            Assert.False((await new OTAServices().CheckForUpgrade(new CheckUpgradeInputModel("1.3.0.7", "com.brisalor.app", "SN001"))).Data.HasNew);
        }

        [Fact]
        public async Task DownLoadWritesServedFile()
        {
            // The download URL is taken from the check response rather than built here.
            var url = (await new OTAServices().CheckForUpgrade(new CheckUpgradeInputModel("1.2.3.45", "com.brisalor.app", "SN001"))).Data.URL;
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

            var last = DownLoad(url, folder).Last();

            Assert.True(last.IsCompleted);
            Assert.Equal(last.TotalSize, last.DownloadedSize);
            // The saved file keeps the name at the end of the URL and must match the package byte
            // for byte.
            Assert.Equal(File.ReadAllBytes(PackageFile), File.ReadAllBytes(Path.Combine(folder, "app-1.3.0.zip")));
        }

        [Fact]
        public void DownLoadOfMissingFileLeavesNothing()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

            // The server answers 404 for this path, so the last event must carry the exception and
            // no partial file may remain.
            Assert.True(DownLoad($"http://127.0.0.1:{Port}/download/missing.zip", folder).Last().HasException);
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public async Task CheckForUpgradeFailsWhenServerIsDown()
        {
            // Stopping the shared server does not disturb other tests, because xUnit runs the
            // tests of one class one after another.
            _server.Stop();
            try
            {
                var result = await new OTAServices().CheckForUpgrade(new CheckUpgradeInputModel("1.2.3.45", "com.brisalor.app", "SN001"));

                // An unreachable server must give an unsuccessful result with a message, rather
                // than an exception escaping the await.
                Assert.False(result.IsSuccessful);
                Assert.False(string.IsNullOrEmpty(result.Message));
            }
            finally
            {
                // Runs even if an assertion fails, so later tests again find a server on the same
                // port with the same package.
                _server = new OtaServer(Port, PackageFile, "1.3.0", 7);
                _server.Start();
            }
        }
    }
}
