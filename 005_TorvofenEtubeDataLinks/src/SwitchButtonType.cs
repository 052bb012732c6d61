namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ボタンタイプ
    /// </summary>
    public enum SwitchButtonType
    {

        /// <summary>先頭ダミー</summary>
        Dummy = 0,
        /// <summary>シフトアップ右スイッチ</summary>
        X = 1,
        /// <summary>シフトダウン右スイッチ</summary>
        Y = 2,
        /// <summary>シフトダウン左スイッチ</summary>
        Z = 3,
        /// <summary>シフトアップ左スイッチ</summary>
        X1 = 4,
        /// <summary>アシストアップ左スイッチ</summary>
        X2 = 5,
        /// <summary>アシストダウン右スイッチ</summary>
        Y1 = 6,
        /// <summary>SC右スイッチ</summary>
        Y2 = 7,
        /// <summary>SC左スイッチ</summary>
        A = 8,

        /// <summary>アジャスト右スイッチ</summary>
        Sprinter = 9,
        /// <summary>アジャスト左スイッチ</summary>
        Sc = 10,
        /// <summary>シフトアップ右スイッチ</summary>
        Adjust = 11,

        /// <summary>パワースイッチ</summary>
        Power = 12,
        /// <summary>ランプスイッチ</summary>
        Lamp = 13,
        /// <summary>シフトダウン左スイッチ</summary>
        DisplaySwitching = 14,

        /// <summary>末尾ダミー</summary>
        Dummy1 = 15,
        /// <summary>先頭ダミー</summary>
        Dummy2 = 16,

        /// <summary>機能設定の種類(スイッチの型ごとの割り当て)</summary>
        ButtonType_Non = 17,
        ButtonType_2234 = 18,
        ButtonType_6699 = 19,
        ButtonType_6600 = 20,
        ButtonType_0709 = 21,
        ButtonType_1211 = 22,
        ButtonType_0910 = 23,
        ButtonType_0911 = 24,

        /// <summary>Dummy の別名(ボタンに結び付かないガイド画像)</summary>
        None = Dummy,

        /// <summary>X, Y, Z, A, スプリンター, アジャストの別名</summary>
        LeftX = X,
        LeftY = Y,
        LeftZ = Z,
        Setting = A,
        Sprint = Sprinter,
        GearMotor = Adjust,

        /// <summary>X1, X2, Y1, Y2 の別名</summary>
        Shift2Up = X1,
        Shift3Up = X2,
        Shift2Down = Y1,
        Shift3Down = Y2,
    }
}
