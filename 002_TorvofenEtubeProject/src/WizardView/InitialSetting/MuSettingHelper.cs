/*
 * Defines the motor unit's one setting, its top gear count, which is chosen from 8 or 11. It
 * writes the chosen value to the unit over the data link and copies changes of it onto the
 * shift-controller's maximum-gear setting. GetSettingDefinitions builds the item list that the
 * working data holds. UpdateSettings keeps the controller's item in step while the items are
 * edited, and SetSettings sends the result to the device by its slot number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    public class MuSettingHelper : UnitSettingHelper
    {
        /// <summary>
        /// 指定されたUnitの仕様から、その仕様のUnitに適用できる設定値を定義して返す。
        /// </summary>
        /// <param name="spec"></param>
        public MuSettingHelper(UnitSpec spec)
            : base(spec)
        { }

        /// <summary>
        /// 任意のSettingDescription項目定義。
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            var defs = new List<SettingItem>();
            {
                var def = new SelectableSettingItem
                {
                    Name = SettingNames.MotorUnitGear,
                    DisplayName = TextTableManager.GetCommonText(SettingNames.MotorUnitGear),
                    Selections = new[] {
                        new SelectableSettingItem.SelectionItem(
                            ((byte)8).ToString(),
                            string.Format(TextTableManager.GetCommonText("ShiftCount-plural"), (byte)8)),
                        new SelectableSettingItem.SelectionItem(
                            ((byte)11).ToString(),
                            string.Format(TextTableManager.GetCommonText("ShiftCount-plural"), (byte)11))
                    },
                    BackGuideInfo = new Customize.GuideInfo() { 
                        Image = Properties.Resources.EBike_HUBイラスト,
                        Location = new System.Drawing.Point(27, 31)
                    }
                };
                // The first choice, 8, is the default, so a new definition always starts with a
                // selection.
                def.SelectedItem = def.Selections.First();
                defs.Add(def);
            }
            return defs;
        }

        /// <summary>
        /// 種類別ヘルパークラスでDefinitionで定義された個別項目を、
        /// 機器仕様定義ファイルの定義に従い設定する。
        /// 
        /// 引数で指定された設定データ列の中には指定のUnitで不適切な設定のデータも入っているので
        /// インスタンスが対象とするUnitの種類に応じて、正しい設定かどうかを判定する必要があり。
        /// </summary>
        /// <param name="uwd"></param>
        /// <returns></returns>
        public override bool SetSettings(UnitWorkingData uwd)
        {
            var settings = uwd.Settings;
            var unit = uwd.TargetUnit;
            try
            {
                // 設定１：最高段数
                {
                    // Items with other names are ignored. If no item has this name, nothing is
                    // sent and the method still reports success.
                    var s = settings.FirstOrDefault(x => x.Name == SettingNames.MotorUnitGear);
                    if (s != null)
                    {
                        // The range sent runs from gear 1 up to the selected maximum; for example,
                        // a selection of "11" gives {1, 11}. A value that does not parse as a byte
                        // throws, which ends in the catch below.
                        var gearValue = new byte[] { 1, byte.Parse(s.SettingValue.ToString()) };
                        if (MUUnitDataLink.SetGearMinMax(unit.SlotNo, gearValue) != Torvofen.SMPCE1COM.CommunicationResult.COM_SUCCESS)
                        {
                            return false;
                        } 
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // Any exception, such as a parse failure or a data-link error, is logged and
                // reported as a false result instead of being passed to the caller.
                Log.ExceptionLog(e);
                return false;
            }
        }
        
        public static class SettingNames
        {
            public const string MotorUnitGear = "MotorUnitGear";
        }

        public override IEnumerable<SettingItem> UpdateSettings(IEnumerable<UnitWorkingData> workingDataSet, SettingItem updatedItem)
        {
            // Copying needs both an entry whose model number matches MuS705Unit and a
            // shift-controller entry in the same set. If either is missing, the base class
            // decides.
            var musetting = workingDataSet.FirstOrDefault(d => d.TargetUnitSpec.ModelNo == MuS705Unit.Spec.ModelNo);
            var scsetting = workingDataSet.FirstOrDefault(d => d.TargetUnitSpec.Category == UnitCategory.SC);
            if (musetting != null && scsetting != null)
            {
                var setting = musetting.Settings.FirstOrDefault(s => s.Name == SettingNames.MotorUnitGear);
                var scGear = scsetting.Settings.FirstOrDefault(s => s.Name == ScSettingHelper.SettingNames.MaxGear);
                if( setting != null && scGear != null)
                {

                    // This is a reference comparison: only an edit of this exact gear item
                    // triggers the copy. A change to any other item falls through to the base
                    // handling.
                    if (updatedItem == setting)
                    {
                        scGear.SettingValue = setting.SettingValue;
                        // The returned list names only the shift-controller item whose value was
                        // overwritten. The base class is not consulted in this case.
                        return new SettingItem[] { scGear };
                    }
                }
            }



            return base.UpdateSettings(workingDataSet, updatedItem);
        }
    }
}
