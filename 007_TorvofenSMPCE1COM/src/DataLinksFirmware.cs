using System;
using System.Threading;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;

namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// ブートローダの制御を行うクラス。
    /// ブートローダコマンドは CreateControlInfo の制御情報で送り、データ部の先頭がコマンドコード。
    /// 応答を要求した場合の応答は制御情報に0x20を立てたもので、データ部の先頭が ACK(0x31) か
    /// NAK(0x32, 要因) になる。
    /// </summary>
    public class DataLinksFirmware
    {
        /// <summary>ACK応答</summary>
        public const byte Ack = 0x31;
        /// <summary>NAK応答</summary>
        public const byte Nak = 0x32;

        /// <summary>ブートローダコマンドコード</summary>
        public static class Codes
        {
            public const byte FirmUp = 0x00;
            public const byte UpdateStart = 0x01;
            public const byte WriteAddress = 0x02;
            public const byte EndUpdate = 0x03;
            public const byte Reset = 0x04;
            public const byte BootLoaderVersion = 0x05;
            public const byte GetUnitNo = 0x06;
            public const byte NoticeUnitNo = 0x07;
            public const byte GetSerialNo = 0x08;
            public const byte NoticeSerialNo = 0x09;
            public const byte WritePage = 0x0A;
            public const byte FirmwareVersion = 0x0B;
            public const byte UpdateData = 0x0C;
            public const byte PrepareUpdate = 0x0D;
        }

        /// <summary>
        /// DataLinksMain クラスのインスタンス
        /// </summary>
        protected DataLinksMain dataLinksMain;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_dataLinksMain">dataLinksMain</param>
        public DataLinksFirmware(DataLinksMain _dataLinksMain)
        {
            dataLinksMain = _dataLinksMain;
        }

        /// <summary>
        /// ブートローダコマンドの制御情報を作成する(0x80: ブートローダコマンド)
        /// </summary>
        /// <param name="isNeedReply">応答を要求する(0x08)か</param>
        /// <param name="isPce">PCインタフェースデバイス自身宛て(0x01)か</param>
        /// <returns>制御情報</returns>
        public byte CreateControlInfo(bool isNeedReply, bool isPce)
        {
            return (byte)(0x80 | (isNeedReply ? 0x08 : 0x00) | (isPce ? 0x01 : 0x00));
        }

        /// <summary>
        /// 応答待ち時間を決める
        /// </summary>
        /// <param name="receiveWaitTime">指定された待ち時間(0以下は未指定)</param>
        /// <param name="defaultTime">既定の待ち時間</param>
        /// <returns>待ち時間(ミリ秒)</returns>
        public int GetReceiveWaitTime(int receiveWaitTime, int defaultTime)
        {
            return 0 < receiveWaitTime ? receiveWaitTime : defaultTime;
        }

        /// <summary>
        /// ブートローダコマンドを送信し、ACKを待つ
        /// </summary>
        private CommandReply sendCommand(bool isPce, int receiveWaitTime, byte code, params byte[] parameters)
        {
            byte[] data = new byte[parameters.Length + 1];
            data[0] = code;
            parameters.CopyTo(data, 1);
            CommandSetting commandSetting = new CommandSetting(CreateControlInfo(true, isPce), data)
                .SetTimeout(GetReceiveWaitTime(receiveWaitTime, GetReceiveWaitTime(dataLinksMain.ReceiveWaitTime, 3000)));
            CommandReply reply = dataLinksMain.SendReceive(commandSetting);
            if (reply.Result == CommunicationResult.Success && (reply.ReceiveData.Length < 1 || reply.ReceiveData[0] != Ack))
            {
                reply.Result = CommunicationResult.ErrorResponseReceived;
            }
            return reply;
        }

        /// <summary>
        /// ファームアップコマンド(アプリからブートローダへの切替指示)を送信する
        /// </summary>
        /// <param name="index">ファームウェアのインデックス</param>
        /// <param name="noWait">応答を待たないか</param>
        /// <returns>通信結果(応答なしは NoResponse)</returns>
        public CommunicationResult SendFirmUpCommand(int index, bool noWait)
        {
            return SendFirmUpCommand(index, noWait, 3);
        }

        /// <summary>
        /// ファームアップコマンド(アプリからブートローダへの切替指示)を送信する
        /// </summary>
        /// <param name="index">ファームウェアのインデックス</param>
        /// <param name="noWait">応答を待たないか</param>
        /// <param name="timeoutSeconds">応答待ち時間(秒)</param>
        /// <returns>通信結果(応答なしは NoResponse)</returns>
        public CommunicationResult SendFirmUpCommand(int index, bool noWait, int timeoutSeconds)
        {
            // 復帰用ウェイト
            Thread.Sleep(Constants.DataLinksMain.FIRM_UP_WAIT_TIME);
            CommandSetting commandSetting = new CommandSetting(CreateControlInfo(!noWait, false), new byte[] { Codes.FirmUp, (byte)index })
                .SetTimeout(timeoutSeconds * 1000).SetMaxRetryCount(0).SetNeedReplyWaiting(!noWait);
            CommandReply reply = dataLinksMain.SendReceive(commandSetting);
            if (reply.Result == CommunicationResult.ReceiveTimeout)
            {
                return CommunicationResult.NoResponse;
            }
            if (reply.Result == CommunicationResult.Success && !noWait && (reply.ReceiveData.Length < 1 || reply.ReceiveData[0] != Ack))
            {
                return CommunicationResult.ErrorResponseReceived;
            }
            return reply.Result;
        }

        /// <summary>
        /// ファームウェア更新前処理(消去指定、マスター指定)
        /// </summary>
        public CommunicationResult StartUpdate(int receiveWaitTime, bool isErase, bool isMaster)
        {
            return sendCommand(false, receiveWaitTime, Codes.PrepareUpdate, (byte)(isErase ? 1 : 0), (byte)(isMaster ? 1 : 0)).Result;
        }

        /// <summary>
        /// FW更新開始要求(消去コード、ブートフラグ、更新中フラグ、ブートパッチ)
        /// </summary>
        public CommunicationResult SendFirmwareUpdateStart(byte eraseCode, bool isBoot, bool isUpdating, bool isBootPatch)
        {
            byte flags = (byte)((isBoot ? 0x01 : 0) | (isUpdating ? 0x02 : 0) | (isBootPatch ? 0x04 : 0));
            return sendCommand(false, -1, Codes.UpdateStart, eraseCode, flags).Result;
        }

        /// <summary>
        /// 書き込みアドレス(リトルエンディアン3バイト)を送信する
        /// </summary>
        public CommunicationResult SendWriteAddress(byte[] address, bool isPce)
        {
            return sendCommand(isPce, -1, Codes.WriteAddress, address[0], address[1], address[2]).Result;
        }

        /// <summary>
        /// ファームウェアを先頭から maxPacketSize ずつ送信する
        /// </summary>
        /// <param name="firmwareData">ファームウェア</param>
        /// <param name="maxPacketSize">1パケットのデータ長</param>
        /// <param name="isWaitEachPacket">パケット毎にACKを待つか(待たない場合は EndUpdate のチェックサムで確認する)</param>
        /// <param name="receiveWaitTime">応答待ち時間</param>
        /// <param name="isPce">PCインタフェースデバイス自身宛てか</param>
        public CommunicationResult SendUpdateData(byte[] firmwareData, int maxPacketSize, bool isWaitEachPacket, int receiveWaitTime, bool isPce)
        {
            byte allCheckSum = 0;
            foreach (byte b in firmwareData)
            {
                allCheckSum += b;
            }
            dataLinksMain.AllCheckSum = allCheckSum;

            for (int offset = 0; offset < firmwareData.Length; offset += maxPacketSize)
            {
                if (!dataLinksMain.IsConnected)
                {
                    return CommunicationResult.Disconnected;
                }
                int size = Math.Min(maxPacketSize, firmwareData.Length - offset);
                // 書き込み位置(リトルエンディアン3バイト)とデータ
                byte[] parameters = new byte[size + 3];
                Array.Copy(BitConverter.GetBytes(offset), parameters, 3);
                Array.Copy(firmwareData, offset, parameters, 3, size);
                CommunicationResult result;
                if (isWaitEachPacket)
                {
                    result = sendCommand(isPce, receiveWaitTime, Codes.UpdateData, parameters).Result;
                }
                else
                {
                    byte[] data = new byte[parameters.Length + 1];
                    data[0] = Codes.UpdateData;
                    parameters.CopyTo(data, 1);
                    result = dataLinksMain.WriteData(CreateControlInfo(false, isPce), data, 1) ? CommunicationResult.Success : CommunicationResult.SendError;
                }
                if (result != CommunicationResult.Success)
                {
                    return result;
                }
                if (dataLinksMain.UpdateProgress != null)
                {
                    dataLinksMain.UpdateProgress(0, offset + size, firmwareData.Length);
                }
            }
            return CommunicationResult.Success;
        }

        /// <summary>
        /// データ送信終了通知(全体チェックサム付き)
        /// </summary>
        public CommunicationResult EndUpdate(int receiveWaitTime, bool isPce)
        {
            return EndUpdate(receiveWaitTime, isPce, false);
        }

        /// <summary>
        /// データ送信終了通知(全体チェックサム、ブートパッチ区分付き)
        /// </summary>
        public CommunicationResult EndUpdate(int receiveWaitTime, bool isPce, bool isBootPatch)
        {
            return sendCommand(isPce, receiveWaitTime, Codes.EndUpdate, dataLinksMain.AllCheckSum, (byte)(isBootPatch ? 1 : 0)).Result;
        }

        /// <summary>
        /// リセット指示
        /// </summary>
        public CommunicationResult ResetTarget(int receiveWaitTime, bool isPce)
        {
            return sendCommand(isPce, receiveWaitTime, Codes.Reset).Result;
        }

        /// <summary>
        /// ブートローダバージョンと基板番号を取得する
        /// </summary>
        public CommunicationResult GetBootLoaderVersion(out BootloaderVersion versions, out byte substrateNo)
        {
            versions = new BootloaderVersion();
            substrateNo = 0;
            CommandReply reply = sendCommand(false, -1, Codes.BootLoaderVersion);
            if (reply.Result == CommunicationResult.Success)
            {
                if (5 < reply.ReceiveData.Length)
                {
                    versions = new BootloaderVersion(reply.ReceiveData[1], reply.ReceiveData[2], reply.ReceiveData[3], reply.ReceiveData[4]);
                    substrateNo = reply.ReceiveData[5];
                }
                else
                {
                    reply.Result = CommunicationResult.InvalidDataReceived;
                }
            }
            return reply.Result;
        }

        /// <summary>
        /// ブートローダが保持する Series No.、Unit No.を取得する
        /// </summary>
        public CommunicationResult GetUnitNoFromBootloader(out byte seriesNo, out byte unitNo)
        {
            seriesNo = 0;
            unitNo = 0;
            CommandReply reply = sendCommand(false, -1, Codes.GetUnitNo);
            if (reply.Result == CommunicationResult.Success)
            {
                if (2 < reply.ReceiveData.Length)
                {
                    seriesNo = reply.ReceiveData[1];
                    unitNo = reply.ReceiveData[2];
                }
                else
                {
                    reply.Result = CommunicationResult.InvalidDataReceived;
                }
            }
            return reply.Result;
        }

        /// <summary>
        /// ブートローダへ Series No.、Unit No.を通知する
        /// </summary>
        public CommunicationResult NoticeUnitNoToBootloader(byte seriesNo, byte unitNo)
        {
            return sendCommand(false, -1, Codes.NoticeUnitNo, seriesNo, unitNo).Result;
        }

        /// <summary>
        /// ブートローダが保持するシリアル番号を取得する(ACKに続くバイト列)
        /// </summary>
        public CommunicationResult GetSerialNoFromBootloader(ref byte[] serialNo)
        {
            CommandReply reply = sendCommand(false, -1, Codes.GetSerialNo);
            if (reply.Result == CommunicationResult.Success)
            {
                serialNo = new byte[reply.ReceiveData.Length - 1];
                Array.Copy(reply.ReceiveData, 1, serialNo, 0, serialNo.Length);
            }
            return reply.Result;
        }

        /// <summary>
        /// ブートローダへシリアル番号を通知する
        /// </summary>
        public CommunicationResult NoticeSerialNoToBootloader(byte[] serialNo)
        {
            return sendCommand(false, -1, Codes.NoticeSerialNo, serialNo).Result;
        }

        /// <summary>
        /// 更新モードで動作中のPCインタフェースデバイスのファームウェアバージョンを取得する
        /// </summary>
        public CommunicationResult GetFirmwareVersionFromBootloader(ref FirmwareVersion version)
        {
            FirmwareVersion v;
            CommunicationResult result = GetSMPCE1FWVersion(out v);
            if (result == CommunicationResult.Success)
            {
                version = v;
            }
            return result;
        }

        /// <summary>
        /// PCインタフェースデバイスのファームウェアバージョンを取得する
        /// </summary>
        public CommunicationResult GetSMPCE1FWVersion(out FirmwareVersion version)
        {
            version = null;
            CommandReply reply = sendCommand(true, -1, Codes.FirmwareVersion);
            if (reply.Result == CommunicationResult.Success)
            {
                if (4 < reply.ReceiveData.Length)
                {
                    version = new FirmwareVersion(reply.ReceiveData[1], reply.ReceiveData[2], reply.ReceiveData[3], reply.ReceiveData[4]);
                }
                else
                {
                    reply.Result = CommunicationResult.InvalidDataReceived;
                }
            }
            return reply.Result;
        }
    }
}
