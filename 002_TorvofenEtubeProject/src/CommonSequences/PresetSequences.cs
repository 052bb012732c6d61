/*
 * Decides whether a preset sequence may go on when a drive unit is connected. The method returns
 * true to continue. It returns false after it shows a message, clears the connected unit list and
 * moves the wizard to a panel that leads back to the preset menu.
 */
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.Preset;
using System.Linq;

namespace Torvofen.EtubeProject.CommonSequences {
    public static class PresetSequences {
        /// <summary>
        /// ドライブユニットと接続中電池チェック
        /// </summary>
        /// <param name="connectedPresetUnits"></param>
        /// <param name="wizardPanel"></param>
        /// <param name="contentTitle"></param>
        /// <param name="isCheckFirmware"></param>
        /// <returns></returns>
        public static bool CheckDuConnectedBatteryOn(Unit[] connectedPresetUnits, WizardPanel wizardPanel, string contentTitle, bool isCheckFirmware) {

            // ドライブユニットが接続されていて電池が接続されていない場合
            var driveUint = connectedPresetUnits
                 .Where(u => u.UnitSpec.Category == UnitCategory.DU).Count() > 0 ? connectedPresetUnits
                 .Where(u => u.UnitSpec.Category == UnitCategory.DU).First() : null;

            // A drive unit here means the first unit in the DU category; a preset cannot go on
            // while no battery is reported.
            if (driveUint != null && !UnitManager.IsBatteryExists) {
                // 対象のファームのバージョン
                if (isCheckFirmware &&
                    driveUint.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger()) {
                    // When the firmware check is requested, a drive unit older than the required
                    // assist-pattern version passes without a battery. Both versions are compared
                    // as integers.
                    return true;
                }
                // The dialog is shown before the list is cleared and the panel is pushed, so the
                // user sees it first.
                MessageDialog.ShowInformation(
                    TextTableManager.GetText(typeof(UnitReadProgressPanel).FullName, "Msg10")
                    );
                // The connected unit list is emptied, so the preset must read the units again
                // after returning to the menu.
                UnitManager.ClearConnectedUnitList();
                var successionPanel = new MessagePanel();
                successionPanel.ContentTitle = contentTitle;
                successionPanel.Message = TextTableManager.GetText(typeof(UnitReadProgressPanel).FullName, "Msg11");
                // With both side buttons hidden, the centre button is the only way out. Its
                // handler returns the wizard to PresetMenuPanel.
                successionPanel.LeftButtonVisible = false;
                successionPanel.RightButtonVisible = false;
                successionPanel.SetCenterButtonClickedHandler(
                    () => wizardPanel.BackTo(typeof(PresetMenuPanel).FullName)
                );
                wizardPanel.Next(successionPanel);
                return false;
            }

            // This is reached when no DU unit is present or when a battery is reported.
            return true;
        }
    }
}
