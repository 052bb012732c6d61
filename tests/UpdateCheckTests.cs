using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeProject;
using Torvofen.EtubeProject.Models.WebApi;
using Torvofen.EtubeProject.Service;
using Torvofen.EtubeProject.Service.Download;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    public class UpdateCheckTests : IDisposable
    {
        private readonly string appDir = NewDir(), firmwareDir = NewDir(), siteDir = NewDir();
        private ServerStub server;

        public UpdateCheckTests()
        {
            typeof(ApplicationDataDirectory).GetProperty("ApplicationDataDirPath").SetValue(null, appDir);
            typeof(ApplicationDataDirectory).GetProperty("FirmwareDirPath").SetValue(null, firmwareDir);
            FirmwareFileManager.Reload();
        }

        public void Dispose()
        {
            if (server != null) server.Stop();
        }

        [Fact]
        public void UpdateCheckDownloadsWhatIsNewer()
        {
            Put(firmwareDir, "RDM9050.4.0.1.dat");
            Put(appDir, "EPM-FunctionUpdateAgreement_2_en.pdf");
            foreach (var name in new[] { "RDM9050.4.1.0.dat", "EPM-FunctionUpdateAgreement_3_en.pdf", "HM-EO_3.3.2_1_en.pdf", "Setup_9.0.0.exe" })
                Put(siteDir, name);
            File.WriteAllText(Path.Combine(siteDir, "FirmwareThreshold.json"), "{\"FunctionBorder\":\"4.1.0\"}");
            StartSite();

            var all = UpdateCheckItems.Application | UpdateCheckItems.Firmware | UpdateCheckItems.Threshold | UpdateCheckItems.Agreement | UpdateCheckItems.Manual;
            // the program checks on its UI thread, where a window's synchronization context takes the callbacks
            UpdateCheckResult result;
            using (new Form())
                result = UpdateCheckService.Check(all);

            Assert.Equal(DownloadStatus.Finished, result.Status);
            Assert.Equal(all & ~UpdateCheckItems.Application, result.UpdatedItems);
            Assert.Equal("4.1.0", FirmwareFileManager.GetNewestFileSet("RDM9050", false, 0).Version.ToString());
            Assert.Equal(Path.Combine(appDir, "EPM-FunctionUpdateAgreement_3_en.pdf"), FunctionAgreementService.GetLatestFilePath("en").Item2);
            Assert.False(File.Exists(Path.Combine(appDir, "EPM-FunctionUpdateAgreement_2_en.pdf")));
            Assert.Equal(Path.Combine(appDir, "HM-EO_3.3.2_1_en.pdf"), ManualService.GetManualFilePath(ManualService.ManualType.OtherEbikeSystem).Item2);
            Assert.Equal("4.1.0", FirmwareThreshold.Read(FirmwareThreshold.FilePath).functionborder);

            Assert.Equal("9.0.0", result.ApplicationItem.Version);
            Assert.EndsWith("/files/Setup_9.0.0.exe", result.ApplicationUpdateUrl);
            Assert.Equal(HashUtils.GetMd5FromFile(Path.Combine(siteDir, "Setup_9.0.0.exe")), HashUtils.GetMd5FromFile(UpdateCheckService.DownloadApplication(result)));
        }

        [Fact]
        public void DownloadWhoseMd5DoesNotMatchIsRefusedAndLeavesNoFile()
        {
            Put(siteDir, "RDM9050.4.1.0.dat");
            StartSite();
            File.AppendAllText(Path.Combine(siteDir, "RDM9050.4.1.0.dat"), "changed after it was listed");

            var result = UpdateCheckService.Check(UpdateCheckItems.Firmware);

            Assert.Equal(DownloadStatus.ReadError, result.Status);
            Assert.Empty(Directory.GetFiles(firmwareDir));
        }

        [Fact]
        public void ConnectionsOpenedAfterADownloadGetTheirData()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Put(siteDir, "RDM9050.4.1.0.dat");
            StartSite();
            Assert.Equal(DownloadStatus.Finished, UpdateCheckService.Check(UpdateCheckItems.Firmware).Status);

            // the download watched NetworkChange; one of these connections takes the descriptor number that watch had
            var peers = new List<Tuple<TcpClient, Socket>>();
            try
            {
                for (int i = 0; i < 20; i++)
                {
                    var client = new TcpClient();
                    client.Connect((IPEndPoint)listener.LocalEndpoint);
                    peers.Add(Tuple.Create(client, listener.AcceptSocket()));
                }
                for (int round = 0; round < 2; round++)
                {
                    foreach (var peer in peers)
                    {
                        var read = peer.Item1.GetStream().BeginRead(new byte[1], 0, 1, null, null);
                        peer.Item2.Send(new byte[] { 1 });
                        Assert.True(read.AsyncWaitHandle.WaitOne(5000), "connection " + peers.IndexOf(peer));
                        Assert.Equal(1, peer.Item1.GetStream().EndRead(read));
                    }
                }
            }
            finally
            {
                listener.Stop();
                peers.ForEach(peer => { peer.Item1.Close(); peer.Item2.Close(); });
            }
        }

        [Fact]
        public void NothingNewerGivesTheUpToDateResult()
        {
            Put(firmwareDir, "RDM9050.4.1.0.dat");
            Put(appDir, "EPM-FunctionUpdateAgreement_3_en.pdf");
            foreach (var name in new[] { "RDM9050.4.0.0.dat", "2RDM9050.4.1.0.dat", "EPM-FunctionUpdateAgreement_3_en.pdf", "Setup_3.3.2.exe" })
                Put(siteDir, name);
            Put(firmwareDir, "2RDM9050.4.1.0.dat");
            FirmwareFileManager.Reload();
            StartSite();

            var result = UpdateCheckService.Check(UpdateCheckItems.Application | UpdateCheckItems.Firmware | UpdateCheckItems.Agreement);

            Assert.Equal(DownloadStatus.Finished, result.Status);
            Assert.Equal(UpdateCheckItems.None, result.UpdatedItems);
            Assert.Null(result.ApplicationItem);
        }

        [Fact]
        public void AgreementOnDiskIsTheLatestRevisionForTheLanguage()
        {
            foreach (var name in new[] { "EPM-FunctionUpdateAgreement_2_en.pdf", "EPM-FunctionUpdateAgreement_10_en.pdf", "EPM-FunctionUpdateAgreement_11_de.pdf", "HM-EO_3.3.2_12_en.pdf" })
                Put(appDir, name);

            var latest = FunctionAgreementService.GetLatestFilePath("en");

            Assert.Equal(10, latest.Item1);
            Assert.Equal(Path.Combine(appDir, "EPM-FunctionUpdateAgreement_10_en.pdf"), latest.Item2);
        }

        /// <summary>Hosts the update site in the server stand-in on a free port and points the program's proxy setting at it.</summary>
        private void StartSite()
        {
            server = new ServerStub { UpdateSite = new UpdateSite(siteDir) };
            TestServer.StartOnFreePort(server);
        }

        private static void Put(string dir, string name)
        {
            File.WriteAllBytes(Path.Combine(dir, name), Encoding.ASCII.GetBytes(name.PadRight(64)));
        }

        private static string NewDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }
    }
}
