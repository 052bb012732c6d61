/*
 * Checks the units reported by UnitManager against a set of working data, then binds each
 * working-data entry to a connected unit. CheckConnectingUnits throws a separate exception for
 * unsupported, missing or surplus units. SetTargetUnits runs that check first and relies on its
 * outcome, so it picks switches without further bounds checks. Switch entries are matched by the
 * shared SwE6000 model number and paired with left or right switch units. When both connected
 * switches are the same side, the user presses a switch in a dialog to tell them apart; every
 * other entry is looked up by its target model number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    public static class InitialSettingUtil
    {
        /// <summary>
        /// Rules are checked in order: unsupported units, then missing units, then too many
        /// switches. Returning normally means every entry has a connected unit and the switch count
        /// is not too high.
        /// </summary>
        public static void CheckConnectingUnits(IEnumerable<UnitWorkingData> workingDataSet)
        {
            if (UnitManager.UnsupportedConnectingUnitList.Any())
            {
                throw new UnsupportedUnitConnectedException();
            }

            // Switch entries are chosen by the selected spec's model number, while non-switch
            // entries are checked by their target spec. These queries are deferred, so each
            // enumeration reads UnitManager again.
            var switchUnitWorkingDataSet = workingDataSet.Where(d => d.SelectedUnitSpec.ModelNo == SwE6000Unit.Spec.ModelNo);
            var switchUnitWorkingDataCount = switchUnitWorkingDataSet.Count();
            var connectedSwitchUnitList = UnitManager.ConnectedUnitList.Where(u => u is SwE6000LUnit || u is SwE6000RUnit);
            var suspectedUnitWorkingDataSet = workingDataSet.Except(switchUnitWorkingDataSet);

            // スイッチユニット以外の、接続ユニットが見つからなかったものから、不足しているデータのモデル名を抽出。
            var notFoundUnitSpecs = suspectedUnitWorkingDataSet
                                            .Where(d => UnitManager.Get(d.TargetUnitSpec.ModelNo) == null)
                                            .Select(d => d.SelectedUnitSpec);

            // 見つからなかったスイッチがあれば、不足しているデータのモデル名の列挙に含める。
            for (int i = 0; i < switchUnitWorkingDataCount - connectedSwitchUnitList.Count(); i++)
            {
                // One SwE6000Unit spec is added for each missing switch. With two switch entries
                // and one connected switch the loop runs once; with at least as many connected
                // switches as entries it does not run.
                notFoundUnitSpecs = notFoundUnitSpecs.Concat(new[] { SwE6000Unit.Spec });
            }

            if (notFoundUnitSpecs.Any())
            {
                // The key orders specs by series, then unit, then part, with a null part sorting
                // as 0. For example, series 1, unit 2 and part 3 give 0x010203. This ordering
                // holds while unit and part stay below 256.
                throw new UnitNotFoundException
                {
                    NotFoundUnitSpecs = notFoundUnitSpecs
                                            .OrderBy(s => (s.SeriesNo << 16) | (s.UnitNo << 8) | (s.PartNo ?? 0))
                                            .ToArray()
                };
            }

            // SW-E6000L/Rのそれぞれ対応するワークデータの数が、実際に接続されているSW-E6000L/Rの数と合致していない場合は、
            // 正しくシフト/アシストスイッチが設定されていないことの警告。
            if (0 < switchUnitWorkingDataCount)
            {
                var assistSwitchCount = connectedSwitchUnitList.Count(u => u is SwE6000LUnit);
                var shiftSwitchCount = connectedSwitchUnitList.Count(u => u is SwE6000RUnit);
                var suspectedSwitchCount = assistSwitchCount + shiftSwitchCount;
                // Example: one switch entry with both an L and an R connected gives 1 < 2, so it
                // throws. The second test caps the total at two even when there are more switch
                // entries.
                if (switchUnitWorkingDataCount < suspectedSwitchCount || 2 < suspectedSwitchCount)
                {
                    throw new TooManySwitchConnectedException
                    {
                        AssistSwitchCount = assistSwitchCount,
                        ShiftSwitchCount = shiftSwitchCount
                    };
                }
            }
        }

        public static void SetTargetUnits(IEnumerable<UnitWorkingData> workingDataSet)
        {
            // If the connected list does not change between calls, passing this check leaves
            // exactly as many connected switches as switch entries. So count 1 has one unit and
            // count 2 has two.
            CheckConnectingUnits(workingDataSet);

            var switchUnitWorkingDataSet = workingDataSet.Where(d => d.SelectedUnitSpec.ModelNo == SwE6000Unit.Spec.ModelNo);
            var switchUnitWorkingDataCount = switchUnitWorkingDataSet.Count();
            var connectedSwitchUnitList = UnitManager.ConnectedUnitList.Where(u => u is SwE6000LUnit || u is SwE6000RUnit);

            // A count of 0 skips switch assignment. A count above 2 would already have thrown in
            // the check, because it needs more than two connected switches.
            switch (switchUnitWorkingDataCount)
            {
            case 1:
                switchUnitWorkingDataSet.First().TargetUnit = connectedSwitchUnitList.First();
                break;
            case 2:
                // The two switch entries must have an L target spec and an R target spec; First
                // throws if either is absent.
                var assistSwitchWorkingData = switchUnitWorkingDataSet.First(d => d.TargetUnitSpec.ModelNo == SwE6000LUnit.Spec.ModelNo);
                var shiftSwitchWorkingData = switchUnitWorkingDataSet.First(d => d.TargetUnitSpec.ModelNo == SwE6000RUnit.Spec.ModelNo);
                var assistSwitchList = connectedSwitchUnitList.Where(u => u is SwE6000LUnit);
                var shiftSwitchList = connectedSwitchUnitList.Where(u => u is SwE6000RUnit);
                // Exactly one L among two connected switches means the other is an R, so no user
                // input is needed.
                if (assistSwitchList.Count() == 1)
                {
                    assistSwitchWorkingData.TargetUnit = assistSwitchList.First();
                    shiftSwitchWorkingData.TargetUnit = shiftSwitchList.First();
                }
                else
                {
                    using (var dlg = new SwitchRecognitionDialog(TextTableManager.DefaultLanguageName))
                    {
                        dlg.RecognizingUnits = connectedSwitchUnitList;
                        dlg.TimeoutMessageType = SwitchRecognitionDialog.TimeoutMessageTypes.None;
                        // Both connected switches are the same side here. The message asks for the
                        // shift switch when both are L and for the assist switch when both are R.
                        if (assistSwitchList.Count() == 2)
                        {
                            dlg.Message = string.Format(
                                TextTableManager.GetText("InitialSetting", "Msg1"),
                                "for Shift",
                                SwE6000Unit.Spec.ModelNo);
                        }
                        else
                        {
                            dlg.Message = string.Format(
                                TextTableManager.GetText("InitialSetting", "Msg1"),
                                "for Assist",
                                SwE6000Unit.Spec.ModelNo);
                        }

                        // The pressed unit fills the role named in the message, and the other
                        // connected switch fills the remaining role. Cancelling reports both
                        // switch entries as not found; any other result is a selection failure.
                        switch (dlg.ShowDialog(MainFormManager.MainForm))
                        {
                        case DialogResult.OK:
                            if (assistSwitchList.Count() == 2)
                            {
                                assistSwitchWorkingData.TargetUnit = connectedSwitchUnitList.First(u => u != dlg.SwitchPressedUnit);
                                shiftSwitchWorkingData.TargetUnit = dlg.SwitchPressedUnit;
                            }
                            else
                            {
                                assistSwitchWorkingData.TargetUnit = dlg.SwitchPressedUnit;
                                shiftSwitchWorkingData.TargetUnit = connectedSwitchUnitList.First(u => u != dlg.SwitchPressedUnit);
                            }
                            break;
                        case DialogResult.Cancel:
                            throw new UnitNotFoundException
                            {
                                NotFoundUnitSpecs = switchUnitWorkingDataSet.Select(d => d.SelectedUnitSpec).ToArray()
                            };
                        default:
                            throw new SwitchSelectionFailedException();
                        }
                    }
                }
                break;
            }

            // The check found a connected unit for each of these target model numbers, so each
            // entry gets the unit UnitManager returns for its model.
            var workingDataToConvertSet = workingDataSet.Except(switchUnitWorkingDataSet);
            foreach (var d in workingDataToConvertSet)
            {
                d.TargetUnit = UnitManager.Get(d.TargetUnitSpec.ModelNo);
            }
        }
    }
}
