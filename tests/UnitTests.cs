using System.Collections.Generic;
using System.IO;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.SMPCE1COM;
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
        internal static SimulatedBike Connect(SimulatedBike bike, BikeType bikeType)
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

        /// <summary>Puts a DCAS image of the unit's firmware 4.minor.0 in the program's firmware folder (the stand-in boots the version at 0x16..0x18) and returns it.</summary>
        internal static byte[] HoldFirmware(UnitSpec spec, int minor)
        {
            var image = new byte[256];
            image[0x10] = spec.SeriesNo;
            image[0x11] = spec.UnitNo;
            image[0x16] = (byte)(0x40 + minor);
            File.WriteAllBytes(Path.Combine(ApplicationDataDirectory.FirmwareDirPath, spec.Firmware.DcasFileSpec.BaseFileName + ".4." + minor + ".0.dat"), image);
            return image;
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
            [Fact]
        public void SilentSlotUnknownModelAndTooOldFirmwareAreReported()
        {
            var road = SimulatedBike.Road();
            road.Units.Add(new SimulatedUnit(5, new UnitSpec { ModelNo = "no such model", SeriesNo = 0x7E, UnitNo = 0x7E }, new byte[] { 1, 0, 0, 0 }, 0x110009));
            Connect(road, BikeType.Road);
            Assert.IsType<UnknownUnit>(UnitManager.UnsupportedConnectingUnitList.Single());

            road[FdR9150Unit.Spec.ModelNo].Responds = false;
            Assert.IsType<UnresponsiveUnit>(EtubeDataLinksDccCommand.GetUnit(road[FdR9150Unit.Spec.ModelNo].Slot));

            // a display whose firmware is older than the E-MTB genre needs
            var ebike = SimulatedBike.EBike();
            ebike.Units[1] = new SimulatedUnit(1, ScE6010Unit.Spec, new byte[] { 1, 0, 0, 0 }, 0x120009);
            Connect(ebike, BikeType.EMTB);
            var display = UnitManager.AllConnectingUnitList.Single(u => u.UnitSpec == ScE6010Unit.Spec);
            Assert.Contains(display, UnitUtil.PickupCompatibilityErrorUnits(BikeType.EMTB, UnitManager.AllConnectingUnitList));
            Assert.False(display.Genre.HasFlag(Genre.EMTB2));
            display.Version = new FirmwareVersion(9, 0, 0);
            display.LoadDefinedGenre();
            Assert.True(display.Genre.HasFlag(Genre.EMTB2));
        }

        [Fact]
        public void SwitchSettingIsReadWrittenAndReadBack()
        {
            Connect(SimulatedBike.Road(), BikeType.Road);
            var shifter = (SwitchFunctionalUnit)UnitManager.Get(StR9150RUnit.Spec.ModelNo);
            Assert.True(shifter.LoadSwitchCondition());
            var button = shifter.Buttons.First();
            byte changed = (byte)(button.ConditionValue == 3 ? 4 : 3);

            Assert.True(shifter.SetSwitchCondition(new Dictionary<SwitchButtonType, byte> { { button.ButtonType, changed } }));

            var again = (SwitchFunctionalUnit)Unit.From(shifter.SlotNo, StR9150RUnit.Spec.ModelNo);
            Assert.True(again.LoadSwitchCondition());
            Assert.Equal(changed, again.Buttons.First().ConditionValue);
        }

        [Fact]
        public void BatteryLogIsReadThroughTheDriveUnit()
        {
            Connect(SimulatedBike.EBike(), BikeType.EMTB);
            var cycles = BtE8010Unit.Spec.UnitLogDefinitions.Single(d => d.Key == "CycleCount");
            Assert.Equal(123, cycles.GetUnitLogData(UnitManager.Master.SlotNo));
            // the ROM version has a log number of its own, not the full charge capacity's
            var full = BtE8010Unit.Spec.UnitLogDefinitions.Single(d => d.Key == "FullChargeCapacity");
            Assert.Equal(97, full.GetUnitLogData(UnitManager.Master.SlotNo));
            Assert.True(BtUnitDataLink.GetBatteryVersion(UnitManager.Master.SlotNo, out FirmwareVersion version));
            Assert.Equal("0.4.0.1", version.ToStringFull());
        }

        [Fact]
        public void SynchroShiftPointsAreWrittenOnlyWhenEchoedAndReadBackPerModeAndFdPosition()
        {
            Connect(SimulatedBike.Road(), BikeType.Road);
            var fd = UnitManager.Get(FdR9150Unit.Spec.ModelNo).SlotNo;
            Assert.True(MUUnitDataLink.SetSynchro(fd, 0x00, 0, 1, 8, 6));
            Assert.True(MUUnitDataLink.SetSynchro(fd, 0x10, 0, 1, 9, 5));

            Assert.Equal(CommunicationResult.Success, MUUnitDataLink.GetSynchro(fd, 0x00, 0, 1, out byte rd, out byte target));
            Assert.Equal(new byte[] { 8, 6 }, new[] { rd, target });
            Assert.Equal(CommunicationResult.Success, MUUnitDataLink.GetSynchro(fd, 0x10, 0, 1, out rd, out target));
            Assert.Equal(new byte[] { 9, 5 }, new[] { rd, target });
        }

        [Fact]
        public void SuspensionClassWrittenDecidesWhetherTheTrailCountIsRead()
        {
            Connect(SimulatedBike.Mtb(), BikeType.MTB);
            var fork = (MuBaseUnit)UnitManager.Get(SmMu71Unit.Spec.ModelNo);

            Assert.True(MuBaseUnit.SetSuspensionClass(fork.SlotNo, 1));
            Assert.True(fork.LoadOperationCount());
            Assert.Equal(new[] { 120, 118, -1 }, new[] { fork.ClimbOperationCount, fork.DescendOperationCount, fork.TrailOperationCount });

            Assert.True(MuBaseUnit.SetSuspensionClass(fork.SlotNo, 0));
            Assert.True(fork.LoadOperationCount());
            Assert.Equal(40, fork.TrailOperationCount);
        }

        [Fact]
        public void DriveUnitDiagnosisReportsTheFailingTest()
        {
            var ebike = Connect(SimulatedBike.EBike(), BikeType.EMTB);
            ebike[DuE8000Unit.Spec.ModelNo].FailingTests.Add(3);
            Assert.True(DUUnitDataLink.DiagnosisDriveUnit(UnitManager.Master.SlotNo, 1));
            Assert.False(DUUnitDataLink.DiagnosisDriveUnit(UnitManager.Master.SlotNo, 3));
        }

        [Fact]
        public void FirmwareIsUpdatedFromAFileAndTheUnitReportsTheNewVersion()
        {
            var road = Connect(SimulatedBike.Road(), BikeType.Road);
            var rd = UnitManager.Get(RdR9150Unit.Spec.ModelNo);
            var image = HoldFirmware(rd.UnitSpec, 2);
            FirmwareFileManager.Reload();
            var fileSet = rd.UnitSpec.Firmware.GetNewestUpdateFileSet(rd.IsPrototype);
            Assert.Single(FirmwareFileUtil.CheckFirmwareFiles(rd.UnitSpec.Firmware, fileSet).ValidFiles);

            Assert.Equal(FirmwareUpdateResult.Success, rd.UpdateFirmware(fileSet[FirmwareFileType.Dcas], null));

            Assert.Equal(image, road[rd.UnitSpec.ModelNo].BootLoader.Memory.Values);
            Assert.Equal("4.2.0", EtubeDataLinksDccCommand.GetUnit(rd.SlotNo).Version.ToString());
        }

        [Fact]
        public void BatteryIsStoppedAndTheSameUnitsComeBack()
        {
            var ebike = Connect(SimulatedBike.EBike(), BikeType.EMTB);
            var before = UnitManager.ConnectedUnitList.Select(u => u.UnitSpec.ModelNo).OrderBy(m => m).ToArray();
            Assert.True(FirmwareUpdateUtils.StopBatteryAndUpdateConnectedUnitList(false, false, UnitManager.Master.SlotNo));
            Assert.Contains(ebike[DuE8000Unit.Spec.ModelNo].Settings.Values, v => v.SequenceEqual(new byte[] { 0 }));
            Assert.Equal(before, UnitManager.ConnectedUnitList.Select(u => u.UnitSpec.ModelNo).OrderBy(m => m));
        }
    }
}
