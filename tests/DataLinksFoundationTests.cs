using System;
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Xunit;

namespace Etube.Tests
{
    public class DataLinksFoundationTests
    {
        [Fact]
        public void Di2AdapterReplyBytesBecomeFaultFlags()
        {
            // Little-endian 0x8081: bit 0 and bit 15 are not in use, bit 7 is the battery fault.
            var error = Di2AdapterErrorConverter.Convert(new byte[] { 0x81, 0x80 });

            Assert.Equal(Di2AdapterError.NoBatteryConnected, error.RemoveNotInUseFlags());
            Assert.False(error.IsBoschVersionEnable());
            Assert.True(Di2AdapterErrorConverter.Convert(new byte[] { 0x00, 0x09 }).IsBoschVersionEnable());
            Assert.Throws<ArgumentException>(() => Di2AdapterErrorConverter.Convert(new byte[] { 0x01 }));
        }

        [Fact]
        public void DriveUnitTireAndAngleLimitsFollowModelAndFirmware()
        {
            var v2_9 = new FirmwareVersion(2, 9, 0);
            var v3_0 = new FirmwareVersion(3, 0, 0);

            Assert.Equal(2000, DuInputRange.GetMinTireCircumfrence(new FirmwareVersion(4, 0, 0), "DU-E6000"));
            Assert.Equal(2000, DuInputRange.GetMinTireCircumfrence(new FirmwareVersion(3, 1, 0), "DU-E6010"));
            Assert.Equal(1300, DuInputRange.GetMinTireCircumfrence(new FirmwareVersion(3, 2, 0), "DU-E6010"));
            Assert.Equal(2000, DuInputRange.GetMinTireCircumfrence(new FirmwareVersion(3, 1, 12), "DU-E6012"));
            Assert.Equal(1300, DuInputRange.GetMinTireCircumfrence(new FirmwareVersion(3, 1, 13), "DU-E6012"));
            Assert.Equal(3000, DuInputRange.GetMaxTireCircumfrence("DU-E8080"));
            Assert.Equal(2400, DuInputRange.GetMaxTireCircumfrence("DU-E6002"));

            Assert.Equal(2400, DuInputRange.GetDefaultCircumfrence(v2_9, "DU-E6002"));
            Assert.Equal(3000, DuInputRange.GetDefaultCircumfrence(v2_9, "DU-E8000"));
            Assert.Equal(2000, DuInputRange.GetDefaultCircumfrence(v2_9, "DU-E6000"));
            Assert.Equal(2400, DuInputRange.GetDefaultCircumfrence(v3_0, "DU-E6000"));

            Assert.Equal(60, DuInputRange.GetMaxMountingAngle(v2_9, "DU-E6012"));
            Assert.Equal(75, DuInputRange.GetMaxMountingAngle(v2_9, "DU-E8080"));
            Assert.Equal(45, DuInputRange.GetMaxMountingAngle(v2_9, "DU-E6000"));
            Assert.Equal(60, DuInputRange.GetMaxMountingAngle(v3_0, "DU-E6000"));
            Assert.Equal(45, DuInputRange.GetMaxMountingAngle(FirmwareVersion.Invalid, "DU-E6000"));
        }

        [Fact]
        public void SwitchConditionListsFilterByValueKindAndPriority()
        {
            var byValue = SwitchConditionCommons.GetConditionList((byte)4).Select(t => t.Item2).ToArray();
            Assert.Equal(new[] { "Cycle Computer(Left)", "Display/Light" }, byValue);
            Assert.Equal("Rear Shift Up", SwitchConditionCommons.GetConditionList((byte)SwitchConditionType.RCU).Single().Item2);

            var display = SwitchConditionCommons.GetConditionList(SwitchConditionValueType.DISPLAY).Select(t => t.Item2);
            Assert.Equal(new[] { "Display/Light", "Display" }, display);

            var withPriority = SwitchConditionCommons.GetConditionList(new[] { EtubeTuple.Create((byte)4, "Display/Light") }).ToList();
            Assert.Equal(SwitchConditionCommons.GetConditionList().Count() - 1, withPriority.Count);
            Assert.DoesNotContain(withPriority, t => t.Item2 == "Cycle Computer(Left)");
            Assert.Contains(withPriority, t => t.Item2 == "Display/Light");

            Assert.Equal(SwitchConditionValueType.D_FLY, SwitchConditionCommons.GetValueType("D-FLY Ch3"));
        }

