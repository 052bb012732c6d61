namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// デバイスの状態を定義する列挙型
    /// </summary>
    public enum UnitStatus
    {
        /// <summary>状態不明</summary>
        Unknown = 0,

        /// <summary>書込禁止不明</summary>
        UnknownNoWrite = 1,

        /// <summary>不明シリーズ</summary>
        UnknownSeries = 2,

        /// <summary>ｷｬﾝｾﾙ直後の再接続状態</summary>
        /// <remarks>
        /// 再接続が完了したら通常の状態に戻す
        /// </remarks>
        Init = 3,

        /// <summary>未接続</summary>
        NotConnecting = 4,

        /// <summary>接続中</summary>
        Connecting = 5,

        /// <summary>プリセット書込中</summary>
        PresetRun = 6,

        /// <summary>処理中</summary>
        Processing = 7,

        /// <summary>エラー状態</summary>
        /// <remarks>
        /// 認識時のエラーも含む
        /// </remarks>
        Error = 8,

        /// <summary>選択状態</summary>
        Select = 9,

        /// <summary>通常/認識状態</summary>
        Normal = 10,

        /// <summary>処理しなかった</summary>
        Skip = 11,

        /// <summary>断線の疑いがある</summary>
        MaybeBroken = 12,

        /// <summary>未対応機種のファームバージョン</summary>
        UnsupportedVersion = 13,

        /// <summary>書込禁止(N/W)</summary>
        UnitOver = 14,

        /// <summary>書込禁止(PW)</summary>
        UnitOverForAssist = 15,

        /// <summary>書込慎重</summary>
        UnitOverNoWrite = 16,

        /// <summary>未検出</summary>
        NotDetected = 17,

        /// <summary>適合性なし</summary>
        NoCompatibility = 18,

        /// <summary>完成車システム一部不適合</summary>
        NoCompatibilityDi2SEISsystem = 19,

        /// <summary>ブートエラー(未ペアリング)</summary>
        BootError = 20,

        /// <summary>Hidden from the bike view: an assist unit that does not match the system</summary>
        AssistUnitNotMatched = 21,

        /// <summary>Hidden from the bike view: an unknown-model duplicate of a unit already drawn</summary>
        ConnectOnlyShiftDrive = 22,

        /// <summary>Reset required</summary>
        RESET_REQUIRE = 23,

        /// <summary>Completed</summary>
        Compelete = 24,

        /// <summary>Carried out</summary>
        CarriedOut = 25,

        /// <summary>Not connected, with an error</summary>
        not_connected_err = 26,

        /// <summary>Connected, before the unit configuration is defined</summary>
        connected_static_not_defined = 27,

        /// <summary>Processing, no user operation</summary>
        processing_err = 28,

        /// <summary>Choice crossed out, user operation allowed</summary>
        cross_normal = 29,

        /// <summary>Choice crossed out, no user operation</summary>
        cross_err = 30,

        /// <summary>Connected, before the unit configuration is defined, with a read error</summary>
        connected_static_err_not_defined = 31,
    }
}
