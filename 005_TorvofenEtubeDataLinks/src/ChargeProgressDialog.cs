/*
 * Shows a marquee progress dialog while a background worker polls a voltage level until it reaches
 * the charge threshold, and, when PowerInfoSendFlag is set, sends the power-info command. The Load
 * handler starts up to two workers: an optional LED-blinking loop and the charge loop.
 * ExecuteCharge stores its outcome in chargeResult, and the Completed handler copies it into
 * DialogResult unless the worker was aborted. Abort stops both workers and forces
 * DialogResult.Abort. Cancel closes the dialog without stopping them.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;


namespace Torvofen.EtubeDataLinks {
	/// <summary>
	/// SM-SP51への充電時に無反応が発生した際に、
	/// ユーザーにやみくもな待機を行わせず、進捗を示す画面です。
	/// </summary>
	public partial class ChargeProgressDialog : DialogBase {

		#region 定数
		/// <summary> 充電完了 OCV値 10bit(~2855) </summary>
		private const ushort CHARGE_COMPLETED_LV = 2703;

		/// <summary>正常時の繰り返し回数</summary>
		private const int REPEAT_MAX_COUNT = 30;

		/// <summary>各処理の待ち時間[ms]</summary>
		private const int WAIT_SPAN = 3000;

		/// <summary>LEDの点滅間隔[ms]</summary>
		private const int LED_BLINK_INTERVAL = 500;

		#endregion

		#region フィールド

		/// <summary>充電進捗表示用ワーカー</summary>
		private Worker chargeWorker = null;

		/// <summary> 図周期電池情報指令送信フラグ </summary>
		private bool powerInfoSendFlag = false;

		/// <summary>LED点滅用ワーカー</summary>
		private Worker ledWorker = null;

		/// <summary>
		/// Backs SendLedOnOff; the constructor sets it to true, so blinking runs unless a caller
		/// clears it before the dialog loads.
		/// </summary>
		private bool sendLedOnOff;

		/// <summary>
		/// Holds the last return value of SendPowerInfoCommand; stays 0 if the command was never
		/// sent.
		/// </summary>
		private int powerInfo;

		/// <summary>充電進捗処理の結果 (ワーカー終了後にダイアログのスレッドで DialogResult に設定する)</summary>
		private DialogResult chargeResult;

		#endregion

		#region プロパティ

		/// <summary> 図周期電池情報指令送信フラグ (未設定状態では送信しない)</summary>
		public bool PowerInfoSendFlag {
			get { return this.powerInfoSendFlag; }
			set { this.powerInfoSendFlag = value; }
		}

		/// <summary>相手に接続完了を認識させるため表示側で点滅をさせているのを止めるフラグ</summary>
		public bool SendLedOnOff {
			get { return this.sendLedOnOff; }
			set { this.sendLedOnOff = value; }
		}

		/// <summary>指令に応答した電力情報</summary>
		public int PowerInfo{
			get { return this.powerInfo; }
			private set { this.powerInfo = value; }
		}
		#endregion

		/// <summary>コンストラクタ</summary>
		public ChargeProgressDialog() {
			InitializeComponent();

			// テキスト設定
			this.Text = GetLocalText(":Text");
			this.lblMessage.Text = GetLocalText(this.lblMessage.Name);
			this.btnCancel.Text = GetLocalText(this.btnCancel.Name);

			// Set before Load fires, so a caller can still switch blinking off between
			// construction and showing the dialog.
			this.SendLedOnOff = true;
		}

		/// <summary>充電進捗表示画面の強制終了を行います。</summary>
		public void Abort() {
			// DialogResult is set last, so the result after an abort is Abort even if a worker has
			// already stored its own outcome.
			this.Hide();
			if (this.chargeWorker != null) {
				// 充電進捗表示用処理を終了する
				this.chargeWorker.ShutDown();
			}
			if (this.ledWorker != null) {
				// LED点滅用処理を終了する
				this.ledWorker.ShutDown();
			}
			this.DialogResult = DialogResult.Abort;
		}
		#region イベント
		/// <summary>
		/// 充電進捗表示用画面ロード直後発生させるイベントハンドラです（Loadイベント）。
		/// このタイミングでロジック終了を待たず制御を戻したいのでバックグラウンドで実行します。
		/// <para>
		/// SM-SP51への充電時に無反応が発生した際に、充電の進捗を表示します。
		/// </para>
		/// </summary>
		/// <param name="sender">イベント発行元</param>
		/// <param name="e">イベントハンドラ</param>
		private void ChargeProgressDialog_Load(object sender, EventArgs e) {

			// Read at load time, so the value the caller set after construction decides whether
			// the LED worker is created at all.
			if (this.SendLedOnOff) {
				//LED点滅用処理開始
				this.ledWorker = new Worker(this, new WorkerEventHandler(this.ledWorker_DoWork));
				this.ledWorker.Start();
			}

			//充電進捗処理開始
			this.chargeWorker = new Worker(this, new WorkerEventHandler(this.chargeWorker_DoWork));
			// When the worker ends without an abort, this applies the OK or No that ExecuteCharge
			// stored; after an abort the Abort result set by Abort() is left untouched.
			this.chargeWorker.Completed += (s, ev) => { if (!ev.Aborted) this.DialogResult = this.chargeResult; };
			this.chargeWorker.Start();
		}

		/// <summary>
		/// 充電進捗表示用バックグラウンド処理
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントハンドラ</param>
		private void chargeWorker_DoWork(object sender, WorkerEventArgs e) {

			try {
				// The catch rethrows, so any exception from ExecuteCharge, including an interrupt,
				// leaves the worker.
				this.ExecuteCharge();
			}
			catch (ThreadInterruptedException) {
				// UIスレッド終了時に強制的に発生するExceptionがでている？
				throw;
			}
		}

		/// <summary>
		/// LED点滅用処理バックグラウンド処理
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントハンドラ</param>
		private void ledWorker_DoWork(object sender, WorkerEventArgs e) {

			bool ledOnOffResult = true;

			/* 接続完了を認識させるためにPE1のLEDを点滅させる(ON/OFF500msec間隔) */
			EtubeDataLinksMain com = EtubeDataLinksMain.Instance;
			try {
				// The loop has no exit condition and ends only when an exception, such as an
				// interrupt from ShutDown, leaves it.
				while (true) {
					// The result is inverted after the off step, so ledOnOffResult is false
					// whenever the last completed step left the LED off.
					ledOnOffResult = !EtubeDataLinksPce.TurnOffLed();
					Thread.Sleep(LED_BLINK_INTERVAL);
					ledOnOffResult = EtubeDataLinksPce.TurnOnLed();
					Thread.Sleep(LED_BLINK_INTERVAL);
				}
			}
			finally {
				//Abortで抜けたときにシリアルポート切れてたら指令生きてなくてLED切れっぱなしになることあり
				if (com.IsOpen && !ledOnOffResult){
					// Runs only when the loop stopped in an off state or after a failed on step,
					// and the port is still open.
					EtubeDataLinksPce.TurnOnLed();
				}
			}
		}

		/// <summary>
		/// 充電中キャンセルボタンが押された場合の処理です。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントハンドラ</param>
		private void btnCancel_Click(object sender, EventArgs e) {
			//今の処理は続けたいので停止しない

			this.DialogResult = DialogResult.Cancel;
			// The workers are not shut down here, so they keep running after the dialog closes.
			this.Close();
		}

		#endregion

		#region privateメソッド
		/// <summary>
		/// 充電指令
		/// </summary>
		private void ExecuteCharge() {
			EtubeDataLinksMain com = EtubeDataLinksMain.Instance;

			// 周期図電池情報指令応答待ち
			int count = 0;
			ushort ocv = 0;

			// Each pass waits WAIT_SPAN first, so 30 low readings take about 30 × 3000 ms = 90 s
			// before the loop gives up.
			do {
				Thread.Sleep(WAIT_SPAN);
				ocv = EtubeDataLinksPce.GetSMPCE1VoltageLv();	// 電力測定レベルを取得
				if (ocv < CHARGE_COMPLETED_LV) {
					count++;
					// In a do-while, continue jumps to the count check, so only low readings and
					// reply 2 repeat the loop.
					continue;
				}
				if (this.powerInfoSendFlag) {

					int infoState = EtubeDataLinksPce.SendPowerInfoCommand();
					PowerInfo = infoState;
					switch (infoState) {
						// Replies 0 and 1 fall through to the break below with count unchanged, so
						// they end in OK.
						case 0:
						case 1:
							//型式不一致の場合は切断通知を受けるまで待つ
							break;
						case 2:
							// Reply 2 resets the counter and polls again, so each such reply
							// grants a fresh 30 attempts.
							count = 0;
							continue;
						default:
							// Any other reply forces count to the limit, which turns the result
							// into No.
							count = REPEAT_MAX_COUNT;
							break;
					}
				}
				break;	// 電力情報指令送信可能レベルまで充電できた場合はループ終了
			} while (count < REPEAT_MAX_COUNT);

			// Example: a reading reaches 2703 on the 12th pass with the flag off, so count is 11
			// and the result is OK. Thirty low readings leave count at 30, so the result is No.
			if (count < REPEAT_MAX_COUNT) {
				this.chargeResult = DialogResult.OK;
			} else {
				this.chargeResult = DialogResult.No;
			}
		}

		#endregion

	}
}
