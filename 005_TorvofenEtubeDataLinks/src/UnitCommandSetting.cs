/*
 * Describes one unit command for the data link. Make stores the slot, group, command and
 * parameters, then packs them once into SendData as slot, group and command followed by the
 * parameters. The constructor sets the defaults every instance starts from: control info 0x48,
 * reply parameter length 0, a window message on communication errors, and logging for Success,
 * SendOnly and DataError. The Set methods return this for chaining; those marked new hide the base
 * versions to keep the UnitCommandSetting type, while reply length, reply checker and log timings
 * are kept only in this class.
 */
namespace Torvofen.EtubeDataLinks
{
    using System;
    using System.Collections.Generic;

    using Torvofen.SMPCE1COM;
    using static Commons.Extensions;

    /// <summary>
    /// ユニットコマンド設定クラス。
    /// </summary>
    /// <seealso cref="Torvofen.SMPCE1COM.CommandSetting" />
    public class UnitCommandSetting : CommandSetting
    {
        /// <summary>
        /// プロトコルバージョン2のコントロールインフォメーション。
        /// </summary>
        private const byte ControlInfoProtocolVer2 = 0x48;

        /// <summary>
        /// デフォルトコントロールインフォメーションを設定します。
        /// </summary>
        internal UnitCommandSetting()
        {
            // The same 0x48 value the speedup framing in RenesasMicomUtils sends with.
            this.ControlInfo = ControlInfoProtocolVer2;
            this.ReplyParamLength = 0;
            this.SetIsSendWindowMessageOnDeviceCommunicationError(true);
            // Logging starts on for these three results; SetLogOutputTimings, AddLogOutputTimings
            // and RemoveLogOutputTimings edit this bit set later.
            this.LogOutputTimings = CommunicationResult.Success | CommunicationResult.SendOnly | CommunicationResult.DataError;
        }

        /// <summary>
        /// スロットＮｏを取得もしくは設定します。
        /// </summary>
        public byte SlotNo
        {
            get;
            private set;
        }

        /// <summary>
        /// グループＩＤを取得もしくは設定します。
        /// </summary>
        public byte GroupId
        {
            get;
            private set;
        }

        /// <summary>
        /// コマンドＩＤを取得もしくは設定します。
        /// </summary>
        public byte CommandId
        {
            get;
            private set;
        }

        /// <summary>
        /// パラメータを取得もしくは設定します。
        /// </summary>
        public byte[] Parameters
        {
            get;
            private set;
        }

        /// <summary>
        /// 返信長を取得もしくは設定します。
        /// </summary>
        public int ReplyParamLength
        {
            get;
            private set;
        }

        /// <summary>
        /// 返信パラメータ内容チェック関数を取得もしくは設定します。
        /// </summary>
        public Func<byte[], bool> ReplyParamChecker
        {
            get;
            private set;
        }

        /// <summary>
        /// ログ出力タイミングを取得もしくは設定します。
        /// </summary>
        public CommunicationResult LogOutputTimings
        {
            get;
            private set;
        }

        /// <summary>
        /// ユニットコマンド設定オブジェクトを新規生成します。プロパティ<see cref="CommandSetting.SendData"/>
        /// にはユニットコマンド形式のデータがセットされています。(ホストコマンドのスロットNo･ユニットグループID･ユニットコマンドID)
        /// </summary>
        /// <param name="slotNo">スロットNo。</param>
        /// <param name="groupCode">グループＩＤ。</param>
        /// <param name="commandCode">コマンドＩＤ。</param>
        /// <param name="parameter">パラメータ。</param>
        /// <returns>ユニットコマンド設定。</returns>
        public static UnitCommandSetting Make(byte slotNo, byte groupCode, byte commandCode, byte[] parameter)
        {
            // The constructor is internal, so code outside the assembly gets instances through
            // Make; its defaults are applied before these initializers run.
            var cs = new UnitCommandSetting() { 
                SlotNo = slotNo,
                GroupId = groupCode,
                CommandId = commandCode,
                Parameters = parameter
            };

            // SendData is built here and nowhere else, and the four properties have private
            // setters, so the packed bytes match the values passed to Make.
            cs.SetSendData();

            return cs;
        }

        /// <summary>
        /// コマンド名を設定します。
        /// </summary>
        /// <param name="commandName">コマンド名。</param>
        /// <returns>コマンド設定。</returns>
        public new UnitCommandSetting SetCommandName(string commandName)
        {
            // Calling through a CommandSetting reference reaches the base method instead, which
            // sets the same value but returns the base type and ends UnitCommandSetting chaining.
            base.SetCommandName(commandName);
            return this;
        }

        /// <summary>
        /// 返信応答を待つかどうかを設定します。
        /// </summary>
        /// <param name="needReplyWaiting">送信後に返信応答を待つかどうか。</param>
        /// <returns>コマンド設定。</returns>
        public new UnitCommandSetting SetNeedReplyWaiting(bool needReplyWaiting)
        {
            base.SetNeedReplyWaiting(needReplyWaiting);
            return this;
        }

