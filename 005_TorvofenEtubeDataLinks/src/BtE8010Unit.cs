/*
 * Describes a BT-E8010 battery unit as a fixed dummy UnitSpec, built once in the static
 * constructor and returned by the instance constructor and the static Spec property. It differs
 * from the BT-E6001 description only in series number 18 and the BLE connection flag. It builds
 * its three log definitions with the same BT-E6001 helper.
 */
namespace Torvofen.EtubeDataLinks
{
    using System.Collections.Generic;
    using Commons;
    using Torvofen.EtubeCommons;

    /// <summary>
    /// BT-E8010とバッテリー接続時のユニットの仮想クラスです。
    /// </summary>
    public class BtE8010Unit : Unit
    {
        /// <summary>
        /// BT-E8010のユニット仕様情報。
        /// </summary>
        private static UnitSpec btSpec;

        /// <summary>
        /// 静的メンバの初期化を行います。
        /// </summary>
        static BtE8010Unit()
        {
            btSpec = new UnitSpec()
                     {
                         Category = UnitCategory.BT,
                         SeriesNo = (byte)18,
                         UnitNo = (byte)255,
                         ModelNo = "BT-E8010",
                         IsDummy = true,
                         IsBleConnection = true,
                     };

            // These items come from the BT-E6001 helper, so this model logs the same three keys
            // through the same reading code as BT-E6001.
            btSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
                                        {
                                            BTUnitLogHelper.CreateUnitLogDefinitionItemBte6001("CycleCount"),
                                            BTUnitLogHelper.CreateUnitLogDefinitionItemBte6001("RemainingCapacity"),
                                            BTUnitLogHelper.CreateUnitLogDefinitionItemBte6001("FullChargeCapacity"),
                                        };
        } // BtE8010Unit ()

        /// <summary>
        /// <see cref="BtE8010Unit"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        public BtE8010Unit()
            : base(0xff)
        {
            // The static constructor is guaranteed to have run before this line, so the field
            // never receives an unfilled spec.
            this.spec = BtE8010Unit.btSpec;
        }

        /// <summary>
        /// ユニットの仕様情報を取得します。
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                return BtE8010Unit.btSpec;
            }
        }

        /// <summary>
        /// バッテリーのファームウェアバージョンを取得します。
        /// </summary>
        /// <param name="slotNo">スロット番号</param>
        /// <param name="version">ファームバージョン</param>
        /// <returns>成功:true</returns>
        public static bool GetBatteryVersion(byte slotNo, out FirmwareVersion version)
        {
            // The Unit qualifier stops this static method from calling itself. The result and the
            // version come back unchanged from the base.
            var result = Unit.GetBatteryVersion(slotNo, out version);
            return result;
        }
    } // BtE8010Unit
} // Torvofen.EtubeDataLinks
