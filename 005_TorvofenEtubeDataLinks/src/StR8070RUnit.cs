/*
 * Defines the ST-R8070-R switch unit through one static UnitSpec that the static constructor fills
 * and the constructor and Spec property hand out. The spec carries part number 0x0C, a shared
 * condition list with codes 0 to 5, and condition lists per switch keyed SwitchX, SwitchY and
 * SwitchA. It also carries firmware and boot-patch rules that point at StR9150LUnit's numbers, and
 * log entries for the same three keys. CreateSwitchButtonDefinition maps X, Y and A to SW_A, SW_B
 * and SW_S with values 3, 2 and 5: Rear Shift Down, Rear Shift Up and Cycle Computer(Right). It
 * also adds a SW_C dummy with value 15. CreateDummyButtons returns one disabled SW_C dummy.
 */
using System;
using System.Collections.Generic;

using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
  /// <summary>
  /// ST-R8070-R Unit
  /// </summary>
  public class StR8070RUnit : SwitchFunctionalUnit
  {
    /// <summary>
    /// ST-R8070-R Unit specification.
    /// </summary>
    private static UnitSpec unitSpec;

    /// <summary>
    /// Static constructor.
    /// </summary>
    static StR8070RUnit()
    {
      // The initializer builds the whole spec in one expression, and RequireDflySettingVersion is
      // assigned after it finishes. Reading StR9150LUnit.Spec during the initializer runs that
      // type's static constructor before this one completes. The general Customize list has no
      // D-FLY codes, since those belong only to the per-switch lists.
      unitSpec = new UnitSpec()
      {
        // General unit information.
        Category = UnitCategory.ST,
        SeriesNo = 0x14,     // 20
        UnitNo = 0x01,       // ST
        PartNo = 0x0C,       // ST-R8070-R
        ModelNo = "ST-R8070-R",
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
            EtubeTuple.Create((byte)3, "Rear Shift Down"),
            EtubeTuple.Create((byte)4, "Cycle Computer(Left)"),
            EtubeTuple.Create((byte)5, "Cycle Computer(Right)")
          }
        },
        SwCustomizeSpecs = new List<SwitchCustomizeSpec>
        {
          new SwitchCustomizeSpec()
          {
            // Each SwCustomizeSpec key is the same string used for a log entry below and names one
            // of the X, Y or A buttons. X and Y share codes 0 to 3 and 10 to 13. A alone adds 4
            // and 5, which fits the A button's value 5, Cycle Computer(Right).
            Key = "SwitchX",
            SupportConditions = new List<EtubeTuple<byte, string>>
            {
              EtubeTuple.Create((byte)0, "Front Shift Up"),
              EtubeTuple.Create((byte)1, "Front Shift Down"),
              EtubeTuple.Create((byte)2, "Rear Shift Up"),
              EtubeTuple.Create((byte)3, "Rear Shift Down") ,
              EtubeTuple.Create((byte)10, "D-FLY Ch1"),
              EtubeTuple.Create((byte)11, "D-FLY Ch2"),
              EtubeTuple.Create((byte)12, "D-FLY Ch3"),
              EtubeTuple.Create((byte)13, "D-FLY Ch4")
            }
          },
          new SwitchCustomizeSpec()
          {
            Key = "SwitchY",
            SupportConditions = new List<EtubeTuple<byte, string>>
            {
              EtubeTuple.Create((byte)0, "Front Shift Up"),
              EtubeTuple.Create((byte)1, "Front Shift Down"),
              EtubeTuple.Create((byte)2, "Rear Shift Up"),
              EtubeTuple.Create((byte)3, "Rear Shift Down"),
              EtubeTuple.Create((byte)10, "D-FLY Ch1"),
              EtubeTuple.Create((byte)11, "D-FLY Ch2"),
              EtubeTuple.Create((byte)12, "D-FLY Ch3"),
              EtubeTuple.Create((byte)13, "D-FLY Ch4")
            }
          },
          new SwitchCustomizeSpec()
          {
            Key = "SwitchA",
            SupportConditions = new List<EtubeTuple<byte, string>>
            {
              EtubeTuple.Create((byte)0, "Front Shift Up"),
              EtubeTuple.Create((byte)1, "Front Shift Down"),
              EtubeTuple.Create((byte)2, "Rear Shift Up"),
              EtubeTuple.Create((byte)3, "Rear Shift Down"),
              EtubeTuple.Create((byte)4, "Cycle Computer(Left)"),
              EtubeTuple.Create((byte)5, "Cycle Computer(Right)") ,
              EtubeTuple.Create((byte)10, "D-FLY Ch1"),
              EtubeTuple.Create((byte)11, "D-FLY Ch2"),
              EtubeTuple.Create((byte)12, "D-FLY Ch3"),
              EtubeTuple.Create((byte)13, "D-FLY Ch4")
            }
          },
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
                  // The DCAS generation entry takes FirmwareSeriesNo and FirmwareUnitNo from
                  // StR9150LUnit.Spec rather than from this unit's 0x14 and 0x01, which agrees
                  // with the STR9150 file names. It uses generation 0, substrate 1 and a
                  // default-constructed BootloaderVersion.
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
                  // This entry matches the DCAS generation entry exactly, so the boot-patch file
                  // set is chosen with the same generation, substrate and StR9150L numbers. Edit
                  // both entries together.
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
          StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
          StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchA"),
        },
      };

      //by SWX v3.1.0
      unitSpec.RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_StR9150_DFly;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="slotNo">Slot No</param>
    public StR8070RUnit(byte slotNo)
      : base(slotNo)
    {
      // The instance spec is set only after base(slotNo) returns, and it takes the static spec,
      // which is already fully built.
      this.spec = unitSpec;
    }

    /// <summary>
    /// Gets the unit specification.
    /// </summary>
    public static UnitSpec Spec
    {
      // This static getter gives callers the spec without needing a unit instance.
      get
      {
        // Returns the same field that instances receive, so Spec and an instance's spec start out
        // the same.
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
        new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, 3),
        new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, 2),
        new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_C, 15),
        new SwitchButton(SwitchButtonType.A, SwitchConditionType.SW_S, 5)
      };
    }

    /// <summary>
    /// Create definition about dummy switches.
    /// </summary>
    /// <returns>
    /// Set of switch ID and Switch Condition Type.
    /// </returns>
    protected override IEnumerable<SwitchButton> CreateDummyButtons()
    {
      // (ID, Condition Type).
      return new SwitchButton[]
      {
        new SwitchButton(SwitchButtonType.Dummy, SwitchConditionType.SW_C){IsEnabled = false }
      };
    }
    #endregion
  }
}
