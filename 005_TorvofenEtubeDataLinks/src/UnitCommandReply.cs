/*
 * Splits a unit reply into group ID (byte 0), command ID (byte 1) and the remaining parameter
 * bytes, with no slot ID byte to skip; null receive data leaves every property at its default,
 * including a null Parameters.
 */
namespace Torvofen.EtubeDataLinks
{
    using System;
    using Torvofen.SMPCE1COM;

    /// <summary>
    /// ユニットの応答情報。
    /// </summary>
    public class UnitCommandReply : CommandReply
    {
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
        /// インスタンスを生成します。
        /// </summary>
        public UnitCommandReply(CommunicationResult result, byte[] receiveData)
            : base(result, receiveData)
        {
            if (receiveData == null)
            {
                return;
            }

            int length = receiveData.Length;

            if (receiveData != null)
            {
                // ユニットはスロットＩＤなしの応答を送信してくるのでスロットＩＤの取得処理はなし
                this.GroupId = receiveData[0];
                this.CommandId = receiveData[1];

                // Two bytes or fewer give an empty Parameters array; for example 0x10 0x20 0x01
                // 0x02 gives group 0x10, command 0x20 and parameters 01 02.
                if (2 < length)
                {
                    this.Parameters = new byte[length - 2];
                    Array.Copy(receiveData, 2, this.Parameters, 0, this.Parameters.Length);
                }
                else
                {
                    this.Parameters = new byte[0];
                }
            }
        }
    }
}
