/*
 * Decides, before the preset step, whether each connected unit's firmware meets the version
 * thresholds downloaded for it, and moves the wizard to the matching panel. Check first sends the
 * wizard to the SM-PCE1 update panel once if newer firmware exists for it. Otherwise
 * UpdateThreshold sorts the units into the shared shortfall lists and flags, and NextDisplay reads
 * them to choose a panel. The state lives on a shared instance and is cleared at the start of each
 * UpdateThreshold, so NextDisplay is only meaningful right after it. A false result means a panel
 * has been shown and communication should not start.
 */
namespace Torvofen.EtubeProject.WizardView.Preset
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Commons;
    using Torvofen.EtubeCommons;
    using Torvofen.EtubeDataLinks;
    using Torvofen.EtubeProject.CommonSequences;
    using Torvofen.EtubeProject.Service.Download;

    /// <summary>
    /// データ更新・プレセット処理設定クラスです。
    /// </summary>
    public class CheckUpdateSettings
    {
        /// <summary>
        /// データ更新・プレセット処理設定インスタンス
        /// </summary>
        private static CheckUpdateSettings instance;

        /// <summary>
        /// 再表示状態のプロパティをセットします。
        /// BBypのパワーキャリブレーションパネルから遷移してきた場合にセットします。
        /// </summary>
        private bool isRedisplayUpdate = false;

        /// <summary>
        /// ダウンロード最新データ以下のプレセット未達バージョンのフラグ
        /// </summary>
        private bool lessPresetBorder = false;

        /// <summary>
        /// ダウンロード最新データ以下のファームウェア更新対象バージョンのフラグ
        /// </summary>
        private bool lessFirmwareUpdateConfirm = false;

        /// <summary>
        /// ダウンロード最新データ以下の機能しきい値 RD変速設定自動化情報を通知するフラグ
        /// </summary>
        private bool lessFunctionThreshold = false;

        /// <summary>
        /// ダウンロード最新データ以下のUnitリスト
        /// </summary>
        private List<Unit> connectedLessPresetUnits = new List<Unit>();

        /// <summary>
        /// ダウンロード最新データ以下のファームウェア更新対象バージョンのUnitリスト
        /// </summary>
        private List<Unit> connectedLessUpdateUnits = new List<Unit>();

        /// <summary>
        /// ファームウェア更新確認パネルからの処理結果通知です。
        /// </summary>
        public event EventHandler<FirmwareUpdateConfirmResult> SelectResult;

        /// <summary>
        /// データ更新・プレセット処理設定インスタンスを取得・設定します。
        /// </summary>
        public static CheckUpdateSettings Instance
        {
            // Creates the instance on first read, so callers never get null, and later reads
            // return the same object with its flags and lists.
            get
            {
                if (instance == null)
                {
                    instance = new CheckUpdateSettings();
                }

                return instance;
            }

            set
            {
                // Assigning null makes the next read build a new instance with cleared flags and
                // no SelectResult subscribers.
                instance = value;
            }
        }

        /// <summary>
        /// 書込モードかどうかを取得・設定します。
        /// </summary>
        public bool IsWriteMode { get; set; }

        /// <summary>
        /// 再表示状態のプロパティをセットします。
        /// </summary>
        public bool IsRedisplayUpdate
        {
            // Write-only; InitParameter does not reset this value, so it carries over to later
            // Check calls on the same instance, where NextDisplay uses it to skip the firmware
            // update confirmation.
            set
            {
                // BBypのパワーキャリブレーションパネルから遷移してきた場合にセットします。
                this.isRedisplayUpdate = value;
            }
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="connectedPresetUnits">プレセット対象Unit</param>
        /// <param name="wizardPanel">元Warzardパネルオブジェクト</param>
        /// <param name="contentTitle">タイトル文字列</param>
        /// <returns>DLキャンセル処理の場合はFalse</returns>
        public bool Check(Unit[] connectedPresetUnits, WizardPanel wizardPanel, string contentTitle)
        {
            // SM-PCE1自身に新しいファームウェアがあれば、接続中に一度だけ先にその更新へ
            if (wizardPanel.IsPCE1CallPreset == null && FirmwareUpdate.SmPce1UpdateLandingPanel.IsNewerFirmwareExists)
            {
                // Setting the flag before navigating makes the null test fail on later calls with
                // this panel, so the SM-PCE1 landing panel appears at most once for it.
                wizardPanel.IsPCE1CallPreset = true;
                wizardPanel.Next(new FirmwareUpdate.SmPce1UpdateLandingPanel());
                // Returns before any threshold check, so the lists and flags keep whatever the
                // previous call left in them.
                return false;
            }

            // データ更新・プレセット処理
            bool isDl = this.UpdateThreshold(connectedPresetUnits);

            // 次パネル表示処理
            isDl = this.NextDisplay(connectedPresetUnits, wizardPanel, contentTitle, isDl);

            // 通常終了
            return isDl;
        }

        /// <summary>
        /// データ更新を行います。
        /// </summary>
        /// <param name="connectedPresetUnits">プレセット対象Unit</param>
        /// <returns>DLキャンセル処理の場合はFalse</returns>
        public bool UpdateThreshold(Unit[] connectedPresetUnits)
        {
            // しきい値クラスのパラメータを初期化
            PresetThresholdCheck.UpDateDataClear();
            // The model numbers of every unit to be preset are stored after UpDateDataClear and
            // before PresetThresholdCheck.Check runs.
            PresetThresholdCheck.checkUnitList = connectedPresetUnits.Select(r => r.UnitSpec.ModelNo).ToList();

            // 値チェック状態がFileDataGetErrorの場合は、端末保有値で動作し必要に応じエラーポップアップを表示する
            PresetThresholdCheck.Status downloadState = PresetThresholdCheck.Check(ApplicationCommons.ApplicationVersion, PresetThresholdCheck.CallName.Preset);
            // A failed threshold download only raises the error popup; processing continues with
            // the thresholds held on the device.
            if (downloadState == PresetThresholdCheck.Status.FileDataGetError)
            {
                MainFormManager.MainForm.PresetFileGetError();
            }

            /////////////////////////////////////////////////////////////
            // 非同期動作から戻った際の先頭処理なので変数初期化はここで行う
            this.InitParameter();
            /////////////////////////////////////////////////////////////

            // ダウンロードしたしきい値と接続Unitのバージョン比較（プレセットパネルに進む事が出来ないUnitはリストから外し通信を行わない）
            int version;
            int borderLower;
            int borderConfirm;
            int functionThread;

            // ダウンロードしたしきい値と接続Unitのバージョン比較
            foreach (Unit unit in connectedPresetUnits)
            {
                // UIが動作していないのでここで取得する
                version = 0;
                // Values reset per unit; if the threshold lookup fails, every border stays 0, so
                // version < borderLower and version < borderConfirm are false and the unit ends up
                // marked ProcessEnd unless an earlier unit already forced an early exit.
                borderLower = 0;
                borderConfirm = 0;
                functionThread = 0;

                // 接続されているユニットのバージョンを整数型にキャスト
                version = unit.Version.ToInteger();

                // Unitによる固有のしきい値をしきい値情報を保持するディクショナリから取り出す
                KeyValuePair<string, FirmwareVersion[]> unitConfigurations = PresetThresholdCheck.GetCheckThreshold(unit.Name);

                // XTRD変速設定機能のしきい値かどうかを返す(かどうかを返す)
                bool isFunctionDecision = CheckFunctionThreshold.IsFunctionDecision(unit.Name);

                // サーバー通信処理が正常だった場合のみバージョンチェックを行う
                if (PresetThresholdCheck.GetCheckValue(unitConfigurations, isFunctionDecision))
                {
                    // SC-E6010で特殊な判定が必要なら、停車中ケイデンス有効テーブルの存在しないバージョンのしきい値を修正する
                    if (unit.Name == "SC-E6010" && ApplicationCommons.CurrentBikeType.BikeType == BikeType.EMTB && !SCSettingDefine.IsSupportedVersionToCadePowCal(unit.Version))
                    {
                        // 停車中ケイデンス有効をしきい値以下として判定されないように、バージョンに対応したしきい値が無い場合は一way以上のしきい値にする
                        unitConfigurations.Value[0].Set(0x03, 0x01, 0x00, 0x00);
                        // For SC-E6010 on an EMTB whose version does not support the cadence
                        // calibration table, the lower, confirm and function thresholds are all
                        // overwritten with the same version.
                        unitConfigurations.Value[1].Set(0x03, 0x01, 0x00, 0x00);
                        unitConfigurations.Value[2].Set(0x03, 0x01, 0x00, 0x00);
                    }

                    // The array slots are used by position: 0 is the preset lower bound, 1 the
                    // forced update confirm bound, 2 the function threshold; ToInteger turns each
                    // into one comparable number.
                    borderLower = unitConfigurations.Value[0].ToInteger();     // 下限値のバージョン
                    borderConfirm = unitConfigurations.Value[1].ToInteger();    // 強制更新確認値のバージョン
                    functionThread = unitConfigurations.Value[2].ToInteger();   // 機能しきい値のバージョン
                }
                else
                {
                    // プレセットの端末リスト保持ファイルのDL要求エラーの場合
                    MainFormManager.MainForm.PresetFileGetError();
                }

                // 比較用フラグの初期化
                bool downloadUpdateDataExists = false;

                // 設定データが存在する場合
                UpdateFirmwareFileSet fileSet = unit.UnitSpec.Firmware.GetNewestUpdateFileSet(unit.IsPrototype);

                // 機能しきい値かで更新可能バージョンの比較対象を切り替える
                int borderCompareBetween = isFunctionDecision ? (borderLower > functionThread ? borderLower : functionThread) : borderLower;

                // With the function check, the bound is the larger of the lower and function
                // thresholds; for example lower 300, function 320, newest file 310 and unit 305
                // give 320 > 310 and 310 >= 305, so even the newest download cannot reach the
                // bound.
                if (fileSet != null)
                {
                    // しきい値が最新ファイルのバージョンを上回り、かつ最新ファイルのバージョンが接続バージョン以上の場合
                    if (borderCompareBetween > fileSet.Version.ToInteger() && fileSet.Version.ToInteger() >= version)
                    {
                        // Setting this flag makes the method return false for this unit, skipping
                        // every remaining unit, and NextDisplay then shows the version check
                        // information panel.
                        downloadUpdateDataExists = true;
                    }
                }

                // 機能しきい値の判定対象の場合
                if (isFunctionDecision)
                {
                    // 機能しきい値が最新機能しきい値を上回っている場合
                    if (version < functionThread && lessFunctionThreshold == false)
                    {
                        // ダウンロード最新データ以下の機能しきい値 RD変速設定自動化情報を通知するフラグ
                        if (CheckFunctionThreshold.IsUpdateAgreementOnDisplay() == true)
                        {
                            // 未達RD使用確認ポップアップフラグを更新
                            lessFunctionThreshold = true;
                        }
                    }
                }

                // プレセットしきい値が最新プレセットのしきい値を上回っている場合
                if (version < borderLower)
                {
                    // 未達車載機リストの保持(Unitは参照渡しなので編集してもprototypeList側も編集される)
                    connectedLessPresetUnits.Add(unit);

                    // The flag stays set for the rest of the loop; after that, any unit with no
                    // update file set makes the method return false immediately, even if that unit
                    // itself is above every threshold.
                    if (lessPresetBorder == false)
                    {
                        // 未達プレセットポップアップ表示フラグ
                        lessPresetBorder = true;
                    }                
                }

                // 未達側の更新対象が存在する場合
                // ダウンロードしたファームウェアの更新可能バージョンよりUnitバージョンが大きい場合
                if (downloadUpdateDataExists || ((lessPresetBorder || lessFunctionThreshold) && fileSet == null))
                {
                    // ファームウェア更新確認処理期限切れエラー表示更新メッセージを表示しダウンロードキャンセル
                    return false;
                }

                // プレセット未達だが、ダウンロードデータにファームウェア更新可能バージョンがあった場合はすぐ更新可能にする
                else if (version < borderConfirm)
                {
                    // ダウンロード最新データ以下のUnitリスト
                    connectedLessUpdateUnits.Add(unit);
                       
                    // Because this is an else-if, a unit already under borderLower is also tested
                    // here and may be in both lists; a unit under the lower bound but not the
                    // confirm bound falls to the else branch and is marked ProcessEnd.
                    if (lessFirmwareUpdateConfirm == false)
                    {
                        // ダウンロード最新データ以下のファームウェア更新対象バージョンのフラグ
                        lessFirmwareUpdateConfirm = true;
                    }
                }
                else
                {
                    // 未達ユニット用処理終了
                    connectedPresetUnits.Where(r => r.UnitSpec == unit.UnitSpec).ForEach(r => r.Status = UnitStatus.ProcessEnd);
                }
            }

            // ファームウェア更新確認処理期限切れエラー表示更新メッセージを表示せずダウンロードキャンセルダウンリストにFWが未達の機体がリストにない場合
            return true;
        }

        /// <summary>
        /// パラメータの状態を初期化
        /// </summary>
        private void InitParameter()
        {
            // ダウンロード最新データ以下のプレセット未達バージョンのフラグ
            this.lessPresetBorder = false;

            // ダウンロード最新データ以下のファームウェア更新対象バージョンのフラグ
            this.lessFirmwareUpdateConfirm = false;

            // ダウンロード最新データ以下の機能しきい値 RD変速設定自動化情報を通知するフラグ
            this.lessFunctionThreshold = false;

            // 初期化
            this.connectedLessPresetUnits.Clear();

            // 初期化
            this.connectedLessUpdateUnits.Clear();
        }

        /// <summary>
        /// 次パネルを表示します。
        /// </summary>
        /// <param name="connectedPresetUnits">プレセット対象Unit</param>
        /// <param name="wizardPanel">元Warzardパネルオブジェクト</param>
        /// <param name="contentTitle">タイトル文字列</param>
        /// <param name="isFwfileDownload">ファームウェア取得状態</param>
        /// <returns>ファームウェア取得時はTru、Falseの場合は画面遷移を行っている</returns>
        private bool NextDisplay(Unit[] connectedPresetUnits, WizardPanel wizardPanel, string contentTitle, bool isFwfileDownload)
        {
            /////////////////////////////////////////////////////////////
            // DL失敗時（ 機能しきい値通知画面）
            /////////////////////////////////////////////////////////////
            // 車速・傾斜センサー無しで機能しきい値に満たない場合は自動化機能確認ポップアップを最優先で表示
            if (isFwfileDownload == false)
            {
                // Reached when UpdateThreshold returned false; the version check information panel
                // is shown in function threshold mode.
                var parh = new VersionCheckInfoPanel();
                parh.ContentTitle = contentTitle;
                parh.IsFunctionThreshold = true;

                // プレセットパネルへ行く場合に一度検査（ファームバージョンが最低条件のしきい値に満たない場合）
                wizardPanel.Next(parh);

                // 通信処理を始めず以降の処理を行わない
                return false;
            }

            /////////////////////////////////////////////////////////////
            // プレセット更新未達の場合
            /////////////////////////////////////////////////////////////
            if (lessPresetBorder == true)
            {
                // A preset shortfall takes precedence over a firmware update confirmation; the
                // panel gets the shortfall list and whether the function threshold was also
                // missed.
                FirmwareUpdatePanel panel = new FirmwareUpdatePanel();

                panel.IsWriteMode = this.IsWriteMode;
                panel.SetContentTitle = contentTitle;
                panel.ConnectedPresetOldFWUnits = connectedLessPresetUnits;
                panel.FunctionThresholdFlag = lessFunctionThreshold;

                // プレセットパネルへ行く場合に一度検査（ファームバージョンが最低条件のしきい値に満たない場合）
                wizardPanel.Next(panel);

                // 通信処理を始めず以降の処理を行わない
                return false;
            }

            /////////////////////////////////////////////////////////////
            // ファームウェア更新チェック
            /////////////////////////////////////////////////////////////
            if (lessFirmwareUpdateConfirm == true && this.isRedisplayUpdate == false)
            {
                // Deferred so that the two branches that need the confirmation panel build it the
                // same way.
                Action nextView = () =>
                {
                    FirmwareUpdateConfirmPanel panel = new FirmwareUpdateConfirmPanel();
                    panel.IsWriteMode = this.IsWriteMode;
                    panel.SetContentTitle = contentTitle;
                    panel.ConnectedFirmwareUpdateConfirmUnits = connectedLessUpdateUnits;
                    // Inside the class the event is a delegate field, so this adds only the
                    // handlers subscribed at this moment; handlers added afterwards do not reach
                    // the panel.
                    panel.SelectResult += this.SelectResult;
                    panel.FunctionThresholdFlag = lessFunctionThreshold;

                    wizardPanel.Next(panel);
                };

                // The stored user choice decides the route: None or a hidden dialog shows the
                // confirmation panel, and Yes goes straight to updating; any other value falls
                // through to return true and the preset continues without updating.
                if (ApplicationSettingsPresetBorder.PresetConfirmUpdateSelect == PresetConfirmUpdateSelectState.None)
                {
                    nextView();
                    // 通信処理に移らないのでファームウェア更新はしない
                    return false;
                }
                else if (ApplicationSettingsPresetBorder.HiddenDialogFlag)
                {
                    nextView();

                    // 通信処理に移らないのでファームウェア更新はしない
                    return false;
                }
                else if (ApplicationSettingsPresetBorder.PresetConfirmUpdateSelect == PresetConfirmUpdateSelectState.Yes)
                {
                    // 更新対象FWリストを作成
                    List<FirmwareWorkingData> updateList = new List<FirmwareWorkingData>();

                    // FWの更新順でFWリストを作成
                    IOrderedEnumerable<Unit> enumerableUnitList = connectedLessUpdateUnits.OrderBy(u => u.UnitSpec.Firmware.Order);

                    // Units are processed in ascending Firmware.Order, and each is set to Prepare
                    // before the update panel takes over.
                    foreach (Unit unit in enumerableUnitList)
                    {
                        // 通信準備処理に入る場合は、ステータスは先に処理にすすめておく
                        unit.Status = UnitStatus.Prepare;

                        FirmwareWorkingData data = new FirmwareWorkingData
                        {
                            // FW更新対象Unit
                            Unit = unit,

                            // 更新対象Unitからファイルセットのバージョンを取得
                            UpdateFileSet = unit.UnitSpec.Firmware.GetNewestUpdateFileSet(unit.IsPrototype)
                        };

                        // 更新リスト格納
                        updateList.Add(data);
                    }

                    // The update panel receives one entry per unit below the confirm bound, each
                    // paired with that unit's newest update file set.
                    FirmwareUpdate.UpdatePanel panel = new FirmwareUpdate.UpdatePanel();
                    panel.UpdateList = updateList;
                    wizardPanel.Next(panel);

                    // 通信処理に移らないのでプレセットはしない
                    return false;
                }
            }

            // No panel was shown, so the caller goes on to communication and the preset itself.
            return true;
        }
    }
}
