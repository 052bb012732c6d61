/*
 * Shows a marquee progress bar while a background Worker writes Setting to the connected SwRl70
 * unit, then moves to the result page. Loading the panel starts the worker, so Setting and
 * SwitchPosition must be assigned before it is shown. The work step updates the unit status and,
 * on success, fetches the unit's data. The completion step opens SwitchCustomizeCompletePanel on
 * success. On failure, it resumes an interrupted wizard transition or shows an error MessagePanel.
 * While the worker runs, OnStopRequested asks it to shut down and refuses to leave.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeCommons.Gui;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.SwitchCustomize
{
	/// <summary>
	/// 設定中パネルクラス
	/// </summary>
	public class SwitchSetProgressPanel : WizardContentPanel
	{
        #region field - Controls

        private ProgressBar progressBar1;
        private Label lblCaption;

        #endregion

        #region Property
        
        /// <summary>
        /// 点灯させるLEDの方向
        /// </summary>
        public SwitchPosition SwitchPosition { get; set; }

		/// <summary>
		/// 設定情報
		/// </summary>
		public SwitchSettingData Setting { get; set; }

		#endregion

		#region Field
		/// <summary>
		/// LED設定スレッド
		/// </summary>
		private Worker setWorker = null;

		private IContainer components = null;
		#endregion

		#region Constructor
		public SwitchSetProgressPanel()
		{
			InitializeComponent();
			// All three wizard buttons are hidden, so the page cannot be left by button while
			// writing.
			this.LeftButtonVisible = false;
			this.CenterButtonVisible = false;
			this.RightButtonVisible = false;
			this.EnabledBackStack = false;
		}
		#endregion

		#region Method

		#region Private Method

		private void DoLoad(object sender, EventArgs e)
		{
			// The worker is created on each load, and its Completed handler is wired before Start
			// so the result is not missed.
			setWorker = new Worker(this, setWorker_DoWork);
			setWorker.Completed += setWorker_Completed;
			setWorker.Start(this.Setting);
		}


        /// <summary>
        /// ステータス遷移さえすんでしまえば、画面遷移は止められて大丈夫。LED設定もコミット直前。
        /// </summary>
        /// <param name="e"></param>
        internal override bool OnStopRequested(ContentMoveEventArgs e)
		{
			// Leaving is refused only while the worker is busy; the shutdown request is
			// asynchronous, so this call returns before the worker stops.
			if (setWorker != null && setWorker.IsWorking)
			{
				setWorker.ShutDownAsync();
				return false;
			}
			return true;
		}

		/// <summary>
		/// LED設定スレッド処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void setWorker_DoWork(object sender, WorkerEventArgs e)
		{
			bool result = false;
			// Null when no unit is registered for this category or it is not an SwRl70Unit; the
			// write then counts as failed.
			var unit = UnitManager.Get(UnitCategory.SUSSW) as SwRl70Unit;
			if (unit != null)
			{
				result = unit.SetSetting((SwitchSettingData)e.Argument);
				// The unit status records the outcome either way.
				unit.Status = result ? UnitStatus.SetReadComplete : UnitStatus.SetIncomplete;
			}
			else
			{
				result = false;
			}

			// Read back as a bool in setWorker_Completed.
			e.Result = result;

			//カスタマイズ完了後、検査中モデルの確定情報取得する。
			if (result)
			{
				// Runs only after a successful write; on failure, no unit data is fetched.
				UnitDataManager.OnCustomizeCompleted().AcquireUnitData(unit);
			}
		}

		/// <summary>
		/// LED設定スレッド処理完了時処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void setWorker_Completed(object sender, WorkerEventArgs e)
		{
			bool result = false;
			// A null or non-bool result counts as failure.
			if (e.Result != null && e.Result.GetType() == typeof(bool))
			{
				result = (bool)e.Result;
			}

			// 正常終了時   
			if (result)
			{
				// パネル遷移　カスタマイズ正常時
				WizardControl.Next(
                           new SwitchCustomizeCompletePanel() { SwitchPosition = this.SwitchPosition });
			}
			else
			{
				// 実行中の遷移がある場合
				if (WizardControl.IsInterruptingTransition)
				{
					WizardControl.ResumeTransition();
				}
				else
				{

					// スイッチ設定書き込みに失敗した場合
					// スイッチユニットの設定に失敗する原因として考えられるもの： ユニット接続不良、作動中の前後変速機電源OFF、ユニット間通信線の接続不良
					var panel = new MessagePanel();
					// The error page gets the panel's title and message "Msg5", followed by the
					// wiring checks, and the same message is written to the log.
					panel.IsErrorContent = true;
					panel.ContentTitle = GetLocalText(":Title");
					panel.Message = GetLocalText("Msg5")
						+ Environment.NewLine + GetCommonText("Check condition of electric wires")
						+ Environment.NewLine + GetCommonText("If some wires are wanting, press 'Complete Setup' and retry connection check")
                        + Environment.NewLine + GetCommonText("Or else, check by diagnosis");
					Log.ExceptionLog("CST", (GetLocalText("Msg5")));
					panel.LeftButtonVisible = false;
					// The left button is hidden and the centre button is relabelled as Stop.
					panel.SetCenterButtonText(GetCommonText("StopStr"), GetCommonEnglishText("StopStr"));


					WizardControl.Next(panel);
				}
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SwitchSetProgressPanel));
			this.progressBar1 = new ProgressBar();
			this.lblCaption = new Label();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Style = ProgressBarStyle.Marquee;
			// 
			// lblCaption
			// 
			resources.ApplyResources(this.lblCaption, "lblCaption");
			this.lblCaption.BackColor = Color.FromArgb(240, 240, 240);
			this.lblCaption.MaximumSize = new Size(331, 0);
			this.lblCaption.Name = "lblCaption";
			// 
			// SwitchSetProgressPanel
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.FromArgb(240, 240, 240);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.progressBar1);
			resources.ApplyResources(this, "$this");
			this.Name = "SwitchSetProgressPanel";
			this.Load += new EventHandler(this.DoLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#endregion

	}
}
