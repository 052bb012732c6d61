/*
 * Static wrappers over the PC interface device object held by EtubeDataLinksMain, each adding the
 * bookkeeping the raw calls lack. They share one cache,
 * EtubeDataLinksMain.Instance.CurrentTargetSlotNo, which stores the last slot successfully
 * addressed. SetTargetAddress skips the send when it matches. Mode changes, PnP retries and the
 * bootloader probe reset it to -1, so the next addressing really goes out. Reset and update-mode
 * changes on a BCR-2 raise IsWaitingForDeviceReconnection around the device call and wait for the
 * device to reconnect. The power helpers keep the unit manager's power-info and battery flags in
 * line with what the device reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// PCインターフェイス・リンクス操作関数のクラスです。
    /// </summary>
    public static class EtubeDataLinksPce
    {
        /// <summary>
        /// SetProtocolModeに渡すプロトコルモード
        /// </summary>
        public static class PceProtocolMode
        {
            /// <summary>
            /// ユニットコマンド(DCAS-A)のプロトコル。PC選択時(GetConnectedUnitListForMaster)に設定するモードと同じ
            /// </summary>
            public const byte DropDownMode = 0x00;
        }

        #region PC Interface関連

        /// <summary>
        /// PCプロトコル・モードを設定する
        /// </summary>
        /// <param name="protocolMode">プロトコルモード</param>
        /// <param name="operationalMode">動作モード</param>
        /// <returns>モード設定結果</returns>
        public static CommunicationResult SetProtocolMode(byte protocolMode, byte operationalMode)
        {
            // ここで進行中の通信やキャッシュを掃除
            EtubeDataLinksMain.Instance.CurrentTargetSlotNo = -1;
            // CurrentTargetSlotNo is reset first, so after a mode change the next SetTargetAddress
            // sends the address again even for the same slot.
            var result = EtubeDataLinksMain.Instance.dataLink.InstancePce.SetProtocolMode(protocolMode, operationalMode);
            string protocollModeText = string.Empty;
            string operationalModeText = string.Empty;
            // The switches only build log text. Codes not listed here are still sent, but are
            // logged with an empty name.
            switch (protocolMode)
            {
                case 0x00:
                    protocollModeText = "DCAS-A";
                    break;
                case 0x40:
                    protocollModeText = "UPDATE";
                    break;
            }
            switch (operationalMode)
            {
                case 0x20:
                    operationalModeText = "Master";
                    break;
                case 0x00:
                    operationalModeText = "Slave";
                    break;
            }
            EtubeDataLinksLog.CommunicationLog(-1, string.Format("Set protocol mode {0}/{1} ... {2}", protocollModeText,operationalModeText, EtubeDataLinksMain.MakeResultText(result == CommunicationResult.Complete)));
            return result;
        }

        /// <summary>
        /// PC Interfaceデバイス（BCR-2 / SM-PCE1）にリセット指令を送る
        /// </summary>
        /// <param name="isApplicationEnd">アプリケーション終了リセット指令？</param>
        /// <returns>実行結果</returns>
        public static bool SendResetCommand(bool isApplicationEnd)
        {
            var result = CommunicationResult.Fail;

            // Set only when a BCR-2 reconnects after the reset. That triggers a second reset send.
            var retry = false;
            try
            {
                // Windows Update等で通信不能になる可能性のあるBCR-2オフの場合は、切断検知を行う(5秒waitがはいる)
                if (UnitManager.PcInterfaceInfo.IsSmBcr2)
                {
                    EtubeDataLinksMain.Instance.IsWaitingForDeviceReconnection = true;
                }
                // When IsSmBcr2 is true, the waiting flag is raised before this call and stays up
                // through the reconnection wait.
                result = EtubeDataLinksMain.Instance.dataLink.InstancePce.SendResetCommand(isApplicationEnd);

                // Windows Update等で通信不能になる可能性のあるBCR-2オフの場合は、接続検知を行う(wait2分はいる)
                if (UnitManager.PcInterfaceInfo.IsSmBcr2)
                {
                    //切断検知はしないのだが、このメソッドの都合上、一緒に使っている
                    retry = EtubeDataLinksPort.WaitForDeviceReconnection(false);
                }
            }
            finally
            {
                // Cleared even when the device call throws. The flag is already down when the
                // retry below is sent.
                EtubeDataLinksMain.Instance.IsWaitingForDeviceReconnection = false;
            }

            if (retry)
            {
                //再接続後に再度送信する
                result = EtubeDataLinksMain.Instance.dataLink.InstancePce.SendResetCommand(isApplicationEnd);

            }
           
            // Reports the second send's result when a retry happened. Otherwise it reports the
            // first send's result.
            return result == CommunicationResult.Complete;
        }

        /// <summary>
        /// デバイスディスクリプタ記録先アドレスを設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <returns>実行結果</returns>
        public static CommunicationResult SetTargetAddress(byte slotNo)
        {
            // Uses the retry flag set to true.
            return SetTargetAddress(slotNo, true);
        }

        /// <summary>
        /// デバイスディスクリプタ記録先アドレスを設定する
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="retryFlg">リトライフラグ</param>
        /// <returns>実行結果</returns>
        public static CommunicationResult SetTargetAddress(byte slotNo, bool retryFlg)
        {
            if(slotNo < 0)
            {
                slotNo = 0;
            }

            // Repeated calls for the cached slot return Complete without talking to the device.
            if(EtubeDataLinksMain.Instance.CurrentTargetSlotNo == slotNo)
            {
                return CommunicationResult.Complete;
            }

            // The cache is cleared before sending, so a failed or interrupted attempt never leaves
            // a stale slot recorded.
            EtubeDataLinksMain.Instance.CurrentTargetSlotNo = -1;

            var result = EtubeDataLinksMain.Instance.dataLink.InstancePce.SetTargetAddress(slotNo, retryFlg);

            // The slot is recorded only on success. A failure makes the next call try again.
            if(result == CommunicationResult.Complete)
            {
                EtubeDataLinksMain.Instance.CurrentTargetSlotNo = slotNo;
            }

            return result;
        }

        /// <summary>
        /// バスライン上に接続されているデバイスのスロット番号を返す
        /// </summary>
        /// <param name="slots">スロット番号一覧</param>
        /// <returns>実行結果</returns>
        public static CommunicationResult GetUseSlotNo(out IEnumerable<byte> slots)
        {
            var result = EtubeDataLinksMain.Instance.dataLink.InstancePce.GetUseSlotNo(out slots);
            // The PC interface's own slot is shown in parentheses. Slots {0, 3, 5} with the
            // interface on slot 0 are logged as "[(0), 3, 5]".
            var slotStrings = slots.Select(b => b == UnitManager.PcInterfaceInfo.Unit.SlotNo ? string.Format("({0})", b) : b.ToString());
            Log.ApplicationLog(string.Format("Received slot numbers: [{0}]", string.Join(", ", slotStrings.ToArray())));
            return result;
        }

        /// <summary>
        /// PC Interface と 外部電源が接続されているかの情報を取得する
        /// </summary>
        /// <returns>電源情報</returns>
        public static int SendPowerInfoCommand()
        {
            // SendPowerLimitUnlock clears this flag again after a successful unlock.
            if(UnitManager.PcInterfaceInfo.IsExist)
            {
                UnitManager.PcInterfaceInfo.IsPowerInfoSend = true;
            }
            
            // Units under power control use the parallel query. All others use the plain query.
            // Either way the raw level is returned.
            var voltageLv = UnitManager.IsPowerControl ?
                                      EtubeDataLinksMain.Instance.dataLink.InstancePce.GetPowerInfoPceParallel() :
                                      EtubeDataLinksMain.Instance.dataLink.InstancePce.GetPowerInfo();
            if (UnitManager.PcInterfaceInfo.IsSmPce1)
            {
                //SM-PCE1では、その他のビットは意味がないので上書きする
                UnitManager.IsBatteryExists = (voltageLv ==0);
                // On an SM-PCE1, a level of 0 sets IsBatteryExists to true, and charging is always
                // reported as false.
                UnitManager.IsBatteryCharging = false;
            }
            return voltageLv;
        }

        /// <summary>
        /// SM-PCE1の電源制限解除まで走る前処理
        /// ※Superキャパシタ電圧レベルが1以上で電池未接続の場合、SM-PCE1が電源制限モードで
        ///           立ち上がるため、その処理への対応
        /// </summary>
        /// <returns>実行結果</returns>
        public static CommunicationResult SendPowerLimitUnlock()
        {
            var result = EtubeDataLinksMain.Instance.dataLink.InstancePce.SendPowerLimitUnlock();
            // The power-info flag is cleared only when the unlock completed and a PC interface
            // exists.
            if(result == CommunicationResult.Complete && UnitManager.PcInterfaceInfo.IsExist)
            {
                UnitManager.PcInterfaceInfo.IsPowerInfoSend = false;
            }
            return result;
        }

        #endregion

        #region SMPCE1機能関連

        /// <summary>
        /// デバイスドライバの状態を確認する。
        /// </summary>
        /// <param name="protocolMode">確認のためのプロトコルモード</param>
        /// <param name="busMode">確認のためのバスモード</param>
        /// <returns>実行結果</returns>
        public static CommunicationResult CheckSMPCE1Mode(byte protocolMode, byte busMode)
        {
            return EtubeDataLinksMain.Instance.dataLink.InstancePce.CheckProtocolMode(protocolMode, busMode);
        }

        /// <summary>
        /// SM-PCE1に設定している電圧レベルの取得
        /// </summary>
        /// <returns>電圧レベル</returns>
        public static ushort GetSMPCE1VoltageLv()
        {
            ushort voltageLv = 0;
            // The communication result is ignored, so callers get only the level written back
            // through the out parameter.
            var result = EtubeDataLinksMain.Instance.dataLink.InstancePce.GetSuperCapacitorVoltageLv(out voltageLv);
            return voltageLv;
        }
        #endregion

        #region PC Interfaceデバイスファームウェア更新関連

        /// <summary>
        /// デバイスリセット・PC Interfaceデバイス更新を行う演出を入れて再起動する
        /// </summary>
        /// <returns>電源制限解除結果</returns>
        public static bool SendResetAndPowerLimitUnlock()
        {
            if (SendResetCommand(false))
            {
                // Waits one second between the reset and the power-limit unlock. The unlock is
                // sent only after a successful reset.
                System.Threading.Thread.Sleep(1000);
                var result = SendPowerLimitUnlock();
                return result == CommunicationResult.Complete;
            }
            return false;
        }

        /// <summary>
        /// BCR-2/SM-PCE1でリンク切れが発生していないか確認する
        /// </summary>
        /// <returns>断線チェック結果</returns>
        public static bool CheckPcInterfaceDeviceLink()
        {
            if (!EtubeDataLinksMain.Instance.dataLink.InstancePce.CheckPcInterfaceDeviceLink())
            {
                // When the link check fails, a window message with null parameters is posted
                // before returning false.
                WindowsUtils.PostWindowMessage(0x8201u, IntPtr.Zero, IntPtr.Zero);
                return false;
            }
            return true;
        }

        /// <summary>
        /// BCR-2にアップデートモードへ移行する指令を送る
        /// </summary>
        /// <returns>アップデートモード移行結果</returns>
        public static bool ChangeUpdateMode()
        {

            var result = CommunicationResult.Fail;

            // Windows Update等で通信不能になる可能性のあるBCR-2の場合は、切断検知を行う.
            if (UnitManager.PcInterfaceInfo.IsSmBcr2)
            {
                // Only a BCR-2 raises the waiting flag, but the reconnection wait below runs for
                // every device type.
                EtubeDataLinksMain.Instance.IsWaitingForDeviceReconnection = true;
            }

            try 
	        {	        
                result = EtubeDataLinksMain.Instance.dataLink.InstancePce.SendChangeUpdateMode();
                bool reconnected = EtubeDataLinksPort.WaitForDeviceReconnection(true);
                if (!reconnected)
                {
                    // If the device does not reconnect, the call reports failure even when the
                    // mode-change command itself completed.
                    result = CommunicationResult.Busy;
                }
	        }
	        finally
	        {
                EtubeDataLinksMain.Instance.IsWaitingForDeviceReconnection = false;
	        }

            return result == CommunicationResult.Complete;
        }

        /// <summary>
        /// SM-PCE1が更新モードで立ち上がっているかの確認[返り値：RunMode]
        /// </summary>
        /// <returns>RunMode</returns>
        public static Int32 GetSMPCE1RunMode()
        {
            return EtubeDataLinksMain.Instance.dataLink.InstancePce.CheckSMPCE1RunMode();
        }

        /// <summary>
        /// ブートローダーの存在確認
        /// ※リンクス（PC Interface関連含む）はブートローダーをもたないので、
        ///   ブートローダにのせている BCR-2を除いた EtubeData.dll のメソッドとセットで使用する
        /// </summary>
        /// <returns>ブートローダーが動作している場合true</returns>
        public static bool GetRunningBootloaderExistence()
        {
            // BCR-2昇天対策でファームを読み込ませにいくタイミングで status を 0x40 に書き換え、
            // 現在はコンソールから立ち上げてもUpdate Modeであるとキャンセル機能が働くようにしてしまったが、
            // 経緯を忘れてしまいそう。ここで Status 実体の値を変えておくとふたつを行き来したいとき実装が
            // ややこしくなると感じたのでこのメソッドの中にコールを入れる

            if (!EtubeDataLinksMain.Instance.IsSMPCE1UpdateMode)
            {
                // Switching to protocol mode 0x40 keeps the current operational mode. It also
                // clears CurrentTargetSlotNo, so the addressing below is really sent.
                SetProtocolMode(0x40, UnitManager.PcInterfaceInfo.OperationalMode);
            }

            // 適当なスロット番号を設定し、タイムアウト10秒でファームアップコマンドを送る（反応があればスロット番号申し出に対して応答）
            SetTargetAddress((byte)31);
            // The addressing result is ignored. Any outcome other than NoResponse, including other
            // failures, is reported as a running bootloader.
            var result = EtubeDataLinksMain.Instance.dataLink.InstanceFirmware.SendFirmUpCommand(0, false, 10);

            // アプリが立ち上がっていると応答なしになるの処理を反転する
            return !(result == CommunicationResult.NoResponse);
        }

        /// <summary>
        /// PC InterfaceのデバイスのPnPリトライを行う
        /// </summary>
        /// <returns>実行結果</returns>
        public static CommunicationResult SendPnPRetryCommand()
        {
            // スロット番号先の設定を初期化
            EtubeDataLinksMain.Instance.CurrentTargetSlotNo = -1;
            // The slot cache is cleared before the retry, so the next SetTargetAddress sends the
            // address again.
            return EtubeDataLinksMain.Instance.dataLink.InstancePce.SendPnPRetry();
        }
        #endregion
        #region DC アダプター関連
        /// <summary>
        /// DCアダプターLEDの点灯を指示する
        /// </summary>
        /// <returns>実行結果</returns>
        public static bool TurnOnLed()
        {
            // Returns the device call's result unchanged.
            return EtubeDataLinksMain.Instance.dataLink.InstancePce.SendLedOn();
        }

        /// <summary>
        /// DCアダプターLEDの消灯を指示する
        /// </summary>
        /// <returns>実行結果</returns>
        public static bool TurnOffLed()
        {
            return EtubeDataLinksMain.Instance.dataLink.InstancePce.SendLedOff();
        }

        #endregion
    }
}
