/*
 * Describes a BT-E6001 battery unit as a fixed UnitSpec marked as a dummy. The static constructor
 * builds the spec once, and both the instance constructor and the static Spec property hand out
 * that same spec. The spec carries three unit log definitions from BTUnitLogHelper. Battery
 * firmware version reads are passed straight through to the base Unit.
 */
namespace Torvofen.EtubeDataLinks
{
    using System.Collections.Generic;
    using Commons;
    using Torvofen.EtubeCommons;

    /// <summary>
    /// BT-E6001とバッテリー接続時のユニットの仮想クラスです。
    /// </summary>
    public class BtE6001Unit : Unit
    {
        /// <summary>
        /// BT-E6001のユニット仕様情報。
        /// </summary>
        private static UnitSpec btSpec;

        /// <summary>
        /// 静的メンバの初期化を行います。
        /// </summary>
        static BtE6001Unit()
        {
            // Unit number 255 here equals the 0xff that the instance constructor passes to the
            // base class.
            btSpec = new UnitSpec()
                     {
                         Category = UnitCategory.BT,
                         SeriesNo = (byte)10,
                         UnitNo = (byte)255,
                         ModelNo = "BT-E6001",
                         IsDummy = true,
                     };

            // The log definitions are attached to the finished spec, so they are part of it before
            // any instance or Spec reader can see it.
            btSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
                                        {
                                            BTUnitLogHelper.CreateUnitLogDefinitionItemBte6001("CycleCount"),
                                            BTUnitLogHelper.CreateUnitLogDefinitionItemBte6001("RemainingCapacity"),
                                            BTUnitLogHelper.CreateUnitLogDefinitionItemBte6001("FullChargeCapacity"),
                                        };
        } // BtE6001Unit ()

        /// <summary>
        /// <see cref="BtE6001Unit"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        public BtE6001Unit()
            : base(0xff)
        {
            // C# runs the static constructor before the first instance is created, so this field
            // always receives the completed spec, log definitions included.
            this.spec = BtE6001Unit.btSpec;
        }

        /// <summary>
        /// ユニットの仕様情報を取得します。
        /// </summary>
        public static UnitSpec Spec
        {
            get
            {
                return BtE6001Unit.btSpec;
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
            // Qualifying the call with Unit makes it reach the base method. An unqualified call
            // would bind to this method and recurse without end.
            var result = Unit.GetBatteryVersion(slotNo, out version);
            return result;
        }
    } // BtE6001Unit
} // Torvofen.EtubeDataLinks
