/*
 * Keeps the process-wide record of the units the data link reports for the bike. Units are split
 * into those the current bike type supports, those it does not, and required units that were
 * expected but not found, alongside the master unit and the PC interface details. Connection code
 * fills the record through UpdatePcInterfaceUnit and ContinueUpdateConnectedUnitList, which fetch
 * units from the data link singleton, assign their genre, sort them into the lists and then raise
 * UnitListUpdated. After a list is loaded, the UnitCheck methods rewrite each unit's Status in
 * place to flag over-limit, unknown or incompatible combinations, and UnitListNotDetected builds
 * placeholder units for missing required ones. Many reads and list replacements take the single
 * syncObj lock, while the flags and the check methods run without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;
using static Torvofen.EtubeData.Constants.Units;
using static Torvofen.EtubeData.Constants.Units.MasterGroups;
namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 車体に接続されているユニット群を管理するクラスです。
    /// </summary>
    public static class UnitManager
    {
        /// <summary>
        /// datalinkオブジェクト
        /// </summary>
        private static readonly EtubeDataLinksMain datalink;
        /// <summary>
        /// PC接続インターフェースユニットの情報
        /// </summary>
        private static PcInterfaceInfo pcInterfaceInfo = new PcInterfaceInfo();
        /// <summary>
        /// マスターユニット
        /// </summary>
        private static Unit masterUnit;
        /// <summary>
        /// データリンクの上で認識されたユニットの一覧
        /// </summary>
        private static ICollection<Unit> connectingUnits = new List<Unit>();
        /// <summary>
        /// サポートされないユニットの一覧
        /// </summary>
        private static ICollection<Unit> unsupportedConnectingUnits = new List<Unit>();
        /// <summary>
        /// 検出できなかった必須ユニットのリスト
        /// </summary>
        private static ICollection<Unit> notDetectedUnits = new List<Unit>();
        /// <summary>
        /// プリセット読み出しにて認識されるユニット一覧
        /// </summary>
        private static IEnumerable<Unit> presetConnectingUnits;
        /// <summary>
        /// PC接続モード終了失敗ユニット一覧
        /// </summary>
        private static IEnumerable<Unit> pcConnectionEndFailedUnits = Enumerable.Empty<Unit>();
        /// <summary>
        /// ロックオブジェクト
        /// </summary>
        private static readonly object syncObj = new object();
        /// <summary>
        /// 次の接続時にPC接続モージュ終了処理が必要の可能性
        /// </summary>
        private static bool isNeedPcConnectModeEndOnNextConnection = false;
        /// <summary>
        /// ユニット認識の結果
        /// </summary>
        private static bool isUnitRecognized = false;
        /// <summary>
        /// バッテリーが実在するか
        /// </summary>
        private static bool? isBatteryExists = null;
        /// <summary>
        /// バッテリーチャージ中
        /// </summary>
        private static bool isBatteryCharging = false;
        /// <summary>
        /// 一時接続判定
        /// </summary>
        private static bool? isTemporaryConnect = null;
        /// <summary>
        /// 接続開始状態
        /// </summary>
        private static UnitConnecStatus isConnectStart = UnitConnecStatus.NotConnecting;

        /// <summary>
        /// プリセットのアシストスイッチ数
        /// </summary>
        private static int presetSelectAssistSwitch = 0;

        /// <summary>
        /// 更新用通信中
        /// </summary>
        private static bool isUpdating = false;

        /// <summary>
        /// 接続ユニット鵜得更新イベント
        /// </summary>
        public static event EventHandler UnitListUpdated = new EventHandler((sender, e) => { });

        /// <summary>
        /// Runs once before the class is first used. It binds datalink to the shared instance and
        /// recreates the lists, so each collection starts empty exactly as its field initializer
        /// left it.
        /// </summary>
        static UnitManager()
        {
            // Every bus query and every read of the current bike type in this class goes through
            // this one instance.
            datalink = EtubeDataLinksMain.Instance;
            connectingUnits = new List<Unit>();
            unsupportedConnectingUnits = new List<Unit>();
            notDetectedUnits = new List<Unit>();
            pcConnectionEndFailedUnits = Enumerable.Empty<Unit>();
        }
        /// <summary>
        /// PC接続インターフェースユニットの情報
        /// </summary>
        public static PcInterfaceInfo PcInterfaceInfo
        {
            get
            {
                // The lock covers only the read of the reference. The returned object is the same
                // one that UpdateInfo later changes in place, so callers see those later changes
                // too.
                lock (syncObj)
                {
                    return pcInterfaceInfo;
                }
            }
            // Replacing the whole object is limited to this assembly. UpdatePcInterfaceUnit and
            // RemovePcInterfaceUnit do not replace it; they call UpdateInfo on the existing object
            // instead.
            internal set
            {
                lock (syncObj)
                {
                    pcInterfaceInfo = value;
                }
            }
        }

        /// <summary>
        /// PC接続インターフェースユニットが並列インターフェースユニットかどうか
        /// </summary>
        public static bool IsParallelPcInterface
        {
            get
            {
                // The comparison is on the integer form of both versions. For example, an
                // interface version converting to 5 against a required version converting to 4
                // gives true, and 3 gives false. With no interface present the result is false.
                if (pcInterfaceInfo.IsExist)
                {
                    return pcInterfaceInfo.Unit.Version.ToInteger() >= CompatibilityConfig.RequiredParallelPcInterfaceUnitVersion.ToInteger();
                }
                return false;
            }
        }

        /// <summary>
        /// パワー制御可能
        /// </summary>
        public static bool IsPowerControl
        {
            get
            {
                // This applies the same threshold as IsParallelPcInterface, so the two properties
                // always return the same value.
                if (pcInterfaceInfo.IsExist)
                {
                    return pcInterfaceInfo.Unit.Version.ToInteger() >= CompatibilityConfig.RequiredParallelPcInterfaceUnitVersion.ToInteger();
                }
                return false;
            }
        }

        /// <summary>
        /// マスターユニット
        /// </summary>
        public static Unit Master
        {
            get
            {
                // masterUnit is set by UpdateConnectedUnitList and SetMasterUnit, and cleared by
                // ClearConnectedUnitList. It stays null while no list is loaded or no unit
                // qualifies.
                lock (syncObj)
                {
                    return masterUnit;
                }
            }
        }

        /// <summary>
        /// 通信している可能性のあるユニットの一覧。サポートされたユニットのみ取得する。
        /// </summary>
        public static IEnumerable<Unit> ConnectedUnitList
        {
            get
            {
                // Only units whose spec appears in the current bike type's supported list are held
                // here. UpdateConnectedUnitList assigns a new list object to the field on each
                // update.
                lock (syncObj)
                {
                    return connectingUnits;
                }
            }
        }

        /// <summary>
        /// サポートされなかったユニットの一覧。
        /// </summary>
        public static IEnumerable<Unit> UnsupportedConnectingUnitList
        {
            get
            {
                // This list holds units whose spec the current bike type does not list as
                // supported. UnitBatteryCheck may also add a placeholder battery here with Unknown
                // status.
                lock (syncObj)
                {
                    return unsupportedConnectingUnits;
                }
            }
        }

        /// <summary>
        /// 認識されたすべてのユニットの一覧を返します。サポートされたユニット、サポートされないユニット、検出できなかった必須ユニットを含みます。
        /// </summary>
        public static IEnumerable<Unit> AllConnectingUnitList
        {
            // The combined order is supported units first, then unsupported units, then
            // not-detected placeholders. The snapshot holds the same Unit objects, so setting
            // Status on an element changes that unit inside its own list; the check methods rely
            // on this.
            get
            {
                lock (syncObj)
                {
                    // The three lists are copied while the lock is held, so the caller enumerates
                    // a snapshot.
                    return connectingUnits.Concat(unsupportedConnectingUnits).Concat(notDetectedUnits).ToList();
                }
            }
        }

        /// <summary>
        /// 車に存在する可能性があるが検出できなかった必須ユニットのリストを返します。
        /// </summary>
        public static IEnumerable<Unit> NotDetectedUnitList
        {
            get
            {
                // This holds placeholders built by UnitListNotDetected, each with slot 0 and
                // NotDetected status. UnitListNotDetected, ClearNotDetectedUnits and
                // ClearConnectedUnitList(true) clear it.
                lock (syncObj)
                {
                    return notDetectedUnits;
                }
            }
        }

        /// <summary>
        /// 無線チップ以外の複数ファームウェアユニットを取得
        /// </summary>
        public static IEnumerable<Unit> GetRenesasUnit
        {
            get
            {
                IEnumerable<Unit> result;
                lock (syncObj)
                {
                    // The filter keeps supported units of the multiple-firmware type but drops
                    // those that are also of the wireless-chip type.
                    result = connectingUnits.Where(u => u is MultipleFirmwareUnit && !(u is MultipleFirmwareWirelessChipUnit));
                }
                return result;
            }
        }

        /// <summary>
        /// バージョン3のユニットとのみ接続しているか。
        /// 省電力のためにこの場合BLEを使用しない。
        /// </summary>
        private static bool IsOnlyConnectedToOldMasterUnit
        {
            get
            {
                bool result;
                lock (syncObj)
                {
                    // The result is true as soon as any supported unit has either of the two specs
                    // tested here. Other units being present does not change the result.
                    result = connectingUnits.Any(r => r.UnitSpec == SmEw67AEUnit.Spec || r.UnitSpec == ScS705Unit.Spec);
                }

                return result;
            }
        }
        /// <summary>
        /// 電動変速機ユニットと接続しているか
        /// </summary>
        /// <remarks>ユニットの種類と接続状態で判断できる様になる迄、応急処置</remarks>
        public static bool IsSCWirelessUnitConnected
        {
            get
            {
                bool result;
                lock (syncObj)
                {
                    // Three conditions must all hold: there are no unsupported units, every
                    // supported unit is Connecting, and at least one supported unit is an SC unit
                    // of the wireless-chip type. For example, three Connecting units including one
                    // wireless-chip SC unit give true; one unit marked NoCompatibility breaks the
                    // count equality and gives false. Reading UnsupportedConnectingUnitList takes
                    // syncObj again, which a Monitor lock allows on the same thread.
                    result = !UnsupportedConnectingUnitList.Any()
                             && (connectingUnits.Count(u => u.Status.In(UnitStatus.Connecting)) == connectingUnits.Count())
                            && connectingUnits.Any(u => u.UnitSpec.Category.In(UnitCategory.SC) && u is MultipleFirmwareWirelessChipUnit);
                }
                return result;
            }
        }

        /// <summary>
        /// 通信している可能性のあるプリセットユニットの一覧。プリセットで送信するユニットのみ取得する。
        /// </summary>
        public static IEnumerable<Unit> PresetConnectingUnitList
        {
            get
            {
                lock (syncObj)
                {
                    return presetConnectingUnits;
                }
            }
            // The setter does not take syncObj. It zeroes the stored assist switch count, so
            // IsOverForAssist recounts from the new preset list.
            set
            {
                // 更新時アシストスイッチ数を初期化
                presetConnectingUnits = null;
                PresetSelectAssistSwitch = 0;
                presetConnectingUnits = value;
            }
        }

        /// <summary>
        /// PresetSelectAssistSwitchプロパティ
        /// </summary>
        public static int PresetSelectAssistSwitch { get => presetSelectAssistSwitch; set => presetSelectAssistSwitch = value; }

        /// <summary>
        /// PC接続モード終了失敗ユニット一覧
        /// </summary>
        public static IEnumerable<Unit> PcConnectionEndFailedUnitList
        {
            get
            {
                // ClearConnectedUnitList fills this list with a snapshot of every listed unit when
                // ending PC connection mode fails. A successful clear leaves the previous contents
                // in place.
                lock (syncObj)
                {
                    return pcConnectionEndFailedUnits;
                }
            }

            set
            {
                lock (syncObj)
                {
                    pcConnectionEndFailedUnits = value;
                }
            }
        }

        /// <summary>
        /// 次の接続時、PC接続モード終了処理が必要か
        /// </summary>
        public static bool IsNeedPcConnectModeEndOnNextConnection
        {
            get
            {
                // This is a plain flag read and written without the lock; nothing in this class
                // assigns it.
                return isNeedPcConnectModeEndOnNextConnection;
            }
            set
            {
                isNeedPcConnectModeEndOnNextConnection = value;
            }
        }

        /// <summary>
        /// ユニット認識したかがわかる
        /// </summary>
        public static bool IsUnitRecognized
        {
            get
            {
                // UpdateConnectedUnitList sets this true even when it receives no units.
                // ClearConnectedUnitList and RemovePcInterfaceUnit set it false.
                lock (syncObj)
                {
                    return isUnitRecognized;
                }
            }
        }

        /// <summary>
        /// バッテリーが実在するかどうか
        /// </summary>
        public static bool IsBatteryExists
        {
            get
            {
                // The backing field has three states, where null means not yet determined. It is
                // reset to null by UpdatePcInterfaceUnit, by RemovePcInterfaceUnit, and by
                // ContinueUpdateConnectedUnitList for an IsSmBcr2 interface. Both null and false
                // read as false here.
                return isBatteryExists == true;
            }
            internal set
            {
                // Each assignment through this setter writes a log line. RemoveBattery writes the
                // field directly, so it logs nothing.
                isBatteryExists = value;
                if (value == true)
                {
                    Log.ApplicationLog("External battery recognized.");
                }
                else
                {
                    Log.ApplicationLog("External battery not recognized.");
                }
            }
        }

        /// <summary>
        /// バッテリーチャージ中
        /// </summary>
        public static bool IsBatteryCharging
        {
            get
            {
                return isBatteryCharging;
            }
            internal set
            {
                isBatteryCharging = value;
            }
        }

        /// <summary>
        /// 一時接続判定
        /// </summary>
        public static bool IsTemporaryConnect
        {
            get
            {
                // Like the battery flag, an unset null value reads as false.
                return isTemporaryConnect == true;
            }
            set
            {
                isTemporaryConnect = value;
            }
        }

        /// <summary>
        /// 接続開始中
        /// </summary>
        public static UnitConnecStatus IsConnectStart
        {
            get
            {
                // Inside this class, only RemovePcInterfaceUnit changes this value, resetting it
                // to NotConnecting.
                return isConnectStart;
            }
            set
            {
                isConnectStart = value;
            }
        }

        /// <summary>
        /// E-TUBEが更新用通信中
        /// </summary>
        public static bool IsUpdating { get => isUpdating; set => isUpdating = value; }
        
        /// <summary>
        /// 自転車タイプの取得
        /// </summary>
        public static BikeType CurrentBikeTypeDataLink
        {
            get
            {
                // The bike type is read from the data link on every access. A bike type change
                // therefore affects the next check without this class being told.
                return datalink.CurrentBikeType.BikeType;
            }
        }

        /// <summary>
        /// アシストスイッチ数の超過判定
        /// true  : アシストスイッチが上限を超えています
        /// false : アシストスイッチが上限内です
        /// null  : 判定対象外
        /// </summary>
        public static bool? IsOverForAssist
        {
            get
            {
                // The result stays null, meaning not judged, for bike types outside
                // IsSupportedSystemExceptOtherEBike, for preset counts below 2, and when the live
                // counts fail the guard below.
                bool? result = null;

                if (BikeTypeExtension.IsSupportedSystemExceptOtherEBike(CurrentBikeTypeDataLink))
                {
                    // When no unit of any list is present, the preset list is judged instead of
                    // live units.
                    if (!AllConnectingUnitList.Any())
                    {
                        if (presetConnectingUnits != null && presetConnectingUnits.Any())
                        {
                            // This write stores the preset count as a side effect. If the preset
                            // list is null or empty, the count kept from earlier is used.
                            PresetSelectAssistSwitch = presetConnectingUnits.Count(u => u.UnitSpec.SwitchType == 0x02);
                        }
                        // Worked preset cases: 1 switch of type 0x02 returns null, 2 returns
                        // false, and 3 returns true.
                        if (PresetSelectAssistSwitch < 2)
                        {
                            return result;
                        }

                        if (PresetSelectAssistSwitch > 2)
                        {
                            return true;
                        }
                        return false;
                    }                    

                    // STと2
                    if (AllConnectingUnitList.Count(u => u.UnitSpec.Category.In(UnitCategory.ST, UnitCategory.SW)) <= 6
                        && AllConnectingUnitList.Count(u => u.UnitSpec.SwitchType == 0x02) > 1)
                    {
                        // The counts cover all three lists, placeholders included. With 5 ST/SW
                        // units and 3 of switch type 0x02 the result is true; with 2 it is false;
                        // with 1 the guard fails and null stays. With 7 ST/SW units the result is
                        // null whatever the switch count.
                        result = (AllConnectingUnitList.Count(u => u.UnitSpec.SwitchType == 0x02) > 2);
                    }
                }

                return result;
            }
        }

        #region 接続ユニット管理

        #region パブリックメソッド

        /// <summary>
        /// PC接続インターフェース情報を更新する。
        /// </summary>
        /// <param name="ifUnit">PC接続インターフェース情報</param>
        /// <param name="loadVersion">バージョンをロードするかどうか（1ユニットでのファームアップ後は必要）</param>
        public static void UpdatePcInterfaceUnit(PcInterfaceUnit ifUnit, bool loadVersion)
        {
            FirmwareVersion version;
            CommunicationResult result;
            // The lock is held across the firmware query, so every locked reader waits until the
            // version is known and the lists are cleared.
            lock (syncObj)
            {
                // The firmware version is read from the interface over the open data link. On
                // Success the unit gets that version and Connecting status; any other result
                // leaves it with a null version and Error status.
                if (loadVersion)
                {
                    if (datalink.IsOpen)
                    {
                        version = null;
                        result = datalink.dataLink.InstanceFirmware.GetSMPCE1FWVersion(out version);
                        if (result == CommunicationResult.Success)
                        {
                            ifUnit.Version = version;
                            ifUnit.Status = UnitStatus.Connecting;
                        }
                        else
                        {
                            ifUnit.Version = null;
                            ifUnit.Status = UnitStatus.Error;
                        }
                        pcInterfaceInfo.UpdateInfo(ifUnit);
                    }
                    else
                    {
                        // If the data link is closed, the stored interface information is cleared
                        // and the unit passed in is not stored.
                        pcInterfaceInfo.UpdateInfo(null);
                    }
                }
                else
                {
                    pcInterfaceInfo.UpdateInfo(ifUnit);
                }
                // Every path then clears the unit lists without ending PC connection mode and
                // marks battery presence as unknown. If any units were listed, the clear raises
                // UnitListUpdated while this method still holds syncObj.
                ClearConnectedUnitList(false);
                isBatteryExists = null;
            }
        }
        /// <summary>
        /// PC接続インターフェース情報を削除する。
        /// </summary>
        public static void RemovePcInterfaceUnit()
        {
            lock (syncObj)
            {
                // Nothing changes unless an interface is recorded. When one is, its information,
                // the unit lists, the recognition flag, battery presence and the connect status
                // all return to their starting values, without ending PC connection mode.
                if (pcInterfaceInfo.IsExist)
                {
                    pcInterfaceInfo.UpdateInfo(null);
                    ClearConnectedUnitList(false);
                    isUnitRecognized = false;
                    isBatteryExists = null;
                    isConnectStart = UnitConnecStatus.NotConnecting;
                }
            }
        }

        /// <summary>
        /// データリンクのAPIを用いて、接続中のユニットの一覧を更新・取得します。
        /// </summary>
        /// <param name="loadSerialNo">シリアルナンバーを取得するかどうか</param>
        /// <exception cref="ArgumentException"/>
        /// <exception cref="ArithmeticException"/>
        /// <exception cref="IndexOutOfRangeException"/>
        public static void UpdateConnectedUnitList(bool loadSerialNo)
        {
            // Clearing first means a failed query leaves empty lists rather than stale ones.
            // Passing null as the master starts the search with no loaded master, which also
            // resets battery state for an IsSmBcr2 interface.
            ClearConnectedUnitList(false);
            ContinueUpdateConnectedUnitList(null, loadSerialNo);
        }

        /// <summary>
        /// マスターユニットを接続されているユニット一覧から読み込みます。
        /// </summary>
        /// <param name="loadedMasterUnit">ロード済みのマスターユニット情報</param>
        /// <param name="loadSerialNo">シリアルナンバーを取得するかどうか</param>
        /// <exception cref="ArgumentException"/>
        /// <exception cref="ArithmeticException"/>
        /// <exception cref="IndexOutOfRangeException"/>
        public static void ContinueUpdateConnectedUnitList(Unit loadedMasterUnit, bool loadSerialNo)
        {
            // When a loaded master is supplied, the battery state found earlier is kept.
            if (pcInterfaceInfo.IsSmBcr2 && loadedMasterUnit == null)
            {
                // initialize bacause PC interface is always search
                isBatteryExists = null;
            }

            // ToList fixes the query result, so the genre step and the sort below work on the same
            // Unit objects.
            List<Unit> units = datalink.GetConnectedUnitList(loadedMasterUnit, loadSerialNo).ToList();

            // GetConnectedUnitList直後に、UnitGenreを確定させます
            UnitSetGenre(units);

            // This overload marks every supported unit as Connecting.
            UpdateConnectedUnitList(units);
        }

        /// <summary>
        /// 「現在接続されているユニット一覧」を引数のユニット一覧で置き換えます。
        /// 各ユニットのステータスは<see cref="UnitStatus.Connecting"/>に変更されます
        /// </summary>
        /// <param name="units">接続されているユニットとしてリスト化しているユニットリスト</param>
        public static void UpdateConnectedUnitList(IEnumerable<Unit> units)
        {
            // Passing true makes every supported unit Connecting, overwriting any status it
            // arrived with.
            UpdateConnectedUnitList(units, true);
        }

        /// <summary>
        /// 「現在接続されているユニット一覧」を引数のユニット一覧で置き換えます。
        /// </summary>
        /// <param name="units">接続されているユニットとしてリスト化しているユニットリスト</param>
        /// <param name="updateStatus">ユニットのstatusを変更するか決めます　true : ユニットのstatusを接続中に更新する false : 従来のUnitStatus値保持</param>
        public static void UpdateConnectedUnitList(IEnumerable<Unit> units, bool updateStatus)
        {
            // 表示順、スロットNo順に並び替える
            units = units.OrderBy(u => u.UnitSpec.DisplayOrder).ThenBy(u => u.SlotNo).ToList();

            lock (syncObj)
            {
                // Incoming placeholders with NotDetected status are dropped, so they never enter
                // the supported or unsupported lists. notDetectedUnits itself is left untouched.
                if (units.Where(r => r.Status == UnitStatus.NotDetected).Any())
                {
                    units = units.Where(r => r.Status != UnitStatus.NotDetected);
                }
                isUnitRecognized = true;
                // The current lists are emptied in place before the fields receive new lists. A
                // reference obtained earlier from ConnectedUnitList therefore sees an empty list,
                // not the new units.
                connectingUnits.Clear();
                unsupportedConnectingUnits.Clear();

                // 接続されているユニットを、サポートユニットに含まれるか否かでグループ化
                var unsupportedUnits = units.GroupBy(u => datalink.CurrentBikeType.SupportedUnits.Contains(u.UnitSpec));

                // GroupBy yields at most one true group and one false group, and keeps the sorted
                // order within each. A missing group leaves its cleared list empty; for example,
                // when every unit is supported the unsupported list stays empty.
                foreach (IGrouping<bool, Unit> v in unsupportedUnits)
                {
                    if (v.Key == true)
                    {
                        connectingUnits = v.ToList();
                    }
                    else
                    {
                        unsupportedConnectingUnits = v.ToList();
                    }
                }

                // Because the list is sorted, the master-flagged unit with the lowest
                // DisplayOrder, then the lowest SlotNo, wins. The master is null when no supported
                // unit is flagged.
                masterUnit = connectingUnits.FirstOrDefault(u => u.UnitSpec.IsMaster);

                // With false, callers keep statuses they set beforehand. Unsupported units keep
                // their incoming status in both cases.
                if (updateStatus)
                {
                    foreach (Unit u in connectingUnits)
                    {
                        u.Status = UnitStatus.Connecting;
                    }
                }
            }
            // The event fires after the lock is released, with a null sender. The empty handler
            // from the field initializer keeps this call from meeting a null delegate.
            UnitListUpdated(null, EventArgs.Empty);
        }

        /// <summary>
        /// ユニット一覧を消去します。データリンクを閉じる時に使用して下さい。
        /// </summary>
        /// <returns>PC接続インターフェースが初期化されたらtrue。エラーが1件でもあればfalse。</returns>
        public static bool ClearConnectedUnitList()
        {
            // This overload also sends the end of PC connection mode.
            return ClearConnectedUnitList(true);
        }

        /// <summary>
        /// ユニット一覧を消去します。
        /// </summary>
        /// <param name="setPcConnectModeEnd">PC接続インターフェースのイニシアライズを行うか</param>
        /// <returns>PC接続モード終了処理が成功した（または行わなかった）か</returns>
        public static bool ClearConnectedUnitList(bool setPcConnectModeEnd)
        {
            // Both branches below overwrite this initial value.
            CommunicationResult result = CommunicationResult.UnknownError;
            bool wasConnecting = false;
            lock (syncObj)
            {
                // PC接続モード終了処理
                if (setPcConnectModeEnd)
                {
                    // With no interface recorded, the result is Offline. The lists are still
                    // cleared, but the method returns false.
                    result = SetPcConnectionModeEnd();
                }
                else
                {
                    result = CommunicationResult.Success;
                }
                // The snapshot is taken before clearing, so it records the units present when
                // ending the mode failed.
                if (result != CommunicationResult.Success)
                {
                    // 直前の通信で有効だったユニットを保持する
                    pcConnectionEndFailedUnits = AllConnectingUnitList.ToList();
                }
                // Only supported and unsupported units count here. Clearing placeholders alone
                // raises no event.
                wasConnecting = connectingUnits.Any() || unsupportedConnectingUnits.Any();
                connectingUnits.Clear();
                unsupportedConnectingUnits.Clear();
                // Placeholders survive the lighter clear used while reconnecting and are dropped
                // only when PC connection mode is ended.
                if (setPcConnectModeEnd)
                {
                    notDetectedUnits.Clear();
                }
                masterUnit = null;
                isUnitRecognized = false;
                
                // This sets the data link flag that SetPcConnectionModeEnd checks. While it is
                // true, later calls send no end command.
                datalink.isEndPCConnectMode = true;
                // The slot numbers last received are replaced with an empty list.
                datalink.LastReceivedSlotNoes = new List<byte>();
            }

            if (wasConnecting)
            {
                UnitListUpdated(null, EventArgs.Empty);
            }

            // The method returns true only for Success; Offline and every error give false.
            return result == CommunicationResult.Success;
        }
        #endregion

        #region パブリックメソッド　照会系

        /// <summary>
        /// 接続されているユニットからそのモデルNoのユニットを得ます
        /// </summary>
        /// <param name="modelNo"></param>
        public static Unit Get(string modelNo)
        {
            // The first match in the sorted order, by DisplayOrder then SlotNo, is returned. The
            // result is null when no supported unit matches.
            lock (syncObj) { return connectingUnits.FirstOrDefault(u => u.UnitSpec.ModelNo == modelNo); }
        }

        /// <summary>
        /// 接続されているユニットから、そのカテゴリーに該当するユニットを得ます
        /// </summary>
        /// <param name="category">カテゴリー</param>
        public static Unit Get(UnitCategory category)
        {
            lock (syncObj) { return connectingUnits.FirstOrDefault(u => u.UnitSpec.Category == category); }
        }

        /// <summary>
        /// スロットNoからユニットを取得
        /// </summary>
        /// <param name="slotNo">ユニットのスロットNo</param>
        /// <returns>ユニット</returns>
        public static Unit Get(byte slotNo)
        {
            // Only supported units are searched; a slot held by an unsupported unit returns null.
            lock (syncObj) { return connectingUnits.FirstOrDefault(u => u.SlotNo == slotNo); }
        }

        /// <summary>
        /// 接続されているユニットからそのモデルNoのユニットを得ます
        /// </summary>
        /// <param name="modelNo"></param>
        public static IEnumerable<Unit> GetAll(string modelNo)
        {
            lock (syncObj) { return connectingUnits.Where(u => u.UnitSpec.ModelNo == modelNo); }
        }

        /// <summary>
        /// 接続されているユニットから、そのカテゴリーに該当するユニットを得ます
        /// </summary>
        /// <param name="category">カテゴリー</param>
        public static IEnumerable<Unit> GetAll(UnitCategory category)
        {
            lock (syncObj) { return connectingUnits.Where(u => u.UnitSpec.Category == category); }
        }

        /// <summary>
        /// 接続されているユニットの中から指定された条件を満たすユニットの個数を返します。
        /// </summary>
        /// <param name="predicate">The List to count</param>
        public static int Count(Func<Unit, bool> predicate)
        {
            // The predicate runs while syncObj is held.
            lock (syncObj) { return connectingUnits.Count(predicate); }
        }

        /// <summary>
        /// 指定された型式のユニットが接続されているかどうかを調べます
        /// </summary>
        public static bool IsUnitConnected(string modelNo)
        {
            // This is the single-model form of IsAnyUnitConnected.
            return IsAnyUnitConnected(modelNo);
        }

        /// <summary>
        /// 指定された機種のユニットが接続されているかどうかを調べます。
        /// パラメータを複数指定した場合、いずれかのユニットが接続されていればtrueを返します
        /// </summary>
        public static bool IsAnyUnitConnected(params string[] modelNos)
        {
            lock (syncObj)
            {
                // The loop returns on the first supported unit matching any requested model. An
                // empty argument list gives false.
                foreach (Unit u in connectingUnits)
                {
                    foreach (string n in modelNos)
                    {
                        if (u.UnitSpec.ModelNo == n) { return true; }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 指定された機種のユニットがプリセットユニットに含まれているかどうかを調べます。
        /// パラメータを複数指定した場合、いずれかのユニットが接続されていればtrueを返します
        /// </summary>
        public static bool IsAnyUnitConnectedPreset(params string[] modelNos)
        {
            lock (syncObj)
            {
                // This searches the preset list set through PresetConnectingUnitList, not the
                // units read from the bike.
                foreach (Unit u in presetConnectingUnits)
                {
                    foreach (string n in modelNos)
                    {
                        if (u.UnitSpec.ModelNo == n) { return true; }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 指定された機種カテゴリのユニットが接続されているかどうかを調べます。
        /// パラメータを複数指定した場合、いずれかのユニットが接続されていればtrueを返します
        /// </summary>
        public static bool IsAnyUnitCategoryConnected(params UnitCategory[] categories)
        {
            lock (syncObj)
            {
                // The loop returns on the first supported unit of any requested category, and
                // gives false for no arguments.
                foreach (Unit u in connectingUnits)
                {
                    foreach (UnitCategory n in categories)
                    {
                        if (u.UnitSpec.Category == n) { return true; }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 指定された型式のユニットがすべて接続されているかどうかを調べます。
        /// </summary>
        public static bool IsAllUnitConnected(params string[] modelNos)
        {
            // The array holds one flag per requested model, set when any supported unit has that
            // model.
            bool[] connected = new bool[modelNos.Length];

            lock (syncObj)
            {
                foreach (Unit u in connectingUnits)
                {
                    for (int i = 0; i < modelNos.Length; i++)
                    {
                        if (u.UnitSpec.ModelNo == modelNos[i]) { connected[i] = true; }
                    }
                }
            }
            // For example, {A, B} with only A connected gives [true, false], so the result is
            // false. All over an empty array is true, so calling with no models returns true.
            bool result = connected.All(connected_ => connected_);

            return result;
        }

        /// <summary>
        /// 指定された機種カテゴリーのユニットがすべて接続されているかどうかを調べます。
        /// </summary>
        public static bool IsAllUnitCategoryConnected(params UnitCategory[] categories)
        {
            // The array holds one flag per requested category; repeated categories each get their
            // own flag.
            bool[] connected = new bool[categories.Length];

            lock (syncObj)
            {
                foreach (Unit u in connectingUnits)
                {
                    for (int i = 0; i < categories.Length; i++)
                    {
                        if (u.UnitSpec.Category == categories[i]) { connected[i] = true; }
                    }
                }
            }
            // As with models, no categories gives true, and a single missing category gives false.
            bool result = connected.All(connected_ => connected_);

            return result;
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// PC接続モードを終了します。
        /// </summary>
        /// <returns>終了処理の結果</returns>
        private static CommunicationResult SetPcConnectionModeEnd()
        {
            // PC接続インターフェースが存在してなかったらオフライン
            if (!pcInterfaceInfo.IsExist)
            {
                // This is reached only from ClearConnectedUnitList, under syncObj. Without an
                // interface nothing is sent.
                return CommunicationResult.Offline;
            }

            // PC接続モード終了処理が既に成功していれば終了処理スキップ
            if (!pcInterfaceInfo.IsPowerInfoSend && datalink.isEndPCConnectMode)
            {
                return CommunicationResult.Success;
            }

            // When the data link flag is already set but IsPowerInfoSend is true, no end command
            // is sent, yet the reset and unlock below still go out and the result stays Success.
            CommunicationResult result = CommunicationResult.Success;
            if (!datalink.isEndPCConnectMode)
            {
                // PC接続モード終了処理が成功していない場合はPC接続モード終了処理
                bool preIgnoreErrorCommand = datalink.IgnoreErrorCommand;
                try
                {
                    datalink.IgnoreErrorCommand = true;
                    result = datalink.SetPCConnectModeEndCommand();
                }
                finally
                {
                    datalink.IgnoreErrorCommand = preIgnoreErrorCommand;
                }
            }

            // リセットとパワー制限解除
            EtubeDataLinksPce.SendResetAndPowerLimitUnlock();

            // The result reflects only the end command; the reset and unlock call does not affect
            // it.
            return result;
        }

        #endregion

        #endregion

        #region 認識ユニットすり替え処理

        /// <summary>
        /// バッテリー無効
        /// </summary>
        public static void RemoveBattery()
        {
            // The field is written directly, so no log entry is made. IsBatteryExists reads false
            // afterwards.
            isBatteryExists = false;            
        }

        /// <summary>
        /// ユニットがAssistかどうか
        /// </summary>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static bool IsAssistModeSwitch(UnitSpec spec)
        {
            // SwitchType can be null. The value 0x02 is the same one IsOverForAssist counts.
            return spec.SwitchType != null && spec.SwitchType == 0x02;
        }

        /// <summary>
        /// 接続完了のユニットチェック
        /// </summary>
        public static void UnitCheckConnectingOver()
        {
            // The battery check runs first, so a battery or system unit it adds to the supported
            // list is counted in the limits below.
            if (BikeTypeExtension.IsSupportedSystem(CurrentBikeTypeDataLink))
            {
                UnitBatteryCheck();
            }

            // This becomes true when more than one EW or SC unit exists; the wireless branch at
            // the end uses it.
            bool checkLimitOverAssist = false;

            // With a null list, the helper selects units from every list whose category is in
            // clist. If they exceed cnt, all become UnitOverNoWrite and one becomes UnitOver: the
            // first unit with a preset when presets are mixed, otherwise the first unit. For
            // example, two FD units where only the second has a preset both become NoWrite, then
            // the second becomes UnitOver.
            Action<IEnumerable<Unit>, IEnumerable<UnitCategory>, int> checLimitOver =
                (ulist, clist, cnt) =>
                {
                    if (ulist == null)
                    {
                        ulist = AllConnectingUnitList.Where(r => clist.Any(key => key == r.UnitSpec.Category));
                    }

                    if (ulist.Count() > cnt)
                    {
                        // For the EWW group, the caller's list is used only for the count.
                        // Statuses are then set on the EWW units alone.
                        if (clist.Any(key => key == UnitCategory.EWW))
                        {
                            ulist = AllConnectingUnitList.Where(r => clist.Any(key => key == r.UnitSpec.Category));
                        }

                        ulist.ForEach(r => r.Status = UnitStatus.UnitOverNoWrite);

                        if (ulist.Count() != ulist.Count(u => u.UnitSpec.Preset != null) && ulist.Any(u => u.UnitSpec.Preset != null))
                            ulist.First(u => u.UnitSpec.Preset != null).Status = UnitStatus.UnitOver;
                        else
                            ulist.First().Status = UnitStatus.UnitOver;
                    }
                };

            Action<IEnumerable<UnitCategory>, int> checLimitOverByCategory =
                (clist, cnt) => checLimitOver(null, clist, cnt);

            // These four categories share one limit of one. A BMR plus a DU already counts as two,
            // so both are flagged.
            List<UnitCategory> list = new List<UnitCategory>() { UnitCategory.BMR, UnitCategory.BTR2, UnitCategory.DU, UnitCategory.Di2Adapter };
            checLimitOverByCategory(list, 1);

            // EW and SC share a single limit of one.
            list = new List<UnitCategory>() { UnitCategory.EW, UnitCategory.SC };
            checLimitOverByCategory(list, 1);

            // list still holds EW and SC at this point, so the count is of EW plus SC units.
            checkLimitOverAssist = 1 < AllConnectingUnitList.Count(r => list.Any(key => key == r.UnitSpec.Category));

            // Bike types rejected by IsSupportedSystemExceptOtherEBike apply the plain combined ST
            // and SW limit of six.
            if (!BikeTypeExtension.IsSupportedSystemExceptOtherEBike(CurrentBikeTypeDataLink))
            {
                list = new List<UnitCategory>() { UnitCategory.ST, UnitCategory.SW };
                checLimitOverByCategory(list, 6);
            }
            else
            {
                // This helper marks units the same way as checLimitOver, but without a count test
                // of its own.
                Action<IEnumerable<Unit>> asitlimitOver = (us) =>
                {
                    us.ForEach(r => r.Status = UnitStatus.UnitOverNoWrite);

                    if (us.Count() != us.Count(u => u.UnitSpec.Preset != null) && us.Any(u => u.UnitSpec.Preset != null))
                        us.First(u => u.UnitSpec.Preset != null).Status = UnitStatus.UnitOver;
                    else
                        us.First().Status = UnitStatus.UnitOver;
                };

                var assists = AllConnectingUnitList.Where(r => r.UnitSpec.Category.In(UnitCategory.ST, UnitCategory.SW));
                // Above six ST and SW units, assist switches and other switches are flagged as
                // separate groups, each keeping one UnitOver. For example, 5 assist plus 2 others
                // makes all 7 NoWrite, then one of each group UnitOver.
                if (assists.Count() > 6)
                {
                    var assistIn = assists.Where(r => IsAssistModeSwitch(r.UnitSpec));
                    var assistOut = assists.Except(assistIn);
                    if(assistIn.Any()) asitlimitOver(assistIn);
                    if(assistOut.Any()) asitlimitOver(assistOut);
                }
            }                        
            // FD, then the shared RD, MU and CJ group, then FSUS, RSUS and SUSSW are each limited
            // to one unit.
            list = new List<UnitCategory>() { UnitCategory.FD };
            checLimitOverByCategory(list, 1);

            list = new List<UnitCategory>() { UnitCategory.RD, UnitCategory.MU, UnitCategory.CJ };
            checLimitOverByCategory(list, 1);

            list = new List<UnitCategory>() { UnitCategory.FSUS };
            checLimitOverByCategory(list, 1);

            list = new List<UnitCategory>() { UnitCategory.RSUS };
            checLimitOverByCategory(list, 1);

            list = new List<UnitCategory>() { UnitCategory.SUSSW };
            checLimitOverByCategory(list, 1);

            var unknownConnecting = UnsupportedConnectingUnitList.Where(r => r.UnitSpec.Category.In(UnitCategory.EWW));
            // If any unsupported EWW unit exists, those units become Unknown and the wireless
            // limit branch below is skipped.
            if (0 < unknownConnecting.Count())
            {
                unknownConnecting.Where(r => r.UnitSpec.Category.In(UnitCategory.EWW)).ForEach(r => r.Status = UnitStatus.Unknown);
            }
            else if(!BikeTypeExtension.IsSupportedSystem(CurrentBikeTypeDataLink))
            {
                // This branch runs only for bike types rejected by IsSupportedSystem.
                list = new List<UnitCategory>() { UnitCategory.EWW };
                // The selection mixes EWW units with wireless-chip units from every list.
                var removeEwws = AllConnectingUnitList.Where(r => r.UnitSpec.Category.In(UnitCategory.EWW) || r is MultipleFirmwareWirelessChipUnit);
                if (removeEwws.Any(r => r.UnitSpec.Category.In(UnitCategory.EWW)))
                {
                    // The limit is applied only when at least one EWW unit is present. As the
                    // helper re-selects by category, only EWW units get statuses here.
                    checLimitOver(removeEwws, list, 1);
                }

                // Example: one EWW plus one wireless-chip SC unit, with no second EW or SC unit.
                // The count is 2 and one is not EWW, so every SC unit becomes UnitOver.
                if (!checkLimitOverAssist && 1 < removeEwws.Count() && removeEwws.Any(r => !r.UnitSpec.Category.In(UnitCategory.EWW)))
                {
                    AllConnectingUnitList.Where(r => r.UnitSpec.Category.In(UnitCategory.SC)).ForEach(r => r.Status = UnitStatus.UnitOver);
                }
            }
        }

        /// <summary>
        /// 認識不明ユニットのチェック
        /// </summary>
        /// <param name="category">カテゴリ</param>
        public static void UnitCheckUnknown(IEnumerable<UnitCategory> category)
        {
            // This selects unsupported units whose category is Unknown.
            var unknownUnits = UnsupportedConnectingUnitList.Where(r => r.UnitSpec.Category == UnitCategory.Unknown);
            // branchOne records that a unit has already received full Unknown status. Later units
            // outside the given categories then get UnknownNoWrite instead.
            int branchOne = 0;
            if (0 < unknownUnits.Count())
            {
                // The break means this body runs once. All Unknown-category units in any list
                // become UnknownNoWrite, then units sharing the first one's serial become Unknown;
                // for example, serials S1 and S2 end as Unknown and UnknownNoWrite.
                foreach (var unknown in unknownUnits)
                {
                    AllConnectingUnitList.Where(r => r.UnitSpec.Category == UnitCategory.Unknown).ForEach(r => r.Status = UnitStatus.UnknownNoWrite);
                    AllConnectingUnitList.Where(r => r.SerialNo == unknown.SerialNo).ForEach(r => r.Status = UnitStatus.Unknown);
                    break;
                }
                branchOne++;
            }

            // 認識不明ユニット
            // Unknownユニットは、KeyとなるCategoryを持たない。
            // Categoryを一意キーにSerialで完全一致したものに対し、
            // Statusを設定する。
            unsupportedConnectingUnits.Where(
                 r => r.UnitSpec.ModelNo.Contains(UnknownUnit.Spec.ModelNo) &&
                      r.UnitSpec.Category != UnitCategory.Unknown &&
                      !(r.Status.In(
                         UnitStatus.UnitOver,
                         UnitStatus.UnitOverForAssist,
                         UnitStatus.UnitOverNoWrite))).ForEach(r => r.Status = UnitStatus.Unknown);


            //他システムユニット
            if(CurrentBikeTypeDataLink == BikeType.Single)
            {
                // The Single bike type stops here, so its other-system units keep their statuses.
                return;
            }
            // This selects unsupported units whose category is not BT, Other or Unknown.
            var other = UnsupportedConnectingUnitList.Where(r => !(r.UnitSpec.Category.In(
                                                                        UnitCategory.BT,
                                                                        UnitCategory.Other,
                                                                        UnitCategory.Unknown)));
            if (0 < other.Count())
            {
                foreach (var ck in other)
                {
                    // For a category in the caller's list, a unit with no usable name, or an
                    // unknown or unresponsive name, becomes Unknown; otherwise it becomes
                    // NoCompatibility. Either way, over-limit statuses are preserved.
                    if (category.Any(r => r.In(ck.UnitSpec.Category)))
                    {
                        if (ck.Name == string.Empty || ck.Name == null || ck.Name.Contains(UnknownUnit.Spec.ModelNo) || ck.Name == UnresponsiveUnit.Spec.ModelNo)
                        {
                            AllConnectingUnitList.Where(r =>
                                                    r.SerialNo == ck.SerialNo &&
                                                    !(r.Status.In(
                                                        UnitStatus.UnitOver,
                                                        UnitStatus.UnitOverForAssist,
                                                        UnitStatus.UnitOverNoWrite))
                                                        )
                                .ForEach(r => r.Status = UnitStatus.Unknown);
                        }
                        else
                        {
                            AllConnectingUnitList.Where(r =>
                                                    r.SerialNo == ck.SerialNo &&
                                                    !(r.Status.In(
                                                        UnitStatus.UnitOver,
                                                        UnitStatus.UnitOverForAssist,
                                                        UnitStatus.UnitOverNoWrite)
                                                        )
                                ).ForEach(r => r.Status = UnitStatus.NoCompatibility);
                        }
                    }
                    else
                    {
                        // Outside the given categories, the first such unit becomes Unknown only
                        // if no Unknown-category unit took that role earlier. The rest become
                        // UnknownNoWrite, and these writes replace over-limit statuses.
                        if (0 == branchOne)
                        {
                            AllConnectingUnitList.Where(r => r.SerialNo == ck.SerialNo).ForEach(r => r.Status = UnitStatus.Unknown);
                            branchOne++;
                        }
                        else
                        {
                            AllConnectingUnitList.Where(r =>
                                                    r.SerialNo == ck.SerialNo 
                                                    ).ForEach(r => r.Status = UnitStatus.UnknownNoWrite);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 対応していない組み合わせのチェック
        /// </summary>
        /// <param name="isUserAuth">ユーザー権限決められていないとき</param>
        public static void UnitCheckNoCompatibility(bool isUserAuth)
        {
            if(!isUserAuth)
            {
                // Without user authorization, units with either of the two specs tested here
                // become Unknown on any bike type, and the road checks in this chain are skipped.
                AllConnectingUnitList.Where(r => r.UnitSpec == Smrd79AUnit.Spec || r.UnitSpec == Rd7970AUnit.Spec).ForEach(r => r.Status = UnitStatus.Unknown);
            }
            else if (CurrentBikeTypeDataLink == BikeType.Road)
            {
                // On Road, when the master has the first of the two specs, every other Connecting
                // unit becomes NoCompatibility.
                if (Master != null && Master.UnitSpec == Smrd79AUnit.Spec)
                {
                    AllConnectingUnitList.Where(r => r.UnitSpec != Smrd79AUnit.Spec && r.UnitSpec != Rd7970AUnit.Spec && r.Status == UnitStatus.Connecting).ForEach(r => r.Status = UnitStatus.NoCompatibility);
                }
                //BMR+RD-R9050+その他全て = × rev710
                else
                {
                    // Otherwise, the second spec is flagged only when more than one supported unit
                    // exists, so it is left alone when it is the only unit.
                    if (connectingUnits.Count() > 1)
                    {
                        connectingUnits.Where(r => r.UnitSpec == Rd7970AUnit.Spec).ForEach(r => r.Status = UnitStatus.NoCompatibility);
                    }
                }
            }

            if (CurrentBikeTypeDataLink == BikeType.Road)
            {
                // This rule applies only to a BTR2-category master on Road, and only to units
                // still Connecting.
                if (Master != null && Master.UnitSpec.Category == UnitCategory.BTR2)
                {
                    // SM-EW67-A-EはDi2SEISシステムにて推奨接続ではありません
                    connectingUnits.Where(r => r.UnitSpec.ModelNo == "SM-EW67-A-E"
                    && r.Status == UnitStatus.Connecting)
                        .ForEach(r => r.Status = UnitStatus.NoCompatibility);
                }
            }

            // ロードバイクシステム DI2SEIS系MASTER非対応コードチェック
            UnitCheckNoCompatibilityDi2SEIS(Master, connectingUnits, IsOnlyConnectedToOldMasterUnit);

            // E-BIKE系統のチェック
            UnitCheckNoCompatibilityEBIKE(connectingUnits);

            // The drive unit rules run only when battery presence is known to be true, so both an
            // unknown and a false state skip them.
            bool master_Is_du = Master != null && IsBatteryExists && Master.UnitSpec.Category == UnitCategory.DU;

            if (master_Is_du)
            {
                // E6000の場合はE8000系非対応
                bool auto_E6000_Master_Is = Master.UnitSpec.ModelNo == "DU-E6000" &&
                                            connectingUnits.Any(r => r.UnitSpec.ModelNo == "Others" ||
                                                                     r.UnitSpec.ModelNo == "Unknown" ||
                                                                     r.UnitSpec.ModelNo == "BT-E8010" ||
                                                                     r.UnitSpec.ModelNo == "BT-E8020");
                // Each of the three blocks works the same way. If the master has the given model
                // and any listed companion model is supported, the master and every listed
                // companion become NoCompatibility, whatever their current status.
                if (auto_E6000_Master_Is)
                {
                    connectingUnits.Where(r => r.UnitSpec.ModelNo == "DU-E6000" ||
                                               r.UnitSpec.ModelNo == "Others" ||
                                               r.UnitSpec.ModelNo == "Unknown" ||
                                               r.UnitSpec.ModelNo == "BT-E8010" ||
                                               r.UnitSpec.ModelNo == "BT-E8020")
                                        .ForEach(r => r.Status = UnitStatus.NoCompatibility);
                }

                // E8000の場合,BT-E6000系非対応
                bool auto_E8000_Master_Is = Master.UnitSpec.ModelNo == "DU-E8000" &&
                                            connectingUnits.Any(r => r.UnitSpec.ModelNo == "BT-E6000" ||
                                                                     r.UnitSpec.ModelNo == "BT-E6001");
                // The second block uses its own master model and a two-entry companion list.
                if (auto_E8000_Master_Is)
                {
                    connectingUnits.Where(r => r.UnitSpec.ModelNo == "DU-E8000" ||
                                               r.UnitSpec.ModelNo == "BT-E6000" ||
                                               r.UnitSpec.ModelNo == "BT-E6001")
                                        .ForEach(r => r.Status = UnitStatus.NoCompatibility);
                }

                // E8080の場合,BT-E6000系とBT-E8020非対応
                bool auto_E8080_Master_Is = Master.UnitSpec.ModelNo == "DU-E8080" &&
                                            connectingUnits.Any(r => r.UnitSpec.ModelNo == "BT-E6000" ||
                                                                     r.UnitSpec.ModelNo == "BT-E6001" ||
                                                                     r.UnitSpec.ModelNo == "BT-E8020");
                // The third block adds one more companion model to the second block's pair.
                if (auto_E8080_Master_Is)
                {
                    connectingUnits.Where(r => r.UnitSpec.ModelNo == "DU-E8080" ||
                                               r.UnitSpec.ModelNo == "BT-E6000" ||
                                               r.UnitSpec.ModelNo == "BT-E6001" ||
                                               r.UnitSpec.ModelNo == "BT-E8020")
                                        .ForEach(r => r.Status = UnitStatus.NoCompatibility);
                }

            }
        }

        /// <summary>
        /// プリセットのチェック
        /// </summary>
        /// <param name="units">ユニット</param>
        /// <returns>すべてのユニットが接続中か</returns>
        public static bool UnitCheckNoCompatibilityPreset(IEnumerable<Unit> units)
        {
            // ロードバイク
            UnitCheckNoCompatibilityDi2SEIS(units.FirstOrDefault(u => u.UnitSpec.Category.In(UnitCategory.BMR, UnitCategory.BTR2)), units,
                                            units.Any(r => r.UnitSpec == SmEw67AEUnit.Spec || r.UnitSpec == ScS705Unit.Spec));

            // E-BIKE系統のチェック
            UnitCheckNoCompatibilityEBIKE(units);

            // This is true only when every passed unit is still Connecting after both checks. An
            // empty sequence gives 0 == 0, so true.
            return units.Count() == units.Count(u => u.Status == UnitStatus.Connecting);
        }

        /// <summary>
        /// ロードバイクのDi2-SEISチェック
        /// </summary>
        /// <param name="master"></param>
        /// <param name="units"></param>
        /// <param name="isOldMasterUnit"></param>
        private static void UnitCheckNoCompatibilityDi2SEIS(Unit master, IEnumerable<Unit> units, bool isOldMasterUnit)
        {
            // Only bike types rejected by IsSupportedSystemOne are checked.
            if (!BikeTypeExtension.IsSupportedSystemOne(CurrentBikeTypeDataLink))
            {
                if (master == null)
                {
                    // Without a master, the old-generation specs and wireless-chip units are
                    // flagged together, and only when both kinds are present and Connecting.
                    if (isOldMasterUnit && units.Any(r => r is MultipleFirmwareWirelessChipUnit))
                    {
                        units.Where(r => (r.UnitSpec == SmEw67AEUnit.Spec || r.UnitSpec == ScS705Unit.Spec || r is MultipleFirmwareWirelessChipUnit) && r.Status == UnitStatus.Connecting)
                             .ForEach(r => r.Status = UnitStatus.NoCompatibilityDi2SEISsystem);
                    }
                    return;
                }

                // The switch is on the unit's Name rather than its spec. Masters with other names
                // flag nothing.
                switch (master.Name)
                {
                    case "SM-BMR1":
                    case "SM-BMR2":
                    case "SM-BTR1":
                    case "SM-BTR2":
                        // リニア2非対応マスターと、無線チップ搭載ユニットを併用しているか。
                        units.Where(r => r is MultipleFirmwareWirelessChipUnit && r.Status == UnitStatus.Connecting)
                             .ForEach(r => r.Status = UnitStatus.NoCompatibilityDi2SEISsystem);
                        break;
                    case "BM-DN100":
                    case "BT-DN110":
                        // 無線対応マスターと、旧コードを併用しているか。
                        units.Where(r => (r.UnitSpec == SmEw67AEUnit.Spec || r.UnitSpec == ScS705Unit.Spec) && r.Status == UnitStatus.Connecting)
                             .ForEach(r => r.Status = UnitStatus.NoCompatibilityDi2SEISsystem);
                        break;
                }


            }
        }

        /// <summary>
        /// ユニットの組み合わせチェック
        /// </summary>
        /// <param name="units">ユニットリスト</param>
        private static void UnitCheckNoCompatibilityEBIKE(IEnumerable<Unit> units)
        {
            // ユニット接続状態チェック
            if (CurrentBikeTypeDataLink.In(BikeType.CityTrekking))
            {
                // For CityTrekking, any unit from UnSupportLumpShiftUnits, or one matching the
                // model of the ScE6000Unit spec, makes every Connecting RD unit NoCompatibility.
                if (units.Any(r => Torvofen.EtubeData.Constants.Units.MasterGroups.UnSupportLumpShiftUnits.Contains(r.UnitSpec.ModelNo)) ||
                    units.Any(r => r.UnitSpec.ModelNo == ScE6000Unit.Spec.ModelNo))
                {
                    units.Where(r => r.UnitSpec.Category == UnitCategory.RD && r.Status == UnitStatus.Connecting)
                         .ForEach(r => r.Status = UnitStatus.NoCompatibility);
                }

                // RD接続時は非対応のスイッチをチェック
                if (units.Any(u => u.UnitSpec.Category == UnitCategory.RD))
                {
                    // The switch check needs an RD unit of any status, and flags only the two
                    // named switch models while they are Connecting.
                    units.Where(r => r.Status == UnitStatus.Connecting)
                         .Where(r => r.UnitSpec.ModelNo == "SW-M9050-L for Shift" ||
                                     r.UnitSpec.ModelNo == "SW-M9050-L for Assist")
                         .ForEach(r => r.Status = UnitStatus.NoCompatibility);

                }
            }
            else if (CurrentBikeTypeDataLink.In(BikeType.OtherEBike))
            {
                // OtherEBike applies the same pattern with its own trigger model and switch pair.
                // Other bike types are not checked here.
                if (units.Any(r => r.UnitSpec.ModelNo == EwEx020Unit.Spec.ModelNo))
                {
                    units.Where(r => r.UnitSpec.Category == UnitCategory.RD && r.Status == UnitStatus.Connecting)
                        .ForEach(r => r.Status = UnitStatus.NoCompatibility);
                }

                // RD接続時は非対応のスイッチをチェック
                if (units.Any(u => u.UnitSpec.Category == UnitCategory.RD))
                {
                    units.Where(r => r.Status == UnitStatus.Connecting)
                         .Where(r => r.UnitSpec.ModelNo == "SW-M9050-L for Shift" ||
                                     r.UnitSpec.ModelNo == "SW-E8000-L for Shift")
                         .ForEach(r => r.Status = UnitStatus.NoCompatibility);

                }
            }
        }


        /// <summary>
        /// 認識された可能性のあるマスターユニットの一覧を取得します。
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<UnitSpec> UnitListMaster()
        {
            var requireUnits = new List<UnitSpec>();
            // The candidate masters are drive units for CityTrekking and EMTB, adapters for
            // OtherEBike, and BMR or BTR2 specs for the rest, excluding one spec.
            switch (CurrentBikeTypeDataLink)
            {
                case BikeType.CityTrekking:
                case BikeType.EMTB:
                    requireUnits = datalink.CurrentBikeType.SupportedUnits
                        .Where(r => r.Category.In(
                        UnitCategory.DU))
                        .ToList();
                    break;
                case BikeType.OtherEBike:
                    requireUnits = datalink.CurrentBikeType.SupportedUnits
                        .Where(r => r.Category.In(
                        UnitCategory.Di2Adapter))
                        .ToList();
                    break;
                default:
                    requireUnits = datalink.CurrentBikeType.SupportedUnits
                        .Where(r => (r.Category.In(
                                    UnitCategory.BMR,
                                    UnitCategory.BTR2)
                                    && r.ModelNo != Smrd79AUnit.Spec.ModelNo)
                        ).ToList();

                    if (connectingUnits.Any(r => r is MultipleFirmwareWirelessChipUnit) ||
                        IsOnlyConnectedToOldMasterUnit)
                    {
                        // If an old-generation unit is present, only specs whose IsBleConnection
                        // is false remain. If only wireless-chip units are present, only specs
                        // whose IsBleConnection is true remain.
                        requireUnits = requireUnits.Where(r => r.IsBleConnection == !IsOnlyConnectedToOldMasterUnit).ToList();
                    }
                    break;
            }
            return requireUnits;
        }

        /// <summary>
        /// 接続されているのに検出されなかった必須ユニットがあったら
        /// BMRとそれ以外のユニットがどれかを推測し、仮のユニットを作る。
        /// </summary>
        public static IEnumerable<UnitSpec> UnitListNotDetected()
        {
            if (CurrentBikeTypeDataLink == BikeType.Single ||
                connectingUnits.Any(r => r.UnitSpec == Rd7970AUnit.Spec))
            {
                // Single bikes, and lists holding the spec tested here, get no guess at all, shown
                // by a null result.
                return null;
            }

            IEnumerable<UnitSpec> result = null;

            // 必須ユニットのリストを取得する
            var requireUnits = new List<UnitSpec>();
            UnitSpec usm = null;

            // Placeholders are rebuilt on every call, so repeated calls do not pile them up.
            notDetectedUnits.Clear();

            if (Master != null)
            {
                usm = Master.UnitSpec;
            }
            else
            {
                // With no master known, a candidate is chosen. IsSupportedSystemOne takes the
                // first candidate; otherwise it is the first BMR with bootloader generation at
                // least 3, or simply the first BMR when an old-generation unit is connected.
                requireUnits.AddRange(UnitListMaster());

                usm =
                   BikeTypeExtension.IsSupportedSystemOne(CurrentBikeTypeDataLink) ? requireUnits.FirstOrDefault() : (
                   !IsOnlyConnectedToOldMasterUnit ?
                   // ブートローダー世代3以上のBMR
                   requireUnits.Where(r =>
                       r.Category.In(UnitCategory.BMR) &&
                       r.MinimumBootloaderGenerationNo >= 3).FirstOrDefault() :
                   // 旧マスターユニット接続時はBMR
                   requireUnits.Where(r => r.Category.In(UnitCategory.BMR)).FirstOrDefault());

                // The guessed master gets a placeholder with slot 0, so it appears in
                // AllConnectingUnitList.
                var unit = Unit.From(0, usm.ModelNo);
                unit.Status = UnitStatus.NotDetected;
                notDetectedUnits.Add(unit);
            }

            // A null essential list removes every placeholder, including the master one, and the
            // method returns null.
            result = UnitUtil.GetEssentialUnits(BikeTypeExtension.GetSupportedGenre(CurrentBikeTypeDataLink), usm);
            if (result == null)
            {
                notDetectedUnits.Clear();
                return null;
            }

            // 不足検出が必要かどうかを調べる
            Action<IEnumerable<UnitSpec>> CheckMissUnit = (IEnumerable<UnitSpec> reqlist) =>
            {
                // One placeholder is made per category except EW, using the first spec of that
                // category. For example, {FD a, RD b, RD c, EW d} yields placeholders for a and b.
                var others = reqlist.Select(u => u.Category).Distinct().Where(u => u != UnitCategory.EW);
                foreach (var c in others)
                {
                    var us = reqlist.First(u => u.Category == c);
                    var unit = Unit.From(0, us.ModelNo);
                    unit.Status = UnitStatus.NotDetected;
                    notDetectedUnits.Add(unit);
                }
            };
            // 必須ユニットの存在確認
            bool undetectedUnistCount = result.Intersect(connectingUnits.Select(u => u.UnitSpec)).Any();
            // Placeholders are added only when no essential spec matches any connected unit's
            // spec. In that case every essential spec also joins the returned list.
            if (!undetectedUnistCount)
            {
                CheckMissUnit(result);
                requireUnits = requireUnits.Concat(result).ToList();
            }

            // This block runs when the list holds nothing but BMR or BTR2 specs, including when it
            // is empty.
            if (!requireUnits.Any(u => !u.Category.In(
                UnitCategory.BMR, 
                UnitCategory.BTR2)))
            {
                // notDetectedUnits.First is the master placeholder added above, since the list was
                // cleared at the start.
                if (Master == null)
                    notDetectedUnits.First().LoadMasterFunc(false);

                // When FD or RD is connected without any EW or SC, the essential EW and SC specs
                // are added.
                if (IsAnyUnitCategoryConnected(UnitCategory.FD, UnitCategory.RD) &&
                    !IsAnyUnitCategoryConnected(UnitCategory.EW, UnitCategory.SC))
                {
                    requireUnits = requireUnits.Concat(result.Where(u => u.Category.In(UnitCategory.EW, UnitCategory.SC))).ToList();
                }

                if (requireUnits.Any(u => !u.Category.In(UnitCategory.BMR, UnitCategory.BTR2)))
                {
                    CheckMissUnit(requireUnits);
                }
            }

            // For bike types rejected by IsSupportedSystemOne, specs that do not combine with the
            // connected master family are removed. List.Remove drops only the first equal entry.
            if (!BikeTypeExtension.IsSupportedSystemOne(CurrentBikeTypeDataLink))
            {
                if (requireUnits.Count > 0)
                {
                    //「SM-BMR1」「SM-BMR2」「SM-BTR2」の場合は,SC-M9051,SC-MT800非対応
                    if (connectingUnits.Any(r => r.UnitSpec == SmBmr1Unit.Spec ||
                                                 r.UnitSpec == SmBmr2Unit.Spec ||
                                                 r.UnitSpec == SmBtr2Unit.Spec))
                    {
                        requireUnits.Remove(ScM9051Unit.Spec);
                        requireUnits.Remove(ScMt800Unit.Spec);
                    }

                    //「BM-DN100」「BT-DN110」、無線チップ搭載ユニットの場合は,SM-EW67-A-E系,SC-S705系非対応
                    if (connectingUnits.Any(r => r.UnitSpec == BmDn100Unit.Spec ||
                                                 r.UnitSpec == BtDn110Unit.Spec ||
                                                 r is MultipleFirmwareWirelessChipUnit))
                    {
                        if (requireUnits.Any(u => u.ModelNo.Contains(SmEw67AEUnit.Spec.ModelNo)))
                        {
                            requireUnits.Remove(SmEw67AEUnit.Spec);
                        }

                        if (requireUnits.Any(u => u.ModelNo.Contains(ScS705Unit.Spec.ModelNo)))
                        {
                            requireUnits.Remove(ScS705Unit.Spec);
                        }
                    }
                }
            }

            // The list can mix master candidates with essential specs, and may be empty but not
            // null on this path.
            return requireUnits;
        }

        /// <summary>
        /// バッテリーチェック
        /// </summary>
        public static void UnitBatteryCheck()
        {
            // A BT or Other unit in any list means a battery is already listed, and the method
            // does nothing.
            if(AllConnectingUnitList.Any(r=>r.UnitSpec.Category.In(UnitCategory.BT, UnitCategory.Other)))
            {
            }
            else
            {
                if(Master == null)
                {
                    return;
                }

                // With a battery known, the listed drive unit type moves its battery into the
                // supported list as Connecting on the master's slot. Without a battery object, an
                // Unknown placeholder from the BtE6000Unit spec is put in the unsupported list for
                // display.
                if(IsBatteryExists)
                {
                    if(Master.UnitSpec.Category == UnitCategory.DU)
                    {
                        DuE6000Unit du = Master as DuE6000Unit;
                        if(du != null && du.BatteryUnit != null)
                        {
                            du.BatteryUnit.Status = UnitStatus.Connecting;
                            du.BatteryUnit.SlotNo = Master.SlotNo;
                            connectingUnits.Add(du.BatteryUnit);
                        }

                        //認識できないユニットに表示するためUnsupportedConnectingUnitsに追加
                        if(du != null && du.BatteryUnit == null)
                        {
                            Unit u = Unit.From(0, BtE6000Unit.Spec.ModelNo);
                            u.Status = UnitStatus.Unknown;
                            unsupportedConnectingUnits.Add(u);

                        }
                    }

                    // An adapter master's system unit is appended on the master's slot.
                    if(Master.UnitSpec.Category == UnitCategory.Di2Adapter)
                    {
                        Di2AdapterFunctionalUnit adapter = Master as Di2AdapterFunctionalUnit;
                        if(adapter != null && adapter.SystemUnit != null)
                        {
                            adapter.SystemUnit.SlotNo = Master.SlotNo;
                            connectingUnits.Add(adapter.SystemUnit);
                        }
                    }

                }
                else
                {
                    // With battery presence not confirmed, an adapter's system unit is added only
                    // when no Other unit exists and its recognized status is not NotConnecting.
                    // The IsBatteryExists setter then marks the battery present and logs.
                    if(Master != null && Master.UnitSpec.Category == UnitCategory.Di2Adapter)
                    {
                        //Othersが接続されている場合は、システムユニットを追加しない。
                        if(!AllConnectingUnitList.Any(r=>r.UnitSpec.Category == UnitCategory.Other))
                        {
                            Di2AdapterFunctionalUnit adapter = Master as Di2AdapterFunctionalUnit;
                            if(adapter != null && adapter.SystemUnit != null && adapter.SystemStatusOnRecognized != UnitStatus.NotConnecting)
                            {
                                adapter.SystemUnit.SlotNo = Master.SlotNo;
                                connectingUnits.Add(adapter.SystemUnit);
                                IsBatteryExists = true;
                            }
                        }

                    }
                }
            }            
        }

        // offline
        public static void UnitListAddBattery(Unit ut)
        {
            // A null argument is ignored. The unit is appended without the lock and without
            // raising UnitListUpdated.
            if (ut != null) connectingUnits.Add(ut);
        }

        /// <summary>
        /// 通信対象となる製品ユニットの一覧を取得します。
        /// </summary>
        public static IEnumerable<UnitSpec> GetAllUnits()
        {
            // ToList returns a separate list of the current bike type's supported specs.
            return datalink.CurrentBikeType.SupportedUnits.ToList();
        }

        /// <summary>
        /// ユニットジャンル取得してユニットに設定
        /// </summary>
        /// <param name="units">ユニット</param>
        public static void UnitSetGenre(IEnumerable<Unit> units)
        {
            // A null argument means every listed unit is used. Units whose model contains the
            // unknown model number are skipped in both cases.
            var unitsNew = units==null? 
                AllConnectingUnitList.Where(r => !r.UnitSpec.ModelNo.Contains(UnknownUnit.Spec.ModelNo)) : 
                units.Where(r => !r.UnitSpec.ModelNo.Contains(UnknownUnit.Spec.ModelNo));
            
            foreach (var u in unitsNew)
            {
                // すでにUnitGenreが確定しているユニットはスキップ
                if (u.Genre != Genre.Invalid)
                    continue;

                // Every unit sharing this spec has its defined genre loaded in one pass.
                var subList = unitsNew.Where(r => r.UnitSpec == u.UnitSpec);
                if (subList.Any())
                {
                    unitsNew.Where(r => r.UnitSpec == u.UnitSpec).ForEach(r => r.LoadDefinedGenre());
                }
            }
        }

        public static void ClearNotDetectedUnits()
        {
            // Only placeholders are removed, without the lock or an event.
            notDetectedUnits.Clear();
        }

        public static void SetMasterUnit()
        {
            SetMasterUnit(true);
        }

        public static void SetMasterUnit(bool isSet)
        {
            if (isSet)
            {
                // The master becomes the first unit in combined list order with one of the four
                // categories. Unlike UpdateConnectedUnitList, this can pick an unsupported unit or
                // a placeholder.
                masterUnit = UnitManager.AllConnectingUnitList.FirstOrDefault(r => r.UnitSpec.Category.In(
                    UnitCategory.BMR,
                    UnitCategory.BTR2,
                    UnitCategory.Di2Adapter,
                    UnitCategory.DU
                    ));
            }
            else
            {
                masterUnit = null;
            }
        }

        /// <summary>
        /// DUのバッテリーユニットを認識できないユニットから接続中ユニットへ移動
        /// </summary>
        public static void BatteryMovement()
        {
            // When the master is the drive unit type and its battery sits in the unsupported list,
            // the battery moves to the supported list as Connecting on the master's slot.
            var unknownUnits = UnsupportedConnectingUnitList;
            DuE6000Unit du = Master as DuE6000Unit;
            if (du != null && unknownUnits != null && unknownUnits.Contains(du.BatteryUnit))
            {
                unsupportedConnectingUnits.Remove(du.BatteryUnit);
                if (du.BatteryUnit != null)
                {
                    du.BatteryUnit.Status = UnitStatus.Connecting;
                    du.BatteryUnit.SlotNo = Master.SlotNo;
                    connectingUnits.Add(du.BatteryUnit);
                }
            }
        }
        #endregion
    }
}
