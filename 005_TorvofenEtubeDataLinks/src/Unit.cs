/*
 * Unit is the abstract base for every unit that can sit in a numbered slot on the link. Each
 * instance holds one unit's identity and capabilities and reads them from the hardware with unit
 * commands. It also drives the firmware-update sequences: the main-controller update, the boot
 * patch, the multi-chip update and the wireless-chip DFU update. All of these talk to the link
 * through the shared datalink singleton. The static side builds a registry of every concrete
 * subclass and its Spec, sorted by series and unit number. Factories, spec lookups and order
 * tables all work from that registry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using Commons;
using Torvofen.EtubeCommons;
using System.Reflection;
using Torvofen.SMPCE1COM;
using System.Threading;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Base state for one connected unit. Subclasses supply the spec, while the Load* methods fill
    /// the capability fields from the unit in the slot given by SlotNo.
    /// </summary>
    public abstract class Unit
    {
        /// <summary>
        /// The base class only reads this field (UnitSpec, IsMaster, Name, the Load* fallbacks) and
        /// never assigns it, so each subclass must set it before those members are used.
        /// </summary>
        protected UnitSpec spec;
        protected UnitStatus status;
        /// <summary>
        /// Stays null until LoadSerialNo succeeds; CopyInstanceInfoTo dereferences it, so it must
        /// be loaded before copying.
        /// </summary>
        protected UnitSerialNo serialNo;
        /// <summary>
        /// Shared link singleton, set in the static constructor; every firmware command below goes
        /// through datalink.dataLink.InstanceFirmware or datalink itself.
        /// </summary>
        protected static readonly EtubeDataLinksMain datalink;

        /// <summary>
        /// Registry of every concrete exported Unit subclass paired with its Spec, sorted by
        /// SeriesNo then UnitNo; all static lookups and factories scan it in this order.
        /// </summary>
        private static readonly IEnumerable<EtubeTuple<UnitSpec, Type>> unitInfos;

        /// <summary>
        /// Runs once before the first use of Unit's statics or the first construction. The registry
        /// is built first, then display, diagnosis, preset and update orders are stamped onto
        /// specs, then the link singleton is captured.
        /// </summary>
        static Unit()
        {
            unitInfos = LoadUnitTypes();
            SetupUnitOrder();
            datalink = EtubeDataLinksMain.Instance;
        }

        /// <summary>
        /// The capability fields start as Invalid and RequiredAppVersion as an empty Version, so a
        /// unit reports nothing usable until the Load* methods have run against the hardware.
        /// </summary>
        public Unit(byte slotNo)
        {
            SlotNo = slotNo;
            Genre = Genre.Invalid;
            MasterFunc = MasterFunc.Invalid;
            KeyFunc = KeyFunc.Invalid;
            ProhibitFunc = KeyFunc.Invalid;
            RequiredAppVersion = new Version();
        }

        /// <summary>
        /// Starts with a no-op handler so raising the event never needs a null check, even after
        /// every real subscriber has been removed.
        /// </summary>
        private EventHandler<EventArgs> statusChanged = delegate { };
        public event EventHandler<EventArgs> StatusChanged
        {
            // Add and remove are synchronized on the instance, so subscribers can attach from
            // other threads; raising the event in the Status setter is not inside that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { statusChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { statusChanged -= value; }
        }

        public UnitSpec UnitSpec { get { return spec; } }
        public virtual byte SlotNo { get; set; }
        public UnitSerialNo SerialNo { get { return serialNo; } }
        public virtual FirmwareVersion Version { get; set; }
        public Version RequiredAppVersion { get; private set; }
        public Genre Genre { get; private set; }
        public MasterFunc MasterFunc { get; private set; }
        public KeyFunc KeyFunc { get; private set; }
        public KeyFunc ProhibitFunc { get; private set; }
        public virtual string Remarks { get; set; }
        public virtual string ErrorMessage { get; set; }

        public IEnumerable<UnitLogDataItem> UnitLogData { get; set; }

        /// <summary>
        /// パラメータ(番号付きの値)
        /// </summary>
        public UnitParameters Parameters { get; } = new UnitParameters();

        /// <summary>
        /// 車種(保証データの型式)
        /// </summary>
        public string BikeModel { get; set; }

        /// <summary>
        /// 処理日時(保証データの日時)
        /// </summary>
        public DateTime ProcessDate { get; set; }
        /// <summary>
        /// Settable callback slot with a nullable flag and an integer; nothing in this class
        /// invokes it.
        /// </summary>
        public Action<Boolean?, Int32> SpecialProcessOfGetUnit { get; set; }
        private bool isPrest = false;

        public virtual UnitStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                // The event fires only on a real change: setting the same status twice raises
                // StatusChanged once.
                if (status != value)
                {
                    status = value;
                    statusChanged(this, EventArgs.Empty);
                }
            }
        }

        public virtual bool IsPreset
        {
            get
            {
                return isPrest;
            }
            set
            {
                isPrest = value;
            }
        }

        /// <summary>
        /// [DEPRECATED]
        /// Newly, use Spec.IsMaster.
        /// </summary>
        public virtual bool IsMaster
        {
            get
            {
                // Reads the subclass-provided spec, so it throws if a subclass never assigned
                // spec.
                return spec.IsMaster;
            }
        }

        public virtual bool IsRecognized
        {
            get
            {
                // A unit counts as recognized once any firmware version has been stored, even an
                // invalid one; IsNewerFirmwareExists rejects the invalid case separately.
                return Version != null;
            }
        }

        public bool IsPcInterfaceUnitPrototype
        {
            get
            {
                return Version != null && Version.IsPcInterfaceUnitPrototype;
            }
        }

        public bool IsPrototype
        {
            get
            {
                return Version != null && Version.IsPrototype;
            }
        }

        public bool IsCompatibilitySupported
        {
            get
            {
                // Without a usable version there is no way to compare, so the unit is treated as
                // not supporting the compatibility commands and the Load* methods fall back to
                // spec defaults.
                if (Version == null || Version.IsInvalid)
                {
                    return false;
                }
                // Compares the integer forms of both versions: a unit whose version integer is at
                // or above the configured minimum supports reading genre, master, key and prohibit
                // functions from the hardware.
                return CompatibilityConfig.RequiredFirmwareVersion.ToInteger() <= Version.ToInteger();
            }
        }

        public virtual bool IsPossibleToPreset
        {
            get
            {
                // The base allows presetting for every unit; subclasses override when a kind of
                // unit must refuse it.
                return true;
            }
        }

        /// <summary>
        /// Determine whether this can preset with fwVersion, when you sets this preset.
        /// </summary>
        /// <param name="fwVersion">new preset firmware version.</param>
        /// <returns>whether this unit can preset with fwVersion.</returns>
        public virtual bool IsCompatibleToPreset(FirmwareVersion fwVersion)
        {
            // Accepts every firmware version by default; subclasses narrow this.
            return true;
        }

        public virtual string Name
        {
            get
            {
                return spec.ModelNo;
            }
        }

        public bool IsRenesasUnit
        {
            get
            {
                // True for multi-firmware units except the wireless-chip subtype, which derives
                // from MultipleFirmwareUnit but takes a separate update path (UpdateNrfFirmware).
                return this is MultipleFirmwareUnit && !(this is MultipleFirmwareWirelessChipUnit);
            }
        }

        /// <summary>
        /// Moves per-instance state onto another Unit, building new serial, firmware-version and
        /// Version objects so the two units don't share them. Both serialNo and Version must be
        /// non-null here, since both are dereferenced.
        /// </summary>
        public void CopyInstanceInfoTo(Unit other)
        {
            other.status = status;
            other.SlotNo = SlotNo;
            other.serialNo = new UnitSerialNo(serialNo.RawData);
            other.Version = new FirmwareVersion(Version.Major, Version.Minor, Version.SubMinor, Version.Revision);
            other.RequiredAppVersion = (Version)RequiredAppVersion.Clone();
            other.Genre = Genre;
            other.KeyFunc = KeyFunc;
            other.ProhibitFunc = ProhibitFunc;
            other.Remarks = Remarks;
        }

        public bool LoadSerialNo()
        {
            // Sends the serial-number command to this unit's slot; returns false when the reply
            // fails, leaving serialNo null.
            serialNo = GetSerialNo(SlotNo);
            return serialNo != null;
        }

        /// <summary>
        /// Returns false only when a hardware read was attempted and came back Invalid; the genre
        /// is then still filled from the spec's defined genres. When isLoad is false or the unit
        /// lacks compatibility support, the defined genres are used and true is returned.
        /// </summary>
        public bool LoadGenre(bool isLoad)
        {
            if (this.IsCompatibilitySupported && isLoad)
            {
                Genre = GetGenre(SlotNo);
                if (Genre == Genre.Invalid)
                {
                    LoadDefinedGenre();
                    return false;
                }
            }
            else
            {
                LoadDefinedGenre();
            }
            return true;
        }

        public void LoadDefinedGenre()
        {
            // An unusable version is replaced by FirmwareVersion.Minimum, so the genres enabled
            // from the lowest firmware are still applied.
            var tempVer = Version;
            if (tempVer == null || tempVer.IsInvalid)
            {
                tempVer = FirmwareVersion.Minimum;
            }
            // Starts at None rather than Invalid, so a unit that meets no requirement ends up with
            // an empty flag set instead of the failure marker.
            Genre defineGenre = Genre.None;
            // ORs together every defined genre flag whose required firmware is at or below the
            // unit's version. Example: entries requiring versions A and C, with the unit at B
            // where A < B < C, give only A's flag.
            foreach (var pair in UnitSpec.DefinedGenres)
            {
                if (pair.Value.RequiredFirmwareVersion.ToInteger() <= tempVer.ToInteger())
                {
                    defineGenre = defineGenre | pair.Key;
                }
            }
            Genre = defineGenre;
        }

        public bool LoadMasterFunc()
        {
            // The parameterless form always tries the hardware read.
            return LoadMasterFunc(true);
        }

        public bool LoadMasterFunc(bool isLoad)
        {
            // Same pattern as LoadGenre: read from the unit when allowed, otherwise or on an
            // Invalid reply take the spec's DefinedMasterFunc. The return value is false only for
            // the failed-read case.
            if (this.IsCompatibilitySupported && isLoad)
            {
                MasterFunc = GetMasterFunc(SlotNo);
                if (MasterFunc == MasterFunc.Invalid)
                {
                    MasterFunc = spec.DefinedMasterFunc;
                    return false;
                }
            }
            else
            {
                MasterFunc = spec.DefinedMasterFunc;
            }
            return true;
        }

        public bool LoadKeyFunc()
        {
            // Unlike LoadGenre and LoadMasterFunc, there is no isLoad switch here: a compatible
            // unit is always queried, and an Invalid reply falls back to spec.DefinedKeyFunc and
            // returns false.
            if (this.IsCompatibilitySupported)
            {
                KeyFunc = GetKeyFunc(SlotNo);
                if (KeyFunc == KeyFunc.Invalid)
                {
                    KeyFunc = spec.DefinedKeyFunc;
                    return false;
                }
            }
            else
            {
                KeyFunc = spec.DefinedKeyFunc;
            }
            return true;
        }

        public bool LoadProhibitFunc()
        {
            // Prohibit functions share the KeyFunc enum, so failure is detected with
            // KeyFunc.Invalid before falling back to spec.DefinedProhibitFunc.
            if (this.IsCompatibilitySupported)
            {
                ProhibitFunc = GetProhibitFunc(SlotNo);
                if (ProhibitFunc == KeyFunc.Invalid)
                {
                    ProhibitFunc = spec.DefinedProhibitFunc;
                    return false;
                }
            }
            else
            {
                ProhibitFunc = spec.DefinedProhibitFunc;
            }
            return true;
        }

        public bool LoadRequiredAppVersion()
        {
            // Uses the currently stored firmware version to decide whether the unit can answer the
            // query.
            return LoadRequiredAppVersion(Version);
        }

        public bool LoadRequiredAppVersion(FirmwareVersion version)
        {
            if (version == null)
            {
                return false;
            }

            // Firmware below the version that introduced the query is not asked at all;
            // RequiredAppVersion keeps its previous value and false is returned.
            if (version.ToInteger() < FirmwareFile.RequiredAppVersionSupportVersion.ToInteger())
            {
                // 未実装バージョンの場合
                return false;
            }

            // On a failed reply GetRequiredAppVersion returns null and that null is stored, so
            // RequiredAppVersion can become null after this call.
            var requiredVersion = GetRequiredAppVersion(SlotNo);
            RequiredAppVersion = requiredVersion;
            return requiredVersion != null;
        }

        /// <summary>
        /// Do not call this method during updating firmware.
        /// Only calls after checking contained in IsProgressingUpdate list, because of sending UnitCommand.
        /// </summary>
        public bool IsNewerFirmwareExists
        {
            get
            {
                // An unrecognized unit, an invalid version or a spec without firmware data never
                // reports an update.
                if (!IsRecognized)
                {
                    return false;
                }

                // 仕様未定義の場合
                if (Version != null && Version.IsInvalid)
                {
                    return false;
                }
                if (UnitSpec.Firmware == null)
                {
                    return false;
                }

                MultipleFirmwareUnit me;
                if (this is MultipleFirmwareUnit)
                {
                    me = (MultipleFirmwareUnit)this;
                    // A multi-firmware unit whose chips disagree on version, or that has any chip
                    // powered off, is excluded before any file comparison is made.
                    if (me.IsFirmwareVersionDisagreement ||
                        me.AreAnyMicomPoweredOff)
                    {
                        return false;
                    }
                }

                // 割り込んで新版が来たらいけんので、使用する変数を固定する
                var updateFileSet = UnitSpec.Firmware.GetNewestUpdateFileSet(IsPrototype);
                // A missing version compares as 0, so any file with a positive version counts as
                // newer.
                var current = 0;
                if (Version != null)
                {
                    current = Version.ToInteger();
                }
                if (this is MultipleFirmwareUnit)
                {
                    // The newest file set is chosen for this unit's prototype flag, and it is used
                    // only if its own prototype flag matches; otherwise the method falls through
                    // to false.
                    if (updateFileSet != null && IsPrototype == updateFileSet.IsPrototype)
                    {
                        var scUpdate = 0;
                        // A file type missing from the set, or a file without a version, counts as
                        // version 0.
                        var scFile = updateFileSet.ContainsFileType(FirmwareFileType.IntegratedUnit) ? updateFileSet[FirmwareFileType.IntegratedUnit] : null;
                        var scFileVersion = (scFile != null && scFile.Version != null) ? scFile.Version.ToInteger() : 0;
                        if (this is MultipleFirmwareWirelessChipUnit)
                        {
                            scUpdate = scFileVersion;
                        }
                        else
                        {
                            var keyFile = updateFileSet.ContainsFileType(FirmwareFileType.SwitchingUnit) ? updateFileSet[FirmwareFileType.SwitchingUnit] : null;
                            var keyFileVersion = (keyFile != null && keyFile.Version != null) ? keyFile.Version.ToInteger() : 0;
                            // For multi-firmware units other than the wireless-chip kind, the
                            // target is the larger of the integrated-unit and switching-unit file
                            // versions. Example: integrated 5, switching 7 and current 6 give
                            // scUpdate 7, so an update is reported.
                            scUpdate = scFileVersion > keyFileVersion ? scFileVersion : keyFileVersion;
                        }
                        return current < scUpdate;
                    }
                }
                else
                {
                    // Single-firmware units compare only against the integrated-unit file, and the
                    // set must contain that type.
                    if (updateFileSet != null &&
                        updateFileSet.ContainsFileType(FirmwareFileType.IntegratedUnit) &&
                        IsPrototype == updateFileSet.IsPrototype)
                    {
                        var keyFile = updateFileSet[FirmwareFileType.IntegratedUnit];
                        var keyFileVersion = (keyFile != null && keyFile.Version != null) ? keyFile.Version.ToInteger() : 0;
                        return current < keyFileVersion;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Do not call this method during updating firmware.
        /// Only calls after checking contained in IsProgressingUpdate list, because of sending UnitCommand.
        /// </summary>
        public bool IsFutureFirmwareUnit
        {
            get
            {
                // Detects a unit running firmware newer than anything the application ships. It
                // returns false when no valid version is known.
                if (!IsRecognized ||
                    Version == null ||
                    Version.IsInvalid)
                {
                    return false;
                }
                if (UnitSpec.Firmware == null)
                {
                    return false;
                }

                var updateFileSet = UnitSpec.Firmware.GetNewestUpdateFileSet(IsPrototype);

                // With no file set, or no integrated-unit file in it, nothing shipped can be
                // compared, so any recognized unit is reported as running future firmware.
                if (updateFileSet == null ||
                    !updateFileSet.ContainsFileType(FirmwareFileType.IntegratedUnit))
                {
                    return true;
                }

                var keyFile = updateFileSet[FirmwareFileType.IntegratedUnit];
                if (keyFile == null ||
                    keyFile.Version == null)
                {
                    return true;
                }

                // The ceiling starts at the integrated-unit file version; for wireless-chip units
                // it stays there.
                int upper = keyFile.Version.ToInteger();

                if (this is MultipleFirmwareWirelessChipUnit)
                {
                }
                else if (this is MultipleFirmwareUnit)
                {
                    // Other multi-firmware units raise the ceiling to the switching-unit file
                    // version when that is higher.
                    var updateFileSetScUnit = updateFileSet.ContainsFileType(FirmwareFileType.SwitchingUnit) ? updateFileSet[FirmwareFileType.SwitchingUnit] : null;
                    if (updateFileSetScUnit != null)
                    {
                        upper = updateFileSetScUnit.Version.ToInteger() > keyFile.Version.ToInteger() ?
                                updateFileSetScUnit.Version.ToInteger() :
                                keyFile.Version.ToInteger();
                    }
                }

                // The current version is rebuilt from Major, Minor and SubMinor only, so the
                // unit's Revision field does not take part in the comparison.
                var current = new FirmwareVersion(
                    Version.Major,
                    Version.Minor,
                    Version.SubMinor);

                // Strictly greater than the ceiling: a unit exactly at the shipped version is not
                // a future unit.
                return upper < current.ToInteger();
            }
        }

        /**
         * ユニットのファームウェア更新を行う。
         * @param firmwareData ファームウェア更新データ
         * @return ファームウェア更新処理結果
         */
        public virtual FirmwareUpdateResult UpdateFirmware(GenerationFirmwareFileSet firmwareData, Byte[] userInfo)
        {
            // The two-argument form always uses the DCASUpdate pattern, which erases before
            // writing in StartUpdate.
            return UpdateFirmware(firmwareData, userInfo, FirmwareUpdatePattern.DCASUpdate);
        }

        /**
         * ユニットのファームウェア更新を行う。
         * @param firmwareData ファームウェア更新データ
         * @return ファームウェア更新処理結果
         */
        public virtual FirmwareUpdateResult UpdateFirmware(GenerationFirmwareFileSet firmwareData, Byte[] userInfo, FirmwareUpdatePattern updatePattern)
        {
            // Each later step below runs only while updateResult is still Success, so the first
            // failure is what gets logged and returned. The exception is a missing firmware file,
            // which returns early without the final log line.
            EtubeDataLinksLog.CommunicationLog(SlotNo, "Begin firmware update.");

            // 更新処理の開始
            FirmwareUpdateResult updateResult = StartUpdate(updatePattern);

            // ブートローダーバージョン取得
            BootloaderVersion bootVerions = new BootloaderVersion();
            // 0xFF and DCAS2 are the values used when the bootloader is not queried, which is the
            // case for the PC interface unit itself.
            byte substrateNo = 0xFF;
            UpdateRemainingTime.MiconType type = UpdateRemainingTime.MiconType.DCAS2;
            if (updateResult == FirmwareUpdateResult.Success)
            {
                if (!UnitManager.PcInterfaceInfo.IsPceUnit(this))
                {
                    BootloaderVersion requestVersion = new BootloaderVersion();
                    byte getsubstrateNo = 0xff;
                    // The bootloader version reply sets both the transfer method and the
                    // generation used to pick the firmware file.
                    updateResult = GetBootLoaderVersion(out requestVersion, out getsubstrateNo);
                    if (updateResult == FirmwareUpdateResult.Success)
                    {
                        bootVerions = requestVersion;
                        substrateNo = getsubstrateNo;
                        // At or above the DCAS2i minimum, DCAS2i is used; below the DCAS2 minimum,
                        // the older DCAS method is used; anything in between keeps DCAS2.
                        if ((bootVerions.ToInteger() >= CompatibilityConfig.RequiredDcas2iBootloaderVersion.ToInteger()))
                        {
                            type = UpdateRemainingTime.MiconType.DCAS2i;
                        }
                        else if (bootVerions.ToInteger() < CompatibilityConfig.RequiredDcas2BootloaderVersion.ToInteger())
                        {
                            type = UpdateRemainingTime.MiconType.DCAS;
                        }
                    }
                }
            }

            // アップデートデータ、バイナリ―データの取得
            FirmwareFile fwFile = null;
            Byte[] firmwareByteData = null;
            if (updateResult == FirmwareUpdateResult.Success)
            {
                // The bootloader version and substrate number choose which generation's file out
                // of firmwareData is written.
                var generationInfo = SelectTargetUnitGenerationInfo(bootVerions, substrateNo, this.UnitSpec);
                if (generationInfo != null)
                {
                    fwFile = firmwareData.Get(generationInfo.GenerationNo);
                }

                // No matching generation, or no file for it, ends the update here with
                // Error_InvalidFirmwareData; unlike the later failures, this path skips the
                // closing failure log line.
                if (fwFile == null)
                {
                    return FirmwareUpdateResult.Error_InvalidFirmwareData;
                }

                var embedInfo = string.Empty;
                if (fwFile.IsIncludeEmbedInfo)
                {
                    embedInfo = string.Format(
                        " (series_no={0}, unit_no={1})",
                        fwFile.SeriesNo, fwFile.UnitNo);
                }
                EtubeDataLinksLog.CommunicationLog(SlotNo, "Firmware file: " + Path.GetFileName(fwFile.FilePath) + embedInfo);
                firmwareByteData = fwFile.BinaryData;

                // DCAS2i transfers send the file bytes unchanged; the other methods first have
                // userInfo merged into the image by the link, and only when userInfo was supplied.
                if (type == UpdateRemainingTime.MiconType.DCAS2i)
                {
                    // none-process
                }
                else
                {
                    if (firmwareData != null && userInfo != null)
                    {
                        firmwareByteData = datalink.dataLink.SetUserInfo(userInfo, firmwareByteData);
                    }
                }
                // A merge that produced no bytes is treated as invalid firmware data rather than
                // sent.
                if (firmwareByteData == null)
                {
                    updateResult = FirmwareUpdateResult.Error_InvalidFirmwareData;
                }
            }
            if (updateResult == FirmwareUpdateResult.Success)
            {
                if (!UnitManager.PcInterfaceInfo.IsPceUnit(this))
                {
                    var generation = BootloaderGeneration.Get(bootVerions);
                    // Only bootloaders of generation 2 or later, as mapped by
                    // BootloaderGeneration.Get, receive the unit-info notice; older or unknown
                    // bootloaders skip it.
                    if (generation != null && 2 <= generation.GenerationNo)
                    {
                        // ブートローダに対してユニット情報の通知を行う
                        var communicationResult = NoticeUnitInfoToBootloader(fwFile);
                        // Any failure in the notice, including an embed-info mismatch returned as
                        // Error_NoFile, is reported as Error_UnitInfoCheck.
                        if (communicationResult != CommunicationResult.Success)
                        {
                            updateResult = FirmwareUpdateResult.Error_UnitInfoCheck;
                        }
                    }
                }
            }
            if (updateResult == FirmwareUpdateResult.Success)
            {
                // アップデートデータの送信
                updateResult = SendUpdateData(firmwareByteData, type);
            }
            // EndUpdate sends the end-of-transfer notice and then resets the unit, so a failure
            // there surfaces as Error_ResetUnit.
            if (updateResult == FirmwareUpdateResult.Success)
            {
                // 更新処理の完了
                updateResult = EndUpdate();
            }

            if (updateResult == FirmwareUpdateResult.Success)
            {
                EtubeDataLinksLog.CommunicationLog(SlotNo, string.Format("Firmware update is successfully finished. send {0} bytes.", firmwareByteData.Length));
            }
            else
            {
                // The failure code is logged as four hex digits of the enum's integer value.
                EtubeDataLinksLog.CommunicationLog(SlotNo, string.Format("Firmware update is failed. (process result = 0x{0})", ((int)updateResult).ToString("X4")));
            }
            return updateResult;
        }

        /// <summary>
        /// ファームウェアの書き込み前処理
        /// </summary>
        /// <returns>結果</returns>
        protected virtual FirmwareUpdateResult StartUpdate(FirmwareUpdatePattern updatePattern)
        {
            CommunicationResult result = CommunicationResult.Success;

            // BootPatchAfterDCAS skips protocol mode, the running-bootloader check and target
            // addressing, and goes straight to the start command.
            if (updatePattern != FirmwareUpdatePattern.BootPatchAfterDCAS)
            {
                // Protocol mode must be set before addressing the slot; a failure here stops the
                // update before the unit is touched.
                result = EtubeDataLinksPce.SetProtocolMode(
                        64,
                        UnitManager.PcInterfaceInfo.OperationalMode
                        );
                if (result != CommunicationResult.Success)
                {
                    return FirmwareUpdateResult.Error_SetProtocolMode;
                }

                //Bootアップデートで"無印Master Unit"を接続している時、更新中のエラーに落ちるので、回避
                if (updatePattern == FirmwareUpdatePattern.BootWrite || updatePattern == FirmwareUpdatePattern.BootUpdate)
                {
                    // For boot writes and boot updates, a bootloader already running somewhere on
                    // the link aborts the update with Error_InvalidUnitConnected.
                    if (EtubeDataLinksPce.GetRunningBootloaderExistence())
                    {
                        return FirmwareUpdateResult.Error_InvalidUnitConnected;
                    }
                }

                // スロット位置⇒接続ノード（ターゲットアドレス指定）
                result = EtubeDataLinksPce.SetTargetAddress(SlotNo);
                // The target address is the slot number, so SlotNo must be correct before any
                // update starts.
                if (result != CommunicationResult.Success)
                {
                    return FirmwareUpdateResult.Error_SetTergetAddress;
                }
            }

            //4.0対応 ファームウェア更新前処理
            bool isErase = (updatePattern == FirmwareUpdatePattern.DCASWrite || updatePattern == FirmwareUpdatePattern.BootWrite || updatePattern == FirmwareUpdatePattern.BootPatchAfterDCAS) ? false : true;
            // Erasing is skipped for DCASWrite, BootWrite and BootPatchAfterDCAS and done for
            // every other pattern. IsMaster is passed so the link can treat the master unit
            // differently.
            result = datalink.dataLink.InstanceFirmware.StartUpdate(-1, isErase, IsMaster);
            return result == CommunicationResult.Success ? FirmwareUpdateResult.Success : FirmwareUpdateResult.Error_BeginUpdate;
        }

        /// <summary>
        /// ブートローダーバージョン取得
        /// </summary>
        /// <param name="bootLoaderVersion">ブートローダーバージョン</param>
        /// <returns>商品結果</returns>
        public virtual FirmwareUpdateResult GetBootLoaderVer(out BootloaderVersion versions)
        {
            // Public helper that enters update mode only to read the bootloader version. Callers
            // are expected to leave that mode with GetBootLoaderVerEnd.
            FirmwareUpdateResult startresult = FirmwareUpdateResult.Unexecuted;
            {
                startresult = this.StartUpdate(FirmwareUpdatePattern.DCASUpdate);
            }
            BootloaderVersion loaderVersion = new BootloaderVersion();
            // For the PC interface unit the version is not queried, so the empty BootloaderVersion
            // is returned together with the StartUpdate result.
            if (!UnitManager.PcInterfaceInfo.IsPceUnit(this))
            {
                if ((startresult == FirmwareUpdateResult.Success))
                {
                    byte sbNo;
                    // The substrate number read here is discarded; only the version is returned.
                    var result = datalink.dataLink.InstanceFirmware.GetBootLoaderVersion(out loaderVersion, out sbNo);
                    if (result != CommunicationResult.Success)
                    {
                        startresult = FirmwareUpdateResult.Error_BeginUpdate;
                    }
                }
            }
            versions = loaderVersion;
            return startresult;
        }

        /// <summary>
        /// ブートローダーバージョン取得
        /// </summary>
        /// <returns>商品結果</returns>
        public virtual FirmwareUpdateResult GetBootLoaderVerEnd()
        {
            //リセット指示
            CommunicationResult result = datalink.dataLink.InstanceFirmware.ResetTarget(-1, UnitManager.PcInterfaceInfo.IsPceUnit(this));
            // Resets the target, which ends the update mode entered by GetBootLoaderVer; a failed
            // reset maps to Error_ResetUnit.
            return result == CommunicationResult.Success ? FirmwareUpdateResult.Success : FirmwareUpdateResult.Error_ResetUnit;
        }

        /// <summary>
        /// ブートローダからブートローダバージョン、Substrate No.を取得する。
        /// </summary>
        /// <param name="versions">格納先のバージョン構造体参照</param>
        /// <param name="substrateNo">格納先のSubstrate No.参照</param>
        /// <returns>結果</returns>
        protected virtual FirmwareUpdateResult GetBootLoaderVersion(out BootloaderVersion versions)
        {
            byte substrateNo;
            // Convenience overload for callers that do not need the substrate number.
            return GetBootLoaderVersion(out versions, out substrateNo);
        }

        /// <summary>
        /// ブートローダからブートローダバージョン、Substrate No.を取得する。
        /// </summary>
        /// <param name="versions">格納先のバージョン構造体参照</param>
        /// <param name="substrateNo">格納先のSubstrate No.参照</param>
        /// <returns>結果</returns>
        protected virtual FirmwareUpdateResult GetBootLoaderVersion(out BootloaderVersion versions, out byte substrateNo)
        {
            CommunicationResult result;

            // Both values come from the unit while it is running its bootloader, so StartUpdate
            // must have succeeded first.
            result = datalink.dataLink.InstanceFirmware.GetBootLoaderVersion(out versions, out substrateNo);
            if (result == CommunicationResult.Success)
            {
                EtubeDataLinksLog.CommunicationLog(SlotNo, string.Format("Bootloader version: {0}, substrateNo: {1}", versions, substrateNo));
            }
            // Every communication failure maps to Error_BeginUpdate, so callers cannot tell which
            // transfer failed.
            return result == CommunicationResult.Success ? FirmwareUpdateResult.Success : FirmwareUpdateResult.Error_BeginUpdate;
        }

        /// <summary>
        /// Boot あるいは DCAS USB 通信の結果から生成された ブートローダ で動作中のユニットに対して ユニット情報 を送付する。
        /// Test仕様書に記載esげtいる処理 I.3.1 - 0.3 に相当する。
        /// </summary>
        /// <returns></returns>
        protected CommunicationResult NoticeUnitInfoToBootloader(FirmwareFile fwFile)
        {
            // Series No. および Unit No. をBootloaderから読み出す
            byte mySeries = 0;
            // The bootloader's own series, unit and serial numbers are read and then written
            // straight back. The serial number is only read after the series and unit numbers
            // succeed.
            byte myUnit = 0;

            // Get [Series No.], [Unit No.]
            var result = GetUnitNoFromBootloader(out mySeries, out myUnit);

            UnitSerialNo mySerialNo = null;

            if (result == CommunicationResult.Success)
            {
                // Get [Serial No.]
                result = GetSerialNoFromBootloader(out mySerialNo);
            }

            if (result == CommunicationResult.Success)
            {

                // Series No. および Unit No.の確認
                if (fwFile.IsIncludeEmbedInfo)
                {
                    // A file carrying embedded info must match the unit's series and unit numbers
                    // exactly. The only other accepted case is a unit reporting series 10 unit 0
                    // with a file for series 12 unit 0.
                    if (fwFile.SeriesNo == mySeries && fwFile.UnitNo == myUnit
                        || (mySeries == 10 && myUnit == 0 && fwFile.SeriesNo == 12 && fwFile.UnitNo == 0)
                        )
                    {
                        // Check OK
                    }
                    else
                    {
                        // ファームウェアファイルが存在しないファイル名とする
                        return CommunicationResult.Error_NoFile;
                    }
                }

                // Noticeboot [Series No.] & [Unit No.]
                result = NoticeUnitNoToBootloader(mySeries, myUnit);
            }
            // The serial notice runs only if every earlier step succeeded, because mySerialNo is
            // still null otherwise.
            if (result == CommunicationResult.Success)
            {
                // ノーティースレーブシリアル
                result = NoticeSerialNoToBootloader(mySerialNo);
            }
            return result;
        }

        /// <summary>
        /// ブートローダが保持する Series No.および Unit No.を取得する。
        /// </summary>
        /// <param name="seriesNo">Series No.の格納先</param>
        /// <param name="unitNo">Unit No.の格納先</param>
        /// <returns>結果</returns>
        protected CommunicationResult GetUnitNoFromBootloader(out byte seriesNo, out byte unitNo)
        {
            return datalink.dataLink.InstanceFirmware.GetUnitNoFromBootloader(out seriesNo, out unitNo);
        }

        /// <summary>
        /// ブートローダが保存する Series No.および Unit No.を設定する。
        /// </summary>
        /// <param name="seriesNo">Series No.</param>
        /// <param name="unitNo">Unit No.</param>
        /// <returns>結果</returns>
        protected CommunicationResult NoticeUnitNoToBootloader(byte seriesNo, byte unitNo)
        {
            return datalink.dataLink.InstanceFirmware.NoticeUnitNoToBootloader(seriesNo, unitNo);
        }

        /// <summary>
        /// ブートローダが保持する Slave Serial No.を取得する。
        /// </summary>
        /// <param name="serialNo">Slave Serial No.の格納先</param>
        /// <returns>結果</returns>
        protected CommunicationResult GetSerialNoFromBootloader(out UnitSerialNo serialNo)
        {
            serialNo = null;
            byte[] serialNoBytes = null;

            // The link fills serialNoBytes by reference; a successful call that returns null or
            // fewer than six bytes is downgraded to Error_CommShort.
            var result = datalink.dataLink.InstanceFirmware.GetSerialNoFromBootloader(ref serialNoBytes);
            if (result == CommunicationResult.Success)
            {
                if (serialNoBytes != null && 5 < serialNoBytes.Length)
                {
                    serialNo = new UnitSerialNo(serialNoBytes);
                }
                else
                {
                    result = CommunicationResult.Error_CommShort;
                }
            }
            return result;
        }

        /// <summary>
        /// ブートローダが保存する Slave Serial No.を設定する。
        /// </summary>
        /// <param name="serialNo">Slave Serial No.</param>
        /// <returns>成否</returns>
        protected CommunicationResult NoticeSerialNoToBootloader(UnitSerialNo serialNo)
        {
            return datalink.dataLink.InstanceFirmware.NoticeSerialNoToBootloader(serialNo.RawData);
        }

        /// <summary>
        /// アップデートデータを送信する。
        /// </summary>
        /// <param name="firmwareData">アップデートデータ</param>
        /// <returns>ファームウェア更新処理結果</returns>
        protected virtual FirmwareUpdateResult SendUpdateData(byte[] firmwareData, UpdateRemainingTime.MiconType type)
        {
            // The normal firmware path sends with isBootPatch false.
            return SendUpdateData(firmwareData, type, isBootPatch: false);
        }

        /// <summary>
        /// アップデートデータを送信する。
        /// </summary>
        /// <param name="firmwareData">アップデートデータ</param>
        /// <returns>ファームウェア更新処理結果</returns>
        protected virtual FirmwareUpdateResult SendUpdateData(byte[] firmwareData, UpdateRemainingTime.MiconType type, bool isBootPatch)
        {
            CommunicationResult result;
            // With a parallel PC interface, DCAS2 and DCAS2i transfers use the parallel writers;
            // plain DCAS, or a single interface, goes through the link's serial sender with the
            // spec's MaxPacketSize.
            if (UnitManager.IsParallelPcInterface && type != UpdateRemainingTime.MiconType.DCAS)
            {
                if (type == UpdateRemainingTime.MiconType.DCAS2i)
                {
                    // Only the DCAS2i writer takes the boot-patch flag; the DCAS2 parallel writer
                    // always sends a normal image.
                    result = new Dcas2iWriteParallel2(datalink.DataLinksMain, firmwareData, isBootPatch).SendUpdateData();
                }
                else
                {
                    result = new DcasWriteParallel2(datalink.DataLinksMain, firmwareData).SendUpdateData();
                }
            }
            else
            {
                // Reads UnitSpec.Firmware.MaxPacketSize, so this path needs a spec with firmware
                // data.
                result = datalink.dataLink.InstanceFirmware.SendUpdateData(firmwareData, this.UnitSpec.Firmware.MaxPacketSize, false, -1, UnitManager.PcInterfaceInfo.IsPceUnit(this));
            }
            return result == CommunicationResult.Success ? FirmwareUpdateResult.Success : FirmwareUpdateResult.Error_FwUpdate;
        }

        /// <summary>
        /// 主CPU用のデータ送信終了通知を行う。
        /// </summary>
        /// <returns></returns>
        protected virtual FirmwareUpdateResult EndUpdate()
        {
            // The normal path ends with a reset after the transfer.
            return EndUpdate(false);
        }

        /// <summary>
        /// データ送信完了通知を行う。Unitのみ4.0初版出荷は（bootpatchのみ）Unit Resetからの復帰に約300ms
        /// 後処理で時間をいただいて、スリープに代える。
        /// </summary>
        /// <returns></returns>
        protected virtual FirmwareUpdateResult EndUpdate(bool isBootPatch)
        {
            CommunicationResult endResult = datalink.dataLink.InstanceFirmware.EndUpdate(-1, UnitManager.PcInterfaceInfo.IsPceUnit(this), isBootPatch);
            if (endResult == CommunicationResult.Success)
            {
                // The one-second wait for the master unit happens after a successful end notice
                // and before any reset, on both normal and boot-patch paths.
                if (IsMaster)
                {
                    // Unitのみ　4.0初版出荷は（bootpatchのみ）Unit Resetからの復帰に約300ms
                    // *****************************
                    // 後処理で時間をいただいて　スリープに代える
                    // *****************************
                    Thread.Sleep(1000);
                }
                // After a boot patch no reset is sent here; a normal update resets the unit so it
                // starts the new firmware.
                if (!isBootPatch)
                {
                    endResult = datalink.dataLink.InstanceFirmware.ResetTarget(-1, UnitManager.PcInterfaceInfo.IsPceUnit(this));
                }
            }
            // Failure in either the end notice or the reset maps to Error_ResetUnit.
            return endResult == CommunicationResult.Success ? FirmwareUpdateResult.Success : FirmwareUpdateResult.Error_ResetUnit;
        }

        private bool SendFirmUpCommand(int index, bool noWait)
        {
            var result = datalink.dataLink.InstanceFirmware.SendFirmUpCommand(index, noWait);
            return result == CommunicationResult.Success;
        }

        /// <summary>
        /// Renesasチップのファームウェア更新を行う。
        /// </summary>
        /// <param name="firmwareData">ファームウェアデータ</param>
        /// <param name="isSpeedup">高速更新するか</param>
        /// <param name="unitKind">スピードアップ時に読み込むスピードアップコマンドの判定に使用する</param>
        /// <returns>ファームウェア更新処理結果</returns>
        public virtual FirmwareUpdateResult UpdateRenesasFirmware(GenerationFirmwareFileSet firmwareData, bool isSpeedup, RenesasMicomCommandDefine.UnitKind unitKind)
        {
            BootloaderVersion currentVer = new BootloaderVersion();
            bool isMultipleCopyOn = false;
            // The bootloader is queried only when the spec defines unit generations; otherwise
            // currentVer stays empty and the generation lookup runs with that default.
            if (this.UnitSpec.Firmware.RenesasSpec.FileSpec.UnitGenerationSpecs != null)
            {
                RenesasCommandReply reply = RenesasMicomUtils.SendRecieveBootVerCommand(3000,
                    this.UnitSpec.Firmware.RenesasSpec.MaxRetryCount, isSpeedup);
                if (reply.Result == CommunicationResult.Success)
                {
                    // The version bytes start at offset 3 in a speed-up reply and at offset 4
                    // otherwise.
                    var startIndex = isSpeedup ? 3 : 4;
                    // ブートローダーバージョン文字列をBootLoaderVersion構造体にコピー
                    currentVer.Major = (byte)(reply.ReceiveData[startIndex] / 0x10);
                    // The first version byte packs Major and Minor as hex nibbles: 0x23 gives
                    // Major 2 and Minor 3. The next two bytes give SubMinor and Revision.
                    currentVer.Minor = (byte)(reply.ReceiveData[startIndex] % 0x10);
                    currentVer.SubMinor = (byte)(reply.ReceiveData[startIndex + 1]);
                    currentVer.Revision = (byte)(reply.ReceiveData[startIndex + 2]);

                    // Multi-copy transfer is enabled only when the bootloader is at or above the
                    // speed-up bootloader version for this unit kind; DU units use the DU
                    // threshold, every other kind the other one.
                    var duVer = unitKind == RenesasMicomCommandDefine.UnitKind.DU ?
                                RenesasMicomCommandDefine.SpeedupDuBlVersion :
                                RenesasMicomCommandDefine.SpeedupScBlVersion;

                    // マルチコピー可能
                    isMultipleCopyOn = currentVer.ToInteger() >= duVer.ToInteger();
                }
                else
                {
                    // A failed boot-version query stops the update before any file is chosen.
                    return FirmwareUpdateResult.Error_UnitInfoCheck;
                }
            }
            FirmwareFile fwFile = null;
            // Substrate 0 and no skipping are passed here, so only the bootloader version selects
            // the generation.
            var genInfo = this.UnitSpec.Firmware.RenesasSpec.FileSpec.GetTargetUnitGenerationInfo(currentVer, 0, false);
            if (genInfo != null)
            {
                fwFile = firmwareData.Get(genInfo.GenerationNo);
            }
            if (fwFile == null)
            {
                return FirmwareUpdateResult.Error_NoFile;
            }
            EtubeDataLinksLog.CommunicationLog(SlotNo, "Firmware file: " + Path.GetFileName(fwFile.FilePath));
            // The whole transfer, including multi-copy and speed-up, is delegated to the link
            // using the spec's update parameters.
            CommunicationResult communicationResult = datalink.UpdateRenesasFirmware(
                SlotNo,
                this.UnitSpec.Firmware.RenesasSpec,
                fwFile.BinaryData, true, isSpeedup, isMultipleCopyOn, unitKind);
            return communicationResult == CommunicationResult.Success ? FirmwareUpdateResult.Success : FirmwareUpdateResult.Error_RenesasFwUpdate;
        }

        /// <summary>
        /// 更新対象のGenerationInfoを取得。
        /// </summary>
        /// <param name="tergetBlVersion">ターゲットのブートローダのバージョン</param>
        /// <param name="tergetSubstrateNo">ターゲットのSubstrate No.</param>
        /// <param name="spec">ユニット情報</param>
        /// <returns>GenerationInfo</returns>
        public virtual UnitGenerationInfo SelectTargetUnitGenerationInfo(BootloaderVersion tergetBlVersion, byte tergetSubstrateNo, UnitSpec spec)
        {
            // 更新に使用するユニットGenerationInfoを選択する
            UnitGenerationInfo genInfo = null;
            // Skipping is allowed only when two things hold: the bootloader is new enough to
            // report substrate numbers, and the spec's first DCAS generation names a different
            // series or unit than St6770LUnit.Spec.
            var isAllowSkip = false;

            // 条件: Firmware File のユニット情報が bootloader を戻した際に変わっている かつ ユニット情報がターゲットのユニット情報より更新 場合
            if (tergetBlVersion.ToInteger() >= CompatibilityConfig.RequiredBootloaderVersion_SubstrateNo.ToInteger() &&
                (spec.Firmware.DcasFileSpec.UnitGenerationSpecs.FirstOrDefault().FirmwareSeriesNo != St6770LUnit.Spec.SeriesNo ||
                spec.Firmware.DcasFileSpec.UnitGenerationSpecs.FirstOrDefault().FirmwareUnitNo != St6770LUnit.Spec.UnitNo))
            {
                // ブートローダの不整合発見による続行の条件を満たしたので、Skipを許可
                isAllowSkip = true;
            }

            //生成バージョンの選択規約に則って生成世代が選択される
            genInfo = spec.Firmware.DcasFileSpec.GetTargetUnitGenerationInfo(tergetBlVersion, tergetSubstrateNo, isAllowSkip);
            // The result can be null when no generation fits; UpdateFirmware turns that into
            // Error_InvalidFirmwareData.
            return genInfo;
        }

        /// <summary>
        /// BootPatchのアップデートファイルを送信し、アップデートを実行する。
        /// </summary>
        /// <param name="firmwareData">アップデートファイル情報</param>
        /// <returns>ファームウェア更新処理結果</returns>
        public virtual FirmwareUpdateResult UpdateBootPatch(GenerationFirmwareFileSet firmwareData)
        {
            // Flow: reset the unit into its bootloader, check and re-notify its identity, read its
            // bootloader version, pick a boot-patch file, then let SendUpdateBootPatch write it,
            // or just log that nothing was needed.
            EtubeDataLinksLog.CommunicationLog(SlotNo, "Begin bootpatch update.");

            // Although firmwareData is checked for null, the file actually sent is chosen from the
            // spec's newest update file set, not from firmwareData.
            if (firmwareData == null)
            {
                return FirmwareUpdateResult.Error_InvalidFirmwareData;
            }

            FirmwareUpdateResult result = FirmwareUpdateResult.Success;

            // Unit を RESET して ブートローダ状態にする
            result = StartUpdate(FirmwareUpdatePattern.BootUpdate);

            // BootPatch Write ==================

            // Series No. および Unit No. を読み出す
            Byte[] firmwareByteData = null;

            // Everything below runs only if StartUpdate put the unit into update mode.
            if (result == FirmwareUpdateResult.Success)
            {
                byte mySeries = 0;
                byte myUnit = 0;
                UnitSerialNo mySerialNo = null;
                var communicationResult = GetUnitNoFromBootloader(out mySeries, out myUnit);
                if (communicationResult == CommunicationResult.Success)
                {
                    communicationResult = GetSerialNoFromBootloader(out mySerialNo);
                }

                if (communicationResult == CommunicationResult.Success)
                {
                    // Series No. UnitNoの確認
                    if (this.UnitSpec.Category != UnitCategory.FirmwareBroken &&
                        (spec.Firmware.BootPatchSpec.UnitGenerationSpecs.FirstOrDefault().FirmwareSeriesNo != mySeries ||
                         spec.Firmware.BootPatchSpec.UnitGenerationSpecs.FirstOrDefault().FirmwareUnitNo != myUnit ||
                         SerialNo.CompareTo(mySerialNo) != 0))
                    {
                        // Units whose category is FirmwareBroken skip this check. Every other unit
                        // must report the boot-patch spec's series and unit numbers and a serial
                        // number equal to the one loaded earlier, so LoadSerialNo must have run
                        // first.
                        result = FirmwareUpdateResult.Error_UnitInfoCheck;
                    }
                    else
                    {
                        // 書込み済みのシリアルNo.の通知
                        // ブートローダに対してシリアルNo.の通知を行う
                        if (communicationResult == CommunicationResult.Success)
                        {
                            // The identity read from the bootloader is written back unchanged,
                            // just as NoticeUnitInfoToBootloader does on the firmware path.
                            communicationResult = NoticeUnitNoToBootloader(mySeries, myUnit);
                        }
                        if (communicationResult == CommunicationResult.Success)
                        {
                            // ブートローダが保存する Slave Serial No.を設定する。
                            communicationResult = NoticeSerialNoToBootloader(mySerialNo);
                        }
                        if (communicationResult != CommunicationResult.Success)
                        {
                            result = FirmwareUpdateResult.Error_UnitInfoCheck;
                        }

                        if (communicationResult == CommunicationResult.Success)
                        {
                            BootloaderVersion tergetBlVersion = new BootloaderVersion();
                            byte tergetSubstrateNo = 0xFF;

                            // The PC interface unit is not asked for its bootloader version; it
                            // keeps the empty version and substrate 0xFF.
                            if (!UnitManager.PcInterfaceInfo.IsPceUnit(this))
                            {
                                // ブートローダーバージョン取得
                                BootloaderVersion currentVersion = new BootloaderVersion();
                                byte substrateNo = 0xff;
                                result = GetBootLoaderVersion(out currentVersion, out substrateNo);
                                if (result == FirmwareUpdateResult.Success)
                                {
                                    tergetBlVersion = currentVersion;
                                    tergetSubstrateNo = substrateNo;
                                }
                            }

                            // SubstrateNoありなしチェック
                            if (result == FirmwareUpdateResult.Success)
                            {
                                // ファームウェアファイルのチェック
                                var fileResult = FirmwareFileUtil.BootPatchCheckFirmwareFiles(
                                    spec.Firmware,
                                    spec.Firmware.GetNewestUpdateFileSet(this.IsPrototype),
                                    tergetSubstrateNo
                                );

                                // A file is used only if the check found no invalid files and no
                                // missing generations; the first valid file is then taken.
                                FirmwareFile preferFile = null;
                                if ((!fileResult.InvalidFiles.Any()) && (!fileResult.NotFoundGenNoes.Any()))
                                {
                                    preferFile = fileResult.ValidFiles.First();
                                }
                                if (preferFile != null)
                                {
                                    EtubeDataLinksLog.CommunicationLog(SlotNo, "BootPatch file: " + Path.GetFileName(preferFile.FilePath));
                                    firmwareByteData = preferFile.BinaryData;
                                }

                                // ファームウェアファイルの選択
                                if (preferFile == null || firmwareByteData == null)
                                {
                                    // A missing generation leaves firmwareByteData null while the
                                    // result stays Success, so SendUpdateBootPatch logs that no
                                    // update was needed. Any other problem becomes
                                    // Error_InvalidFirmwareData.
                                    if (fileResult.NotFoundGenNoes.Any())
                                    {
                                        // NoFile 扱い
                                        // 最終デリバリが無印Masterの時(対象外機種)
                                    }
                                    else
                                    {
                                        // Error 扱い
                                        result = FirmwareUpdateResult.Error_InvalidFirmwareData;
                                    }
                                }
                                else if (preferFile.Version.CompareTo(tergetBlVersion) <= 0)
                                {
                                    // バージョンが同じ or Bootloader より下の場合はなにもしない
                                    firmwareByteData = null;
                                }
                            }
                        }
                    }
                }
            }
            // The result and the bytes are passed on together; null bytes with Success means
            // nothing is written and no reset is sent.
            return SendUpdateBootPatch(result, firmwareByteData);
        }

        /// <summary>
        /// BootPatchのアップデートファイルを送信し、アップデートを実行する。
        /// </summary>
        /// <param name="result"> 先行処理の結果</param>
        /// <param name="firmwareByteData">アップデートファイル情報</param>
        /// <returns>ファームウェア更新処理結果</returns>
        protected virtual FirmwareUpdateResult SendUpdateBootPatch(FirmwareUpdateResult result, byte[] firmwareByteData)
        {
            // A DCAS2i transfer flagged as a boot patch is sent, then EndUpdate(true), which skips
            // the reset after a successful patch.
            if (result == FirmwareUpdateResult.Success && firmwareByteData != null)
            {
                result = SendUpdateData(firmwareByteData, UpdateRemainingTime.MiconType.DCAS2i, true);
                if (result == FirmwareUpdateResult.Success)
                {
                    result = EndUpdate(true);
                }
            }
            if (result == FirmwareUpdateResult.Success)
            {
                if (firmwareByteData != null)
                {
                    EtubeDataLinksLog.CommunicationLog(SlotNo, string.Format("Bootpatch update is successfully finished. send {0} bytes.", firmwareByteData.Length));
                }
                else
                {
                    EtubeDataLinksLog.CommunicationLog(SlotNo, "Bootpatch no update.");
                }
            }
            else
            {
                EtubeDataLinksLog.CommunicationLog(SlotNo, string.Format("Bootpatch update is failed. (process result = 0x{0})", ((int)result).ToString("X4")));
            }

            // On any failure the unit is reset so it leaves bootloader mode. A failed reset is
            // only logged, so the caller still sees the original error.
            if (result != FirmwareUpdateResult.Success)
            {
                CommunicationResult resetResult = datalink.dataLink.InstanceFirmware.ResetTarget(-1, UnitManager.PcInterfaceInfo.IsPceUnit(this));
                if (resetResult != CommunicationResult.Success)
                {
                    // ここでの失敗は、アップデートエラーで上がってきた結果がメインのため破棄
                    EtubeDataLinksLog.CommunicationLog(SlotNo, string.Format("Reset is failed. (process result = 0x{0})", ((int)resetResult).ToString("X4")));
                }
            }

            return result;
        }

        /// <summary>
        /// NrfChipのアップデートファイルを送信し、アップデートを実行する。
        /// </summary>
        /// <param name="firmwareData">アップデートファイル情報</param>
        /// <returns>ファームウェア更新処理結果</returns>
        public virtual FirmwareUpdateResult UpdateNrfFirmware(List<EtubeTuple<FirmwareFileType, GenerationFirmwareFileSet>> firmwareDataSet)
        {
            // Each file type is handled in list order, and the loop stops at the first failed
            // update; earlier chips stay updated.
            FirmwareUpdateResult result = FirmwareUpdateResult.Success;

            foreach (var fwData in firmwareDataSet)
            {
                DfuFirmwareTypes targetType = DfuFirmwareTypes.Applicatin;
                bool isUpdate = false;
                // The switch reads properties of the wireless-chip subtype, so this method expects
                // to run on a MultipleFirmwareWirelessChipUnit.
                var unit = this as MultipleFirmwareWirelessChipUnit;

                switch (fwData.Item1)
                {
                    // Bootloader and SoftDevice images are written only when the unit reports a
                    // newer hex file for them; Application images are always written.
                    case FirmwareFileType.Bootloader:
                        isUpdate = unit.IsNewerHexBootLoaderfileExists;
                        targetType = DfuFirmwareTypes.Bootloader;
                        break;
                    case FirmwareFileType.Softdevice:
                        isUpdate = unit.IsNewerHexSoftDevicefileExists;
                        targetType = DfuFirmwareTypes.SoftDevice;
                        break;
                    case FirmwareFileType.Application:
                        isUpdate = true;
                        targetType = DfuFirmwareTypes.Applicatin;
                        break;
                    // Any other file type is skipped, not treated as an error.
                    default:
                        isUpdate = false;
                        targetType = DfuFirmwareTypes.Applicatin;
                        break;
                }

                if (isUpdate)
                {
                    result = UpdateNrfFirmware(fwData, targetType);
                    if (result != FirmwareUpdateResult.Success)
                    {
                        break;
                    }
                    // The chip version is recorded right after each successful write, so a later
                    // failure still leaves the earlier chips' versions current.
                    unit.SetNrfChipVersion(fwData.Item1, fwData.Item2.Version);
                }
            }

            if (result == FirmwareUpdateResult.Success)
            {
                EtubeDataLinksLog.CommunicationLog(SlotNo, "nRFChip Firmware update is successfully finished.");
            }
            else
            {
                EtubeDataLinksLog.CommunicationLog(SlotNo, string.Format("nRFChip Firmware update is failed. (process result = 0x{0})", ((int)result).ToString("X4")));
            }
            return result;
        }

        private FirmwareUpdateResult UpdateNrfFirmware(EtubeTuple<FirmwareFileType, GenerationFirmwareFileSet> firmwareData, DfuFirmwareTypes type)
        {
            EtubeDataLinksLog.CommunicationLog(SlotNo, string.Format("Begin nRFChip-{0} firmware update.", firmwareData.Item1));

            // Converts file 0 of the set into the DFU binary format: first the output length is
            // computed, then a buffer of that size is filled.
            var converter = new NordicFirmware();
            byte[] convertedBinary = null;
            try
            {
                var fileNo = 0;
                var sizeOfConvertedBinary = converter.CalculateBinLength(firmwareData.Item2.Get(fileNo).BinaryData);
                convertedBinary = new byte[sizeOfConvertedBinary];
                converter.Convert(firmwareData.Item2.Get(fileNo).BinaryData, sizeOfConvertedBinary, ref convertedBinary);
            }
            catch
            {
                // Any exception during lookup or conversion, such as a missing file, is reported
                // as Error_NoFile.
                return FirmwareUpdateResult.Error_NoFile;
            }

            CommunicationResult result = CommunicationResult.Error_NoFile;
            if (convertedBinary != null)
            {
                // Sends the converted image to the slot, tagged with the DFU image type and the
                // unit's DfuFwId.
                var writer = new NrfWrite();
                result = writer.SendUpdateData(
                    convertedBinary,
                    type,
                    SlotNo,
                    (this as MultipleFirmwareWirelessChipUnit).DfuFwId);
            }
            return result == CommunicationResult.Success ? FirmwareUpdateResult.Success : FirmwareUpdateResult.Error_FwUpdate;
        }

        public bool IsCurrentVersionExceed(FirmwareVersion requireVersion)
        {
            // Without a usable current version, or with an invalid required version, the unit
            // never counts as meeting the requirement.
            if (Version == null || Version.IsInvalid || requireVersion.IsInvalid)
            {
                return false;
            }

            // Equal versions count as meeting the requirement, because CompareTo of 0 passes.
            return requireVersion != null && Version.CompareTo(requireVersion) >= 0;
        }

        public static IEnumerable<UnitSpec> AllSpecs
        {
            get
            {
                // Lazy projection over the sorted registry: each enumeration re-reads it in
                // SeriesNo/UnitNo order.
                return unitInfos.Select(tuple => tuple.Item1);
            }
        }

        public static IEnumerable<Type> AllTypes
        {
            get
            {
                return unitInfos.Select(tuple => tuple.Item2);
            }
        }

        /// <summary>
        /// Special-purpose method for GetUnit step.
        /// Generate empty instance unit only.
        /// </summary>
        public static Unit From(byte slotNo, UnitCategory category, UnitStatus status)
        {
            // Builds a placeholder unit for the GetUnit step. The category picks which Unknown*
            // model is instantiated, and categories not listed get the generic UnknownUnit.
            Unit unit = null;
            switch (category)
            {
                case UnitCategory.BMR:
                case UnitCategory.BTR2:
                case UnitCategory.DU:
                case UnitCategory.Di2Adapter:
                    unit = From(slotNo, UnknownUnitMaster.Spec.ModelNo);
                    break;
                case UnitCategory.EW:
                case UnitCategory.SC:
                    unit = From(slotNo, UnknownUnitJunction.Spec.ModelNo);
                    break;
                case UnitCategory.FD:
                    unit = From(slotNo, UnknownUnitFrontShifting.Spec.ModelNo);
                    break;
                case UnitCategory.RD:
                case UnitCategory.MU:
                case UnitCategory.CJ:
                    unit = From(slotNo, UnknownUnitRearShifting.Spec.ModelNo);
                    break;
                case UnitCategory.FSUS:
                    unit = From(slotNo, UnknownUnitFrontForkSUS.Spec.ModelNo);
                    break;
                case UnitCategory.RSUS:
                    unit = From(slotNo, UnknownUnitRearShockSUS.Spec.ModelNo);
                    break;
                case UnitCategory.SUSSW:
                    unit = From(slotNo, UnknownUnitControlSwitchSUS.Spec.ModelNo);
                    break;
                case UnitCategory.ST:
                case UnitCategory.SW:
                    unit = From(slotNo, UnknownUnitStSw.Spec.ModelNo);
                    break;
                case UnitCategory.EWW:
                    unit = From(slotNo, UnknownUnitEww.Spec.ModelNo);
                    break;
                default:
                    unit = From(slotNo, UnknownUnit.Spec.ModelNo);
                    break;
            }
            // The category is written onto the placeholder's spec object, so it overrides the
            // placeholder's own category.
            unit.UnitSpec.Category = category;
            // Writes the field directly, so StatusChanged is not raised for this initial status.
            unit.status = status;
            return unit;
        }

        public static Unit From(byte slotNo, string modelNo)
        {
            // Newly created units start in the Connecting status.
            return From(slotNo, modelNo, UnitStatus.Connecting);
        }

        public static Unit From(byte slotNo, string modelNo, UnitStatus status)
        {
            Unit unit = null;
            // An unregistered model number gives the UnknownUnit type rather than null, so this
            // normally yields an UnknownUnit.
            Type type = GetUnitType(modelNo);
            if (type != null)
            {
                // A constructor taking the slot byte is preferred. Otherwise a parameterless one
                // is used, and the slot then depends on what that constructor sets.
                ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(byte) });
                if (constructor != null)
                {
                    unit = constructor.Invoke(new object[] { slotNo }) as Unit;
                    if (unit != null)
                    {
                        // Set through the property, so StatusChanged runs, though a freshly made
                        // unit only has the no-op handler attached.
                        unit.Status = status;
                    }
                }
                else
                {
                    constructor = type.GetConstructor(new Type[] { });
                    if (constructor != null)
                    {
                        unit = constructor.Invoke(new object[] { }) as Unit;
                        if (unit != null)
                        {
                            unit.Status = status;
                        }
                    }
                }
            }
            // Null when the type is not a Unit or has neither supported constructor.
            return unit;
        }

        public static UnitSpec GetUnitSpec(byte seriesNo, byte unitNo)
        {
            // Series 0x0a with DuE6001Unit's unit number is answered with that spec before any
            // registry search.
            if (seriesNo == 0x0a && unitNo == DuE6001Unit.Spec.UnitNo)
            {
                // 6001L/6201L
                return DuE6001Unit.Spec;
            }

            // Dummy specs are ignored; the first spec with the same series and unit number wins.
            var tuple = unitInfos.FirstOrDefault(t => !t.Item1.IsDummy && t.Item1.SeriesNo == seriesNo && t.Item1.UnitNo == unitNo);
            if (tuple != null)
            {
                return tuple.Item1;
            }

            // SM-SCE1（七代Di2）の場合はGenerationInfoが異なるため、再度判断する。
            if (unitInfos.Any(t => !t.Item1.IsDummy && t.Item1.UnitNo == unitNo))
            {
                // Fallback for a known unit number under an unknown series. Because the registry
                // is sorted, the entry with the lowest series number for that unit number decides
                // the category.
                tuple = unitInfos.Where(t => !t.Item1.IsDummy && t.Item1.UnitNo == unitNo).FirstOrDefault();
                if (tuple != null)
                {
                    // 無印Masterの型番を使ってSpecを取得する。
                    // 無印Masterの型番を使うのは、SubstrateNoの仕様を実現するための処置。
                    // 本来はspecの引数に登録されたGenerationInfoのFuncで判断するエリアが必要。

                    // e.g. RD-69S9I / SM-SCE1-R の場合
                    // SGはUnitNo.で判別が利かないので、SUSを上書きして検索している
                    UnitSpec returnSpec = null;
                    switch (tuple.Item1.Category)
                    {
                        case UnitCategory.BMR:
                        case UnitCategory.BTR2:
                        case UnitCategory.DU:
                        case UnitCategory.Di2Adapter:
                            returnSpec = UnknownUnitMaster.Spec;
                            break;
                        case UnitCategory.EW:
                        case UnitCategory.SC:
                            returnSpec = UnknownUnitJunction.Spec;
                            break;
                        case UnitCategory.FD:
                            returnSpec = UnknownUnitFrontShifting.Spec;
                            break;
                        case UnitCategory.RD:
                        case UnitCategory.MU:
                        case UnitCategory.CJ:
                            returnSpec = UnknownUnitRearShifting.Spec;
                            break;
                        case UnitCategory.FSUS:
                            returnSpec = UnknownUnitFrontForkSUS.Spec;
                            break;
                        case UnitCategory.RSUS:
                            returnSpec = UnknownUnitRearShockSUS.Spec;
                            break;
                        case UnitCategory.SUSSW:
                            returnSpec = UnknownUnitControlSwitchSUS.Spec;
                            break;
                        case UnitCategory.ST:
                        case UnitCategory.SW:
                            returnSpec = UnknownUnitStSw.Spec;
                            break;
                        case UnitCategory.EWW:
                            returnSpec = UnknownUnitEww.Spec;
                            break;
                        default:
                            returnSpec = UnknownUnit.Spec;
                            break;
                    }

                    // Category and UnitNo are written onto the placeholder spec object obtained
                    // above, so they replace whatever it held before.
                    returnSpec.Category = tuple.Item1.Category;
                    returnSpec.UnitNo = unitNo;
                    return returnSpec;
                }
            }
            // A unit number absent from every non-dummy spec gives the generic UnknownUnit spec.
            return UnknownUnit.Spec;
        }

        //最悪、EW1000はUnitNo.で判別が利かない（本当は分離するのが良いんだけど、、、）
        public static UnitSpec GetUnitSpec(byte seriesNo, byte unitNo, byte partNo)
        {
            // Needs an exact match on series, unit and part number; there is no category fallback
            // here, only UnknownUnit.Spec.
            var tuple = unitInfos.FirstOrDefault(
                    t => !t.Item1.IsDummy && t.Item1.SeriesNo == seriesNo && t.Item1.UnitNo == unitNo && t.Item1.PartNo == partNo);
            if (tuple != null)
            {
                return tuple.Item1;
            }
            return UnknownUnit.Spec;
        }

        /// <summary>
        /// Matches on series, unit, part number and switch type together. A switch type not in the
        /// registry gets the switch placeholder spec with category SW and the given unit number.
        /// </summary>
        public static UnitSpec GetUnitSpecBySwitchType(byte seriesNo, byte unitNo, byte? partNo, byte switchType)
        {
            //SWから使用
            //最悪、EW1000はUnitNo.で判別が利かない（本当は分離するのが良いんだけど、、、）
            var tuple = unitInfos.FirstOrDefault(
             t => (
                    !t.Item1.IsDummy && t.Item1.SeriesNo == seriesNo
                    && t.Item1.UnitNo == unitNo
                    && t.Item1.PartNo == partNo
                    && t.Item1.SwitchType == switchType
                ));
            if (tuple != null)
            {
                return tuple.Item1;
            }
            //下記は、最悪ユニットリストにないSwitch_Typeなど来た場合を考慮
            //バックアップ
            var result = UnknownUnitStSw.Spec;
            result.Category = UnitCategory.SW;
            result.UnitNo = unitNo;
            return result;
        }

        // SM-SCE1-R/L 判別用
        public static UnitSpec GetUnitSpecByModelDiscriminationParams(byte seriesNo, byte unitNo, byte[] modelDiscriminationParams)
        {
            // Prefix test. The pairing must produce as many pairs as the spec's array has bytes,
            // and every pair must be equal. Example: received {1,2,3} matches a spec with {1,2}
            // but not one with {1,4}.
            Func<byte[], byte[], bool> arrayStartsWith = (a, b) => {
                var zip = Utils.Zip(a, b).ToArray();
                if (zip.Length != b.Length)
                {
                    return false;
                }
                return zip.All(t => t.Item1 == t.Item2);
            };

            // The first non-dummy spec with matching series and unit whose discrimination bytes
            // start the received array wins; registry order decides between overlapping prefixes.
            var tuple = unitInfos.FirstOrDefault(
                                  t => !t.Item1.IsDummy
                                  && t.Item1.SeriesNo == seriesNo
                                  && t.Item1.UnitNo == unitNo
                                  && arrayStartsWith(modelDiscriminationParams, t.Item1.ModelDiscriminationParams)
                              );
            if (tuple != null)
            {
                return tuple.Item1;
            }
            //下記は、最悪ユニットリストにないModelDiscriminationParamsなどが来た場合を考慮
            //バックアップ
            var result = UnknownUnitMaster.Spec;
            // Unmatched parameters fall back to the master placeholder spec, marked as a DU with
            // the given unit number.
            result.Category = UnitCategory.DU;
            result.UnitNo = unitNo;
            return result;
        }

        public static UnitSpec GetUnitSpec(string modelNo)
        {
            // A model string contained in either of these two switch models' full model numbers is
            // replaced by that full model number before the lookup.
            if (SwM8050LUnit.Spec.ModelNo.Contains(modelNo))
            {
                modelNo = SwM8050LUnit.Spec.ModelNo;
            }
            else if (SwM9050LUnit.Spec.ModelNo.Contains(modelNo))
            {
                modelNo = SwM9050LUnit.Spec.ModelNo;
            }

            // Exact, case-sensitive model number match through GetPair; otherwise the generic
            // UnknownUnit spec is returned.
            var tuple = GetPair(modelNo);
            if (tuple != null)
            {
                return tuple.Item1;
            }
            return UnknownUnit.Spec;
        }

        public static Type GetUnitType(byte seriesNo, byte unitNo)
        {
            // SwR600Unit is resolved by series and unit number before the general search.
            if (seriesNo == SwR600Unit.Spec.SeriesNo && unitNo == SwR600Unit.Spec.UnitNo)
            {
                // SW-R600はModelNoだけでは種類を識別できないため、SeriesおよびUnitNoにて識別する
                return typeof(SwR600Unit);
            }

            // Unlike GetUnitSpec, this search does not skip dummy specs.
            var tuple = unitInfos.FirstOrDefault(t => t.Item1.SeriesNo == seriesNo && t.Item1.UnitNo == unitNo);
            if (tuple != null)
            {
                return tuple.Item2;
            }
            return typeof(UnknownUnit);
        }

        public static Type GetUnitType(string modelNo)
        {
            var tuple = GetPair(modelNo);
            if (tuple != null)
            {
                return tuple.Item2;
            }
            return typeof(UnknownUnit);
        }

        // ------------- ここから下は Getter Method Area -------------

        //将来、PC通信の要素に該当するため将来的には外部化したり抽象化ヘルパーとか作成が必要かも
        public static UnitSerialNo GetSerialNo(byte slotNo)
        {
            // Sends the serial-number query to the slot and expects a six-byte reply; the result
            // is null on any failed reply.
            UnitSerialNo serialNo = null;
            var commandName = "UNIT_SERIAL_NO_GET";
            // RemoveLogOutputTimings(Success) is applied here, and the decoded serial number is
            // logged separately below.
            var setting = UnitCommandSetting
                .Make(slotNo, 1, 60, new byte[1])
                .SetCommandName(commandName).SetReplyParamLength(6).RemoveLogOutputTimings(CommunicationResult.Success);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            if (reply.Result == CommunicationResult.Success)
            {
                byte[] serialNoArray = new byte[6];
                // Copies exactly ReplyParamLength (6) bytes, matching the array size.
                Array.Copy(reply.Parameters, serialNoArray, setting.ReplyParamLength);
                serialNo = new UnitSerialNo(serialNoArray);
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "serial_no", serialNo.ToString());
            }

            return serialNo;
        }

        // バッテリーファームウェアバージョンを取得する(取得に失敗時はnull)
        public static bool GetBatteryVersion(byte slotNo, out FirmwareVersion version)
        {
            // Delegates to the battery link; per the comment above, the out value is null when the
            // read fails.
            return BtUnitDataLink.GetBatteryVersion(slotNo, out version);
        }

        public static Version GetRequiredAppVersion(byte slotNo)
        {
            Version version = null;
            var commandName = "PCA_SUPPORT_VER_GET";
            // Three reply bytes are expected, read as major, minor and build of a System.Version.
            var setting = UnitCommandSetting
                .Make(slotNo, 0x32, 0xB4, new byte[1])
                .SetCommandName(commandName).SetReplyParamLength(3).RemoveLogOutputTimings(CommunicationResult.Success);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
            if (reply.Result == CommunicationResult.Success)
            {
                // Example: reply bytes 1, 2, 0 give version 1.2.0, logged with three fields.
                version = new Version(reply.Parameters[0], reply.Parameters[1], reply.Parameters[2]);
                EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "version", version.ToString(3));
            }
            return version;
        }

        public static Genre GetGenre(byte slotNo)
        {
            var commandName = "UNIT_GENRE_GET";
            // The reply carries four bytes that are read as a 32-bit flag value.
            var setting = UnitCommandSetting
                .Make(slotNo, 0x1, 0xC, new byte[1])
                .SetCommandName(commandName).SetReplyParamLength(4).RemoveLogOutputTimings(CommunicationResult.Success);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            // Stays Invalid on a failed reply, which is the signal LoadGenre uses to fall back to
            // defined genres.
            Genre genre = Genre.Invalid;
            if (reply.Result == CommunicationResult.Success)
            {
                try
                {
                    // BitConverter reads the first four parameter bytes in the machine's byte
                    // order.
                    var rawData = BitConverter.ToUInt32(reply.Parameters, 0);
                    genre = (Genre)rawData;
                    EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "genre", genre.ToString());
                }
                catch (InvalidCastException e)
                {
                    Log.ExceptionLog(e);
                }
            }
            return genre;
        }

        public static MasterFunc GetMasterFunc(byte slotNo)
        {
            var commandName = "UNIT_KEY_FUNC_GET";
            var setting = UnitCommandSetting
                .Make(slotNo, 0x1, 0x24, new byte[1])
                .SetCommandName(commandName).SetReplyParamLength(4).RemoveLogOutputTimings(CommunicationResult.Success);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            MasterFunc masterFunc = MasterFunc.Invalid;
            if (reply.Result == CommunicationResult.Success)
            {
                try
                {
                    var rawData = BitConverter.ToUInt32(reply.Parameters, 0);
                    masterFunc = (MasterFunc)rawData;
                    EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "master_func", masterFunc.ToString());
                }
                catch (InvalidCastException e)
                {
                    Log.ExceptionLog(e);
                }
            }
            return masterFunc;
        }

        /// <summary>
        /// Reads the unit's key functions as a four-byte flag value; Invalid is returned on a
        /// failed reply so LoadKeyFunc can fall back.
        /// </summary>
        public static KeyFunc GetKeyFunc(byte slotNo)
        {
            var commandName = "UNIT_KEY_FUNC_GET";
            var setting = UnitCommandSetting
                .Make(slotNo, 0x1, 0x24, new byte[1])
                .SetCommandName(commandName).SetReplyParamLength(4).RemoveLogOutputTimings(CommunicationResult.Success);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            KeyFunc keyFunc = KeyFunc.Invalid;
            if (reply.Result == CommunicationResult.Success)
            {
                try
                {
                    var rawData = BitConverter.ToUInt32(reply.Parameters, 0);
                    keyFunc = (KeyFunc)rawData;
                    EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "key_func", keyFunc.ToString());
                }
                catch (InvalidCastException e)
                {
                    Log.ExceptionLog(e);
                }
            }
            return keyFunc;
        }

        /// <summary>
        /// Same four-byte decoding as GetKeyFunc but with its own command; the result shares the
        /// KeyFunc enum.
        /// </summary>
        public static KeyFunc GetProhibitFunc(byte slotNo)
        {
            var commandName = "UNIT_PROHIBIT_FUNC_GET";
            var setting = UnitCommandSetting
                .Make(slotNo, 0x1, 0x5C, new byte[1])
                .SetCommandName(commandName).SetReplyParamLength(4).RemoveLogOutputTimings(CommunicationResult.Success);
            var reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);

            KeyFunc keyFunc = KeyFunc.Invalid;
            if (reply.Result == CommunicationResult.Success)
            {
                try
                {
                    var rawData = BitConverter.ToUInt32(reply.Parameters, 0);
                    keyFunc = (KeyFunc)rawData;
                    EtubeDataLinksLog.ReceiveNormalResponseLog(slotNo, commandName, "prohibit_func", keyFunc.ToString());
                }
                catch (InvalidCastException e)
                {
                    Log.ExceptionLog(e);
                }
            }
            return keyFunc;
        }

        public static string GetJoinedModelNo(IEnumerable<String> modelNoes)
        {
            //RD-SM79はESGでしか使用しないため、ここでは表記しない。
            modelNoes = modelNoes.Where(u => !u.Contains("SM-RD79A"));

            // Any model string containing the excluded model text is dropped before joining.
            return GetJoinedModelNo(modelNoes.ToArray());

        }

        public static string GetJoinedModelNo(params string[] modelNoes)
        {
            // Models ending in a dash plus one or two capital letters are grouped by their base
            // name; others pass through unchanged.
            var groups = modelNoes.GroupBy(s => s.IsMatch("-[A-Z]{1,2}$"));
            var items = groups.SelectMany(g =>
            {
                if (g.Key == true)
                {
                    var prefixes = g.GroupBy(s => s.ReplaceRegex("-[A-Z]{1,2}$", ""));
                    // A base shared by several suffixed models collapses to the base; a lone
                    // suffixed model keeps its suffix. Example: AB-100-R, AB-100-L, CD-200 give
                    // AB-100/CD-200, while EF-300-R alone stays EF-300-R.
                    var merges = prefixes.Select(gg => gg.Count() == 1 ? gg.First() : gg.Key);
                    return merges;
                }
                else
                {
                    return g;
                }
            });

            // Groups keep the order in which they first appear, so the joined text follows the
            // input order.
            return StringUtils.Join("/", items);
        }

        public static string GetModelNo(string modelNo)
        {
            // Strips a trailing dash plus one to three capital letters: AB-100-XYZ becomes AB-100,
            // and AB-100 is left unchanged.
            return modelNo.ReplaceRegex("-[A-Z]{1,3}$", "");
        }

        private static IEnumerable<EtubeTuple<UnitSpec, Type>> LoadUnitTypes()
        {
            Assembly dll = Assembly.GetExecutingAssembly();
            // Only exported, non-abstract subclasses of Unit in this assembly are registered.
            var unitTypes = dll.GetExportedTypes()
                .Where(t => t.IsSubclassOf(typeof(Unit)) && !t.IsAbstract);

            var unitInfoList = new List<EtubeTuple<UnitSpec, Type>>();
            foreach (var unitType in unitTypes)
            {
                // Each registered subclass must expose a public static Spec property. Without it,
                // spec is null, GetValue throws, and type initialization of Unit fails.
                var spec = unitType.GetProperty("Spec", BindingFlags.Static | BindingFlags.Public);
                var spec2 = spec.GetValue(null, null) as UnitSpec;
                unitInfoList.Add(EtubeTuple.Create(spec2, unitType));
            }

            // Sort key is SeriesNo shifted left 8 bits OR UnitNo. Example: series 1 unit 255 gives
            // 511 and sorts before series 2 unit 5, which gives 517.
            unitInfoList = unitInfoList.OrderBy(t => (t.Item1.SeriesNo << 8 | t.Item1.UnitNo)).ToList();

            return unitInfoList;
        }

        private static void SetupUnitOrder()
        {
            // Each order list gets its own counter, so every index is the spec's position within
            // that list, starting at 0.
            var i = 0;
            foreach (var item in UnitOrderDefinition.DefaultOrders)
            {
                var spec = item;
                spec.DisplayOrder = (i++);
            }

            i = 0;
            foreach (var item in UnitOrderDefinition.DiagnosisOrders)
            {
                var spec = item;
                // A fresh DiagnosisSpec replaces any existing one, so only Order is kept from this
                // step.
                spec.Diagnosis = new DiagnosisSpec
                {
                    Order = (i++),
                };
            }

            i = 0;
            foreach (var item in UnitOrderDefinition.PresetOrders)
            {
                var spec = item;
                // Likewise, PresetSpec is replaced outright with one carrying only the order.
                spec.Preset = new PresetSpec()
                {
                    Order = (i++),
                };
            }

            i = 0;
            foreach (var item in UnitOrderDefinition.FwUpdateOrders)
            {
                var spec = item;
                // Specs without firmware are skipped without consuming an index. Example: A
                // (firmware), B (none), C (firmware) give A 0 and C 1.
                if (spec.Firmware != null)
                {
                    spec.Firmware.Order = (i++);
                }
            }
        }

        /// <summary>
        /// デバッグビルド時にだけ実行する
        /// </summary>
        [Conditional("DEBUG")]
        private static void CheckFirmwareUnitInfoSetting()
        {
            // DCASがある
            var targetUnits = unitInfos.Select(t => t.Item1).Where(s => s.Firmware != null && s.Firmware.DcasFileSpec != null && s.Firmware.DcasFileSpec.UnitGenerationSpecs != null);
            var message = "You must set {0} in {1}'s Spec.FirmwareSpec.FirmwareFileSpec.UnitGenerationInfo";

            foreach (var spec in targetUnits)
            {
                foreach (var info in spec.Firmware.DcasFileSpec.UnitGenerationSpecs)
                {
                }
            }
        }

        private static EtubeTuple<UnitSpec, Type> GetPair(string modelNo)
        {
            // Exact, case-sensitive equality on ModelNo, returning the first match in registry
            // order, or null.
            return unitInfos.FirstOrDefault(tuple => tuple.Item1.ModelNo == modelNo);
        }

        /// <summary>
        /// 全ユニットタイプから、デバイスとの接続に Bluetooth Smart のいずれかを持っているタイプ情報リストを取得する。
        /// </summary>
        /// <returns>全ユニットタイプの情報一覧</returns>
        public static IEnumerable<EtubeTuple<UnitSpec, Type>> GetBleConecctionUnits()
        {
            // Lazy filter over the registry for specs flagged with a BLE connection.
            return unitInfos.Where(t => t.Item1.IsBleConnection);
        }
    }
}
