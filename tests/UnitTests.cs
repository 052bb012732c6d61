using System.IO;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// The unit jobs of 005 (recognition, settings, logs, firmware, diagnosis, battery) through
    /// UnitManager and EtubeDataLinksMain, with simulated units behind the SM-PCE1 stand-in.
    /// </summary>
    public class UnitTests
    {
        /// <summary>Plugs the stand-in in and connects as the program does: device lookup, link, interface, units.</summary>
        private static SimulatedBike Connect(SimulatedBike bike, BikeType bikeType)
        {
            // the program makes its data folders at start; here the firmware folder is a temp one
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            typeof(ApplicationDataDirectory).GetProperty("FirmwareDirPath").SetValue(null, dir);
            FirmwareFileManager.Reload();
            var link = EtubeDataLinksMain.Instance;
            if (link.IsOpen)
            {
                EtubeDataLinksPort.Close(() => { });
            }
            var stub = bike.Attach(new SmPce1Stub());
            Common.ConnectedDeviceProvider = () => new[] { EtubeTuple.Create(@"USB\VID_1E44&PID_71F4&REV_0100", "COM7") };
            link.DataLinksMain.PortFactory = name => stub;
            link.CurrentBikeType = new BikeTypeWrapper(bikeType);

            Assert.Equal(1, Common.GetConnectedPcInterfaceDeviceInfo(out string vidPid, out string port));
            Assert.True(link.InitDataLink(port));
            UnitManager.UpdatePcInterfaceUnit(PcInterfaceUtils.Create(vidPid, port), true);
            UnitManager.UpdateConnectedUnitList(true);
            return bike;
        }

        [Fact]
        public void ConnectAndRecogniseTheConnectedUnitsOfBothSets()
        {
            foreach (var set in new[] { (SimulatedBike.EBike(), BikeType.EMTB), (SimulatedBike.Road(), BikeType.Road) })
            {
                var bike = Connect(set.Item1, set.Item2);
                Assert.True(UnitManager.PcInterfaceInfo.IsSmPce1);
                Assert.Equal(bike.Units.Select(u => u.Spec.ModelNo).OrderBy(m => m), UnitManager.ConnectedUnitList.Select(u => u.UnitSpec.ModelNo).OrderBy(m => m));
                Assert.Empty(UnitManager.UnsupportedConnectingUnitList);
                Assert.Same(bike.Units[0].Spec, UnitManager.Master.UnitSpec);
                foreach (var u in UnitManager.ConnectedUnitList)
                {
                    var sim = bike.Units.Single(s => s.Slot == u.SlotNo);
                    Assert.Equal("4.1.0", u.Version.ToString());
                    Assert.Equal(new UnitSerialNo(sim.SerialNo).Value, u.SerialNo.Value);
                    Assert.Equal(UnitStatus.Connecting, u.Status);
                }
            }
        }
    }
}
