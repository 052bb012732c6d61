namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 機種判別情報（PU_MD_MODEL_GET の応答 7バイト）の各バイトの値
    /// <para>並びは MDU、MT-DU、CVT、CVC、CCU、CWU、BB の順。</para>
    /// </summary>
    public enum CmdDataParameter : byte
    {
        /// <summary>MDU：DU-E8000</summary>
        MduE8000 = 0x00,
        /// <summary>MDU：DU-E8080</summary>
        MduE8080 = 0x01,
        /// <summary>MT-DU：E8000</summary>
        MtDuE8000 = 0x00,
        /// <summary>CVT：E8000</summary>
        CvtE8000 = 0x00,
        /// <summary>CVC：E8000</summary>
        CvcE800 = 0x00,
        /// <summary>CCU：E8000</summary>
        CcuE8000 = 0x00,
        /// <summary>CWU：E8000</summary>
        CwuE8000 = 0x00,
        /// <summary>BB：ブーストのドライブユニット</summary>
        BbBoostDriveUnit = 0x00,
    }
}
