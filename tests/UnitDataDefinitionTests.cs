using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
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
    }
}
