/*
 * Subclass of Fd6770Unit with its own static UnitSpec: category FD, series 0x7, unit 0x3, one BLE
 * connection. Its firmware file names and its single generation entry borrow the series and unit
 * numbers of Fd9070Unit's spec instead of its own. It also adds eleven unit-log items built by
 * FDUnitLogHelper. Each instance runs the base constructor first and then swaps in this spec.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// FD-6870ユニット
    /// </summary>
    public class Fd6870Unit : Fd6770Unit
    {
        /// <summary>
        /// ユニットスペック
        /// </summary>
        private static UnitSpec unitSpec;
        
        
        public static UnitSpec Spec
        {
            get { return unitSpec; }
        }
        
        static Fd6870Unit()
        {
            // FD-6870
            unitSpec = new UnitSpec
            {
                Category = UnitCategory.FD,
                SeriesNo = 0x7,
                UnitNo = 0x3,
                ModelNo = "FD-6870",
                MaxConnectCount = 1,
                IsBleConnection = true,
                Customize = new CustomizeSpec(),
            };
            unitSpec.Firmware = new FirmwareSpec
            {
                DcasFileSpec = new FirmwareFileSpec
                {
                    BaseFileName = "FD9070",
                    DownloadFileName = new string[] { "FD9070" },
                    UnitGenerationSpecs = new[]
                    {
                        new UnitGenerationInfo
                        {
                            // FirmwareSeriesNo and FirmwareUnitNo come from Fd9070Unit.Spec, so
                            // the firmware identity differs from this spec's own 0x7/0x3, and
                            // Fd9070Unit's spec has to be built by the time this static
                            // constructor reads it.
                            GenerationNo = 0x00, SubstrateNo = 0x01, BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = Fd9070Unit.Spec.SeriesNo, FirmwareUnitNo = Fd9070Unit.Spec.UnitNo
                        }
                    }
                }
            };
            // The list holds eleven items: adjust level, shift interval and the synchro FC item,
            // then two synchro sets. Each set covers FD1 up and FD2 down, with an Rd item and a
            // Target item for each.
            unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>
            {
                                   FDUnitLogHelper.CreateItemAdjustLevel(),
                                FDUnitLogHelper.CreateItemShiftInterval(),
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
        
        public Fd6870Unit(byte slotNo)
            : base(slotNo)
        {
            // The base constructor has already set spec to Fd6770Unit's spec, so this later
            // assignment is what leaves each instance with the spec built here.
            this.spec = unitSpec;
        }
    }
}
