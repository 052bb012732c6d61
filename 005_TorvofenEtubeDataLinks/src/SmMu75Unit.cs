/*
 * Describes the SM-MU75 rear shock actuator and sends its position commands. A static constructor
 * builds one spec that every instance shares: rear suspension category, two customization modes
 * and two firmware generations. GetPosition and SetPosition convert between position numbers 0–2
 * and the raw bytes 0x00, 0xFE and 0x80 sent in group 0x1F. SetPosition allows one resend after a
 * first RemoteFailed reply. The methods are static and address the unit by slot number.
 */
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;

using Commons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニットクラスの実装 - SM-MU75.
    /// </summary>
    /// <remarks>このユニットはスペシャルユニットです．</remarks>
    public class SmMu75Unit : MuBaseUnit
    {
        /// <summary>
        /// グループ番号.
        /// </summary>
        public override byte GroupNo
        {
            get
            {
                // Same value as the group code 0x1f that both position commands send.
                return 0x1f;
            }
        }

        /// <summary>
        /// ユニットの仕様情報.
        /// </summary>
        private static UnitSpec mu75Spec;

        /// <summary>
        /// ユニットの仕様情報への参照を返します.
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                // Every SM-MU75 instance shares this object as its spec.
                return mu75Spec;
            }
        }

        /// <summary>
        /// 静的なメンバの初期化を行います.
        /// </summary>
        static SmMu75Unit()
        {
            // Must be assigned before the firmware block, which reads SeriesNo and UnitNo back
            // through Spec.
            SmMu75Unit.mu75Spec = new UnitSpec()
            {   
                Category = UnitCategory.RSUS,
                SeriesNo = 0x03,
                UnitNo = 0x07,
                ModelNo = "820-00-877 (Rear Shock Actuator)",
                MaxConnectCount = 1,
                IsBleConnection = true,                
            };

            //カスタマイズ
            mu75Spec.Customize = new SuspensionCustomizeSpec()
            {
                MaxModeCount = 2,
            };

            mu75Spec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SMMU75",
                    DownloadFileName = new string[] { "SMMU75" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = SmMu75Unit.Spec.SeriesNo,
                            FirmwareUnitNo = SmMu75Unit.Spec.UnitNo,
                        },
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 2,
                            SubstrateNo = 2,
                            BootloaderVersion = new BootloaderVersion( 3,2,0,0 ),
                            FirmwareSeriesNo = SmMu75Unit.Spec.SeriesNo,
                            FirmwareUnitNo = SmMu75Unit.Spec.UnitNo,
                        }
                    }
                }
            };
        }

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="slotNo">ユニットが接続されているスロット番号.</param>
        public SmMu75Unit( byte slotNo )
            : base( slotNo )
        {
            this.spec = SmMu75Unit.mu75Spec;
        }
        #region 固有コマンド

        /// <summary>
        /// 位置設定取得.
        /// </summary>
        /// <param name="slotNo">スロット番号.</param>
        /// <param name="position">現在の位置.</param>
        /// <returns>取得結果(true:OK/false:NG).</returns>
        public static bool GetPosition( byte slotNo, out int position )
        {
            // Defined as 0 before sending so a failed command still leaves a value in the out
            // parameter.
            position = 0;

            var setting = UnitCommandSetting.Make( slotNo: slotNo, groupCode: 0x1f, commandCode: 0x04, parameter: new byte[1] )
                .SetCommandName( "RA_SUS_LV_GET" )
                .SetReplyParamLength( 0x01 );

            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
            if ( reply.Result == CommunicationResult.OK ) {
                // 0xFE becomes position 1 and 0x80 position 2; any other reply byte becomes 0.
                if ( reply.Parameters[ 0 ] == 0xFE ) {
                    position = 1;
                }
                else if ( reply.Parameters[ 0 ] == 0x80 ) {
                    position = 2;
                }
                else {
                    position = 0;
                }
                
            }

            return reply.Result == CommunicationResult.OK;
        }

        /// <summary>
        /// 位置設定.
        /// </summary>
        /// <param name="slotNo">スロット番号.</param>
        /// <param name="position">設定位置(0:LOCKOUT解除,1:ロックアウト固定,2:ポジション設定).</param>
        /// <returns>設定結果(true:OK/false:NG).</returns>
        public static bool SetPosition( byte slotNo, int position )
        {
            var parameter = new byte[1];

            // Position 1 is sent as 0xFE, 2 as 0x80, and anything else, including negative or
            // large values, as 0x00.
            if ( position == 1 ) {
                parameter[ 0 ] = 0xfe;
            }
            else if ( position == 2 ) {
                parameter[ 0 ] = 0x80;
            }
            else {
                parameter[ 0 ] = 0x00;
            }

            // The checker accepts the reply only when its one byte equals the byte that was sent.
            var setting = UnitCommandSetting.Make( slotNo: slotNo, groupCode: 0x1f, commandCode: 0x00, parameter: parameter )
                .SetCommandName( "RA_SUS_LV_SET" )
                .SetReplyParamLength( 0x01 )
                .SetReplyParamChecker( ( para ) => ( para[ 0 ] == parameter[ 0 ] ) );

            // 一回目の送信は[RF]が返ってくることも想定して自前でリトライ
            int retryCount = 0;
            Torvofen.SMPCE1COM.CommunicationResult resultState;
            // A RemoteFailed on the first try increments retryCount to 1 and resends; after that,
            // or after any other first result, the loop exits, capping the exchange at two sends.
            do {
                var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
                resultState = reply.Result;

                if ( ( resultState != Torvofen.SMPCE1COM.CommunicationResult.RemoteFailed ) || ( retryCount >= 1 ) ) {
                    break;
                }
                retryCount++;
            }
            while ( true );
            // Returns true only for OK from the last send.
            return resultState == Torvofen.SMPCE1COM.CommunicationResult.OK;
        }

        #endregion
    }
}
