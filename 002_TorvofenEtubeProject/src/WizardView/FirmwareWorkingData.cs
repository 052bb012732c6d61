using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// ファームウェア書き込み作業データ: the unit to write, the file set chosen for it and the
    /// result. Unit is null while a unit that runs only its bootloader is restored.
    /// </summary>
    public class FirmwareWorkingData
    {
        /// <summary>
        /// 書き込み対象のユニット
        /// </summary>
        public Unit Unit { get; set; }

        /// <summary>
        /// 書き込むファームウェアのファイルセット
        /// </summary>
        public UpdateFirmwareFileSet UpdateFileSet { get; set; }

        /// <summary>
        /// 書き込み結果
        /// </summary>
        public FirmwareUpdateResult Result { get; set; }

        /// <summary>
        /// DCASのファイルセット(なければnull)
        /// </summary>
        public GenerationFirmwareFileSet DcasFileSet
        {
            get { return UpdateFileSet != null ? UpdateFileSet.Get(FirmwareFileType.DCAS) : null; }
        }

        /// <summary>
        /// RENESASのファイルセット(なければnull)
        /// </summary>
        public GenerationFirmwareFileSet RenesasFileSet
        {
            get { return UpdateFileSet != null ? UpdateFileSet.Get(FirmwareFileType.Renesas) : null; }
        }
    }
}
