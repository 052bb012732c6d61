/*
 * Writes button settings and suspension marks to connected units, then moves the wizard to a
 * result panel. On load, a Worker runs the writes in the background; its completion handler reads
 * the boolean result. On success it builds a completion panel listing each switch's button modes;
 * on failure it shows an error panel. All public properties must be set before the panel loads,
 * and SettingInfos is enumerated once by the worker and again by the completion handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    public partial class SwitchSusSetProgressPanel : WizardContentPanel
    {
        /// <summary>
        /// Pairs one switch unit with the condition byte to write for each of its button types.
        /// </summary>
        public class SettingInfo
        {
            public SwitchFunctionalUnit Unit;
            public Dictionary<SwitchButtonType, byte> ButtonValues;
        }

        /// <summary>
        /// Read by foreach in both the worker and the completion handler, so a null value throws
        /// there.
        /// </summary>
        public IEnumerable<SettingInfo> SettingInfos { get; set; }
        public SwitchFunctionalUnit TargetSWUnit { get; set; }
        public Unit TargetSCUnit { get; set; }
        /// <summary>
        /// The six mark bytes are written as front/rear pairs through SetSusState and are also
        /// copied unchanged to the completion panel.
        /// </summary>
        public byte regSCFsusCLIMBMARK { get; set; }
        public byte regSCRsusCLIMBMARK { get; set; }
        public byte regSCFsusTRAILMARK { get; set; }
        public byte regSCRsusTRAILMARK { get; set; }
        public byte regSCFsusDESCENDMARK { get; set; }
        public byte regSCRsusDESCENDMARK { get; set; }
        /// <summary>
        /// Not written to any unit here; it is only forwarded to the completion panel.
        /// </summary>
        public bool regTrailSetting { get; set; }
        /// <summary>
        /// A new Worker is created each time the Load event fires.
        /// </summary>
        private Worker setWorker = null;

        /// <summary>
        /// SwitchSusSetProgressPanelクラスのデフォルトコンストラクタです。
        /// </summary>
        public SwitchSusSetProgressPanel()
        {
            InitializeComponent();

            // With all three buttons hidden, this panel leaves only through WizardControl.Next in
            // the completion handler.
            this.LeftButtonVisible = false;
            this.CenterButtonVisible = false;
            this.RightButtonVisible = false;

            this.ContentTitle = GetText("Torvofen.EtubeProject.WizardView.Customize.SwitchSusSetProgressPanel", ":Title");
        }

        /// <summary>
        /// SetProgressPanelのLOADイベントです。
        /// </summary>
        private void SwitchSetProgressPanel_Load(object sender, EventArgs e)
        {
            // setting worker start
            this.setWorker = new Worker(this, new WorkerEventHandler(this.setWorker_DoWork));
            // Completed is subscribed before Start so the handler is already attached when the
            // work finishes.
            this.setWorker.Completed += new WorkerEventHandler(this.setWorker_Completed);
            this.setWorker.Start();
        }

        /// <summary>
        /// setWorkerのDoWorkイベントです。
        /// </summary>
        private void setWorker_DoWork(object sender, WorkerEventArgs e)
        {
            // プロセス開始
            bool success = true;

            // Collects only the switch units whose write succeeded, plus the SC unit, for
            // re-reading after a fully successful run.
            var selectedUnits = new List<Unit>();
            foreach (var settingInfo in this.SettingInfos)
            {
                var result = settingInfo.Unit.SetSwitchCondition(settingInfo.ButtonValues);
                // A failed unit does not stop the loop; the remaining units are still written and
                // the overall result becomes false.
                if (result)
                {
                    settingInfo.Unit.Status = UnitStatus.SettingEnd;
                    selectedUnits.Add(settingInfo.Unit);
                }
                else
                {
                    settingInfo.Unit.Status = UnitStatus.SettingNG;
                    success = false;
                }
            }

            // All three SetSusState calls run regardless of earlier failures; the second argument
            // pairs 2 with the climb marks, 1 with trail and 0 with descend.
            if (!SCUnitDataLink.SetSusState(this.TargetSCUnit.SlotNo, 2, this.regSCFsusCLIMBMARK, this.regSCRsusCLIMBMARK))
            {
                success = false;
            }
            if (!SCUnitDataLink.SetSusState(this.TargetSCUnit.SlotNo, 1, this.regSCFsusTRAILMARK, this.regSCRsusTRAILMARK))
            {
                success = false;
            }
            if (!SCUnitDataLink.SetSusState(this.TargetSCUnit.SlotNo, 0, this.regSCFsusDESCENDMARK, this.regSCRsusDESCENDMARK))
            {
                success = false;
            }
            // The SC unit is added even if its writes failed, but the list is only used when every
            // write succeeded.
            selectedUnits.Add(this.TargetSCUnit);

            e.Result = success;
            if(success)
            {
                // Unit data is re-acquired only when every switch and suspension write succeeded.
                UnitDataManager.OnCustomizeCompleted().AcquireUnitData(selectedUnits);
            }
        }

        /// <summary>
        /// setWorkerのCompletedイベントです。
        /// </summary>
        private void setWorker_Completed(object sender, WorkerEventArgs e)
        {
            bool result = false;
            // A missing or non-bool Result is treated as failure.
            if(e.Result != null && e.Result.GetType() == typeof(bool))
            {
                result = (bool)e.Result;
            }

            if (result)
            {
                var completePanel = new SwitchSusCustomizeCompletePanel();
                completePanel.ContentTitle = GetLocalText("Msg1");

                completePanel.TopMessage = GetCommonText("SettingsFinishNormally");

                // Ends as the SlotNo of the last SettingInfo, or 0 if there are none; for units in
                // slots 3 then 5 it becomes 5.
                var swConnect = 0;

                foreach (var settingInfo in this.SettingInfos)
                {
                    swConnect = settingInfo.Unit.SlotNo;
                }

                // Cast requires every connected unit in that slot to be a SwitchFunctionalUnit, or
                // enumeration throws.
                var switchFunctionalUnits = UnitManager.ConnectedUnitList.Where(u => u.SlotNo == swConnect).Cast<SwitchFunctionalUnit>();

                var unitInfoText = new StringBuilder();
                foreach (var switchFunctionalUnit in switchFunctionalUnits)
                {
                    var switchUnit = switchFunctionalUnit;
                    // Appends a 0x0f entry with text "-", so a button holding 0x0f is listed as
                    // "-".
                    var conds = ((SwitchCustomizeSpec)switchUnit.UnitSpec.Customize).SupportConditions.Concat(new[] { EtubeTuple.Create((byte)0x0f, "-") });
                    var btnValCondMap = new Dictionary<SwitchButtonType, byte>();
                    foreach(var btn in switchUnit.Buttons)
                    {
                        if(!btn.IsCustomizeEnabled)
                        {
                            continue;
                        }
                        // Buttons with customization disabled are left out; a repeated button type
                        // keeps the last value.
                        btnValCondMap[btn.ButtonType] = btn.ConditionValue;
                    }

                    // Lines are sorted by button type. The 0x0f text is used as is, and other
                    // texts are localized through GetCommonText. First throws if a button value
                    // has no matching condition, and a 0x0f value gives a line like "Name: -".
                    var modeLine = btnValCondMap.OrderBy(btnTypeAndValue => btnTypeAndValue.Key).Select(btnTypeAndValue => string.Format("{0}: {1}", btnTypeAndValue.Key.GetName(), conds.First(valAndText => valAndText.Item1 == btnTypeAndValue.Value).Item1 == 0x0f ? conds.First(valAndText => valAndText.Item1 == btnTypeAndValue.Value).Item2 : GetCommonText(conds.First(valAndText => valAndText.Item1 == btnTypeAndValue.Value).Item2)));
                    switchUnit.Status = UnitStatus.SettingEnd;

                    // Puts a blank line between unit blocks but not before the first one.
                    if(unitInfoText.Length > 0)
                    {
                        unitInfoText.AppendLine();
                    }
                    unitInfoText.AppendLine(switchUnit.UnitSpec.ModelNo);
                    // Each mode line is indented by two spaces under the unit's model number.
                    unitInfoText.AppendLine("  " + string.Join(Environment.NewLine + "  ", modeLine.ToArray()));
                }

                // When more than one SC unit is connected, those outside the slot that was set are
                // marked NotIncluded.
                var scUnits = UnitManager.ConnectedUnitList.Where(u => u.UnitSpec.Category.In(UnitCategory.SC)).Cast<SwitchFunctionalUnit>();
                var scCount = scUnits.Count();
                if(scCount > 1)
                {
                    foreach (var scUnit in scUnits.Where(u => u.SlotNo != swConnect))
                    {
                        var switchUnit = scUnit;
                        switchUnit.Status = UnitStatus.NotIncluded;
                    }
                }

                // レジに保持しているサスの伸びしろ情報を更新
                completePanel.RegSCFsusCLIMBMARK = regSCFsusCLIMBMARK;
                // Passes the values just written on to the completion panel.
                completePanel.RegSCRsusCLIMBMARK = regSCRsusCLIMBMARK;
                completePanel.RegSCFsusTRAILMARK = regSCFsusTRAILMARK;
                completePanel.RegSCRsusTRAILMARK = regSCRsusTRAILMARK;
                completePanel.RegSCFsusDESCENDMARK = regSCFsusDESCENDMARK;
                completePanel.RegSCRsusDESCENDMARK = regSCRsusDESCENDMARK;
                completePanel.RegTrailSetting = regTrailSetting;

                // The SC unit is marked SettingEnd only on this success path.
                TargetSCUnit.Status = UnitStatus.SettingEnd;
                completePanel.TextMessage = unitInfoText.ToString();

                completePanel.LeftButtonVisible = false;
                completePanel.SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
                completePanel.RightButtonVisible = false;

                // The completion panel offers only a Finish button.
                this.WizardControl.Next(completePanel);
            }
            else
            {
                var textPanel = new TextFieldPanel();
                textPanel.IsErrorContent = true;

                textPanel.ContentTitle = GetLocalText("Msg1");

                // Builds a four-line error message from the local failure text and three common
                // guidance texts.
                textPanel.TopMessage =
                    GetLocalText("Msg2") + Environment.NewLine +
                    GetCommonText("Check condition of electric wires") + Environment.NewLine +
                    GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check") + Environment.NewLine +
                    GetCommonText("Or else, check by diagnosis");

                textPanel.LeftButtonVisible = false;
                textPanel.SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));
                textPanel.RightButtonVisible = false;

                // Logs the failure under the "CST" tag before the error panel is shown.
                Log.ExceptionLog("CST", GetLocalText("Msg2"));

                this.WizardControl.Next(textPanel);
            }
        }
    }
}
