/*
 * Builds and sends the firmware-update commands through DataLinksMain. The startup sequence is an
 * update-start request with an erase code, an optional page selection and an initial write
 * address; after it come 70-byte data packets, transfer-start requests and page changes. Helpers
 * compute packet sequence numbers, write addresses and page numbers. Data and transfer-start
 * commands are sent without waiting for a reply, so their outcome reaches the caller through
 * DataLinksMain's receive event; only StartupDataSend and SendWritePage return a result.
 */
using System;
using System.Text;
using Torvofen.EtubeCommons;

namespace Torvofen.SMPCE1COM
{
    /// <summary>
    /// 書き込み通信管理クラス
    /// ※シングルスレッドで使用
    /// </summary>
    public class FwWriter
    {
        // DYNAMOのみ
        public enum ComplementAvailableCode
        {
            /// <summary>
            /// ページ変更要求受信(送信データが64KB超え)
            /// </summary>
            Code02 = 0x02,

            /// <summary>
            /// アプリダウンロード要求受信(ケイデンス)
            /// </summary>
            Code05 = 0x05,

            /// <summary>
            /// ブートローダ起動通知要求受信(レブ6以下 & ケイデンス)
            /// </summary>
            Code0A = 0x0A,

            /// <summary>
            /// ブートアラート要求受信(レブ7以上 & ケイデンス)
            /// </summary>
            Code0E = 0x0E,
        }

        /// <summary>
        /// Start of the write area and the base address added in GetwriteAddress.
        /// </summary>
        private const int WRITE_ADDRESS_FIRST = 0x00004000;
        /// <summary>
        /// Used by getSectorEraseCode as a size limit of 65536 bytes.
        /// </summary>
        private const int WRITE_ADDRESS_PAGE_CHANGE = 0x00010000;
        private const int BLOCK_SIZE = 1024;
        /// <summary>
        /// Limit used by GetPageNo; 81920 bytes is 80 KiB.
        /// </summary>
        private const int PAGE_SIZE = 81920;

        private DataLinksMain dataLinksMain;

        /// <summary>
        /// 書き込み通信管理クラス初期化
        /// </summary>
        /// <param name="_dataLinksMain">共通リンク</param>
        public FwWriter(DataLinksMain _dataLinksMain)
        {
            this.dataLinksMain = _dataLinksMain;
        }

        /// <summary>
        /// パケット用シーケンス番号を取得
        /// </summary>
        /// <param name="packetNumber">パケットシーケンス</param>
        /// <returns>切り替えたPacketNumber</returns>
        public byte GetTogglePacketNumber(byte packetNumber)
        {
            // Example: 0xFE becomes 0xFF and 0xFF becomes 0.
            if (packetNumber >= 0xFF)
            {
                packetNumber = 0;
            }
            else
            {
                packetNumber++;
            }
            return packetNumber;
        }

