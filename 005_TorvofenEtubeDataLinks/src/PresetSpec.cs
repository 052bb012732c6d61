/*
 * Holds a preset's display order, which only code in this assembly can set.
 */
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks {
  public class PresetSpec {
    //表示順
    public int Order { get; internal set; }
  }
}
