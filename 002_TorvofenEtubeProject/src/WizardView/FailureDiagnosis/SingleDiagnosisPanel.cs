using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis
{
    /// <summary>
    /// 単体診断画面。異常の出たユニットを1台ずつPCインターフェースにつないでもらい、そのユニットだけを認識して診断する。
    /// </summary>
    public class SingleDiagnosisPanel : MessagePanel
    {
        /// <summary>単体で診断するユニット</summary>
        private readonly List<Unit> targetUnits = new List<Unit>();

        /// <summary>診断中のユニットの番号</summary>
        private int targetIndex;

        /// <summary>診断結果</summary>
        private readonly List<string> results = new List<string>();

        private Worker diagnosisWorker;

        public SingleDiagnosisPanel()
        {
            LeftButtonVisible = false;
            Load += new EventHandler(DoLoad);
        }

        /// <summary>
        /// 破損したドライブユニットの代わりに診断する、まだ診断できていないバッテリーユニット
        /// </summary>
        public Unit BatteryForBrokenDriveUnit { get; set; }

        /// <summary>
        /// 単体で診断するユニットを設定する。
        /// </summary>
        public void SetTargetUnits(IEnumerable<Unit> units)
        {
            targetUnits.Clear();
            targetUnits.AddRange(units);
        }

        private void DoLoad(object sender, EventArgs e)
        {
            if (BatteryForBrokenDriveUnit != null)
            {
                targetUnits.Add(BatteryForBrokenDriveUnit);
            }
            ShowNextTarget();
        }

        /// <summary>
        /// 次のユニットを単体でつなぐよう案内する。全部済んだら結果を示す。
        /// </summary>
        private void ShowNextTarget()
        {
            if (targetIndex < targetUnits.Count)
            {
                Message = string.Format(ApplicationCommons.CombineText(GetCommonText("Connect _ alone to PC"), GetLocalText("Msg1")), targetUnits[targetIndex].UnitSpec.ModelNo);
                RightButtonVisible = true;
                CenterButtonVisible = true;
            }
            else
            {
                Message = string.Join(Environment.NewLine, results.ToArray());
                RightButtonVisible = false;
                SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
                CenterButtonVisible = true;
            }
        }

        public override void RightButtonClickedHandler()
        {
            RightButtonVisible = false;
            CenterButtonVisible = false;
            Message = string.Format(GetLocalText("Msg2"), targetUnits[targetIndex].UnitSpec.ModelNo);
            diagnosisWorker = new Worker(this, new WorkerEventHandler(diagnosisWorker_DoWork));
            diagnosisWorker.Completed += new WorkerEventHandler(diagnosisWorker_Completed);
            diagnosisWorker.Start(targetUnits[targetIndex]);
        }

        private void diagnosisWorker_DoWork(object sender, WorkerEventArgs e)
        {
            var target = (Unit)e.Argument;
            // つなぎ直したユニットを認識し直して、同じ型式のユニットを診断する
            UnitManager.ClearConnectedUnitList();
            UnitManager.UpdateConnectedUnitList(true);
            DiagnosisWorkingData.Initialize();
            Unit unit = DiagnosisWorkingData.UnitList.FirstOrDefault(u => u.UnitSpec == target.UnitSpec);
            if (unit == null)
            {
                e.Result = string.Format(GetLocalText("MsgNotRecognized"), target.UnitSpec.ModelNo);
                return;
            }
            DiagnosisUnitPanel.Diagnose(unit);
            e.Result = unit.Status == UnitStatus.Normal
                ? string.Format("{0}: {1}", unit.UnitSpec.ModelNo, GetCommonText("Normal"))
                : string.Format(GetCommonText("PossibilityOfFailureOn"), unit.UnitSpec.ModelNo);
        }

        private void diagnosisWorker_Completed(object sender, WorkerEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            results.Add((string)e.Result);
            targetIndex++;
            ShowNextTarget();
        }
    }
}
