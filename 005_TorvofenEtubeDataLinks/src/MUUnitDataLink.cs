/*
 * Wraps single request/reply exchanges with units reached by slot number, one public static method
 * per command. Each method builds a UnitCommandSetting from Make(slot, destination unit value,
 * command ID, payload) plus chained options such as reply length, timeout and reply checker. It
 * hands that setting to EtubeDataLinksUnitCommand.SendReceiveUnitCommand and copies reply
 * parameters into out values or a tuple only when the result is Success. Most getters pair with a
 * setter, and most setters confirm that the unit echoed the sent bytes, either through a reply
 * checker or by demoting a Success reply to InvalidResult. The class holds no fields, so calls do
 * not depend on one another.
 */
using System;
using System.Linq;
using Torvofen.SMPCE1COM;
using Commons;

namespace Torvofen.EtubeDataLinks
{
	public class MUUnitDataLink
	{
		#region GetCurrentGear, SetCurrentGear
		/*****************************************************************************
		* Summary		Get current gear level from FD/RD.
		* Description	This method get current gear from FD/RD through MU unit.
		*
		* Arguments	byte slotNo : slot number of the unit to communication.
		* 		  UnitSpec unitSpec : Unit Spec of the unit to communication. 
		* 		  out byte[] currentGear : 
		* 			If return value is true, return curret gear value.
		* 			Byte 0: current gear, Byte 1: max gear
		*
		* 	Returns	Succeeded : true, Failed : false
		*****************************************************************************/
		public static bool GetCurrentGear(byte slotNo, UnitSpec unitSpec, out byte[] currentGear)
		{
			// The out array is allocated before any send, so a failed exchange hands the caller
			// two zero bytes rather than null.
			currentGear = new byte[2];
			byte unitID = 0x00;
			string commandName = null;

			// Only FD selects unit 0x0a and the front command name; CS and every other category
			// reach 0x0b with the rear command name.
			switch (unitSpec.Category)
			{
			case UnitCategory.FD:
				unitID = 0x0a;
				commandName = "EXTM_FR_SFT_LV_GET";
				break;
			case UnitCategory.CS:
			default:
				unitID = 0x0b;
				commandName = "EXTM_RA_SFT_LV_GET";
				break;
			}

			byte destSlotNo = slotNo;
			byte destUnitNo = unitID;
			byte commandID = 0xC;
			// A single zero byte is the request payload; the setting below expects two reply
			// parameter bytes, which become current and max gear.
			byte[] sendParam = new byte[] { 0x00 };

			// make command config file
			UnitCommandSetting us = UnitCommandSetting.Make(destSlotNo, destUnitNo, commandID, sendParam)
				.SetCommandName(commandName)
				.SetReplyParamLength(2)
				.RemoveLogOutputTimings(CommunicationResult.Success);

			// send command
			UnitCommandReply ans = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(us);

			// Success logging is removed from the setting above, so this branch writes its own
			// labelled log carrying the current and max gear values.
			if (ans.Result == CommunicationResult.Success)
			{
				currentGear[0] = ans.Parameters[0]; // current gear
				currentGear[1] = ans.Parameters[1]; // max gear
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "current gear", currentGear[0].ToString(), "max gear", currentGear[1].ToString());
			}

			// Only Success returns true; any other CommunicationResult collapses to false and
			// leaves currentGear as zeros.
			return ans.Result == CommunicationResult.Success;
		}

		/*****************************************************************************
		* 概要		通信No.	0x08	現在変速レベルを変更する場合の通信
		* 説明	指定された現在変速レベルに変更する。
		*
		* 引数	byte slotNo : 通信先MUのスロット番号
		*		UnitSpec unitSpec : 通信先ユニット仕様
		*		byte[] changeGear : 変更する現在変速レベル
		*								Byte0:変更現在変速レベル Byte1:変更最大変速レベル
		* 戻り値 CommunicationResult
		*****************************************************************************/
		public static CommunicationResult SetCurrentGear(byte slotNo, UnitSpec unitSpec, byte[] settingsGear)
		{
			#region Send Setting
			// Four payload bytes are sent, but only the first two come from settingsGear, so bytes
			// 2 and 3 stay zero; settingsGear must hold at least two elements or the indexing
			// throws.
			byte[] sendParam = new byte[4];
			sendParam[0] = settingsGear[0];
			sendParam[1] = settingsGear[1];

			byte u = 0x00;
			string cmd = null;

			// Same category split as GetCurrentGear: FD gives 0x0A and the front set command,
			// everything else gives 0x0B and the rear one.
			switch (unitSpec.Category)
			{
			case UnitCategory.FD:
				u = 0x0A;
				cmd = "EXTM_FR_SFT_LV_SET";
				break;
			case UnitCategory.CS:
			default:
				u = 0x0B;
				cmd = "EXTM_RA_SFT_LV_SET";
				break;
			}

			// The send-data reader labels the first two payload bytes for the log. The timeout is
			// 5 * 1000 for the one ModelNo named here and 3 * 1000 otherwise. The checker looks
			// only at the single reply byte against the requested current gear, so the max gear
			// value is not compared.
			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, u, 0x08, sendParam)
				.SetCommandName(cmd)
				.SetSendDataParamReader(para => new string[4] { "current gear", para[0].ToString(), "max gear", para[1].ToString() })
				// MU-S705は5秒待つ
				.SetTimeout(unitSpec.ModelNo == "MU-S705" ? 5 * 1000 : 3 * 1000)
				.SetReplyParamLength(1)
				.SetReplyParamChecker(para => para[0] == settingsGear[0]);
			#endregion

