/*
 * Describes one unit model whose shared specification is built once, in the static constructor,
 * and handed to every instance. The spec carries identity (category FD, series 4, unit 3),
 * firmware file data with a single generation 0 entry, and the list of log items to record. Each
 * instance created for a slot then points its spec field at that same object.
 */
using System.Collections.Generic;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    public class Fd9070Unit : Fd6770Unit
    {
        /// <summary>
        /// Shared by all instances and returned as-is by Spec, so a change made through either is
        /// seen by every Fd9070Unit.
        /// </summary>
        private static UnitSpec unitSpec;

        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }

        static Fd9070Unit()
        {
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.FD,
                SeriesNo = 4,
                UnitNo = 3,
                ModelNo = "FD-9070",
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };

            // Set after the object initializer because the generation entry reads
            // unitSpec.SeriesNo and unitSpec.UnitNo, and unitSpec is still null inside its own
            // initializer.
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "FD9070",
                    DownloadFileName = new[] { "FD9070" },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        // 第0世代
                        new UnitGenerationInfo
                        {
                            // Only generation 0 is listed, so any firmware data keyed by another
                            // generation number finds no entry for this model.
                            GenerationNo = 0,
                            // 基板番号は1固定とする
                            SubstrateNo = 1,
                            // Bootloader Ver.Ver 1.0.0.0は処理が同じなので（V41で確認）、
                            // Bootloader Verの記載は無し（バージョンチェックも行わない）
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo,
                        },
                    }
                }
            };

            // ユニットのログ記録設定
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                FDUnitLogHelper.CreateItemAdjustLevel(),    // 分調変調値
                FDUnitLogHelper.CreateItemShiftInterval(),  // インターバル
                FDUnitLogHelper.CreateItemSynchroFc(),      // CTのアシスト回転数MAX
                FDUnitLogHelper.CreateItemSynchro1Fd1UpRd(),// Sync1 FD1アップ時RD切換性能
                FDUnitLogHelper.CreateItemSynchro1Fd1UpTarget(),// Sync1 CS変速が同期FDアップとなる設定（はい/いいえ）
                FDUnitLogHelper.CreateItemSynchro1Fd2DownRd(),// Sync1 FD2ダウン時RD切換性能
                FDUnitLogHelper.CreateItemSynchro1Fd2DownTarget(),// Sync1 CS変速が同期FDダウンとなる設定（はい/いいえ）
                FDUnitLogHelper.CreateItemSynchro2Fd1UpRd(),// Sync2 FD1アップ時RD切換性能
                FDUnitLogHelper.CreateItemSynchro2Fd1UpTarget(),// Sync2 CS変速が同期FDアップとなる設定（はい/いいえ）
                FDUnitLogHelper.CreateItemSynchro2Fd2DownRd(),// Sync2 FD2ダウン時RD切換性能
                FDUnitLogHelper.CreateItemSynchro2Fd2DownTarget(), // Sync2 CS変速が同期FDダウンとなる設定（はい/いいえ）
            };
        }

        public Fd9070Unit(byte slotNo)
            : base(slotNo)
        {
            // Runs after the base constructor, so any spec the base left in place is replaced by
            // this model's shared spec.
            this.spec = unitSpec;
        }
    }
}
