/*
 * Describes the SM-BMR1 unit and sends the commands only it supports. A static constructor builds
 * one UnitSpec, and every instance points its spec at it. Each static command builds a
 * UnitCommandSetting from the slot, group code, command code and parameter bytes. It sends the
 * setting through EtubeDataLinksUnitCommand.SendReceiveUnitCommand and copies reply parameters
 * into its outputs only when the result is OK, so callers must check the returned flag before
 * using them. The commands need no instance; they take the slot number directly.
 */
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;

using Commons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Unitクラスの実装 - SM-BMR1.
    /// </summary>
    /// <remarks>このUnitはスペシャルユニットです．</remarks>
    public class SmBmr1Unit : Unit
    {
        /// <summary>
        /// ユニットの仕様情報.
        /// </summary>
        private static UnitSpec bmr1Spec;

        /// <summary>
        /// ユニットの仕様情報への参照を返します.
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                // Returns the same instance the constructor assigns to every unit, so changing a
                // property on it changes it for all SM-BMR1 units.
                return bmr1Spec;
            }
        }

        /// <summary>
        /// 静的なメンバの初期化を行います.
        /// </summary>
        static SmBmr1Unit()
        {
            // The spec must be assigned before the firmware block below, because that block reads
            // SeriesNo and UnitNo back through Spec; in the other order Spec would still be null
            // there.
            SmBmr1Unit.bmr1Spec = new UnitSpec()
            {   
                Category = UnitCategory.BMR,
                SeriesNo = 0x02,
                UnitNo = 0x00,
                ModelNo = "SM-BMR1",
                MaxConnectCount = 1,
                IsMaster = true,
                Customize = null
            };
            
            //ファームウェア情報
            SmBmr1Unit.bmr1Spec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "BMR1",
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            // Both generation entries carry the series and unit numbers copied
                            // from the spec; generation 0 uses a default bootloader version and
                            // generation 2 requires bootloader 3.2.0.0.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = SmBmr1Unit.Spec.SeriesNo,
                            FirmwareUnitNo = SmBmr1Unit.Spec.UnitNo,
                        },
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 2,
                            SubstrateNo = 2,
                            BootloaderVersion = new BootloaderVersion( 3,2,0,0 ),
                            FirmwareSeriesNo = SmBmr1Unit.Spec.SeriesNo,
                            FirmwareUnitNo = SmBmr1Unit.Spec.UnitNo,
                        }
                    }
                },
                RequiredMinimumVersion = CompatibilityConfig.RequiredFirmwareVersion,
            };
        }

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="slotNo">ユニットが接続されているスロット番号.</param>
        public SmBmr1Unit( byte slotNo )
            : base( slotNo )
        {
            // Points this instance at the shared static spec, not at a copy.
            this.spec = SmBmr1Unit.bmr1Spec;
        }

        #region 固有コマンド

        /// <summary>
        /// ユニットの診断要求を行います.
        /// </summary>
        /// <param name="slotNo">スロット番号.</param>
        /// <param name="diagnosisResult">診断結果[0]actuator通信,[1]synchro通信</param>
        /// <param name="timeoutMillis">タイムアウト時間[ms].</param>
        /// <returns>要求結果(true:OK/false:NG).</returns>
        public static bool DiagnosisUnit( byte slotNo, out byte[] diagnosisResult, int timeoutMillis )
        {
            // Allocated before sending so the caller always receives a two-byte array, left as
            // zeros when the command fails.
            diagnosisResult = new byte[ 2 ];

            // One zero parameter byte is sent and exactly two reply bytes are expected; the
            // caller's timeout applies to this command only.
            var setting = UnitCommandSetting.Make( slotNo: slotNo, groupCode: 0x03, commandCode: 0x00, parameter: new byte[ 1 ] )
                .SetCommandName( "APU_TEST_SET" )
                .SetReplyParamLength( 0x02 )
                .SetTimeout( timeoutMillis );

            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
            // Reply bytes are copied only on OK; any other result leaves both entries at zero.
            if ( reply.Result == CommunicationResult.OK ) {
                diagnosisResult[ 0 ] = reply.Parameters[ 0 ];
                diagnosisResult[ 1 ] = reply.Parameters[ 1 ];
            }

            return reply.Result == CommunicationResult.OK;
        }

        /// <summary>
        /// バッテリー電圧レベル取得.
        /// </summary>
        /// <param name="slotNo">スロット番号.</param>
        /// <returns>タプル(bool, byts)。Item1:成否、Item2:バッテリー電圧レベル(0〜5)</returns>
        public static EtubeTuple<bool, byte> GetVoltageLevel( byte slotNo )
        {
            // Sends one zero byte and expects a single reply byte holding the level.
            var setting = UnitCommandSetting.Make( slotNo: slotNo, groupCode: 0x26, commandCode: 0x14,
                                                  parameter: new byte[ 1 ] )
                .SetCommandName( "BT_SOC_GET" )
                .SetReplyParamLength( 0x01 );

            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );

            // Stays 0 on failure, and 0 is also inside the documented 0–5 range, so Item1 is the
            // only way to tell a failure from a real level 0.
            byte voltageLevel = 0;
            if ( reply.Result == CommunicationResult.OK ) {
                voltageLevel = reply.Parameters[ 0 ];
            }

            // Example: an OK reply with parameter 4 yields (true, 4); a failed exchange yields
            // (false, 0).
            return EtubeTuple.Create<bool, byte>( reply.Result == CommunicationResult.OK, voltageLevel);
        }

        /// <summary>
        /// バッテリー残量取得.
        /// </summary>
        /// <param name="slotNo">スロット番号.</param>
        /// <param name="diagnosisResult">残量.</param>
        /// <returns>取得結果(true:OK/false:NG).</returns>
        public static bool GetBatteryResidual( byte slotNo, out byte[] diagnosisResult )
        {
            // Two bytes are allocated but the command expects a one-byte reply, so only index 0 is
            // ever filled and index 1 stays 0 on every path.
            diagnosisResult = new byte[ 2 ];

            var setting = UnitCommandSetting.Make( slotNo: slotNo, groupCode: 0x26, commandCode: 0x44, parameter: new byte[ 1 ] )
                .SetCommandName( "MBT_SOC2_GET" )
                .SetReplyParamLength( 0x01 );

            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
            if ( reply.Result == CommunicationResult.OK ) {
                diagnosisResult[ 0 ] = reply.Parameters[ 0 ];
            }

            return reply.Result == CommunicationResult.OK;
        }

        /// <summary>
        /// ランプシフト制限取得.
        /// </summary>
        /// <param name="slotNo">スロット番号.</param>
        /// <param name="settings">[0]UP制限,[1]DOWN制限.</param>
        /// <returns>取得結果(true:OK/false:NG).</returns>
        public static bool GetLumpShiftLimit( byte slotNo, out byte[] settings )
        {
            settings = new byte[ 2 ];
            // The same string is used as the command name and as the key for the explicit response
            // log below.
            string logKey = "EXTM_RA_MULTI_CONF3_GET";

            // OK is removed from this setting's log timings; the successful reply is instead
            // logged below with its two values labeled UP and DW.
            var setting = UnitCommandSetting.Make( slotNo: slotNo, groupCode: 0x0b, commandCode: 0x64, parameter: new byte[ 1 ] )
                .SetCommandName( logKey )
                .SetReplyParamLength( 0x02 )
                .RemoveLogOutputTimings( CommunicationResult.OK );

            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
            if ( reply.Result == CommunicationResult.OK ) {
                // Index 0 receives the UP limit and index 1 the DOWN limit; on failure both stay 0
                // and nothing is logged.
                settings[ 0 ] = reply.Parameters[ 0 ];
                settings[ 1 ] = reply.Parameters[ 1 ];

                EtubeDataLinksLog.ReceiveNormalResponseLog( slotNo, logKey, "UP", settings[ 0 ].ToString(), "DW", settings[ 1 ].ToString() );
            }

            return reply.Result == CommunicationResult.OK;
        }

        /// <summary>
        /// ランプシフト制限設定.
        /// </summary>
        /// <param name="slotNo">スロット番号.</param>
        /// <param name="up">UP制限.</param>
        /// <param name="dw">DOWN制限.</param>
        /// <returns>設定結果(true:OK/false:NG).</returns>
        public static bool SetLumpShiftLimit( byte slotNo, byte up, byte dw )
        {
            string logKey = "EXTM_MULTI_CONF3_SET";

            // The two limits occupy the first two bytes; the last two bytes are sent as zero.
            var parameter = new byte[ 4 ]
            {
                up,
                dw,
                0x00,
                0x00,
            };

            // The send-data reader turns the first two parameter bytes into labeled strings for
            // the send log.
            var setting = UnitCommandSetting.Make( slotNo: slotNo, groupCode: 0x0b, commandCode: 0x60, parameter: parameter )
                .SetCommandName( logKey )
                .SetSendDataParamReader( ( paramData ) => new string[] {
                    "UP",
                    paramData[ 0 ].ToString(),
                    "DW",
                    paramData[ 1 ].ToString()
                } )
                .SetReplyParamLength( 0x02 );

            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand( setting );
            if ( reply.Result == CommunicationResult.OK ) {
                // The reply must echo both limits for the write to count as successful. Example:
                // up=3 and dw=2 with a reply of {3, 1} is turned into RemoteFailed, so the method
                // returns false even though the exchange itself was OK.
                if ( reply.Parameters[ 0 ] == up && reply.Parameters[ 1 ] == dw ) {
                }
                else {
                    reply.Result = CommunicationResult.RemoteFailed;
                }
            }

            return reply.Result == CommunicationResult.OK;
        }

        #endregion
    }
}
