/*
 * Stores the firmware versions read from a unit's wireless coprocessor and turns them into yes or
 * no answers for the update flow. GetNrfChipVersion, or GetNrfChipVersionFromBootLayer during
 * boot, queries the unit on its slot and fills the private version fields, which start out null.
 * The compatibility, broken-file and newer-file properties only read those fields, so their
 * answers mean something only after one of those methods has run. Thresholds come from
 * CompatibilityConfig and are chosen by the unit's Name. Newer-file checks compare against the
 * newest file set that FirmwareFileManager finds for the matching download file name.
 */
using Commons;
using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 複数のcold/warmBootFWを読込むユーザインターフェースを行うUnitの基本クラスです
    /// </summary>
    public abstract class MultipleFirmwareWirelessChipUnit : MultipleFirmwareUnit
    {
        /// <summary>
        /// ApplicationVersion
        /// </summary>
        private FirmwareVersion applicationVersion;

        /// <summary>
        /// BootLoaderVersion
        /// </summary>
        private FirmwareVersion bootLoaderVersion;

        /// <summary>
        /// DfuFwId
        /// </summary>
        private byte[] dfuFwId;

        /// <summary>
        /// SoftDeviceVersion
        /// </summary>
        private FirmwareVersion softDeviceVersion;

        /// <summary>
        /// DcasVersion
        /// </summary>
        private FirmwareVersion dcasVersion;

        /// <summary>
        /// 新しい MultipleFirmwareWirelessChipUnit クラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="slotNo">slotNo</param>
        public MultipleFirmwareWirelessChipUnit(byte slotNo)
            : base(slotNo)
        {
        }

        /// <summary>
        /// ApplicationVersionフィールドのアクセッサです
        /// </summary>
        public FirmwareVersion ApplicationVersion
        {
            get { return this.applicationVersion; }
            private set { this.applicationVersion = value; }
        }

        /// <summary>
        /// BootLoaderVersionフィールドのアクセッサです
        /// </summary>
        public FirmwareVersion BootLoaderVersion
        {
            get { return this.bootLoaderVersion; }
            private set { this.bootLoaderVersion = value; }
        }

        /// <summary>
        /// DfuFwIdフィールドのアクセッサです
        /// </summary>
        public byte[] DfuFwId
        {
            get { return this.dfuFwId; }
            // Holds the raw ID bytes from the last soft device read, and is null whenever that
            // read failed.
            private set { this.dfuFwId = value; }
        }

        /// <summary>
        /// SoftDeviceVersionフィールドのアクセッサです
        /// </summary>
        public FirmwareVersion SoftDeviceVersion
        {
            get { return this.softDeviceVersion; }
            private set { this.softDeviceVersion = value; }
        }

        /// <summary>
        /// DcasVersionフィールドのアクセッサです
        /// </summary>
        public FirmwareVersion DcasVersion
        {
            get { return this.dcasVersion; }
            private set { this.dcasVersion = value; }
        }

        /// <summary>
        ///破損したHEXファイルが存在するかどうか
        /// </summary>
        public bool IsBrokenHexfileExists
        {
            get
            {
                // True when any of the application, bootloader or soft device versions is null or
                // invalid, or when the raw ID bytes are null; DcasVersion plays no part. All
                // fields start null, so this reports true until a version read has run.
                return !(this.ApplicationVersion != null && !this.ApplicationVersion.IsInvalid
                  && this.BootLoaderVersion != null && !this.BootLoaderVersion.IsInvalid
                   && this.DfuFwId != null
                   && this.SoftDeviceVersion != null && !this.SoftDeviceVersion.IsInvalid);
            }
        }

        /// <summary>
        /// NRF Versionの許容可否
        /// </summary>
        public bool IsNrfUpdateCompatibleNrfApVersion
        {
            get
            {
                // Not less than the threshold means greater than or equal to it. For example, if
                // ToInteger gives 520 against a threshold of 512 the result is true, and 511 gives
                // false; a null or invalid version is never compatible.
                return this.ApplicationVersion != null && !this.ApplicationVersion.IsInvalid &&  !(this.ApplicationVersion.ToInteger() < this.NrfCompatibleApVer.ToInteger());
            }
        }      
        
        /// <summary>
        /// NRF Versionの許容可否(Bt)
        /// </summary>
        public bool IsNrfUpdateCompatibleNrfBtVersion
        {
            get
            {
                // Applies the same rule to the bootloader version against NrfCompatibleBtVer.
                return this.BootLoaderVersion != null && !BootLoaderVersion.IsInvalid && !(this.BootLoaderVersion.ToInteger() < this.NrfCompatibleBtVer.ToInteger());
            }
        }

        /// <summary>
        /// DCAS Versionの許容可否
        /// </summary>
        public bool IsNrfUpdateCompatibleDcasVersion
        {
            get
            {
                // The unit's own Version is used when it is usable. DcasVersion, which is read
                // only when Version is invalid, is the fallback. When neither is usable the answer
                // stays false.
                bool isUpdateCompatibleDcasVersion = false;               

                if (this.Version != null && !this.Version.IsInvalid)
                {
                    isUpdateCompatibleDcasVersion = this.Version.ToInteger() >= this.DcasCompatibleVer.ToInteger();
                }
                else
                {
                    if (this.DcasVersion != null && !this.DcasVersion.IsInvalid)
                    {
                        isUpdateCompatibleDcasVersion = this.DcasVersion.ToInteger() >= this.DcasCompatibleVer.ToInteger();
                    }
                }

                return isUpdateCompatibleDcasVersion;
            }
        }       

        /// <summary>
        /// DcasVersion比較用定義ファイル
        /// </summary>
        public FirmwareVersion DcasCompatibleVer
        {
            get 
            {
                // Picks the minimum DCAS version by model name, and two of the listed groups share
                // one threshold each. Any name that is not listed gets FirmwareVersion.Invalid,
                // and the comparison above then uses whatever ToInteger returns for it.
                switch (this.Name)
                {
                    case "SC-E8000":
                        return CompatibilityConfig.RequiredFirmwareVersion_SCE8000_NrfDcas;
                    case "SC-MT800":
                    case "SC-M9051":                   
                        return CompatibilityConfig.RequiredFirmwareVersion_SCMT800_NrfDcas;
                    case "EW-WU101":
                    case "EW-WU111":
                        return CompatibilityConfig.RequiredFirmwareVersion_EWEU101_NrfDcas;
                    default:
                        return FirmwareVersion.Invalid;
                }
            }
        }



        /// <summary>
        /// NrfCompatibleApVer比較用定義ファイル
        /// </summary>
        public FirmwareVersion NrfCompatibleApVer
        {
            get
            {
                // Only one model name has its own application threshold; every other name, unknown
                // ones included, uses the default.
                switch (this.Name)
                {
                    case "SC-E8000":
                        return CompatibilityConfig.RequiredFirmwareVersion_STEPS_NrfApplication;
                    default:
                        return CompatibilityConfig.RequiredFirmwareVersion_DI2_NrfApplication;
                }
            }
        }

        /// <summary>
        /// NrfCompatibleBtVer比較用定義ファイル
        /// </summary>
        private FirmwareVersion NrfCompatibleBtVer
        {
            get
            {
                // Follows the same split for the bootloader threshold: one named model differs,
                // and all others use the default.
                switch (this.Name)
                {
                    case "SC-E8000":
                        return CompatibilityConfig.RequiredFirmwareVersion_STEPS_NrfBootloader;
                    default:
                        return CompatibilityConfig.RequiredFirmwareVersion_DI2_NrfBootloader;
                }
            }
        }

        /// <summary>
        ///  FirmwareVersionの組み合わせ不一致かどうか
        /// </summary>
        public bool IsManualFirmwareVersionDisagreement
        {
            get
            {
                // When the unit's own Version is invalid, the answer comes from the inherited
                // disagreement and powered-off flags.
                if (this.Version.IsInvalid)
                {
                    return this.IsFirmwareVersionDisagreement || this.AreAnyMicomPoweredOff;
                }
                else
                {
                    // Acts as an exclusive or: true when exactly one of the DCAS and application
                    // checks passes, so both passing or both failing count as agreement.
                    return !this.IsNrfUpdateCompatibleDcasVersion && this.IsNrfUpdateCompatibleNrfApVersion || (this.IsNrfUpdateCompatibleDcasVersion && !this.IsNrfUpdateCompatibleNrfApVersion);
                }
            }
        }

        /// <summary>
        /// 新しいファイルセットが存在するかどうか
        /// </summary>
        public bool IsNewerHexfileExists
        {
            get
            {
                // Each image is checked on its own, so one newer image is enough to report true.
                return this.IsNewerHexfileApplicationExists || this.IsNewerHexSoftDevicefileExists || this.IsNewerHexBootLoaderfileExists;
            }
        }

        /// <summary>
        /// 新しいファイルセットが存在するかどうか(Application)
        /// </summary>
        public bool IsNewerHexfileApplicationExists
        {
            get
            {
                return this.IsNewerHexfileCheck(DfuFileType.Application);
            }
        }

        /// <summary>
        /// 新しいファイルセットが存在するかどうか(SoftDevice)
        /// </summary>
        public bool IsNewerHexSoftDevicefileExists
        {
            get
            {
                return this.IsNewerHexfileCheck(DfuFileType.SoftDevice);
            }
        }

        /// <summary>
        /// 新しいファイルセットが存在するかどうか(BootLoader)
        /// </summary>
        public bool IsNewerHexBootLoaderfileExists
        {
            get
            {
                return this.IsNewerHexfileCheck(DfuFileType.BootLoader);
            }
        }

        /// <summary>
        /// 新しいファイルセットが存在するかどうか
        /// </summary>
        /// <returns>新しいファイルセットが存在するかどうか</returns>
        public bool IsNewerHexfileCheck(DfuFileType fileType)
        {
            // An unrecognized unit never reports a newer file.
            if (!this.IsRecognized)
            {
                return false;
            }

            // A null or invalid version for the requested image gives false, because there is
            // nothing to compare against.
            if (fileType == DfuFileType.Application && (ApplicationVersion == null || ApplicationVersion.IsInvalid) ||
                fileType == DfuFileType.BootLoader && (BootLoaderVersion == null || BootLoaderVersion.IsInvalid) || 
                fileType == DfuFileType.SoftDevice && (SoftDeviceVersion == null || SoftDeviceVersion.IsInvalid))
            {
                return false;
            }

            FirmwareVersion firmVersion = null;

            switch (fileType)
            {
                case DfuFileType.Application:
                    firmVersion = this.ApplicationVersion;
                    break;
                case DfuFileType.BootLoader:
                    firmVersion = this.BootLoaderVersion;
                    break;
                case DfuFileType.SoftDevice:
                    firmVersion = this.SoftDeviceVersion;
                    break;
                // Any other DfuFileType leaves firmVersion null, so the method falls through to
                // false.
                default:
                    firmVersion = null;
                    break;
            }

            if (firmVersion != null)
            {                
                // The DfuFileType value is used as an index into DownloadFileName, so the enum's
                // integer values have to line up with the order of that array. The unit's spec
                // also has to define WirelessChipSpec with an entry at that position.
                var fileName = this.UnitSpec.Firmware.WirelessChipSpec.FileSpec.DownloadFileName[(int)fileType];
                GenerationFirmwareFileSet newestFileSet = FirmwareFileManager.GetNewestFileSet(fileName, null);

                if (newestFileSet != null)
                {
                    // A newest set without a version is compared as 0. Example: a unit at 300
                    // against a set at 310 gives true; against a set at 300 it gives false,
                    // because an equal version does not count as newer.
                    int newestFileSetVersion = newestFileSet.Version != null? newestFileSet.Version.ToInteger() : 0;
                    return (firmVersion.ToInteger() < newestFileSetVersion);
                }
            }

            return false;
        }

        /// <summary>
        /// NrfVersion保存メソッド
        /// </summary>
        /// <param name="type">type</param>
        /// <param name="version">version</param>
        public void SetNrfChipVersion(FirmwareFileType type, FirmwareVersion version)
        {
            // Takes FirmwareFileType rather than DfuFileType. Values other than the three listed
            // change nothing, and DcasVersion and DfuFwId are never set here.
            switch (type)
            {
                case FirmwareFileType.Application:
                    this.ApplicationVersion = version;
                    break;
                case FirmwareFileType.BootLoader:
                    this.BootLoaderVersion = version;
                    break;
                case FirmwareFileType.SoftDevice:
                    this.SoftDeviceVersion = version;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 無線コプロNRFバージョン取得
        /// </summary>
        public void GetNrfChipVersion()
        {
            // Each read stands alone: a failed result stores FirmwareVersion.Invalid for that
            // image, and the other images can still succeed.
            var appVersionResult = EtubeDataLinksDccCommand.GetWirelessChipFWVersion(this.SlotNo, DfuFileType.Application);

            // NRF Application 取得
            this.ApplicationVersion = appVersionResult.Item1 == Torvofen.SMPCE1COM.CommunicationResult.Success ? appVersionResult.Item2 : FirmwareVersion.Invalid;

            var btVersionResult = EtubeDataLinksDccCommand.GetWirelessChipFWVersion(this.SlotNo, DfuFileType.BootLoader);

            // NRF BootLoader 取得
            this.BootLoaderVersion = btVersionResult.Item1 == Torvofen.SMPCE1COM.CommunicationResult.Success ? btVersionResult.Item2 : FirmwareVersion.Invalid;

            // SOFTDEVICE
            Commons.EtubeTuple<Torvofen.SMPCE1COM.CommunicationResult, Torvofen.EtubeCommons.FirmwareVersion, byte[]> sdByteResult = EtubeDataLinksDccCommand.GetWirelessChipFWIdSdByte(this.SlotNo);

            // Cleared first so that a failed read never leaves behind bytes from an earlier call.
            this.DfuFwId = null;
            Int16 fwId = 0; // SoftDeviceVersion結果格納用

            if (sdByteResult.Item1 == Torvofen.SMPCE1COM.CommunicationResult.Success)
            {
                this.DfuFwId = sdByteResult.Item3;
                // Reads the first two bytes in the machine's byte order, which is little-endian on
                // common platforms: bytes 0x34, 0x12 give 0x1234, which is formatted as "1234" for
                // the table lookup. An ID of zero, including the one left by a failed read, gives
                // an Invalid soft device version, and fewer than two bytes makes BitConverter
                // throw.
                fwId = BitConverter.ToInt16(sdByteResult.Item3, 0);
            }

            //  SoftDevice取得
            this.SoftDeviceVersion = fwId != 0 ? this.GetSoftDeviceVersion(fwId.ToString("X4")) : FirmwareVersion.Invalid;

            // The separate DCAS read happens only when the unit's own Version is invalid and the
            // name is not the one excluded here. In every other case DcasVersion becomes Invalid,
            // which is why IsNrfUpdateCompatibleDcasVersion uses it only as a fallback. A null
            // result, or a result whose version is null, also gives Invalid.
            if (this.Version.IsInvalid && this.Name != "SC-E8000")
            {
                EtubeTuple<Torvofen.SMPCE1COM.CommunicationResult, FirmwareVersion> result = FirmwareFileUtil.GetDcasFirmwareVersion(this.SlotNo);                
                this.DcasVersion = result != null && result.Item2 != null ? result.Item2 : FirmwareVersion.Invalid;
            }
            else
            {
                this.DcasVersion = FirmwareVersion.Invalid;
            }

            // The DCAS value is logged only when Version is invalid, which matches the case in
            // which it was read.
            EtubeDataLinksLog.CommunicationLog(this.SlotNo, string.Format("WirelessChip firmware_version : Application = {0}, BootLoader = {1}, SoftDevice = {2}[{3}], Dcas(IC) = {4}",
                this.ApplicationVersion, this.BootLoaderVersion, this.SoftDeviceVersion, 
                this.DfuFwId != null ? fwId.ToString("X4") : "null", this.Version.IsInvalid ? this.DcasVersion.ToString() : "-"));
        }


        /// <summary>
        /// 無線コプロNRFバージョン取得(Boot時)
        /// </summary>
        public void GetNrfChipVersionFromBootLayer()
        {
            // Passes true to the same command helpers. ApplicationVersion and DcasVersion are not
            // touched and keep whatever an earlier read stored.
            var btVersionResult = EtubeDataLinksDccCommand.GetWirelessChipFWVersion(this.SlotNo, DfuFileType.BootLoader, true);

            // NRF BootLoader 取得
            this.BootLoaderVersion = btVersionResult.Item1 == Torvofen.SMPCE1COM.CommunicationResult.Success ? btVersionResult.Item2 : FirmwareVersion.Invalid;

            // SOFTDEVICE
            Commons.EtubeTuple<Torvofen.SMPCE1COM.CommunicationResult, Torvofen.EtubeCommons.FirmwareVersion, byte[]> sdByteResult = EtubeDataLinksDccCommand.GetWirelessChipFWIdSdByte(this.SlotNo, true);

            // Resets and decodes the soft device ID the same way as GetNrfChipVersion.
            this.DfuFwId = null;
            Int16 fwId = 0; // SoftDeviceVersion結果格納用

            if (sdByteResult.Item1 == Torvofen.SMPCE1COM.CommunicationResult.Success)
            {
                this.DfuFwId = sdByteResult.Item3;
                fwId = BitConverter.ToInt16(sdByteResult.Item3, 0);
            }

            // SoftDevice取得
            this.SoftDeviceVersion = fwId != 0 ? this.GetSoftDeviceVersion(fwId.ToString("X4")) : FirmwareVersion.Invalid;

            EtubeDataLinksLog.CommunicationLog(this.SlotNo, string.Format("WirelessChip firmware_version from Boot layer : BootLoader = {0}, SoftDevice = {1}[{2}]",
                this.BootLoaderVersion, this.SoftDeviceVersion, this.DfuFwId != null ? fwId.ToString("X4") : "null", this.Version.IsInvalid ? this.SoftDeviceVersion.ToString() : "-"));
        }

        /// <summary>
        /// DFU_FW_ID(SoftDeviceVersion)を次に取り込んだRS FWのバージョンを取得
        /// </summary>
        /// <param name="fwId">Dictionary Key</param>
        /// <returns>Version</returns>
        private FirmwareVersion GetSoftDeviceVersion(string fwId)
        {
            // The comparison table is read again on every call. Keys have to be in the four-digit
            // upper-case hex form, and an ID with no entry gives Invalid.
            Dictionary<string, FirmwareVersion> dict = DfuFwVersionMatching.ReadComparisonTable();

            if (dict.ContainsKey(fwId))
            {
                return dict[fwId];
            }
            else
            {
                return FirmwareVersion.Invalid;
            }
        }



    }
}
