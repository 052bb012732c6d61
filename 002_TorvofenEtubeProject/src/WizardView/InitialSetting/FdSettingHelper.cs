using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// フロントディレイラーの設定: シフトモード(シンクロ変速のシフトポイント、歯数パターン、シフトリミット)
    /// </summary>
    public class FdSettingHelper : UnitSettingHelper
    {
        public static class SettingNames
        {
            public const string Synchromap = "Synchromap";
        }

        public FdSettingHelper(UnitSpec spec)
            : base(spec)
        {
        }

        /// <summary>
        /// 値はSynchromapSettingData。ボタンで歯数選択ダイアログを開く。
        /// </summary>
        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            return new SettingItem[]
            {
                new ButtonSettingItem
                {
                    Name = SettingNames.Synchromap,
                    DisplayName = SynchroSetCommon.GetText2(":Title"),
                    SettingValue = new SynchromapSettingData(this.UnitSpec),
                    ClickHandler = item =>
                    {
                        var data = (SynchromapSettingData)item.SettingValue;
                        using (var dlg = new SelectGearteethsDialog())
                        {
                            dlg.TargetFdSpec = this.UnitSpec;
                            dlg.TargetRdSpec = data.TargetRDUnit;
                            dlg.FcTeethPtn = data.FcTeethPtn;
                            dlg.CsTeethPtn = data.CsTeethPtn;
                            if (dlg.ShowDialog(MainFormManager.MainForm) == DialogResult.OK)
                            {
                                data.FcTeethPtn = dlg.FcTeethPtn;
                                data.CsTeethPtn = dlg.CsTeethPtn;
                            }
                        }
                    },
                    DisplayTextFunc = item =>
                    {
                        var data = (SynchromapSettingData)item.SettingValue;
                        string fc, cs;
                        Constants.FcTeethPtn.Name.TryGetValue(data.FcTeethPtn, out fc);
                        Constants.CsTeethPtn.Name.TryGetValue(data.CsTeethPtn, out cs);
                        return fc + " / " + cs;
                    },
                },
            };
        }

        /// <summary>
        /// シフトポイント(モード1、モード2)とシフトリミットをFDに書き、RDが接続されていれば歯数パターンと
        /// ギヤポジション制御も書く。
        /// </summary>
        public override bool SetSettings(UnitWorkingData uwd)
        {
            var setting = uwd.Settings.FirstOrDefault(s => s.Name == SettingNames.Synchromap);
            if (setting == null)
            {
                return true;
            }
            var data = (SynchromapSettingData)setting.SettingValue;
            var fd = uwd.TargetUnit;
            var rd = (data.TargetRDUnit != null ? UnitManager.Get(data.TargetRDUnit.ModelNo) : null) ?? UnitManager.Get(UnitCategory.RD);
            try
            {
                if (!SynchroCommons.SetSynchroData(fd, SynchroCommons.SynchroMode1, data.SynchroItem1, null)
                    || !SynchroCommons.SetSynchroData(fd, SynchroCommons.SynchroMode2, data.SynchroItem2, null)
                    || !SynchroCommons.SetShiftLimitData(fd, data.SynchroItemRoad.SynchroShiftLimit))
                {
                    return false;
                }
                if (rd != null && MUUnitDataLink.IsFcTeethPtn(fd) && MUUnitDataLink.IsCsTeethPtn(rd))
                {
                    return MUUnitDataLink.SetFcTeethPtn(fd.SlotNo, data.FcTeethPtn)
                        && MUUnitDataLink.SetCsTeethPtn(rd.SlotNo, data.CsTeethPtn)
                        && SynchroCommons.SetProhibitionData(rd, fd, data.SynchroItemRoad.GearPositionControl);
                }
                return true;
            }
            catch (Exception e)
            {
                Log.ExceptionLog(e);
                return false;
            }
        }
    }
}
