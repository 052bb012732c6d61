using System;
using System.Collections.Generic;

using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
  /// <summary>
  /// ST-R8060-R Unit
  /// </summary>
  public class StR8060RUnit : SwitchFunctionalUnit
  {
    /// <summary>
    /// ST-R8060-R Unit specification.
    /// </summary>
    private static UnitSpec unitSpec;

    /// <summary>
    /// Static constructor.
    /// </summary>
    static StR8060RUnit()
    {
      // The spec is built once per type and shared by every instance; changing it at run time
      // changes it for all slots of this model.
      unitSpec = new UnitSpec()
      {
        // General unit information.
        Category = UnitCategory.ST,
        SeriesNo = 0x14,     // 20
        UnitNo = 0x01,       // ST
        PartNo = 0x09,       // ST-R8060-R
        ModelNo = "ST-R8060-R",
        MinimumBootloaderGenerationNo = 3,
        MaxConnectCount = 6,
        IsBleConnection = true,
        Customize = new SwitchCustomizeSpec()
        {
          SupportConditions = new List<EtubeTuple<byte, string>>
          {
            EtubeTuple.Create((byte)0, "Front Shift Up"),
            EtubeTuple.Create((byte)1, "Front Shift Down"),
            EtubeTuple.Create((byte)2, "Rear Shift Up"),
            EtubeTuple.Create((byte)3, "Rear Shift Down")
          }
        },

        // Firmware related definitions.
        Firmware = new FirmwareSpec()
        {
          DcasFileSpec = new FirmwareFileSpec()
          {
            BaseFileName = "STR9150",    // The base name of the firmware file.
            DownloadFileName = new string[] { "STR9150" },  // Batch file name for download
            UnitGenerationSpecs = new UnitGenerationInfo[] 
              { new UnitGenerationInfo()
                {
                  // Firmware and boot patch come from the ST-R9150-L series and unit numbers, so
                  // this model is matched to that firmware line rather than its own numbers.
                  GenerationNo = 0,
                  SubstrateNo = 1,
                  BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(),
                  FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                  FirmwareUnitNo = StR9150LUnit.Spec.UnitNo
                }
              }
          },

          BootPatchSpec = new FirmwareFileSpec()
          {
            BaseFileName = Torvofen.EtubeData.Constants.BootBatchIdentifier.Revision05,   // The base name of the Boot Patch Setting file.
            UnitGenerationSpecs = new UnitGenerationInfo[] 
              { new UnitGenerationInfo()
                {
                  GenerationNo = 0,
                  SubstrateNo = 1,
                  BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(),
                  FirmwareSeriesNo = StR9150LUnit.Spec.SeriesNo,
                  FirmwareUnitNo = StR9150LUnit.Spec.UnitNo
                }
              }
          }
        },

        // Log
        UnitLogDefinitions = new List<UnitLogDefinitionItem>
        {
          StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
        },
      };

      //by SWX v3.1.0
      unitSpec.RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly;

    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="slotNo">Slot No</param>
    public StR8060RUnit(byte slotNo)
      : base(slotNo)
    {
      // Every instance points at the same static spec object, so per-unit state must not be stored
      // in it.
      this.spec = unitSpec;
    }

    /// <summary>
    /// Gets the unit specification.
    /// </summary>
    public static UnitSpec Spec
    {
      get
      {
        // Returns the shared object itself, so callers that modify it affect every instance.
        return unitSpec;
      }
    }

    #region SwitchFunctionalUnit members.

    /// <summary>
    /// Create definition about switch buttons.
    /// </summary>
    /// <returns>Set of switch ID and Switch Condition Type.</returns>
    protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
    {
      // (ID, Condition Type).
      return new SwitchButton[]
      {
        new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_S, 2),
        new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_A, 15)
      };
    }

    #endregion
  }
}
