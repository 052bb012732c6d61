using System.Linq;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.OperationCounter;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// The operation counter, through the wizard screens in a form, with a simulated suspension
    /// switch behind the SM-PCE1 stand-in.
    /// </summary>
    public class OperationCounterTests
    {
        [Fact]
        public void OperationCounterOfTheSwitchGivesTheStandInsCounts()
        {
            var bike = new SimulatedBike();
            var sw = new SimulatedUnit(0, SwRl70Unit.Spec, new byte[] { 4, 1, 0, 0 }, 0x130001);
            sw.MemoryData[1] = 5;
            sw.MemoryData[2] = 7;
            sw.MemoryData[3] = 70000;
            bike.Units.Add(sw);
            UnitTests.Connect(bike, BikeType.MTB);
            using (var form = WizardHost.ShowWizard(out WizardPanel wizard))
            {
                wizard.Next(new SwitchPositionInquiryOpCntPanel());
                WizardHost.Button(form, "btnRight").PerformClick();
                var counter = Assert.IsType<GetOperationCounterPanel>(wizard.CurrentContent);
                WizardHost.PumpUntil(() => WizardHost.Rows(counter).Count > 0);
                Assert.Equal(new[]
                {
                    new[] { SwRl70LUnit.Spec.ModelNo, "Position 1", "5" },
                    new[] { SwRl70LUnit.Spec.ModelNo, "Position 2", "7" },
                    new[] { SwRl70LUnit.Spec.ModelNo, "Position 3", "70000" },
                    new[] { SwRl70LUnit.Spec.ModelNo, "Total", "70012" },
                }, WizardHost.Rows(counter));
            }
        }
    }
}
