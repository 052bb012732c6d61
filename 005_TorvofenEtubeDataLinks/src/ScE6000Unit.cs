/*
 * Describes one display unit model. A static constructor builds a single UnitSpec shared by every
 * instance: its identity numbers, a firmware file description with one generation entry, and the
 * user-record log items. The same constructor also fills a separate static list of user-setting
 * backup items. Each instance created for a slot points its inherited spec at that shared object
 * and holds display contents that callers assign later.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
  /// <summary>
  /// 表示機CyclocomputerーE6000
  /// </summary>
  public class ScE6000Unit : Unit
  {
    /// <summary>
    /// Built once in the static constructor, which runs before any instance or static member of the
    /// class is used.
    /// </summary>
    private static UnitSpec unitSpec;    // この機器の仕様
    /// <summary>
    /// Filled in the static constructor through the public static setter; because the setter is
    /// public, a later assignment replaces the list for all instances.
    /// </summary>
    private static IEnumerable<UnitLogDefinitionItem> backupDefinitions;   // この機器のバックアップ定義

    // 機器の内容物
    private ScDisplayContents displayContents = null;
        
    /// <summary>
    /// 静的初期化
    /// </summary>
    static ScE6000Unit()  {

      // --------------------
      // この機器の仕様の構築
      // --------------------
      unitSpec = new UnitSpec()
      {
        Category = UnitCategory.SC,   // 種別
        SeriesNo = (byte)8,   // シリーズNo
        UnitNo = (byte)2,   // ユニットNo
        ModelNo = "SC-E6000",   // モデル番号
        MinimumBootloaderGenerationNo = 2,    // BLの世代の最小値
        MaxConnectCount = 1,    // 同時接続数の最大値
      };

      //---------------- 
      //再フラッシュ書き込み用仕様

      unitSpec.Firmware = new FirmwareSpec(){
        DcasFileSpec = new FirmwareFileSpec(){
          BaseFileName = "SCE6000",
          UnitGenerationSpecs = new UnitGenerationInfo[] {new UnitGenerationInfo {
              // The firmware series and unit numbers are read from the spec assigned just above,
              // so the spec's identity fields must be set before this block runs.
              GenerationNo = 0,
              SubstrateNo = 1,
              BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(),
              FirmwareSeriesNo = unitSpec.SeriesNo,
              FirmwareUnitNo = unitSpec.UnitNo
          }}
        }
      };

      // バックアップ・リストアの定義
      unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
      {

         // スピードメーターE6000　ユーザー記録のログの定義 
        SCUnitLogHelper.CreateUnitLogDefinitionItem("DistanceUnit"),
        SCUnitLogHelper.CreateUnitLogDefinitionItem("BackLight"),      // バックライトの明るさ
        SCUnitLogHelper.CreateUnitLogDefinitionItem("Beep"),
        SCUnitLogHelper.CreateUnitLogDefinitionItem("Language"),       // 言語
        SCUnitLogHelper.CreateUnitLogDefinitionItem("DrivingTime"),    // 走行時間
        SCUnitLogHelper.CreateUnitLogDefinitionItem("AverageVelocity"),// 平均速度
        SCUnitLogHelper.CreateUnitLogDefinitionItem("MaximumVelocity"),// 最高速度
        SCUnitLogHelper.CreateUnitLogDefinitionItem("RangeOverview"),   
      };

      // スピードメーターE6000 ユーザーセッティングの定義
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
      };
    }
        


    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="slotNo">スロットNo</param>
    public ScE6000Unit(byte slotNo)
      : base(slotNo)
    {
      // Points the inherited spec field at the spec built in the static constructor.
      spec = unitSpec;
    }

    /// <summary>
    /// この機器の仕様
    /// </summary>
    public static UnitSpec Spec
    {
      get { return ScE6000Unit.unitSpec; }
    }

    /// <summary>
    /// 機器の内容物
    /// </summary>
    public ScDisplayContents DisplayContents
    {
      // Null until a caller assigns contents.
      get {  return displayContents;}
      set {  displayContents = value;}
    }

    public static IEnumerable<UnitLogDefinitionItem> BackupDefinitions
    {
      get => backupDefinitions;
      set => backupDefinitions = value;
    }
  }
}
