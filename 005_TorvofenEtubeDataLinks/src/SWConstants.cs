namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// センサー系の定数クラス。<para></para>
    /// </summary>
    public static class SWConstants
    {
        /// <summary>
        /// 各種周期。<br></br>
        /// 単位はすべて msec。
        /// </summary>
        public static class Period
        {
            /// <summary>押し続けている状態の通知周期</summary>
            public const int Continue = 100;
        }

        /// <summary>
        /// 各種待機時間。<br></br>
        /// 単位はすべて msec。
        /// </summary>
        public static class Timeout
        {
            /// <summary>変速機押しっぱなし時点から最短プレスまでを待つ時間、15秒</summary>
            public const int WaitingSwitchPress      = 15000;
            /// <summary>長押し時点から、2段目を待ち続ける時間、3秒</summary>
            public const int WaitingSwitchContinue   = 3000;
            /// <summary>変速機を押しっぱなしの場合における、リリースイベント待ち時間、15秒</summary>
            public const int WaitingSwitchRelease    = 15000;
        }

        /// <summary>
        /// 変速機のスイッチ状態。<para></para>
        /// SWが押されているかどうかの状態を示す。
        /// </summary>
        public enum SwitchType : byte
        {
            /// <summary>変速機が押された瞬間</summary>
            Press      = 0x00,
            /// <summary>変速機を押し続けている状態</summary>
            Continue   = 0x20,
            /// <summary>変速機が押されて離した瞬間</summary>
            Release    = 0x10,
            /// <summary>短押し</summary>
            Short      = 0x30,
            /// <summary>長押し</summary>
            Long       = 0x40,
            /// <summary>長押し後の2段目</summary>
            Long_2nd   = 0x50,
            /// <summary>未知のモード</summary>
            Unknown    = 0xff,
        }

        /// <summary>
        /// スイッチ番号。<para></para>
        /// ハードウェアに割り振られた値、合致しています。
        /// </summary>
        public enum SwitchNo : byte
        {
            /// <summary>パワースイッチ ball</summary>
            Power           = 0x00,
            /// <summary>ランプスイッチ</summary>
            Lamp            = 0x01,
            /// <summary>シフトアップ右スイッチ</summary>
            ShiftUpRight    = 0x04,
            /// <summary>シフトダウン左スイッチ bal2</summary>
            ShiftDownLeft   = 0x03,
            /// <summary>シフトアップ左スイッチ bal1</summary>
            ShiftUpLeft     = 0x02,
            /// <summary>シフトダウン右スイッチ</summary>
            ShiftDownRight  = 0x05,
            /// <summary>アシストアップ左スイッチ 長押し ave</summary>
            AssistUpLeft    = 0x06,
            /// <summary>アシストダウン右スイッチ 長押し</summary>
            AssistDownRight = 0x07,
            /// <summary>SCスイッチ</summary>
            SCSwitch        = 0x08,
            /// <summary>Adjustスイッチ</summary>
            ADJSwitch       = 0x09,
            /// <summary>未知のスイッチ</summary>
            Unknown         = 0xf0,
        };
    }
}
