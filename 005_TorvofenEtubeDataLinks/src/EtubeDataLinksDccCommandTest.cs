/*
 * Puts a connected unit into PC link mode and writes a setting into it over the unit link, and
 * resolves a unit's spec from a stock-number query. SendFixCommand checks that the chosen
 * WriteMode has the numbers or connected units it needs. It then calls SendSetPCLinkModeChkCmpl,
 * which sends a mode-set command and five secure-code commands, waits for the 0x12 reply, and runs
 * the Set* helper for that mode, repeating the whole sequence on failure. SetDuModel uses
 * SendSetPCLinkModeChkCmpll, which does the same handshake without a mode step, before sending a
 * model-number command to the DU unit. Every send and wait goes through EtubeDataLinksUnitCommand
 * and the shared EtubeDataLinksMain.Instance, and the thread sleeps and reply waits block the
 * caller.
 */
using System;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    public static class EtubeDataLinksDccCommandTest
    {
        #region Enums

        /// <summary>
        /// Selects which setting SendSetPCLinkModeChkCmpl writes after the handshake. PartNo,
        /// SeriesNo and SeriesPartNo share one write path and need the matching nullable numbers
        /// passed to SendFixCommand.
        /// </summary>
        public enum WriteMode
        {
            Fix,
            RdMode,
            RdStudy,
            PartNo,
            SeriesNo,
            SeriesPartNo
        }

        #endregion Enums

        #region Methods

        /// <summary>
        /// Uses a 3000 ms reply timeout.
        /// </summary>
        public static UnitSpec GetUnitSpec(byte slotNo)
        {
            return GetUnitSpec( slotNo, 3000 );
        }

        /// <summary>
        /// Queries the unit in slotNo with command 0x01/0x1C and a one-byte payload, and expects
        /// two reply bytes: a category at index 0 and a sub-number at index 1, which
        /// Unit.GetUnitSpec maps to a spec. Returns null when the exchange fails, when no spec is
        /// found, or when the spec's category is 0x00.
        /// </summary>
        public static UnitSpec GetUnitSpec(byte slotNo, int timeout)
        {
            UnitSpec spec = null;
            UnitCommandSetting setting = UnitCommandSetting.Make( slotNo, 0x01, 0x1C, new byte[]{0x00} )
                        .SetCommandName( "UNIT_STOCK_NO_GET" ).SetTimeout( timeout ).SetReplyParamLength( 2 );
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
            Byte category = 0x00;
            Byte subNo = 0x00;
            if ( reply.Result == CommunicationResult.Success )
            {
                category = reply.Parameters[0];
                subNo = reply.Parameters[1];
                spec = Unit.GetUnitSpec( category, subNo );
            }
            return spec != null && spec.Category != 0x00 ? spec : null;
        }

        /// <summary>
        /// Gives each group of categories a generic spec for its group, and any category not listed
        /// gets UnknownUnit.Spec. UnitNo is set on the chosen spec before it is returned.
        /// </summary>
        public static UnitSpec GetUnitSpec(UnitCategory category, Byte unitNo)
        {
            UnitSpec spec = null;
            switch ( category )
            {
                // マスターより大きいことは考えない
                case UnitCategory.BTR2:
                case UnitCategory.DU:
                case UnitCategory.BMR:
                case UnitCategory.Di2Adapter:
                    spec = UnknownUnitMaster.Spec;
                    break;

                // ジャンクションより大きいことは考えない
                case UnitCategory.SC:
                case UnitCategory.EW:
                    spec = UnknownUnitJunction.Spec;
                    break;

                // フロント変速より大きいことは考えない
                case UnitCategory.FD:
                    spec = UnknownUnitFrontShifting.Spec;
                    break;

                // リア変速・モータより大きいことは考えない
                case UnitCategory.RD:
                case UnitCategory.MU:
                case UnitCategory.CJ:
                    spec = UnknownUnitRearShifting.Spec;
                    break;

                // フロントサスより大きいことは考えない
                case UnitCategory.FSUS:
                    spec = UnknownUnitFrontForkSUS.Spec;
                    break;

                // リアサスより大きいことは考えない
                case UnitCategory.RSUS:
                    spec = UnknownUnitRearShockSUS.Spec;
                    break;

                // サスコンより大きいことは考えない
                case UnitCategory.SUSSW:
                    spec = UnknownUnitControlSwitchSUS.Spec;
                    break;

                // STより大きいことは考えない
                case UnitCategory.ST:
                case UnitCategory.SW:
                    spec = UnknownUnitStSw.Spec;
                    break;

                case UnitCategory.EWW:
					spec = UnknownUnitEww.Spec;
					break;

				default:
                    spec = UnknownUnit.Spec;
                    break;
            }
            spec.UnitNo = unitNo;
            return spec;
        }

        /// <summary>
        /// With no numbers passed, the PartNo, SeriesNo and SeriesPartNo modes fail the
        /// precondition check, show the dialog and send nothing.
        /// </summary>
        public static bool SendFixCommand(Unit target, WriteMode mode)
        {
            return SendFixCommand( target, mode, null, null );
        }

        /// <summary>
        /// Checks the precondition for mode, then runs the handshake and the mode write on target's
        /// slot.
        /// </summary>
        public static bool SendFixCommand(Unit target, WriteMode mode, Int32? SeriesNo, Int32? PartNo)
        {
            var isSuccess = false;
            // 変更必須なユニットを繋げているか
            switch ( mode )
            {
                case WriteMode.Fix:
                    isSuccess = true;
                    break;
                case WriteMode.PartNo:
                    isSuccess = PartNo != null;
                    break;
                case WriteMode.SeriesNo:
                    isSuccess = SeriesNo != null;
                    break;
                case WriteMode.SeriesPartNo:
                    isSuccess = SeriesNo != null && PartNo != null;
                    break;
                case WriteMode.RdMode:
                    // RdMode needs a connected unit whose Name matches the given model string
                    // exactly.
                    isSuccess = UnitManager.ConnectedUnitList.Any( u => u.Name == "RD-M8050-GS" );
                    break;
                case WriteMode.RdStudy:
                    isSuccess |= UnitManager.ConnectedUnitList.Any( u => u.Name == "RD-R8050-GS" );
                    isSuccess |= UnitManager.ConnectedUnitList.Any( u => u.Name == "RD-R8050-SS" );
                    isSuccess = true;
                    break;
            }
            // A failed check shows one dialog that covers both causes (no suitable unit, or a
            // missing number) and returns before anything is sent.
            if ( isSuccess == false )
            {
                MessageDialog.ShowInformation( "書き換え可能なユニットが存在しません。" + Environment.NewLine + "もしくは、設定値が不正です。" );
                return false;
            }
            // 接続モードへ変更
            isSuccess = SendSetPCLinkModeChkCmpl( target.SlotNo, mode, SeriesNo, PartNo,
                             target.UnitSpec.Category.In( UnitCategory.ST, UnitCategory.SW ) );
            // The call above passes isStSw as true for ST and SW units, which moves the
            // part-number write to another command category in SetSeriesPartNo. The number-writing
            // modes return without a dialog and leave reporting to the caller; the other modes
            // show a success or failure message.
            if ( mode.In( WriteMode.PartNo, WriteMode.SeriesNo, WriteMode.SeriesPartNo ) )
            {
                return isSuccess;
            }
            // 主に試験用なので何度でもトライ
            if ( isSuccess )
            {
                MessageDialog.ShowInformation( "送信に成功しました" );
            }
            else
            {
                MessageDialog.ShowInformation( "失敗しました" );
            }
            return isSuccess;
        }

        /// <summary>
        /// Repeats the handshake and the mode write together while they fail, for at most three
        /// attempts: tryCount values 0 and 1 pass the check, and 2 &lt; 2 ends the loop.
        /// </summary>
        public static bool SendSetPCLinkModeChkCmpl(Byte slotNo, WriteMode mode, int? chgNo, int? chgNo2, bool isStSw)
        {
            Boolean isSuccess = false;

            const Int32 RETRY_COUNT = 2;
            var tryCount = 0;
            // Five two-byte entries that are sent in order as secure-code commands, each with its
            // bytes swapped, second column first.
            Byte[,] data = new Byte[,] { { 0x0F, 0x27 }, { 0x55, 0x11 }, { 0xB0, 0x35 }, { 0xF3, 0x03 }, { 0x03, 0x09 } };
            // PC適合情報（データ種別）0：BIKE、1：SYST(未使用)、2：P-CA、3：P-CB、4：P-CC(未使用)、5：P-CD
            Byte[] commandData = { 0x05, EtubeDataLinksMain.Instance.PCAppliSlotNo, 0x00, 0x00 };
            // commandData carries the shared PC application slot number in its second byte.
            do
            {
                isSuccess = false;
                //PCA_COM_MODE_SET(0x10) ⇒ PCA_COM_MODE_CHK_CMPL(0x12)
                EtubeDataLinksUnitCommand.SendUnitCommandData( 0x32, 0x10, commandData, slotNo );
                EtubeDataLinksLog.SendCommandLog( slotNo, "PCA_COM_MODE_SET" );

                // Waits 1000 ms after the mode-set command when a battery is present and 300 ms
                // otherwise, before the secure codes are sent.
                if ( UnitManager.IsBatteryExists )
                {
                    // 電池式の場合、可能な限り時間を伸ばして合わせる
                    System.Threading.Thread.Sleep( 1000 );
                }
                else
                {
                    System.Threading.Thread.Sleep( 300 );
                }
                // Sends the five codes 100 ms apart; the first goes out straight after the wait
                // above. Entry i is sent as {data[i,1], data[i,0], 0, 0}.
                for ( int i = 0; i < 5; i++ )
                {
                    if ( i != 0 )
                    {
                        System.Threading.Thread.Sleep( 100 );
                    }
                    var data2 = new Byte[] { data[i, 1], data[i, 0], 0x00, 0x00 };
                    EtubeDataLinksUnitCommand.SendUnitCommandData( 0x32, 0x30, data2, slotNo );
                    EtubeDataLinksLog.SendCommandLog( slotNo, "PCA_SECURE_CODE_SET" );
                }

                // Only the 0x12 reply is awaited, after all five codes have been sent, and it
                // counts only if its second byte echoes 0x12.
                AbsSerialDataReceivedEventArgs ret = EtubeDataLinksMain.Instance.WaitUnitCommand( 0x32, 0x12 );
                if ( ret != null )
                {
                    if ( ret.Result == SerialDataReceivedResult.Success )
                    {
                        if ( ret.ReceiveData != null && 1 < ret.ReceiveData.Length && ret.ReceiveData[1] == 0x12 )
                        {
                            EtubeDataLinksLog.ReceiveNormalResponseLog( slotNo, "PCA_SECURE_CODE_SET" );
                            isSuccess = true;
                        }
                    }
                }
                // Every WriteMode value has a case, so after this switch isSuccess is the mode
                // step's result, and that result decides whether the loop retries.
                switch (mode)
                {
                    case WriteMode.Fix:
                        isSuccess = SetFix( slotNo );
                        break;
                    case WriteMode.RdMode:
						isSuccess = SetRdModel( slotNo );
					    break;
					case WriteMode.RdStudy:
                        isSuccess = SetRdStudy( slotNo );
                        break;
					case WriteMode.PartNo:
                    case WriteMode.SeriesNo:
                    case WriteMode.SeriesPartNo:
                        isSuccess = SetSeriesPartNo( slotNo, chgNo, chgNo2, isStSw );
                        break;
				}
            } while ( isSuccess == false && tryCount++ < RETRY_COUNT );

            // Logged once after the loop with the final result, not once per attempt.
            EtubeDataLinksLog.CommunicationLog( slotNo, "Change PC link mode to START ... " + EtubeDataLinksMain.MakeResultText( isSuccess ) );
            return isSuccess;
        }

        /// <summary>
        /// Writes the series number as 0x32/0xA0 and waits for 0xA2. It then writes the part number
        /// as 0x32/0x98 and waits for 0x9A, or as 0x04/0x08 and waits for 0x0A for ST/SW units.
        /// Each number goes into the first of four payload bytes as its low byte, so 300 becomes
        /// 44. Only the last reply awaited is checked, and a success ends with SetFix. With both
        /// numbers null nothing is sent and false is returned.
        /// </summary>
        private static bool SetSeriesPartNo(Byte slotNo, int? seriesNo, int? partNo, Boolean isStSw)
		{
			Byte[] data = new Byte[4];
            AbsSerialDataReceivedEventArgs ret = null;
            var commaddCategory = (Byte)0x32;
            if ( seriesNo != null )
            {
                data[0] = (Byte)seriesNo;
                EtubeDataLinksUnitCommand.SendUnitCommandData( commaddCategory, 0xA0, data, slotNo );
                ret = EtubeDataLinksMain.Instance.WaitUnitCommand( commaddCategory, 0xA2 );
            }
            if ( partNo != null )
            {
                data[0] = (Byte)partNo;
                commaddCategory = isStSw ? (byte)0x04 : (byte)0x32;
                EtubeDataLinksUnitCommand.SendUnitCommandData( commaddCategory, isStSw ? (byte)0x08 : (byte)0x98, data, slotNo );
                ret = EtubeDataLinksMain.Instance.WaitUnitCommand( commaddCategory, isStSw ? (byte)0x0A : (byte)0x9A );
            }
            if ( ret != null )
            {
                if ( ret.Result == SerialDataReceivedResult.Success )
                {
                    return SetFix( slotNo );
                }
            }
            return false;
        }

        /// <summary>
        /// Sends 0x32/0x18 with four zero bytes and succeeds only when the reply arrives with 0x1A
        /// in its second byte. Fix uses it as its whole mode step, and SetSeriesPartNo uses it as
        /// its last step.
        /// </summary>
        private static Boolean SetFix(Byte slotNo)
		{
			Boolean isSuccess = false;
			Byte[] data = new Byte[4];
			EtubeDataLinksUnitCommand.SendUnitCommandData(0x32, 0x18, data, slotNo);
			AbsSerialDataReceivedEventArgs ret = EtubeDataLinksMain.Instance.WaitUnitCommand(0x32, 0x1A);
			if (ret != null) {
				if (ret.Result == SerialDataReceivedResult.Success) {
					if (ret.ReceiveData != null && 1 < ret.ReceiveData.Length && ret.ReceiveData[1] == 0x1A) {
						EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, "PCA_FLS_DATA_FIX_SET");
						isSuccess = true;
					}
				}
			}
			return isSuccess;
		}

        /// <summary>
        /// Sends 0x32/0x58 with 0x01 as the first payload byte and waits for the 0x5A reply.
        /// </summary>
        private static bool SetRdModel(Byte slotNo)
        {
            Boolean isSuccess = false;
            // 送信する
            Byte[] data = new Byte[4] { 0x01, 0x00, 0x00, 0x00 };
            EtubeDataLinksUnitCommand.SendUnitCommandData(0x32, 0x58, data, slotNo);
            AbsSerialDataReceivedEventArgs ret = EtubeDataLinksMain.Instance.WaitUnitCommand(0x32, 0x5A);
            if (ret != null) {
                if (ret.Result == SerialDataReceivedResult.Success) {
                    // Success requires the second byte to be 0x5A and the third byte to be 0x11.
                    if (ret.ReceiveData != null && 2 < ret.ReceiveData.Length && ret.ReceiveData[1] == 0x5A
                        && ret.ReceiveData[2] == 0x11) {
						EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, "RD-M8050-GS 変更成功");
						isSuccess = true;
					}
				}
			}
			return isSuccess;
		}

        /// <summary>
        /// Uses the same 0x58/0x5A pair as SetRdModel but with a one-byte payload of 0x0C, and here
        /// success needs the third reply byte to be 0xFF.
        /// </summary>
        private static bool SetRdStudy(Byte slotNo)
        {
            Boolean isSuccess = false;
            // 送信する
            Byte[] data = new Byte[1] { 0x0C };
            EtubeDataLinksUnitCommand.SendUnitCommandData(0x32, 0x58, data, slotNo);
            AbsSerialDataReceivedEventArgs ret = EtubeDataLinksMain.Instance.WaitUnitCommand(0x32, 0x5A);
            if (ret != null) {
                if (ret.Result == SerialDataReceivedResult.Success) {
                    if (ret.ReceiveData != null && 2 < ret.ReceiveData.Length && ret.ReceiveData[1] == 0x5A
                                && ret.ReceiveData[2] == 0xFF) {
						EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, "学習コマンド 送信成功");
						isSuccess = true;
					}
				}
			}
			return isSuccess;
		}

		/// <summary>
		/// Takes the first connected DU unit; First throws InvalidOperationException if none is
		/// connected. It then runs the handshake on slot 0x00 and sends data as command 0x16/0x78
		/// to the DU's slot with a 3000 ms timeout and a one-byte reply. A failed handshake stops
		/// the method before the model command, and every outcome ends in a message dialog.
		/// </summary>
		public static Boolean SetDuModel(Byte[] data)
		{
			Unit masterUnit = UnitManager.ConnectedUnitList.Where( u => u.UnitSpec.Category == UnitCategory.DU ).First();
            Boolean isSuccess = SendSetPCLinkModeChkCmpll( 0x00 );
            // PC接続モードへの変更に失敗。こりゃだめだ
            if ( !isSuccess )
            {
                MessageDialog.ShowInformation( "PC接続モードの切替に失敗しました" );
                return false;
            }
            UnitCommandSetting setting = UnitCommandSetting.Make( masterUnit.SlotNo, 0x16, 0x78, data )
                    .SetCommandName( "PU_MD_MODEL_SET" ).SetTimeout( 3000 ).SetReplyParamLength( 1 );
            UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
            if ( reply.Result != CommunicationResult.Success )
            {
                MessageDialog.ShowInformation( "機種番号設定に失敗しました" );
                return false;
            }
            MessageDialog.ShowInformation( "機種番号設定に成功しました" );
            return true;
        }

		/// <summary>
		/// Same handshake and retry loop as SendSetPCLinkModeChkCmpl but without a mode step, so
		/// the 0x12 reply check alone decides success and whether to try again.
		/// </summary>
		public static Boolean SendSetPCLinkModeChkCmpll(Byte slotNo)
		{
			Boolean isSuccess = false;

			const Int32 RETRY_COUNT = 2;
			var tryCount = 0;
			Byte[,] data = new Byte[,] { { 0x0F, 0x27 }, { 0x55, 0x11 }, { 0xB0, 0x35 }, { 0xF3, 0x03 }, { 0x03, 0x09 } };
			// PC適合情報（データ種別）0：BIKE、1：SYST(未使用)、2：P-CA、3：P-CB、4：P-CC(未使用)、5：P-CD
			Byte[] commandData = { 0x05, EtubeDataLinksMain.Instance.PCAppliSlotNo, 0x00, 0x00 };
			do
			{
				isSuccess = false;
				//PCA_COM_MODE_SET(0x10) ⇒ PCA_COM_MODE_CHK_CMPL(0x12)
                EtubeDataLinksUnitCommand.SendUnitCommandData( 0x32, 0x10, commandData, slotNo );
                EtubeDataLinksLog.SendCommandLog( slotNo, "PCA_COM_MODE_SET" );

                if ( UnitManager.IsBatteryExists )
				{
					// 電池式の場合、可能な限り時間を伸ばして合わせる
					System.Threading.Thread.Sleep( 1000 );
				}
				else
				{
					System.Threading.Thread.Sleep( 300 );
				}
				for ( int i = 0; i < 5; i++ )
				{
					if ( i != 0 )
					{
						System.Threading.Thread.Sleep( 100 );
					}
					var data2 = new Byte[] { data[i, 1], data[i, 0], 0x00, 0x00 };
                    EtubeDataLinksUnitCommand.SendUnitCommandData( 0x32, 0x30, data2, slotNo );
                    EtubeDataLinksLog.SendCommandLog(slotNo, "PCA_SECURE_CODE_SET");
				}

				AbsSerialDataReceivedEventArgs ret = EtubeDataLinksMain.Instance.WaitUnitCommand(0x32, 0x12);
				if (ret != null) {
					if (ret.Result == SerialDataReceivedResult.Success) {
						if (ret.ReceiveData != null && 1 < ret.ReceiveData.Length && ret.ReceiveData[1] == 0x12) {
							EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, "PCA_SECURE_CODE_SET");
							isSuccess = true;
						}
					}
				}
			} while ( isSuccess == false && tryCount++ < RETRY_COUNT );

            EtubeDataLinksLog.CommunicationLog( slotNo, "Change PC link mode to START ... " + EtubeDataLinksMain.MakeResultText( isSuccess ) );
			return isSuccess;
		}
        #endregion 
    }
}
