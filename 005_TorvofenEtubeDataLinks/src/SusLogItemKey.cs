namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// dbSETLogテーブルのItemPosition列で使用する定数クラス
    /// </summary>
    public static class SusLogItemKey
    {
        /// <summary>
        /// SUSタイプ(0=シングル,1＝ハードコントロール)
        /// </summary>
        public const string SusType = "sus_type";

        /// <summary>
        /// フロント1ポジションストローク値
        /// </summary>
        public const string SusPos1Front = "sus_pos1_front";

        /// <summary>
        /// リヤ1ポジションストローク値 
        /// </summary>
        public const string SusPos1Rear = "sus_pos1_rear";

        /// <summary>
        /// 1ポジションCTD
        /// </summary>
        public const string SusPos1Ctd = "sus_pos1_ctd";

        /// <summary>
        /// フロント2ポジションストローク値
        /// </summary>
        public const string SusPos2Front = "sus_pos2_front";

        /// <summary>
        /// リヤ2ポジションストローク値 
        /// </summary>
        public const string SusPos2Rear = "sus_pos2_rear";

        /// <summary>
        /// 2ポジションCTD
        /// </summary>
        public const string SusPos2Ctd = "sus_pos2_ctd";

        /// <summary>
        /// フロント3ポジションストローク値
        /// </summary>
        public const string SusPos3Front = "sus_pos3_front";

        /// <summary>
        /// リヤ3ポジションストローク値 
        /// </summary>
        public const string SusPos3Rear = "sus_pos3_rear";

        /// <summary>
        /// 3ポジションCTD
        /// </summary>
        public const string SusPos3Ctd = "sus_pos3_ctd";
    }
}
