namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニットのメモリデータ（ログ）の番号の定義
    /// </summary>
    public static class LoggingData
    {
        /// <summary>
        /// DU経由で読むバッテリーのデータ
        /// </summary>
        public enum BtBattery : byte
        {
            /// <summary>ターゲット番号（DU経由でバッテリーを読む）</summary>
            DriveUnitNo = 0x01,
            /// <summary>バッテリーのシリーズ番号</summary>
            UnitInfoSeriesNo = 0x0C,
            /// <summary>バッテリーのユニット番号（スロット番号の代わりにも使う）</summary>
            UnitInfoUnitNo = 0xFE,
            /// <summary>ProtectionLog の先頭の番号</summary>
            ProtectionLogStart = 0x40,
            /// <summary>ProtectionLog の最後の番号</summary>
            ProtectionLogEnd = 0x49,
        }

        /// <summary>
        /// DU経由で読むバッテリーのファームウェアバージョン
        /// </summary>
        public enum BtBatteryFirmVersion : byte
        {
            /// <summary>ターゲット番号（DU経由でバッテリーを読む）</summary>
            DriveUnitNo = 0x01,
            /// <summary>ROM上のバージョンのログ番号</summary>
            LogNoOfRom = 0x03,
            /// <summary>データの長さ</summary>
            MemoryLength = 0x02,
        }

        /// <summary>
        /// サスペンションの操作回数のログ番号
        /// </summary>
        public enum SuspensionOperationCount : byte
        {
            /// <summary>CLIMB</summary>
            ClimbLogNumber = 0x01,
            /// <summary>DESCEND</summary>
            DescendLogNumber = 0x02,
            /// <summary>TRAIL</summary>
            TrailLogNumber = 0x03,
        }
    }
}
