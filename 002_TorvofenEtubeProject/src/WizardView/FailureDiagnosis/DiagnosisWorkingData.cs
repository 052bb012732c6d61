/*
 * Builds the unit list used by diagnosis screens from the unit manager and passes it to the bike
 * window. When a battery exists, the master is in the DU category and no connected unit is in the
 * BT category, the master's battery unit is registered through the manager. Connected units whose
 * model is "Others" or "Unknown" are then dropped, and the rest are cached in UnitList. Initialize
 * must run before UnitList is read; until then it is null.
 */
using System.Collections.Generic;
using System.Linq;

using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis
{
    /// <summary>
    /// ユニタリ診断時のオブジェクト作業領域を提供します。
    /// </summary>
    public static class DiagnosisWorkingData
    {
        /// <summary>
        /// ユニット一覧
        /// </summary>
        public static IEnumerable<Unit> UnitList { get; private set; }

        /// <summary>
        /// 診断画面で利用する作業用領域の内容を初期化します。
        /// </summary>
        public static void Initialize()
        {
            IEnumerable<Unit> connectedUnitList = UnitManager.ConnectedUnitList;
            IEnumerable<Unit> notDetectedUnitList = UnitManager.NotDetectedUnitList;

            // バッテリの場合はバッテリ情報を追加する.
            if (UnitManager.IsBatteryExists
                    && UnitManager.Master != null
                    && UnitManager.Master.UnitSpec.Category == UnitCategory.DU)
            {
                if (!connectedUnitList.Where(r => r.UnitSpec.Category == UnitCategory.BT).Any())
                {
                    // Battery
                    // ※ Unitならびのため、後段とのバランスを考えてUnit化しリストに戻す.
                    DuE6000Unit du = UnitManager.Master as DuE6000Unit;
                    Unit batteryUnit = du.BatteryUnit;

                    // The battery takes the master's slot number and NotDetected status before it
                    // is handed to the manager.
                    batteryUnit.SlotNo = du.SlotNo;
                    batteryUnit.Status = UnitStatus.NotDetected;
                    UnitManager.UnitListAddBattery(batteryUnit);
                }
            }

            // 不明ユニットは除外する.
            connectedUnitList = UnitManager.ConnectedUnitList.Where(r => (r.UnitSpec.ModelNo != "Others" && r.UnitSpec.ModelNo != "Unknown"));

            // ToArray takes a snapshot, so later changes to the manager's list do not change
            // UnitList.
            UnitList = connectedUnitList.ToArray();

            // 診断対象及び、ユニットに変更があるため、通知しておく
            if (MainFormManager.MainForm.BikeWindow != null)
            {
                // The window receives the filtered units followed by the not-detected list read at
                // the start of the method.
                MainFormManager.MainForm.BikeWindow.UpdateUnitList(UnitList.Concat(notDetectedUnitList));
            }

        }
    }
}
