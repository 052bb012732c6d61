/*
 * Holds the fixed description of one unit model: identity numbers, connection limits,
 * customization, firmware and log settings. When no explicit value was stored, the genre and
 * function properties fall back to UnitGenreDefinition and UnitKeyFuncDefinition lookups. That
 * lookup runs on every read rather than being cached. Two specs are equal through IEquatable when
 * SeriesNo, UnitNo and ModelNo all match.
 */
using Commons;
using Torvofen.EtubeCommons;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks {
  /// <summary>
  /// ユニットタイプごとのハードウェア仕様リンク
  /// </summary>
  [System.Diagnostics.DebuggerDisplay("<#UnitSpec: [{SeriesNo}, {UnitNo}] {ModelNo}>")]
  public class UnitSpec : System.IEquatable<UnitSpec> {
    /// <summary>
    /// SubstrateNoes starts as a one-element array rather than null, and
    /// MinimumBootloaderGenerationNo starts at 1, until a caller sets them.
    /// </summary>
    public UnitSpec() {
      //あくまでもデフォルト値。nullではないという前提のコードがあるので
      this.SubstrateNoes = new byte[1];

      //古い仕様では指定ないので、ひとまず初代とする
      this.MinimumBootloaderGenerationNo = 1;
    }

    /// <summary>
    /// Null means not set; the getter then asks UnitGenreDefinition.GetGenres(this), and assigning
    /// null restores that fallback.
    /// </summary>
    private IDictionary<Genre, UnitGenreRelation> definedGenres = null;
    //ユニットカテゴリ
    public UnitCategory Category { get; set; }
    //製品としてのツリーレベル
    public byte SeriesNo { get; set; }
    //LINKSとしてのユニットで一意の中立直列番号
    public byte UnitNo { get; set; }
    //基板バリエーション
    public byte? PartNo { get; set; }
    //スイッチタイプ
    public byte? SwitchType { get; set; }
    //製品としての系列を一意にする識別のための拡張
    public bool IsBleConnection { get; set; }
    //親機のステータスから接続機器の種類を絞り込むためのパラメータの条件
    public byte[] ModelDiscriminationParams { get; set; }
    /// <summary>
    /// The setter is internal, so code outside this assembly can read the sequence but cannot
    /// replace it.
    /// </summary>
    public System.Collections.Generic.IEnumerable<byte> SubstrateNoes { get; internal set; }
    //識別用の型名
    public string ModelNo { get; set; }
    //短縮型名
    public string ShortModelNo { get; set; }

    public long MaxConnectCount { get; set; }
    public bool IsMaster { get; set; }
    public bool IsDummy { get; set; }
    public bool HasSmBcr2Connector {
      get {
        // Reads DefinedKeyFunc, so it may trigger the UnitKeyFuncDefinition lookup when no key
        // function was set.
        return Commons.Extensions.HasFlag<KeyFunc>(this.DefinedKeyFunc, KeyFunc.ChargerSocket);
      }
    }
    ///<summary>ユニットが持つジャンルとその役割を指定します。</summary>
    public IDictionary<Genre, UnitGenreRelation> DefinedGenres {
      get { return definedGenres ?? Torvofen.EtubeDataLinks.UnitGenreDefinition.GetGenres(this); }
      set { definedGenres = value; }
    }
    private MasterFunc definedMasterFunc = MasterFunc.None;
    public MasterFunc DefinedMasterFunc {
      // MasterFunc.None doubles as the unset marker, so assigning None cannot force an empty
      // result; the next read returns UnitKeyFuncDefinition.GetMasterFunc(this) instead. The three
      // properties below follow the same rule with their own lookups.
      get { return definedMasterFunc == MasterFunc.None ? Torvofen.EtubeDataLinks.UnitKeyFuncDefinition.GetMasterFunc(this) : definedMasterFunc; }
      set { definedMasterFunc = value; }
    }
    private MasterFunc definedMasterEssentialFunc = MasterFunc.None;
    public MasterFunc DefinedMasterEssentialFunc {
      get { return definedMasterEssentialFunc == MasterFunc.None ? Torvofen.EtubeDataLinks.UnitKeyFuncDefinition.GetEssentialFunc(this) : definedMasterEssentialFunc; }
      set { definedMasterEssentialFunc = value; }
    }
    private KeyFunc definedKeyFunc = KeyFunc.None;
    public KeyFunc DefinedKeyFunc {
      get { return definedKeyFunc == KeyFunc.None ? Torvofen.EtubeDataLinks.UnitKeyFuncDefinition.GetKeyFunc(this) : definedKeyFunc; }
      set { definedKeyFunc = value; }
    }
    private KeyFunc definedProhibitFunc = KeyFunc.None;
    public KeyFunc DefinedProhibitFunc {
      get { return definedProhibitFunc == KeyFunc.None ? Torvofen.EtubeDataLinks.UnitKeyFuncDefinition.GetProhibitFunc(this) : definedProhibitFunc; }
      set { definedProhibitFunc = value; }
    }
    //ユニットストアでの表示順
    public int DisplayOrder { get; set; }
    public IEnumerable<Torvofen.EtubeDataLinks.CustomizeSpec> Customizes { get; set; }
    public Torvofen.EtubeDataLinks.CustomizeSpec Customize { get; set; }
    public Torvofen.EtubeDataLinks.DiagnosisSpec Diagnosis { get; set; }
    public Torvofen.EtubeDataLinks.PresetSpec Preset { get; set; }
    public Torvofen.EtubeDataLinks.FirmwareSpec Firmware { get; set; }
    public IEnumerable<UnitLogDefinitionItem> UnitLogDefinitions { get; set; }
    public IEnumerable<SwitchCustomizeSpec> SwCustomizeSpecs { get; set; }

    /// <summary>
    /// Starts at FirmwareVersion.Minimum; St9070LUnit, for one, sets its own value from
    /// CompatibilityConfig.
    /// </summary>
    private Torvofen.EtubeCommons.FirmwareVersion requireDflySettingVersion = Torvofen.EtubeCommons.FirmwareVersion.Minimum;

    public Torvofen.EtubeCommons.FirmwareVersion RequireDflySettingVersion {
      get { return this.requireDflySettingVersion; }
      set { this.requireDflySettingVersion = value; }
    }
    #region System.IEquatable<UnitSpec>の実装

    /// <summary>
    /// This is an explicit implementation, so it is used only through an IEquatable&lt;UnitSpec&gt;
    /// reference. ModelNo is compared with string equality, and a null other throws
    /// NullReferenceException.
    /// </summary>
    bool System.IEquatable<UnitSpec>.Equals(UnitSpec other) {
      return this.SeriesNo == other.SeriesNo && this.UnitNo == other.UnitNo && this.ModelNo == other.ModelNo;
    }
    #endregion
    ///<summary>親機が持つ最低限のバイト列の世代番号</summary>
    public int MinimumBootloaderGenerationNo { get; set; }
  }
}