			// retryCnt allows one resend, so the command goes out at most twice.
			int retryCnt = 0;
			CommunicationResult result;

			while (true)
			{
				var setCommandResult = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

				result = setCommandResult.Result;

				// Only InvalidResult leads to a resend. Example: a first InvalidResult with
				// retryCnt 0 raises retryCnt to 1 and sends again, and the second result is
				// returned whatever it is. Any other result, Success included, ends the loop on
				// the first pass.
				if ((result != CommunicationResult.InvalidResult) || (retryCnt >= 1))
				{
					break;
				}

				retryCnt++;
			}

			return result;
		}
		#endregion


		#region GetGearMinMax, SetGearMinMax

		/// <summary>
		/// Reads a two-byte setting from unit 0x0B with command 0x1C; gears[0] and gears[1] come
		/// from the reply on Success and otherwise stay zero.
		/// </summary>
		public static CommunicationResult GetGearMinMax(byte slotNo, out byte[] gears)
		{
			#region Get Setting

			byte[] sendParam = new byte[] { 0x00 };
			gears = new byte[2];
			string cmd = "EXTM_RA_SFT_STG_GET";

			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x0B, 0x1C, sendParam)
				.SetCommandName(cmd)
				.SetReplyParamLength(2)
				.RemoveLogOutputTimings(CommunicationResult.Success);
			#endregion

			var getCommandResult = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
			if (getCommandResult.Result == CommunicationResult.Success)
			{
				gears[0] = getCommandResult.Parameters[0];
				gears[1] = getCommandResult.Parameters[1];
				// Only gears[1] goes to the log, under the label max gear; gears[0] still reaches
				// the caller through the out array.
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, cmd, "max gear", gears[1].ToString());
			}

			// Returns the raw CommunicationResult rather than a bool, so callers can tell failure
			// kinds apart.
			return getCommandResult.Result;
		}

		/// <summary>
		/// Writes the pair back with command 0x18 to the same unit 0x0B that GetGearMinMax reads;
		/// gears needs at least two elements, and payload bytes 2 and 3 are sent as zero.
		/// </summary>
		public static CommunicationResult SetGearMinMax(byte slotNo, byte[] gears)
		{
			#region SetSetting
			string cmd = "EXTM_RA_SFT_STG_SET";
			byte[] sendParam = new byte[4];
			sendParam[0] = gears[0];
			sendParam[1] = gears[1];
			// The checker passes only when both reply bytes equal gears[0] and gears[1] in that
			// order, so a unit that answers with any other value fails the exchange.
			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x0B, 0x18, sendParam)
				.SetCommandName(cmd)
				.SetSendDataParamReader(para => new string[4] { "min", para[0].ToString(), "max", para[1].ToString() })
				.SetReplyParamLength(2)
				.SetReplyParamChecker(para => para[0] == gears[0] && para[1] == gears[1]);
			#endregion

			var ret = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			return ret.Result;
		}

		#endregion

		#region GetPosition
		/*****************************************************************************
		* Summary		Get FDUnit position sensor current value
		* Description	This method get position current value from FDUnit
		*
		* Arguments	byte slotNo : slot number of the unit to communicate
		* 		out byte[] diagnosisResult :
		* 			if return value is Success, return value is position's current value.
		* 			Byte 0 : H(High); Byte 1 : L(Low)
		* 			~Byte 4 : setting values.
		*				
		*
		* 	Returns CommunicationResult
		*****************************************************************************/
		public static CommunicationResult GetPosition(byte slotNo, out byte[] diagnosisResult)
		{
			// Pre-filled with zeros so the out value is defined on failure; the copy below fills
			// it only on Success.
			diagnosisResult = new byte[4] { 0, 0, 0, 0 };

			// Unit 0x32 with command 0x64 and a single zero byte; four reply bytes are expected,
			// laid out as described above.
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x32, 0x64, new byte[] { 0x00 }).SetCommandName("PCA_POS_LV_GET")
				.SetReplyParamLength(4);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				// Copies exactly four bytes, so Parameters must hold at least four or Array.Copy
				// throws ArgumentException.
				Array.Copy(reply.Parameters, diagnosisResult, 4);
			}

			return reply.Result;
		}

		/*****************************************************************************
		* Summary		Change FDUnit position sensor current setting
		* Description	This method set position setting to FDUnit
		*
		* Arguments	byte slotNo : slot number of the unit to communicate
		* 		byte[] sendData :
		* 			Set the position's current setting.
		* 			4 bytes.
		*				Byte 0 : setting H(High); Byte 1 : setting L(Low)
		* 				Byte 2 : adjust H(High); Byte 3 : adjust L(Low)
		*
		* 	Returns CommunicationResult
		*****************************************************************************/
		public static CommunicationResult SetPosition(byte slotNo, byte[] sendData)
		{
			// sendData goes out unchanged with command 0x60, so the caller owns the four-byte
			// layout described above. No reply length or checker is set, so only the transport
			// result comes back.
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x32, 0x60, sendData)
				.SetCommandName("PCA_POS_LV_SET");

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			return reply.Result;
		}

		/// <summary>
		/// Same shape as GetPosition but with command 0x6C: a fixed zero-byte request, with four
		/// reply bytes copied into a zeroed array on Success.
		/// </summary>
		public static CommunicationResult GetPositionSet(byte slotNo, byte[] sendData, out byte[] diagnosisResult)
		{
			diagnosisResult = new byte[4] { 0, 0, 0, 0 };

			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x32, 0x6C, new byte[] { 0x00 }).SetCommandName("PCA_POSSET_LV_GET")
				.SetReplyParamLength(4);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				Array.Copy(reply.Parameters, diagnosisResult, 4);
			}

			return reply.Result;
		}

		/// <summary>
		/// Counterpart of GetPositionSet using command 0x68; like SetPosition, it passes sendData
		/// straight through and checks nothing in the reply.
		/// </summary>
		public static CommunicationResult SetPositionSet(byte slotNo, byte[] sendData)
		{
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x32, 0x68, sendData)
				.SetCommandName("PCA_POSSET_LV_SET");

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			return reply.Result;
		}

		/*****************************************************************************
		* Summary		Get gear change time
		* Description	This method get gear change time from unit indicated by
		* 				slotNo argument.
		*
		* Arguments	byte slotNo : slot number of the unit to communicate
		* 		out byte[] diagnosisResult :
		* 			if return value is Success, return value is gear change time.
		* 			Byte 0 : (DATA 12 bit upto) 0 + Check bit 4 bit + DATA 4 bit [MSB]
		* 			Byte 1 : (DATA 8 bit upto) 0[LSB]
		*				
		* 	Returns CommunicationResult
		*****************************************************************************/
		public static CommunicationResult GetGearChangeTime(byte slotNo, out byte[] diagnosisResult)
		{
			// Two zero bytes by default. On Success, both reply bytes are copied unmodified, so
			// unpacking the data and check bits laid out above is left to the caller.
			diagnosisResult = new byte[2] { 0, 0 };
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x01, 0x74, new byte[] { 0x00 }).SetCommandName("UNIT_MOVE_TIME_GET")
				.SetReplyParamLength(2);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				Array.Copy(reply.Parameters, diagnosisResult, 2);
			}

			return reply.Result;
		}

		/*****************************************************************************
		* Summary		Get sensor error
		* Description	This method get sensor error
		*
		* Arguments	byte slotNo : slot number of the unit to communicate
		* 		  out byte[] sensorError :
		* 			if return value is Success, return value is sensor error.
		* 			bit0 : sensorError
		*				
		* 	Returns CommunicationResult
		*****************************************************************************/
		public static CommunicationResult GetSensorErr(byte slotNo, out byte sensorError)
		{
			// sensorError stays 0 unless the exchange succeeds, so callers must check the returned
			// result before reading 0 as no error.
			sensorError = 0;

			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x32, 0x74, new byte[] { 0x00 }).SetCommandName("PCA_SEN_ERR_GET")
				.SetReplyParamLength(1);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				sensorError = reply.Parameters[0];
			}

			return reply.Result;
		}
		#endregion

		#region GetSensorADLVGet


		public static CommunicationResult GetSensorADLVGet(byte slotNo, byte sensorNo, out byte[] diagnosisResult)
		{
			// Unit 0x01, command 0x44; four reply bytes are copied into a zeroed array on Success
			// only.
			diagnosisResult = new byte[4] { 0, 0, 0, 0 };
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x01, 0x44, new byte[] { 0x00 }).SetCommandName("UNIT_SENSOR_AD_LV_GET")
				.SetReplyParamLength(4);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				Array.Copy(reply.Parameters, diagnosisResult, 4);
			}

			return reply.Result;
		}
		#endregion

		#region GetLumpShiftPattern, SetLumpShiftPattern

		/// <summary>
		/// 一括遷移パターン取得
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="pattern">一括遷移パターン</param>
		/// <returns>通信結果</returns>
		public static CommunicationResult GetLumpShiftPattern(byte slotNo, out byte pattern)
		{
			// Unit 0x0B, command 0x54, with a one-byte zero request from new byte[1]; the single
			// reply byte becomes pattern, which stays 0 on failure.
			string commandName = "EXTM_RA_MULTI_CONF2_GET";
			pattern = 0x0;
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x0B, 0x54, new byte[1])
				.SetCommandName(commandName)
				.SetReplyParamLength(1)
				.RemoveLogOutputTimings(CommunicationResult.Success);
			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				pattern = reply.Parameters[0];
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "swOnOff", pattern.ToString());
			}
			return reply.Result;
		}

		/// <summary>
		/// 一括遷移パターンの設定
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="pattern">一括遷移パターン</param>
		/// <returns>成功/失敗</returns>
		public static bool SetLumpShiftPattern(byte slotNo, byte pattern)
		{
			// pattern goes in byte 0 of a four-byte payload, and the other three bytes are zero.
			byte[] sendParam = new byte[4];
			sendParam[0] = pattern;

			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x0B, 0x50, sendParam)
				.SetCommandName("EXTM_RA_MULTI_CONF2_SET")
				.SetReplyParamLength(1);
			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			// No reply checker is configured here. Instead, a Success reply whose first byte
			// differs from pattern is downgraded to InvalidResult by hand, so the bool below is
			// true only when the unit echoed the same value.
			if (reply.Result == CommunicationResult.Success)
			{
				if (reply.Parameters[0] != pattern)
				{
					reply.Result = CommunicationResult.InvalidResult;
				}
			}

			return reply.Result == CommunicationResult.Success;
		}
		#endregion

		#region GetLumpShiftSWOnOff, SetLumpShiftSWOnOff

		/// <summary>
		/// 一括遷移SW(架装/車台変速スイッチの組合せ挙動)ON/OFF取得
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="swOnOff">一括遷移SW(架装/車台変速スイッチの組合せ挙動)ON/OFF</param>
		/// <returns>通信結果</returns>
		public static CommunicationResult GetLumpShiftSWOnOff(byte slotNo, out byte swOnOff)
		{
			string commandName = "EXTM_RA_MULTI_CONF4_GET_C";
			swOnOff = 0x0;
			// Same exchange shape as GetLumpShiftPattern, but with command 0x6C; swOnOff stays 0
			// unless the result is Success.
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x0B, 0x6C, new byte[1])
				.SetCommandName(commandName)
				.SetReplyParamLength(1)
				.RemoveLogOutputTimings(CommunicationResult.Success);
			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				swOnOff = reply.Parameters[0];
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "swOnOff", swOnOff.ToString());
			}
			return reply.Result;
		}

		/// <summary>
		/// 一括遷移SW(架装/車台変速スイッチの組合せ挙動)ON/OFF設定
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="swOnOff">一括遷移SW(架装/車台変速スイッチの組合せ挙動)ON/OFF</param>
		/// <returns>成功/失敗</returns>
		public static bool SetLumpShiftSWOnOff(byte slotNo, byte swOnOff)
		{
			byte[] sendParam = new byte[4];
			sendParam[0] = swOnOff;

			// Mirrors SetLumpShiftPattern with command 0x68: swOnOff in byte 0, three zero bytes
			// after it, and the echo compared by hand below.
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x0B, 0x68, sendParam)
				.SetCommandName("EXTM_RA_MULTI_CONF4_SET_C")
				.SetReplyParamLength(1);
			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				if (reply.Parameters[0] != swOnOff)
				{
					reply.Result = CommunicationResult.InvalidResult;
				}
			}

			return reply.Result == CommunicationResult.Success;
		}
		#endregion

		#region GetAdjustLevel, GetAdjustMinMaxLevel

		/// <summary>
		/// 微調整レベルを取得する
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <returns>微調整レベル</returns>
		public static EtubeTuple<sbyte, sbyte> GetAdjustLevel(byte slotNo)
		{
			// Looks the unit up in UnitManager first and falls back to the first preset connecting
			// unit with the same slot. The slot must be present in one of the two, because a null
			// u makes the UnitSpec read throw NullReferenceException.
			var u = UnitManager.Get(slotNo) ?? UnitManager.PresetConnectingUnitList.FirstOrDefault(u2 => u2.SlotNo == slotNo);
			return GetAdjustLevel(slotNo, u.UnitSpec);
		}

		/// <summary>
		/// 微調整レベルを取得する
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="unitSpec">ユニット仕様</param>
		/// <returns>微調整レベル</returns>
		public static EtubeTuple<sbyte, sbyte> GetAdjustLevel(byte slotNo, UnitSpec unitSpec)
		{
			byte unitID = 0;
			string commandName = null;

			// There is no CS case here: FD selects 0x0a, and any other category, CS included,
			// selects 0x0b, which is the same outcome as in the gear methods.
			switch (unitSpec.Category)
			{
			case UnitCategory.FD:
				unitID = 0x0a;
				commandName = "EXTM_FR_ADJ_LV_GET";
				break;
			default:
				unitID = 0x0b;
				commandName = "EXTM_RA_ADJ_LV_GET";
				break;
			}

			// Command 0x14 with a one-byte zero payload, and two reply bytes expected.
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, unitID, 0x14, new byte[1])
				.SetCommandName(commandName)
				.SetReplyParamLength(2)
				.RemoveLogOutputTimings(CommunicationResult.Success);

			var ans = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (ans.Result == CommunicationResult.Success)
			{
				// Reply bytes are reinterpreted as signed so that levels below zero survive: a
				// byte of 0xFE becomes -2, while 0x7F stays 127.
				var current = (sbyte)ans.Parameters[0];
				var max = (sbyte)ans.Parameters[1];
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "current", current.ToString(), "max", max.ToString());
				return EtubeTuple.Create(current, max);
			}

			// A non-Success result returns null rather than a tuple of zeros, so callers must
			// null-check before reading the items; GetAdjustMinMaxLevel follows the same rule.
			return null;
		}

		/// <summary>
		/// 微調整レベルの最大・最小値を取得する
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="unitSpec">ユニット仕様</param>
		/// <returns>微調整レベル</returns>
		public static EtubeTuple<sbyte, sbyte> GetAdjustMinMaxLevel(byte slotNo, UnitSpec unitSpec)
		{
			byte unitID = 0;
			string commandName = null;

			// Uses if/else rather than a switch, but splits categories the same way: FD goes to
			// 0x0a and everything else to 0x0b.
			if (unitSpec.Category == UnitCategory.FD)
			{
				unitID = 0x0a;
				commandName = "CMD_FD_ADJ_STG_GET";
			}
			else
			{
				unitID = 0x0b;
				commandName = "CMD_RD_ADJ_STG_GET";
			}

			// Command 0x24; reply byte 0 is read as the minimum and byte 1 as the maximum, both as
			// signed values.
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, unitID, 0x24, new byte[1])
				.SetCommandName(commandName)
				.SetReplyParamLength(2)
				.RemoveLogOutputTimings(CommunicationResult.Success);

			var ans = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (ans.Result == CommunicationResult.Success)
			{
				var min = (sbyte)ans.Parameters[0];
				var max = (sbyte)ans.Parameters[1];
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "min", min.ToString(), "max", max.ToString());
				return EtubeTuple.Create(min, max);
			}

			return null;
		}
		#endregion

		#region SendTargetAdjustLevel

		/// <summary>
		/// 指定微調整レベルへの移動指示（応答待ちしない）
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="unitSpec">製品仕様</param>
		/// <param name="targetLevel">指定微調整レベル</param>
		/// <param name="maxLevel">指定微調整レベル (下限)</param>
		public static void SendTargetAdjustLevel(byte slotNo, UnitSpec unitSpec, sbyte targetLevel, sbyte maxLevel)
		{
			// Calls the private overload with waitReply false and discards its bool, so the caller
			// learns nothing about delivery.
			SetAdjust(slotNo, unitSpec, targetLevel, maxLevel, false);
		}

		/// <summary>
		/// 微調整移動
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="unitSpec">製品仕様</param>
		/// <param name="targetLevel">指定微調整レベル</param>
		/// <param name="maxLevel">指定微調整レベル (下限)</param>
		/// <returns>通信成功/失敗</returns>
		public static bool SetAdjust(byte slotNo, UnitSpec unitSpec, sbyte targetLevel, sbyte maxLevel)
		{
			// The same exchange with waitReply true, so the returned bool reflects the unit's
			// reply.
			return SetAdjust(slotNo, unitSpec, targetLevel, maxLevel, true);
		}

		/// <summary>
		/// 微調整移動
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="unitSpec">製品仕様</param>
		/// <param name="targetLevel">指定微調整レベル</param>
		/// <param name="maxLevel">指定微調整レベル (下限)</param>
		/// <param name="waitReply">応答待ちフラグ</param>
		/// <returns>通信結果</returns>
		private static bool SetAdjust(byte slotNo, UnitSpec unitSpec, sbyte targetLevel, sbyte maxLevel, bool waitReply)
		{
			byte unitID = 0x00;
			string cmd = null;

			switch (unitSpec.Category)
			{
			case UnitCategory.FD:
				unitID = 0x0A;
				cmd = "EXTM_FR_ADJ_LV_SET";
				break;
			default:
				unitID = 0x0B;
				cmd = "EXTM_RA_ADJ_LV_SET";
				break;
			}

			// Signed levels are cast to byte for the wire, so -3 becomes 0xFD; bytes 2 and 3 are
			// left zero.
			byte[] sendParam = new byte[4];
			sendParam[0] = (byte)targetLevel;
			sendParam[1] = (byte)maxLevel;

			// Command 0x10. The checker compares against (byte)targetLevel, the same
			// two's-complement form that was sent, so a target of -3 passes only on a reply byte
			// of 0xFD.
			var s = UnitCommandSetting.Make(slotNo, unitID, 0x10, sendParam)
					.SetCommandName(cmd)
					.SetSendDataParamReader(para => new string[4]{ "target", targetLevel.ToString(), "max", maxLevel.ToString() })
					.SetNeedReplyWaiting(waitReply)
					.SetReplyParamLength(1)
					.SetReplyParamChecker(para => para[0] == (byte)targetLevel); // 指定の微調整レベルを返してくる

			var r = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(s);
			return r.Result == CommunicationResult.Success;
		}
		#endregion

		#region SendTargetShiftLevel, SetShiftMode
		/*****************************************************************************
		* 概要		通信No.	0x08	変速指示送信時の通信
		* 説明	MUが指定した変速レベルへの移動を指示する。
		*
		* 引数	byte slotNo : 通信先MUのスロット番号
		*		UnitSpec unitSpec : 通信先ユニット仕様
		*		byte targetLevel : 目標変速レベル
		* 		byte maxLevel : 最大変速レベル
		* 戻り値 なし
		*****************************************************************************/
		public static void SendTargetShiftLevel(byte slotNo, UnitSpec unitSpec, byte targetLevel, byte maxLevel)
		{
			byte u = 0x00;

			// Only a two-byte payload here, unlike the four-byte payload that SetCurrentGear sends
			// with the same command ID 0x08.
			byte[] sendParam = new byte[2];
			sendParam[0] = targetLevel;
			sendParam[1] = maxLevel;

			switch (unitSpec.Category)
			{
			case UnitCategory.FD:
				u = 0x0A;
				break;
			default:
				u = 0x0B;
				break;
			}

			// SendUnitCommandData takes the unit value, command ID, payload and slot directly,
			// with no UnitCommandSetting, so there is no reply length, checker or result to
			// inspect. The log line follows the send unconditionally.
			EtubeDataLinksUnitCommand.SendUnitCommandData(u, 0x08, sendParam, slotNo);
			EtubeDataLinksLog.SendCommandLog(slotNo, "EXTM_RA_SFT_LV_SET", "target", targetLevel.ToString(), "max", maxLevel.ToString());
		}

		/*****************************************************************************
		* 概要		CMD_FD_SFT_MOD_SET
		* 説明	FDの変速モードを Auto/Manual に設定する。
		*
		* 引数	byte slotNo : 通信先MUのスロット番号
		*		UnitSpec unitSpec : 通信先ユニット仕様
		*		byte shiftMode : 0：Auto, 1：Manual, FF:変更しない
		* 戻り値 成功/失敗
		*****************************************************************************/
		public static bool SetShiftMode(byte slotNo, UnitSpec unitSpec, byte shiftMode)
		{
			byte u = 0x00;
			string cmd = null;

			switch (unitSpec.Category)
			{
			case UnitCategory.FD:
				u = 0x0A;
				cmd = "EXTM_FR_SFT_MODE_SET";
				break;
			default:
				u = 0x0B;
				cmd = "EXTM_RA_SFT_MODE_SET";
				break;
			}

			// Command 0x00 with shiftMode as the only payload byte. No reply length or checker is
			// configured, so true means only that the exchange reported Success, not that the unit
			// echoed the mode.
			var s = UnitCommandSetting.Make(slotNo, u, 0x00, new byte[] { shiftMode }).SetCommandName(cmd);
			var r = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(s);
			return r.Result == CommunicationResult.Success;
		}
		#endregion

		#region GetSubstitutionMovementCnt, SetSubstitutionMovementCnt

		/// <summary>
		/// FD/CS代替遷移回数を取得する（EX31番）
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="fdGears">FD変速段数</param>
		/// <param name="maxFdGears">FD最大変速レベル</param>
		/// <param name="OKRdMax">最大許可遷移数</param>
		/// <param name="substitute">未実施遷移数</param>
		/// <returns>通信結果</returns>
		public static CommunicationResult GetSubstitutionMovementCnt(byte slotNo, byte fdGears, byte maxFdGears, out byte oKRdMax, out byte substitute)
		{
			string commandName = "DCC_CMD_EXTM_RA_ALT_NUM_GET";
			// fdGears and maxFdGears fill bytes 0 and 1 of the request; bytes 2 and 3 are zero.
			byte[] sendParam = new byte[4];
			sendParam[0] = fdGears;
			sendParam[1] = maxFdGears;

			oKRdMax = 0x0;
			substitute = 0x0;

			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x0B, 0x7C, sendParam)
				.SetCommandName(commandName)
				.SetReplyParamLength(4)
				.RemoveLogOutputTimings(CommunicationResult.Success);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				// The four-byte reply is read only at indexes 2 and 3; bytes 0 and 1 are not used,
				// and both outs stay 0 on failure.
				oKRdMax = reply.Parameters[2];
				substitute = reply.Parameters[3];
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "OKRdMax", oKRdMax.ToString());
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "substitute", substitute.ToString());
			}
			return reply.Result;
		}

		/// <summary>
		/// 作動調整域の設定
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="fdGears">FD変速段数</param>
		/// <param name="maxFdGears">FD最大変速レベル</param>
		/// <param name="OKRdMax">最大許可遷移数</param>
		/// <param name="substitute">未実施遷移数</param>
		/// <returns>成功/失敗</returns>
		public static CommunicationResult SetSubstitutionMovementCnt(byte slotNo, byte fdGears, byte maxFdGears, byte oKRdMax, byte substitute)
		{
			// All four values are sent, in the same byte order that GetSubstitutionMovementCnt
			// reads them from its reply.
			byte[] sendParam = new byte[4];
			sendParam[0] = fdGears;
			sendParam[1] = maxFdGears;
			sendParam[2] = oKRdMax;
			sendParam[3] = substitute;

			// Command 0x78 is given no reply length or checker; the echo is compared by hand
			// below.
			UnitCommandSetting setting = UnitCommandSetting.Make(slotNo, 0x0B, 0x78, sendParam)
				.SetCommandName("DCC_CMD_EXTM_RA_ALT_NUM_SET_C")
				.SetSendDataParamReader(paramData => new string[2]
					{
						"OperationRegulatoryArea",
						String.Format("0x{0:X2}", paramData.ToString())
					});

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				// Every reply byte must equal the byte sent at the same index, otherwise Success
				// is demoted to InvalidResult and returned as such.
				if (reply.Parameters[0] != sendParam[0] ||
					reply.Parameters[1] != sendParam[1] ||
					reply.Parameters[2] != sendParam[2] ||
					reply.Parameters[3] != sendParam[3])
				{
					reply.Result = CommunicationResult.InvalidResult;
				}
			}
			return reply.Result;
		}
		#endregion

		#region GetShiftInterval

		/// <summary>
		/// Unit 0x0A, command 0x9C. The single reply byte becomes currentInterval, which stays 0
		/// when the method returns false.
		/// </summary>
		public static bool GetShiftInterval(byte slotNo, out byte currentInterval)
		{
			currentInterval = 0;

			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x0A, 0x9C, new byte[] { 0x00 })
				.SetCommandName("DCC_CMD_EXTM_FR_SYNC_MGN_PTN_GET")
				.SetReplyParamLength(1)
				.RemoveLogOutputTimings(CommunicationResult.Success);
			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				currentInterval = reply.Parameters[0];
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, "DCC_CMD_EXTM_FR_SYNC_MGN_PTN_GET", "MasterShiftInterval", currentInterval.ToString());
			}

			return reply.Result == CommunicationResult.Success;
		}

		public static bool SetShiftInverval(byte slotNo, byte currentInterval)
		{
			// Command 0x98 sends currentInterval as the only payload byte.
			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x0A, 0x98, new byte[1] { currentInterval })
				.SetCommandName("DCC_CMD_EXTM_FR_SYNC_MGN_PTN_SET")
				.SetSendDataParamReader(paramData => new string[2]
					{
						"MasterShiftInterval",
						String.Format("0x{0:X2}", paramData.ToString())
					});

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			// The first reply byte must match the sent interval, otherwise Success is replaced by
			// InvalidResult and the method returns false.
			if (reply.Result == CommunicationResult.Success)
			{
				if (reply.Parameters[0] != currentInterval)
				{
					reply.Result = CommunicationResult.InvalidResult;
				}
			}

			return reply.Result == CommunicationResult.Success;
		}

		#endregion

		#region GetSynchro， SetSynchro

		/// <summary>
		/// 同期変速設定取値
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="mode">RD変速モード</param>
		/// <param name="direction">RD変速方向</param>
		/// <param name="fdPosition">FD位置</param>
		/// <param name="rdPosition">RD位置</param>
		/// <param name="targetPos">目標位置</param>
		/// <returns>RD作動状態</returns>
		public static CommunicationResult GetSynchro(byte slotNo, byte mode, byte direction, byte fdPosition, out byte rdPosition, out byte targetPos)
		{
			string commandName = "DCC_CMD_PCA_SYNC_GET_C";
			rdPosition = 0x0;
			targetPos = 0x0;

			byte[] sendParam = new byte[4];
			// mode and direction are ORed into one byte, so they are meant to sit in separate
			// bits. For example, 0x10 with 0x01 gives 0x11, while overlapping bits would merge and
			// could not be told apart.
			sendParam[0] = (byte)(mode | direction);
			sendParam[1] = fdPosition;

			// Unit 0x32 with command 0xAC; bytes 2 and 3 of the request are zero.
			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x32, 0xAC, sendParam)
				.SetCommandName(commandName)
				.SetReplyParamLength(4)
				.RemoveLogOutputTimings(CommunicationResult.Success);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				// Only reply bytes 2 and 3 are used; they become rdPosition and targetPos, which
				// stay 0 unless the result is Success.
				rdPosition = reply.Parameters[2];
				targetPos = reply.Parameters[3];
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "RdPosition", rdPosition.ToString());
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "TargetPosition", targetPos.ToString());
			}
			return reply.Result;
		}

		/// <summary>
		/// 同期変速設定
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="mode">RD変速モード</param>
		/// <param name="direction">RD変速方向</param>
		/// <param name="fdPosition">FD位置</param>
		/// <param name="rdPosition">RD位置</param>
		/// <param name="targetPos">目標位置</param>
		/// <returns>RD作動状態</returns>
		public static bool SetSynchro(byte slotNo, byte mode, byte direction, byte fdPosition, byte rdPosition, byte targetPos)
		{
			// Packs bytes 0 and 1 the same way as GetSynchro, with rdPosition and targetPos
			// filling bytes 2 and 3.
			byte[] sendParam = new byte[4];
			sendParam[0] = (byte)(mode | direction);
			sendParam[1] = fdPosition;
			sendParam[2] = rdPosition;
			sendParam[3] = targetPos;

			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x32, 0xA8, sendParam)
				.SetCommandName("DCC_CMD_PCA_SYNC_SET_C")
				.SetReplyParamLength(4);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				// The unit must echo all four bytes exactly; any difference turns Success into
				// InvalidResult, so the method returns false.
				if (reply.Parameters[0] != sendParam[0] ||
					reply.Parameters[1] != sendParam[1] ||
					reply.Parameters[2] != sendParam[2] ||
					reply.Parameters[3] != sendParam[3])
				{
					reply.Result = CommunicationResult.InvalidResult;
				}
			}

			return reply.Result == CommunicationResult.Success;
		}

		#endregion

		/// <summary>
		/// Splits fcTeethPtn into two 4-bit halves, so 0x5A sends 0x0A in byte 0 and 0x05 in byte
		/// 1. Bits above bit 7 are masked off, so only values 0 through 0xFF round-trip.
		/// </summary>
		public static bool SetFcTeethPtn(byte slotNo, int fcTeethPtn)
		{
			byte[] sendParam = new byte[2];
			sendParam[0] = (byte)(fcTeethPtn & 0xF); //LOW Bit
			sendParam[1] = (byte)((fcTeethPtn & 0xF0) >> 4); //HIGH Bit

			// Unit 0x0A, command 0xB0. The log reader prints the high half before the low half,
			// and with no reply checker the stored value is not compared against the reply.
			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x0A, 0xB0, sendParam)
				.SetCommandName("DCC_CMD_EXTM_FR_TEETH_PTN_SET")
				.SetSendDataParamReader(paramData => new string[4]
					{
						"fc_teeth_ptn_High",
						String.Format("0x{0:X2}",paramData[1]),
						"fc_teeth_ptn_Low",
						String.Format("0x{0:X2}",paramData[0])
					});

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
			return reply.Result == CommunicationResult.Success;
		}

		/// <summary>
		/// Same nibble split as SetFcTeethPtn, but sent to unit 0x0B; the command ID 0xB0 is
		/// shared, and only the unit value separates the two.
		/// </summary>
		public static bool SetCsTeethPtn(byte slotNo, int csTeethPtn)
		{
			byte[] sendParam = new byte[2];
			sendParam[0] = (byte)(csTeethPtn & 0xF); //LOW Bit
			sendParam[1] = (byte)((csTeethPtn & 0xF0) >> 4); //HIGH Bit

			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x0B, 0xB0, sendParam)
				.SetCommandName("DCC_CMD_EXTM_RA_TEETH_PTN_SET")
				.SetSendDataParamReader(paramData => new string[4]
					{
						"cs_teeth_ptn_High",
						String.Format("0x{0:X2}",paramData[1]),
						"cs_teeth_ptn_Low",
						String.Format("0x{0:X2}",paramData[0])
					});

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
			return reply.Result == CommunicationResult.Success;
		}

		/// <summary>
		/// Queries the unit only if IsFcTeethPtn approves its name and firmware. Otherwise
		/// &amp;&amp; short-circuits, nothing is sent, and the method returns false with fcTeethPtn
		/// 0.
		/// </summary>
		public static bool GetFcTeethPtn(Unit target, out int fcTeethPtn)
		{
			fcTeethPtn = 0;

			return IsFcTeethPtn(target) && GetFcTeethPtn(target.SlotNo, out fcTeethPtn);
		}

		public static bool GetFcTeethPtn(byte slotNo, out int fcTeethPtn)
		{
			fcTeethPtn = 0;

			string commandName = "DCC_CMD_EXTM_FR_TEETH_PTN_GET";
			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x0A, 0xB4, new byte[1])
				.SetCommandName(commandName)
				.SetReplyParamLength(2)
				.RemoveLogOutputTimings(CommunicationResult.Success);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				// Reassembles the two halves: reply bytes 0x0A and 0x05 give 0x0A | 0x50 = 0x5A,
				// the value SetFcTeethPtn split.
				fcTeethPtn = reply.Parameters[0] | (reply.Parameters[1] << 4);
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "fc_teeth_ptn_High", string.Format("0x{0:X2}", reply.Parameters[1]), "fc_teeth_ptn_Low", string.Format("0x{0:X2}", reply.Parameters[0]));
			}
			return reply.Result == CommunicationResult.Success;
		}

		public static bool GetCsTeethPtn(Unit target, out int csTeethPtn)
		{
			csTeethPtn = 0;

			// Same gate as GetFcTeethPtn(Unit): IsCsTeethPtn false means no exchange and a false
			// return.
			return IsCsTeethPtn(target) && GetCsTeethPtn(target.SlotNo, out csTeethPtn);
		}

		/// <summary>
		/// Unit 0x0B with command 0xB4, mirroring GetFcTeethPtn; the value is rebuilt from the two
		/// 4-bit halves in the same way.
		/// </summary>
		public static bool GetCsTeethPtn(byte slotNo, out int csTeethPtn)
		{
			csTeethPtn = 0;
			string commandName = "DCC_CMD_EXTM_RA_TEETH_PTN_GET";
			UnitCommandSetting setting = UnitCommandSetting
				.Make(slotNo, 0x0B, 0xB4, new byte[1])
				.SetCommandName(commandName)
				.SetReplyParamLength(2)
				.RemoveLogOutputTimings(CommunicationResult.Success);

			UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

			if (reply.Result == CommunicationResult.Success)
			{
				csTeethPtn = reply.Parameters[0] | (reply.Parameters[1] << 4);
				EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "cs_teeth_ptn_High", string.Format("0x{0:X2}", reply.Parameters[1]), "cs_teeth_ptn_Low", string.Format("0x{0:X2}", reply.Parameters[0]));
			}
			return reply.Result == CommunicationResult.Success;
		}

		/// <summary>
		/// Only two names are gated, by comparing Version.ToInteger() with the configured minimum
		/// firmware version; any other name, unknown ones included, returns true.
		/// </summary>
		public static bool IsFcTeethPtn(Unit targetUnit)
		{
			switch (targetUnit.Name)
			{
			case "FD-M9050":
			case "FD-M9070":
				return (targetUnit.Version.ToInteger() >= CompatibilityConfig.RequiredFirmwareVersion_Teeth_ptn_Fd9050.ToInteger());
			default:
				return true;
			}
		}

		public static bool IsCsTeethPtn(Unit targetUnit)
		{
			// Two gates apply: three names share one configured minimum firmware version and two
			// others share another. Every remaining name returns true without a version check.
			switch (targetUnit.Name)
			{
			case "RD-6870-GS":
			case "RD-6870-SS":
			case "RD-9070":
				return (targetUnit.Version.ToInteger() >= CompatibilityConfig.RequiredFirmwareVersion_Teeth_ptn_Rd6870.ToInteger());
			case "RD-M9050-GS":
			case "RD-M9050-SGS":
				return (targetUnit.Version.ToInteger() >= CompatibilityConfig.RequiredFirmwareVersion_Teeth_ptn_Rd9050.ToInteger());
			default:
				return true;
			}
		}

	}
}
