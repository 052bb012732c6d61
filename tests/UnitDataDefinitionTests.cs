using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    public class UnitDataDefinitionTests
    {
        [Fact]
        public void BikeTypeUnitsFollowGenresAndExceptions()
        {
            var defaultOrders = UnitOrderDefinition.DefaultOrders.ToList();
            var emtb = BikeType.EMTB.GetSupportedUnits().Select(t => t.Item1).ToList();

            // EMTB joins the EMTB1 and EMTB2 genres; the E6002/E6012 drive units of EMTB2 are
            // taken out again for this bike type, and a unit listed by both genres appears once.
            Assert.Contains(DuE8000Unit.Spec, emtb);
            Assert.Contains(ScE6010Unit.Spec, emtb);
            Assert.DoesNotContain(DuE6002Unit.Spec, emtb);
            Assert.DoesNotContain(DuE6012Unit.Spec, emtb);
            Assert.Equal(emtb.Count, emtb.Distinct().Count());
            Assert.DoesNotContain(DuE8000Unit.Spec, BikeType.CityTrekking.GetSupportedUnits().Select(t => t.Item1));

            // The display order of a unit is its place in the default order list.
            Assert.Equal(defaultOrders.IndexOf(DuE8000Unit.Spec), DuE8000Unit.Spec.DisplayOrder);
            Assert.DoesNotContain(-1, emtb.Select(s => defaultOrders.IndexOf(s)));
        }

        [Fact]
        public void DefaultUpdateSettingsGiveReferenceVersionsByInquiryKey()
        {
            var settings = DefaultUpdateSettings.Get();

            Assert.Equal(new[] { "3.0.3", "3.0.3", "3.0.3" }, settings["RD-R9150"].Select(v => v.ToString()));
            // Left/right, -GS and " for Shift" suffixes are dropped from the key, and part
            // numbers are renamed to their model.
            Assert.Equal(new[] { "3.0.0", "3.0.0", "1.0.1" }, settings["ST-6770"].Select(v => v.ToString()));
            Assert.True(settings.ContainsKey("RD-M9050"));
            Assert.True(settings.ContainsKey("SW-M8050"));
            Assert.True(settings.ContainsKey("SM-MU70"));
            Assert.False(settings.ContainsKey("ST-6770-L"));
            Assert.Equal(string.Empty, DefaultUpdateSettings.GetInquiryKey("RD-7970-A"));
        }

        /// <summary>Reads a unit's data for an event as the upload does and parses the JSON it is sent as.</summary>
        private static XElement UploadedUnitData(Unit unit, UnitDataAcquisitionEvent acquisitionEvent)
        {
            var data = new UnitData();
            foreach (var item in UnitDataDefinitions.Get(unit, acquisitionEvent, UnitManager.Master))
            {
                data.Add(new UnitDataItem { Category = item.Category, Name = item.Name, Value = item.GetUnitData(unit) });
            }
            string json = new UnitDataJsonSerializer().Serialize(new[] { data }, false);
            var root = XElement.Load(JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(json), XmlDictionaryReaderQuotas.Max));
            Assert.NotNull(root.Element(UnitDataItemNames.CommonSetting.OutputDateTime));
            return root.Element("unit_data").Elements().Single();
        }

        [Fact]
        public void DriveUnitDataIsReadPerEventAndSerialized()
        {
            var ebike = UnitTests.Connect(SimulatedBike.EBike(), BikeType.EMTB);
            var sim = ebike[DuE8000Unit.Spec.ModelNo];
            sim.Settings[((byte)UnitDataId.TIRE_UPS_CALIBRATION_INFORMATION << 8) | (byte)UnitDataType.TIRE_UPS_CALIBRATION_INFORMATION_TIRS_FR_CIRCUM] = BitConverter.GetBytes((ushort)2230);
            sim.Settings[((byte)UnitDataId.LAMP_FRONT_UPS_INFORMATION << 8) | (byte)UnitDataType.LAMP_FRONT_UPS_INFORMATION_LP_FR_CONNECTION] = new byte[] { 1 };
            // every history record holds its own count: use record r counts 1 x (100 + r), failure record r 2 x (100 + r)
            for (int r = 0; r < 64; r++)
            {
                sim.UseHistory[(byte)r] = new byte[] { 1, (byte)(100 + r), 0, 0, 0 };
                sim.FailureHistory[(byte)r] = new byte[] { 2, (byte)(100 + r), 0, 0, 0 };
            }
            var du = UnitManager.Master;
            XElement full = null;

            foreach (var acquisitionEvent in new[] { UnitDataAcquisitionEvent.ConnectionCompleted, UnitDataAcquisitionEvent.CustomizeCompleted })
            {
                var definition = UnitDataDefinitions.Get(du, acquisitionEvent, du).ToList();
                var unit = UploadedUnitData(du, acquisitionEvent);
                full = full ?? unit;

                // each category holds the items the definition names, unit setting items directly on the unit
                foreach (var category in definition.GroupBy(d => d.Category))
                {
                    var holder = category.Key == UnitDataCategories.UnitSetting ? unit : unit.Element(category.Key);
                    Assert.Equal(category.Select(d => d.Name), holder.Elements().Select(e => e.Name.LocalName).Where(n => category.Any(d => d.Name == n)));
                }
                Assert.Equal(new UnitSerialNo(sim.SerialNo).ToString(), unit.Element(UnitDataItemNames.UnitSetting.DcasSerialNo).Value);
                Assert.Equal("4.1.0", unit.Element(UnitDataItemNames.UnitSetting.FirmwareVersion).Value);
                Assert.Equal("2230", unit.Element(UnitDataCategories.Setting1).Element(UnitDataItemNames.Setting1.TyreCircumference).Value);
                Assert.Equal("1", unit.Element(UnitDataCategories.Setting2).Element(UnitDataItemNames.Setting2.LightConnection).Value);
                Assert.Equal(acquisitionEvent == UnitDataAcquisitionEvent.ConnectionCompleted, unit.Element(UnitDataCategories.UseHistory) != null);
                Assert.Equal(acquisitionEvent == UnitDataAcquisitionEvent.ConnectionCompleted, unit.Element(UnitDataCategories.FailureHistory) != null);
            }

            // the history counts (connection event) are the ones the unit holds, each from a record of its own
            var useCounts = full.Element(UnitDataCategories.UseHistory).Elements()
                .Where(e => e.Name.LocalName != UnitDataItemNames.UseHistory.BackupDateTime && e.Name.LocalName != UnitDataItemNames.UseHistory.TravelingInformation.TotalDistance)
                .Select(e => int.Parse(e.Value)).ToList();
            Assert.NotEmpty(useCounts);
            Assert.All(useCounts, c => Assert.InRange(c, 100, 163));
            Assert.Equal(useCounts.Count, useCounts.Distinct().Count());
            var failure = full.Element(UnitDataCategories.FailureHistory);
            var failureCounts = failure.Elements().Where(e => e.Name.LocalName != UnitDataItemNames.FailureHistory.DTC).Select(e => int.Parse(e.Value)).ToList();
            Assert.All(failureCounts, c => Assert.True(c >= 200 && c <= 326 && c % 2 == 0, c.ToString()));
            Assert.Equal(failureCounts.Count, failureCounts.Distinct().Count());
            var dtc = failure.Element(UnitDataItemNames.FailureHistory.DTC);
            Assert.Equal("array", dtc.Element(UnitDataItemNames.FailureHistory.Dtc.Value).Attribute("type").Value);
            Assert.Equal("string", dtc.Element(UnitDataItemNames.FailureHistory.Dtc.DateTime).Attribute("type").Value);
        }

        [Fact]
        public void UnitsBelowTheUnitDataFirmwareAreRefusedExceptAfterAnUpdate()
        {
            var ebike = SimulatedBike.EBike();
            ebike.Units[0] = new SimulatedUnit(0, DuE8000Unit.Spec, new byte[] { 2, 9, 0, 0 }, 0x120001);
            ebike.Units[1] = new SimulatedUnit(1, ScE8000Unit.Spec, new byte[] { 2, 9, 0, 0 }, 0x120002);
            UnitTests.Connect(ebike, BikeType.EMTB);

            foreach (var spec in new[] { DuE8000Unit.Spec, ScE8000Unit.Spec })
            {
                var unit = UnitManager.AllConnectingUnitList.Single(u => u.UnitSpec == spec);
                Assert.Empty(UnitDataDefinitions.Get(unit, UnitDataAcquisitionEvent.ConnectionCompleted, UnitManager.Master));
                Assert.Empty(UnitDataDefinitions.Get(unit, UnitDataAcquisitionEvent.SingleConnectionCompleted, UnitManager.Master));
                // after a firmware update the unit's identity and new version are still sent
                var updated = UploadedUnitData(unit, UnitDataAcquisitionEvent.FirmwareUpdated);
                Assert.Equal("2.9.0", updated.Element(UnitDataItemNames.UnitSetting.FirmwareVersion).Value);
                Assert.NotNull(updated.Element(UnitDataItemNames.UnitSetting.DcasSerialNo));
            }
        }
    }
}
