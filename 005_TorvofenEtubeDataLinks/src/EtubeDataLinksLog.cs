/*
 * Formats log lines for slave-unit commands, responses, errors and raw frames, and passes them to
 * the inherited Log methods. Each unit-facing method first turns a slot number into a label
 * through GetUnitModelNoOrSlotName. It then appends a parameter suffix that is either empty or of
 * the form " (key = value, ...)". Raw byte arrays are rendered by MakeLogText as a length followed
 * by hex bytes. Overloads taking whole response or request frames read the error code from index 2
 * and log nothing if the frame is too short.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;
using Commons;

namespace Torvofen.EtubeDataLinks {
	/// <summary>
	/// e-tubeプロジェクトで用いるログ出力機能を提供するクラスです。
	/// </summary>
	public class EtubeDataLinksLog : Log {
		/// <summary>スレーブユニットの通信に関するログメッセージを出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="msg">メッセージ</param>
		public static void CommunicationLog(int slotNo, string msg) {
			// Resolves the slot to a model number or slot name, then hands the message to the base
			// communication log unchanged.
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), msg);
		}

		/// <summary>スレーブユニットへのコマンドを送信する旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		public static void SendCommandLog(int slotNo, string commandName) {
			// Produces "Send " plus the command name, with no parameter suffix.
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), "Send " + commandName);
		}

		/// <summary>スレーブユニットへのコマンドを送信する旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		/// <param name="parameters">コマンドパラメータ</param>
		public static void SendCommandLog(int slotNo, string commandName, Dictionary<string, string> parameters) {
			// The dictionary suffix lists entries in enumeration order; an empty or null
			// dictionary adds nothing.
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), string.Format("Send {0}{1}", commandName, EtubeDataLinksLog.MakeParametersText(parameters)));
		}
		/// <summary>スレーブユニットへのコマンドを送信する旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		/// <param name="parameters">コマンドパラメータ</param>
		public static void SendCommandLog(int slotNo, string commandName, params string[] parameters) {
			// The params array is read as alternating key and value strings, so ("A", "1", "B",
			// "2") logs " (A = 1, B = 2)".
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), string.Format("Send {0}{1}", commandName, EtubeDataLinksLog.MakeParametersText(parameters)));
		}
		/// <summary>スレーブユニットへのコマンドを送信する旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		/// <param name="paramValues">パラメタの値</param>
		/// <param name="paramNames">パラメタの名前</param>
		public static void SendCommandLog(int slotNo, string commandName, byte[] paramValues, params string[] paramNames) {
			// Values and names are paired by position, and the shorter array limits how many pairs
			// are logged.
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), string.Format("Send {0}{1}", commandName, EtubeDataLinksLog.MakeParametersText(paramValues, paramNames)));
		}

		/// <summary>スレーブユニットへのコマンドを送信する旨をログ出力します。</summary>
		/// <param name="setting">コマンド送信情報</param>
		public static void SendCommandLog(CommandSetting setting) {
			// Settings that are not UnitCommandSetting are labelled as slot 0, which then goes
			// through the ordinary slot lookup.
			string target = null;
			var s = setting as UnitCommandSetting;
			if (s != null) {
				target = EtubeDataLinksLog.GetUnitModelNoOrSlotName(s.SlotNo);
			} else {
				target = EtubeDataLinksLog.GetUnitModelNoOrSlotName(0);
			}

			// A null command name becomes empty, and the separating space is then dropped.
			// Example: name "X" and two bytes 01 AB give "label <<< X 2 bytes. 0x01 0xAB".
			string commandName = setting.CommandName ?? string.Empty;
			string paramLogString = EtubeDataLinksLog.MakeLogText(setting.SendData);
			ApplicationLog(string.Format("{0} <<< {1}{2}{3}", target, commandName, (commandName != string.Empty) ? " " : string.Empty, paramLogString));

			// When the setting supplies a reader delegate, its decoded parameters are written as a
			// second line through the string-target communication log, because target is already
			// resolved.
			if (setting.SendDataParamReader != null) {
				var r = setting.SendDataParamReader(setting.SendData);
				var logString = EtubeDataLinksLog.MakeParametersText(r);
				CommunicationLog(target, string.Format("Send {0}{1}", commandName, logString));
			}
		}

		/// <summary>スレーブユニットからの正応答がされた旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		public static void ReceiveNormalResponseLog(int slotNo, string commandName) {
			// Logs only the command name, with no response data.
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), "Receive normal response to " + commandName);
		}

		/// <summary>スレーブユニットからの正応答がされた旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		/// <param name="responseData">応答データのディクショナリー</param>
		public static void ReceiveNormalResponseLog(int slotNo, string commandName, Dictionary<string, string> responseData) {
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), string.Format("Receive normal response to {0}{1}", commandName, EtubeDataLinksLog.MakeResponseDataText(responseData)));
		}
		/// <summary>スレーブユニットからの正応答がされた旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		/// <param name="responseData">応答データのディクショナリー</param>
		public static void ReceiveNormalResponseLog(int slotNo, string commandName, params string[] responseData) {
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), string.Format("Receive normal response to {0}{1}", commandName, EtubeDataLinksLog.MakeResponseDataText(responseData)));
		}

		/// <summary>スレーブユニットからのエラー応答がされた旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		/// <param name="errorByte">エラー値</param>
		public static void ReceiveErrorResponseLog(int slotNo, string commandName, byte errorByte) {
			// The error byte is logged both as a decimal number and as the text UnitCommandDefine
			// gives for it.
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), string.Format("Receive error response to {0} (errno = {1} [{2}])", commandName, errorByte, UnitCommandDefine.GetErrText(errorByte)));
		}
		/// <summary>
		/// スレーブユニットからのエラー応答がされた旨をログ出力します。
		/// </summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		/// <param name="responseBytes">応答レスポンス</param>
		public static void ReceiveErrorResponseLog(int slotNo, string commandName, byte[] responseBytes) {
			// The error code sits at index 2, so a frame needs at least 3 bytes. A null or shorter
			// array is skipped silently.
			if (responseBytes != null && 2 < responseBytes.Length) {
				EtubeDataLinksLog.ReceiveErrorResponseLog(slotNo, commandName, responseBytes[2]);
			}
		}

		/// <summary>スレーブユニットからのエラーリクエストがされた旨をログ出力します。</summary>
		/// <param name="commandName">コマンド名</param>
		/// <param name="errorByte">エラー値</param>
		public static void ReceiveErrorRequestLog(string commandName, byte errorByte) {
			// Slot -1 makes GetUnitModelNoOrSlotName label the line as the PC interface rather
			// than a slave slot.
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(-1), string.Format("Receive error request command {0} (errno = {1} [{2}])", commandName, errorByte, UnitCommandDefine.GetErrText(errorByte)));
		}
		/// <summary>
		/// スレーブユニットからのエラーリクエストがされた旨をログ出力します。
		/// </summary>
		/// <param name="commandName">コマンド名</param>
		/// <param name="requestBytes">応答レスポンス</param>
		public static void ReceiveErrorRequestLog(string commandName, byte[] requestBytes) {
			// Same rule as the response overload: index 2 holds the error code, and short or null
			// frames log nothing.
			if (requestBytes != null && 2 < requestBytes.Length) {
				EtubeDataLinksLog.ReceiveErrorRequestLog(commandName, requestBytes[2]);
			}
		}

		/// <summary>スレーブユニットからのチェックサム不正応答がされた旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		public static void ReceiveChecksumErrorResponseLog(int slotNo, string commandName) {
			// Records only which command got the checksum-failed reply; the bad bytes themselves
			// are not logged here.
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), "Receive checksum error response to " + commandName);
		}

		/// <summary>スレーブユニットからの応答が無い（タイムアウトが発生する）旨をログ出力します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <param name="commandName">コマンド名</param>
		public static void ReceiveTimeoutLog(int slotNo, string commandName) {
			// The command name is embedded, giving for example "Receiving X timeout occurs".
			Log.CommunicationLog(EtubeDataLinksLog.GetUnitModelNoOrSlotName(slotNo), string.Format("Receiving {0} timeout occurs", commandName));
		}

		/// <summary>リトライ時のログを出力します。</summary>
		/// <param name="retryCount">リトライカウント</param>
		/// <param name="maxRetryCount">最大リトライ回数</param>
		public static void RetryLog(int retryCount, int maxRetryCount) {
			// Example: RetryLog(2, 3) writes the warning "Retry 2/3...".
			Log.WarningLog(string.Format("Retry {0}/{1}...", retryCount, maxRetryCount));
		}

		/// <summary>パソコンインターフェース・ユニットへ送信データの内容を出力します。</summary>
		/// <param name="bytes">送信データ</param>
		public static void SendRawDataLog(byte[] bytes) {
			// Passes a fixed stack index of 2 to GetCallerName; a caller at another call depth
			// should use the two-argument overload with its own index.
			EtubeDataLinksLog.SendRawDataLog(bytes, 2);
		}

		/// <summary>パソコンインターフェース・ユニットへ送信データの内容を出力します。</summary>
		/// <param name="bytes">送信データ</param>
		/// <param name="stackIndex">呼び出し元のスタックインデックス</param>
		public static void SendRawDataLog(byte[] bytes, int stackIndex) {
			// The caller name comes first, giving for example "Name: Send 2 bytes. 0x01 0xAB".
			string callerName = EtubeCommon.GetCallerName(stackIndex);
			string logText = EtubeDataLinksLog.MakeLogText(bytes);
			ApplicationLog(string.Format("{0}: Send {1}", callerName, logText));
		}

		/// <summary>パソコンインターフェース・ユニットへ送信データの内容を出力します。</summary>
		/// <param name="bytes">送信データ</param>
		/// <param name="stackIndex">呼び出し元のスタックインデックス</param>
		public static void SendRawDataFwUpdateLog(byte[] bytes, int stackIndex) {
			string callerName = EtubeCommon.GetCallerName(stackIndex);
			string logText = EtubeDataLinksLog.MakeLogText(bytes);
			// Same as SendRawDataLog except for the "**" prefix and the extra true argument to
			// ApplicationLog.
			ApplicationLog(string.Format("**{0}: Send {1}", callerName, logText), true);
		}

		/// <summary>パソコンインターフェース・ユニットから受信データの内容を出力します。</summary>
		/// <param name="bytes">受信データ</param>
		public static void ReceivedRawDataLog(byte[] bytes) {
			// Uses the same fixed stack index of 2 as SendRawDataLog.
			EtubeDataLinksLog.ReceivedRawDataLog(bytes, 2);
		}

		/// <summary>パソコンインターフェース・ユニットから受信データの内容を出力します。</summary>
		/// <param name="bytes">受信データ</param>
		/// <param name="stackIndex">呼び出し元のスタックインデックス</param>
		public static void ReceivedRawDataLog(byte[] bytes, int stackIndex) {
			string callerName = EtubeCommon.GetCallerName(stackIndex);
			string logText = EtubeDataLinksLog.MakeLogText(bytes);
			ApplicationLog(string.Format("{0}: Receive {1}", callerName, logText));
		}

		/// <summary>パソコンインターフェース・ユニットから受信データの内容を出力します。</summary>
		/// <param name="bytes">受信データ</param>
		/// <param name="stackIndex">呼び出し元のスタックインデックス</param>
		public static void ReceivedRawDataFwUpdateLog(byte[] bytes, int stackIndex) {
			string callerName = EtubeCommon.GetCallerName(stackIndex);
			string logText = EtubeDataLinksLog.MakeLogText(bytes);
			// Receive counterpart of SendRawDataFwUpdateLog, with the same "**" prefix and true
			// argument.
			ApplicationLog(string.Format("**{0}: Receive {1}", callerName, logText), true);
		}

		/// <summary>指定スロット番号からユニットモデル番号を取得します。如何なるユニットとも通信していない場合はスロット番号からスロット名を取得します。</summary>
		/// <param name="slotNo">スロット番号</param>
		/// <returns>ユニットモデル番号</returns>
		private static string GetUnitModelNoOrSlotName(int slotNo) {
			// Both -1 and 255 mean the PC interface; its model number is used when present,
			// otherwise the literal "PC interface".
			string name = string.Empty;
			switch (slotNo) {
				case -1:
				case 255:
					if (UnitManager.PcInterfaceInfo.IsExist == true) {
						name = UnitManager.PcInterfaceInfo.Unit.UnitSpec.ModelNo;
					} else {
						name = "PC interface";
					}
					break;
				default:
					// Units are not looked up while UnitManager reports an update in progress, so
					// slot numbers are shown instead.
					if (UnitManager.IsUpdating == false) {
						// The int is cast to byte for the lookup, so values outside 0..255 wrap,
						// while any fallback text still shows the original number.
						var unit = UnitManager.Get((byte)slotNo);
						if (unit != null) {
							name = unit.UnitSpec.ModelNo;
						}
					}
					if (string.IsNullOrEmpty(name)) {
						// Example: slot 3 with no known unit yields "slot 3".
						name = "slot " + slotNo;
					}
					break;
			}
			return name;
		}

		/// <summary>コマンドパラメータから送信データ内容文字を作成します。</summary>
		/// <param name="parameters">コマンドパラメータ</param>
		/// <returns>作成した「送信データ内容文字」</returns>
		private static string MakeParametersText(Dictionary<string, string> parameters) {
			StringBuilder result = new StringBuilder();

			if (parameters != null && 0 < parameters.Count) {
				result.Append(" (");
				foreach (var pair in parameters) {
					result.AppendFormat("{0} = {1}, ", pair.Key, pair.Value);
				}
				// The trim removes the last ", " left by the loop.
				result.Remove(result.Length - 2, 2);	// 末尾の「, 」を消去
				result.Append(")");
			}

			return result.ToString();
		}
		/// <summary>コマンドパラメータから送信データ内容文字を作成します。</summary>
		/// <param name="parameters">コマンドパラメータ</param>
		/// <returns>作成した「送信データ内容文字」</returns>
		private static string MakeParametersText(string[] parameters) {
			StringBuilder result = new StringBuilder();

			if (parameters != null && 0 < parameters.Length) {
				result.Append(" (");
				// Reads strings in pairs; a trailing unpaired element is ignored, so {"a","1","b"}
				// gives " (a = 1)".
				for (int i = 0; i + 1 < parameters.Length; i += 2) {
					string key = parameters[i];
					string value = parameters[i + 1];
					result.AppendFormat("{0} = {1}, ", key, value);
				}
				result.Remove(result.Length - 2, 2);	// 末尾の「, 」を消去
				result.Append(")");
			}

			return result.ToString();
		}
		/// <summary>コマンドパラメータから送信データ内容文字を作成します。</summary>
		/// <param name="paramValues">パラメタの値</param>
		/// <param name="paramNames">パラメタの名前</param>
		/// <returns>作成した「送信データ内容文字」</returns>
		private static string MakeParametersText(byte[] paramValues, params string[] paramNames) {
			StringBuilder result = new StringBuilder();

			if (paramValues != null && paramNames != null) {
				// Example: values {10, 20, 30} with names {"A", "B"} give " (A = 10, B = 20)".
				// Bytes print in decimal.
				int count = Math.Min(paramValues.Length, paramNames.Length);
				if (0 < count) {
					result.Append(" (");
					for (int i = 0; i < count; i++) {
						string key = paramNames[i];
						string value = paramValues[i].ToString();
						result.AppendFormat("{0} = {1}, ", key, value);
					}
					result.Remove(result.Length - 2, 2);  // 末尾の「, 」を消去
					result.Append(")");
				}
			}
			return result.ToString();
		}

		/// <summary>コマンド応答データから文字を作成します。</summary>
		/// <param name="responseData">コマンド応答データ</param>
		/// <returns>作成した「応答データ内容文字」</returns>
		private static string MakeResponseDataText(Dictionary<string, string> responseData) {
			StringBuilder result = new StringBuilder();

			// Same format as the dictionary MakeParametersText, used for response data.
			if (responseData != null && 0 < responseData.Count) {
				result.Append(" (");
				foreach (var pair in responseData) {
					result.AppendFormat("{0} = {1}, ", pair.Key, pair.Value);
				}
				result.Remove(result.Length - 2, 2);	// 末尾の「, 」を消去
				result.Append(")");
			}

			return result.ToString();
		}
		/// <summary>コマンド応答データから文字を作成します。</summary>
		/// <param name="responseData">コマンド応答データ</param>
		/// <returns>作成した「応答データ内容文字」</returns>
		private static string MakeResponseDataText(params string[] responseData) {
			StringBuilder result = new StringBuilder();

			if (responseData != null && 0 < responseData.Length) {
				result.Append(" (");
				// Pairs strings the same way as the string-array MakeParametersText.
				for (int i = 0; i + 1 < responseData.Length; i += 2) {
					string key = responseData[i];
					string value = responseData[i + 1];
					result.AppendFormat("{0} = {1}, ", key, value);
				}
				result.Remove(result.Length - 2, 2);	// 末尾の「, 」を消去
				result.Append(")");
			}

			return result.ToString();
		}

		/// <summary>ログ用文字を作成します。</summary>
		/// <param name="bytes">データ</param>
		/// <returns>作成したログ用文字</returns>
		private static string MakeLogText(byte[] bytes) {
			// Expects a non-null array. Example: {0x01, 0xAB} becomes "2 bytes. 0x01 0xAB", and an
			// empty array becomes "0 bytes.".
			StringBuilder result = new StringBuilder();
			result.Append(string.Format("{0} bytes.", bytes.Length));
			foreach (byte b in bytes) {
				result.Append(" 0x" + b.ToString("X2"));
			}
			return result.ToString();
		}
	}
}
