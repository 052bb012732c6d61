using System;
using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// UnitLog定義情報
    /// </summary>
    public class UnitLogDefinitionItem
    {
        /// <summary>
        /// 表示用の文字列を取得します。<br />
        /// !!! 使用例がないので、実際との辻褄は保障しない !!!
        /// </summary>
        public Func<int, String, String, String> GetToShowValueInReport;

        /// <summary>
        /// Unitのログデータ取得メソッド<br />
        /// !!! 使用例がないので、実際との辻褄は保障しない !!!
        /// </summary>
        public Func<byte, Nullable<Int64>> GetUnitLogData;

        /// <summary>
        /// キー
        /// </summary>
        private String key;

        /// <summary>
        /// キー
        /// </summary>
        public String Key { get { return this.key; } set { this.key = value; } }

        /// <summary>
        /// UnitキーeP-bkThの先頭と同じ
        /// </summary>
        private String unitKey;

        /// <summary>
        /// UnitキーeP-bkThの先頭と同じ
        /// </summary>
        public String UnitKey { get { return this.unitKey; } set { this.unitKey = value; } }

        /// <summary>
        /// UnitLog対応バージョン
        /// </summary>
        private FirmwareVersion logEnableVersion;

        /// <summary>
        /// UnitLog対応バージョン
        /// </summary>
        public FirmwareVersion LogEnableVersion { get { return this.logEnableVersion; } set { this.logEnableVersion = value; } }

        /// <summary>
        /// 現在Unit
        /// </summary>
        private Dictionary<String, FirmwareVersion> unitEnableVersion;

        /// <summary>
        /// 現在Unit
        /// </summary>
        public Dictionary<String, FirmwareVersion> duUnitEnableVersion { get { return this.unitEnableVersion; } set { this.unitEnableVersion = value; } }

        /// <summary>
        /// 旧Unit
        /// </summary>
        private FirmwareVersion unitOtherEnableVersion;

        /// <summary>
        /// 旧Unit
        /// </summary>
        public FirmwareVersion duUnitOtherEnableVersion { get { return this.unitOtherEnableVersion; } set { this.unitOtherEnableVersion = value; } }

        /// <summary>
        /// 対応自転車タイプ
        /// </summary>
        private String[] logEnableBikeType;

        /// <summary>
        /// 対応自転車タイプ
        /// </summary>
        public String[] LogEnableBikeType { get { return this.logEnableBikeType; } set { this.logEnableBikeType = value; } }
    }
}
