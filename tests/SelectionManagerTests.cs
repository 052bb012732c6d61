using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// The rules the category selection screens rely on: AllowEdit reaches every choice, each change
    /// is reported once through the manager, and a handler can refuse a change.
    /// </summary>
    public class SelectionManagerTests
    {
        [Fact]
        public void AllowEditReachesEveryItemIncludingLaterOnes()
        {
            var manager = new SelectionManager<UnitCategory>();
            var st = new SelectionData<UnitCategory>(UnitCategory.ST);
            manager.AddItem(st);
            manager.AllowEdit = true;
            var sw = new SelectionData<UnitCategory>(UnitCategory.SW);
            manager.AddItem(sw);
            Assert.True(st.AllowEdit && sw.AllowEdit);

            manager.AllowEdit = false;
            Assert.False(st.AllowEdit || sw.AllowEdit);
        }

        [Fact]
        public void SelectionChangedReportsEachChangeAndAHandlerCanRefuseIt()
        {
            var manager = new SelectionManager<UnitCategory>();
            var fd = new SelectionData<UnitCategory>(UnitCategory.FD) { SelectedCount = 1 };
            var rd = new SelectionData<UnitCategory>(UnitCategory.RD) { Selected = true, SelectedCount = 2 };
            manager.AddItem(fd);
            manager.AddItem(rd);
            var seen = new List<string>();
            manager.SelectionChanged += (s, e) =>
            {
                seen.Add(e.Item + ":" + e.Selected);
                // the rear derailleur may not be left out (as the count dialog's Cancel does)
                if (e.Item == UnitCategory.RD) e.Selected = true;
            };

            fd.Selected = true;
            fd.Selected = true;
            rd.Selected = false;

            Assert.Equal(new[] { "FD:True", "RD:False", "RD:True" }, seen);
            Assert.True(rd.Selected);
            Assert.Equal(UnitStatus.Select, rd.SelectionStatus);
            Assert.Equal(2, manager.Items.Count(i => i.Selected));
            Assert.Equal(new[] { 1, 2 }, manager.Items.Select(i => i.SelectedCount));

            // the category's picture shows while its unit is processing normally
            rd.SelectionStatus = UnitStatus.Processing;
            using (var picture = new UnitSelectionControl<UnitCategory>(new UnitImageInformation(), new[] { rd }))
            {
                picture.UpdateImage();
                Assert.NotNull(picture.Image);
            }
        }
    }
}
