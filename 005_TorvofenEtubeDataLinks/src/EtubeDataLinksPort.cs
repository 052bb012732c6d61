/*
 * Closes, reopens and recovers the communication link held in
 * EtubeDataLinksMain.Instance.dataLink. Close runs the given dialog-closing callback, resets the
 * error state unless it is -1 or -3, clears cached unit command replies, closes the link and
 * removes the PC interface unit unless a reconnection is awaited. WaitForDeviceReconnection
 * records the connected interface's model number, vendor ID and product ID. It waits up to 3
 * seconds for the link to close, then polls every 500 ms for up to 10 seconds for a device with
 * the same IDs that it can open. On success it returns true; otherwise it posts window message
 * 0x8200 and returns false.
 */
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using System;
using System.Threading;

namespace Torvofen.EtubeDataLinks
{
    /*
     * 通信ポート制御
     */
    public static class EtubeDataLinksPort
    {
        // ポートクローズ処理。
        public static void Close(Action closeChargeDialog)
        {
            try {
                // The callback is invoked before anything else, so a null delegate throws before
                // the error state or the link is touched.
                closeChargeDialog();

                if (EtubeDataLinksMain.Instance.ErrorState != -1 &&
                    EtubeDataLinksMain.Instance.ErrorState != -3) {
                    // 通信ダイアログを強制クローズしたときに、Closeが２回呼ばれてしまいエラー状態が変わってしまうが、
                    // -1(unknown)と-3(PcInterface)は設定しないようにしておくことで回避する。
                    EtubeDataLinksMain.Instance.ErrorState = 0;
                }

                // The parameterless Clear drops every cached reply, unlike the per-group,
                // per-command Clear used when a unit command is sent.
                UnitCommandCacheManager.Instance.Clear();

                // 回路のクローズ
                EtubeDataLinksMain.Instance.dataLink.Close();

                // While a reconnection is awaited the PC interface unit is kept, because
                // WaitForDeviceReconnection returns false at once when UnitManager.PcInterfaceInfo
                // no longer exists and reads the device IDs from it.
                if (!EtubeDataLinksMain.Instance.IsWaitingForDeviceReconnection) {
                    UnitManager.RemovePcInterfaceUnit();
                }
                EtubeDataLinksLog.CommunicationLog(-1, "Communication End.");
            } catch {
                // Rethrows unchanged, so the closing log below is written only when every step
                // succeeded.
                throw;
            }
            EtubeDataLinksLog.CommunicationLog(-1, "Data link is closed.");
        }

        public static void ReOpen()
        {
            EtubeDataLinksMain.Instance.dataLink.ReOpen();
        }