        [Fact]
        public void UnitSerialNoFromBytesAndItsOrder()
        {
            var shortSource = new UnitSerialNo(new byte[] { 0x01, 0x02 });
            Assert.Equal(0x0201L, shortSource.Value);
            Assert.Equal("201", shortSource.ToString());
            Assert.Equal(8, new UnitSerialNo(new byte[10]).RawData.Length);
            Assert.True(shortSource.Equals(new UnitSerialNo(0x01, 0x02, 0x00, 0x00, 0x00, 0x00)));

            var serials = new List<UnitSerialNo>
            {
                new UnitSerialNo(0x00, 0x00, 0x00, 0x00, 0x00, 0x01),
                shortSource,
                new UnitSerialNo(0x0001, 0x0000, 0x0000),
            };
            serials.Sort();
            Assert.Equal(new[] { 0x0001L, 0x0201L, 0x010000000000L }, serials.Select(s => s.Value));
            Assert.Throws<ArgumentException>(() => shortSource.CompareTo((object)null));
        }

        [Fact]
        public void MasterFunctionsNeedTheKeyFunctionsOfEachFlag()
        {
            var required = (MasterFunc.Charge | MasterFunc.ExtShift).GetRequiredKeyFunc();

            Assert.Equal(KeyFunc.ChargerSocket | KeyFunc.ExtShift | KeyFunc.AdjustSwitch, required);
            Assert.Equal(KeyFunc.ExtShift, MasterFunc.ExtAdjust.GetAssumedKeyFunc());
            Assert.Equal(KeyFunc.None, (MasterFunc.Charge | MasterFunc.ExtShift).GetAssumedKeyFunc());
            Assert.Equal(KeyFunc.None, MasterFunc.None.GetRequiredKeyFunc());
        }
        [Fact]
        public void UnitCommandCacheKeepsStartedRepliesAndFetchWaitsUntilTimeout()
        {
            var cache = UnitCommandCacheManager.Instance;
            cache.Initialize();
            cache.StartCache(0x04, 0x01);
            Assert.True(cache.AddCache(new Torvofen.SMPCE1COM.AbsSerialDataReceivedEventArgs(Torvofen.SMPCE1COM.SerialDataReceivedResult.Success, 0x10, new byte[] { 0x04, 0x01, 0x55 })));
            Assert.True(cache.AddCache(new Torvofen.SMPCE1COM.AbsSerialDataReceivedEventArgs(Torvofen.SMPCE1COM.SerialDataReceivedResult.Success, 0x10, new byte[] { 0x04, 0x02, 0x66 })));
            Assert.False(cache.AddCache(new Torvofen.SMPCE1COM.AbsSerialDataReceivedEventArgs(Torvofen.SMPCE1COM.SerialDataReceivedResult.Success, 0x10, new byte[] { 0x04 })));

            Assert.Equal(0x55, cache.Fetch(0x04, 0x01).ReceiveData[2]);
            Assert.Null(cache.Fetch(0x04, 0x02));

            var watch = System.Diagnostics.Stopwatch.StartNew();
            Assert.Null(cache.Fetch(0x04, 0x01, 200));
            Assert.True(watch.ElapsedMilliseconds >= 150);

            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                System.Threading.Thread.Sleep(50);
                cache.AddCache(new Torvofen.SMPCE1COM.AbsSerialDataReceivedEventArgs(Torvofen.SMPCE1COM.SerialDataReceivedResult.Success, 0x10, new byte[] { 0x04, 0x01, 0x77 }));
            });
            Assert.Equal(0x77, cache.Fetch(0x04, 0x01, 5000).ReceiveData[2]);
        }
    }
}