        /// <summary>
        /// タイムアウトミリ秒を設定します。
        /// </summary>
        /// <param name="timeoutMillis">タイムアウトミリ秒。</param>
        /// <returns>コマンド設定。</returns>
        public new UnitCommandSetting SetTimeout(int timeoutMillis)
        {
            base.SetTimeout(timeoutMillis);
            return this;
        }

        /// <summary>
        /// リトライ回数を設定します。
        /// </summary>
        /// <param name="maxRetryCount">送信者が返事を受け取れないときのリトライ回数。</param>
        /// <returns>コマンド設定。</returns>
        public new UnitCommandSetting SetMaxRetryCount(int maxRetryCount)
        {
            base.SetMaxRetryCount(maxRetryCount);
            return this;
        }

        /// <summary>
        /// 送信パラメータ詳細テキスト化関数を設定します。
        /// </summary>
        /// <param name="paramReader">パラメータ詳細テキスト化関数。</param>
        /// <returns>コマンド設定。</returns>
        public new UnitCommandSetting SetSendDataParamReader(Func<byte[], string[]> paramReader)
        {
            base.SetSendDataParamReader(paramReader);
            return this;
        }

        /// <summary>
        /// 正常応答パラメータ詳細テキスト化関数を設定します。
        /// </summary>
        /// <param name="paramReader">パラメータ詳細テキスト化関数。</param>
        /// <returns>コマンド設定。</returns>
        public new UnitCommandSetting SetNormalResponseParamReader(Func<byte[], string[]> paramReader)
        {
            base.SetNormalResponseParamReader(paramReader);
            return this;
        }

        /// <summary>
        /// 通信異常時にウインドウメッセージをポストするかどうかをメソッドチェーン構文で指定します。
        /// </summary>
        /// <param name="isPost">通信異常時にウインドウメッセージをポストするかどうか。</param>
        /// <returns>コマンド設定。</returns>
        public new UnitCommandSetting SetIsSendWindowMessageOnDeviceCommunicationError(bool isPost)
        {
            base.SetIsSendWindowMessageOnDeviceCommunicationError(isPost);
            return this;
        }

        /// <summary>
        /// 返信応答で受領するユニットコマンドのパラメータの長さを指定します。
        /// </summary>
        /// <param name="length">返信応答で受領するユニットコマンドのパラメータの長さ。</param>
        /// <returns>コマンド設定。</returns>
        public UnitCommandSetting SetReplyParamLength(int length)
        {
            // Stored only; the default is 0, and RenesasMicomUtils sets 5 for bootloader command
            // replies without speedup.
            this.ReplyParamLength = length;
            return this;
        }

        /// <summary>
        /// 返信確認方法を指定します。
        /// </summary>
        /// <param name="checker">返信確認方法の処理。</param>
        /// <returns>コマンド設定。</returns>
        public UnitCommandSetting SetReplyParamChecker(Func<byte[], bool> checker)
        {
            // Stored for the sender to test reply parameters; RenesasMicomUtils passes a check of
            // the second parameter byte against the expected reply code.
            this.ReplyParamChecker = checker;
            return this;
        }

        /// <summary>
        /// ログ出力するタイミングを指定します。タイミングは|（ビット単位のOR）で複数設定することができます。
        /// </summary>
        /// <param name="timings">ログ出力タイミング。</param>
        /// <returns>コマンド設定。</returns>
        public UnitCommandSetting SetLogOutputTimings(CommunicationResult timings)
        {
            this.LogOutputTimings = timings;
            return this;
        }

        /// <summary>
        /// ログ出力するタイミングを追加指定します。追加タイミングは|（ビット単位のOR）で複数設定することができます。
        /// </summary>
        /// <param name="timings">ログ出力タイミング。</param>
        /// <returns>コマンド設定。</returns>
        public UnitCommandSetting AddLogOutputTimings(CommunicationResult timings)
        {
            // Bitwise OR adds the given flags; a flag already present stays as it was.
            this.LogOutputTimings |= timings;
            return this;
        }

        /// <summary>
        /// ログ出力するタイミングを削除指定します。削除対象のログ出力タイミングはすべて指定しなければなりません。
        /// </summary>
        /// <param name="timings">ログ出力タイミング。</param>
        /// <returns>コマンド設定。</returns>
        public UnitCommandSetting RemoveLogOutputTimings(CommunicationResult timings)
        {
            // Bitwise AND with the complement clears the given flags; for example removing
            // SendOnly from the default leaves Success and DataError, and flags that were not set
            // stay cleared.
            this.LogOutputTimings &= ~timings;
            return this;
        }

        /// <summary>
        /// SendDataにユニットコマンドのByte配列をセットします。
        /// </summary>
        private void SetSendData()
        {
            // Three header bytes plus the parameters; for example Make(0, 0xFF, 8, five bytes)
            // yields eight bytes, 00 FF 08 followed by the five.
            byte[] sendData = new byte[this.Parameters.Length + 3];
            sendData[0] = this.SlotNo;
            sendData[1] = this.GroupId;
            sendData[2] = this.CommandId;
            this.Parameters.CopyTo(sendData, 3);
            base.SendData = sendData;
        }
    }
}