        /// <summary>
        /// FW更新開始
        /// </summary>
        /// <param name="fwDataArray">FWデータ</param>
        /// <param name="isDcas2i">DCAS2i向けかどうか</param>
        /// <param name="isBootPatch">BootPatch用かどうか</param>
        /// <returns>send result</returns>
        public CommunicationResult StartupDataSend(byte[] fwDataArray, bool isDcas2i, bool isBootPatch)
        {
            // Each step returns its own result as soon as it is not Success.
            CommunicationResult result = CommunicationResult.SendError;
            // ファームウェア更新 開始要求(最初にエリア消去コマンド付)
            byte eraseCode = getSectorEraseCode(fwDataArray);

            //FW更新開始要求/更新中フラグ、ブートフラグの送信
            result = dataLinksMain.InstanceFirmware.SendFirmwareUpdateStart(eraseCode, false, true, isBootPatch);
            if (result != CommunicationResult.Success)
            {
                return result;
            }
            // Page 0 is selected only for DCAS2i outside boot patch; DcasWriteParallel2 passes
            // false, so the step is skipped there.
            if (isDcas2i && !isBootPatch)
            {
                result = SendWritePage(0x00);      // Page0に設定
                if (result != CommunicationResult.Success)
                {
                    return result;
                }
            }
            result = dataLinksMain.InstanceFirmware.SendWriteAddress(new byte[] { 0x00, 0x40, 0x00 }, false);
            if (result != CommunicationResult.Success)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// FW消去要求コマンド
        /// </summary>
        /// <param name="fwDataArray">fwデータ</param>
        /// <returns>消去要求コマンドコード</returns>
        private byte getSectorEraseCode(byte[] fwDataArray)
        {
            // Chooses by image size: more than 65536 bytes gives 0x02, more than 32768 gives 0x01,
            // and anything else gives 0x00. Example: 40000 bytes and exactly 65536 bytes both give
            // 0x01.
            if (fwDataArray.Length > WRITE_ADDRESS_PAGE_CHANGE)
            {
                // 64KBだと、85KBとかあるみたいね
                return 0x02;
            }
            else if (fwDataArray.Length > 32 * 1024)
            {
                return 0x01;
            }
            else
            {
                return 0x00;
            }
        }


        /// <summary>
        /// 更新用データ送信
        /// </summary>
        /// <param name="packetNumber">パケットシーケンス</param>
        /// <param name="dataIndex">データNo</param>
        /// <param name="fwData">送信データ</param>
        /// <param name="sendPartCheckSum">送信CheckSum</param>
        /// <param name="isDcas2i">DCAS2i向けかどうか</param>
        public void SendDataPacket(byte packetNumber, int dataIndex, byte[] fwData, byte sendPartCheckSum, bool isDcas2i)
        {
            // Layout: packet number, two fixed bytes, 64 data bytes at offsets 3 to 66 and the
            // checksum at 0x43. Unless isDcas2i is set, the last two bytes stay 0. fwData must
            // hold at most 64 bytes, and createDcasWriteData always supplies exactly 64.
            byte[] datas = new byte[0x46];   // datasはLittle-endian
            datas[0] = packetNumber;      //packetNumber
            datas[1] = 0x02;              //要求　存在ないので値は定数値とする
            datas[2] = 0x00;              //Sequence Number 存在ないので値は定数値とする

            for (int i = 0; i < fwData.Length; i++)
            {
                datas[0x03 + i] = fwData[i];    // データ部
            }
            datas[0x43] = sendPartCheckSum;

            if (isDcas2i)
            {
                // On common little-endian platforms, 0x44 gets the low byte of dataIndex and 0x45
                // the next.
                byte[] dataIndexB = BitConverter.GetBytes(dataIndex);
                datas[0x44] = dataIndexB[0];
                datas[0x45] = dataIndexB[1];
            }

            CommandSetting commandSetting = new CommandSetting(0x0B, datas);
            // No reply is awaited, so this call does not report whether the device accepted the
            // packet.
            commandSetting.SetNeedReplyWaiting(false); // 受信予約不要
            dataLinksMain.SendReceive(commandSetting);
        }

        /// <summary>
        /// 指定データの転送要求(C8)
        /// </summary>
        /// <param name="packetNumber">パケットシーケンス</param>
        /// <param name="transferPacketNumber">該当データPacket(packetNumber)</param>
        public void SendTransferStart(byte packetNumber, byte transferPacketNumber)
        {
            // Request code 0x03 comes with the packet number being referenced; receivedTransferEnd
            // matches byte 2 of the transfer-end reply against that referenced number.
            CommandSetting commandSetting = new CommandSetting(0x0B, new byte[] { packetNumber, 0x03, transferPacketNumber });

            commandSetting.SetNeedReplyWaiting(false); // 受信予約不要
            dataLinksMain.SendReceive(commandSetting);
        }


        /// <summary>
        /// データリンク通信状態
        /// </summary>
        /// <returns>生存状態</returns>
        public bool IsConnected()
        {
            return dataLinksMain.IsConnected;
        }

        /// <summary>
        /// WriteAddress取得
        /// </summary>
        /// <param name="dataIndex">書き込むデータのIndex</param>
        /// <returns>DCAS2i向けWriteAddress</returns>
        public int GetwriteAddress(int dataIndex)
        {
            byte[] indexArray = BitConverter.GetBytes(dataIndex);
            int address = 0;
            // The second branch is taken when dataIndex is at least 256. Because 1024*64 equals
            // 0x10000, both formulas give dataIndex*64 + 0x4000. Example: 2 gives 0x4080, and 1024
            // gives 0x14000 either way.
            if (indexArray.Length > 1 && indexArray[1] > 0)
            {
                address = (dataIndex - 1024) * 64 + 0x00010000 + 0x00004000;
            }
            else
            {
                address = dataIndex * 64 + 0x00004000;
            }
            return address;
        }

        /// <summary>
        /// 指定アドレス値のPageNo
        /// </summary>
        /// <param name="writeAddress">DCAS2i向けWriteAddress</param>
        /// <returns>PageNo(0 or 1)</returns>
        public int GetPageNo(int writeAddress)
        {
            int pageNo;
            // Example: 0x13FFF gives page 0, and 0x14000 (81920) gives page 1.
            if (writeAddress < PAGE_SIZE)
                pageNo = 0;
            else
                pageNo = 1;

            return pageNo;
        }


        /// <summary>
        /// ページ変更要求送信
        /// </summary>
        /// <param name="pageNo">ページ番号</param>
        public CommunicationResult SendWritePage(byte pageNo)
        {
            byte controlInfo = dataLinksMain.InstanceFirmware.CreateControlInfo(true, false);

            // 01:ACK応答であることを確認してリターン 02:NON-ACK(Device情報) 03:ACK 04:NAK
            int responseIndex = 0x00;

            // The command is 0x0A followed by the page number and two zero bytes.
            byte[] data = new byte[] { 0x0A, pageNo, 0x00, 0x00 };

            CommandSetting commandSetting = new CommandSetting(controlInfo, data)
                .AllowAnyResponseControlInfo()  // 相手の応答に任せる
                .SetTimeout(1200)             //1.2sec。デジコン1回分の応答時間が約1.2秒かかっているため、少し長めに
                .SetMaxRetryCount(5)            // リトライ回数5回
                .SetReplyDataChecker((d, replyData) =>
                {
                    // ACK応答であることを確認してリターン
                    return replyData != null && responseIndex < replyData.Length && (replyData[responseIndex] == 0x31);
                })
                .SetIsSendWindowMessageOnDeviceCommunicationError(true);

            // The checker counts a reply as good only when its first byte is 0x31.
            CommandReply reply = dataLinksMain.SendReceive(commandSetting);
            return reply.Result;
        }

    }
}
