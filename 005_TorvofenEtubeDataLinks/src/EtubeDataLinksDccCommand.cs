/*
 * Builds DCC unit commands with UnitCommandSetting.Make, sends them through
 * EtubeDataLinksUnitCommand, and turns the replies into results, firmware versions, slot lists,
 * unit specs or Unit objects. The link-mode methods put the connected unit into PC link mode or
 * take it out, and log the outcome for the slot. The version methods unpack bytes from packed
 * replies. GetUnitSpec narrows a spec through up to four successive queries and falls back to
 * placeholder specs by category; GetUnit builds a Unit from that spec, then fills in its version,
 * required app version and status. Shared state is read from EtubeDataLinksMain.Instance and
 * UnitManager, and UnitManager.IsBatteryExists is written here; Thread.Sleep sets the timing
 * between steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;
using Commons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// PC外付けモードならではの処理
    /// </summary>
    public static class EtubeDataLinksDccCommand
    {
        #region Public Methods

        /// <summary>
        /// ファームウェア書換え中状態の変更
        /// </summary>
        /// <param name="slotNo"></param>
        /// <returns></returns>
        public static bool SetUpdateState(byte slotNo, bool needProtocolSetting, int recieveTimeout)
        {
            // When needProtocolSetting is false, the protocol mode is left unchanged and the
            // caller must already have set it. When true, drop-down mode is set using the
            // master/slave division of the current data link before the command goes out.
            if (needProtocolSetting)
            {
                // PC選択時に切り替えているが、Dropdown時は切り替わっていない可能性があるため
                // プロトコルを切り替える 20131024
                EtubeDataLinksPce.SetProtocolMode(EtubeDataLinksPce.PceProtocolMode.DropDownMode, EtubeDataLinksMain.Instance.dataLink.MasterSlaveDiv);
            }
            // The single parameter byte is the Updating state. The receive timeout comes from the
            // caller and up to five retries are allowed. Only Success makes the method return
            // true; every other CommunicationResult collapses to false.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo
            , (byte)UnitCommandDefine.DCC_Addr.CC
            , (byte)UnitCommandDefine.CC_Cmd.PCA_UPDATE_SET
            , new byte[] { (byte)UnitCommandDefine.UpdateState.Updating }
            ).SetCommandName("PCA_UPDATE_SET").SetTimeout(recieveTimeout).SetMaxRetryCount(5);
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            return reply.Result == CommunicationResult.Success;
        }

        /// <summary>
        /// DCCコマンド 接続モードへの変更
        /// <para>syokika()</para>
        /// </summary>
        /// <param name="pcConnectMode">接続モード
        /// <para>0x00:OFF、0x01:ON、0x02:設定中、0x03:設定中解除</para>
        /// </param>
        /// <param name="slotNo">通信対象のスロット番号</param>
        public static CommunicationResult SendChangePCLinkMode(byte pcConnectMode, byte slotNo)
        {
            // Parameter layout is the mode byte, the PC application's own slot number, then two
            // zero padding bytes. The START and STOP sequences below use the same layout.
            byte[] parameter = new byte[] { pcConnectMode, EtubeDataLinksMain.Instance.PCAppliSlotNo, 0x00, 0x00 };
            // No timeout or retry count is set here, so this send runs with the defaults that Make
            // provides.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo
            , (byte)UnitCommandDefine.DCC_Addr.CC
            , (byte)UnitCommandDefine.CC_Cmd.PCA_COM_MODE_SET
            , parameter
            ).SetCommandName("PCA_COM_MODE_SET");
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
            // The name is used only in the log line. Codes outside 0x00–0x03 are logged as their
            // decimal value, so 0x05 appears as "5".
            string pcConnectModeName = string.Empty;
            switch (pcConnectMode)
            {
                case 0x00:
                    pcConnectModeName = "OFF";
                    break;
                case 0x01:
                    pcConnectModeName = "ON";
                    break;
                case 0x02:
                    pcConnectModeName = "WAIT";
                    break;
                case 0x03:
                    pcConnectModeName = "DISWAIT";
                    break;
                default:
                    pcConnectModeName = pcConnectMode.ToString();
                    break;
            }
            // Only success or failure is logged, but the raw result is returned so the caller can
            // tell failure kinds apart.
            EtubeDataLinksLog.CommunicationLog(slotNo, string.Format("Change PC link mode to {0} ... {1}", pcConnectModeName, EtubeDataLinksMain.MakeResultText(reply.Result == CommunicationResult.Success)));
            return reply.Result;
        }

        /// <summary>
        /// DCCコマンド 接続モードへの変更
        /// <para>STARTのシーケンスコマンド</para>
        /// </summary>
        public static bool SendSetPCLinkModeStart(byte slotNo)
        {
            // counter limits the do/while to three passes: after pass one, 0 < 2 continues; after
            // pass two, 1 < 2 continues; after pass three, 2 < 2 stops the loop.
            bool result = false;
            int counter = 0;

            // セキュアコード
            byte[,] addrCmdArray = new byte[,] {
                { 0x00, 0x00 },
                { 0x00, 0x00 },
                { 0x00, 0x00 },
                { 0x00, 0x00 },
                { 0x00, 0x00 }
            };

            // The first byte 0x01 is the ON code from the mode table documented on
            // SendChangePCLinkMode. The second byte is the PC application's slot.
            byte[] toAppParameter = new byte[]{ (byte)0x01
            , EtubeDataLinksMain.Instance.PCAppliSlotNo
            , (byte)0x00
            , (byte)0x00
            };

            // Each pass repeats the whole sequence: the mode-set frame, a wake-up wait, five
            // secure-code frames, and then a single wait for one reply.
            do
            {
                result = false;
                // 外付けComomConnectモード設定コマンド送信
                EtubeDataLinksUnitCommand.SendUnitCommandData((byte)UnitCommandDefine.DCC_Addr.CC, (byte)UnitCommandDefine.CC_Cmd.PCA_COM_MODE_SET, toAppParameter, slotNo);
                // SendUnitCommandData does not wait for a reply here. The only reply checked in
                // this sequence is awaited after the secure-code frames.
                EtubeDataLinksLog.SendCommandLog((int)slotNo, "PCA_COM_MODE_SET");

                //待ち時間が必要(Wake up)
                if (UnitManager.IsBatteryExists)
                {
                    // GBに暗黙の遅延をいれる
                    System.Threading.Thread.Sleep(1000);
                }
                else
                {
                    // The wait before the secure-code frames is 1000 ms when the battery flag is
                    // set and 300 ms otherwise. GetUnit is one place where that flag is set.
                    System.Threading.Thread.Sleep(300);
                }

                // セキュアコード送信コマンド送信
                for (int i = 0; i < 5; i++)
                {
                    // There is a 100 ms gap between consecutive secure-code frames. No gap is
                    // added before the first frame, because it already follows the wake-up wait.
                    if (i != 0)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    // Each row of addrCmdArray is sent with its two columns swapped (column 1
                    // first, then column 0), followed by two zero bytes.
                    byte[] secureCodeData = new byte[]
                    {
                    addrCmdArray[i, 1]
                  , addrCmdArray[i, 0]
                  , 0x00
                  , 0x00
                    };
                    // All five frames use the PCA_SECURE_CODE_SET command. None of them is checked
                    // for a reply on its own.
                    EtubeDataLinksUnitCommand.SendUnitCommandData((byte)UnitCommandDefine.DCC_Addr.CC, (byte)UnitCommandDefine.CC_Cmd.PCA_SECURE_CODE_SET, secureCodeData, slotNo);
                    EtubeDataLinksLog.SendCommandLog((int)slotNo, "PCA_SECURE_CODE_SET");
                }
                // セキュアコード送信指示の応答待ち
                AbsSerialDataReceivedEventArgs args = EtubeDataLinksMain.Instance.WaitUnitCommand((byte)UnitCommandDefine.DCC_Addr.CC
                                                            , (byte)UnitCommandDefine.CC_Cmd.PCA_TUNE_CP_GET);
                // A pass succeeds only if a reply arrives with Success and at least two data
                // bytes, and its second byte equals the PCA_TUNE_CP_GET code. A null reply, a
                // failed reply or a short frame leaves result false and starts another pass.
                if (args != null
                    && args.Result == SerialDataReceivedResult.Success
                    && args.ReceiveData != null
                    && 1 < args.ReceiveData.Length
                    && args.ReceiveData[1] == (byte)UnitCommandDefine.CC_Cmd.PCA_TUNE_CP_GET)
                {
                    // A normal response is logged each time a pass succeeds, and result turns
                    // true, which ends the loop.
                    EtubeDataLinksLog.ReceiveNormalResponseLog((int)slotNo, "PCA_SECURE_CODE_SET");
                    result = true;
                }
            } while (!result && counter++ < 2);

            // This line is logged once, after the last pass, whatever the outcome.
            EtubeDataLinksLog.CommunicationLog(slotNo, "Change PC link mode to START ... " + EtubeDataLinksMain.MakeResultText(result));
            return result;
        }

        /// <summary>
        /// DCCコマンド 接続モードへの変更
        /// <para>STOP、WAITのシーケンスコマンド</para>
        /// </summary>
        /// <param name="pcConnectMode">接続モード
        /// <para>0x00:OFF、0x01:ON、0x02:設定中、0x03:設定中解除</para>
        /// </param>
        /// <param name="slotNo">通信対象のスロット番号</param>
        /// <remarks>Changed the specification of sending to a target for connection mode change command. 2013/02/07</remarks>
        public static CommunicationResult SendSetPCLinkModeStop(byte pcConnectMode, byte slotNo)
        {
            // The result starts as SendFailed. If SetTargetAddress fails on all three tries, no
            // command is sent and SendFailed is returned.
            CommunicationResult result = CommunicationResult.SendFailed;
            byte[] parameter = new byte[] { pcConnectMode, EtubeDataLinksMain.Instance.PCAppliSlotNo, 0x00, 0x00 };
            // The setting itself allows a 300 ms timeout and no retries. Retrying is done by the
            // loop below, which also sets the target address again before each send.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo
                  , (byte)UnitCommandDefine.DCC_Addr.CC
                  , (byte)UnitCommandDefine.CC_Cmd.PCA_COM_MODE_SET
                  , parameter
                  ).SetCommandName("PCA_COM_MODE_SET").SetTimeout(300).SetMaxRetryCount(0);

            // Up to three tries. The loop stops on any result other than BlockSendFailed,
            // including other failures; only BlockSendFailed or a failed target-address call leads
            // to another try.
            for (int i = 0; i < 3; i++)
            {
                if (EtubeDataLinksPce.SetTargetAddress(slotNo, false) == CommunicationResult.Success)
                {
                    UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
                    result = reply.Result;
                    if (result != CommunicationResult.BlockSendFailed)
                    {
                        break;
                    }
                }
            }

            // Only OFF and DISWAIT get a name. For any other mode value, the name stays empty in
            // the log line.
            string pcConnectModeName = string.Empty;
            switch (pcConnectMode)
            {
                case 0x00:
                    pcConnectModeName = "OFF";
                    break;
                case 0x03:
                    pcConnectModeName = "DISWAIT";
                    break;
            }
            // This log uses literal "Success"/"Fail" text rather than MakeResultText.
            EtubeDataLinksLog.CommunicationLog(slotNo, string.Format("Change PC link mode to {0} ... {1}", pcConnectModeName, result == CommunicationResult.Success ? "Success" : "Fail"));
            return result;
        }

        /// <summary>
        /// 指定したスロットにある部品のファームウェアバージョンを取得します。
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <returns>ファームウェアバージョン</returns>
        public static EtubeTuple<CommunicationResult, FirmwareVersion> GetUnitFWVersion(byte slotNo)
        {
            // version stays null unless the reply is Success, so callers get null on every failure
            // path that does not throw.
            FirmwareVersion version = null;
            byte[] parameter = new byte[] { 0x00 };
            // The query goes to the SC address with one zero parameter and expects three reply
            // parameter bytes.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo
            , (byte)UnitCommandDefine.DCC_Addr.SC
            , (byte)UnitCommandDefine.SC_Cmd.UNIT_FW_VER_GET
            , parameter
            ).SetCommandName("UNIT_FW_VER_GET").SetReplyParamLength(3);
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
            if (reply.Result == CommunicationResult.Success)
            {
                // The first reply byte packs Major in its high nibble and Minor in its low nibble.
                // For example, reply bytes 0x21, 0x05, 0x03 give Major 2, Minor 1, SubMinor 5,
                // Revision 3.
                version = new FirmwareVersion()
                {
                    Major = (byte)((reply.Parameters[0] & 0xF0) >> 4),
                    Minor = (byte)(reply.Parameters[0] & 0x0F),
                    SubMinor = reply.Parameters[1],
                    Revision = reply.Parameters[2],
                };
            }
            else if (reply.Result == CommunicationResult.OtherErrorResponse)
            {
                // For OtherErrorResponse with at least one parameter, the first byte is mapped to
                // an error code. Three codes raise FirmwareVersionException with the matching flag
                // set. Any other code, or an empty parameter array, falls through and returns
                // OtherErrorResponse with a null version.
                if (0 < reply.Parameters.Length)
                {
                    switch (UnitCommandDefine.GetErrCode(reply.Parameters[0]))
                    {
                        case UnitCommandDefine.ErrCode.MICROCOMPUTER_VERSION_ERROR:
                            throw new FirmwareVersionException() { IsFirmwareVersionDisagreement = true };
                        case UnitCommandDefine.ErrCode.DOWNLOAD_MODE_ERROR:
                            throw new FirmwareVersionException() { AreAnyMicomPoweredOff = true };
                        case UnitCommandDefine.ErrCode.PARAM_ERROR:
                            throw new FirmwareVersionException() { IsNoData = true };
                    }
                }
            }
            // GetUnit relies on this split: ordinary failures come back as a result, while the
            // three mapped error codes arrive as exceptions.
            return EtubeTuple.Create<CommunicationResult, FirmwareVersion>(reply.Result, version);
        }

        /// <summary>
        /// 指定したスロットにある無線チップのファームウェアバージョンを取得します。
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="fileType">ファイルタイプ</param>
        /// <returns>無線チップのファームウェアバージョン</returns>
        public static EtubeTuple<CommunicationResult, FirmwareVersion, string> GetWirelessChipFWVersion(byte slotNo, DfuFileType fileType)
        {
            // Delegates with isBoot false.
            return GetWirelessChipFWVersion(slotNo, fileType, false);
        }

        public static EtubeTuple<CommunicationResult, FirmwareVersion, string> GetWirelessChipFWVersion(byte slotNo, DfuFileType fileType, bool isBoot)
        {
            // The item byte selects what to read. BIN files ask for item 0x00, or 0x04 when isBoot
            // is true; every other file type asks for 0x02, and isBoot is ignored.
            byte[] itemNo = fileType == DfuFileType.BIN ? new byte[] { isBoot ? (byte)0x04 : (byte)0x00 } : new byte[] { 0x02 };
            EtubeTuple<CommunicationResult, FirmwareVersion, byte[]> info = GetFWVersion(slotNo, itemNo);

            // The ID bytes from GetFWVersion are dropped. This overload always returns an empty
            // string as its third item.
            return new EtubeTuple<CommunicationResult, FirmwareVersion, string>(
                info.Item1,
                info.Item2,
                string.Empty);
        }

        public static EtubeTuple<CommunicationResult, FirmwareVersion, string> GetWirelessChipFWIdSD(byte slotNo)
        {
            // Zero stands for "no ID". It is also what stays if the query fails, because the ID
            // bytes are only filled on success.
            short value = (byte)0x00;
            EtubeTuple<CommunicationResult, FirmwareVersion, byte[]> info = GetWirelessChipFWIdSdByte(slotNo);

            if (info.Item1 == CommunicationResult.Success)
            {
                // BitConverter reads the two ID bytes in machine byte order. On a little-endian
                // machine, bytes 0x34, 0x12 give 0x1234, which is 4660.
                value = BitConverter.ToInt16(info.Item3, 0);
            }

            // An ID of zero yields an empty string; any other value is written as signed decimal
            // text. For example, bytes 0xFF, 0xFF give "-1".
            return new EtubeTuple<CommunicationResult, FirmwareVersion, string>(
                info.Item1,
                info.Item2,
                value != (byte)0x00 ? value.ToString() : string.Empty);
        }

        /// <summary>
        /// 指定したスロットにある無線チップのID情報を取得します。
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <returns>無線チップのID情報（バイト配列）</returns>
        public static EtubeTuple<CommunicationResult, FirmwareVersion, byte[]> GetWirelessChipFWIdSdByte(byte slotNo)
        {
            // Delegates with isBoot false.
            return GetWirelessChipFWIdSdByte(slotNo, false);
        }

        public static EtubeTuple<CommunicationResult, FirmwareVersion, byte[]> GetWirelessChipFWIdSdByte(byte slotNo, bool isBoot)
        {
            // Item 0x01 asks for the normal ID and 0x05 for the boot ID. These are the two items
            // that GetFWVersion treats as ID requests rather than version requests.
            return GetFWVersion(slotNo, new byte[] { isBoot ? (byte)0x05 : (byte)0x01 });
        }

        public static EtubeTuple<CommunicationResult, FirmwareVersion, byte[]> GetFWVersion(byte slotNo, byte[] itemNo)
        {
            // version stays null for ID requests and failures. idData is always returned as a
            // two-byte array, left at zeros unless an ID reply succeeds.
            FirmwareVersion version = null;

            byte[] idData = new byte[2];

            // The query goes to the LT address with no retries in the setting and expects four
            // reply parameter bytes.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo
                  , (byte)UnitCommandDefine.DCC_Addr.LT
                  , (byte)UnitCommandDefine.LT_Cmd.DCC_CMD_RF_FWVER_GET_C
                  , itemNo
                  ).SetCommandName("DCC_CMD_RF_FWVER_GET_C").SetReplyParamLength(4).SetMaxRetryCount(0);
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            // After a first failure, up to five more sends follow, each preceded by a 1 s sleep
            // and an application-log entry. The worst case is six sends and about 5 s of sleeping;
            // the loop stops at the first success.
            if (reply.Result != CommunicationResult.Success)
            {
                //2013/12/19 Retry 処理追加(DU-E6010 SW-M9050-L)
                for (int i = 0; i < 5; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                    Log.ApplicationLog("DCC_CMD_RF_FWVER_GET_C Retry " + (i + 1));
                    reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
                    if (reply.Result == CommunicationResult.Success) break;
                }
            }
            if (reply.Result == CommunicationResult.Success)
            {
                // 持ってる FW が ID で書かれてる場合
                if (itemNo[0] == 0x01 || itemNo[0] == 0x05)
                {
                    idData[0] = reply.Parameters[0];
                    idData[1] = reply.Parameters[1];
                }
                else
                {
                    // This uses the same nibble packing as GetUnitFWVersion: bytes 0x12, 0x00,
                    // 0x07 give 1.2.0.7. The fourth reply byte is not read.
                    version = new FirmwareVersion()
                    {
                        Major = (byte)((reply.Parameters[0] & 0xF0) >> 4),
                        Minor = (byte)(reply.Parameters[0] & 0x0F),
                        SubMinor = reply.Parameters[1],
                        Revision = reply.Parameters[2],
                    };
                    // A reply that decodes to version integer 0 is replaced by
                    // FirmwareVersion.Invalid, so callers can test IsInvalid instead of checking
                    // for zero.
                    if (version.ToInteger() == 0)
                        version = FirmwareVersion.Invalid;
                }
            }

            return EtubeTuple.Create<CommunicationResult, FirmwareVersion, byte[]>(
                reply.Result,
                version,
                idData);
        }

        /// <summary>
        /// 部品が接続されているスロット番号を取得します。
        /// </summary>
        /// <returns>通信結果</returns>
        public static CommunicationResult GetUnitConnectedSlotNo(out IEnumerable<byte> slots)
        {
            // slots starts empty, so callers get an empty sequence when the query fails.
            slots = Enumerable.Empty<byte>();

            //ロングテール部品用の待ち
            System.Threading.Thread.Sleep(1500);

            // Before this point, a 1500 ms sleep runs unconditionally on every call, so the method
            // always blocks at least that long.
            byte[] parameter = new byte[] { 0x00 };
            // The query is sent with NO_TARGET_SLOT and expects six reply bytes. Only bytes 2 to 5
            // are read, as a slot bitmap.
            UnitCommandSetting setting = UnitCommandSetting.Make(EtubeDataLinksUnitCommand.NO_TARGET_SLOT
            , (byte)UnitCommandDefine.DCC_Addr.SC
            , (byte)UnitCommandDefine.SC_Cmd.UNIT_SLOT_NO_GET
            , parameter
            ).SetReplyParamLength(6).SetCommandName("UNIT_SLOT_NO_GET");
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                var array = new List<byte>();
                byte checkCount = 0;
                // The masks run from the least significant bit to the most significant bit.
                byte[] checkKeta = new byte[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };

                // Bytes 2–5 form a 32-bit bitmap in which bit j of byte i marks slot (i−2)·8+j.
                // checkCount advances on every bit, set or not, so slots come out in ascending
                // order from 0 to 31. For example, Parameters[2]=0x05 and Parameters[3]=0x01 give
                // slots 0, 2 and 8.
                for (int i = 2; i < 6; i++)
                {
                    for (int j = 0; j < checkKeta.Length; j++)
                    {
                        byte checkData = (byte)(reply.Parameters[i] & checkKeta[j]);
                        if (checkData == checkKeta[j])
                        {
                            array.Add(checkCount);
                        }
                        checkCount++;
                    }
                }
                slots = array;
            }

            // The list is logged only when a PC interface unit exists. The interface's own slot is
            // shown in parentheses, e.g. "[0, (3), 5]".
            if (UnitManager.PcInterfaceInfo.IsExist)
            {
                var slotNos = slots.Select(b => b != UnitManager.PcInterfaceInfo.Unit.SlotNo ? b.ToString() : string.Format("({0})", b));
                Log.ApplicationLog(string.Format("Received slot numbers: [{0}]", string.Join(", ", slotNos.ToArray())));
            }
            

            return reply.Result;
        }

        public static UnitSpec GetUnitSpec(byte slotNo)
        {
            // Uses a default timeout of 3000 ms for each query.
            return GetUnitSpec(slotNo, 3000);
        }

        public static UnitSpec GetUnitSpec(byte slotNo, int timeout)
        {
            //UnitDataから一意のUnitSpecを戻り値として返却
            UnitSpec specA = null;

            // Stage one asks for the stock number, whose two reply bytes (series and unit number)
            // select the base spec.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo
                  , (byte)UnitCommandDefine.DCC_Addr.SC
                  , (byte)UnitCommandDefine.SC_Cmd.UNIT_STOCK_NO_GET
                  , new byte[] { 0x00 }
                  ).SetCommandName("UNIT_STOCK_NO_GET").SetTimeout(timeout).SetReplyParamLength(2);
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
            // seriesNo stays 0 when stage one fails. Stage four needs a value of at least 12, so
            // it cannot run in that case.
            byte seriesNo = 0x00;
            byte unitNo = 0x00;
            if (reply.Result == CommunicationResult.Success)
            {
                seriesNo = reply.Parameters[0];
                unitNo = reply.Parameters[1];

                //シリーズ番号、ユニット番号から、UnitSpecを取得(部品情報公開覚書)
                specA = Unit.GetUnitSpec(seriesNo, unitNo);
            }
            // specA2ndTry keeps the stage-one spec, so the category fallback below can still use
            // its category and unit number after later stages fail.
            UnitSpec specA2ndTry = specA;
            // Stage two runs only when the base spec has a PartNo. ST and SW categories are asked
            // at the ST address, all others at the PCA address; both expect a one-byte part
            // number.
            if (specA != null && specA.PartNo != null)
            {
                if (specA.Category.In(UnitCategory.ST, UnitCategory.SW))
                {
                    setting = UnitCommandSetting.Make(slotNo
                        , (byte)UnitCommandDefine.DCC_Addr.ST
                        , (byte)UnitCommandDefine.ST_Cmd.ST_PART_GET
                        , new byte[] { 0x00 }
                        ).SetCommandName("ST_PART_GET").SetTimeout(timeout).SetReplyParamLength(1);
                    reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
                }
                else
                {
                    setting = UnitCommandSetting.Make(slotNo
                        , (byte)UnitCommandDefine.DCC_Addr.PCA
                        , (byte)UnitCommandDefine.PCA_Cmd.PCA_PART_GET
                        , new byte[] { 0x00 }
                        ).SetCommandName("PCA_PART_GET").SetTimeout(timeout).SetReplyParamLength(1);
                    reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
                }

                if (reply.Result == CommunicationResult.Success)
                {
                    // On success the spec is looked up again with the part number added. On
                    // failure specA becomes null, which hands the case to the category fallback.
                    byte partNo = reply.Parameters[0];
                    //システム情報を取得したので部品情報を更新
                    specA = Unit.GetUnitSpec(specA.SeriesNo, specA.UnitNo, partNo);
                }
                else
                {
                    specA = null;
                }
            }

            // switchtypeを取得して特定できた場合に更新 20121207 ここから
            if (specA != null && specA.SwitchType != null)
            {
                var switchTypeRes = GetSwitchType(slotNo);

                if (switchTypeRes.Item1 == CommunicationResult.Success)
                {
                    specA = Unit.GetUnitSpecBySwitchType(specA.SeriesNo, specA.UnitNo, specA.PartNo, switchTypeRes.Item2);
                }
                else
                {
                    // If the switch type cannot be read, four model names map to a fixed spec
                    // taken from their unit class, and four more keep the current spec. Any other
                    // model sets specA to null.
                    switch (specA.ModelNo)
                    {
                        case "SW-M8050-L for Assist":
                            specA = Unit.GetUnitSpec(SwM8050LUnit.Spec.ModelNo);
                            break;
                        case "SW-M9050-L for Assist":
                            specA = Unit.GetUnitSpec(SwM9050LUnit.Spec.ModelNo);
                            break;
                        case "SW-E8000-L for Shift":
                            specA = Unit.GetUnitSpec(SwE8000LUnit.Spec.ModelNo);
                            break;
                        case "SW-E6010-L for Shift":
                            specA = Unit.GetUnitSpec(SwE6010LUnit.Spec.ModelNo);
                            break;
                        case "SW-M9050-L for Shift":
                        case "SW-M8050-L for Shift":
                        case "SW-E8000-L for Assist":
                        case "SW-E6010-L for Assist":
                            break;
                        default:
                            specA = null;
                            break;
                    }
                }
            }
            // switchtypeを取得して特定できた場合に更新 20121207 ここまで
            if (specA2ndTry != null && (specA == null || specA == UnknownUnit.Spec))
            {
                switch (specA2ndTry.Category)
                {
                    case UnitCategory.EW:
                    case UnitCategory.SC:
                        specA = UnknownUnitJunction.Spec;
                        break;
                    case UnitCategory.RD:
                    case UnitCategory.CJ:
                        specA = UnknownUnitRearShifting.Spec;
                        break;
                    case UnitCategory.FSUS:
                        specA = UnknownUnitFrontForkSUS.Spec;
                        break;
                    case UnitCategory.RSUS:
                        specA = UnknownUnitRearShockSUS.Spec;
                        break;
                    case UnitCategory.SUSSW:
                        specA = UnknownUnitControlSwitchSUS.Spec;
                        break;
                    case UnitCategory.ST:
                    case UnitCategory.SW:
                        specA = UnknownUnitStSw.Spec;
                        break;
                    case UnitCategory.EWW:
                        specA = UnknownUnitEww.Spec;
                        break;
                    default:
                        specA = UnknownUnit.Spec;
                        break;
                }
                // The placeholder gets the stage-one category and unit number. GetUnit relies on
                // that category to build a Unit when the model number contains UnknownUnit's model
                // number.
                specA.Category = specA2ndTry.Category;
                specA.UnitNo = specA2ndTry.UnitNo;
            }

            // for Technica 2013.02.01
            if (specA != null && specA.ModelDiscriminationParams != null && 12 <= seriesNo)
            {
                setting = UnitCommandSetting.Make(slotNo
                   , (byte)UnitCommandDefine.DCC_Addr.MD
                   , (byte)UnitCommandDefine.MD_Cmd.PU_MD_MODEL_GET
                   , new byte[] { 0x00 }
                   ).SetCommandName("PU_MD_MODEL_GET").SetTimeout(timeout).SetReplyParamLength(7);
                reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
                if (reply.Result == CommunicationResult.Success)
                {
                    specA = Unit.GetUnitSpecByModelDiscriminationParams(specA.SeriesNo, specA.UnitNo, reply.Parameters);
                    return specA;
                }
                else
                {
                    // If stage four fails, the result is UnknownUnitMaster.Spec carrying the
                    // current category and unit number, rather than null.
                    var detectedSpec = UnknownUnitMaster.Spec;
                    detectedSpec.Category = specA.Category;
                    detectedSpec.UnitNo = specA.UnitNo;
                    return detectedSpec;
                }
            }

            return specA;
        }

        public static Unit GetUnit(byte slotNo)
        {
            // connectUnit stays null only if Unit.From returns null.
            Unit connectUnit = null;

            try
            {
                // 2013-02-28 部品情報公開覚書番号を取得
                UnitSpec unitSpec = GetUnitSpec(slotNo);

                // 2013-02-28 部品情報公開覚書番号が特定できなかった場合、特定不可とする
                if (unitSpec == null)
                {
                    // An unrecognised slot still yields a Unit, built from UnresponsiveUnit.Spec,
                    // and is logged as recognition failed.
                    unitSpec = UnresponsiveUnit.Spec;
                    EtubeDataLinksLog.CommunicationLog(slotNo, "Recognition failed.");
                }
                // A 100 ms pause separates the recognition queries from the next commands sent to
                // the same slot.
                System.Threading.Thread.Sleep(100);

                // 2013-02-28 部品情報公開覚書番号が不定の場合は部品情報公開覚書番号から部品のインスタンスクラスを生成
                if (unitSpec.ModelNo.Contains(UnknownUnit.Spec.ModelNo) && unitSpec.Category != UnitCategory.Unknown)
                {
                    //specA固有のunitA生成処理
                    connectUnit = Unit.From(slotNo, unitSpec.Category, UnitStatus.Unknown);
                }
                else
                {
                    // Any spec that does not contain the unknown model number, including the
                    // unresponsive one, is built from its model number.
                    connectUnit = Unit.From(slotNo, unitSpec.ModelNo);
                }

                // unitA.Statusの更新
                if (connectUnit != null
                    && !unitSpec.ModelNo.Contains(UnknownUnit.Spec.ModelNo) 
                    && unitSpec != UnknownUnit.Spec 
                    && unitSpec != UnresponsiveUnit.Spec)
                {
                    // isRecognitionFail collects failures from the version read and the
                    // required-app-version load. When it ends up true, the unit is replaced by an
                    // unresponsive one at the end of this block.
                    bool isRecognitionFail = false;
                    // unitA.Versionの更新
                    try
                    {
                        // A non-success result without an exception marks recognition as failed. A
                        // FirmwareVersionException does not set the flag, so the unit goes on with
                        // an Invalid version.
                        var versionRes = GetUnitFWVersion(slotNo);
                        if (versionRes.Item1 != CommunicationResult.Success)
                        {
                            EtubeDataLinksLog.CommunicationLog(slotNo, "Failed to get unit firmware version.");
                            isRecognitionFail = true;
                        }
                        else
                        {
                            connectUnit.Version = versionRes.Item2;
                        }
                    }
                    catch (FirmwareVersionException ex)
                    {
                        // ファームウェアが取得できなかった場合のフラグ更新
                        connectUnit.Version = FirmwareVersion.Invalid;
                        // A version disagreement is only logged here. The flags themselves are
                        // copied onto the unit further down.
                        if (ex.IsFirmwareVersionDisagreement)
                        {
                            Log.CommunicationLog(connectUnit.Name, "Firmware version disagreement detected.");
                        }
                        else if (ex.AreAnyMicomPoweredOff)
                        {
                            // 内蔵マイコンの電源故障は今のところ認識できない 20130426
                            if (UnitManager.IsBatteryExists ||
                                connectUnit.UnitSpec.MinimumBootloaderGenerationNo >= 3)
                            {
                                // A powered-off inner microcomputer is logged only when a battery
                                // is present or the spec's minimum bootloader generation is 3 or
                                // higher; otherwise it is not reported.
                                Log.CommunicationLog(connectUnit.Name, "The inner microcomputer is powered off.");
                            }
                            else
                            {
                                // ブートローダーがアクセスできないため取得処理に戻れないので無視
                            }
                        }

                        // 内蔵マイコンがアクセスできない場合、フラグを更新する 20130117
                        if (connectUnit is MultipleFirmwareUnit)
                        {
                            // For a MultipleFirmwareUnit, the exception's disagreement and
                            // powered-off flags are copied onto the unit while its version is
                            // invalid.
                            if (connectUnit.Version.IsInvalid)
                            {
                                var multiUnit = connectUnit as MultipleFirmwareUnit;
                                multiUnit.IsFirmwareVersionDisagreement = ex.IsFirmwareVersionDisagreement;
                                multiUnit.AreAnyMicomPoweredOff = ex.AreAnyMicomPoweredOff;
                            }
                        }

                        // 内蔵マイコンがアクセスできない場合、フラグを更新する 20130129
                        if (connectUnit is FcR9100PUnit)
                        {
                            // For an FcR9100PUnit, the exception's disagreement and no-data flags
                            // are copied instead.
                            var fcR9100PUnit = connectUnit as FcR9100PUnit;
                            fcR9100PUnit.IsFirmwareVersionDisagreement = ex.IsFirmwareVersionDisagreement;
                            fcR9100PUnit.IsNoData = ex.IsNoData;
                        }
                    }

                    // The steps below run only when the version read did not fail without an
                    // exception.
                    if (!isRecognitionFail)
                    {
                        // 無線チップFWバージョンの取得
                        if (connectUnit is MultipleFirmwareWirelessChipUnit)
                        {
                            var wireless = connectUnit as MultipleFirmwareWirelessChipUnit;
                            // Units with a wireless chip also read that chip's version at this
                            // point.
                            wireless.GetNrfChipVersion();
                        }

                        // DF-E8010対応
                        FirmwareVersion ddVersion = null;
                        // For DU-category units with a missing or invalid version, a second
                        // version is read through FirmwareFileUtil. It is kept only if it is at
                        // least RequiredAppVersionSupportVersion.
                        if ((connectUnit.Version == null || connectUnit.Version.IsInvalid) && connectUnit.UnitSpec.Category == UnitCategory.DU)
                        {
                            var ddVersionRes = FirmwareFileUtil.GetDcasFirmwareVersion(connectUnit.SlotNo);
                            if(ddVersionRes != null && 
                                ddVersionRes.Item2 != null && 
                                FirmwareFile.RequiredAppVersionSupportVersion.ToInteger() <= ddVersionRes.Item2.ToInteger())
                            {
                                ddVersion = ddVersionRes.Item2;
                            }
                        }

                        // The required app version is loaded when the unit's own valid version
                        // reaches the support threshold, or when the second version was kept.
                        // Below the threshold nothing is loaded and nothing fails.
                        if (
                            ((connectUnit.Version != null && !connectUnit.Version.IsInvalid) && FirmwareFile.RequiredAppVersionSupportVersion.ToInteger() <= connectUnit.Version.ToInteger()) || ddVersion != null 
                            )
                        {
                            // When the second version was kept, it is passed to the loading
                            // overload; otherwise the unit loads from its own version.
                            var res = ddVersion == null ? connectUnit.LoadRequiredAppVersion() : connectUnit.LoadRequiredAppVersion(ddVersion);
                            if (!res)
                            {
                                EtubeDataLinksLog.CommunicationLog(slotNo, "Failed to get support app version.");
                                isRecognitionFail = true;
                            }
                        }

                        if (!isRecognitionFail)
                        {
                            // Reached only when every step succeeded. It logs the model number and
                            // version.
                            EtubeDataLinksLog.CommunicationLog(slotNo, string.Format("Get unit info data (model_no = {0}, firmware_version = {1})", connectUnit.UnitSpec.ModelNo, connectUnit.Version));

                            // 鉛蓄電池の存在確認 2013/09/20
                            if (UnitManager.PcInterfaceInfo.IsSmBcr2)
                            {
                                // The battery check runs only on an SmBcr2 interface and only for
                                // a master spec. IsBatteryExists becomes true only when the
                                // voltage read succeeds and the level is above 0; otherwise it
                                // becomes false. This flag changes the wait times in
                                // SendSetPCLinkModeStart.
                                if (unitSpec.IsMaster)
                                {
                                    // 鉛蓄電池の存在確認がマスターのみ想定のため 20130909
                                    var reply = SmBmr1Unit.GetVoltageLevel(slotNo);
                                    UnitManager.IsBatteryExists = reply.Item1 && 0 < reply.Item2;
                                }
                            }
                            // The unit's special process receives a battery flag, taken from its
                            // model number, and a version integer.
                            if (connectUnit.SpecialProcessOfGetUnit != null)
                            {
                                // isBattery is true for one model, false for three others, and
                                // null for all other models.
                                bool? isBattery = null;
                                switch (connectUnit.UnitSpec.ModelNo)
                                {
                                    case "DU-E6000":
                                        isBattery = true;
                                        break;
                                    case "DU-E6001":
                                    case "DU-E6010":
                                    case "DU-E6050":
                                        isBattery = false;
                                        break;
                                    default:
                                        break;
                                }

                                // A valid own version passes its integer. An invalid own version
                                // with a kept second version passes the second version's integer,
                                // except for the battery model when that version is below
                                // RequiredFirmwareVersion_DuE6000_BatteryType, which passes the
                                // invalid version's integer. Without either, 0 is passed.
                                int ddVersionInt = 0;
                                if(connectUnit.Version.IsInvalid && ddVersion!=null && isBattery != null && isBattery == true && ddVersion.ToInteger() < CompatibilityConfig.RequiredFirmwareVersion_DuE6000_BatteryType.ToInteger())
                                {
                                    ddVersionInt = connectUnit.Version.ToInteger();
                                }
                                else if(!connectUnit.Version.IsInvalid)
                                {
                                    ddVersionInt = connectUnit.Version.ToInteger();
                                }
                                else
                                {
                                    if (ddVersion != null)
                                    {
                                        ddVersionInt = ddVersion.ToInteger();
                                    }
                                }

                                connectUnit.SpecialProcessOfGetUnit.Invoke(isBattery, ddVersionInt);
                            }

                            // unitA.Statusの更新
                            connectUnit.Status = UnitStatus.Connecting;
                        }
                    }

                    if (isRecognitionFail)
                    {
                        // A failed recognition yields a fresh Unit built from the unresponsive
                        // model number in place of the partly filled one.
                        unitSpec = UnresponsiveUnit.Spec;
                        connectUnit = Unit.From(slotNo, unitSpec.ModelNo);
                    }
                }
            }
            catch (System.Threading.ThreadInterruptedException)
            {
                // ThreadInterruptedException is rethrown as is. No other exception is caught at
                // this level, so every other error also reaches the caller.
                throw;
            }
            return connectUnit;
        }

        /// <summary>
        /// ST-xxxユニットの切替方式を取得する
        /// </summary>
        /// <returns>切替方式
        /// <para>1：リミット切替、0：6V切替、99_None STまたはSW-xxxユニット（SW-Mxxx-L）</para>
        /// <para>0308:10:親部品・パネル部品＞子部品</para>
        /// </returns>
        /// <remarks>STまたはSW-xxxユニット（SW-Mxxx-L）で使用可能。それ以外のユニットでは
        /// ICOにエラー(コードは0x16)を返し通信失敗となる</remarks>
        public static EtubeTuple<CommunicationResult, byte> GetSwitchType(byte slotNo)
        {
            // The query goes to the SW address with a 3000 ms timeout and expects a one-byte
            // reply.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo
                   , (byte)UnitCommandDefine.DCC_Addr.SW
                   , (byte)UnitCommandDefine.SW_Cmd.SW_TYPE_GET
                   , new byte[] { 0x00 }
                   ).SetCommandName("SW_TYPE_GET").SetTimeout(3000).SetReplyParamLength(1);
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                // The switch type is the first reply byte.
                return EtubeTuple.Create<CommunicationResult, byte>(reply.Result, reply.Parameters[0]);
            }
            // On failure the type is 0x00, which is also a valid type, so callers must check Item1
            // before using it.
            return EtubeTuple.Create<CommunicationResult, byte>(reply.Result, 0x00);
        }

        /// <summary>
        /// ST-xxxユニットの切替方式を設定する
        /// </summary>
        /// <param name="switchType">切替方式
        /// <para>1：リミット切替、0：6V切替</para>
        /// <para>0308:10:親部品・パネル部品＞子部品</para>
        /// </param>
        /// <returns>通信結果</returns>
        /// <remarks>STまたはSW-xxxユニット（SW-Mxxx-L）で使用可能。それ以外のユニットでは
        /// ICOにエラー(コードは0x16)を返し通信失敗となる</remarks>
        public static CommunicationResult SetSwitchType(byte slotNo, byte switchType)
        {
            // The setting uses the same SW address, timeout and reply length as GetSwitchType,
            // with the requested type as the only parameter.
            UnitCommandSetting setting = UnitCommandSetting.Make(slotNo
                   , (byte)UnitCommandDefine.DCC_Addr.SW
                   , (byte)UnitCommandDefine.SW_Cmd.SW_TYPE_SET
                   , new byte[] { switchType }
                   ).SetCommandName("SW_TYPE_SET").SetTimeout(3000).SetReplyParamLength(1);
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
            if (reply.Result == CommunicationResult.Success)
            {
                // The reply must echo the requested type. A mismatch turns Success into
                // UnitRecognitionFailed.
                if (reply.Parameters[0] != switchType)
                {
                    reply.Result = CommunicationResult.UnitRecognitionFailed;
                }
            }
            return reply.Result;
        }
        #endregion

        public static void SendPnPRetryForMaster()
        {
            string cmdName = "PCA_RESET_PNP_SET_C";
            // The command goes to the master unit's slot with reply waiting turned off, and the
            // send result is not checked.
            UnitCommandSetting setting = UnitCommandSetting.Make(UnitManager.Master.SlotNo
                  , (byte)UnitCommandDefine.DCC_Addr.CC
                  , (byte)UnitCommandDefine.CC_Cmd.PCA_RESET_PNP_SET_C
                  , new byte[] { 0x00 }
                  ).SetCommandName(cmdName).SetNeedReplyWaiting(false);
            EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            // The caller is blocked for 5 s after the send, whatever happened to it.
            System.Threading.Thread.Sleep(5000);
        }

        #region Field

        private static Func<byte, string> dmt;

        #endregion
    }
}
