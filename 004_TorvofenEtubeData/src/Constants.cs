/*
 * Holds the program's shared fixed values in one static class with nested static classes and
 * enums. They cover application and emulator names, virtual port names, settings keys, language
 * codes, file and folder name templates, input-check patterns, the update-check request and
 * response vocabulary, firmware sizes and file-name parsers, tooth-count tables, model strings
 * grouped into capability lists, waits, timeouts and retry counts. Most members are const, so the
 * compiler copies each value into every caller, and a change reaches only code that is rebuilt.
 * Some values are built from others: the CULTURE_ names take LanguageCodes values, and each
 * capability list in Units is filled from ModelNoes strings, which works whatever the declaration
 * order because those strings are constants. The Regex, list and dictionary members are objects
 * created once and shared by every caller, so a change to one of those collections is seen
 * everywhere in the process.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Torvofen.EtubeData
{
    /// <summary>
    /// Declared static, so it has no instances and every member is reached through the type name,
    /// for example Constants.Units.ModelNoes.Fd9070. Two naming styles sit side by side, upper case
    /// with underscores and Pascal case, so a search for a value should try both. Some member names
    /// recur in several nested classes: Default, SupportDflySettingUnits and Firmware all appear
    /// more than once. A reference must therefore name the enclosing class to reach the intended
    /// member.
    /// </summary>
    public static class Constants
    {
        #region "ProjectName"

        /// <summary>
        /// アプリケーション名
        /// </summary>
        public const string ApplicationName = "E-tube Project";

        /// <summary>
        /// エミュレータ名
        /// </summary>
        public const string EmulatorName = "E-tube Emulator";

        /// <summary>
        /// Tool upgrade file
        /// </summary>
        public const string UpgradeToolFilename = "E-tube Project Upgrade Tool.exe";

        #endregion

        #region "Port Name"

        /// <summary>
        /// アプリケーション用仮想COMポート名（SM-PCE1接続用）
        /// </summary>
        public const string ApplicationCOMPortNameForEmulatorPce1 = "COM-U";

        /// <summary>
        /// エミュレータ用仮想COMポート名（SM-PCE1接続用）
        /// </summary>
        public const string EmulatorCOMPortNamePce1 = "COM-UEMU";


        /// <summary>
        /// アプリケーション用仮想COMポート名（BCR2接続用）
        /// </summary>
        public const string ApplicationCOMPortNameForEmulatorBcr2 = "COM-BCR";

        /// <summary>
        /// エミュレータ用仮想COMポート名（BCR2接続用）
        /// </summary>
        public const string EmulatorCOMPortNameBcr2 = "COM-BCREMU";

        #endregion

        #region "Registry Key"

        /// <summary>
        /// 通信同意書の確認フラグのレジストリキー
        /// </summary>
        public const string PREF_KEY_AGREEMENT = "KEY_DataSending";

        /// <summary>
        /// WarrantyビューのAppUsedチェックボックス確認フラグのレジストリキー
        /// </summary>
        public const string PREF_KEY_APPUSED = "KEY_AppUsed";

        #endregion

        #region "Language"
        /// <summary>
        /// 言語（英語）
        /// </summary>
        public const string CULTURE_ENGLISH_NAME = LanguageCodes.English;

        /// <summary>
        /// 言語（フランス語）
        /// </summary>
        public const string CULTURE_FRENCH_NAME = LanguageCodes.French;

        /// <summary>
        /// 言語（ドイツ語）
        /// </summary>
        public const string CULTURE_GERMAN_NAME = LanguageCodes.German;

        /// <summary>
        /// 言語（オランダ）
        /// </summary>
        public const string CULTURE_DUTCH_NAME = LanguageCodes.Dutch;

        /// <summary>
        /// 言語（スペイン語）
        /// </summary>
        public const string CULTURE_SPANISH_NAME = LanguageCodes.Spanish;

        /// <summary>
        /// 言語（イタリア語）
        /// </summary>
        public const string CULTURE_ITALIAN_NAME = LanguageCodes.Italian;

        /// <summary>
        /// 言語（日本語）
        /// </summary>
        public const string CULTURE_JAPANESE_NAME = LanguageCodes.Japanese;

        /// <summary>
        /// 言語（中国語）
        /// </summary>
        public const string CULTURE_CHINESE_NAME = "zh-CN"; // See http://msdn.microsoft.com/en-us/library/ms533052%28v=vs.85%29.aspx

        #endregion

        #region "Windows Message"

        /// <summary>
        /// 2重起動時のアクティブ化リクエスト
        /// </summary>
        public const int WM_APPLICATION_ACTIVATE_REQUEST = 0x000000400 + 0x000000D3;

        /// <summary>
        /// WindowMessageExceedProcessフォームのタイトル
        /// </summary>
        public const string WINDOW_MESSAGE_EXCEED_PROCESS_FORM_TITLE = "WindowMessageExceedProcessForm";

        #endregion

        #region "Filename"

        /// <summary>
        /// 運用チェック一時ログ
        /// </summary>
        public const string TEMPLOG_FILENAME = "Log_temp_{0}.txt";

        /// <summary>
        /// 旧暗号化前運用チェック一時ログ
        /// </summary>
        public const string TEMPOLDLOG_FILENAME = "Log_{0}.txt";

        /// <summary>
        /// 暗号化運用チェック一時ログ
        /// </summary>
        public const string TEMPENCRYPTLOG_FILENAME = "Log_{0}.dat";

        /// <summary>
        /// 送信用ログ
        /// </summary>
        public const string SENDING_LOG_FILENAME = "Log_{0}_{1:yyyyMMdd_HHmmssfff}.dat";

        /// <summary>
        /// 送信用一時ログ
        /// </summary>
        public const string SENDING_TEMPLOG_FILENAME = "TempLog.dat";

        /// <summary>
        /// 送信用ユニットデータ
        /// </summary>
        public const string UNIT_DATA_FILENAME = "Unit_{0}_{1:yyyyMMdd_HHmmssfff}.dat";

        #endregion

        #region "Folder name"

        /// <summary>
        /// ログフォルダ
        /// </summary>
        public const string TEMPLOG_FOLDERNAME = "Log";

        /// <summary>
        /// メインデータ格納フォルダ
        /// </summary>
        public const string DATA_FOLDERNAME = "Data";

        /// <summary>
        /// 送信用ユニット格納フォルダ
        /// </summary>
        public const string DATA_UNIT = "Unit";

        /// <summary>
        /// 送信用エラーログ格納フォルダ
        /// </summary>
        public const string DATA_LOG = "ErrorLog";

        /// <summary>
        /// ファームウェアフォルダ
        /// </summary>
        public const string FIRMWARE_FOLDERNAME = "FW";

        /// <summary>
        /// マニュアルフォルダ
        /// </summary>
        public const string MANUAL_FOLDERNAME = "Manual";

        /// <summary>
        /// プリセットフォルダ
        /// </summary>
        public const string PRESET_FOLDERNAME = "Preset";

        /// <summary>
        /// エラーログフォルダ
        /// </summary>
        public const string UNITLOG_FOLDERNAME = "UnitLog";

        /// <summary>
        /// 保証書フォルダ
        /// </summary>
        public const string WARRANTY_FOLDERNAME = "Warranty";

        /// <summary>
        /// シフトモードフォルダ
        /// </summary>
        public const string SYNCHROMAP_FOLDERNAME = "SiftMode";

        /// <summary>
        /// シンクロマップフォルダ
        /// </summary>
        public const string SYNCROMAP_FOLDERNAME = "SyncroMap";

        /// <summary>
        /// 運用チェックログファイル
        /// </summary>
        public const string OPERATIONCHECKLOG_FILENAME = "OperationCheckLog.txt";
        #endregion



        /// <summary>
        /// 最終ログイン日時保存ファイル名
        /// </summary>
        public const string LAST_LOGIN_JOURNAL_FILENAME = "AccessKey.dat";

        /// <summary>
        /// 最終ログインユーザー情報保存ファイル名
        /// </summary>
        public const string LAST_LOGIN_USER_FILENAME = "_usnmkey.dat";

        /// <summary>
        /// 一時ログの最大ファイルサイズ
        /// </summary>
        public const long TEMPLOG_MAXSIZE = 2147483648; //2^31 = 2GByte

        /// <summary>
        /// ログ表示最大行数
        /// </summary>
        public const int MAX_LOGVIEWLINE = 50000;

        /// <summary>
        /// A plain int of 10, separate from TEMPLOG_MAXSIZE, which is a long. If the name's unit is
        /// applied by multiplying in int, 10 × 1024 × 1024 gives 10485760. That product stays in
        /// range only up to 2047, because 2048 × 1048576 equals 2^31.
        /// </summary>
        public const int TEMPLOGWRITE_LIMIT_MB = 10;

        #region "Internet"

        /// <summary>
        /// Acrobat Readerのダウンロードサイト
        /// </summary>
        public const string PDF_READER_DOWNLOAD_URL = "http://get.adobe.com/reader/";

        #endregion

        #region "OfflineInOutFile"

        /// <summary>
        /// A single folder name with no path separator, so it is one path segment and has to be
        /// joined to a base directory before use. Being const, every caller that uses it shares
        /// this exact spelling.
        /// </summary>
        public const string OFFLINE_IN_OUT_FOLDERNAME = "E-tubeProjectData";


        #endregion

        #region RegularExpression

        /// <summary>
        /// A pattern string, not a compiled Regex, so callers pass it to Regex themselves. The
        /// class allows letters, digits, the space and the ASCII ranges !-/, :-@, [-` and {-~,
        /// which together make up all printable ASCII from 0x20 to 0x7E, plus the ¥ sign. The +
        /// means at least one character, so an empty string fails. "Ab1 -?" matches, while "é" and
        /// a tab fail. Without Multiline, $ also matches just before one final newline, so "abc\n"
        /// passes.
        /// </summary>
        public const string ALPHANUMERIC_SYMBOL_PATTERN = @"^[a-zA-Z0-9!-/:-@¥[-`{-~ ]+$";

        /// <summary>
        /// Letters and digits only, at least one: "abc123" matches, while "abc_1", "a b" and the
        /// empty string fail. Non-ASCII letters are outside the ranges and also fail.
        /// </summary>
        public const string ALPHANUMERIC_PATTERN = @"^[a-zA-Z0-9]+$";

        /// <summary>
        /// Digits only, at least one. "007" matches because leading zeros are allowed, while "-1",
        /// "1.5" and the empty string fail. There is no length limit, so a matching string can
        /// still be too long for int.Parse.
        /// </summary>
        public const string NUMERIC_PATTERN = @"^[0-9]+$";

        #endregion

        #region "SW"

        /// <summary>
        /// Switch condition values (SwitchConditionCommons holds them with their texts).
        /// </summary>
        public const byte SW_FD_SHIFT_UP = 0;
        /// <summary>
        /// The down value is the up value plus one, both here and in the rear pair at 2 and 3.
        /// Across the values 0 to 3, the lowest bit is therefore 0 for up and 1 for down.
        /// </summary>
        public const byte SW_FD_SHIFT_DOWN = 1;
        /// <summary>
        /// Follows the front pair at 0 and 1 directly, so the four shift values fill 0 to 3 with no
        /// gap.
        /// </summary>
        public const byte SW_RD_SHIFT_UP = 2;
        /// <summary>
        /// One more than SW_RD_SHIFT_UP, the same up-to-down step as in the front pair.
        /// </summary>
        public const byte SW_RD_SHIFT_DOWN = 3;
        /// <summary>
        /// Starts the two screen values at 4, with left before right. SwitchConditionTexts declares
        /// CycleRight before CycleLeft, so declaration order does not line up between the two
        /// classes.
        /// </summary>
        public const byte SW_CYCLE_COMPUTER_LEFT_SCREEN = 4;
        /// <summary>
        /// Value 5 closes the contiguous block 0 to 5; the next value used in this list is 10.
        /// </summary>
        public const byte SW_CYCLE_COMPUTER_RIGHT_SCREEN = 5;
        /// <summary>
        /// Jumps from 5 to 10, so 6 to 9 are unassigned in this list. An array indexed directly by
        /// these byte values needs 14 slots, and lookups have to allow for the four empty ones.
        /// </summary>
        public const byte SW_DFLY_CH1 = 10;
        /// <summary>
        /// The channel values run 10 to 13 in order, so channel n has the value 9 + n; for channel
        /// 2 that gives 11.
        /// </summary>
        public const byte SW_DFLY_CH2 = 11;
        /// <summary>
        /// 12 for channel 3, by the same 9 + n rule.
        /// </summary>
        public const byte SW_DFLY_CH3 = 12;
        /// <summary>
        /// 13 for channel 4, the highest switch condition value in this list.
        /// </summary>
        public const byte SW_DFLY_CH4 = 13;

        #endregion


        #region "Download"

        /// <summary>
        /// Holds the address, page and XML vocabulary used when contacting the web services. All
        /// members are const strings except the one Regex in SpecialComponentType, which is built
        /// once when that class is first used.
        /// </summary>
        public static class Download
        {
            /// <summary>
            /// Base address of the service-support web API; each call posts to this address
            /// followed by its API name (e.g. "Login").
            /// </summary>
            public const string ServiceSupportUrl = @"http://support.example/api/";

            /// <summary>
            /// Groups, for one update check, the page address, the query parameter names and
            /// values, the response header name and the response XML tag and type names. Keeping
            /// the request and response strings here means sender and parser rely on the same
            /// spellings.
            /// </summary>
            public static class UpdateCheck
            {
                /// <summary>
                /// ダウンロードサイトURL
                /// </summary>
                public const string Url = @"http://updates.example/media/software_update.html";

                /// <summary>
                /// Keys and Values are kept apart so each query field name is separate from its
                /// value. ProductId, Locale and Os have both a key and a value. Version has only a
                /// key, so its value must come from the caller. Values adds ProductId2013 and
                /// ProductIdDebugPostfix, which have no keys of their own.
                /// </summary>
                public static class RequestParams
                {
                    /// <summary>
                    /// Lower-case query field names. Their spelling must match what the service
                    /// reads exactly, since nothing here maps them.
                    /// </summary>
                    public static class Keys
                    {
                        /// <summary>
                        /// ProductId
                        /// </summary>
                        public const string ProductId = "productid";

                        /// <summary>
                        /// Version
                        /// </summary>
                        public const string Version = "version";

                        /// <summary>
                        /// Locale
                        /// </summary>
                        public const string Locale = "locale";

                        /// <summary>
                        /// Os
                        /// </summary>
                        public const string Os = "os";
                    }

                    /// <summary>
                    /// Appending ProductIdDebugPostfix to ProductId would give
                    /// "E-tube_Project_Debug", and appending it to ProductId2013 would give
                    /// "E-tube_Project_2013_Debug". Locale and Os are fixed here at "en" and
                    /// "windows", whatever language the program is shown in.
                    /// </summary>
                    public static class Values
                    {
                        /// <summary>
                        /// ProductId Value
                        /// </summary>
                        public const string ProductId = "E-tube_Project";

                        /// <summary>
                        /// ProductId Value
                        /// </summary>
                        public const string ProductId2013 = "E-tube_Project_2013";

                        /// <summary>
                        /// ProductId Debug Value Postfix
                        /// </summary>
                        public const string ProductIdDebugPostfix = "_Debug";

                        /// <summary>
                        /// Locale
                        /// </summary>
                        public const string Locale = "en";

                        /// <summary>
                        /// Os
                        /// </summary>
                        public const string Os = "windows";
                    }
                }

                /// <summary>
                /// HTTP header names compare without regard to case, so this name is matched by
                /// text, not by letter case.
                /// </summary>
                public static class ResponseHeader
                {
                    /// <summary>
                    /// Torvofen-Software-Update-URL
                    /// </summary>
                    public const string ApplicationUpdateUrl = "Torvofen-Software-Update-URL";
                }

                /// <summary>
                /// XML element names match exactly and by case. Each value in TagNames and Types
                /// must equal the text in the response character for character, and the Version tag
                /// is matched by its value here, "verion".
                /// </summary>
                public static class ResponseXml
                {
                    /// <summary>
                    /// Item and ItemName both carry the summary アイテム名 but hold different tags,
                    /// "TorvofenExecutable" and "componentGroup", so the member name decides which
                    /// tag is read. Md5's value is expected in lower-case hexadecimal, so a hash
                    /// computed for comparison has to be formatted the same way.
                    /// </summary>
                    public static class TagNames
                    {
                        /// <summary>
                        /// アイテム名
                        /// </summary>
                        public const string Item = "TorvofenExecutable";

                        /// <summary>
                        /// ProductId
                        /// </summary>
                        public const string ProductId = "productid";

                        /// <summary>
                        /// アイテム名
                        /// </summary>
                        public const string ItemName = "componentGroup";

                        /// <summary>
                        /// タイプ
                        /// </summary>
                        public const string Type = "type";

                        /// <summary>
                        /// バージョン
                        /// </summary>
                        public const string Version = "verion";

                        /// <summary>
                        /// Os
                        /// </summary>
                        public const string Os = "os";

                        /// <summary>
                        /// ロケール
                        /// </summary>
                        public const string Locale = "locale";

                        /// <summary>
                        /// ダウンロードURL
                        /// </summary>
                        public const string DownloadUrl = "download";

                        /// <summary>
                        /// ファイル名（ツールがダウンロードするファイル名）
                        /// </summary>
                        public const string Filename = "filename";

                        /// <summary>
                        /// ファイルの説明
                        /// </summary>
                        public const string Description = "description";

                        /// <summary>
                        /// ファイルのMD5（小文字の16進数）
                        /// </summary>
                        public const string Md5 = "md5";
                    }

                    /// <summary>
                    /// Upper-case values. An ordinal comparison against a lower-case "software"
                    /// from the response would fail unless the comparison ignores case.
                    /// </summary>
                    public static class Types
                    {
                        /// <summary>
                        /// ソフトウェア
                        /// </summary>
                        public const string Software = "SOFTWARE";

                        /// <summary>
                        /// ファームウェア
                        /// </summary>
                        public const string Firmware = "FIRMWARE";
                    }

                    /// <summary>
                    /// \A anchors at the very start of the input and there is no end anchor, so any
                    /// value beginning with MANU_ matches: "MANU_EN" does and "XMANU_EN" does not.
                    /// Unlike the firmware file-name regexes, this one does not set IgnoreCase, so
                    /// "manu_en" does not match.
                    /// </summary>
                    public static class SpecialComponentType
                    {
                        /// <summary>
                        /// 説明書ファイルなのかを判定するためのRegex.
                        /// </summary>
                        public static readonly Regex ManualRegex = new Regex(@"\AMANU_");
                    }
                }
            }
        }

        #endregion



        #region "E-tubeDatalinks"

        /// <summary>
        /// Seven waits, all bare ints ranging from 100 to 1500. The class gives no unit, so a new
        /// or changed value must use whatever unit the callers pass them in.
        /// </summary>
        public static class EtubeDataLinks
        {
            /// <summary>
            /// 500 for the case named in the identifier, placed between the 100-level and
            /// 1000-level waits of this class.
            /// </summary>
            public const int WAIT_TIME_SMPCE1_MASTER = 500;
            /// <summary>
            /// 100, the same as WAIT_TIME_SEND_SECURITY_CODE. The two are separate constants, so
            /// changing one leaves the other at 100.
            /// </summary>
            public const int WAIT_TIME_AFTER_GET_UNIT_MODEL_NO = 100;
            /// <summary>
            /// 1000 after a reset command, ten times the 100 used after reading the model number.
            /// </summary>
            public const int WAIT_TIME_AFTER_SEND_RESET_COMMAND = 1000;
            /// <summary>
            /// Pairs with the next constant; their names differ only in BATTERY_NOT_EXIST against
            /// BATTERY_EXIST. This one is 300 and that one is 1000, so using the wrong member of
            /// the pair shifts the wait by 700.
            /// </summary>
            public const int WAIT_TIME_BETWEEN_PC_CONNECT_MODE_CHANGE_AND_SECURITY_CODE_FOR_BATTERY_NOT_EXIST = 300;
            /// <summary>
            /// 1000, over three times the 300 of the BATTERY_NOT_EXIST case. Both waits fall
            /// between the mode change and the security code.
            /// </summary>
            public const int WAIT_TIME_BETWEEN_PC_CONNECT_MODE_CHANGE_AND_SECURITY_CODE_FOR_BATTERY_EXIST = 1000;
            /// <summary>
            /// 100, the same as WAIT_TIME_AFTER_GET_UNIT_MODEL_NO but kept separate.
            /// </summary>
            public const int WAIT_TIME_SEND_SECURITY_CODE = 100;
            /// <summary>
            /// 1500, the longest wait in this class.
            /// </summary>
            public const int WAIT_TIME_SEND_SLOT_NO_CONFIRM_COMMAND = 1500;
        }

        #endregion

        /// <summary>
        /// ファームウェア関連の設定値
        /// </summary>
        public static class Firmware
        {
            /// <summary>
            /// A count of 1000, unlike the sizes and waits around it. The name is used as it
            /// stands.
            /// </summary>
            public const int DcasAMaxUpdateCount = 1000;

            /// <summary>
            /// 64 per packet. On the path with SmPce1MaxPacketSize, the same 64 would take 64 / 4 =
            /// 16 packets.
            /// </summary>
            public const int MaxPacketSize = 64;
            /// <summary>
            /// 4, one sixteenth of MaxPacketSize. Data sent this way needs sixteen times as many
            /// packets.
            /// </summary>
            public const int SmPce1MaxPacketSize = 4;
            /// <summary>
            /// 7000 after an update, seven times WaitMillisecondsAfterSmPce1ToUpdateMode. Both are
            /// ints, so their range leaves ample room above these values.
            /// </summary>
            public const int WaitMillisecondsAfterUpdate = 7000;
            /// <summary>
            /// 1000, tied by its name to entering update mode, not to the end of an update.
            /// </summary>
            public const int WaitMillisecondsAfterSmPce1ToUpdateMode = 1000;

            /// <summary>
            /// Block size for the Speedup variant, 16 times the 64 of the plain block size two
            /// lines below. A 32768-byte image, the size of Sector1EraseFirmwareSize, takes 32
            /// blocks at this size and 512 at 64.
            /// </summary>
            public const int RenesasMaxFirmwareDataBlockSizeSpeedup = 1024;
            /// <summary>
            /// 64 per block, equal to MaxPacketSize, so a block of the plain variant is the same
            /// size as one such packet.
            /// </summary>
            public const int RenesasMaxFirmwareDataBlockSize = 64;
            /// <summary>
            /// 2 for the Speedup variant against 0 for the plain one. The suffixes pair it with the
            /// 1024 block size, just as the plain pair is 64 and 0.
            /// </summary>
            public const int RenesasDataIntervalSpeedup = 2;
            /// <summary>
            /// 0, so the plain variant adds no interval of this kind.
            /// </summary>
            public const int RenesasDataInterval = 0;

            /// <summary>
            /// Sector1消去時のファームウェア展開可能サイズ（Byte）
            /// </summary>
            public const int Sector1EraseFirmwareSize = 32768;

            /// <summary>
            /// Sector1,2消去時のファームウェア展開可能サイズ（Byte）
            /// </summary>
            public const int Sector2EraseFirmwareSize = 65536;

            /// <summary>
            /// ファームウェアのファイル名に付いている日付及び拡張子を除いた、SM-PCE1のファームウェアファイル名先頭
            /// </summary>
            public static readonly String BootBaseName = "UPDATE2I";
            /// <summary>
            /// ファームウェアのファイル名に付いている日付及び拡張子を除いた、DFUのファームウェアファイル名先頭
            /// </summary>
            public static readonly String DfuBaseName = "UPDATENRF";

            /// <summary>
            /// 照合情報ファイルの先頭
            /// </summary>
            public static readonly String ComparisonTableBase = "Key_UPDATENRF-sd";

            /// <summary>
            /// FC-R9100-P（右）のファームウェアファイル名を表す正規表現
            /// </summary>
            public static readonly String FCR9100P_R_BaseName = "^FCR9100P-R?$";

            /// <summary>
            /// FC-R9100-P（左）のファームウェアファイル名を表す正規表現
            /// </summary>
            public static readonly String FCR9100P_L_BaseName = "^FCR9100P-L?$";

            /// <summary>
            /// ファームウェアファイル名を表す正規表現
            ///   group "unit_generation" : 装置世代
            ///   group "base_file_name"  : ファームウェアのファイル名に付いている日付及び拡張子を除いた部分
            ///   group "version"         : バージョン
            ///   group "date"            : 更新日付
            ///   group "extension"       : 拡張子
            /// </summary>
            public static readonly Regex FileNameRegex = new Regex(@"^(?<unit_generation>[0-9]?)(?<base_filename>[^.]+)\.(?<version>[0-9]+(?:\.[0-9]+){2,3})\.dat$", RegexOptions.IgnoreCase);

            /// <summary>
            /// ファームウェアファイル名(DFU)を表す正規表現
            ///   group "unit_generation" : 装置世代
            ///   group "base_file_name"  : ファームウェアのファイル名に付いている日付及び拡張子を除いた部分
            ///   group "version"         : バージョン
            ///   group "date"            : 更新日付
            ///   group "extension"       : 拡張子
            /// </summary>
            public static readonly Regex DfuFileNameRegex = new Regex(@"^(?<unit_generation>[0-9]?)(?<base_filename>[^.]+)\.(?<version>[0-9]+(?:\.[0-9]+){2,4})\.hex$", RegexOptions.IgnoreCase);

            /// <summary>
            /// ファームウェアファイル名を表す正規表現
            ///   group "base_file_name"  : ファームウェアのファイル名に付いている日付及び拡張子を除いた部分
            ///   group "version"         : バージョン
            /// </summary>
            public static readonly Regex ComparisonTableNameRegex = new Regex(@"^(?<base_filename>[^.]+)\.(?<version>[0-9]+(?:\.[0-9]+){2,3})\.dat$", RegexOptions.IgnoreCase);
            /// <summary>
            /// Bootwrightバッチファームウェアファイル名を表す正規表現
            ///   group "base_file_name"  : ファームウェアのファイル名に付いている日付及び拡張子を除いた部分
            ///   group "identifier"  : 任意の2文字英数
            ///   group "version"         : バージョン
            /// </summary>
            public static readonly Regex Bootbatch = new Regex(@"\AUPDATE2I-(?<identifier>[0-9a-zA-Z]{2}).(?<version>[0-9]+(?:\.[0-9]+){2,3})\.dat\z", RegexOptions.IgnoreCase);
        }



        /// <summary>
        /// Two-character codes of the same shape as the identifier group of Firmware.Bootbatch,
        /// which takes exactly two letters or digits. For "UPDATE2I-0A.1.2.3.dat" that group gives
        /// "0A" and the version group "1.2.3", and a version needs three or four numbers, so
        /// "...-0A.1.2.dat" fails. Bootbatch sets IgnoreCase, so "0a" can also come back. These
        /// members are static readonly, not const, so they cannot serve as case labels in a switch
        /// statement.
        /// </summary>
        public static class BootBatchIdentifier
        {
            /// <summary>
            /// "00", the lowest code, kept apart from the numbered revisions under its own name.
            /// </summary>
            public static readonly String Other = "00";
            /// <summary>
            /// Revisions start at "01"; each following member adds one to the code.
            /// </summary>
            public static readonly String Revision01 = "01";
            /// <summary>
            /// Compared as a string, so "02" and "2" are different values.
            /// </summary>
            public static readonly String Revision02 = "02";
            public static readonly String Revision03 = "03";
            public static readonly String Revision04 = "04";
            public static readonly String Revision05 = "05";
            public static readonly String Revision06 = "06";
            public static readonly String Revision07 = "07";
            public static readonly String Revision08 = "08";
            /// <summary>
            /// "09", after which the next code is "0A", not "10".
            /// </summary>
            public static readonly String Revision09 = "09";
            /// <summary>
            /// Follows "09" with "0A", so the codes step through hexadecimal digits. A match from
            /// the IgnoreCase Bootbatch group may read "0a", which equals this value only under a
            /// comparison that ignores case.
            /// </summary>
            public static readonly String Revision0A = "0A";
        }

        /// <summary>
        /// The Default constants are keys into Name and Detail. DefaultGearteethsRoad = 5 selects
        /// "52-36", DefaultGearteethsMTB2 = 2 selects "34-24" and DefaultGearteethsMTB3 = 3 selects
        /// "40-30-22".
        /// </summary>
        public static class FcTeethPtn
        {
            /// <summary>
            /// 歯数パターンのデフォルト値(ロード)
            /// </summary>
            public const int DefaultGearteethsRoad = 5;

            /// <summary>
            /// A separate default for the case in its name: key 9, "53-39", instead of the general
            /// road key 5, "52-36".
            /// </summary>
            public const int DefaultGearteethsRoadFdR8050 = 9;

            /// <summary>
            /// 歯数パターンのデフォルト値(MTB 2x11)
            /// </summary>
            public const int DefaultGearteethsMTB2 = 2;

            /// <summary>
            /// 歯数パターンのデフォルト値(MTB 3x11)
            /// </summary>
            public const int DefaultGearteethsMTB3 = 3;

            /// <summary>
            /// Keys run from 0 to 11 without gaps. The indexer throws KeyNotFoundException for any
            /// other key, while TryGetValue returns false. Key 3 is the only entry with three
            /// numbers; the others have two. The field is neither const nor readonly and the
            /// Dictionary is writable, so an assignment or Add made anywhere is seen by every
            /// reader.
            /// </summary>
            public static IDictionary<int, string> Name = new Dictionary<int, string>
                                                          {
                                                              {0, "38-28"},
                                                              {1, "36-26"},
                                                              {2, "34-24"},
                                                              {3, "40-30-22"},
                                                              {4, "52-39"},
                                                              {5, "52-36"},
                                                              {6, "50-34"},
                                                              {7, "54-42"},
                                                              {8, "55-42"},
                                                              {9, "53-39"},
                                                              {10, "52-38"},
                                                              {11, "46-36"},
                                                          };

            /// <summary>
            /// Holds, key for key, the same strings as Name. Here Detail adds no text beyond Name,
            /// whereas CsTeethPtn.Detail spells out every count.
            /// </summary>
            public static IDictionary<int, string> Detail = new Dictionary<int, string>
                                                            {
                                                                {0, "38-28"},
                                                                {1, "36-26"},
                                                                {2, "34-24"},
                                                                {3, "40-30-22"},
                                                                {4, "52-39"},
                                                                {5, "52-36"},
                                                                {6, "50-34"},
                                                                {7, "54-42"},
                                                                {8, "55-42"},
                                                                {9, "53-39"},
                                                                {10, "52-38"},
                                                                {11, "46-36"},
                                                            };
        }

        /// <summary>
        /// DefaultGearteethsRoad = 3 selects "11-28", DefaultGearteethsRoadRdR8050GS = 8 selects
        /// "11-32" and DefaultGearteethsMTB = 0 selects "11-40". Name holds each pattern's first
        /// and last counts, and Detail holds the full list.
        /// </summary>
        public static class CsTeethPtn
        {
            /// <summary>
            /// 歯数パターンのデフォルト値(ロード)
            /// </summary>
            public const int DefaultGearteethsRoad = 3;

            /// <summary>
            /// Key 8, "11-32", in place of key 3, "11-28", for the case in its name.
            /// </summary>
            public const int DefaultGearteethsRoadRdR8050GS = 8;

            /// <summary>
            /// 歯数パターンのデフォルト値(MTB)
            /// </summary>
            public const int DefaultGearteethsMTB = 0;

            /// <summary>
            /// Keys 0 to 11 are not ordered by range: key 2, "11-25", follows key 1, "11-42". A
            /// display sorted by size has to sort on the values, not the keys. Like
            /// FcTeethPtn.Name, the field can be reassigned and the Dictionary can be changed.
            /// </summary>
            public static IDictionary<int, string> Name = new Dictionary<int, string>
                                                           {
                                                               {0, "11-40"},
                                                               {1, "11-42"},
                                                               {2, "11-25"},
                                                               {3, "11-28"},
                                                               {4, "11-30"},
                                                               {5, "12-25"},
                                                               {6, "12-28"},
                                                               {7, "11-23"},
                                                               {8, "11-32"},
                                                               {9, "14-28"},
                                                               {10, "11-46"},
                                                               {11, "11-34"},
                                                           };

            /// <summary>
            /// Each entry is eleven ascending numbers joined by '-', and its first and last numbers
            /// equal the pair in Name under the same key; key 3 runs from 11 to 28 here and reads
            /// "11-28" in Name. Splitting any entry on '-' therefore yields 11 values, and a new
            /// entry needs the same count and the same agreement with Name.
            /// </summary>
            public static IDictionary<int, string> Detail = new Dictionary<int, string>
                                                           {
                                                               {0, "11-13-15-17-19-21-24-27-31-35-40"},
                                                               {1, "11-13-15-17-19-21-24-28-32-37-42"},
                                                               {2, "11-12-13-14-15-16-17-19-21-23-25"},
                                                               {3, "11-12-13-14-15-17-19-21-23-25-28"},
                                                               {4, "11-12-13-14-15-17-19-21-24-27-30"},
                                                               {5, "12-13-14-15-16-17-18-19-21-23-25"},
                                                               {6, "12-13-14-15-16-17-19-21-23-25-28"},
                                                               {7, "11-12-13-14-15-16-17-18-19-21-23"},
                                                               {8, "11-12-13-14-16-18-20-22-25-28-32"},
                                                               {9, "14-15-16-17-18-19-20-21-23-25-28"},
                                                               {10, "11-13-15-17-19-21-24-28-32-37-46"},
                                                               {11, "11-13-15-17-19-21-23-25-27-30-34"},
                                                           };
        }

        /// <summary>
        /// DataLinksMainで使用する定数
        /// </summary>
        public static class DataLinksMain
        {
            /// <summary>
            /// ファームアップ前におく復帰用ウェイト
            /// </summary>
            public const int FIRM_UP_WAIT_TIME = 50;

            /// <summary>
            /// Sw TOP 検出後、SW LOW検出前 or 2秒 待つ
            /// </summary>
            public const int CHECK_PROTOCOL_MODE_WAIT_TIME = 1000;
        }

        /// <summary>
        /// 異常の種類（運用チェック時にApplicationBizから渡される値）
        /// </summary>
        public static class ExceptionKind
        {
            /// <summary>
            /// その他の例外
            /// </summary>
            public const string Exception = "EXC";

            /// <summary>
            /// ファームアップ中
            /// </summary>
            public const string FirmwareUpdate = "FWU";

            /// <summary>
            /// Diagnosis中
            /// </summary>
            public const string Diagnosis = "DGN";

            /// <summary>
            /// 通信強制終了
            /// </summary>
            public const string ForcedTermination = "TRM";

            /// <summary>
            /// カスタマイズリスト取得中
            /// </summary>
            public const string Customize = "CST";

            /// <summary>
            /// プリセットリスト取得中
            /// </summary>
            public const string Preset = "PST";

            /// <summary>
            /// 接続確認中
            /// </summary>
            public const string ConnectionCheck = "STU";

            /// <summary>
            /// パッチアップデート中
            /// </summary>
            public const string BootPatchUpdate = "BPU";

            /// <summary>
            /// パワーメーター系異常の種類（運用チェック時にApplicationBizから渡される値）
            /// </summary>
            public static class PowerMeter
            {
                /// <summary>
                /// パワーメーター接続確認中
                /// </summary>
                public const string ConnectionCheck = "PMSTU";

                /// <summary>
                /// パワーメーターファームアップ中
                /// </summary>
                public const string FirmwareUpdate = "PMFWU";

                /// <summary>
                /// パワーメーターZero点調整
                /// </summary>
                public const string ZeroOffset = "PMZOF";
            }
        }

        /// <summary>
        /// ファイルの拡張子
        /// </summary>
        public static class FileExtension
        {
            /// <summary>
            /// 通信同意書
            /// </summary>
            public const string AGREEMENT = "rtf";

            /// <summary>
            /// 説明書
            /// </summary>
            public const string MANUAL = @".pdf";

            /// <summary>
            /// ファームウェア
            /// </summary>
            public const string FIRMWARE = @".dat";
        }


       

        /// <summary>
        /// ログの種類
        /// </summary>
        public enum LogKind
        {
            /// <summary>
            /// 全て
            /// </summary>
            All,

            /// <summary>
            /// 運用
            /// </summary>
            Operation,

            /// <summary>
            /// 通信
            /// </summary>
            Communication,

            /// <summary>
            /// アプリケーション
            /// </summary>
            Application,

            /// <summary>
            /// 警告
            /// </summary>
            Warning,

            /// <summary>
            /// 運用チェック
            /// </summary>
            OperationCheck,

            /// <summary>
            /// 異常
            /// </summary>
            Exception
        }

        /// <summary>
        /// 言語コード
        /// </summary>
        public static class LanguageCodes
        {
            /// <summary>
            /// 英語
            /// </summary>
            public const string English = "en";

            /// <summary>
            /// フランス語
            /// </summary>
            public const string French = "fr";

            /// <summary>
            /// ドイツ語
            /// </summary>
            public const string German = "de";

            /// <summary>
            /// オランダ語
            /// </summary>
            public const string Dutch = "nl";

            /// <summary>
            /// イタリア語
            /// </summary>
            public const string Italian = "it";

            /// <summary>
            /// スペイン語
            /// </summary>
            public const string Spanish = "es";

            /// <summary>
            /// 日本語
            /// </summary>
            public const string Japanese = "ja";

            /// <summary>
            /// 中国語
            /// </summary>
            public const string Chinese = "zh";

            /// <summary>
            /// Sits among the language codes, but no CULTURE_ constant refers to it. Its spelling,
            /// Textkeyid, differs from Languages.TextKeyId only in the case of one letter.
            /// </summary>
            public const string Textkeyid = "id";
        }

        /// <summary>
        /// 言語
        /// </summary>
        public enum Languages
        {
            /// <summary>
            /// 英語
            /// </summary>
            English,

            /// <summary>
            /// フランス語
            /// </summary>
            French,

            /// <summary>
            /// ドイツ語
            /// </summary>
            German,

            /// <summary>
            /// オランダ語
            /// </summary>
            Dutch,

            /// <summary>
            /// スペイン語
            /// </summary>
            Spanish,

            /// <summary>
            /// イタリア語
            /// </summary>
            Italian,

            /// <summary>
            /// 日本語
            /// </summary>
            Japanese,

            /// <summary>
            /// 中国語
            /// </summary>
            Chinese,

            /// <summary>
            /// インドネシア語
            /// </summary>
            Indonesian,

            /// <summary>
            /// PGマニュアル(英語の文言で表示する)
            /// </summary>
            PGManual,

            /// <summary>
            /// 中国語(簡体字)、Chinese の別名
            /// </summary>
            SimplifiedChinese = Chinese,

            /// <summary>
            /// Sits far above the languages, which run from English = 0 to PGManual = 9, so
            /// loops over the language values must stop at PGManual and not at this entry. It pairs
            /// with LanguageCodes.Textkeyid, which has the value "id".
            /// </summary>
            TextKeyId = 0xFFFE,

            /// <summary>
            /// 最大値(コード上の最大値。言語では無い)
            /// </summary>
            MaximumWidth = 0xFFFF,
        }

        /// <summary>
        /// Byte values from 1 to 21, each used once and in declaration order. A byte holds up to
        /// 255, so further series fit without a type change.
        /// </summary>
        public static class SeriesNo
        {
            /// <summary>
            /// Numbering starts at 1 and no member is 0, so a zeroed byte matches no series.
            /// </summary>
            public const byte Assist2010 = 1;

            /// <summary>
            /// Each following member adds one, ending at 21 with StepsE6002.
            /// </summary>
            public const byte Ultegra2011 = 2;

            public const byte Sus2012 = 3;

            /// <summary>
            /// DuraAce_9070_1 and DuraAce_9070_2 share a base name and take the consecutive values
            /// 4 and 5. Only the suffix tells them apart.
            /// </summary>
            public const byte DuraAce_9070_1 = 4;

            /// <summary>
            /// 5; see DuraAce_9070_1 for the pairing.
            /// </summary>
            public const byte DuraAce_9070_2 = 5;

            public const byte Alfine = 6;

            /// <summary>
            /// Ultegra_6870 at 7 and Ultegra2011 at 2 are separate values despite the shared first
            /// word.
            /// </summary>
            public const byte Ultegra_6870 = 7;

            /// <summary>
            /// StepsE600 (8), StepsE6001 (10) and StepsE6002 (21) are three separate members. A
            /// check against one of them matches only its own value.
            /// </summary>
            public const byte StepsE600 = 8;

            /// <summary>
            /// Sus2014 at 9 is a different value from Sus2012 at 3.
            /// </summary>
            public const byte Sus2014 = 9;

            public const byte StepsE6001 = 10;

            /// <summary>
            /// The two adapter members take 11 and 13, with StepsE6050 at 12 between them.
            /// </summary>
            public const byte Di2AdapterForBOSCH = 11;

            public const byte StepsE6050 = 12;

            public const byte Di2AdapterForPanasonic = 13;

            /// <summary>
            /// ServiceParts7970 (14) and ServiceParts6770 (15) are consecutive but separate values.
            /// </summary>
            public const byte ServiceParts7970 = 14;

            public const byte ServiceParts6770 = 15;

            /// <summary>
            /// XtDi2_M8050 opens the run of values from 16 upward.
            /// </summary>
            public const byte XtDi2_M8050 = 16;

            public const byte DuraAceDi2_R9150 = 17;

            public const byte StepsE8000 = 18;

            public const byte M9051 = 19;

            public const byte Ultegra_R8050 = 20;

            /// <summary>
            /// 21 is the highest value. A table indexed directly by series number needs 22 slots,
            /// with slot 0 unused.
            /// </summary>
            public const byte StepsE6002 = 21;
        }

        /// <summary>
        /// DataBase中Mdl_Kindテーブルの製品モデルNO定義
        /// </summary>
        public static class Units
        {
            /// <summary>
            /// 切替えできるユニット数の最大値
            /// </summary>
            public const int MaxSwitchUnitConnectCount = 6;

            /// <summary>
            /// レバーの設定項目の機能ID ShiftNo
            /// </summary>
            public const byte SwitchTypeShift = 0;

            /// <summary>
            /// レバーの設定項目の機能ID AssistNo
            /// </summary>
            public const byte SwitchTypeAssist = 2;

            /// <summary>
            /// グループ判定用コードグループ
            /// </summary>
            public static class MasterGroups
            {
                /// <summary>
                /// Ｄ－ＦＬＹ設定機能をサポートしている装置
                /// </summary>
                public static readonly IList<string> SupportDflySettingUnits = new List<string> { ModelNoes.BmDn100, ModelNoes.BtDn110 };

                /// <summary>
                /// Assistモード時の変動上限下限値設定をサポートしている装置
                /// </summary>
                public static readonly IList<string> AssistLimitSupportUnits = new List<string>
                                                                        {
                                                                            ModelNoes.DuE6002,
                                                                            ModelNoes.DuE6012,
                                                                            ModelNoes.DuE8000
                                                                        };

                /// <summary>
                /// シフトの一括設定が未対応な装置
                /// </summary>
                public static readonly IList<string> UnSupportLumpShiftUnits = new List<string>
                                                                        {
                                                                            ModelNoes.Smrd79A,
                                                                            ModelNoes.EwEx020,
                                                                            ModelNoes.DuE6000,
                                                                            ModelNoes.DuE6001,
                                                                            ModelNoes.DuE6010,
                                                                            ModelNoes.DuE6050
                                                                        };
            }

            /// <summary>
            /// Its SupportDflySettingUnits shares its name with
            /// MasterGroups.SupportDflySettingUnits but holds four other models, so a reference
            /// must say which class it means. These lists are static readonly: the reference cannot
            /// be replaced, but the List&lt;string&gt; still accepts Add and Remove. Because
            /// ModelNoes members are const, these lists fill correctly even though ModelNoes is
            /// declared further down.
            /// </summary>
            public static class JunctionGroup
            {
                /// <summary>
                /// Canアダプタのタイマー時間変更をサポートしている装置
                /// </summary>
                public static readonly IList<string> canTimerSettingUnits = new List<string>
                                                                            {
                                                                                ModelNoes.ScE6000,
                                                                                ModelNoes.ScE6010,
                                                                                ModelNoes.ScE8000
                                                                            };

                /// <summary>
                /// Ｄ－ＦＬＹ設定機能をサポートしている装置
                /// </summary>
                public static readonly IList<string> SupportDflySettingUnits = new List<string>
                                                                            {
                                                                                ModelNoes.EwWu101, ModelNoes.EwWu111, ModelNoes.ScMt800, ModelNoes.ScM9051
                                                                            };
            }

            /// <summary>
            /// Lists of ModelNoes display strings. List&lt;string&gt;.Contains compares with
            /// ordinal, case-sensitive string equality, so "SW-E6000" does not match "SW-E6000 for
            /// Assist", and each listed string must be the full display name.
            /// </summary>
            public static class SwitchGroups
            {
                /// <summary>
                /// All three models here also appear in VariableSwitches, so a switch can be
                /// variable and still be unavailable for setting. Code that checks both lists gets
                /// a yes from both.
                /// </summary>
                public static readonly IList<string> SettingUnAvailableSwitches = new List<string>
                                                                                   {
                                                                                       ModelNoes.SwE8000L,
                                                                                       ModelNoes.SwM8050LA,
                                                                                       ModelNoes.SwM9050LA
                                                                                   };

                /// <summary>
                /// Ten entries, five pairs told apart by the L and R suffixes. None of them appears
                /// in VariableSwitches or SprinterAvailableSwitches.
                /// </summary>
                public static readonly IList<string> SingleButtonSwitches = new List<string>
                                                                            {
                                                                                ModelNoes.StR9160L,
                                                                                ModelNoes.StR9160R,
                                                                                ModelNoes.StR9180L,
                                                                                ModelNoes.StR9180R,
                                                                                ModelNoes.SwR9150L,
                                                                                ModelNoes.SwR9150R,
                                                                                ModelNoes.SwR9160L,
                                                                                ModelNoes.SwR9160R,
                                                                                ModelNoes.StR8060L,
                                                                                ModelNoes.StR8060R
                                                                            };

                /// <summary>
                /// タイプをはさんで可変なレバー
                /// </summary>
                public static readonly IList<string> VariableSwitches = new List<string>
                                                                                {
                                                                                    ModelNoes.SwE6000L,
                                                                                    ModelNoes.SwE6000R,
                                                                                    ModelNoes.SwE6010L,
                                                                                    ModelNoes.SwE6010LS,
                                                                                    ModelNoes.SwE8000L,
                                                                                    ModelNoes.SwE8000LS,
                                                                                    ModelNoes.SwM8050L,
                                                                                    ModelNoes.SwM8050LA,
                                                                                    ModelNoes.SwM9050L,
                                                                                    ModelNoes.SwM9050LA
                                                                                };

                /// <summary>
                /// Six entries in three L/R pairs. StR9150L and StR9150R are here, while SwR9150L
                /// and SwR9150R are in SingleButtonSwitches, so ST and SW members with the same
                /// number fall into different lists.
                /// </summary>
                public static readonly IList<string> SprinterAvailableSwitches = new List<string>
                                                                                 {
                                                                                     ModelNoes.St9070L,
                                                                                     ModelNoes.St9070R,
                                                                                     ModelNoes.StR8050L,
                                                                                     ModelNoes.StR8050R,
                                                                                     ModelNoes.StR9150L,
                                                                                     ModelNoes.StR9150R
                                                                                 };
            }

            /// <summary>
            /// 特定の設定が可能な RD 群
            /// </summary>
            public static class DerailerGroups
            {
                /// <summary>
                /// RD-MX2i, X2Y2Y設定が可能な RD 群
                /// </summary>
                public static readonly IList<string> X2Y2AvailableDerailleurs = new List<string>
                    {
                        ModelNoes.RdM8050GS,
                        ModelNoes.RdM9050GS,
                        ModelNoes.RdM9050SGS,
                        ModelNoes.RdR8050GS,
                        ModelNoes.RdR8050SS,
                        ModelNoes.RdR9150
                    };

                /// <summary>
                /// Eight models. RdR9150, RdR8050GS and RdR8050SS also appear in
                /// X2Y2AvailableDerailleurs, while RdM8050GS and the two RdM9050 entries of that
                /// list do not appear here.
                /// </summary>
                public static readonly IList<string> AjastSettingSupportedRDs = new List<string>
                    {
                        ModelNoes.Rd6770, ModelNoes.Rd6770A, ModelNoes.Rd6870SS, ModelNoes.Rd6870GS, ModelNoes.Rd9070, ModelNoes.RdR9150, ModelNoes.RdR8050GS, ModelNoes.RdR8050SS
                    };

                /// <summary>
                /// Four models. FdR9150 and FdR8050 also appear in LowSideSettingUnNeededFDs, while
                /// Fd9070 and Fd6870 do not.
                /// </summary>
                public static readonly IList<string> AjastSettingSupportedFDs = new List<string>
                    {
                        ModelNoes.Fd9070, ModelNoes.Fd6870, ModelNoes.FdR9150, ModelNoes.FdR8050
                    };

                /// <summary>
                /// Seven models. RdR9150 appears in X2Y2AvailableDerailleurs and
                /// AjastSettingSupportedRDs but not here, and RdM8050GS appears in
                /// X2Y2AvailableDerailleurs and ErectricRearDerailleurs but not here. Membership in
                /// one list therefore says nothing about another.
                /// </summary>
                public static readonly IList<string> Max11GearDerailleurs = new List<string>
                    {
                        ModelNoes.Rd9070,
                        ModelNoes.Rd6870SS,
                        ModelNoes.Rd6870GS,
                        ModelNoes.RdM9050GS,
                        ModelNoes.RdM9050SGS,
                        ModelNoes.RdR8050GS,
                        ModelNoes.RdR8050SS
                    };

                /// <summary>
                /// 電動リアDerailleur
                /// </summary>
                public static readonly IList<string> ErectricRearDerailleurs = new List<string>
                                                                              {
                                                                                  ModelNoes.RdM8050GS,
                                                                                  ModelNoes.RdM9050GS,
                                                                                  ModelNoes.RdM9050SGS,
                                                                                  ModelNoes.MuS705,
                                                                              };

                /// <summary>
                /// Low側の設定が不要なFD
                /// </summary>
                public static readonly IList<string> LowSideSettingUnNeededFDs = new List<string>
                                                                                 {
                                                                                     ModelNoes.FdM9050,
                                                                                     ModelNoes.FdM9070,
                                                                                     ModelNoes.FdR9150,
                                                                                     ModelNoes.FdR8050
                                                                                 };
            }

            /// <summary>
            /// 表示用製品モデルNO
            /// </summary>
            public static class ModelNoes
            {
                /// <summary>
                /// SM-PCE1 装置
                /// </summary>
                public const string SmPce1 = "SM-PCE1";

                /// <summary>
                /// SM-BMR1 装置
                /// </summary>
                public const string SmBmr1 = "SM-BMR1";

                /// <summary>
                /// SM-BTR1 装置
                /// </summary>
                public const string SmBtr1 = "SM-BTR1";

                /// <summary>
                /// SM-EW67-A/E 装置
                /// </summary>
                public const string SmEw67AE = "SM-EW67-A-E";

                /// <summary>
                /// FD-6770 装置
                /// </summary>
                public const string Fd6770 = "FD-6770";

                /// <summary>
                /// RD-6770 装置
                /// </summary>
                public const string Rd6770 = "RD-6770";

                /// <summary>
                /// ST-6770-L 装置
                /// </summary>
                public const string St6770L = "ST-6770-L";

                /// <summary>
                /// ST-6770-R  装置
                /// </summary>
                public const string St6770R = "ST-6770-R";

                /// <summary>
                /// SW-R600 装置
                /// </summary>
                public const string SwR600 = "SW-R600";

                /// <summary>
                /// SW-R671-L 装置
                /// </summary>
                public const string SwR671L = "SW-R671-L";

                /// <summary>
                /// SW-R671-R 装置
                /// </summary>
                public const string SwR671R = "SW-R671-R";

                /// <summary>
                /// 820-00-878 (2/3-position Switch) 装置
                /// </summary>
                public const string SwRl70 = "820-00-878 (2/3-position Switch)";

                /// <summary>
                /// 820-00-876 (Front Fork Actuator) 装置
                /// </summary>
                public const string SmMu70 = "820-00-876 (Front Fork Actuator)";

                /// <summary>
                /// 820-00-877 (Rear Shock Actuator) 装置
                /// </summary>
                public const string SmMu75 = "820-00-877 (Rear Shock Actuator)";

                /// <summary>
                /// SM-BMR2 装置
                /// </summary>
                public const string SmBmr2 = "SM-BMR2";

                /// <summary>
                /// SM-EW90-A 装置
                /// </summary>
                public const string SmEw90A = "SM-EW90-A";

                /// <summary>
                /// FD-9070 装置
                /// </summary>
                public const string Fd9070 = "FD-9070";

                /// <summary>
                /// RD-9070 装置
                /// </summary>
                public const string Rd9070 = "RD-9070";

                /// <summary>
                /// ST-9070-L 装置
                /// </summary>
                public const string St9070L = "ST-9070-L";

                /// <summary>
                /// ST-9070-R 装置
                /// </summary>
                public const string St9070R = "ST-9070-R";

                /// <summary>
                /// ST-9071-L 装置
                /// </summary>
                public const string St9071L = "ST-9071-L";

                /// <summary>
                /// ST-9071-R 装置
                /// </summary>
                public const string St9071R = "ST-9071-R";

                /// <summary>
                /// SW-9071-L 装置
                /// </summary>
                public const string Sw9071L = "SW-9071-L";

                /// <summary>
                /// SW-9071-R 装置
                /// </summary>
                public const string Sw9071R = "SW-9071-R";

                /// <summary>
                /// SM-EWW01 装置
                /// </summary>
                public const string SmEww01 = "SM-EWW01";

                /// <summary>
                /// SW-R610 装置
                /// </summary>
                public const string SwR610 = "SW-R610";

                /// <summary>
                /// SM-BTR2 装置
                /// </summary>
                public const string SmBtr2 = "SM-BTR2";

                /// <summary>
                /// SM-EW90-B 装置
                /// </summary>
                public const string SmEw90B = "SM-EW90-B";

                /// <summary>
                /// ST-R785-L 装置
                /// </summary>
                public const string StR785L = "ST-R785-L";

                /// <summary>
                /// ST-R785-R 装置
                /// </summary>
                public const string StR785R = "ST-R785-R";

                /// <summary>
                /// SC-S705 装置
                /// </summary>
                public const string ScS705 = "SC-S705";

                /// <summary>
                /// MU-S705 装置
                /// </summary>
                public const string MuS705 = "MU-S705";

                /// <summary>
                /// ST-S705-R 装置
                /// </summary>
                public const string StS705 = "ST-S705-R";

                /// <summary>
                /// SW-S705 装置
                /// </summary>
                public const string SwS705 = "SW-S705";

                /// <summary>
                /// FD-6870 装置
                /// </summary>
                public const string Fd6870 = "FD-6870";

                /// <summary>
                /// RD-6870-SS 装置
                /// </summary>
                public const string Rd6870SS = "RD-6870-SS";

                /// <summary>
                /// RD-6870-GS 装置
                /// </summary>
                public const string Rd6870GS = "RD-6870-GS";

                /// <summary>
                /// ST-6870-L 装置
                /// </summary>
                public const string St6870L = "ST-6870-L";

                /// <summary>
                /// ST-6870-R 装置
                /// </summary>
                public const string St6870R = "ST-6870-R";

                /// <summary>
                /// ST-6871-L 装置
                /// </summary>
                public const string St6871L = "ST-6871-L";

                /// <summary>
                /// ST-6871-R 装置
                /// </summary>
                public const string St6871R = "ST-6871-R";

                /// <summary>
                /// DU-E6000 装置
                /// </summary>
                public const string DuE6000 = "DU-E6000";

                /// <summary>
                /// SC-E6000 装置
                /// </summary>
                public const string ScE6000 = "SC-E6000";

                /// <summary>
                /// SW-E6000 装置
                /// </summary>
                public const string SwE6000 = "SW-E6000";

                /// <summary>
                /// BT-E6000 装置
                /// </summary>
                public const string BtE6000 = "BT-E6000";

                /// <summary>
                /// SW-E6000 for Assist 装置
                /// </summary>
                public const string SwE6000L = "SW-E6000 for Assist";

                /// <summary>
                /// SW-E6000 for Shift 装置
                /// </summary>
                public const string SwE6000R = "SW-E6000 for Shift";

                /// <summary>
                /// SC-M9050 装置
                /// </summary>
                public const string ScM9050 = "SC-M9050";

                /// <summary>
                /// FD-M9050 装置
                /// </summary>
                public const string FdM9050 = "FD-M9050";

                /// <summary>
                /// FD-M9070 装置
                /// </summary>
                public const string FdM9070 = "FD-M9070";

                /// <summary>
                /// RD-M9050-GS 装置
                /// </summary>
                public const string RdM9050GS = "RD-M9050-GS";

                /// <summary>
                /// RD-M9050-SGS 装置
                /// </summary>
                public const string RdM9050SGS = "RD-M9050-SGS";

                /// <summary>
                /// 820-09-006 (3-position Switch) 装置
                /// </summary>
                public const string SwRl71 = "820-09-006 (3-position Switch)";

                /// <summary>
                /// 820-09-002 (Front Fork Actuator) 装置
                /// </summary>
                public const string SmMu71 = "820-09-002 (Front Fork Actuator)";

                /// <summary>
                /// 820-09-010 (Rear Shock Actuator) 装置
                /// </summary>
                public const string SmMu76 = "820-09-010 (Rear Shock Actuator)";

                /// <summary>
                /// SW-M9050-L for Shift 装置
                /// </summary>
                public const string SwM9050L = "SW-M9050-L for Shift";

                /// <summary>
                /// SW-M9050-R 装置
                /// </summary>
                public const string SwM9050R = "SW-M9050-R";

                /// <summary>
                /// SW-M9050-L for Assist 装置
                /// </summary>
                public const string SwM9050LA = "SW-M9050-L for Assist";

                /// <summary>
                /// DU-E6001 装置
                /// </summary>
                public const string DuE6001 = "DU-E6001";

                /// <summary>
                /// BT-E6010 装置
                /// </summary>
                public const string BtE6010 = "BT-E6010";

                /// <summary>
                /// BT-E6001 装置
                /// </summary>
                public const string BtE6001 = "BT-E6001";

                /// <summary>
                /// EW-EX010 装置
                /// </summary>
                public const string EwEx010 = "EW-EX010";

                /// <summary>
                /// DU-E6010 装置
                /// </summary>
                public const string DuE6010 = "DU-E6010";

                /// <summary>
                /// DU-E6050 装置
                /// </summary>
                public const string DuE6050 = "DU-E6050";

                /// <summary>
                /// SC-E6010 装置
                /// </summary>
                public const string ScE6010 = "SC-E6010";

                /// <summary>
                /// EW-EX020 装置
                /// </summary>
                public const string EwEx020 = "EW-EX020";

                /// <summary>
                /// SM-RD79A 装置
                /// </summary>
                public const string Smrd79A = "SM-RD79A";

                /// <summary>
                /// RD-7970-A 装置
                /// </summary>
                public const string Rd7970A = "RD-7970-A";

                /// <summary>
                /// RD-6770-A 装置
                /// </summary>
                public const string Rd6770A = "RD-6770-A";

                /// <summary>
                /// BM-DN100 装置
                /// </summary>
                public const string BmDn100 = "BM-DN100";

                /// <summary>
                /// SC-MT800 装置
                /// </summary>
                public const string ScMt800 = "SC-MT800";

                /// <summary>
                /// FD-M8070 装置
                /// </summary>
                public const string FdM8070 = "FD-M8070";

                /// <summary>
                /// RD-M8050-GS 装置
                /// </summary>
                public const string RdM8050GS = "RD-M8050-GS";

                /// <summary>
                /// SW-M8050-L for Shift 装置
                /// </summary>
                public const string SwM8050L = "SW-M8050-L for Shift";

                /// <summary>
                /// SW-M8050-R 装置
                /// </summary>
                public const string SwM8050R = "SW-M8050-R";

                /// <summary>
                /// SW-M8050-L for Assist 装置
                /// </summary>
                public const string SwM8050LA = "SW-M8050-L for Assist";

                /// <summary>
                /// BT-DN110 装置
                /// </summary>
                public const string BtDn110 = "BT-DN110";

                /// <summary>
                /// EW-WU101 装置
                /// </summary>
                public const string EwWu101 = "EW-WU101";

                /// <summary>
                /// FC-R9100-P 装置
                /// </summary>
                public const string FcR9100P = "FC-R9100-P";

                /// <summary>
                /// EW-RS910 装置
                /// </summary>
                public const string EwRs910 = "EW-RS910";

                /// <summary>
                /// EW-RS911 装置
                /// </summary>
                public const string EwRs911 = "EW-RS911";

                /// <summary>
                /// FD-R9150 装置
                /// </summary>
                public const string FdR9150 = "FD-R9150";

                /// <summary>
                /// RD-R9150 装置
                /// </summary>
                public const string RdR9150 = "RD-R9150";

                /// <summary>
                /// ST-R9150-L 装置
                /// </summary>
                public const string StR9150L = "ST-R9150-L";

                /// <summary>
                /// ST-R9150-R 装置
                /// </summary>
                public const string StR9150R = "ST-R9150-R";

                /// <summary>
                /// ST-R9170-L 装置
                /// </summary>
                public const string StR9170L = "ST-R9170-L";

                /// <summary>
                /// ST-R9170-R 装置
                /// </summary>
                public const string StR9170R = "ST-R9170-R";

                /// <summary>
                /// ST-R9160-L 装置
                /// </summary>
                public const string StR9160L = "ST-R9160-L";

                /// <summary>
                /// ST-R9160-R 装置
                /// </summary>
                public const string StR9160R = "ST-R9160-R";

                /// <summary>
                /// ST-R9180-L 装置
                /// </summary>
                public const string StR9180L = "ST-R9180-L";

                /// <summary>
                /// ST-R9180-R 装置
                /// </summary>
                public const string StR9180R = "ST-R9180-R";

                /// <summary>
                /// SW-R9160-L 装置
                /// </summary>
                public const string SwR9160L = "SW-R9160-L";

                /// <summary>
                /// SW-R9160-R 装置
                /// </summary>
                public const string SwR9160R = "SW-R9160-R";

                /// <summary>
                /// Listed in SwitchGroups.SingleButtonSwitches together with SwR9150R, while the
                /// StR9150L and StR9150R pair sits in SprinterAvailableSwitches.
                /// </summary>
                public const string SwR9150L = "SW-R9150-L";

                /// <summary>
                /// The right-hand partner of SwR9150L; the two differ only in the final letter.
                /// </summary>
                public const string SwR9150R = "SW-R9150-R";

                /// <summary>
                /// EW-WU111 装置
                /// </summary>
                public const string EwWu111 = "EW-WU111";

                /// <summary>
                /// DU-E8000 装置
                /// </summary>
                public const string DuE8000 = "DU-E8000";

                /// <summary>
                /// DU-E8080 装置
                /// </summary>
                public const string DuE8080 = "DU-E8080";

                /// <summary>
                /// SC-E8000 装置
                /// </summary>
                public const string ScE8000 = "SC-E8000";

                /// <summary>
                /// SW-E8000-L for Assist 装置
                /// </summary>
                public const string SwE8000L = "SW-E8000-L for Assist";

                /// <summary>
                /// SW-E8000-L for Shift 装置
                /// </summary>
                public const string SwE8000LS = "SW-E8000-L for Shift";

                /// <summary>
                /// BT-E8010 装置
                /// </summary>
                public const string BtE8010 = @"BT-E8010";

                /// <summary>
                /// BT-E8020 装置
                /// </summary>
                public const string BtE8020 = @"BT-E8020";

                /// <summary>
                /// SC-M9051 装置
                /// </summary>
                public const string ScM9051 = "SC-M9051";

                /// <summary>
                /// FD-R8050 装置
                /// </summary>
                public const string FdR8050 = "FD-R8050";

                /// <summary>
                /// RD-R8050-SS 装置
                /// </summary>
                public const string RdR8050SS = "RD-R8050-SS";

                /// <summary>
                /// RD-R8050-GS 装置
                /// </summary>
                public const string RdR8050GS = "RD-R8050-GS";

                /// <summary>
                /// ST-R8050-L 装置
                /// </summary>
                public const string StR8050L = "ST-R8050-L";

                /// <summary>
                /// ST-R8050-R 装置
                /// </summary>
                public const string StR8050R = "ST-R8050-R";

                /// <summary>
                /// ST-R8060-L 装置
                /// </summary>
                public const string StR8060L = "ST-R8060-L";

                /// <summary>
                /// ST-R8060-R 装置
                /// </summary>
                public const string StR8060R = "ST-R8060-R";

                /// <summary>
                /// ST-R8070-L 装置
                /// </summary>
                public const string StR8070L = "ST-R8070-L";

                /// <summary>
                /// ST-R8070-R 装置
                /// </summary>
                public const string StR8070R = "ST-R8070-R";

                /// <summary>
                /// DU-E6002 装置
                /// </summary>
                public const string DuE6002 = "DU-E6002";

                /// <summary>
                /// DU-E6012 装置
                /// </summary>
                public const string DuE6012 = "DU-E6012";

                /// <summary>
                /// SW-E6010-L for Assist 装置
                /// </summary>
                public const string SwE6010L = "SW-E6010-L for Assist";

                /// <summary>
                /// SW-E6010-R 装置
                /// </summary>
                public const string SwE6010R = "SW-E6010-R";

                /// <summary>
                /// SW-E6010-L for Shift 装置
                /// </summary>
                public const string SwE6010LS = "SW-E6010-L for Shift";

                /// <summary>
                /// 応答データ中の装置名に含まれる「BOSCH eBike System」
                /// </summary>
                public const string BoschEBikeSystem = "BOSCH eBike System";

                /// <summary>
                /// 応答データ中の装置名に含まれる「BOSCH eBike DriveUnit」
                /// </summary>
                public const string BoschEBikeDriveUnit = "BOSCH eBike DriveUnit";

                /// <summary>
                /// 応答データ中の装置名に含まれる「BOSCH battery」
                /// </summary>
                public const string BoschBattery = "BOSCH battery";

                /// <summary>
                /// 応答データ中の装置名に含まれる「BOSCH Y-harness」
                /// </summary>
                public const string BoschYHarness = "BOSCH Y-harness";

                /// <summary>
                /// 応答データ中の装置名に含まれる「E-BIKE System」
                /// </summary>
                public const string EBikeSystem = "E-BIKE System";

                /// <summary>
                /// 応答データ中の装置名に含まれる「E-BIKE DriveUnit」
                /// </summary>
                public const string EBikeDriveUnit = "E-BIKE DriveUnit";

                /// <summary>
                /// 応答データ中の装置名に含まれる「E-BIKE Battery」
                /// </summary>
                public const string EBikeBattery = "E-BIKE Battery";

                /// <summary>
                /// 応答データ中の装置名に含まれる「battery」
                /// </summary>
                public const string Battery = "battery";

                /// <summary>
                /// 応答データ中の装置名に含まれる「Connection cable」
                /// </summary>
                public const string Cable = "Connection cable";

                /// <summary>
                /// 応答データ中の装置名に含まれる「Others」
                /// </summary>
                public const string DuBtOthers = "Others";

                /// <summary>
                /// 応答データ中の装置名に含まれる「Unknown」
                /// </summary>
                public const string DuBtUnknown = "Unknown";
            }

            /// <summary>
            /// SwitchCondition用表示名
            /// </summary>
            public static class SwitchConditionTexts
            {
                /// <summary>
                /// FdUp and FdDown match SW_FD_SHIFT_UP and SW_FD_SHIFT_DOWN by name. Nothing in
                /// this class links a text to a value, so that pairing is kept by naming alone.
                /// </summary>
                public const string FdUp = "Front Shift Up";

                /// <summary>
                /// Differs from FdUp only in its last word. Every up/down pair here follows that
                /// form except SusUp and SusDown.
                /// </summary>
                public const string FdDown = "Front Shift Down";

                /// <summary>
                /// The same text as RearUp, so a lookup from the displayed text back to a member
                /// cannot tell RdUp from RearUp.
                /// </summary>
                public const string RdUp = "Rear Shift Up";

                /// <summary>
                /// The same text as RearDown; see RdUp.
                /// </summary>
                public const string RdDown = "Rear Shift Down";

                /// <summary>
                /// Firmer pairs with Up and Softer with Down, so these two texts share no word with
                /// their member names.
                /// </summary>
                public const string SusUp = "Firmer";

                /// <summary>
                /// The down counterpart of SusUp.
                /// </summary>
                public const string SusDown = "Softer";

                /// <summary>
                /// Repeats the text of RdUp under a separate constant, so either can be changed
                /// without touching the other.
                /// </summary>
                public const string RearUp = "Rear Shift Up";

                /// <summary>
                /// Repeats the text of RdDown; see RearUp.
                /// </summary>
                public const string RearDown = "Rear Shift Down";
                
                /// <summary>
                /// Display alone. DisplayLight starts with the same word, so a prefix test for
                /// "Display" would match both.
                /// </summary>
                public const string Display = "Display";
                
                /// <summary>
                /// Contains a slash, so splitting texts on '/' would cut this one in two.
                /// </summary>
                public const string DisplayLight = "Display/Light";
                
                /// <summary>
                /// Pairs with AssistDown. The function ID for assist items is
                /// Units.SwitchTypeAssist = 2, which is separate from these texts.
                /// </summary>
                public const string AssistUp = "Assist Up";
                
                /// <summary>
                /// The down counterpart of AssistUp.
                /// </summary>
                public const string AssistDown = "Assist Down";
                
                /// <summary>
                /// Right is declared before Left here, while the switch values put the left screen
                /// at 4 and the right at 5.
                /// </summary>
                public const string CycleRight = "Cycle Computer(Right)";
                
                /// <summary>
                /// Matches SW_CYCLE_COMPUTER_LEFT_SCREEN = 4 by name.
                /// </summary>
                public const string CycleLeft = "Cycle Computer(Left)";
                
                /// <summary>
                /// Matches SW_DFLY_CH1 = 10 by name. The four channel texts differ only in their
                /// final digit, 1 to 4.
                /// </summary>
                public const string DflyCH1 = "D-FLY Ch1";
                
                /// <summary>
                /// Channel 2, matching SW_DFLY_CH2 = 11 by name.
                /// </summary>
                public const string DflyCH2 = "D-FLY Ch2";
                
                /// <summary>
                /// Channel 3, matching SW_DFLY_CH3 = 12 by name.
                /// </summary>
                public const string DflyCH3 = "D-FLY Ch3";
                
                /// <summary>
                /// Channel 4, matching SW_DFLY_CH4 = 13 by name.
                /// </summary>
                public const string DflyCH4 = "D-FLY Ch4";
            }
        }

        /// <summary>
        /// ウィンドウ間で送受信するメッセージ
        /// </summary>
        public static class WindowMessages
        {
            /// <summary>
            /// プロセス間メッセージ:再接続に失敗した
            /// </summary>
            public const uint WM_PCINTERFACEDEVICE_RECONNECTION_FAILED  = 0x00008200;

            /// <summary>
            /// プロセス間メッセージ:通信エラーが発生
            /// </summary>
            public const uint WM_PCINTERFACEDEVICE_COMMUNICATION_ERROR  = 0x00008201;
        }

        /// <summary>
        /// 予約スロット番号
        /// </summary>
        public static class ReservedSlotNo
        {
            /// <summary>
            /// ブートローダ
            /// </summary>
            public const int BootLoader = 31;
        }

        /// <summary>
        /// PowerMeter設定情報
        /// </summary>
        public static class PowerMeter
        {
            /// <summary>
            /// SLOT No.
            /// </summary>
            public const byte SLOT_NO = 0;
        }

        /// <summary>
        /// タイムアウト関連の値
        /// </summary>
        public static class Timeouts
        {
            /// <summary>
            /// デフォルトのタイムアウト秒（単位：秒）
            /// </summary>
            public const int Default = 3000;

            /// <summary>
            /// PC接続モードを終了する際に送信するSTP後の待ち時間（SW-M9050を使用した時に送信する時間と合わせる）
            /// </summary>
            public const int EndPcConnectMode = 300;

            /// <summary>
            /// パワーメーター制御用
            /// </summary>
            public const int PowerControl = 5000;
            
            /// <summary>
            /// RDシフト時間のタイムアウト時間
            /// </summary>
            public const int RdShiftTopAndLow = 7000;

            /// <summary>
            /// MUS705シフト時間のタイムアウト時間
            /// </summary>
            public const int MUS705ShiftTimeOut = 5000;

            /// <summary>
            /// Diag時のBMR2測定タイムアウト
            /// </summary>
            public const int Diagnosis_BMR2 = 5000;

            /// <summary>
            /// Diag時のBTR2測定タイムアウト
            /// </summary>
            public const int Diagnosis_BTR2 = 5000;

            /// <summary>
            /// ユニットデータ線用
            /// </summary>
            public const int UnitData = 100;

            /// <summary>
            /// ユニットデータ線での保護判定時間
            /// </summary>
            public const int UnitDataProtectionLog = 1000;

            /// <summary>
            /// ファームウェア関連のタイムアウト秒（単位：秒）
            /// </summary>
            public static class Firmware
            {
                /// <summary>
                /// ダウンロードモードに移行するのにかかる時間
                /// </summary>
                public const int FirmUp = 2000;

                /// <summary>
                /// アップデートモード確認
                /// </summary>
                public const int Start = 1200;

                /// <summary>
                /// 一括書き込み開始アドレスの設定タイムアウト
                /// </summary>
                public const int WriteAddressSet = 1200;

                /// <summary>
                /// 一括書き込みスタートフラグ・チェックサム値のクリアタイムアウト
                /// </summary>
                public const int ClearChecksum = 1200;

                /// <summary>
                /// ファームウェアの転書き込みのチェックサム設定のタイムアウト
                /// </summary>
                public const int Checksum = 1200;

                /// <summary>
                /// 一括書き込み終了タイムアウト
                /// </summary>
                public const int Finish = 3000;

                /// <summary>
                /// ファームウェアのリセットコマンドタイムアウト
                /// </summary>
                public const int Reset = 2000;

                /// <summary>
                /// データを書き込む際のタイムアウト時間
                /// </summary>
                public const int WritePage = 1200;

                /// <summary>
                /// アップデートモードの確認
                /// </summary>
                public const int SettingChange = 2000;

                /// <summary>
                /// 旧Upate2i用ファームアップ開始処理タイムアウト
                /// </summary>
                public const int UpdateStart = 45000;

                /// <summary>
                /// ユニットデータ送信開始後、最初の1回目のデータ送信時のタイムアウト
                /// </summary>
                public const int DataFirst = 21000;

                /// <summary>
                /// ユニットデータ送信開始後、最初の1回目以外のデータ送信時のタイムアウト
                /// </summary>
                public const int DataNotFirst = 1500;

                /// <summary>
                /// Boot->RAM通信コマンドタイムアウト
                /// </summary>
                public const int PowerMeterStart = 6000;

                /// <summary>
                /// Nested in Timeouts.Firmware, it shares its name with the class nested in
                /// Firmware_Gen3. Only the enclosing class decides which of the two Default values
                /// a reference gets.
                /// </summary>
                public static class Renesas
                {
                    /// <summary>
                    /// 1000, a third of Timeouts.Default at 3000. Inside this nested class the
                    /// simple name Default means this member, not the outer one.
                    /// </summary>
                    public const int Default = 1000;
                }
            }

            /// <summary>
            /// 第三世代以降のみで使用するファームウェア関連のタイムアウト秒（単位：秒）
            /// </summary>
            public static class Firmware_Gen3
            {
                /// <summary>
                /// ファームアップ Data RequestコマンドFirst（旧コードでは1200）
                /// </summary>
                public const int DataFirst = 25000;

                /// <summary>
                /// Data送信要求（ホスト→ユニット）
                /// </summary>
                public const int UpdateData = 3000;

                /// <summary>
                /// 転送開始要求（ホスト→ユニット）
                /// </summary>
                public const int TransferStart = 3000;

                /// <summary>
                /// 転送終了要求（ホスト→ユニット）
                /// </summary>
                public const int TransferEnd = 3000;

                /// <summary>
                /// チェックサム要求（ホスト→ユニット）
                /// </summary>
                public const int Checksum = 3000;

                /// <summary>
                /// The same name and shape as the class nested in Timeouts.Firmware; only
                /// Firmware_Gen3 in the path tells them apart.
                /// </summary>
                public static class Renesas
                {
                    /// <summary>
                    /// Equals the other nested Default at 1000 but is declared separately, so a
                    /// change to one does not reach the other.
                    /// </summary>
                    public const int Default = 1000; // マイコンプログラミング転送（第三世代以降）
                }
            }
        }

        /// <summary>
        /// リトライ回数関連の値
        /// </summary>
        public static class RetryCount
        {
            /// <summary>
            /// デフォルトのリトライ回数
            /// </summary>
            public const int Default = 2;

            /// <summary>
            /// パワーメーター制御用
            /// </summary>
            public const int PowerControl = 30;

            /// <summary>
            /// ファームウェアの時のリトライ回数
            /// </summary>
            public const int Firmware = 5;

            /// <summary>
            /// ファームウェアのシーケンスリトライ（更新モード遷移で使用）
            /// </summary>
            public const int FirmwareSequence = 3;

            /// <summary>
            /// FirmUpのリトライ回数
            /// </summary>
            public const int FirmUp = 3;

            /// <summary>
            /// DiagConfigのリトライ回数
            /// </summary>
            public const int UnitData = 2;
        }

        /// <summary>
        /// リトライするまでの時間
        /// </summary>
        public static class RetryInterval
        {
            /// <summary>
            /// パワーメーター制御用
            /// </summary>
            public const int PowerControl = 2000;
        }
    }
}
