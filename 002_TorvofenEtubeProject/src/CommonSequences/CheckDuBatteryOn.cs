/*
 * Decides whether a flow may continue when a DU is connected while no battery is present or
 * charging. It returns false only when the DU passes the firmware check (or the check is off) and
 * the master is a DU whose minimum bootloader generation is below 3. In that case it clears the
 * connected-unit list and shows a message panel whose only button leads back to the preset menu.
 */
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.Preset;
using System;
using System.Linq;

namespace Torvofen.EtubeProject.CommonSequences
{
    public static class CheckDuBatteryOn
    {
        public static bool CheckDuConnectedBatteryOn(Unit[] connectedUnits, WizardPanel wizardPanel, String contentTitle, bool isCheckFirmware)
        {
            // Picks the first DU, or null when there is none; with no DU, or an empty array, the
            // method returns true.
            var duUnit = connectedUnits.Where(u => u.UnitSpec.Category == UnitCategory.DU).Count() > 0 ? connectedUnits.Where(u => u.UnitSpec.Category == UnitCategory.DU).First() : null;

            // D-Uが繋がっていて、Batteryがない場合、メッセージ表示
            if (duUnit != null && !UnitManager.IsBatteryExists && !UnitManager.IsBatteryCharging)
            {
                if (isCheckFirmware)
                {
                    // A DU older than the required firmware version returns true here and skips
                    // the bootloader check below.
                    if (duUnit.Version.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_AssistPattern.ToInteger())
                    {
                        return true;
                    }
                }

                if (UnitManager.Master != null && UnitManager.Master.UnitSpec.Category == UnitCategory.DU && UnitManager.Master.UnitSpec.MinimumBootloaderGenerationNo < 3)
                {
                    // E-Tubeドライブ側でコネクションユニット情報リストをクリア
                    UnitManager.ClearConnectedUnitList();

                    MessagePanel messagePanel = new MessagePanel();
                    messagePanel.ContentTitle = contentTitle;
                    messagePanel.Message = TextTableManager.GetText(typeof(UnitReadProgressPanel).FullName, "Msg11") + Environment.NewLine + TextTableManager.GetText(typeof(UnitReadProgressPanel).FullName, "Msg10");

                    // Hiding the side buttons leaves the center button, which returns to
                    // PresetMenuPanel, as the only way out of the message.
                    messagePanel.LeftButtonVisible = false;
                    messagePanel.RightButtonVisible = false;
                    messagePanel.SetCenterButtonClickedHandler(() =>
                    {
                        wizardPanel.BackTo(typeof(PresetMenuPanel).FullName);
                    });
                    wizardPanel.Next(messagePanel);

                    return false;
                }
            }

            return true;
        }
    }
}
