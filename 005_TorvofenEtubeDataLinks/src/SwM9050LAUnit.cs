using System;
using System.Collections.Generic;
using System.Linq;

using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
  /// <summary>
  /// SW-M9050 LA unit.
  /// </summary>
  public class SwM9050LAUnit : SwitchFunctionalUnit, ISwitchTypeVariable
  {
    /// <summary>
    /// SW-M9050 LA unit specification.
    /// </summary>
    private static UnitSpec unitSpec;

    /// <summary>
    /// Static constructor.
    /// </summary>
    static SwM9050LAUnit()
    {
      // SwitchType 0x02 marks the assist variant; the shift variant, SW-M9050-L, uses a different
      // switch type value, and SetSwitchType moves between the two classes on that value.
      unitSpec = new UnitSpec()
      {
        // General unit information.
        Category = UnitCategory.SW,
        SeriesNo = 0x09,     // 9
        UnitNo = 0x01,       // SW
        PartNo = 0x01,       // SW-M9050
        SwitchType = 0x02,          //0x00 or 0x02
        ModelNo = "SW-M9050-L for Assist",
        MinimumBootloaderGenerationNo = 2,
        MaxConnectCount = 6,
        IsBleConnection = true,
        Customize = new SwitchCustomizeSpec()
        {
          SupportConditions = new List<EtubeTuple<byte, string>>
          {
            EtubeTuple.Create((byte)6, "Assist Up"),
            EtubeTuple.Create((byte)7, "Assist Down")
          }
        },

        // Firmware related definitions.
        Firmware = new FirmwareSpec()
        {
          DcasFileSpec = new FirmwareFileSpec()
          {
            BaseFileName = "SWM9050",    // The base name of the firmware file.
            DownloadFileName = new string[] { "SWM9050" },  // Batch file name for download
            UnitGenerationSpecs=new UnitGenerationInfo[] 
              { new UnitGenerationInfo()
                {
                  // The firmware numbers are the unit's own series and unit numbers (unitSpec is
                  // still null while this initializer runs).
                  GenerationNo = 0,
                  SubstrateNo = 1,
                  BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(),
                  FirmwareSeriesNo = 0x09,
                  FirmwareUnitNo = 0x01
                }
              }
          }
        },
        // Log
        UnitLogDefinitions=new List<UnitLogDefinitionItem>
        {
          //Switch mode
          new UnitLogDefinitionItem()
          {
            // Reports the static spec's SwitchType, which is always 2 for this class, and not a
            // value read from the device; 0 is shown as shift and any other value as assist.
            Key="SwitchType",
            UnitKey=null,
            LogEnableVersion=CompatibilityConfig.RequiredFirmwareVersion_SwM9050L_3_3_0,
            GetToShowValueInReport=(value,langName,modelNo)=>{return value==0?TextTableManager.GetCommonTextUnitLog("forShift",langName):TextTableManager.GetCommonTextUnitLog("forAssist",langName);},
            GetUnitLogData=(slotNo)=>{ byte? sw = unitSpec.SwitchType; return sw==null?(long?)null:(long?)sw;}
          },
          new UnitLogDefinitionItem()
          {
            Key="SwitchX1",
            UnitKey=null,
            GetToShowValueInReport=(value,langName,modelNo)=>{ 
              // Only conditions 6 and 7, the two assist functions, have display text; any other
              // value shows as empty.
              string back;
              switch(value)
              {
                case 6:
                  back=TextTableManager.GetCommonTextUnitLog("Assist Up",langName);
                  break;
                case 7:
                  back=TextTableManager.GetCommonTextUnitLog("Assist Down",langName);
                  break;
                default:
                  back=string.Empty;
                  break;
              }
              return back;
            },
            GetUnitLogData = (slotNo) =>
            {
              // Falls back to the preset connecting list when the slot holds no registered switch
              // unit.
              SwitchFunctionalUnit u = UnitManager.Get(slotNo) as SwitchFunctionalUnit; 
              if (u == null)
              { 
                u=UnitManager.PresetConnectingUnitList.FirstOrDefault(x=>x.SlotNo==slotNo) as SwitchFunctionalUnit; 
              }
              // A failed condition load gives null, so the log records no value instead of a stale
              // one.
              if (!u.LoadSwitchCondition())
              {
                return null;
              }
              // First throws if the unit defines no X1 button; this class always defines one.
              var button = u.Buttons.First(s => s.ButtonType == SwitchButtonType.X1);
              return (long)button.ConditionValue;
            }
          },
          new UnitLogDefinitionItem()
          {
            Key="SwitchY1",
            UnitKey=null,
            GetToShowValueInReport=(value,langName,modelNo)=>{ 
              string back;
              switch(value)
              {
                case 6:
                  back=TextTableManager.GetCommonTextUnitLog("Assist Up",langName);
                  break;
                case 7:
                  back=TextTableManager.GetCommonTextUnitLog("Assist Down",langName);
                  break;
                default:
                  back=string.Empty;
                  break;
              }
              return back;
            },
            GetUnitLogData = (slotNo) =>
            {
              // Same lookup as SwitchX1: registered unit first, then the preset connecting list.
              SwitchFunctionalUnit u = UnitManager.Get(slotNo) as SwitchFunctionalUnit; 
              if (u == null)
              { 
                u=UnitManager.PresetConnectingUnitList.FirstOrDefault(x=>x.SlotNo==slotNo) as SwitchFunctionalUnit; 
              }
              // Gives null when the switch conditions cannot be loaded.
              if (!u.LoadSwitchCondition())
              {
                return null;
              }
              var button = u.Buttons.First(s => s.ButtonType == SwitchButtonType.Y1);
              return (long)button.ConditionValue;
            }
          },
          new UnitLogDefinitionItem()
          {
            Key="SwitchX2",
            UnitKey=null,
            GetToShowValueInReport=(value,langName,modelNo)=>{ 
              // X2 values are logged but never given display text.
              return string.Empty;
            },
            GetUnitLogData = (slotNo) =>
            {
              // Same unit lookup and load as the other buttons.
              SwitchFunctionalUnit u = UnitManager.Get(slotNo) as SwitchFunctionalUnit; 
              if (u == null)
              { 
                u=UnitManager.PresetConnectingUnitList.FirstOrDefault(x=>x.SlotNo==slotNo) as SwitchFunctionalUnit; 
              }
              if (!u.LoadSwitchCondition())
              {
                return null;
              }
              var button = u.Buttons.First(s => s.ButtonType == SwitchButtonType.X2);
              return (long)button.ConditionValue;
            }

          },
          new UnitLogDefinitionItem()
          {
            Key="SwitchY2",
            UnitKey=null,
            GetToShowValueInReport=(value,langName,modelNo)=>{ 
              // Y2 values are logged but never given display text.
              return string.Empty;
            },
            GetUnitLogData = (slotNo) =>
            {
              // Same unit lookup and load as the other buttons.
              SwitchFunctionalUnit u = UnitManager.Get(slotNo) as SwitchFunctionalUnit; 
              if (u == null)
              { 
                u=UnitManager.PresetConnectingUnitList.FirstOrDefault(x=>x.SlotNo==slotNo) as SwitchFunctionalUnit; 
              }
              if (!u.LoadSwitchCondition())
              {
                return null;
              }
              var button = u.Buttons.First(s => s.ButtonType == SwitchButtonType.Y2);
              return (long)button.ConditionValue;
            }
          } 
        }
      };

      //by SWX v3.1.0
      unitSpec.RequireDflySettingVersion = FirmwareVersion.Invalid;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="slotNo">Slot No.</param>
    public SwM9050LAUnit(byte slotNo)
      : base(slotNo)
    {
      // Instances share the static spec, so it holds model data only.
      this.spec = unitSpec;
    }

    /// <summary>
    /// Gets the unit specification.
    /// </summary>
    public static UnitSpec Spec
    {
      get
      {
        // Returns the shared spec object itself.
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
        new SwitchButton(SwitchButtonType.X1, SwitchConditionType.SW_A, 6),
        new SwitchButton(SwitchButtonType.X2, SwitchConditionType.SW_C, 6),
        new SwitchButton(SwitchButtonType.Y1, SwitchConditionType.SW_B, 7),
        new SwitchButton(SwitchButtonType.Y2, SwitchConditionType.SW_S, 7)
      };
    }

    #endregion

    #region ISwitchTypeVariable members.


    /// <summary>
    /// Gets a value indicating whether configured firmware version is supported and 
    /// then setting of possible unit is effective or not.
    /// @since v3.1.1
    /// </summary>
    public bool IsSupportedVersionToSusSetting
    {
      get
      {
        // A null version means the firmware version is unknown and counts as unsupported;
        // otherwise it must be at least the 3.2.0 requirement.
        return Version == null ? false : Version.CompareTo(CompatibilityConfig.RequiredFirmwareVersion_SwM9050L_3_2_0) >= 0;
      }
    }
    /// <summary>
    /// Change setting to specified value and then, new Unit information object will be created.
    /// </summary>
    /// <param name="switchType">New switch type.</param>
    /// <returns>
    ///   Success, unit object of new information.
    ///   Failed, null. 
    /// </returns>
    /// <remarks>
    /// All properties of new unit object is copied from original unit except distinctive part.
    /// If the original unit is SW-M9050 L (switch type = 0), the new unit must be 
    /// SW-M9050 LA (switch type = 2), and vice versa.
    /// </remarks>
    public Unit SetSwitchType(byte switchType)
    {
      // The device is written first; a new unit object is made only after the command succeeds.
      CommunicationResult result = EtubeDataLinksDccCommand.SetSwitchType(SlotNo, switchType);
      // On any other result the method falls through and returns null.
      if (result == CommunicationResult.Success)
      {
        // Define unit to set.
        if (switchType == this.UnitSpec.SwitchType && this.UnitSpec.SwitchType != null)
        {
          // Same as current unit.
          return this;
        }
        else if (switchType == SwM9050LUnit.Spec.SwitchType && SwM9050LUnit.Spec.SwitchType != null)
        {
          // Current unit will be changed to SW-M9050 L.
          SwM9050LUnit unit = new SwM9050LUnit(SlotNo);
          // Carries this instance's information over to the new shift-mode object so the slot
          // keeps its state.
          CopyInstanceInfoTo(unit);

          // The caller must swap in this new object, because the old one still describes assist
          // mode.
          return unit;
        }
      }

      // Failed to set value to the unit.
      return null;

    }

    /// <summary>
    /// Gets the opposite switch type value.
    /// </summary>
    /// <returns>Switch Type value</returns>
    public byte? GetOppositionSwitchValue()
    {
      // The opposite of assist mode is always the shift model's switch type.
      return SwM9050LUnit.Spec.SwitchType;
    }
    #endregion
  }
}
