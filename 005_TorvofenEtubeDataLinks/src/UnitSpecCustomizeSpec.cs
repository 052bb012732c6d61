/*
 * Defines customization specs: an empty base type, one subclass with per-button function rules,
 * and one subclass with a suspension mode count.
 */
using Torvofen.EtubeCommons;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeDataLinks {
  /// <summary>
  /// Has no members of its own, so either subclass can be held through this one type.
  /// </summary>
  public class CustomizeSpec { }
  //BR-2010等のBUTTONごとの搭載機能相関
  public class SwitchCustomizeSpec : CustomizeSpec {
    public SwitchCustomizeSpec() {
      // The constructor allows duplicated button settings by default, and sets support conditions
      // to an empty sequence so enumerating them never hits null.
      this.IsAllowDuplicatedButtonSettings = true;
      this.SupportConditions = Enumerable.Empty<Commons.EtubeTuple<byte, string>>();
    }
    ///<summary>2つのボタンで同一機能を割り当てたときの有効・無効設定の料理可否</summary>
    public bool IsAllowDuplicatedButtonSettings { get; internal set; }
    ///<summary>指定骨格番号だと、指定各KEY FUNCには対応していない</summary>
    public IEnumerable<Commons.EtubeTuple<byte, string>> SupportConditions { get; internal set; }

    //View側でのdisplay.{Key}の再定義に使う
    public string Key { get; set; }
  }
  //他サスのモード指定がなんかいい感じで指定できないのでその救済のために新規に作った
  public class SuspensionCustomizeSpec : CustomizeSpec {
    public SuspensionCustomizeSpec() {
      // Starts at two modes unless code in this assembly changes it.
      this.MaxModeCount = 2;
    }
    ///<summary>搭載するモード数</summary>
    public int MaxModeCount { get; internal set; }
  }
}
