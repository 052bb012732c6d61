namespace Torvofen.EtubeDataLinks
{
    using System;
    using Torvofen.SMPCE1COM;

    /// <summary>
    /// Renesas 通信応答情報 (バージョン2)。
    /// </summary>
    /// <seealso cref="RenesasCommandReply" />
    public class RenesasCommandReplyV2 : RenesasCommandReply
    {
        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public RenesasCommandReplyV2(CommunicationResult result, byte[] receiveData)
            : base(result, receiveData)
        {
            // The base constructor already parsed this data with the version 1 layout; every field
            // it set is reparsed below with the shorter version 2 layout.
            if (receiveData == null)
            {
                return;
            }

            this.Result = result;
            int length = receiveData.Length;

            /**
             **  [ TOOL <- ECU ]
             **
             **  Normal Response (Ver.2)
                -------------------------------------------------------------------
                           +----------------------+
                Address    |         Data 0       |
                -----------+----------------------+
                byte 0     |(Service Command data)|
                -----------+----------------------+
                byte 1     |シーケンス番号        |
                -----------+----------------------+
                byte 2     |Command ID            |
             */
            /**
             **  [ TOOL <- ECU ]
             **
             **  Error Response (Ver.2)
                -------------------------------------------------------------------
                           +----------------------+
                Address    |         Data 0       |
                -----------+----------------------+
                byte 0     |(service Command data)|
                -----------+----------------------+
                byte 1     |シーケンス番号        |
                -----------+----------------------+
                byte 2     |Command ID            |
                -----------+----------------------+
                byte 3     |Error code            |
             */
            if (1 < length)
            {
                // Version 2 has one header byte instead of two, so each field sits one byte
                // earlier than in version 1.
                this.SequenceNo = receiveData[1];
            }

            if (2 < length)
            {
                this.CommandId = receiveData[2];
            }

            // When length is 3 or less the base may still have left a parameter array, so it is
            // always reassigned here to keep the version 2 layout.
            if (3 < length)
            {
                this.Parameters = new byte[length - 3];
                Array.Copy(receiveData, 3, this.Parameters, 0, this.Parameters.Length);

                // error dump
                if (this.CommandId == RenesasMicomCommandDefine.BootloaderCommandCodes.ErrorResponse)
                {
                    // The result flag set by the base from the version 1 offsets was reset above;
                    // the error is flagged here from the version 2 offsets.
                    this.Result = CommunicationResult.DataError;
                    this.ErrorCode = this.Parameters[0];
                    this.ErrorDescription = RenesasMicomCommandDefine.GetDescription(this.ErrorCode);
                }
            }
            else
            {
                this.Parameters = new byte[0];
            }
        }
    }
}
