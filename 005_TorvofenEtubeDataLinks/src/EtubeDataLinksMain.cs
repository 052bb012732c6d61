/*
 * Singleton front end that owns one DataLinksMain connection and routes the application's device
 * work through it: opening the port, recognising the master interface unit and the units behind
 * it, checking the interface's run mode and charge state, and writing firmware in checksummed
 * blocks. Incoming frames reach dataLink_ReceivedData, which either raises the error-notification
 * event or parks unit-command replies in UnitCommandCacheManager, where WaitUnitCommand later
 * fetches them by group and command ID. The slot lists that recognition leaves in
 * LastReceivedSlotNoes are read again by GetConnectedUnitListForSlave and UpdateSlotNo. Starting
 * PC link mode clears isEndPCConnectMode, and SetPCConnectModeEndCommand sends the end sequence
 * only while that flag is clear. Counts, steps and firmware progress go out through
 * caller-supplied delegates.
 */
using Torvofen.SMPCE1COM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;
using static Torvofen.EtubeData.ConstantDefine;
using Torvofen.EtubeCommons;
using System.Diagnostics;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Only one object of this class exists: the constructor is private and Instance returns the
    /// object built by the static field initialiser.
    /// </summary>
    public class EtubeDataLinksMain
    {
        /// <summary>
        /// Receives how many slots recognition is about to visit: the slave path excludes the
        /// master's slot and slot 0, while the master path reports every used slot.
        /// </summary>
        public delegate void RecognitionUnitCountHandler(Int32 unitCnt);
        /// <summary>
        /// Raised once per unit the recognition methods add to their result list, so a listener can
        /// advance a progress bar against the count reported earlier.
        /// </summary>
        public delegate void RecognitionUnitStepHandler();

        #region Field
        /// <summary>
        /// Backing delegate for ReceivedErrorNotificationCommand; the constructor seeds it with an
        /// empty lambda, so dataLink_ReceivedData can invoke it without a null check.
        /// </summary>
        EventHandler<AbsSerialDataReceivedEventArgs> _receivedErrorNotificationCommand;
        RecognitionUnitCountHandler _recognitionUnitCountHandler;
        RecognitionUnitStepHandler _recognitionUnitStepHandler;
        /// <summary>
        /// Backing field for CurrentBikeType; no method here reads it, it is only stored and handed
        /// back.
        /// </summary>
        BikeTypeWrapper currentComponent;
        /// <summary>
        /// Changed only through the internal setter of UnitCommandTimeoutOccurred and reset by
        /// ClearUnitCommandTimeoutOccurred.
        /// </summary>
        bool unitCommandTimeoutOccurred;
        /// <summary>
        /// Volatile because it is read and written from different threads, so each read sees the
        /// latest write without a lock.
        /// </summary>
        volatile bool isWaitingForDeviceReconnection;
        /// <summary>
        /// Overwritten by every WaitUnitCommand call, so it describes only the most recent wait,
        /// not any earlier one.
        /// </summary>
        Boolean _isTimeoutOccuredOnLastUnitCommandReceiving = false;
        /// <summary>
        /// Stays null until recognition or UpdateSlotNo assigns it; the LINQ Except and Union calls
        /// later made on it throw ArgumentNullException while it is null.
        /// </summary>
        IEnumerable<byte> _lastReceivedSlotNoes = null;
        /// <summary>
        /// Same as the field above but also keeps slots whose unit was not recognised; recognition
        /// and UpdateSlotNo set it, and nothing shrinks it afterwards.
        /// </summary>
        IEnumerable<byte> _lastReceivedSlotNoesIncludedInvalid = null;
        #endregion

        #region Event
        /// <summary>
        /// PCエラー通知コマンド受信時動作のイベント登録に使用します。
        /// </summary>
        public event System.EventHandler<AbsSerialDataReceivedEventArgs> ReceivedErrorNotificationCommand
        {
            // On an instance accessor, Synchronized locks on this object, so concurrent subscribe
            // and unsubscribe calls cannot lose each other's change to the delegate; the same
            // holds for the accessors below. Raising the events later is not done under this lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _receivedErrorNotificationCommand += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _receivedErrorNotificationCommand -= value;
            }
        }

        /// <summary>
        /// デバイス認識時のユニット数通知時動作のイベント登録に使用します。
        /// </summary>
        public event RecognitionUnitCountHandler RecognitionUnitCount
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _recognitionUnitCountHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _recognitionUnitCountHandler -= value;
            }
        }

        /// <summary>
        /// デバイス認識時のユニット認識進捗通知時動作のイベント登録に使用します。
        /// </summary>
        public event RecognitionUnitStepHandler RecognitionUnitStep
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _recognitionUnitStepHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _recognitionUnitStepHandler -= value;
            }
        }

        #endregion

        #region Static Property
        /// <summary>
        /// Created during type initialisation, so the constructor, and with it the DataLinksMain
        /// object and its receive handler, exists before any caller touches Instance.
        /// </summary>
        static EtubeDataLinksMain instance = new EtubeDataLinksMain();
        /// <summary>
        /// Singleton Instance
        /// </summary>
        public static EtubeDataLinksMain Instance { get { return instance; } }
        #endregion

        #region Property
        /// <summary>
        /// 現在の操作対象の車種
        /// </summary>
        public BikeTypeWrapper CurrentBikeType
        {
            get { return currentComponent; }
            set { currentComponent = value; }
        }

        /// <summary>
        /// ユーザーログ追加時のActionを取得／設定します。
        /// </summary>
        public System.Action<String> WriteApplicationLog { get => writeApplicationLog; set => writeApplicationLog = value; }

        /// <summary>
        /// 通信ログ追加時のActionを取得／設定します。
        /// </summary>
        public System.Action<int, String> WriteComminucationLog { get => writeComminucationLog; set => writeComminucationLog = value; }

        /// <summary>
        /// Holds no state of its own; reads and writes go straight to dataLink. Recognition on the
        /// slave path leaves this slot out of its targets.
        /// </summary>
        public byte PCAppliSlotNo
        {
            get
            {
                return dataLink.PCAppliSlotNo;
            }
            set
            {
                dataLink.PCAppliSlotNo = value;
            }
        }

        /// <summary>
        /// 送信対象のスロットNoを取得／設定を行います。
        /// </summary>
        public Int32 CurrentTargetSlotNo
        {
            // The value -1, which is also the initial value, means no target slot;
            // ClearTargetSlotNo restores it.
            get
            {
                return this.targetSlotNo;
            }
            set { 
                this.targetSlotNo = value;
            }
        }


        /// <summary>
        /// DCCユニットフォームloadedUnit引数を省略した時の接続ユニットを認識するメソッド呼出し時に、
        /// ユニット情報取得のためのユニットコマンドの応答待ちタイムアウトが発生したかどうかを取得します。
        /// </summary>
        public Boolean IsTimeoutOccuredOnLastUnitCommandReceiving { get => _isTimeoutOccuredOnLastUnitCommandReceiving; internal set => _isTimeoutOccuredOnLastUnitCommandReceiving = value; }

        /// <summary>
        /// ComPortが開かれているかどうかを取得します。
        /// </summary>
        public Boolean IsOpen
        {
            get
            {
                // The constructor always sets dataLink, but the field is internal and can be
                // replaced, so a null link is reported as a closed port rather than throwing.
                if (null != dataLink)
                {
                    return dataLink.GetPortState();
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// ユニットコマンド送受信時にタイムアウトが発生したかどうかを保持します。
        /// </summary>
        public Boolean UnitCommandTimeoutOccurred { get { return unitCommandTimeoutOccurred; } internal set { unitCommandTimeoutOccurred = value; } }

        /// <summary>
        /// ユニットに対する通信モードを実装したオブジェクトを取得します。
        /// </summary>
        public DataLinksMain DataLinksMain { get { return dataLink; } }

        /// <summary>
        /// 処理中にエラーが発生した際のエラーコードを取得/設定します。
        /// </summary>
        public Int32 ErrorState { get { return errorState; } set { errorState = value; } }

        /// <summary>
        /// ユニット認識コマンド要求処理時に認識したスロットNoを昇順で格納したリストを取得します。
        /// </summary>
        public IEnumerable<byte> LastReceivedSlotNoes { get => _lastReceivedSlotNoes; internal set => _lastReceivedSlotNoes = value; }

        /// <summary>
        /// ユニット認識コマンド要求処理時に認識したスロットNoを昇順で格納したリストを取得します。
        /// 
        /// 認識した場所が、正規のスロットNoを指していなかった場合は、255が格納されます。
        /// </summary>
        public IEnumerable<byte> LastReceivedSlotNoesIncludedInvalid { get => _lastReceivedSlotNoesIncludedInvalid; internal set => _lastReceivedSlotNoesIncludedInvalid = value; }

        /// <summary>
        /// エラー受信コマンドに紐づくイベントの発火を抑止するかどうかを取得/設定します。
        /// </summary>
        public Boolean IgnoreErrorCommand { get { return ignoreErrorCommand; } set { ignoreErrorCommand = value; } }

        /// <summary>
        /// 復帰完了割り込み発生後、アプリが再接続を待って復帰を実施しているかどうかを取得/設定します。
        /// </summary>
        public Boolean IsWaitingForDeviceReconnection { get { return isWaitingForDeviceReconnection; } set { isWaitingForDeviceReconnection = value; } }
        #endregion

        #region Private Field
        //送信対象のスロットNo
        Int32 targetSlotNo = -1;

        //アプリケーションログ書き込みアクション
        System.Action<String> writeApplicationLog = null;

        //通信ログ書き込みアクション
        System.Action<int, String> writeComminucationLog = null;
        #endregion
        #region Property for Internal use
        /// <summary>
        /// PCコマンドを送受信するのに使用する
        /// Javaとの唯一のインターフェイスとなるDataLinksMainオブジェクト
        /// </summary>
        internal DataLinksMain dataLink = null;

        /// <summary>
        /// 処理中にエラーが発生した際のエラーコードを保持します。
        /// </summary>
        Int32 errorState = 0;

        /// <summary>
        /// 通信を終了したかどうかを保持します。バンドルする場合はエンドコマンドを送出する必要がありません。
        /// </summary>
        internal volatile Boolean isEndPCConnectMode = true;

        /// <summary>
        /// エラー受信コマンドに紐づくイベントの発火を抑止するかどうかを保持します。
        /// ユニット認識処理では、２度認識のエラー受信イベントが発火してしまい、認識処理中にエンドコマンド送信が割り込まれてしまう場合があったため
        /// 認識中には本プロパティをTrueに設定してエラー受信イベントを抑止することで２度認識によりイベントが発火しないように設定する。
        /// 認識処理後には本プロパティをFalseに戻して、Java側にエンドコマンド送信後のエラー受信イベントを通知できるようにする。
        /// </summary>
        private volatile Boolean ignoreErrorCommand = false;

        /// <summary>
        /// 送受信対象コマンドの準備を行うEtubeDataLinksMainクラスのコンストラクタ<br/><br/>
        /// 
        /// <a onclick="showdiv('Req_RelationList');">See Also一覧</a>
        /// <div id="Req_RelationList" style="display: none;">
        /// <see cref="EtubeDataLinksMain"/>
        /// </div>
        /// </summary>
        private EtubeDataLinksMain()
        {
            // The data link's raw send/receive, retry and application loggers are bound here;
            // SetLogMode later swaps only the send and receive loggers.
            dataLink = new DataLinksMain();
            dataLink.SendDataLog = EtubeDataLinksLog.SendRawDataLog;
            dataLink.ReceivedDataLog = EtubeDataLinksLog.ReceivedRawDataLog;
            dataLink.RetryLog = EtubeDataLinksLog.RetryLog;
            dataLink.ApplicationLog = EtubeCommons.Log.ApplicationLog;

            // Every frame from the link enters through dataLink_ReceivedData, which sorts it into
            // the error event or the unit-command cache.
            dataLink.ReceivedData += new EventHandler<AbsSerialDataReceivedEventArgs>(dataLink_ReceivedData);
            // The anonymous empty handler cannot be removed from outside, so the delegate never
            // becomes null even after all external subscribers unsubscribe.
            _receivedErrorNotificationCommand += (sender, e) => { };
        }
        #endregion

        /// <summary>
        /// ログファイル出力モードを設定します。
        ///
        /// <param name="outMode">送受信データ出力形式</param>
        /// </summary>
        public void SetLogMode(bool outMode)
        {
            // true switches raw send and receive logging to the firmware-update log writers; false
            // restores the same writers the constructor installs.
            if (outMode)
            {
                dataLink.SendDataLog = EtubeDataLinksLog.SendRawDataFwUpdateLog;
                dataLink.ReceivedDataLog = EtubeDataLinksLog.ReceivedRawDataFwUpdateLog;
            }
            else
            {
                dataLink.SendDataLog = EtubeDataLinksLog.SendRawDataLog;
                dataLink.ReceivedDataLog = EtubeDataLinksLog.ReceivedRawDataLog;
            }

        }


        #region Method for public use

        /// <summary>
        /// COMポートのOpenと、リセットを行います。大域エラーコードの0を設定します。
        /// </summary>
        /// <param name="portName">COM Port名</param>
        /// <returns>true=成功/false=失敗</returns>
        public Boolean InitDataLink(string portName)
        {
            // Starts false, so if Open throws a TimeoutException before the reset runs, the method
            // reports failure.
            Boolean result = false;

            try
            {
                // Marks the link as not connected before reopening, so no earlier connected state
                // carries over if the open or reset fails.
                dataLink.IsConnected = false;

                // キャッシュ管理クラスの初期化を呼び出し。
                // ※リセットコマンド送信前にキャッシュ管理クラスを初期化する必要があるため
                Torvofen.EtubeDataLinks.UnitCommandCacheManager.Instance.Initialize();

                // ・COMポートのオープン処理
                // ・シリアル通信要求コマンド送信（システムリセット）
                // ・シリアル通信要求コマンド送信（パワー供給制限Unlock）
                dataLink.Open(portName);

                // Only this reset-and-unlock result decides success; errorState is cleared to 0
                // just after it, but only when neither call threw.
                result = EtubeDataLinksPce
                    .SendResetAndPowerLimitUnlock();

                // 処理中にエラーが発生した際のエラーコードを保持する大域変数の初期化
                this.errorState = 0;

            }
            catch (TimeoutException)
            {
                // Timeout Exceptionは捕捉する
                result = false;
            }
            catch
            {
                // その他は再送出
                throw;
            }

            // The failure message formats the Boolean result, so it reads "Data link initialize
            // failure: False".
            if (result)
            {
                EtubeDataLinksLog.CommunicationLog(-1, "Data link is successfully initialized.");
            }
            else
            {
                EtubeDataLinksLog.CommunicationLog(-1, string.Format("Data link initialize failure: {0}", result));
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Runs on every frame raised by DataLinksMain.ReceivedData. Control info 63 raises the
        /// error-notification event unless IgnoreErrorCommand is set; any other value is cached
        /// when it carries every bit of the mask 72, and is otherwise dropped.
        /// </summary>
        private void dataLink_ReceivedData(object sender, AbsSerialDataReceivedEventArgs e)
        {
            // エラー受信コマンド時
            if (e.ControlInfo == 63)
            {
                if (!IgnoreErrorCommand)
                {
                    _receivedErrorNotificationCommand(sender, e);
                }
            }
            else
            {
                // ユニット転送コマンドの反応時
                byte unitCommandReceive = 72;

                // The test needs all bits of 72 present, so 72 or 200 (128+64+8) qualify, while 64
                // or 8 alone do not; 63 never reaches here because the first branch takes it.
                if ((e.ControlInfo & unitCommandReceive) == unitCommandReceive)
                {
                    //　受信した場合はキャッシュリストにキャッシュを作成してユニットコマンドが来るまで待機する
                    Torvofen.EtubeDataLinks.UnitCommandCacheManager.Instance.AddCache(e);
                }
            }

        }

        #region Method for Unit Command Distribution

        /// <summary>
        /// ユニットコマンドの反応を待つ。
        /// </summary>
        /// <param name="groupId">群ＩＤ</param>
        /// <param name="commandId">コマンドＩＤ</param>
        public AbsSerialDataReceivedEventArgs WaitUnitCommand(byte groupId, byte commandId)
        {
            // Uses a fixed 3000 ms timeout.
            return WaitUnitCommand(groupId, commandId, 3000);
        }

        /// <summary>
        /// ユニットコマンドの反応を待つ。
        /// </summary>
        /// <param name="groupId">群ＩＤ</param>
        /// <param name="commandId">コマンドＩＤ</param>
        /// <param name="millisecondsTimeout">タイムアウトミリ秒</param>
        public AbsSerialDataReceivedEventArgs WaitUnitCommand(byte groupId, byte commandId, int millisecondsTimeout)
        {
            // Blocks for up to millisecondsTimeout while the cache waits for a reply matching
            // groupId and commandId; replies arrive through dataLink_ReceivedData, and the cache
            // must have been initialised, as InitDataLink does.
            var retVal = EtubeDataLinks.UnitCommandCacheManager.Instance.Fetch(groupId, commandId, millisecondsTimeout);
            // A null reply means the wait expired; the flag is set on every call, so a later
            // successful wait clears an earlier timeout.
            this.IsTimeoutOccuredOnLastUnitCommandReceiving = (null == retVal);
            return retVal;
        }

        #endregion

        #region Method for SM-PCE1 run mode

        /// <summary>
        /// SM-PCE1の運転モードを確認する。応答が無い場合は充電が足りないので、充電進捗画面を表示して充電完了を待つ。
        /// </summary>
        /// <param name="powerInfo">電力情報(-1:エラー 0:SET中 1:SET完了 2:PCE運転中)。送信しない場合は0</param>
        /// <param name="chargeResult">充電結果</param>
        /// <param name="cancelMessage">充電キャンセル時の確認メッセージ</param>
        /// <param name="powerInfoSendFlag">電池情報指令を送信するかどうか</param>
        /// <returns>true=SM-PCE1が運転モードで応答した</returns>
        public Boolean CheckSMPCE1RunMode(out Int32 powerInfo, out ChargeResult chargeResult, String cancelMessage, Boolean powerInfoSendFlag)
        {
            // Default for the path where the interface answers and no power info is requested;
            // with powerInfoSendFlag false and a valid run mode the method returns true with
            // powerInfo 0.
            powerInfo = 0;

            // A negative run mode means the interface did not answer, so the charge progress
            // dialog is shown until charging ends or the user gives up.
            if (EtubeDataLinksPce.GetSMPCE1RunMode() < 0)
            {
                // 充電進捗画面はメイン画面のスレッドで表示する(ワーカースレッドから呼ばれても、画面を二つのスレッドで扱わない)
                Int32 dialogPowerInfo = 0;
                // The lambda writes into a local because an out parameter cannot be captured by a
                // lambda; the local is copied into powerInfo after the dialog returns.
                Func<System.Windows.Forms.DialogResult> showDialog = () => ShowChargeProgressDialog(cancelMessage, powerInfoSendFlag, out dialogPowerInfo);
                var owner = DialogBase.PseudoOwner;
                // When the pseudo owner belongs to another thread, Invoke runs the dialog on that
                // owner's UI thread and blocks until it closes, so dialogPowerInfo is set before
                // it is read below.
                var dialogResult = (owner != null && owner.InvokeRequired) ? (System.Windows.Forms.DialogResult)owner.Invoke(showDialog) : showDialog();
                // Cancel only comes back after the user confirmed the cancel message, so it is
                // reported as a charge cancel rather than a general error.
                if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    powerInfo = -1;
                    chargeResult = ChargeResult.Pce1ChargeCancel;
                    return false;
                }

                // Any other non-OK result, or an interface that still gives no run mode after
                // charging, ends with Error and powerInfo -1.
                if (dialogResult != System.Windows.Forms.DialogResult.OK || EtubeDataLinksPce.GetSMPCE1RunMode() < 0)
                {
                    powerInfo = -1;
                    chargeResult = ChargeResult.Error;
                    return false;
                }
                powerInfo = dialogPowerInfo;
            }
            else if (powerInfoSendFlag)
            {
                // Only when the interface answered straight away and power info is wanted is the
                // power info command sent; a negative reply becomes Error below.
                powerInfo = EtubeDataLinksPce.SendPowerInfoCommand();
            }

            // Both branches meet here: any negative powerInfo gives Error and false; for example a
            // dialog returning OK with PowerInfo 2 gives OK and true.
            chargeResult = (powerInfo < 0) ? ChargeResult.Error : ChargeResult.OK;
            return chargeResult == ChargeResult.OK;
        }

        /// <summary>
        /// 充電進捗画面を表示して充電完了を待つ。キャンセルしても確認で「いいえ」なら待ち続け、「はい」ならCancelを返す。
        /// </summary>
        private System.Windows.Forms.DialogResult ShowChargeProgressDialog(String cancelMessage, Boolean powerInfoSendFlag, out Int32 powerInfo)
        {
            // The using block disposes the dialog after the last ShowDialog, so it can be reshown
            // several times inside the loop.
            using (var dialog = new ChargeProgressDialog())
            {
                dialog.PowerInfoSendFlag = powerInfoSendFlag;
                // The first showing; the loop below reshows the same dialog for as long as the
                // user cancels but then declines the confirmation.
                var dialogResult = dialog.ShowDialog();
                // キャンセルしても充電は続いているので、確認で「いいえ」なら待ち続ける
                while (dialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    // Yes aborts the dialog's charge wait and leaves the loop with Cancel; any
                    // other answer shows the dialog again, and its new result is tested by the
                    // loop.
                    if (MessageDialog.ShowConfirm(cancelMessage) == System.Windows.Forms.DialogResult.Yes)
                    {
                        dialog.Abort();
                        break;
                    }
                    dialogResult = dialog.ShowDialog();
                }
                // Read after the loop, so it is the value left by the last showing, including one
                // that ended in Cancel.
                powerInfo = dialog.PowerInfo;
                return dialogResult;
            }
        }

        #endregion

        #region Method for PC Connect Mode Start and End

        /// <summary>
        /// PC INTERFACE UNITをマスターとする接続を終了する。PC INTERFACE UNIT非接続時にもエンドコマンドを行うことで直結ユニットのPCリンクモードを自動解除する。
        /// </summary>
        /// <returns>通信結果を返します。</returns>
        public CommunicationResult SetPCConnectModeEndCommand()
        {
            // Starts as Success, so a call made while no link mode is open returns Success without
            // sending anything.
            CommunicationResult retVal = CommunicationResult.Success;

            // isEndPCConnectMode is cleared whenever recognition starts link mode or UpdateSlotNo
            // runs; while it is true, repeated calls send nothing.
            if (!isEndPCConnectMode)
            {
                EndPCConnectModeForm endForm = new EndPCConnectModeForm();
                retVal = endForm.SendAllPCConnectModeEndCommand();
                // Set whatever the send returned, so a failed end sequence is not retried by the
                // next call.
                isEndPCConnectMode = true;
            }
            return retVal;
        }

        #endregion

        #region Method for unit recognition
        /// <summary>
        /// Passes no loaded master, so the slave path reads the master unit from slot 0 itself.
        /// </summary>
        public IEnumerable<Unit> GetConnectedUnitList(Boolean loadSerialNo)
        {
            return GetConnectedUnitList(null, loadSerialNo);
        }

        /// <summary>
        /// PC INTERFACE UNIT直結時は直結ユニット間のifを判定し、デイジーチェーン時はPC INTERFACE UNITとユニット間のifを判定することでユニット認識及びユニット情報取得を行う。
        /// 結果はまとめて1つのリストにして返却する。マスターのPC INTERFACE UNITはリストの先頭に格納される。
        /// </summary>
        public IEnumerable<Unit> GetConnectedUnitList(Unit loadedMasterUnit, Boolean loadSerialNo)
        {
            // MasterSlaveDiv 0 takes the slave path with isMasterUnitOnly false; any other value,
            // including the one IsSMPCE1Master tests, takes the master path.
            if (dataLink.MasterSlaveDiv == 0)
            {
                return GetConnectedUnitListForSlave(loadedMasterUnit, loadSerialNo, false);
            }
            else
            {
                return GetConnectedUnitListForMaster(loadSerialNo);
            }
        }

        /// <summary>
        /// PC INTERFACE UNITを認識し、Unit情報を返却する。
        /// downgrade用にスロットNoリストも出力する。
        /// </summary>
        public Unit CheckMasterUnit(Boolean isSysActOkReceived)
        {
            // Returns null without any traffic when the interface is the master, so callers must
            // accept a null unit.
            if (IsSMPCE1Master)
            {
                // SMPCE1Masterは処理対象ユニットに含まない
                return null;
            }

            // PC INTERFACE UNITの通信モードをチェック
            var retVal = this.dataLink.InstancePce.CheckProtocolMode(0, 0);
            if (retVal != CommunicationResult.Success)
            {
                // Only this first failure sets errorState to -1; the other failures below throw
                // without touching it.
                errorState = -1;
                throw new UnitRecognitionException()
                {
                    Reason = UnitRecognitionError.PcInterfaceError
                };
            }

            // ターゲットアドレスをスロットNo 0に設定
            retVal = EtubeDataLinksPce.SetTargetAddress(0);
            if (retVal != CommunicationResult.Success)
            {
                throw new UnitRecognitionException()
                {
                    Reason = UnitRecognitionError.PcInterfaceError
                };
            }

            // 接続ユニット数（スロット数）取得
            IEnumerable<byte> maxSlotNo;
            // Fills maxSlotNo with the connected slot numbers; the same list is stored below and
            // walked by the multiple-interface check.
            retVal = EtubeDataLinksDccCommand.GetUnitConnectedSlotNo(out maxSlotNo);
            if (retVal != CommunicationResult.Success)
            {
                throw new UnitRecognitionException()
                {
                    Reason = UnitRecognitionError.PcInterfaceError
                };
            }

            // ユニット接続中（スロット数が規定値未満）の場合
            if (EtubeDataLinksDccCommand.SendSetPCLinkModeStart(0))
            {
                // Both slot lists get the same sequence here; GetConnectedUnitListForSlave later
                // narrows only LastReceivedSlotNoes.
                LastReceivedSlotNoes = maxSlotNo;
                LastReceivedSlotNoesIncludedInvalid = maxSlotNo;
                isEndPCConnectMode = false;
            }
            else
            {
                throw new UnitRecognitionException()
                {
                    Reason = UnitRecognitionError.PcInterfaceError
                };
            }

            // Reads the unit at slot 0, the target address set above; a null unit is treated as an
            // interface error.
            var retUnit = EtubeDataLinksDccCommand.GetUnit(0);
            if (retUnit == null)
            {
                throw new UnitRecognitionException(){
                    Reason = UnitRecognitionError.PcInterfaceError
                };
            }

            // 対応外マスターユニットの場合は、マスター情報のみを返却する
            if ((retUnit is UnknownUnit) || (retUnit is SeriesUnknownUnit))
            {
                // An unknown or series-unknown master is reported with the unit attached, so the
                // caller can still show the master's information.
                throw new UnitRecognitionException()
                {
                    Reason = UnitRecognitionError.NotSupportedMasterRecognized,
                    TargetUnit = retUnit
                };
            }

            // Checked before the version comparison below, which calls ToInteger on both values
            // and would otherwise dereference null.
            if (retUnit.Version == null || retUnit.UnitSpec.Firmware == null)
            {
                throw new UnitRecognitionException()
                {
                    Reason = UnitRecognitionError.PcInterfaceError
                };
            }

            // ファームウェアの必須バージョンかチェック
            if (retUnit.Version.ToInteger() < retUnit.UnitSpec.Firmware.RequiredMinimumVersion.ToInteger())
            {
                throw new UnitRecognitionException()
                {
                    Reason = UnitRecognitionError.MasterFirmwareTooOld,
                    TargetUnit = retUnit
                };
            }

            // The multiple-interface check runs only when no system-activation OK was received and
            // the master firmware is at least CompatibilityConfig.RequiredFirmwareVersion and
            // valid.
            if (false == isSysActOkReceived)
            {
                // マスターファームバージョンが必須バージョン以上の場合
                if (CompatibilityConfig.RequiredFirmwareVersion.ToInteger() <= retUnit.Version.ToInteger() &&
                    !retUnit.Version.IsInvalid)
                {
                    // リセットコマンドの反応を受信せず認識しているルートに入ったとき
                    // 接続先ユニットがspiderStockであることを確認
                    Int32 isSpider = 0;
                    // Counts the slots that report the interface's own unit type; a slot whose
                    // query fails is logged and not counted, so it can never raise the count.
                    foreach (var slotNo in maxSlotNo)
                    {
                        // Bootloader generation below 3 answers command ID 20 with a 3-byte reply
                        // whose byte 2 is a stock unit number; later generations answer command ID
                        // 36 with a 5-byte reply.
                        if (retUnit.UnitSpec.MinimumBootloaderGenerationNo < 3)
                        {
                            //spiderStock以上のブートローダの世代
                            UnitCommandSetting setting;
                            UnitCommandReply reply;
                            Byte stockUnitNo;

                            // DCC_CMD_SYS_SLOT_STOCK_NO_GET
                            setting = UnitCommandSetting.Make(retUnit.SlotNo,
                                    2,
                                    20,
                                    new[] { slotNo })
                                    .SetCommandName("DCC_CMD_SYS_SLOT_STOCK_NO_GET")
                                    .SetReplyParamLength(3);
                            reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
                            if (reply.Result == CommunicationResult.Success)
                            {
                                // DCC_CMD_SYS_SLOT_STOCK_NO_GET Response parameter[2]
                                stockUnitNo = reply.Parameters[2];

                                // A slot counts when its stock unit number equals
                                // SmPce1Unit.Spec.UnitNo.
                                if (stockUnitNo == SmPce1Unit.Spec.UnitNo)
                                {
                                    isSpider++;
                                }
                            }
                            else
                            {
                                // ブートローダのSTOCK FF空の場合などには応答がかえらない
                                EtubeCommons.Log.CommunicationLog(string.Format("slot {0}", slotNo), "Could not get slot stock no.");
                            }
                        }
                        else
                        {
                            //spiderリテール以後のブートローダの世代
                            UnitCommandSetting setting;
                            UnitCommandReply reply;
                            int haveUnit;

                            // DCC_CMD_SYS_SLOT_HAVE_UNIT_NO_GET
                            setting = UnitCommandSetting.Make(retUnit.SlotNo,
                                    2,
                                    36,
                                    new[] { slotNo })
                                    .SetCommandName("DCC_CMD_SYS_SLOT_HAVE_UNIT_NO_GET")
                                    .SetReplyParamLength(4 + 1);
                            reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

                            if (reply.Result == CommunicationResult.Success)
                            {
                                // Reads the four bytes at indexes 1 to 4 of the 5-byte reply as an
                                // Int32 in the machine's byte order, skipping byte 0.
                                haveUnit = BitConverter.ToInt32(
                                    reply.Parameters,
                                    1);

                                EtubeDataLinksLog.ReceiveNormalResponseLog(retUnit.SlotNo, "UNIT_NO_GET_BIT", new string[] { "unitnobit", haveUnit.ToString() });

                                // The XOR is zero only when haveUnit equals 512 exactly, so a
                                // value with 512 and any other bit set, such as 513, is not
                                // counted.
                                if ((haveUnit ^ 512) == 0)
                                {
                                    isSpider++;
                                }
                            }
                            else
                            {
                                EtubeCommons.Log.CommunicationLog(string.Format("slot {0}", slotNo), "Could not get slot have unit no.");
                            }
                        }

                    }
                    // One matching slot is accepted; two or more abort recognition with
                    // ExistsMultiplePcInterfaceUnits.
                    if (1 < isSpider)
                    {
                        // 複数台のspiderを切り離していない状態でspiderが認識できている場合は不可。
                        throw new UnitRecognitionException()
                        {
                            Reason = UnitRecognitionError.ExistsMultiplePcInterfaceUnits
                        };
                    }
                }
            }

            // When the master is a Di2AdapterFunctionalUnit, that type's own system check runs
            // before the unit is returned.
            var duUnit = retUnit as Di2AdapterFunctionalUnit;
            if (duUnit != null)
            {
                duUnit.CheckBoschSystem();
            }

            return retUnit;
        }

        /// <summary>
        /// PC INTERFACE UNIT直結時は直結ユニット間のifを判定し、デイジーチェーン時はPC INTERFACE UNITとユニット間のifを判定することでユニット認識及びユニット情報取得を行う。
        /// 結果はまとめて1つのリストにして返却する。マスターのPC INTERFACE UNITはリストの先頭に格納される。
        /// </summary>
        /// <param name="loadedMasterUnit">ログ用の情報を取得する処理を含むためUnit情報取得後にパラメータとして予めCheckMasterUnitの結果を渡し、CheckMasterUnitコマンド実行を抑止する。</param>
        public IEnumerable<Unit> GetConnectedUnitListForSlave(Unit loadedMasterUnit, Boolean loadSerialNo, Boolean isMasterUnitOnly)
        {
            // Every early return below hands back this list as it stands, so a setup failure
            // yields an empty list instead of an exception, unlike CheckMasterUnit.
            var retUnits = new List<Unit>();
            CommunicationResult result = CommunicationResult.Success;
            IEnumerable<byte> maxSlotNo;

            // With a loaded master the whole setup is skipped, and the slot list left in
            // LastReceivedSlotNoes by CheckMasterUnit is reused; it must not be null then, or the
            // Except below throws.
            if (loadedMasterUnit == null)
            {
                // PC INTERFACE UNITの通信モードをチェック
                result = dataLink.InstancePce.CheckProtocolMode(0, 0);
                if (result != CommunicationResult.Success)
                {
                    errorState = -1;
                    return retUnits;
                }

                // ターゲットアドレスをスロットNo 0に設定
                result = EtubeDataLinksPce.SetTargetAddress(0);
                if (result != CommunicationResult.Success)
                {
                    return retUnits;
                }

                result = EtubeDataLinksDccCommand.GetUnitConnectedSlotNo(out maxSlotNo);
                if (result != CommunicationResult.Success)
                {
                    return retUnits;
                }

                // ユニット接続中（スロット数が規定値未満）の場合
                if (EtubeDataLinksDccCommand.SendSetPCLinkModeStart(0))
                {
                    LastReceivedSlotNoes = maxSlotNo;
                    LastReceivedSlotNoesIncludedInvalid = maxSlotNo;
                    isEndPCConnectMode = false;
                }
                else
                {
                    return retUnits;
                }
            }


            Unit masterUnit = null;
            // A passed-in master is used as is, without reading slot 0 again.
            if (loadedMasterUnit != null)
            {
                masterUnit = loadedMasterUnit;
            }
            else
            {
                masterUnit = EtubeDataLinksDccCommand.GetUnit(0);
                if (masterUnit == null)
                {
                    return retUnits;
                }
            }

            // Serial numbers are loaded only on request, for the master here and for each slave
            // below.
            if (loadSerialNo)
            {
                masterUnit.LoadSerialNo();
            }

            retUnits.Add(masterUnit);

            // Keeps the list as it was at entry; the later reassignments of LastReceivedSlotNoes
            // do not change what retryTargetSlotNoes enumerates.
            var uniqSchediUnit = LastReceivedSlotNoes;

            IEnumerable<byte> retryTargetSlotNoes;

            // マスターのスロット番号とスロットNo 0を除外する
            retryTargetSlotNoes = uniqSchediUnit.Except(new byte[] { PCAppliSlotNo, 0 });

            if (_recognitionUnitCountHandler != null)
            {
                // Except also removes duplicates; for slots {0,1,3,5} with PCAppliSlotNo 5, the
                // targets are {1,3} and the handler receives 2.
                _recognitionUnitCountHandler(retryTargetSlotNoes.Count());
            }

            // マスターのみの場合は、認識処理は実行しない
            if (isMasterUnitOnly)
            {
                // Leaves only the master and slot 0 in the list; with the example above it becomes
                // {0,5}, and no slave is queried.
                LastReceivedSlotNoes = LastReceivedSlotNoes.Except(retryTargetSlotNoes);
            }
            else
            {

                // 認識済みスロットを格納しておくリスト
                var recognizedSlots = new List<byte>();

                // スロット数分ユニット認識処理の実行を繰り返すことができていないのでリトライする。
                var i = 0;
                // At most three passes: the condition checks the count first and then i++ < 2, so
                // it continues after the passes run with i 0 and 1 and stops after the third. Each
                // pass visits only slots not yet recognised.
                do
                {
                    // From the second pass on, link mode is restarted through the master's slot;
                    // if that fails, the units found so far are returned and the slot list is left
                    // untouched.
                    if (0 < i)
                    {
                        if (!EtubeDataLinksDccCommand.SendSetPCLinkModeStart(masterUnit.SlotNo))
                        {
                            // リトライ認識処理時にエラーになったら終了する。
                            return retUnits;
                        }
                    }

                    foreach (var slotNo in retryTargetSlotNoes.Except(recognizedSlots))
                    {
                        var u = EtubeDataLinksDccCommand.GetUnit(slotNo);

                        // A unit with a dummy spec is neither added nor marked recognised, so its
                        // slot is tried again on the next pass.
                        if (!u.UnitSpec.IsDummy)
                        {
                            if (loadSerialNo)
                            {
                                u.LoadSerialNo();
                            }
                            retUnits.Add(u);
                            if (_recognitionUnitStepHandler != null)
                            {
                                _recognitionUnitStepHandler();
                            }

                            // 認識済みのスロットをリストに追加する
                            recognizedSlots.Add(slotNo);
                        }
                    }
                } while (recognizedSlots.Count() < retryTargetSlotNoes.Count() && i++ < 2);

                // リトライ回数分認識を繰り返しても認識できなかったユニットのスロットを算出し、
                // 認識できなかったスロットを接続ユニットから除外して返却されないようにする。
                var notRecognizedSlots = retryTargetSlotNoes.Except(recognizedSlots);
                // Drops slots still unrecognised after the last pass; if slot 3 stays dummy in the
                // example, LastReceivedSlotNoes becomes {0,1,5}.
                LastReceivedSlotNoes = LastReceivedSlotNoes.Except(notRecognizedSlots);
            }

            return retUnits;
        }

        #region Work in Degradation

        /// <summary>
        /// master PC INTERFACE UNITのみを認識します（マスターin）
        /// </summary>
        public IEnumerable<Unit> GetConnectedUnitListForMaster(Boolean loadSerialNo)
        {
            // Every return hands back this list as it stands, so a protocol or slot query failure
            // returns it empty.
            var retUnits = new List<Unit>();

            // A failure here sets errorState to -1 and returns before any slot is queried.
            var result = EtubeDataLinksPce.SetProtocolMode(0, 32);

            if (result != CommunicationResult.Success)
            {
                errorState = -1;
                return retUnits;
            }

            // Fixed 500 ms pause after switching protocol mode and before the slot query.
            Thread.Sleep(500);

            IEnumerable<byte> schediUnitSlots = null;

            // ユニット認識準備(SMPC-E1 PCリンク通信要求コマンド送信（スロット接続状態取得）)を行う
            dataLink.InstancePce.GetUseSlotNo(out schediUnitSlots);

            // A null or empty slot set is stored as it is, so LastReceivedSlotNoes may become null
            // here, and the link is treated as open even though no unit is returned.
            if (schediUnitSlots == null || schediUnitSlots.Count() == 0)
            {
                LastReceivedSlotNoes = schediUnitSlots;
                isEndPCConnectMode = false;
                return retUnits;
            }

            if (_recognitionUnitCountHandler != null)
            {
                _recognitionUnitCountHandler(schediUnitSlots.Count());
            }

            // Cleared before the loop, and this method adds nothing back to it, so afterwards it
            // stays empty unless UpdateSlotNo fills it.
            LastReceivedSlotNoes = Enumerable.Empty<byte>();


            foreach (byte slotNo in schediUnitSlots)
            {
                int i = (int)slotNo;
                // A slot whose link mode cannot start is skipped silently and adds no unit; one
                // success is enough to mark the link as open.
                if (EtubeDataLinksDccCommand.SendSetPCLinkModeStart((byte)i))
                {
                    isEndPCConnectMode = false;

                    // ユニット認識後の処理
                    var u = EtubeDataLinksDccCommand.GetUnit((byte)i);

                    // Unlike the slave path, dummy units are still added to the result; only their
                    // serial number load is skipped.
                    if (!u.UnitSpec.IsDummy && loadSerialNo)
                    {
                        u.LoadSerialNo();
                    }

                    if (_recognitionUnitStepHandler != null)
                    {
                        _recognitionUnitStepHandler();
                    }
                    // The step handler has already fired for this unit, just before it is added to
                    // the list.
                    retUnits.Add(u);
                }
            }

            return retUnits;
        }

        #endregion
        #endregion

        #region Method for unit firmware update

        /// <summary>
        /// RENESAS CPU更新
        /// </summary>
        public CommunicationResult UpdateRenesasFirmware(byte slotNo, FirmwareSpec.RenesasFirmwareSpec renesasFwSpec, byte[] firmwareData, 
            Boolean isSendReset, Boolean isSpeedup, Boolean isSpeedupBl, RenesasMicomCommandDefine.UnitKind unitKind)
        {
            // Reports the OutMode state on each failure exit below; the successful path never
            // calls it.
            Action outMode = () =>
            {
                // ログ出力先変更の通知をキック
                if (Instance.UpdateProgress != null)
                {
                    UpdateProgress(-1, (int)STM32UpdateProgress.State.OutMode, 0);
                }
            };

            // Directs the traffic that follows to slotNo; on failure OutMode is reported and that
            // result is returned.
            var result = dataLink.InstancePce.SetTargetAddress(slotNo);
            if (result != CommunicationResult.Success)
            {
                outMode();
                return result;
            }

            // Progress reports use -1 as first argument for state changes, while the send loop
            // reports byte counts with 0.
            if (UpdateProgress != null)
            {
                UpdateProgress(-1, (int)STM32UpdateProgress.State.Start, 0);
            }

            // 開始コマンドを送信する
            byte userInterfaceId = unitKind == RenesasMicomCommandDefine.UnitKind.DU ? (byte)14 : (byte)240;
            // The start command's interface ID is 14 for the DU unit kind and 240 for every other
            // kind.
            var startRetVal = RenesasMicomUtils.SendReceiveStartCommand(
                                        userInterfaceId,
                                        renesasFwSpec.StartTimeout,
                                        renesasFwSpec.MaxRetryCount,
                                        isSpeedup);
            if (startRetVal.Result != CommunicationResult.Success)
            {
                outMode();
                return startRetVal.Result;
            }

            // ユーザマット領域にファイルイメージを送信
            Byte retTotalCheckSum = 0;
            // totalCheckSum is filled only from blocks whose checksum the unit confirmed, and is
            // then sent with the finish command.
            var sendUserMatRetVal = SendRenesasFWData(renesasFwSpec, firmwareData, isSpeedup, isSpeedupBl, unitKind, ref retTotalCheckSum);
            if (sendUserMatRetVal != CommunicationResult.Success)
            {
                outMode();
                return sendUserMatRetVal;
            }

            if (UpdateProgress != null)
            {
                UpdateProgress(-1, (int)STM32UpdateProgress.State.SumCheck, 0);
            }

            // 転送終了通知
            var finiRetVal = RenesasMicomUtils.SendRecieveFinishCommand(
                                retTotalCheckSum, 
                                renesasFwSpec.FinishTimeout,
                                renesasFwSpec.MaxRetryCount,
                                isSpeedup);
            // The finish command's result is also the method's result when no earlier step failed.
            if (finiRetVal.Result != CommunicationResult.Success)
            {
                outMode();
                return finiRetVal.Result;
            }

            // The reset's own result is not checked; the method still returns the finish command's
            // result.
            if (isSendReset)
            {
                // ユニットリセット
                RenesasMicomUtils.SendRecieveResetCommand(
                                    renesasFwSpec.ResetTimeout,
                                    renesasFwSpec.MaxRetryCount,
                                    isSpeedup);
            }

            return finiRetVal.Result;
        }

        /// <summary>
        /// Renesas Micom FWの送信
        /// </summary>
        public CommunicationResult SendRenesasFWData(
            FirmwareSpec.RenesasFirmwareSpec renesasFwSpec, byte[] firmwareData,
            Boolean isSpeedup, Boolean isSpeedupBl, RenesasMicomCommandDefine.UnitKind unitKind, ref Byte totalCheckSum)
        {
            // Writes 4-byte words in blocks, confirming each block's checksum before it counts.
            // loopOffset is the number of confirmed words; any failure resends the current block
            // from WriteAddress + loopOffset*4, and three consecutive failures end the loop with
            // the last failing result.
            totalCheckSum = 0;
            byte checksum = 0;
            int loopOffset = 0; // 送信済みデータ長/4を数えるオフセット
            byte renesasCounter = 0; // Renesas用カウンタ
            int sendRetry = 0; // Renesasへの送信リトライカウンタ
            // Empty firmwareData never enters the loop and returns Success with totalCheckSum 0.
            // sendRetry resets after each confirmed block, so only consecutive failures count
            // toward the limit of 3.
            var retVal = CommunicationResult.Success;

            // Renesas用データ送信中状態取得
            var isSendRenesasUserMatManufStart = new Dictionary<STM32UpdateProgress.State, bool>()
            {
                { STM32UpdateProgress.State.StartSendRenesasUserMat, false }
            };

            // 指定ファイルから末尾までを送信する
            while ((loopOffset * 4 < firmwareData.Length) && (sendRetry < 3))
            {
                // 初回またはエラー発生後は、書込みアドレスを設定し直す。
                if (loopOffset == 0 || retVal != CommunicationResult.Success)
                {
                    // ユーザマット書込みアドレスセット
                    var addressRetVal = RenesasMicomUtils.SendRecieveWriteAddressSetCommand(
                                (UInt32)(renesasFwSpec.WriteAddress + (loopOffset * 4)),
                                renesasFwSpec.WriteAddressSetTimeout,
                                renesasFwSpec.MaxRetryCount,
                                isSpeedup);
                    // A failed address set counts as one retry, and because retVal stays failed,
                    // the next pass tries the address set again.
                    retVal = addressRetVal.Result;
                    if (retVal != CommunicationResult.Success)
                    {
                        // ユーザマットの書き込みアドレスセットに失敗した時
                        sendRetry++;
                        // The retry limit is checked only by the outer loop condition, so continue
                        // is what ends the method after the third failure.
                        continue;
                    }

                    var checksumRetVal = RenesasMicomUtils.SendRecieveClearCheckSumCommand(
                                                renesasFwSpec.CheckSumTimeout,
                                                renesasFwSpec.MaxRetryCount,
                                                isSpeedup,
                                                true);
                    retVal = checksumRetVal.Result;
                    if (retVal != CommunicationResult.Success)
                    {
                        // ユーザマットの書き込みアドレスセットチェックサムに失敗した時
                        sendRetry++;
                        continue;
                    }
                    // A cleared checksum on the unit side starts the block's running checksum at
                    // zero here as well.
                    checksum = 0;
                }

                // ユーザマットを書き込む
                if (!isSendRenesasUserMatManufStart[STM32UpdateProgress.State.StartSendRenesasUserMat])
                {
                    // ユーザマット情文送信開始通知
                    if (Instance.UpdateProgress != null)
                    {
                        UpdateProgress(-1, (int)STM32UpdateProgress.State.StartSendRenesasUserMat, 0);
                    }
                    // The one-entry dictionary works as a flag, so StartSendRenesasUserMat is
                    // reported only once per call, even when blocks are resent.
                    isSendRenesasUserMatManufStart[STM32UpdateProgress.State.StartSendRenesasUserMat] = true;
                }
                // offset counts the words actually sent in this block; loopOffset advances by it
                // only after the checksum is confirmed.
                var offset = 0;
                var dataSum = (byte)0;
                checksum = 0;
                // A block holds 1024 bytes (256 words) with the faster bootloader and 64 bytes (16
                // words) otherwise.
                var dataLength = isSpeedupBl ? 1024 : 64;
                for (int i = loopOffset;
                    (i < loopOffset + dataLength / 4)
                    && (i < firmwareData.Length);
                    i++)
                {
                    offset++;

                    // 送信対象データ
                    var sendData = new byte[4];

                    // 送信データの算出を行う
                    var sliceStart = i * 4;
                    // FWサイズ非4の倍数、かつ最終行で転送しきれなかった場合FWサイズが配列の要素数より小さい場合があるため、送信データ算出時にその補正を行う
                    var sliceLength = Math.Min(sendData.Length, firmwareData.Length - sliceStart);

                    // For the SC kind the block stops at the first word past the end of the data,
                    // so no empty word is sent.
                    if (unitKind == RenesasMicomCommandDefine.UnitKind.SC && sliceLength <= 0)
                    {
                        // 書き込みデータがなくなったらやめる
                        break;
                    }
                    // checksum adds every byte sent, padding included, while dataSum adds only
                    // real data. Both wrap modulo 256; for DU the bytes 0x10, 0x20 plus two 0xFF
                    // pads give dataSum 0x30 and checksum 0x2E.
                    for (var j = 0; j < sendData.Length; j++)
                    {
                        // データを詰める
                        if (j < sliceLength)
                        {
                            // Words are taken from the data in order; a short final word, such as
                            // the last 2 bytes of a 10-byte image, fills only the first
                            // sliceLength entries.
                            var data = firmwareData[sliceStart + j];

                            // ここで送信するデータを格納しておく
                            sendData[j] = data;

                            // ライトデータサム算出
                            dataSum += data;
                        }
                        else
                        {
                            //足りない分は０ｘＦＦで埋める
                            if(unitKind == RenesasMicomCommandDefine.UnitKind.DU)
                            {
                                // padding
                                sendData[j] = 0xFF;
                            }
                        }
                        // チェックサム算出
                        checksum += sendData[j];
                    }

                    // ユーザマット書き込み
                    var dataRetVal = RenesasMicomUtils.SendRenesasDataPacket(
                                                        (byte)((renesasCounter + 1) % 8),
                                                        sendData,
                                                        isSpeedup,
                                                        unitKind);

                    // 高速化ブートローダの場合は送信後に待機する
                    var waitMs = isSpeedupBl ? 2 : 0;
                    // With the faster bootloader, the method spins, yielding its time slice, until
                    // 2 ms have passed after each packet; otherwise waitMs is 0 and the loop body
                    // never runs.
                    var stopwatch = new Stopwatch();
                    stopwatch.Start();
                    while (stopwatch.ElapsedMilliseconds < waitMs)
                    {
                        Thread.Sleep(0);
                    }
                    stopwatch.Stop();

                    // The packet counter passed above is (renesasCounter + 1) % 8, cycling 1, 2,
                    // …, 7, 0; it advances only after a successful packet, so a failed packet's
                    // number is reused.
                    retVal = dataRetVal;
                    if (retVal != CommunicationResult.Success)
                    {
                        // ユーザマットの書き込みに失敗した時
                        sendRetry++;
                        // The failing word ends the block; the outer loop then restarts at the
                        // last confirmed address.
                        break;
                    }
                    //　ここから次にコマンドを送信する際に利用するカウンタ
                    renesasCounter = (byte)((renesasCounter + 1) % 8);
                }
                // Skips the checksum command after a failed packet, whose success would otherwise
                // overwrite retVal and count an incomplete block as written.
                if (retVal != CommunicationResult.Success)
                {
                    // ループ文の中で書き込みに失敗した時はchecksumに成功したと誤認されるので抜ける
                    continue;
                }
                // チェックサムを送信して確認する
                var userMatCheckSumRetVal = RenesasMicomUtils.SendRecieveCheckSumCommand(
                                                checksum,
                                                renesasFwSpec.CheckSumTimeout,
                                                renesasFwSpec.MaxRetryCount,
                                                isSpeedup);
                // The unit compares this checksum against the bytes it received for the block.
                retVal = userMatCheckSumRetVal.Result;
                if (retVal == CommunicationResult.Success)
                {
                    // A confirmed block clears the consecutive failure count, and the unit's
                    // checksum is cleared again for the next block.
                    sendRetry = 0;

                    // 前回数値比較・作成用の前回チェックサム数値内容を削除
                    var clearRetVal = RenesasMicomUtils.SendRecieveClearCheckSumCommand(renesasFwSpec.CheckSumTimeout, renesasFwSpec.MaxRetryCount, isSpeedup, true);
                    retVal = clearRetVal.Result;
                }
                if (retVal != CommunicationResult.Success)
                {
                    // A checksum mismatch or a failed clear resends the whole block, because
                    // loopOffset has not yet moved.
                    sendRetry++;
                    continue;
                }

                // ループカウントに送信データ分をたす
                loopOffset += offset;
                // Block totals are added only here, after confirmation, so a resent block is not
                // counted twice in totalCheckSum.
                totalCheckSum += dataSum;
                if (UpdateProgress != null)
                {
                    // Reported bytes are capped at the data length; for a 1000-byte image after
                    // the first 16-word block this reports 64 of 1000.
                    UpdateProgress(0, Math.Min(loopOffset * 4, firmwareData.Length), firmwareData.Length);
                }
            }// 書き込みループ
            // Success when every block was confirmed; otherwise the failure that used up the third
            // retry.
            return retVal;
        }
        #endregion

        #region Utility Method


        /// <summary>
        /// 送信対象のスロットNoをクリアします。
        /// </summary>
        public void ClearTargetSlotNo()
        {
            // -1 is the no-target value the field starts with.
            targetSlotNo = -1;
        }

        /// <summary>
        /// 子コンポーネントに処理成功かを渡すためのTrue/False文言を返します。
        /// </summary>
        /// <param name="result">true=Success/false=failure</param>
        /// <returns>Success or Fail</returns>
        public static String MakeResultText(Boolean result)
        {
            // Maps the flag to the fixed texts "Success" and "Fail".
            if (result)
            {
                return "Success";
            }
            else
            {
                return "Fail";
            }
        }

        /// <summary>
        /// 認識成功したスロットを原因とする処理失敗の際に認識したスロットを記憶しているフィールドを、
        /// 認識成功したスロットと認識成功したスロットを除外したリストとして記憶し直す。
        /// </summary>
        /// <param name="slots">対象で処理を行ったスロットNoIEnumerable</param>
        /// <param name="exceptSlots">認識に成功していない不正ユニット等スロットNoIEnumerable</param>
        /// <param name="isFailed">処理が失敗だったのかどうかをフラグで持ってくる必要がある</param>
        public void UpdateSlotNo(IEnumerable<byte> slots, IEnumerable<byte> exceptSlots, Boolean isFailed)
        {
            // Marks the link as open, so a later SetPCConnectModeEndCommand sends the end
            // sequence.
            isEndPCConnectMode = false;
            if (isFailed)
            {
                // On failure the given slots are added to the current list without duplicates: {1}
                // with slots {4} gives {1,4}. The current list must not be null here.
                LastReceivedSlotNoes = LastReceivedSlotNoes.Union(slots);
            }
            else
            {
                // On success the list is replaced: slots {1,2,3} with exceptSlots {2} give {1,3},
                // while the invalid-inclusive list keeps {1,2,3}.
                LastReceivedSlotNoes = slots.Except(exceptSlots);
                LastReceivedSlotNoesIncludedInvalid = slots;
            }
        }

        public void ClearUnitCommandTimeoutOccurred()
        {
            // Goes through the internal setter of UnitCommandTimeoutOccurred.
            UnitCommandTimeoutOccurred = false;
        }

        /// <summary>
        /// IsSpiderを取得します。
        /// </summary>
        public Boolean IsSMPCE1Master
        {
            get
            {
                // Compares MasterSlaveDiv with 0x20; GetConnectedUnitList takes its slave path
                // only for 0, so this value takes the master path there.
                return (bool)(dataLink.MasterSlaveDiv == 0x20);
            }
        }

        /// <summary>
        /// IsSpiderUpdateModeを取得します。
        /// </summary>
        public Boolean IsSMPCE1UpdateMode
        {
            get
            {
                // True only while DataLinksMain reports protocol mode 64.
                return (bool)(dataLink.ProtocolMode == 64);
            }
        }

        /// <summary>
        /// 外部に公開される、ファームウェア更新経過進捗の通知用関数。
        /// </summary>
        public Action<int, int, int> UpdateProgress
        {
            get
            {
                // Stored on dataLink rather than here, so the firmware methods in this class and
                // the link itself report through the same delegate.
                return dataLink.UpdateProgress;
            }
            set
            {
                dataLink.UpdateProgress = value;
            }
        }
        #endregion


    }
}
