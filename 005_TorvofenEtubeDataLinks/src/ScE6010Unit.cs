/*
 * Describes a display unit model with two firmware descriptions: a main file spec, and a second
 * file spec with a write address, timeouts and a retry limit. The static constructor builds the
 * shared UnitSpec and a user-record log list. It also builds a user-setting backup list whose last
 * item, for the shift number limit, takes a version constant. Each instance points its spec at the
 * shared one. Its constructor then builds that instance's own two-button switch definition, which
 * callers read through a property whose setter is private.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
  /// <summary>
  /// 表示機CyclocomputerーE6010
  /// </summary>
  public class ScE6010Unit : MultipleFirmwareUnit
  {
    /// <summary>
    /// Shared by every instance and set once in the static constructor.
    /// </summary>
    private static UnitSpec unitSpec;      // この機器の仕様
    /// <summary>
    /// Per instance; assigned only in the constructor, through the private setter of Buttons.
    /// </summary>
    private IEnumerable<SwitchButton> buttons;

    // 機器の内容物
    private ScDisplayContents displayContents = null;
    /// <summary>
    /// Static like the spec, so the list assigned in the static constructor applies to all
    /// instances.
    /// </summary>
    private static IEnumerable<UnitLogDefinitionItem> backupDefinitions;

    /// <summary>
    /// 静的初期化
    /// </summary>
    static ScE6010Unit()
    {

      // --------------------
      // この機器の仕様の構築
      // --------------------
      unitSpec = new UnitSpec()
      {
        Category = UnitCategory.SC,   // 種別
        SeriesNo = (byte)12,   // シリーズNo
        UnitNo = (byte)2,   // ユニットNo
        ModelNo = "SC-E6010",   // モデル番号
        MinimumBootloaderGenerationNo = 2,    // BLの世代の最小値
        MaxConnectCount = 1,    // 同時接続数の最大値
      };

      //---------------- 
      //使用できるソフトウェアファイルの仕様

      unitSpec.Firmware = new FirmwareSpec{
        DcasFileSpec = new FirmwareFileSpec{
          BaseFileName = "SCE6010-D",
          UnitGenerationSpecs = new UnitGenerationInfo[]{new UnitGenerationInfo{
              // The series and unit numbers are read from the spec assigned just above, so the
              // spec's identity fields must be set before this initialiser runs.
              GenerationNo = 0,
              SubstrateNo = 2,
              BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(),
              FirmwareSeriesNo = unitSpec.SeriesNo,
              FirmwareUnitNo = unitSpec.UnitNo
          }}
        },
        RenesasSpec = new FirmwareSpec.RenesasFirmwareSpec{
          FileSpec = new FirmwareFileSpec{
            BaseFileName = "SCE6010-M",
            UnitGenerationSpecs = new UnitGenerationInfo[]{new UnitGenerationInfo{
                // The second file spec repeats the first one's generation and identity numbers and
                // differs in its base file name and in the transfer settings that follow.
                GenerationNo = 0,
                SubstrateNo = 2,
                BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(),
                FirmwareSeriesNo = unitSpec.SeriesNo,
                FirmwareUnitNo = unitSpec.UnitNo
          } }
          },
          
          WriteAddress = 0x00004000,
          UpdateStateTimeout = 6000,
          StartTimeout = 6000,
          WriteAddressSetTimeout = 4000,
          CheckSumTimeout = 2000,
          WaitAfterWrite = 100,
          FinishTimeout = 21000,
          ResetTimeout = 6000,
          MaxRetryCount = 5,
        }
      };

      // --------------------
      // バックアップ・リストアの定義
      // --------------------
      unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
      {
        // 表示機E6010　ユーザー記録のログの定義 
        SCUnitLogHelper.CreateUnitLogDefinitionItem("DistanceUnit"),
        SCUnitLogHelper.CreateUnitLogDefinitionItem("BackLight"),      // バックライトの明るさ
        SCUnitLogHelper.CreateUnitLogDefinitionItem("Beep"),
        SCUnitLogHelper.CreateUnitLogDefinitionItem("Language"),       // 言語
        SCUnitLogHelper.CreateUnitLogDefinitionItem("DrivingTime"),    // 走行時間
        SCUnitLogHelper.CreateUnitLogDefinitionItem("AverageVelocity"),// 平均速度
        SCUnitLogHelper.CreateUnitLogDefinitionItem("MaximumVelocity"),// 最高速度
        SCUnitLogHelper.CreateUnitLogDefinitionItem("RangeOverview"),   
        SCUnitLogHelper.CreateUnitLogDefinitionItem("Cadence"),
        SCUnitLogHelper.CreateUnitLogDefinitionItem("BackLightBrightness"),
        SCUnitLogHelper.CreateUnitLogDefinitionItem("FontColor"),

      };
      // 表示機E6010　ユーザーセッティングの定義
      BackupDefinitions = new List<UnitLogDefinitionItem>()
      {
        DUUnitLogHelper.CreateItemTireCircumference(),
        DUUnitLogHelper.CreateItemRearForm(),
        DUUnitLogHelper.CreateItemRearPowerType(),
        DUUnitLogHelper.CreateItemMaxGear(),
        DUUnitLogHelper.CreateItemFrontTeeth(),
        DUUnitLogHelper.CreateItemRearTeeth(),
        DUUnitLogHelper.CreateItemLamp(),
        DUUnitLogHelper.CreateItemMountingAngle(),
        DUUnitLogHelper.CreateItemAssistPattern(),
        DUUnitLogHelper.CreateItemShiftNumberLimit(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_3_1_0)
      };


    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="slotNo">スロットNo</param>
    public ScE6010Unit(byte slotNo)
      : base(slotNo)
    {
      // Points the inherited spec field at the shared static spec before the per-instance buttons
      // are built.
      spec = unitSpec;

      // スイッチ操作の定義
      Buttons = CreateSwitchButtonDefinition();
    }

    /// <summary>
    /// この機器の仕様
    /// </summary>
    public static UnitSpec Spec
    {
      get { return ScE6010Unit.unitSpec; }
    }

    /// <summary>
    /// 機器の内容物
    /// </summary>
    public ScDisplayContents DisplayContents
    {
      // Null until a caller assigns contents.
      get { return displayContents; }
      set { displayContents = value; }
    }

    
    /// <summary>
    /// スイッチボタンの定義
    /// </summary>
    public IEnumerable<SwitchButton> Buttons
    {
      get => buttons;
      // The private setter means code outside the class cannot replace the button list after
      // construction.
      private set => buttons = value;
    }

    /// <summary>
    /// スイッチボタンの定義を作る
    /// </summary>
    /// <returns>作成したスイッチボタンの定義</returns>
    private IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
    {
      // A new array is created on each call, so every instance gets its own two buttons; each
      // pairs a button type with no switch condition and a one-byte code, 0x00 for the power
      // button and 0x01 for the lamp button.
      return new SwitchButton[]{
        // 電源ボタン
        new SwitchButton(SwitchButtonType.Power, SwitchConditionType.None, (byte)0x00),
    
        // ライトボタン
        new SwitchButton(SwitchButtonType.Lamp, SwitchConditionType.None, (byte)0x01),
      };
    }

    /// <summary>
    /// The static constructor fills this through the public setter, and any later assignment
    /// replaces the list for every instance.
    /// </summary>
    public static IEnumerable<UnitLogDefinitionItem> BackupDefinitions
    {
      get => backupDefinitions;
      set => backupDefinitions = value;
    }
  }
}
