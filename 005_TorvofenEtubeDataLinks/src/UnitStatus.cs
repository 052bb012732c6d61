/*
 * Lists the states a unit can be in during connection, processing, diagnosis and selection
 * display, each with its own explicit number from 0 to 54 and no gaps. The names after CarriedOut
 * add no numbers: each is an alias equal to one earlier member, so any comparison of statuses
 * treats an alias and its target as the same value.
 */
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

        /// <summary>アシストユニット不一致(表示しない)</summary>
        AssistUnitNotMatched = 21,

        /// <summary>型番不明の重複ユニット(表示しない)</summary>
        ConnectOnlyShiftDrive = 22,

        /// <summary>システムの状態を問わない(デモ車)</summary>
        Irrelevant = 23,

        /// <summary>システム注意</summary>
        Caution = 24,

        /// <summary>システム警告</summary>
        Warning = 25,

        /// <summary>診断待ち</summary>
        Waiting = 26,

        /// <summary>対象カテゴリ(選択表示)</summary>
        TargetCategory = 27,

        /// <summary>ファームウェア対象カテゴリ(選択表示)</summary>
        TargetFirmwareCategory = 28,

        /// <summary>選択したが未認識(選択表示)</summary>
        SelectedButUnknown = 29,

        /// <summary>未選択のカテゴリ(選択表示)</summary>
        MissingUnit = 30,

        /// <summary>スイッチ押下を認識したユニット</summary>
        Double = 31,

        /// <summary>設定の対象外</summary>
        NotIncluded = 32,

        /// <summary>問い合わせ中のユニット</summary>
        Present = 33,

        /// <summary>再読込が必要</summary>
        ReReadRequired = 34,

        /// <summary>設定が必要</summary>
        SetRequired = 35,

        /// <summary>診断で警告(続行可)</summary>
        WarningButContinuable = 36,

        /// <summary>警告のため診断しなかった</summary>
        SkippedBecauseOfWarning = 37,

        /// <summary>復元終了</summary>
        RecoveryEnd = 38,

        /// <summary>STT 問い合わせ</summary>
        SttInquiry = 39,

        /// <summary>APCP ロック</summary>
        ApcpLocked = 40,

        /// <summary>更新完了</summary>
        CompletionUpdate = 41,

        /// <summary>処理終了(未達ユニット)</summary>
        ProcessEnd = 42,

        /// <summary>未接続、ユニット構成情報定義前</summary>
        not_connected_not_defined = 43,

        /// <summary>接続状態、ユニット構成情報定義前</summary>
        connected_static_not_defined = 44,

        /// <summary>未選択状態</summary>
        not_selected = 45,

        /// <summary>処理中、ユーザー操作不可</summary>
        processing_err = 46,

        /// <summary>選択肢×点灯、ユーザー操作可能</summary>
        cross_normal = 47,

        /// <summary>選択肢×点灯、ユーザー操作不可</summary>
        cross_err = 48,

        /// <summary>接続状態、ユニット読み込みエラー</summary>
        connected_static_err = 49,

        /// <summary>接続状態、ユニット構成情報定義前、ユニット読み込みエラー</summary>
        connected_static_err_not_defined = 50,

        /// <summary>未接続、エラー</summary>
        not_connected_err = 51,

        /// <summary>リセットが必要</summary>
        RESET_REQUIRE = 52,

        /// <summary>完了</summary>
        Compelete = 53,

        /// <summary>実施済み</summary>
        CarriedOut = 54,

        /// <summary>Unknown の別名</summary>
        NONE = Unknown,
        /// <summary>
        /// Undefined is stored as 0, so a default-initialised UnitStatus field reads as Unknown,
        /// NONE and Undefined all at once.
        /// </summary>
        Undefined = Unknown,

        /// <summary>Init の別名(再接続)</summary>
        Restart = Init,

        /// <summary>NotConnecting の別名</summary>
        NotConnect = NotConnecting,
        /// <summary>
        /// An alias cannot be a case label in the same switch as its target, because both are the
        /// same constant and C# rejects the duplicate label.
        /// </summary>
        not_connected = NotConnecting,
        Insert = NotConnecting,

        /// <summary>Connecting の別名</summary>
        Connect = Connecting,
        Connected = Connecting,
        connecting = Connecting,
        /// <summary>
        /// connected_static equals Connecting (5), while connected_static_not_defined,
        /// connected_static_err and connected_static_err_not_defined are separate values 44, 49 and
        /// 50, so names sharing a prefix are not grouped by number.
        /// </summary>
        connected_static = Connecting,
        Activate = Connecting,

        /// <summary>Processing の別名</summary>
        WORKING = Processing,
        /// <summary>
        /// SettingRetrieving equals Processing (7) but SettingRetrieveError equals Error (8), so
        /// the retrieve step reports its start and its failure through two distinct values.
        /// </summary>
        SettingRetrieving = Processing,
        Prepare = Processing,
        processing_normal = Processing,

        /// <summary>Error の別名(失敗)</summary>
        ERROR = Error,
        ConnectStatusError = Error,
        Failed = Error,
        /// <summary>
        /// A value with several names, such as 8 here, formats through ToString as one of them, and
        /// which one is not fixed, so stored or displayed text should not depend on the alias name.
        /// </summary>
        Failure = Error,
        Unsuccessful = Error,
        SettingNG = Error,
        SettingRetrieveError = Error,
        /// <summary>
        /// SetIncomplete shares Error's value 8, unlike SetRequired (35), so an incomplete setting
        /// cannot be told apart from any other error.
        /// </summary>
        SetIncomplete = Error,

        /// <summary>Select の別名</summary>
        selecting = Select,

        /// <summary>Normal の別名(成功)</summary>
        Recognition = Normal,
        DiagnosisNormal = Normal,
        SUCCESSED = Normal,
        SettingEnd = Normal,
        SetReadComplete = Normal,
        /// <summary>
        /// Completed is Normal (10), while Compelete is its own value 53 and CompletionUpdate is
        /// 41, so the three completion-like names are three different values.
        /// </summary>
        Completed = Normal,

        /// <summary>NotDetected の別名</summary>
        NotDetect = NotDetected,
        /// <summary>
        /// NoCommunication maps to NotDetected (17), not to Error, so a unit that does not answer
        /// is kept apart from failed ones.
        /// </summary>
        NoCommunication = NotDetected,

        /// <summary>NoCompatibility の別名</summary>
        NOTCOMPATIBLE = NoCompatibility,
    }
}
