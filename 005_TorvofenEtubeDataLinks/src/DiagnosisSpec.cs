/*
 * Holds a diagnosis item's display order, which only code in this assembly can set.
 */
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks {
  public class DiagnosisSpec {
    //表示順,0だと検査アイテムの最後に追加される
    public int Order { get; internal set; }
  }
}
