using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.OperationCounter
{
    /// <summary>
    /// 動作回数表示パネルクラス。接続されたサスペンションスイッチとサスペンションの動作回数を読んで表示する。
    /// </summary>
    public class GetOperationCounterPanel : WizardContentPanel
    {
        #region field - Controls

        private Label lblMessage;
        private ListView lvwCounter;

        #endregion

        #region Field

        /// <summary>
        /// 動作回数読み込みスレッド
        /// </summary>
        private Worker readWorker = null;

        /// <summary>
        /// 動作回数を読めなかったユニット
        /// </summary>
        private Unit failedUnit = null;

        private IContainer components = null;

        #endregion

        #region Property

        /// <summary>
        /// スイッチの取り付け位置(問い合わせた場合のみ)
        /// </summary>
        public SwitchPosition? SwitchPosition { get; set; }

        #endregion

        #region Constructor

        public GetOperationCounterPanel()
        {
            InitializeComponent();
            this.lvwCounter.Columns[0].Text = GetCommonText("UnitNameStr");
            this.lvwCounter.Columns[1].Text = GetLocalText("colItem");
            this.lvwCounter.Columns[2].Text = GetLocalText("colCount");
            this.LeftButtonVisible = false;
            this.CenterButtonVisible = false;
            this.RightButtonVisible = false;
            this.EnabledBackStack = false;
            this.SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
        }

        #endregion

        #region Method

        internal override void OnStart()
        {
            base.OnStart();
            readWorker = new Worker(this, readWorker_DoWork);
            readWorker.Completed += readWorker_Completed;
            readWorker.Start();
        }

        /// <summary>
        /// 読み込み中は画面移動を保留し、読み込みの終了後に再開する。
        /// </summary>
        internal override bool OnStopRequested(ContentMoveEventArgs e)
        {
            if (readWorker != null && readWorker.IsWorking)
            {
                readWorker.ShutDownAsync();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 動作回数読み込みスレッド処理。結果は(ユニット名、項目、回数)の一覧。
        /// </summary>
        private void readWorker_DoWork(object sender, WorkerEventArgs e)
        {
            var rows = new List<string[]>();
            foreach (var unit in UnitManager.ConnectedUnitList)
            {
                var sw = unit as SwRl70Unit;
                var mu = unit as MuBaseUnit;
                if (sw != null)
                {
                    if (!sw.LoadOperationCount())
                    {
                        failedUnit = unit;
                        return;
                    }
                    string name = GetSwitchName(sw);
                    rows.Add(new[] { name, GetLocalText("Position1"), sw.Position1OperationCount.ToString() });
                    rows.Add(new[] { name, GetLocalText("Position2"), sw.Position2OperationCount.ToString() });
                    rows.Add(new[] { name, GetLocalText("Position3"), sw.Position3OperationCount.ToString() });
                    rows.Add(new[] { name, GetLocalText("Total"), sw.TotalOperationCount.ToString() });
                }
                else if (mu != null)
                {
                    if (!mu.LoadOperationCount())
                    {
                        failedUnit = unit;
                        return;
                    }
                    rows.Add(new[] { unit.UnitSpec.ModelNo, GetLocalText("Climb"), mu.ClimbOperationCount.ToString() });
                    rows.Add(new[] { unit.UnitSpec.ModelNo, GetLocalText("Descend"), mu.DescendOperationCount.ToString() });
                    // The trail count is read only where the suspension has a trail mode.
                    if (0 <= mu.TrailOperationCount)
                    {
                        rows.Add(new[] { unit.UnitSpec.ModelNo, GetLocalText("Trail"), mu.TrailOperationCount.ToString() });
                    }
                }
            }
            e.Result = rows;
        }

        /// <summary>
        /// スイッチの名前。取り付け位置を問い合わせた場合は、その側のスイッチの型式。
        /// </summary>
        private string GetSwitchName(SwRl70Unit sw)
        {
            if (this.SwitchPosition.HasValue && sw.UnitSpec == SwRl70Unit.Spec)
            {
                return (this.SwitchPosition == WizardView.SwitchPosition.Left ? SwRl70LUnit.Spec : SwRl70RUnit.Spec).ModelNo;
            }
            return sw.UnitSpec.ModelNo;
        }

        /// <summary>
        /// 動作回数読み込みスレッド処理完了時処理
        /// </summary>
        private void readWorker_Completed(object sender, WorkerEventArgs e)
        {
            var rows = e.Result as List<string[]>;
            if (WizardControl.IsInterruptingTransition)
            {
                WizardControl.ResumeTransition();
            }
            else if (rows != null)
            {
                this.lblMessage.Text = GetLocalText("Msg2");
                foreach (var row in rows)
                {
                    this.lvwCounter.Items.Add(new ListViewItem(row));
                }
                this.CenterButtonVisible = true;
            }
            else if (failedUnit != null)
            {
                // 動作回数を読めなかった
                var panel = new MessagePanel();
                panel.IsErrorContent = true;
                panel.ContentTitle = this.ContentTitle;
                panel.Message = string.Format(GetLocalText("Msg3"), failedUnit.UnitSpec.ModelNo)
                    + Environment.NewLine + GetCommonText("Check condition of electric wires");
                panel.LeftButtonVisible = false;
                panel.RightButtonVisible = false;
                WizardControl.Next(panel);
            }
        }

        #endregion

        #region Component Designer

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.lvwCounter = new ListView();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(10, 10);
            this.lblMessage.MaximumSize = new Size(331, 0);
            this.lblMessage.Name = "lblMessage";
            // 
            // lvwCounter
            // 
            this.lvwCounter.Columns.Add("colUnit", "", 150);
            this.lvwCounter.Columns.Add("colItem", "", 100);
            this.lvwCounter.Columns.Add("colCount", "", 70);
            this.lvwCounter.FullRowSelect = true;
            this.lvwCounter.Location = new Point(10, 40);
            this.lvwCounter.Name = "lvwCounter";
            this.lvwCounter.Size = new Size(331, 260);
            this.lvwCounter.View = View.Details;
            // 
            // GetOperationCounterPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lvwCounter);
            this.Name = "GetOperationCounterPanel";
            this.Size = new Size(351, 310);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
