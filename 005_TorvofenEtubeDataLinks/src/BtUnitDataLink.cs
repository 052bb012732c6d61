/*
 * Reads and controls a battery through unit commands and memory reads. StopBatteryDischarge sends
 * one command and reports whether the reply succeeded. GetBatteryVersion turns a memory value into
 * a four-part FirmwareVersion. GetLatestProtectionLog walks the protection-log numbers and loads
 * each one through GetProtectionLog, which joins eight memory replies into one 30-byte record; it
 * keeps the record with the newest timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
	public class BtUnitDataLink
	{
		/// <summary>
		/// Number of memory replies that make up one protection log; GetProtectionLog rejects any
		/// read that does not return exactly this many.
		/// </summary>
		private const int protectionLogSequenceCount = 8;

		/// <summary>
		/// バッテリーの放電を停止する
		/// </summary>
		/// <param name="slotNo"></param>
		public static bool StopBatteryDischarge(byte slotNo)
		{
			// A single zero byte is the only parameter; the call counts as done only when the
			// reply result is CommunicationResult.Success.
			var parameter = new byte[] { 0 };

			var setting = UnitCommandSetting.Make(slotNo, 0x26, 0x08, parameter)
				.SetCommandName("DCC_CMD_MBT_PWS_STAT_SET");		// コマンド名設定

			var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
			return (reply.Result == CommunicationResult.Success);
		}


		/// <summary>
		/// バッテリーファームウェアバージョンを取得する
		/// </summary>
		/// <param name="slotNo"></param>
		/// <param name="version"></param>
		/// <returns></returns>
		public static bool GetBatteryVersion(byte slotNo, out FirmwareVersion version)
		{
			int radix = 0x10;
			version = null;
			var ver = EtubeDataLinksMemoryData.GetMemoryData(slotNo, (byte)LoggingData.BtBatteryFirmVersion.DriveUnitNo
				, (byte)LoggingData.BtBatteryFirmVersion.LogNoOfRom, (byte)LoggingData.BtBatteryFirmVersion.MemoryLength);
			if (ver == null) return false;
			
			// Only the two lowest bytes are used, and on a little-endian machine index 0 is the
			// lowest. Each byte is printed as hex and every hex digit becomes one version part:
			// 0x1234 gives bb = "12" and aa = "34", so the version is 1.2.3.4.
			byte[] aaybb = System.BitConverter.GetBytes((UInt32)ver);
			
			if (aaybb.Length < 2) return false;

			var aa = aaybb[0].ToString("X");
			var bb = aaybb[1].ToString("X");
			
			// ToString("X") drops leading zeros, so a single digit is taken as the low part and
			// the high part becomes 0: byte 0x05 prints as "5" and becomes parts 0 and 5.
			var fromVersion1 = bb.Length > 1 ? Convert.ToByte(bb.Substring(0, 1), radix) : (byte)0x00;
			var fromVersion2 = bb.Length > 1 ? Convert.ToByte(bb.Substring(1, 1), radix) : Convert.ToByte(bb.Substring(0, 1), radix);
			var fromVersion3 = aa.Length > 1 ? Convert.ToByte(aa.Substring(0, 1), radix) : (byte)0x00;
			var fromVersion4 = aa.Length > 1 ? Convert.ToByte(aa.Substring(1, 1), radix) : Convert.ToByte(aa.Substring(0, 1), radix);

			version = new FirmwareVersion( fromVersion1 , fromVersion2 , fromVersion3, fromVersion4);

			return true;
		}

        /// <summary>
        /// 最新ProtectionLogを取得する
        /// </summary>
        /// <param name="slotNo"></param>
        /// <returns></returns>
        public static byte[] GetLatestProtectionLog(byte slotNo)
        {
            // Starts from DateTime.MinValue so that the first log with a valid timestamp always
            // replaces it.
            var defaultDateTime = DateTime.MinValue;
            byte[] latestProtectionLog = null;
            for (byte logNumber = (byte)LoggingData.BtBattery.ProtectionLogStart;
                logNumber <= (byte)LoggingData.BtBattery.ProtectionLogEnd;
                logNumber++)
            {
                var protectionLog = GetProtectionLog(slotNo, logNumber);
                // A failed read also stops the scan, so no log after it is examined.
                if (protectionLog == null || ((IEnumerable<byte>)protectionLog).All(l => l == 0xFF))
                {
                    //必ず最新から詰まっているロジックなので
                    //ログが全部ないログの最新情報は読み取りが終了する
                    break;
                }
                DateTime dt;
                try
                {
                    // The first six bytes are the year counted from 2000, then month, day, hour,
                    // minute and second. An impossible combination such as month 0 throws, and
                    // only that log is skipped; the scan goes on.
                    dt = new DateTime(2000 + protectionLog[0], protectionLog[1], protectionLog[2], protectionLog[3], protectionLog[4], protectionLog[5], DateTimeKind.Utc);
                }
                catch
                {
                    continue;
                }
                // Strict comparison: among logs with equal timestamps the one with the lower log
                // number is kept. Null is returned when no log had a valid timestamp.
                if (defaultDateTime < dt)
                {
                    latestProtectionLog = protectionLog;
                    defaultDateTime = dt;
                }
            }
            return latestProtectionLog;
        }

        /// <summary>
        /// ProtectionLogを取得する
        /// </summary>
        /// <param name="slotNo"></param>
        /// <param name="logNumber"></param>
        /// <returns></returns>
        public static byte[] GetProtectionLog(byte slotNo,byte logNumber)
        {
            // Each key of the returned map holds one reply; the keys are sorted so the chunks are
            // joined in key order rather than dictionary order.
            var memoryDataBytes = EtubeDataLinksMemoryData.GetMemoryDataBytes(slotNo, (byte)LoggingData.BtBattery.DriveUnitNo, logNumber, protectionLogSequenceCount);
            if (memoryDataBytes.Count != protectionLogSequenceCount)
            {
                //成功メッセージが8つ返ってこなかったので失敗
                return null;
            }
            var keys = new List<byte>(memoryDataBytes.Keys);
            keys.Sort();
            // Fixed 30-byte record: chunks are copied until it is full and any excess is dropped,
            // while a shorter read leaves trailing zeros. If each of the 8 chunks held 4 bytes,
            // seven would fill 28 bytes and only 2 bytes of the eighth would be copied.
            byte[] logData = new byte[30];
            int setIndex = 0;
            foreach (var key in keys)
            {
                int copyValue = Math.Min(memoryDataBytes[key].Length, logData.Length - setIndex);
                Array.Copy(memoryDataBytes[key], 0, logData, setIndex, copyValue);
                setIndex += copyValue;
            }
            return logData;
        }

	}
}
