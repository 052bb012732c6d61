using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeProject.WizardView.FirmwareWriting
{
    /// <summary>
    /// ファームウェアが壊れ、ブートローダだけが動作しているユニット。
    /// 復元する型式(SelectedSpec)が決まると、その仕様でファームウェアを書き込める。
    /// </summary>
    public class FirmwareBrokenUnit : Unit
    {
        /// <summary>
        /// ブートローダへの通信先スロット番号。ブートローダはスロットによらず応答するため、
        /// ブートローダの存在確認(EtubeDataLinksPce.GetRunningBootloaderExistence)と同じ番号を使う。
        /// </summary>
        public const byte BootloaderSlotNo = 31;

        private static readonly UnitSpec brokenSpec = new UnitSpec { Category = UnitCategory.FirmwareBroken, ModelNo = "FirmwareBroken" };

        private UnitSpec selectedSpec;

        public FirmwareBrokenUnit()
            : base(BootloaderSlotNo)
        {
            spec = brokenSpec;
            SelectedCategory = UnitCategory.FirmwareBroken;
        }

        /// <summary>
        /// 復元する型式の仕様。設定するとこのユニットの仕様になる。
        /// </summary>
        public UnitSpec SelectedSpec
        {
            get { return selectedSpec; }
            set
            {
                selectedSpec = value;
                spec = value ?? brokenSpec;
                if (value != null)
                {
                    SelectedCategory = value.Category;
                }
            }
        }

        /// <summary>
        /// 復元する機能種別
        /// </summary>
        public UnitCategory SelectedCategory { get; set; }

        /// <summary>
        /// ブートローダから読んだブートローダバージョン
        /// </summary>
        public BootloaderVersion BootloaderVersion { get; private set; }

        /// <summary>
        /// 型式が決まっていれば型式、まだなら機能種別の名称
        /// </summary>
        public override string Name
        {
            get { return selectedSpec != null ? selectedSpec.ModelNo : SelectedCategory.GetCategoryDescription(); }
        }

        /// <summary>
        /// ブートローダからブートローダバージョンとシリアル番号を読む。型式が決まっていなければ、ブートローダが
        /// 保持するシリーズ番号とユニット番号の、現在の自転車タイプの対応ユニットを型式とする。
        /// </summary>
        public bool LoadBootloaderInfo()
        {
            EtubeDataLinksPce.SetTargetAddress(SlotNo);
            BootloaderVersion version;
            if (GetBootLoaderVersion(out version) != FirmwareUpdateResult.Success)
            {
                return false;
            }
            BootloaderVersion = version;
            byte seriesNo, unitNo;
            if (selectedSpec == null && GetUnitNoFromBootloader(out seriesNo, out unitNo) == CommunicationResult.Success)
            {
                SelectedSpec = ApplicationCommons.CurrentBikeType.SupportedUnits.FirstOrDefault(s => s.SeriesNo == seriesNo && s.UnitNo == unitNo);
            }
            return GetSerialNo() != null;
        }

        /// <summary>
        /// ブートローダが保持するシリアル番号を読む(読めなければ前に読んだ値)。
        /// </summary>
        public UnitSerialNo GetSerialNo()
        {
            UnitSerialNo no;
            if (GetSerialNoFromBootloader(out no) == CommunicationResult.Success)
            {
                serialNo = no;
            }
            return serialNo;
        }

        /// <summary>
        /// この機能種別・シリーズのユニットが、現在の自転車タイプの対応ユニットとして型式で表示できるか
        /// </summary>
        public static bool IsOnDisplayNameGroup(UnitCategory category, int seriesNo)
        {
            return ApplicationCommons.CurrentBikeType.SupportedUnits.Any(s => s.Category == category && s.SeriesNo == seriesNo);
        }

        /// <summary>
        /// この機能種別・シリーズのユニットが、自転車ビューのチャートのグループに表示されるか
        /// </summary>
        public static bool IsOnChartNameGroup(UnitCategory category, int seriesNo)
        {
            return IsOnDisplayNameGroup(category, seriesNo) && BikeViewBaseSet.GetBikeChartGroupNameFromCategory(category) != ChartGroupName.UNKNOWN;
        }
    }
}
