/*
 * Decides whether a unit with a multi-firmware wireless chip may have its chip firmware updated or
 * written, and turns the outcome into user text. UpdateCompatible and WriteCompatible each return
 * two flags and a FirmwareUpdateResult code, and UpdateCompatibleGetStr maps the first one's code
 * to a message. Both methods work out a DCAS version from the chip, falling back to a per-slot
 * lookup, and compare it with the newest update file set. When that set is missing or too old,
 * DownLoadDialog lets the user run a firmware download, and the newest set is then reread from the
 * unit spec.
 */
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Service.Download;
using System;

namespace Torvofen.EtubeProject.WizardView.FirmwareUpdate
{
    static class WirelessChipVersionCheck
    {
        /// <summary>
        /// Returns true only for a wireless-chip unit that is ahead of the given file set. That
        /// means the set has no version, it has no nRF52 file, or any of the unit, application,
        /// boot loader or soft device versions is above its counterpart under ToInteger(3). Invalid
        /// component versions count as not ahead. Non-chip units give false, and so do chips with a
        /// null component version, which are also logged.
        /// </summary>
        public static bool IsFutureFirmwareUnit(Unit unit, UpdateFirmwareFileSet newestFwFileSet)
        {
            MultipleFirmwareWirelessChipUnit chip = unit as MultipleFirmwareWirelessChipUnit;
            if (chip != null)
            {
                if (chip.ApplicationVersion == null || chip.BootLoaderVersion == null || chip.SoftDeviceVersion == null)
                {
                    Log.ApplicationLog("WirelessChipVersionCheck nRFChip Version Null Error");
                    return false;
                }

                // Example: with unit 5 against set 5, application invalid, boot loader 2 against
                // nRF51Boot 3 and soft device 1 against nRF51BaseApp 1, every clause holds, so the
                // result is false.
                if (newestFwFileSet.Version != null &&
                    newestFwFileSet.Get(FirmwareFileType.nRF52) != null &&
                    unit.Version.ToInteger(3) <= newestFwFileSet.Version.ToInteger(3) &&
                    (chip.ApplicationVersion.IsInvalid || chip.ApplicationVersion.ToInteger(3) <= newestFwFileSet.Get(FirmwareFileType.nRF52).Version.ToInteger(3)) &&
                    (chip.BootLoaderVersion.IsInvalid || chip.BootLoaderVersion.ToInteger(3) <= newestFwFileSet.Get(FirmwareFileType.nRF51Boot).Version.ToInteger(3)) &&
                    (chip.SoftDeviceVersion.IsInvalid || chip.SoftDeviceVersion.ToInteger(3) <= newestFwFileSet.Get(FirmwareFileType.nRF51BaseApp).Version.ToInteger(3)))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Codes without a case here, Success among them, give an empty string; both flags pass
        /// through unchanged.
        /// </summary>
        public static EtubeTuple<bool, bool, string> UpdateCompatibleGetStr(Unit unit, UpdateFirmwareFileSet newestFwFileSet)
        {
            var args = UpdateCompatible(unit, newestFwFileSet);

            string err = string.Empty;
            switch (args.Item3)
            {
                case FirmwareUpdateResult.NrfChipNotWorking:
                case FirmwareUpdateResult.NrfChipNoHexFilesFound:
                    err = TextTableManager.GetCommonText("FWUpdateNrfChipCheckMsg2");
                    break;
                case FirmwareUpdateResult.NrfIncompatible:
                    // The unit name picks one of two texts, and each is formatted with the unit's
                    // name.
                    if (unit.Name == "SC-E8000")
                    {
                        err = string.Format(TextTableManager.GetCommonText("FWUpdateNrfChipCheckMsg3"), (unit as MultipleFirmwareWirelessChipUnit).Name);
                    }
                    else
                    {
                        err = string.Format(TextTableManager.GetCommonText("FWUpdateNrfChipCheckMsg1"), (unit as MultipleFirmwareWirelessChipUnit).Name);
                    }
                    break;
            }
            return new EtubeTuple<bool, bool, string>(args.Item1, args.Item2, err);
        }

        /// <summary>
        /// The ref overload only reassigns this parameter, so a file set fetched there by a
        /// download never reaches the caller.
        /// </summary>
        public static EtubeTuple<bool, bool, FirmwareUpdateResult> UpdateCompatible(Unit unit, UpdateFirmwareFileSet newestFwFileSet)
        {
            return UpdateCompatible(unit, ref newestFwFileSet);
        }

        /// <summary>
        /// Returns (update allowed, newer hex usable, code). A non-chip unit yields false, false,
        /// Success. A null file set is replaced through NotNewestFwFileSet; on success the ref
        /// argument receives the downloaded set.
        /// </summary>
        public static EtubeTuple<bool, bool, FirmwareUpdateResult> UpdateCompatible(Unit unit, ref UpdateFirmwareFileSet newestFwFileSet)
        {
            var result = false;
            var newerFwFileSetReceived = false;
            var doDownLoadCheck = false;
            var err = FirmwareUpdateResult.Success;

            // The single-pass loop lets each check leave with break and still reach the shared
            // return.
            do
            {
                MultipleFirmwareWirelessChipUnit chip = unit as MultipleFirmwareWirelessChipUnit;
                if (chip == null) break;

                // 壊れたHEXファイルが見つかっていれば更新不可
                if (chip.IsBrokenHexfileExists)
                {
                    err = FirmwareUpdateResult.NrfChipNoHexFilesFound;
                    break;
                }

                if (newestFwFileSet == null)
                {
                    var state = NotNewestFwFileSet(chip);
                    err = state.Item1;
                    newestFwFileSet = state.Item2;
                    if (err != FirmwareUpdateResult.Success) return new EtubeTuple<bool, bool, FirmwareUpdateResult>(false, false, err);
                    // The user has already seen the download prompt, so the manual-mismatch branch
                    // will not show it again.
                    doDownLoadCheck = true;
                }

                newerFwFileSetReceived = chip.IsNewerHexfileExists && newestFwFileSet.ContainsFileType(FirmwareFileType.nRF52);

                // DcasVersion is used only when the chip version is invalid. The ScE8000Unit spec
                // always uses the chip version. Other units still lacking a valid value try the
                // slot lookup and then fall back to the chip version.
                var dcasVer = chip.Version.IsInvalid ? chip.DcasVersion : FirmwareVersion.Invalid;
                if (chip.UnitSpec == ScE8000Unit.Spec)
                {
                    dcasVer = chip.Version;
                }
                else if (dcasVer.IsInvalid)
                {
                    var reto = FirmwareFileUtil.GetDcasFirmwareVersion(unit.SlotNo);
                    if (reto != null && reto.Item2 != null) dcasVer = reto.Item2;
                    else dcasVer = chip.Version;
                }

                // istanium向けソフトウェアでは、現在歩行中のDCASバージョンでnRFは更新できず
                // 更新時にDCASのバージョンを更新するのを条件にnRFを更新可能とする
                Func<UpdateFirmwareFileSet, bool?> func = (fwFileSet) =>
                {
                    // DCASのバージョンを取得できている場合に限る
                    if (!dcasVer.IsInvalid && fwFileSet.Version != null && dcasVer.ToInteger() < fwFileSet.Version.ToInteger())
                    {
                        // The check answers in three states. It gives null when the DCAS version
                        // is unknown, the set has no version, or the running DCAS is already at or
                        // above the set. Otherwise it gives true only if the set reaches
                        // DcasCompatibleVer. Example: running 3 and set 5 give true with
                        // compatible 4 and false with compatible 6.
                        return (chip.DcasCompatibleVer.ToInteger() <= fwFileSet.Version.ToInteger());
                    }
                    return null;
                };

                // 使用中のDCASのバージョンで更新できるかどうか(バージョンが取れていない場合は検知不可)
                // 更新できない場合はnRFのバージョンアップは行わない
                var isUpdate = func(newestFwFileSet);
                // The update is rejected when the nRF application version is incompatible but
                // something asks for an update: the DCAS flag, a newer hex file, or a true DCAS
                // answer. The newer-hex flag is cleared so the caller does not act on it.
                if (chip.IsNrfUpdateCompatibleNrfApVersion == false &&
                    (chip.IsNrfUpdateCompatibleDcasVersion == true ||
                     newerFwFileSetReceived == true ||
                     isUpdate == true)
                )
                {
                    err = FirmwareUpdateResult.NrfIncompatible;
                    newerFwFileSetReceived = false;
                    result = false;
                }
                else if (chip.IsManualFirmwareVersionDisagreement &&     // バージョン手動更新時
                         chip.IsNrfUpdateCompatibleNrfApVersion == true && (
                            (isUpdate == null || isUpdate == false) &&
                            (chip.IsNrfUpdateCompatibleDcasVersion == false || (chip.IsNrfUpdateCompatibleDcasVersion && !newerFwFileSetReceived))
                         )
                    )
                {
                    // With a manual version mismatch and no true DCAS answer, the user may
                    // download first. The DCAS check is then repeated on the reread set, and only
                    // a true answer allows the update.
                    if (doDownLoadCheck == false)
                    {
                        // ダウンロード確認
                        if (DownLoadDialog(chip.UnitSpec.ModelNo))
                        {
                            newestFwFileSet = chip.UnitSpec.Firmware.GetNewestUpdateFileSet(chip.IsPrototype);
                            isUpdate = func(newestFwFileSet);
                        }
                    }
                    result = (isUpdate == true);
                    if (result == false)
                    {
                        err = FirmwareUpdateResult.NrfIncompatible;
                        newerFwFileSetReceived = false;
                        result = false;
                    }
                }
                else
                {
                    // Allowed unless the DCAS check answered false; unknown (null) counts as allowed.
                    result = (isUpdate != false);
                }

            } while (false);

            return new EtubeTuple<bool, bool, FirmwareUpdateResult>(result, newerFwFileSetReceived, err);
        }

        /// <summary>
        /// A download is offered only when the DCAS flag is false and the application flag is true.
        /// It succeeds only if the reread set exists and has a version. Every other path, a
        /// declined or unfinished download included, returns NrfIncompatible and no set.
        /// </summary>
        private static EtubeTuple<FirmwareUpdateResult, UpdateFirmwareFileSet> NotNewestFwFileSet(MultipleFirmwareWirelessChipUnit unit)
        {
            if (unit.IsNrfUpdateCompatibleDcasVersion == false && unit.IsNrfUpdateCompatibleNrfApVersion == true)
            {
                // newestFileSetがnullはエラー。ダウンロードサイトをチェック
                if (DownLoadDialog(unit.UnitSpec.ModelNo))
                {
                    var fwFileSet = unit.UnitSpec.Firmware.GetNewestUpdateFileSet(unit.IsPrototype);
                    if(fwFileSet != null && fwFileSet.Version != null)
                    {
                        return new EtubeTuple<FirmwareUpdateResult, UpdateFirmwareFileSet>(FirmwareUpdateResult.Success, fwFileSet);
                    }
                }
            }
            return new EtubeTuple<FirmwareUpdateResult, UpdateFirmwareFileSet>(FirmwareUpdateResult.NrfIncompatible, null);
        }

        // ダウンロード更新をチェックし、ファイルを取得する
        private static bool DownLoadDialog(string modelNo)
        {
            var result = MessageDialog.ShowConfirm(ApplicationCommons.CombineText(
                string.Format(TextTableManager.GetText(typeof(UpdatePanel).FullName, "Msg12"), modelNo),
                Environment.NewLine,
                TextTableManager.GetText(typeof(UpdatePanel).FullName, "Msg13")));
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                // The check covers firmware and threshold updates. It counts only when a download
                // result exists with status Finished, so declining or any other status returns
                // false.
                var resultDown = MainFormManager.MainForm.DoUpdateCheck(UpdateCheckItems.Firmware | UpdateCheckItems.Threshold);
                if (resultDown.Item1 != null && resultDown.Item1.Status == DownloadStatus.Finished)
                {
                    return true;
                }
            }
            return false;
        }

        // 書き込み可能かどうか。
        public static EtubeTuple<bool, bool, FirmwareUpdateResult> WriteCompatible(Unit unit, UpdateFirmwareFileSet newestFwFileSet)
        {
            // Returns (DCAS in the set is newer than the running or required DCAS, nRF52 file
            // reaches NrfCompatibleApVer, code).
            var result = false;
            var nrfBtFwEnableSameVerDcas = false;

            // This code stays in place for non-chip units, a false DCAS flag and a false
            // BT-version flag, and in each case both flags are false.
            FirmwareUpdateResult err = FirmwareUpdateResult.NrfChipNoHexFilesFound;
            MultipleFirmwareWirelessChipUnit chip = unit as MultipleFirmwareWirelessChipUnit;
            do
            {
                if (chip == null) break;

                if (!chip.IsNrfUpdateCompatibleDcasVersion)
                {
                    err = FirmwareUpdateResult.NrfChipNoHexFilesFound;
                    break;
                }

                // BootLoaderVersion is refreshed from the boot layer before the check; an invalid
                // value afterwards is reported as NrfChipNotWorking.
                chip.GetNrfChipVersionFromBootLayer();      // nRFのブートレイヤーから、最新のBootLoaderVer取得
                if (chip.BootLoaderVersion.IsInvalid)
                {
                    err = FirmwareUpdateResult.NrfChipNotWorking;
                    break;
                }

                if (chip.IsNrfUpdateCompatibleNrfBtVersion)
                {
                    err = FirmwareUpdateResult.NrfIncompatible;
                    // Example: an nRF52 file at 12 against NrfCompatibleApVer 10 sets the flag,
                    // while 9 leaves it false and triggers the download prompt below.
                    nrfBtFwEnableSameVerDcas = (newestFwFileSet.Get(FirmwareFileType.nRF52).Version.ToInteger() >= chip.NrfCompatibleApVer.ToInteger());
                    bool nextDownload = false;
                    // Unlike UpdateCompatible, there is no SC-E8000 case and no fallback to the
                    // chip version; if the lookup fails, the DCAS comparisons are skipped.
                    var dcasVer = chip.Version.IsInvalid ? chip.DcasVersion : FirmwareVersion.Invalid;
                    // インテグレートされているバージョン情報が取れていない場合を救うために
                    if (dcasVer == null || dcasVer.IsInvalid)
                    {
                        var reto = FirmwareFileUtil.GetDcasFirmwareVersion(unit.SlotNo);
                        if (reto != null && reto.Item2 != null) dcasVer = reto.Item2;
                    }
                    if (!dcasVer.IsInvalid)
                    {
                        // Dcasのバージョンが不足しているとき(Installerで、アップデートするダイアログがでてくるはず)
                        if (dcasVer.ToInteger() < DcasCompatibleVer(unit).ToInteger()) // 現在印加しているDCASのバージョン < nrfとの対応DCASのバージョン
                        {
                            // 更新DCAS対応バージョンが更新後DCASバージョン以上で次回nrfダウンロード
                            if (newestFwFileSet.Version != null && newestFwFileSet.Version.ToInteger() > DcasCompatibleVer(unit).ToInteger())
                            {
                                result = true;
                            }
                            else
                            {
                                nextDownload = true;
                            }
                        }
                        else if (newestFwFileSet.Version != null && dcasVer.ToInteger() < newestFwFileSet.Version.ToInteger()) // DCASを先に更新しなければならない
                        {
                            result = true;
                        }
                    }
                    // The prompt appears when the nRF52 file is too old or the DCAS decision was
                    // deferred. Declining leaves the flags unchanged and the code at
                    // NrfIncompatible.
                    if (!nrfBtFwEnableSameVerDcas || nextDownload)
                    {
                        if (DownLoadDialog(unit.UnitSpec.ModelNo))
                        {
                            newestFwFileSet = unit.UnitSpec.Firmware.GetNewestUpdateFileSet(unit.IsPrototype);
                            if (nextDownload)
                            {
                                result = (newestFwFileSet.Version.ToInteger() >= DcasCompatibleVer(unit).ToInteger());
                            }
                            if (!nrfBtFwEnableSameVerDcas)
                            {
                                nrfBtFwEnableSameVerDcas = (newestFwFileSet.Get(FirmwareFileType.nRF52).Version.ToInteger() >= chip.NrfCompatibleApVer.ToInteger());
                            }

                            // ダウンロードして該当バージョンの取得を確認できなければアップデート不可能
                            if (!nrfBtFwEnableSameVerDcas) { err = FirmwareUpdateResult.NrfIncompatible; break; }
                        }
                    }
                    // Success depends only on the second flag; the first flag is returned as
                    // computed.
                    if (nrfBtFwEnableSameVerDcas) err = FirmwareUpdateResult.Success;
                }
            } while (false);


            return new EtubeTuple<bool, bool, FirmwareUpdateResult>(result, nrfBtFwEnableSameVerDcas, err);
        }

        /// <summary>
        /// Unknown names give FirmwareVersion.Invalid, and each of the last two settings serves two
        /// names.
        /// </summary>
        private static FirmwareVersion DcasCompatibleVer(Unit unit)
        {
            switch (unit.Name)
            {
                case "SC-E8000": return CompatibilityConfig.RequiredFirmwareVersion_SCE8000_NrfDcas;
                case "SC-MT800":
                case "SC-M9051": return CompatibilityConfig.RequiredFirmwareVersion_SCMT800_NrfDcas;
                case "EW-WU101":
                case "EW-WU111": return CompatibilityConfig.RequiredFirmwareVersion_EWEU101_NrfDcas;
            }
            return FirmwareVersion.Invalid;
        }
    }
}
