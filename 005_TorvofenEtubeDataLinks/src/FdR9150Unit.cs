/*
 * Defines the FD-R9150 unit as a variant of Fd9070Unit with its own specification. The static
 * constructor builds one UnitSpec that all instances share: identity fields first, then firmware
 * generations that reuse that spec's series and unit numbers, then the unit-log items. Each
 * instance constructor points the inherited spec field at that shared object.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using static Torvofen.EtubeData.Constants;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// FD-R9150の正規化されたユニット仕様の定義クラス。
    /// </summary>
    public class FdR9150Unit : Fd9070Unit
    {
        /// <summary>
        /// 対象となるユニットの仕様
        /// </summary>
        private static UnitSpec unitSpec;

        /// <summary>
        /// ユニット仕様情報（EUpdateExternalの仕様のため、カテゴリ名、ユニット名は最後に実装）
        /// </summary>
        public static new UnitSpec Spec
        {
            // The property is declared with new, so FdR9150Unit.Spec and Fd9070Unit.Spec are
            // separate statics, and each returns its own class's object.
            get { return FdR9150Unit.unitSpec; }
        }

        /// <summary>
        /// static constructor
        /// </summary>
        static FdR9150Unit()
        {
            // Firmware and UnitLogDefinitions are assigned after this initializer finishes. They
            // read unitSpec.SeriesNo and unitSpec.UnitNo, and unitSpec is still null until this
            // assignment completes.
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.FD,
                SeriesNo = 0x11, // 17
                UnitNo = 0x03,
                ModelNo = "FD-R9150",
                MinimumBootloaderGenerationNo = 3,
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "FDR9150",
                    DownloadFileName = new string[] { "FDR9150" },
                    UnitGenerationSpecs = new UnitGenerationInfo [] {
                        new UnitGenerationInfo()
                        {
                            // The firmware series and unit numbers are copied from this unit's own
                            // spec (0x11 and 0x03), so firmware matching uses the FD-R9150
                            // identity.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4,1,0,0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    }
                },

                BootPatchSpec = new FirmwareFileSpec
                {
                    BaseFileName = BootBatchIdentifier.Revision07,
                    UnitGenerationSpecs = new UnitGenerationInfo [] {
                        new UnitGenerationInfo()
                        {
                            // This boot-patch generation entry repeats the DCAS entry's
                            // generation, substrate and bootloader version, so a change to one
                            // usually needs the same change here.
                            GenerationNo = 0,
                            SubstrateNo = 1,
                            BootloaderVersion = new BootloaderVersion(4,1,0,0),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    }
                },
            };
            // The log list has eleven items from FDUnitLogHelper: adjust level, shift interval,
            // SynchroFc, and eight items covering two synchro sets, each with up and down values
            // in Rd and Target forms.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
            {
                FDUnitLogHelper.CreateItemAdjustLevel(),
                FDUnitLogHelper.CreateItemShiftInterval(),
                // Synchro系の設定項目を追加
                FDUnitLogHelper.CreateItemSynchroFc(),
                FDUnitLogHelper.CreateItemSynchro1Fd1UpRd(),
                FDUnitLogHelper.CreateItemSynchro1Fd1UpTarget(),
                FDUnitLogHelper.CreateItemSynchro1Fd2DownRd(),
                FDUnitLogHelper.CreateItemSynchro1Fd2DownTarget(),
                FDUnitLogHelper.CreateItemSynchro2Fd1UpRd(),
                FDUnitLogHelper.CreateItemSynchro2Fd1UpTarget(),
                FDUnitLogHelper.CreateItemSynchro2Fd2DownRd(),
                FDUnitLogHelper.CreateItemSynchro2Fd2DownTarget(),
            };
        }

        /// <summary>
        /// constructor
        /// </summary>
        public FdR9150Unit(byte slotNo) : base(slotNo)
        {
            // The base constructor runs first, and this then replaces the inherited spec, so
            // instance-level lookups return the FD-R9150 specification.
            this.spec = unitSpec;
        }
    }
}
