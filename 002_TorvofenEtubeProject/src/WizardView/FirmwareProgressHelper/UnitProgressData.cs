/*
 * Tracks one unit's firmware write as a progress gauge (ProgressSize and ProgressValue) and an
 * estimate of the seconds left. Callers move it through phases by setting State, and feed it byte
 * counts or Renesas state codes through OnUpdateProgress. SetState closes the phase being left, by
 * forcing its byte count to full, recording its elapsed time or finishing its wait, and then
 * starts timing the new phase. Data phases are measured in sent bytes, with Renesas bytes counted
 * twice. Fixed waits are WaitTask objects keyed by state, each with a nominal number of seconds
 * and a gauge share. Public members lock syncObject, and C# locks are reentrant, so the nested
 * property reads inside one lock do not block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using static Torvofen.EtubeData.ConstantDefine;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.FirmwareProgressHelper
{
	/// <summary>
	/// 親機・中継器 書き込み経過時間マネージャー
	/// </summary>
	public class UnitProgressData
	{
		/// <summary>ファームウェア書き込み作業データ</summary>
		private readonly FirmwareWorkingData fwWorkData;
		/// <summary>親機・中継器のDCASを再書き込みするかどうか</summary>
		private readonly bool rewriteDcas = false;

		/// <summary>書き込み状態</summary>
		private ProgressState state = ProgressState.NotStarted;

		/// <summary>DCAS送信バイト数</summary>
		private int firmwareSendByteCount = 0;
		/// <summary>DCAS送信経過時間</summary>
		private long firmwareElapsedTime = 0;
		/// <summary>ファームウェア（２回目DCAS書き込み分）送信バイト数</summary>
		private int firmwareSendByteCount2 = 0;
		/// <summary>ファームウェア（２回目DCAS書き込み分）送信経過時間</summary>
		private long firmwareElapsedTime2 = 0;
		/// <summary>RENESAS送信バイト数</summary>
		private int renesasFirmwareSendByteCount = 0;
		/// <summary>RENESAS送信経過時間</summary>
		private long renesasFirmwareElapsedTime = 0;

		/// <summary>待機時間タスク</summary>
		private IDictionary<ProgressState, WaitTask> waitTasks = null;

		/// <summary>タスクの状態管理用タイマー</summary>
		private Stopwatch stopwatch = null;

		/// <summary>排他オブジェクト</summary>
		private object syncObject = null;

		/// <summary>
		/// 親機・中継器 書き込み経過時間マネージャー を初期化します。
		/// </summary>
		/// <param name="fwd">親機・中継器 書き込み作業データ</param>
		/// <param name="sendPnPRetry">PnPRetry（型式情報、Slot設定再読込）の実施要否</param>
		public UnitProgressData(FirmwareWorkingData fwd, bool sendPnPRetry)
			:this(fwd, sendPnPRetry, false)
		{ }

		/// <summary>
		/// 親機・中継器 書き込み経過時間マネージャー を初期化します。
		/// </summary>
		/// <param name="fwd">親機・中継器 書き込み作業データ</param>
		/// <param name="sendPnPRetry">PnPRetry（型式情報、Slot設定再読込）の実施要否</param>
		/// <param name="rewriteDcas">親機・中継器のDCASを再書き込みするかどうか</param>
		public UnitProgressData(FirmwareWorkingData fwd, bool sendPnPRetry, bool rewriteDcas)
		{
			this.fwWorkData = fwd;
			this.rewriteDcas = rewriteDcas;

			// waitTasks has to exist before InitializeRemainTimeSize fills it on the next line.
			this.waitTasks = new Dictionary<ProgressState, WaitTask>();
			this.InitializeRemainTimeSize(fwd, sendPnPRetry);
			this.stopwatch = new Stopwatch();
			this.syncObject = new object();
		}

		/// <summary>
		/// 書き込み対象の親機・中継器を取得します。
		/// </summary>
		public Unit Unit
		{
			get { lock (this.syncObject) { return this.fwWorkData.Unit; } }
		}

		/// <summary>
		/// 書き込み状態を取得または設定します。
		/// </summary>
		public ProgressState State
		{
			get
			{
				lock (this.syncObject)
				{
					return this.state;
				}
			}
			set
			{
				lock (this.syncObject)
				{
					// Going through SetState rather than assigning the field is what closes the
					// previous phase and starts the timers of the next one.
					this.SetState(value);
				}
			}
		}

		/// <summary>
		/// ファームウェアの書き込みが進行中かどうかを取得します。
		/// </summary>
		public bool IsRunning
		{
			// Wait states count as running as well, so the PnPRetry, Renesas and after-update
			// waits all take part in the phase close-out in SetState.
			get { lock (this.syncObject) { return (this.state != ProgressState.NotStarted) && (this.state != ProgressState.Completed); } }
		}

		/// <summary>
		/// ファームウェアの書き込みが完了したかどうかを取得します。
		/// </summary>
		public bool IsCompleted
		{
			get { lock (this.syncObject) { return (this.state == ProgressState.Completed); } }
		}

		/// <summary>
		/// ファームウェアのバイト数を取得します。
		/// </summary>
		public int FirmwareByteCount
		{
			// This is 0 when there is no DCAS file set, so the DCAS part of the gauge and of the
			// remaining-time estimate is then empty.
			get { lock (this.syncObject) { return (int)(this.fwWorkData.DcasFileSet != null ? this.fwWorkData.DcasFileSet.MaximumFileSize : 0); } }
		}

		/// <summary>
		/// RENESAS PIC のファームウェアのバイト数を取得します。
		/// </summary>
		public int RenesasFirmwareByteCount
		{
			get { lock (this.syncObject) { return (int)(this.fwWorkData.RenesasFileSet != null ? this.fwWorkData.RenesasFileSet.MaximumFileSize : 0); } }
		}

		/// <summary>
		/// DCAS送信バイト数を取得します。
		/// </summary>
		public int FirmwareSendByteCount
		{
			get { lock (this.syncObject) { return this.firmwareSendByteCount; } }
		}

		/// <summary>
		/// DCAS送信バイト数２回目（U5350のExWatchdog対応として２回送信する場合）を取得します。
		/// </summary>
		public int FirmwareSendByteCount2
		{
			get { lock (this.syncObject) { return this.firmwareSendByteCount2; } }
		}

		/// <summary>
		/// RENESAS PIC送信バイト数を取得します。
		/// </summary>
		public int RenesasFirmwareSendByteCount
		{
			get { lock (this.syncObject) { return this.renesasFirmwareSendByteCount; } }
		}

		/// <summary>
		/// 書き込みの残り想定秒数を取得します。
		/// </summary>
		public long RemainSec
		{
			get
			{
				lock (this.syncObject)
				{
					long dataSec = this.RemainSecForSendFirmwareData;
					// A -1 from the data estimate means "unknown" (not started, or no byte sent
					// yet) and is returned as is, without adding the wait seconds.
					if (dataSec < 0)
					{
						return dataSec;
					}
					return dataSec + this.RemainSecForWait;
				}
			}
		}

		/// <summary>
		/// 書き込みの残り想定秒数（ファームウェアデータ送信）を取得します。
		/// </summary>
		public long RemainSecForSendFirmwareData
		{
			get
			{
				lock (this.syncObject)
				{
					// Wait states return 0 here, so during a wait only RemainSecForWait counts
					// toward the total. Data states and Completed use the rate-based estimate.
					switch (this.state)
					{
						case ProgressState.NotStarted:
							return -1;
						case ProgressState.DCASWrite:
						case ProgressState.DCASWrite2:
						case ProgressState.RenesasWrite:
						case ProgressState.Completed:
							return this.GetFirmwareRemainSec();
						default:
							return 0;
					}
				}
			}
		}

		/// <summary>
		/// 書き込みの残り想定秒数（Wait待機）を取得します。
		/// </summary>
		public long RemainSecForWait
		{
			// A task that was never started adds its full nominal seconds, and a finished task
			// adds 0.
			get { lock (this.syncObject) { return this.waitTasks.Values.Sum(w => (long)w.RemainSeconds); } }
		}

		/// <summary>
		/// DCAS送信経過時間を取得します。
		/// </summary>
		public long FirmwareElapsedTime
		{
			get { lock (this.syncObject) { return this.firmwareElapsedTime; } }
		}

		/// <summary>
		/// RENESAS送信経過時間を取得します。
		/// </summary>
		public long RenesasFirmwareElapsedTime
		{
			get { lock (this.syncObject) { return this.renesasFirmwareElapsedTime; } }
		}

		/// <summary>
		/// プログレスサイズを取得します。
		/// </summary>
		public int ProgressSize
		{
			get
			{
				lock (this.syncObject)
				{
					// DCAS bytes count once, or twice when the DCAS is rewritten, and Renesas
					// bytes count twice to match ProgressValueForSendFirmwareData. For example,
					// DCAS 10000 bytes with a rewrite and Renesas 4000 bytes give 20000 + 8000 =
					// 28000.
					int whoLength = this.FirmwareByteCount * (this.rewriteDcas ? 2 : 1) + this.RenesasFirmwareByteCount * 2;
					// With PnPRetry and a Renesas file set, the waits add 0 + 3×1024 + 2×1024 =
					// 5120 to the size.
					int waitLength = this.waitTasks.Values.Sum(w => w.ProgressSize);
					return whoLength + waitLength;
				}
			}
		}

		/// <summary>
		/// プログレス値を取得します。
		/// </summary>
		public int ProgressValue
		{
			// The value is clamped to the range 0 to ProgressSize, so the gauge never overshoots.
			get { lock (this.syncObject) { return Math.Max(0, Math.Min(this.ProgressValueForSendFirmwareData + this.ProgressValueForWait, this.ProgressSize)); } }
		}

		/// <summary>
		/// プログレス値（ファームウェアデータ送信）を取得します。
		/// </summary>
		public int ProgressValueForSendFirmwareData
		{
			get { lock (this.syncObject) { return this.FirmwareSendByteCount + this.RenesasFirmwareSendByteCount * 2 + this.FirmwareSendByteCount2; } }
		}

		/// <summary>
		/// プログレス値（Wait待機）を取得します。
		/// </summary>
		public int ProgressValueForWait
		{
			get { lock (this.syncObject) { return this.waitTasks.Values.Sum(w => w.ProgressValue); } }
		}

		/// <summary>
		/// ファームウェア送信進捗状況を更新します。
		/// </summary>
		/// <param name="sendByteCount">送信済みバイト数</param>
		public void UpdateFirmwareProgress(int sendByteCount)
		{
			lock (this.syncObject)
			{
				if (this.IsRunning)
				{
					// On entering DCASWrite or DCASWrite2, SetState resets the stopwatch but
					// leaves it stopped, so the first progress report starts it. Time is then
					// recorded from the second report onward.
					if (!this.stopwatch.IsRunning)
					{
						this.stopwatch.Start();
					}
					else
					{
						// 1回目 or 2回目
						if (this.State == ProgressState.DCASWrite)
						{
							this.firmwareElapsedTime = this.stopwatch.ElapsedMilliseconds;
						}
						else
						{
							this.firmwareElapsedTime2 = this.stopwatch.ElapsedMilliseconds;
						}
					}

					// 1回目 or 2回目
					if (this.State == ProgressState.DCASWrite)
					{
						// Any running state other than DCASWrite writes the second-pass fields.
						// OnUpdateProgress calls this method only in DCASWrite or DCASWrite2.
						this.firmwareSendByteCount = sendByteCount;
					}
					else
					{
						this.firmwareSendByteCount2 = sendByteCount;
					}
				}
			}
		}
		/// <summary>
		/// RENESAS PIC送信進捗状況を更新します。
		/// </summary>
		/// <param name="sendByteCount"></param>
		public void UpdateRenesasFirmwareProgress(int sendByteCount)
		{
			lock (this.syncObject)
			{
				// Reports that arrive before the start or after completion are dropped.
				if (this.IsRunning)
				{
					// SetState already started the stopwatch on entering RenesasWrite, so this
					// elapsed time covers the whole phase so far.
					this.renesasFirmwareElapsedTime = this.stopwatch.ElapsedMilliseconds;
					this.renesasFirmwareSendByteCount = sendByteCount;
				}
			}
		}

		/// <summary>
		/// RENESAS PIC書き込み状態を更新します。
		/// </summary>
		/// <param name="state">RENESASPICの書き込み状態</param>
		public void UpdateRenesasFirmwareProgress(STM32UpdateProgress.State state)
		{
			switch (state)
			{
				case STM32UpdateProgress.State.StartSendRenesasUserMat:
					// Entering RenesasWrite closes the RenesasBeforeWrite wait. The later SumCheck
					// code closes the data phase and starts the after-write wait.
					this.State = ProgressState.RenesasWrite;
					break;
				case STM32UpdateProgress.State.SumCheck:
					this.State = ProgressState.RenesasAfterWrite;
					break;
				default:
					// 書き込み終了後にウェイトするのは変わらないため何もしない
					break;
		   }
		}

		/// <summary>
		/// データリンクのファームウェア更新経過通知(EtubeDataLinksMain.UpdateProgress)を受けます。
		/// </summary>
		/// <param name="index">STM32UpdateProgress.StateIdentifierならvalueはRENESAS PICの書き込み状態</param>
		/// <param name="value">送信済みバイト数、または書き込み状態</param>
		/// <param name="total">全バイト数</param>
		public void OnUpdateProgress(int index, int value, int total)
		{
			// Byte counts only count while a data-sending state is set, so a boot patch or nRF
			// send never moves the DCAS counts.
			if (index == STM32UpdateProgress.StateIdentifier)
			{
				// For this identifier, value is a state code, not a byte count.
				this.UpdateRenesasFirmwareProgress((STM32UpdateProgress.State)value);
			}
			else if (this.State == ProgressState.RenesasWrite)
			{
				this.UpdateRenesasFirmwareProgress(value);
			}
			else if (this.State == ProgressState.DCASWrite || this.State == ProgressState.DCASWrite2)
			{
				this.UpdateFirmwareProgress(value);
			}
		}

		/// <summary>
		/// 待機時間用タスクを初期化します。
		/// </summary>
		/// <param name="fwd">ファームウェア書き込み作業データ</param>
		/// <param name="sendPnPRetry">PnPRetryの実施要否</param>
		private void InitializeRemainTimeSize(FirmwareWorkingData fwd, bool sendPnPRetry)
		{
			// 書き込み後の待機
			this.waitTasks[ProgressState.SleepAfterUpdate] = new WaitTask(7, ProgressWeight.SleepAfterUpdate);

			if (sendPnPRetry)
			{
				// The PnPRetry waits are nominally 0, 0 and 5 seconds, which together equal
				// FixTime.PnPRetry.All. A 0-second task shows no gauge progress until it is
				// finished, and then it jumps to its full 1024.
				this.waitTasks[ProgressState.PnPRetrySend] = new WaitTask(0, ProgressWeight.PnPRetry.Reply);
				this.waitTasks[ProgressState.PnPRetryGetSlotNo] = new WaitTask(0, ProgressWeight.PnPRetry.SlotNoReload);
				this.waitTasks[ProgressState.PnPRetryGetModelNo] = new WaitTask(5, ProgressWeight.PnPRetry.ModelNoReload);
			}

			// The Renesas waits (3 s and 2 s, 1024 each) are added only when there is a non-empty
			// Renesas file set.
			if (fwd.RenesasFileSet != null && 0 < fwd.RenesasFileSet.Count)
			{
				this.waitTasks[ProgressState.RenesasBeforeWrite] = new WaitTask(3, ProgressWeight.Renesas.WriteAddressSet);
				this.waitTasks[ProgressState.RenesasAfterWrite] = new WaitTask(2, ProgressWeight.Renesas.Finish);
			}
		}

		/// <summary>
		/// 書き込みの残り想定秒数（ファームウェアデータ送信の残り想定秒のみ）を取得します。
		/// </summary>
		/// <returns></returns>
		private long GetFirmwareRemainSec()
		{
			lock (this.syncObject)
			{
				int sendByteCount = this.firmwareSendByteCount + this.renesasFirmwareSendByteCount;
				// Without at least one sent byte there is no rate to extrapolate from, so -1
				// signals "unknown".
				if (sendByteCount < 1)
				{
					return -1;
				}

				double dcasMilliSecondsPerByte = 0; // DCAS送信のミリ秒／byte
				int dcasRemainByteCount = this.FirmwareByteCount - this.firmwareSendByteCount;
				// The second DCAS pass counts as remaining only when the DCAS is rewritten. Its
				// rate is the one measured on the first pass.
				int dcasRemainByteCount2 = this.rewriteDcas ?
					this.FirmwareByteCount - this.firmwareSendByteCount2 : 0;
				double renesasMilliSecondsPerByte = 0;  // RENESAS書き込みのミリ秒／byte
				int renesasRemainByteCount = this.RenesasFirmwareByteCount - this.renesasFirmwareSendByteCount;
				// The rate ignores the first 64 bytes. For example, 1064 bytes sent in 14300 ms
				// give 14300 / 1000 = 14.3 ms per byte.
				if (64 < this.firmwareSendByteCount && 0 < this.firmwareElapsedTime)
				{
					// 最初の数回はもっと送信速度が遅くなるため、1回目は計測を行わない。
					// 2回目の送信budp単位の速度（Ex. 14.3 mSec／byte）をもとに、 残りデータ送信が何秒かかるかを計算する。
					dcasMilliSecondsPerByte = this.firmwareElapsedTime / (double)(this.firmwareSendByteCount - 64);
				}
				// This is elapsed time per sent byte. For example, 2083 ms for 2000 bytes is about
				// 1.04 ms per byte.
				if (0 < this.renesasFirmwareSendByteCount && 0 < this.renesasFirmwareElapsedTime)
				{
					// RENESASは9600bpsで送信するため、normal、altで送信時間が変わらないため計算してみる
					// 9600bps / bits per char(10)  = Chars Per Second；960 Chars Per Seconds
					// （Chars Per Second; 960）  /（1000mSec; 1） = mSec Per Char；1.0416... mSecPerChar（常に一定な気がする）
					renesasMilliSecondsPerByte = double.Parse(this.renesasFirmwareElapsedTime.ToString()) / this.renesasFirmwareSendByteCount;
				}

				// 最初の数回分の計算ができていない場合は、
				// わかっている方のByte計算を元に、BAU-432K ＋ LT-962F分の時間を割り出す
				if (dcasMilliSecondsPerByte == 0) { dcasMilliSecondsPerByte = renesasMilliSecondsPerByte / 3.13; }
				// Whichever rate is unknown is derived from the other, with DCAS taken as 3.13
				// times faster, so 1.04 ms for Renesas gives about 0.33 ms for DCAS. If neither
				// rate is known, both stay 0 and the estimate comes out as 0 seconds.
				if (renesasMilliSecondsPerByte == 0) { renesasMilliSecondsPerByte = dcasMilliSecondsPerByte * 3.13; }

				// For example, 5000 remaining DCAS bytes at 14.3 ms per byte, with no Renesas and
				// no rewrite, give 71500 ms, which rounds up to 72 s.
				double remainByte = dcasRemainByteCount * dcasMilliSecondsPerByte
					+ renesasRemainByteCount * renesasMilliSecondsPerByte
					+ dcasRemainByteCount2 * dcasMilliSecondsPerByte;

				// [残りデータ送信数（byte） * 送信速度（mSec／byte）] / 1000 で 残り必要秒数を計算
				return (long)Math.Ceiling(remainByte / 1000d);
			}
		}

		/// <summary>
		/// 書き込み状態を変更します。
		/// </summary>
		/// <param name="newState">新しい書き込み状態</param>
		private void SetState(ProgressState newState)
		{
			lock (this.syncObject)
			{
				// Setting the same state again neither resets the stopwatch nor finishes a wait.
				if (this.state == newState)
				{
					// 変更なし
					return;
				}

				if (this.IsRunning)
				{
					switch (this.state)
					{
						case ProgressState.DCASWrite:
							// Leaving a DCAS pass forces its count to the full file size, so the
							// gauge shows the pass as complete even if the last report fell short.
							// Leaving RenesasWrite only records the time, and its byte count stays
							// at the last report.
							this.firmwareSendByteCount = this.FirmwareByteCount;
							this.firmwareElapsedTime = this.stopwatch.ElapsedMilliseconds;
							break;
						case ProgressState.RenesasWrite:
							this.renesasFirmwareElapsedTime = this.stopwatch.ElapsedMilliseconds;
							break;
						case ProgressState.DCASWrite2:
							this.firmwareSendByteCount2 = this.FirmwareByteCount;
							this.firmwareElapsedTime2 = this.stopwatch.ElapsedMilliseconds;
							break;
						case ProgressState.RenesasBeforeWrite:
						case ProgressState.RenesasAfterWrite:
						case ProgressState.PnPRetrySend:
						case ProgressState.PnPRetryGetSlotNo:
						case ProgressState.PnPRetryGetModelNo:
						case ProgressState.SleepAfterUpdate:
							// Finishing freezes the task's elapsed time, sets its remaining
							// seconds to 0 and fills its gauge share.
							this.waitTasks[this.state].Finish();
							break;
					}
				}
				// Every change of state resets the stopwatch, so each phase is timed from zero.
				this.stopwatch.Reset();

				switch (newState)
				{
					case ProgressState.DCASWrite:
					case ProgressState.DCASWrite2:
						break;
					case ProgressState.RenesasWrite:
						this.stopwatch.Start();
						break;
					case ProgressState.RenesasBeforeWrite:
					case ProgressState.RenesasAfterWrite:
					case ProgressState.PnPRetrySend:
					case ProgressState.PnPRetryGetSlotNo:
					case ProgressState.PnPRetryGetModelNo:
					case ProgressState.SleepAfterUpdate:
						// Start is ignored for a task that has already been started or finished,
						// so entering a wait state again does not restart it.
						this.waitTasks[newState].Start();
						break;
					case ProgressState.Completed:
						// Finish acts only on started tasks, so a task that was never started
						// keeps its nominal seconds and a gauge value of 0.
						this.waitTasks.Values.ToList().ForEach(w => w.Finish());
						break;
				}

				// The state is assigned last, so the close-out switch above still sees the state
				// being left.
				this.state = newState;
			}
		}

		#region 内包クラス

		/// <summary>
		/// 待機タスク情報
		/// </summary>
		private class WaitTask
		{
			/// <summary>
			/// インスタンスを初期化します。
			/// </summary>
			/// <param name="sec">待機秒数</param>
			/// <param name="progressSize">表示上のゲージ量</param>
			public WaitTask(int sec, int progressSize)
			{
				this.sec = sec;
				this.progressSize = progressSize;

				// DateTime.MinValue and -1 act as "not started" and "not finished" for IsStarted
				// and IsFinished.
				this.waitStartTime = DateTime.MinValue;
				this.elapsedMilliseconds = -1;
			}

			/// <summary>
			/// 待機時間計測を開始します。
			/// </summary>
			public void Start()
			{
				if (!this.IsStarted && !this.IsFinished) { this.waitStartTime = DateTime.Now; }
			}

			/// <summary>
			/// 待機時間計測を完了します。
			/// </summary>
			public void Finish()
			{
				if (this.IsStarted && !this.IsFinished)
				{
					TimeSpan ts = DateTime.Now - this.waitStartTime;
					// The elapsed time is truncated to whole milliseconds. Because it is now 0 or
					// more, the task counts as finished from here on.
					this.elapsedMilliseconds = (int)ts.TotalMilliseconds;
				}
			}

			/// <summary>
			/// 待機時間計測を開始したかどうかを取得します。
			/// </summary>
			public bool IsStarted
			{
				get { return DateTime.MinValue < this.waitStartTime; }
			}

			/// <summary>
			/// 待機時間計測を完了したかどうかを取得します。
			/// </summary>
			public bool IsFinished
			{
				get { return 0 <= this.elapsedMilliseconds; }
			}

			/// <summary>
			/// 予め指定された待機秒数を取得します。
			/// </summary>
			public int WaitSeconds
			{
				get { return this.sec; }
			}

			/// <summary>
			/// 経過秒数を取得します。
			/// </summary>
			public int ElapsedSeconds
			{
				get
				{
					if (this.IsFinished)
					{
						// 完了
						return this.elapsedMilliseconds / 1000;
					}
					else if (this.IsStarted)
					{
						// 計測中
						return (int)(DateTime.Now - this.waitStartTime).TotalSeconds;
					}
					return 0;
				}
			}

			/// <summary>
			/// 残り秒数を取得します。
			/// </summary>
			public int RemainSeconds
			{
				get
				{
					if (this.IsFinished)
					{
						return 0;
					}

					// The result stays between 0 and sec. For example, sec 7 with 3.4 s elapsed
					// gives 7 − 3 = 4, and an overrun gives 0.
					return Math.Max(0, Math.Min(this.sec - this.ElapsedSeconds, this.sec));
				}
			}

			/// <summary>
			/// プログレスサイズを取得します。
			/// </summary>
			public int ProgressSize
			{
				get { return this.progressSize; }
			}

			/// <summary>
			/// プログレス値を取得します。
			/// </summary>
			public int ProgressValue
			{
				get
				{
					if (this.IsFinished)
					{
						return this.progressSize;
					}
					else if (!this.IsStarted || this.sec < 1)
					{
						// Wait待機
						return 0;
					}

					// TotalMilliseconds is a double, so the ratio is fractional. For example, sec
					// 3, size 1024 and 1500 ms elapsed give 1500 / 3000 × 1024 = 512, and the
					// result is capped at size once the nominal time has passed.
					return Math.Min((int)((DateTime.Now - this.waitStartTime).TotalMilliseconds / (this.sec * 1000) * this.progressSize), this.progressSize);
				}
			}

			/// <summary>予め指定された待機秒数</summary>
			private int sec = 0;
			/// <summary>表示上のゲージ量</summary>
			private int progressSize = 0;
			/// <summary>待機開始時間</summary>
			private DateTime waitStartTime;
			/// <summary>計測終了時間[ms]</summary>
			private int elapsedMilliseconds;
		}
		#endregion
	}
}
