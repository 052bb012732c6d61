using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ユニット（DCC）コマンド定義。
    /// <para>グループコード（DCC_Addr）とコマンドコード（xx_Cmd）の表。</para>
    /// <para>応答のコマンドコードは要求のコマンドコードに 0x02 を立てた値（EtubeDataLinksUnitCommand）。
    /// そのため要求のコマンドコードは 0x02 のビットを立てない。</para>
    /// <para>同じ番号を直接書いている箇所（0x01/0x1C、0x32/0x10 など）と同じ値にしている。</para>
    /// </summary>
    public static class UnitCommandDefine
    {
        /// <summary>
        /// DCCグループコード。
        /// </summary>
        public enum DCC_Addr : byte
        {
            /// <summary>システムコントロール（UNIT_xxx）</summary>
            SC = 0x01,
            /// <summary>Di2アダプター（APU_xxx）</summary>
            APU = 0x03,
            /// <summary>スイッチ（ST_xxx）</summary>
            ST = 0x04,
            /// <summary>スイッチ（SW_xxx）。ST と同じグループ。</summary>
            SW = 0x04,
            /// <summary>ドライブユニット（PU_MD_xxx）</summary>
            MD = 0x16,
            /// <summary>PC接続の制御（PCA_COM_MODE_SET など）</summary>
            CC = 0x32,
            /// <summary>PCアプリ（PCA_xxx）。CC と同じグループ。</summary>
            PCA = 0x32,
            /// <summary>無線（DCC_CMD_RF_xxx）</summary>
            LT = 0x40,
        }

        /// <summary>
        /// PC接続の制御コマンド（DCC_Addr.CC）。
        /// </summary>
        public enum CC_Cmd : byte
        {
            /// <summary>PC接続モード設定</summary>
            PCA_COM_MODE_SET = 0x10,
            /// <summary>PC接続モード切替完了（PCA_COM_MODE_SET の応答 0x12 と同じ値）</summary>
            PCA_TUNE_CP_GET = 0x12,
            /// <summary>アップデート状態設定</summary>
            PCA_UPDATE_SET = 0x20,
            /// <summary>PnP再実行</summary>
            PCA_RESET_PNP_SET_C = 0x28,
            /// <summary>セキュアコード設定</summary>
            PCA_SECURE_CODE_SET = 0x30,
        }

        /// <summary>
        /// システムコントロールコマンド（DCC_Addr.SC）。
        /// </summary>
        public enum SC_Cmd : byte
        {
            /// <summary>ファームウェアバージョン取得</summary>
            UNIT_FW_VER_GET = 0x14,
            /// <summary>シリーズ番号・ユニット番号取得</summary>
            UNIT_STOCK_NO_GET = 0x1C,
            /// <summary>接続スロット取得</summary>
            UNIT_SLOT_NO_GET = 0x34,
            /// <summary>シリアル番号取得（Unit.GetSerialNo の 1/60）</summary>
            UNIT_SERIAL_NO_GET = 0x3C,
        }

        /// <summary>
        /// スイッチコマンド（DCC_Addr.SW）。
        /// </summary>
        public enum SW_Cmd : byte
        {
            /// <summary>スイッチタイプ設定</summary>
            SW_TYPE_SET = 0x40,
            /// <summary>スイッチタイプ取得</summary>
            SW_TYPE_GET = 0x44,
        }

        /// <summary>
        /// スイッチコマンド（DCC_Addr.ST）。
        /// </summary>
        public enum ST_Cmd : byte
        {
            /// <summary>部品番号取得</summary>
            ST_PART_GET = 0x9C,
        }

        /// <summary>
        /// PCアプリコマンド（DCC_Addr.PCA）。
        /// </summary>
        public enum PCA_Cmd : byte
        {
            /// <summary>メモリデータの場所取得（EtubeDataLinksMemoryData の 50/132）</summary>
            PCA_DATA_VALUE_PART_UNIT_GET = 0x84,
            /// <summary>メモリデータ値取得（EtubeDataLinksMemoryData の 50/140）</summary>
            PCA_DATA_VALUE_PART_PC_GET = 0x8C,
            /// <summary>部品番号取得</summary>
            PCA_PART_GET = 0x9C,
            /// <summary>ユニット経由のメモリデータ取得（EtubeDataLinksMemoryData の 50/188）</summary>
            DCC_CMD_PCA_DATA_VIA_UNIT_GET = 0xBC,
            /// <summary>利用履歴取得（EtubeDataLinksMemoryData の 50/196）</summary>
            PCA_HIST_USE_GET = 0xC4,
            /// <summary>障害履歴取得（EtubeDataLinksMemoryData の 50/204）</summary>
            PCA_HIST_ERR_GET = 0xCC,
        }

        /// <summary>
        /// ドライブユニットコマンド（DCC_Addr.MD）。
        /// </summary>
        public enum MD_Cmd : byte
        {
            /// <summary>機種判別情報取得（設定は PU_MD_MODEL_SET 0x78）</summary>
            PU_MD_MODEL_GET = 0x7C,
        }

        /// <summary>
        /// 無線コマンド（DCC_Addr.LT）。
        /// </summary>
        public enum LT_Cmd : byte
        {
            /// <summary>無線チップのファームウェアバージョン取得</summary>
            DCC_CMD_RF_FWVER_GET_C = 0x2C,
        }

        /// <summary>
        /// Di2アダプターコマンド（DCC_Addr.APU）。
        /// </summary>
        public enum APU_Cmd : byte
        {
            /// <summary>診断（SmBmr1Unit.DiagnosisUnit。応答はその先のシステムの異常ビット2バイト、Di2AdapterErrorConverter）</summary>
            APU_TEST_SET = 0x00,
        }

        /// <summary>
        /// アップデート状態（PCA_UPDATE_SET のパラメータ）。
        /// </summary>
        public enum UpdateState : byte
        {
            /// <summary>通常</summary>
            Normal = 0x00,
            /// <summary>アップデート中</summary>
            Updating = 0x01,
        }

        /// <summary>
        /// エラー応答のエラーコード（応答パラメータの先頭バイト）。
        /// </summary>
        public enum ErrCode : byte
        {
            /// <summary>パラメータエラー</summary>
            PARAM_ERROR = 0x11,
            /// <summary>対象外のコマンド</summary>
            COMMAND_ERROR = 0x16,
            /// <summary>ダウンロードモード（電源の入っていないマイコンがある）</summary>
            DOWNLOAD_MODE_ERROR = 0x17,
            /// <summary>マイコン間のバージョン不一致</summary>
            MICROCOMPUTER_VERSION_ERROR = 0x18,
            /// <summary>不明なエラー</summary>
            UNKNOWN_ERROR = 0xFF,
        }

        /// <summary>
        /// エラー値をエラーコードに変換します。定義にない値は UNKNOWN_ERROR。
        /// </summary>
        /// <param name="errorByte">エラー値</param>
        /// <returns>エラーコード</returns>
        public static ErrCode GetErrCode(byte errorByte)
        {
            return Enum.IsDefined(typeof(ErrCode), errorByte) ? (ErrCode)errorByte : ErrCode.UNKNOWN_ERROR;
        }

        /// <summary>
        /// エラー値の名前を返します（ログ用）。
        /// </summary>
        /// <param name="errorByte">エラー値</param>
        /// <returns>エラー名</returns>
        public static string GetErrText(byte errorByte)
        {
            return GetErrCode(errorByte).ToString();
        }
    }
}
