using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// SC-E6000/SC-E6010のバックライト点灯モード
    /// </summary>
    public enum ScE6000BlMode : byte
    {
        BlOff = 0,
    }

    /// <summary>
    /// リンクモデル(SC-E6010)のバックライト点灯モード
    /// </summary>
    public enum ShushuLinkBlMode : byte
    {
        BlOff = 0,
    }

    /// <summary>
    /// 接続されていないユニット(プリセット)の設定項目を決めるときに仮定するファームウェアバージョン
    /// </summary>
    public static class DefalutFirmwareVersion
    {
        /// <summary>
        /// ファームウェア更新の既定バージョン表(DefaultUpdateSettings)の最初のバージョンの複製を返す。
        /// 表にないユニットは0.0.0。
        /// </summary>
        public static FirmwareVersion GetDefalutFirmwareVersion(UnitSpec spec)
        {
            FirmwareVersion[] versions;
            if (!DefaultUpdateSettings.Get().TryGetValue(DefaultUpdateSettings.GetInquiryKey(spec.ModelNo), out versions))
            {
                return new FirmwareVersion();
            }
            return new FirmwareVersion(versions[0].Major, versions[0].Minor, versions[0].SubMinor, versions[0].Revision);
        }
    }
}