        /// <summary>
        /// When blModeOnReconnection is true and the unit has a known version, a reopened device is
        /// accepted only if its bootloader reports the same firmware version.
        /// </summary>
        public static bool WaitForDeviceReconnection(bool blModeOnReconnection)
        {
            if (!UnitManager.PcInterfaceInfo.IsExist) {
                return false;
            }

            // 切断前のUnit情報
            string modelNo = UnitManager.PcInterfaceInfo.Unit.UnitSpec.ModelNo;
            string vendorId = UnitManager.PcInterfaceInfo.PcInterfaceDeviceSpec.VenderId;
            string productId = UnitManager.PcInterfaceInfo.PcInterfaceDeviceSpec.ProductId;

            // もし切断を認識していなければここで少し待つ
            DateTime timeoutTime = DateTime.Now.AddSeconds(3);
            // Polls IsOpen every 200 ms and leaves as soon as the link reports closed.
            while (EtubeDataLinksMain.Instance.IsOpen) {
                Thread.Sleep(200);
                if (timeoutTime < DateTime.Now) {
                    //３秒待っても切断状態にならない場合はそのままreconnectionをトライする
                    break;
                }
            }

            // If the link is still open after the 3-second wait, the device was never seen as
            // disconnected, so the link is closed and reconnection is tried as usual.
            if (EtubeDataLinksMain.Instance.IsOpen) {
                EtubeDataLinksMain.Instance.dataLink.Close();
            }

            // A fresh 10-second window for finding the device again; it may be cut short by
            // setting it to DateTime.MinValue below.
            timeoutTime = DateTime.Now.AddSeconds(10);
            while (true) {
                // 10秒間トライするまでに切断検知しなかった場合は、
                // 以降の処理で本当に切れているかを確認していく。
                // 念のためリトライ。

                // 新たに接続された装置の抽出チェック
                string vidPid = null;
                string devicePath = null;
                // Only a result of 1 leads to a match attempt; any other value just waits for the
                // next poll.
                int result = Common.GetConnectedPcInterfaceDeviceInfo(out vidPid, out devicePath);

                if (result == 1) {
                    var aVidPid = PcInterfaceUtils.ParseDeviceIdString(vidPid);

                    // A null parse result counts as a different device; IDs are compared ignoring
                    // case, so "ABCD" matches "abcd".
                    if (aVidPid == null
                        || aVidPid.Item1.ToLowerInvariant() != vendorId.ToLowerInvariant()
                        || aVidPid.Item2.ToLowerInvariant() != productId.ToLowerInvariant()) {
                        // Setting timeoutTime to DateTime.MinValue makes the deadline check below
                        // end the loop on this same pass.
                        Log.ApplicationLog("Device replacing detected.");
                        // 装置交換が検出されたら、タイムアウトの意味は「別の装置が接続された」とする。
                        // 再接続できるのなら、交換された装置と理解する。
                        timeoutTime = DateTime.MinValue;
                    }
                    else {
                        // 装置が検出されたので開いてトライしてみる。
                        bool successfullyReconnected = false;
                        try {
                            successfullyReconnected = false;
                            // If Open throws, the exception is logged and polling continues until
                            // the deadline.
                            EtubeDataLinksMain.Instance.dataLink.Open(devicePath);
                            if (UnitManager.PcInterfaceInfo.Unit.Version != null) {
                                if (blModeOnReconnection) {
                                    FirmwareVersion v = default(FirmwareVersion);
                                    CommunicationResult r = EtubeDataLinksMain.Instance.dataLink.InstanceFirmware.GetFirmwareVersionFromBootloader(ref v);
                                    // Versions are compared through ToInteger; a failed bootloader
                                    // query is handled the same as a version mismatch.
                                    if ((r == CommunicationResult.Success) && (v.ToInteger() == UnitManager.PcInterfaceInfo.Unit.Version.ToInteger())) {
                                        successfullyReconnected = true;
                                    } else {
                                        Log.ApplicationLog("Device replacing detected.");
                                        // 装置交換が検出されたら、タイムアウトの意味は「別の装置が接続された」とする。
                                        // 再接続できるのなら、交換された装置と理解する。
                                        timeoutTime = DateTime.MinValue;
                                    }
                                } else {
                                    successfullyReconnected = true;
                                }
                            } else {
                                successfullyReconnected = true;
                            }

                            if (successfullyReconnected) {
                                // The new device path is stored so later users of PcInterfaceInfo
                                // see the reopened port.
                                UnitManager.PcInterfaceInfo.ComPortName = devicePath;
                                Log.CommunicationLog(modelNo, "Reconnected.");
                                return true;
                            }
                        } catch (Exception e) {
                            // 開けない場合は、もう少し待つ
                            Log.ExceptionLog(e);
                        }
                    }
                }

                if (timeoutTime < DateTime.Now) {
                    Log.CommunicationLog(modelNo, "Reconnection failed.");
                    break;
                }
                Thread.Sleep(500);
            }

            // 一旦Close
            WindowsUtils.PostWindowMessage(0x8200, IntPtr.Zero, IntPtr.Zero);

            // Reached after the deadline passes or a different device is detected.
            return false;
        }
    }
}
