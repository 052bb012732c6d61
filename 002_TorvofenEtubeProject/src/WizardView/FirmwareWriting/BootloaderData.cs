using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.FirmwareWriting
{
    /// <summary>
    /// ブートローダだけが動作しているユニットの情報(ファームウェア復元の対象)
    /// </summary>
    public class BootloaderData
    {
        /// <summary>
        /// 復元する型式の仕様(特定できていなければnull)
        /// </summary>
        public UnitSpec unitSpec;

        /// <summary>
        /// ブートローダで動作中のユニット
        /// </summary>
        public FirmwareBrokenUnit brokenUnit;
    }
}
