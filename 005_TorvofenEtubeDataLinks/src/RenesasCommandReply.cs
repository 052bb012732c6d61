namespace Torvofen.EtubeDataLinks
{
    using System;
    using Torvofen.SMPCE1COM;

    /// <summary>
    /// Renesas 通信応答情報。
    /// </summary>
    /// <seealso cref="CommandReply" />
    public class RenesasCommandReply : CommandReply
    {
        /// <summary>
        /// シーケンス番号を取得もしくは設定します。
        /// </summary>
        public byte SequenceNo
        {
            get;
            protected set;
        }

        /// <summary>
        /// コマンドＩＤ。(バージョン1)
        /// </summary>
        public byte CommandId
        {
            get;
            protected set;
        }

        /// <summary>
        /// パラメータを取得もしくは設定します。
        /// </summary>
        public byte[] Parameters
        {
            get;
            protected set;
        }

        /// <summary>
        /// エラーコードを取得もしくは設定します。
        /// </summary>
        public byte ErrorCode
        {
            get;
            protected set;
        }

        /// <summary>
        /// エラー内容を取得もしくは設定します。
        /// </summary>
        public string ErrorDescription
        {
            get;
            protected set;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public RenesasCommandReply(CommunicationResult result, byte[] receiveData)
            : base(result, receiveData)
        {
            // With no data the properties keep their defaults, so Parameters stays null here
            // rather than empty.
            if (receiveData == null)
            {
                return;
            }

            int length = receiveData.Length;

            /**
             **  [ TOOL <- ECU ]
             **
             **  Normal Response (Ver.1.0)
                -------------------------------------------------------------------
                           +----------------------+
                Address    |         Data 0       |
                -----------+----------------------+
                byte 0     |Service Command result| 04H: Success
                -----------+----------------------+
                byte 1     |Transaction Size      | 02H
                -----------+----------------------+
                byte 2     |Sequence Number       |
                -----------+----------------------+
                byte 3     |Command ID            |
             */
            /**
             **  [ TOOL <- ECU ]
             **
             **  Error Response (Ver.1.0)
                -------------------------------------------------------------------
                           +----------------------+
                Address    |         Data 0       |
                -----------+----------------------+
                byte 0     |Service Command result| 04H: Success
                -----------+----------------------+
                byte 1     |Transaction Size (n)  |
                -----------+----------------------+
                byte 2     |Sequence Number       |
                -----------+----------------------+
                byte 3     |Command ID            |
                -----------+----------------------+
                byte 4     |Error code            |
             */
            if (2 < length)
            {
                // Version 1 replies carry the result and transaction size in bytes 0 and 1; the
                // sequence number starts at byte 2.
                this.SequenceNo = receiveData[2];
            }
            
            if (3 < length)
            {
                this.CommandId = receiveData[3];
            }

            // Parameters begin at byte 4, so a 6-byte reply yields 2 parameter bytes; a reply of 4
            // bytes or fewer gives an empty array.
            if (4 < length)
            {
                this.Parameters = new byte[length - 4];
                Array.Copy(receiveData, 4, this.Parameters, 0, this.Parameters.Length);

                // error dump
                if (this.CommandId == RenesasMicomCommandDefine.BootloaderCommandCodes.ErrorResponse)
                {
                    this.Result = CommunicationResult.DataError;
                    // Parameters holds at least one byte here because length is above 4, so index
                    // 0 is always the error code.
                    this.ErrorCode = this.Parameters[0];
                    this.ErrorDescription = RenesasMicomCommandDefine.GetDescription(this.ErrorCode);
                }
            }
            else
            {
                // Parameters is empty, never null, once any data was received, so callers can read
                // Length safely.
                this.Parameters = new byte[0];
            }
        }
    }
}
