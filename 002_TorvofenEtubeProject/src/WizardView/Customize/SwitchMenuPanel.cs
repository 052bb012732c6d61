/*
 * Menu panel of the customize wizard that offers switch-type change, switch settings and
 * suspension-switch setup. OnStart reads the connected units in UnitManager and
 * ApplicationCommons.CurrentBikeType to decide which of the three buttons is shown and enabled,
 * relabels one for MTB bikes, and sets unit statuses to Activate. Each click handler moves the
 * wizard on to a new panel. The suspension handler first checks firmware support and the required
 * master and junction units, and shows a message instead when they are missing.
 */
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.SwitchCustomize;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Commons;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    public partial class SwitchMenuPanel : WizardContentPanel
    {
        /// <summary>
        /// Effective bike type for this panel, set in OnStart. It is the application's bike type,
        /// or a default taken from the first connected unit when that type is Unknown.
        /// </summary>
        BikeType curentBikeType = BikeType.Road;

        public SwitchMenuPanel()
        {
            InitializeComponent();

            RightButtonVisible = false;
        }

        /// <summary>
        /// このパネルが開始する際に呼ばれます。
        /// </summary>
        internal override void OnStart()
        {
            base.OnStart();
            // The button starts disabled so the OR-assignment below can only turn it on. With no
            // variable switch connected it stays disabled, and one qualifying switch is enough to
            // enable it.
            btnSwitchType.Enabled = false;

            //VariableSwitchesをこのパネルボタンエリアに設定
            var variableSwitch = UnitManager.ConnectedUnitList.Where(u => Torvofen.EtubeData.Constants.Units.SwitchGroups.VariableSwitches.Contains(u.UnitSpec.ModelNo));
            // Because of the short-circuit, HasAfterChangeCompatibility is only called for a unit
            // that IsSupportedChangeType accepts.
            variableSwitch.ForEach(u => btnSwitchType.Enabled |=
                // タイプ切替対象か
                SwitchUnitCommon.IsSupportedChangeType(u) &&
                // 接続中の物理スイッチで切り替え先のタイプが動作可能か 
                SwitchUnitCommon.HasAfterChangeCompatibility(u));

            // スイッチ設定機能が利用できるか調べる。
            btnSwitchSetting.Enabled = UnitManager.ConnectedUnitList
                .Where(u => !Torvofen.EtubeData.Constants.Units.SwitchGroups.SettingUnAvailableSwitches.Contains(u.UnitSpec.ModelNo))
                .Any(u => u.UnitSpec.Category.In(UnitCategory.ST, UnitCategory.SW));
            // For example, with bike type Unknown and the first connected unit defaulting to MTB,
            // curentBikeType becomes MTB. This hides the type button and relabels the settings
            // button below.
            curentBikeType = ApplicationCommons.CurrentBikeType.BikeType;
            if (curentBikeType == BikeType.Unknown)
            {
                // FirstOrDefault yields null when no unit is connected, and that null is passed on
                // as is.
                curentBikeType = SingleUnitWizard.GetUnitDefalutBikeType(UnitManager.ConnectedUnitList.FirstOrDefault());
            }

            // Visibility here uses the fallback bike type, so an Unknown type that falls back to
            // MTB starts out hidden.
            btnSwitchType.Visible = curentBikeType != BikeType.MTB;
            // This uses the application's own bike type, not the fallback, so an unset bike type
            // with a variable switch shows the button even if the fallback is MTB.
            // variableSwitch is a deferred query, so Any() reads the connected list again here.
            btnSwitchType.Visible |=
                ApplicationCommons.CurrentBikeType.BikeType == BikeType.Unknown &&
                variableSwitch.Any();

            if (curentBikeType == BikeType.MTB)
            {
                // On MTB the settings button takes the Msg1 label. Its English text is registered
                // before SetControlMnemonic so the mnemonic is built from the new label.
                btnSwitchSetting.Text = GetLocalText("Msg1");
                MnemonicControl.AddEnglishItem(btnSwitchSetting, GetLocalEnglishText("Msg1"));
                MnemonicControl.SetControlMnemonic(btnSwitchSetting);
            }

            // Heights are fixed after the MTB relabel so the measurement uses the final text.
            // Reading Handle creates the window handle if it does not exist yet, and the using
            // block disposes the Graphics.
            using (var g = Graphics.FromHwnd(this.Handle))
            {
                EtubeCommon.FixButtonHeight(btnSusSwitch, g);
                EtubeCommon.FixButtonHeight(btnSwitchSetting, g);
                EtubeCommon.FixButtonHeight(btnSwitchType, g);
            }

            // By default the suspension button is enabled only when every SUSSW-category unit is
            // connected.
            btnSusSwitch.Enabled = UnitManager.IsAllUnitCategoryConnected(UnitCategory.SUSSW);
            // Either SW switch enables suspension setup on MTB bikes, where the button shows.
            if (UnitManager.IsAnyUnitConnected("SW-M8050-L for Shift", "SW-M9050-L for Shift") &&
                ApplicationCommons.CurrentBikeType.BikeType.In(BikeType.MTB))
            {
                btnSusSwitch.Enabled = true;
            }
            // With an unset bike type, this shows only when every SUS_POSITION unit is connected.
            // Otherwise it shows only on MTB bikes.
            btnSusSwitch.Visible = ApplicationCommons.CurrentBikeType.BikeType == BikeType.Unknown ? UnitManager.IsAllUnitCategoryConnected(UnitCategory.SUSSW) : curentBikeType.In(BikeType.MTB);

            // In a temporary connection every unit is set to Activate. Otherwise only units in the
            // listed intermediate states are moved to Activate by the next statement.
            if (UnitManager.IsTemporaryConnect)
                UnitManager.ConnectedUnitList.ForEach(u => u.Status = UnitStatus.Activate);

            UnitManager.ConnectedUnitList.Where(u => u.Status.In(UnitStatus.Recognition, UnitStatus.RecoveryEnd, UnitStatus.Restart, UnitStatus.SttInquiry, UnitStatus.ApcpLocked))
                .ForEach(u => u.Status = UnitStatus.Activate);
        }

        private void btnSwitchType_Click(object sender, EventArgs e)
        {
            // Each click creates a fresh panel, so no state carries over from an earlier visit.
            this.WizardControl.Next(new SwitchTypeCustomizePanel());
        }

        private void btnSwitchSetting_Click(object sender, EventArgs e)
        {
            this.WizardControl.Next(new SwitchSettingLoadPanel());
        }

        private void btnSusSwitch_Click(object sender, EventArgs e)
        {
            var enabledSwitchInfo = ApplicationCommons.CurrentBikeType.SupportedUnits.Where(spec =>
                spec.ModelNo == "SW-M8050-L for Shift" || spec.ModelNo == "SW-M9050-L for Shift");
            foreach (var item in enabledSwitchInfo)
            {
                var u1 = UnitManager.GetAll(item.ModelNo).Cast<SwitchFunctionalUnit>();
            }

            // With all SUSSW units connected the wizard goes straight to position inquiry. The
            // SW-M8050/M9050 branch is only reached when they are not.
            if (UnitManager.IsAllUnitCategoryConnected(UnitCategory.SUSSW))
            {
                this.WizardControl.Next(new SwitchPositionInquiryPanel(true, null, true, true, string.Empty));
                return;
            }
            else if (UnitManager.IsAnyUnitConnected("SW-M8050-L for Shift", "SW-M9050-L for Shift"))
            {
                // MU71,MU76が接続されていない場合
                if (UnitManager.IsUnitConnected("SW-M9050-L for Shift"))
                {
                    SwM9050LUnit swm9050l = UnitManager.Get("SW-M9050-L for Shift") as SwM9050LUnit;
                    // If this SW-M9050-L firmware lacks suspension-setting support, a message
                    // panel with both side buttons hidden names the model, and the handler stops
                    // there.
                    if (!swm9050l.IsSupportedVersionToSusSetting)
                    {
                        string msg = GetLocalText("Msg4") + Environment.NewLine + GetLocalText("Msg5");
                        var dia = new MessagePanel();
                        dia.ContentTitle = GetText("Torvofen.EtubeProject.WizardView.Customize.SwitchSusSettingLoadPanel", ":Title");
                        dia.Message = msg;
                        dia.Message += Environment.NewLine;
                        dia.Message += Environment.NewLine + "  SW-M9050-L for Shift";
                        dia.LeftButtonVisible = false;
                        dia.RightButtonVisible = false;
                        this.WizardControl.Next(dia);
                        return;
                    }
                }
                // The message stays null when every requirement is met. Each missing group appends
                // its heading and model list.
                string message = null;
                // For example, if neither master is connected but SC-MT800 is, the message becomes
                // Msg2, Msg3, the MASTER heading and the two master models, and the junction block
                // adds nothing.
                if (!UnitManager.IsUnitConnected("BM-DN100") && !UnitManager.IsUnitConnected("BT-DN110"))
                {
                    message = GetLocalText("Msg2");
                    message = message + Environment.NewLine + GetLocalText("Msg3");
                    List<string> toAddMessageList = new List<string>();
                    toAddMessageList.Add("   BM-DN100");
                    toAddMessageList.Add("   BT-DN110");
                    message = message + Environment.NewLine + GetLocalText("MASTER");
                    message = message + Environment.NewLine + string.Join(Environment.NewLine, toAddMessageList.ToArray());
                }
                if (!UnitManager.IsUnitConnected("SC-MT800") && !UnitManager.IsUnitConnected("SC-M9051") && !UnitManager.IsUnitConnected("SC-M9050"))
                {
                    // The shared header is written only once: here if the master block did not
                    // already create it.
                    if (message == null)
                    {
                        message = GetLocalText("Msg2");
                        message = message + Environment.NewLine + GetLocalText("Msg3");
                    }
                    List<string> toAddMessageList = new List<string>();
                    toAddMessageList.Add("   SC-MT800");
                    toAddMessageList.Add("   SC-M9051");
                    toAddMessageList.Add("   SC-M9050");
                    message = message + Environment.NewLine + GetLocalText("JUNCTION");
                    message = message + Environment.NewLine + string.Join(Environment.NewLine, toAddMessageList.ToArray());
                }
                if (message != null)
                {
                    // The missing units are reported in a dialog, and the wizard stays on this
                    // panel.
                    MessageDialog.ShowInformation(message);
                }
                else
                {
                    var pnl = new SwitchSusSettingLoadPanel();
                    // The load panel receives the SC unit and the two actuator units. The as casts
                    // leave an actuator null if that model is not connected.
                    pnl.TargetSCUnit = UnitManager.Get(UnitCategory.SC);
                    pnl.TargetUnit_SmMu71 = UnitManager.Get("820-09-002 (Front Fork Actuator)") as SmMu71Unit;
                    pnl.TargetUnit_SmMu76 = UnitManager.Get("820-09-010 (Rear Shock Actuator)") as SmMu76Unit;

                    this.WizardControl.Next(pnl);
                }
            }
        }
    }

    /// <summary>
    /// Plain data holder pairing an FdPosition with a Direction value; it has no behavior of its
    /// own.
    /// </summary>
    public class ProhibitionItemInfo
    {
        public int FdPosition { get; set; }
        public int Direction { get; set; }
    }
}
