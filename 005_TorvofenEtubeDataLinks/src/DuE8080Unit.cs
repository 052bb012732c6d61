namespace Torvofen.EtubeDataLinks
{
    using System.Collections.Generic;
    using Torvofen.EtubeCommons;
    using static Torvofen.EtubeData.Constants;

    /// <summary>
    /// DU-E8080ユニットのクラスです。
    /// </summary>
    public class DuE8080Unit : DuE6000Unit
    {
        /// <summary>
        /// DU(MDU)の仕様情報。
        /// </summary>
        private static UnitSpec spec_;

        /// <summary>
        /// 静的メンバの初期化を行います。
        /// </summary>
        static DuE8080Unit()
        {
            // The static constructor must finish building spec_ before any instance can copy it.
            // Firmware and log definitions are attached below, onto the same object.
            spec_ = new UnitSpec
            {
                Category = UnitCategory.DU,
                SeriesNo = (byte)18, // EMWTR015_ファーミング・ユニット仕様書のN
                UnitNo = (byte)0, // EMWTR015_ファーミング・ユニット仕様書のn                
                ModelNo = "DU-E8080",

                ModelDiscriminationParams = new[]
                                            { (byte)CmdDataParameter.MduE8080, (byte)CmdDataParameter.MtDuE8000, (byte)CmdDataParameter.CvtE8000, (byte)CmdDataParameter.CvcE800, (byte)CmdDataParameter.CcuE8000, (byte)CmdDataParameter.CwuE8000, (byte)CmdDataParameter.BbBoostDriveUnit },
                MinimumBootloaderGenerationNo = (byte)3, // EMWTR009_システム・ソフトウエア_詳細設計書 p.40
                MaxConnectCount = 1,
                IsMaster = true,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };
            // bt is another reference to spec_, not a copy, so assigning bt.Firmware sets
            // spec_.Firmware.
            UnitSpec bt = spec_;

            FirmwareSpec spec;
            FirmwareFileSpec file;

            FirmwareSpec.RenesasFirmwareSpec rSpec;
            FirmwareFileSpec rFile;

            spec = new FirmwareSpec();

            file = new FirmwareFileSpec();
            file.BaseFileName = "DUE8080-D";
            file.UnitGenerationSpecs = new[]
                                       {
                                           new UnitGenerationInfo
                                           {
                                               // This generation entry is tied to spec_'s SeriesNo
                                               // and UnitNo, which are 18 and 0, so it stays
                                               // aligned if those change.
                                               GenerationNo = (byte)0,
                                               SubstrateNo = (byte)1,
                                               BootloaderVersion = new BootloaderVersion(cpuCode: 4, bootloaderInstallationCode: 1, major: 0, minor: 0),
                                               FirmwareSeriesNo = spec_.SeriesNo,
                                               FirmwareUnitNo = spec_.UnitNo,
                                           },
                                       };
            // The D file and the M file use different bootloader CPU codes, 4 and 2, so each file
            // is checked against its own CPU.
            spec.DcasFileSpec = file;

            rSpec = new FirmwareSpec.RenesasFirmwareSpec();
            rFile = new FirmwareFileSpec();
            rFile.BaseFileName = "DUE8080-M";
            rFile.UnitGenerationSpecs = new[]
                                        {
                                            new UnitGenerationInfo
                                            {
                                                // The generation and substrate numbers match the D
                                                // file, but the bootloader version differs.
                                                GenerationNo = (byte)0,
                                                SubstrateNo = (byte)1,
                                                BootloaderVersion = new BootloaderVersion(cpuCode: 2, bootloaderInstallationCode: 0, major: 0, minor: 0),
                                                FirmwareSeriesNo = spec_.SeriesNo,
                                                FirmwareUnitNo = spec_.UnitNo,
                                            },
                                        };
            rSpec.FileSpec = rFile;
            // The write address is fixed in the spec and not derived at runtime.
            rSpec.WriteAddress = 0x00fc0000;    // DU/MDU-E8080用はフラシュROMのプログラムエリアのRAMアドレスの下位6桁を0にしないといけない制限を設けているので、ブートローダから抽出できない値となっている
            rSpec.UpdateStateTimeout = 6000;    // DU/MDU-E8080用はE7000の3000[ms]x2秒に変更
            rSpec.StartTimeout = 6000;          // DU/MDU-E8080用はE7000の3000[ms]x2秒に変更
            rSpec.WriteAddressSetTimeout = 4000;    // DU/MDU-E8080用はE7000の2500[ms]x2秒に変更(ASSIST_2DCAS-1109)
            rSpec.CheckSumTimeout = 2000;       // DU/MDU-E8080用はE7000の1000[ms]x2秒に変更
            rSpec.WaitAfterWrite = 100;         // E7000と同じ100msに設定する
            // The finish timeout of 21000 ms is well above the other waits, which range from 2000
            // to 6000 ms.
            rSpec.FinishTimeout = 21000;
            rSpec.ResetTimeout = 6000;          // DU/MDU-E8080用はE7000の3000[ms]x2秒に変更
            // Together with the timeouts above, the worst-case wait for a single step can be its
            // timeout multiplied by the retry budget.
            rSpec.MaxRetryCount = 5;            // 最大再送回数は5回
            spec.RenesasSpec = rSpec;

            // The boot patch uses the same generation, substrate and bootloader version as the D
            // file, so both apply to the same CPU 4 hardware.
            spec.BootPatchSpec = new FirmwareFileSpec { BaseFileName = BootBatchIdentifier.Revision04, UnitGenerationSpecs = new[] { new UnitGenerationInfo { GenerationNo = (byte)0, SubstrateNo = (byte)1, BootloaderVersion = new BootloaderVersion(cpuCode: 4, bootloaderInstallationCode: 1, major: 0, minor: 0), FirmwareSeriesNo = spec_.SeriesNo, FirmwareUnitNo = spec_.UnitNo } } };
            bt.Firmware = spec;

            // データリンクの作成
            spec_.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
                                       {
                                           DUUnitLogHelper.CreateItemTotalDistanceFromUseHistory(),
                                           DUUnitLogHelper.CreateItemLamp(),
                                           DUUnitLogHelper.CreateItemTireCircumference(),
                                           DUUnitLogHelper.CreateItemRearForm(),
                                           DUUnitLogHelper.CreateItemRearPowerType(),
                                           DUUnitLogHelper.CreateItemMaxGear(),
                                           DUUnitLogHelper.CreateItemFrontTeeth(),
                                           DUUnitLogHelper.CreateItemRearTeeth(),
                                           DUUnitLogHelper.CreateItemRearTeethPattern(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_RearTeethPattern),
                                           DUUnitLogHelper.CreateItemDestinationFactory(CompatibilityConfig.RequiredFirmwareVersion_DUE8080_Destination),
                                           DUUnitLogHelper.CreateItemDestinationOem(CompatibilityConfig.RequiredFirmwareVersion_DUE8080_Destination),
                                           DUUnitLogHelper.CreateItemLightingTime(CompatibilityConfig.RequiredFirmwareVersion_DUE8080_LightingTime),
                                           DUUnitLogHelper.CreateItemMountingAngle(),
                                           DUUnitLogHelper.CreateItemRidingCharacteristic(),

                                           DUUnitLogHelper.CreateItemWalkAssistPower(CompatibilityConfig.RequiredFirmwareVersion_DUE8000_WalkAssist),
                                           DUUnitLogHelper.CreateItemShiftNumberLimit(),
                                       };
        } // DuE8080Unit ()

        /// <summary>
        /// <see cref="DuE8080Unit"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="slotNo">スロット番号。</param>
        public DuE8080Unit(byte slotNo)
            : base(slotNo)
        {
            // This replaces the spec that the DuE6000Unit base constructor set, so instances
            // report DU-E8080 settings.
            this.spec = DuE8080Unit.spec_;
        }

        /// <summary>
        /// ユニットの仕様情報を取得します。
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                return DuE8080Unit.spec_;
            }
        }
    } // DuE8080Unit
} // Torvofen.EtubeDataLinks
