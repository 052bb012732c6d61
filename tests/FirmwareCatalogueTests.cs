using System.IO;
using System.Reflection;
using Torvofen.EtubeCommons;
using Xunit;

namespace Etube.Tests
{
    public class FirmwareCatalogueTests
    {
        [Fact]
        public void NewestFileSetPerUnitGenerationIsPicked()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            typeof(ApplicationDataDirectory).GetProperty("FirmwareDirPath").SetValue(null, dir);
            foreach (var name in new[] { "RDM9050.4.0.1.dat", "RDM9050.4.1.0.dat", "2RDM9050.4.1.0.dat", "2RDM9050.4.2.0.dat", "DUE6100-M.4.0.0.dat", "notes.txt" })
            {
                File.WriteAllBytes(Path.Combine(dir, name), new byte[32]);
            }

            FirmwareFileManager.Reload();

            Assert.Equal(5, FirmwareFileManager.Count);
            Assert.Equal("4.1.0", FirmwareFileManager.GetNewestFileSet("RDM9050", false, 0).Version.ToString());
            var both = FirmwareFileManager.GetNewestFileSet("RDM9050", false, 0, 2);
            Assert.Equal("4.1.0", both.Version.ToString());
            Assert.Equal(FirmwareFileType.DCAS, both.Get(2).FileType);
            Assert.Null(FirmwareFileManager.GetNewestFileSet("RDM9050", true, 0));

            var renesas = FirmwareFileManager.GetNewestFileSet("DUE6100-M", null, 0);
            var update = new UpdateFirmwareFileSet(Commons.EtubeTuple.Create(FirmwareFileType.Renesas, renesas));
            Assert.Equal(FirmwareFileType.Renesas, update[FirmwareFileType.Renesas].Get(0).FileType);
            Assert.Equal("4.0.0", update.Version.ToString());
            Assert.Equal(32, update.MaximumFileSize);
        }
    }
}
