using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// 接続中のスイッチのうち、ボタンが押されたものを認識するダイアログ。
    /// 押されたらOK、キャンセルでCancel、一定時間押されなければAbortで閉じる。
    /// </summary>
    public class SwitchRecognitionDialog : DialogBase
    {
        /// <summary>
        /// 時間切れの知らせ方
        /// </summary>
        public enum TimeoutMessageTypes
        {
            /// <summary>知らせずに閉じる</summary>
            None,
        }

        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private LogButton btnCancel;
        private IContainer components = null;

        /// <summary>スイッチ押下の認識</summary>
        private Worker recognitionWorker = null;

        public SwitchRecognitionDialog(string languageName)
        {
            InitializeComponent();
            this.TextTableLanguage = languageName;
            this.TimeoutMessageType = TimeoutMessageTypes.None;
        }

        /// <summary>認識対象のユニット</summary>
        public IEnumerable<Unit> RecognizingUnits { get; set; }

        public TimeoutMessageTypes TimeoutMessageType { get; set; }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        /// <summary>ボタンが押されたユニット</summary>
        public Unit SwitchPressedUnit { get; private set; }

        private void SwitchRecognitionDialog_Load(object sender, EventArgs e)
        {
            base.Text = GetLocalText(":Text");
            btnCancel.Text = GetCommonText("Cancel");

            this.recognitionWorker = new Worker(this, this.recognitionWorker_DoWork);
            this.recognitionWorker.ProgressChanged += this.recognitionWorker_ProgressChanged;
            this.recognitionWorker.Completed += this.recognitionWorker_Completed;
            this.recognitionWorker.Start();
        }

        /// <summary>
        /// 認識対象のユニットを順にポーリングし、スイッチ入力(SW_IN/SW_IN2)を受けたユニットを知らせる。
        /// </summary>
        private void recognitionWorker_DoWork(object sender, WorkerEventArgs e)
        {
            byte switchNoRider = 0x04;
            byte[] commands = { 0x00, 0x38 };
            var expire = DateTime.Now.AddMilliseconds(SWConstants.Timeout.WaitingSwitchPress);
            var units = this.RecognizingUnits.ToArray();
            try
            {
                while (!this.recognitionWorker.IsWorkCanceling && DateTime.Now < expire)
                {
                    foreach (var unit in units)
                    {
                        if (this.recognitionWorker.IsWorkCanceling
                            || EtubeDataLinksPce.SetTargetAddress(unit.SlotNo) != SMPCE1COM.CommunicationResult.Normal)
                        {
                            continue;
                        }
                        foreach (var command in commands)
                        {
                            UnitCommandCacheManager.Instance.Clear(switchNoRider, command);
                            UnitCommandCacheManager.Instance.StartCache(switchNoRider, command);
                            if (UnitCommandCacheManager.Instance.Fetch(switchNoRider, command, 200) != null)
                            {
                                this.recognitionWorker.ReportProgress(unit);
                                return;
                            }
                        }
                    }
                }
            }
            finally
            {
                foreach (var command in commands)
                {
                    UnitCommandCacheManager.Instance.EndCache(switchNoRider, command);
                    UnitCommandCacheManager.Instance.Clear(switchNoRider, command);
                }
            }
        }

        private void recognitionWorker_ProgressChanged(object sender, WorkerProgressEventArgs e)
        {
            this.SwitchPressedUnit = e.State as Unit;
        }

        private void recognitionWorker_Completed(object sender, WorkerEventArgs e)
        {
            if (this.DialogResult != DialogResult.None)
            {
                return;
            }
            this.DialogResult = this.SwitchPressedUnit != null ? DialogResult.OK : DialogResult.Abort;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.recognitionWorker.ShutDown();
        }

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
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.btnCancel = new LogButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 0, 1);
            this.tableLayoutPanel1.Location = new Point(6, 28);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(351, 120);
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Right;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.OnClickLogTextFormat = "Button '{0}' is clicked.";
            this.btnCancel.Size = new Size(90, 25);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // SwitchRecognitionDialog
            // 
            this.ClientSize = new Size(363, 154);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SwitchRecognitionDialog";
            this.Load += new EventHandler(this.SwitchRecognitionDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
