using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// プリセットの読み込み・書き込みの前に、接続しているユニットを調べる共通処理。
    /// 続けられないときはメッセージ画面(中央ボタンでプリセットメニューに戻る)へ進む。
    /// </summary>
    public static class UnitReadWriteCommons
    {
        /// <summary>
        /// 画面を進めるウィザード
        /// </summary>
        private static WizardPanel wizardPanel;

        /// <summary>
        /// メッセージ画面のタイトル
        /// </summary>
        private static string contentTitle;

        /// <summary>
        /// 以降のチェックで使うウィザードとタイトルを設定する。
        /// </summary>
        public static void CheckSetCommon(WizardPanel wizardControl, string title)
        {
            wizardPanel = wizardControl;
            contentTitle = title;
        }

        /// <summary>
        /// シングルユニットの自転車タイプでは設定を読み書きできないので、知らせて終える。
        /// </summary>
        /// <returns>終える場合はtrue</returns>
        public static bool CheckSingleUnit()
        {
            if (ApplicationCommons.CurrentBikeType.BikeType != BikeType.Single)
            {
                return false;
            }
            MoveMessagePanel(GetText("Msg1"));
            return true;
        }

        /// <summary>
        /// 互換性エラー、またはバージョンエラーのユニットを返す。
        /// </summary>
        public static IEnumerable<Unit> CheckCompatibilityErrorUnits()
        {
            return UnitUtil.PickupCompatibilityErrorUnits(ApplicationCommons.CurrentBikeType.BikeType, UnitManager.AllConnectingUnitList)
                .Concat(UnitManager.AllConnectingUnitList.Where(u => u.Status.In(UnitStatus.NoCompatibility, UnitStatus.UnsupportedVersion)))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// 接続できる数を超えたユニットがあれば、知らせて終える。
        /// </summary>
        /// <returns>終える場合はtrue</returns>
        public static bool CheckOverUnit()
        {
            var overUnits = UnitManager.AllConnectingUnitList
                .Where(u => u.Status.In(UnitStatus.UnitOver, UnitStatus.UnitOverForAssist, UnitStatus.UnitOverNoWrite))
                .Select(u => u.UnitSpec.ModelNo)
                .Distinct();
            if (!overUnits.Any())
            {
                return false;
            }
            MoveMessagePanel(string.Format(GetText("Msg2"), Unit.GetJoinedModelNo(overUnits)));
            return true;
        }

        /// <summary>
        /// E-BIKEのバッテリーが充電中なら、知らせて終える。
        /// </summary>
        /// <param name="powerInfo">SM-PCE1の電力情報</param>
        /// <returns>終える場合はtrue</returns>
        public static bool IsEbikeCharging(int powerInfo)
        {
            if (!UnitManager.IsBatteryCharging)
            {
                return false;
            }
            Log.ApplicationLog(string.Format("Preset stopped: battery charging (power info {0}).", powerInfo));
            MoveMessagePanel(GetText("Msg3"));
            return true;
        }

        /// <summary>
        /// 認識できなかったユニット(ドライブユニットを除く)を調べる。
        /// </summary>
        /// <param name="messageKey">知らせるメッセージの、表示中の画面の文字テーブルのキー</param>
        /// <returns>無ければfalse、スイッチタイプを変えれば使えるスイッチだけならnull、それ以外は知らせてtrue</returns>
        public static bool? CheckUnknownUnit(string messageKey)
        {
            var unknownUnits = UnitManager.UnsupportedConnectingUnitList.Where(u => u.UnitSpec.Category != UnitCategory.DU).ToList();
            if (!unknownUnits.Any())
            {
                return false;
            }
            if (unknownUnits.All(u => u is ISwitchTypeVariable))
            {
                return null;
            }
            MoveMessagePanel(TextTableManager.GetText(wizardPanel.CurrentContent.ContentID, messageKey));
            return true;
        }

        /// <summary>
        /// メッセージ画面へ進む。中央ボタンでプリセットメニューに戻る。
        /// </summary>
        /// <param name="isError">エラーとして示すか</param>
        public static void MoveMessagePanel(string message, bool isError = false)
        {
            var panel = new MessagePanel()
            {
                ContentTitle = contentTitle,
                Message = message,
                IsErrorContent = isError,
                LeftButtonVisible = false,
                RightButtonVisible = false,
            };
            panel.SetCenterButtonClickedHandler(() => wizardPanel.BackTo(typeof(PresetMenuPanel).FullName));
            wizardPanel.Next(panel);
        }

        /// <summary>
        /// 自転車ビューを、接続しているユニットで描き直す。
        /// </summary>
        public static void setChartData(bool isUpdate)
        {
            if (isUpdate)
            {
                MainFormManager.MainForm.BikeWindow.ConnectToUnitManager();
            }
        }

        /// <summary>
        /// 自転車ビューを、指定のユニットで描き直す。
        /// </summary>
        public static void setChartData(IEnumerable<Unit> units, bool isUpdate)
        {
            if (isUpdate)
            {
                MainFormManager.MainForm.BikeWindow.ConnectToUnitManager(units);
            }
        }

        /// <summary>
        /// 互換性エラー・バージョンエラーのユニットを自転車ビューに示し、バージョン確認の画面へ進む。
        /// </summary>
        public static void CheckCompatibilityNextPanel(IEnumerable<Unit> compatibilityErrorUnits)
        {
            setChartData(UnitManager.AllConnectingUnitList, true);
            var panel = new VersionCheckInfoPanel();
            panel.ContentTitle = contentTitle;
            wizardPanel.Next(panel);
        }

        /// <summary>
        /// シンクロシフトのユニット(FDとRD)の設定を、その設定を扱えない古いマスター(ブートローダー世代3未満のBMR)と
        /// いっしょに扱おうとしているかを調べる。知らせる場合は、マスター以外で続けるかを尋ねる画面へ進む
        /// (続けるボタンで表示中の画面に戻る)。
        /// </summary>
        public static bool IsSynchroUnitsMaster(Unit[] units, bool showMessage)
        {
            var master = UnitManager.Master;
            bool isOldMaster = master != null
                && master.UnitSpec.Category == UnitCategory.BMR
                && master.UnitSpec.MinimumBootloaderGenerationNo < 3
                && units.Any(u => u.UnitSpec.Category == UnitCategory.FD)
                && units.Any(u => u.UnitSpec.Category == UnitCategory.RD);
            if (isOldMaster && showMessage)
            {
                string returnTo = wizardPanel.CurrentContent.ContentID;
                var panel = new MessagePanel()
                {
                    ContentTitle = contentTitle,
                    Message = string.Format(GetText("Msg4"), master.UnitSpec.ModelNo),
                    LeftButtonVisible = false,
                };
                panel.SetRightButtonClickedHandler(() => wizardPanel.BackTo(returnTo));
                panel.SetCenterButtonClickedHandler(() => wizardPanel.BackTo(typeof(PresetMenuPanel).FullName));
                wizardPanel.Next(panel);
            }
            return isOldMaster;
        }

        private static string GetText(string key)
        {
            return TextTableManager.GetText(typeof(UnitReadWriteCommons).FullName, key);
        }
    }
}
