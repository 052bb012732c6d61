namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 新規認識中の特殊エラーの原因
    /// </summary>
    public enum UnitRecognitionError
    {
        /// <summary>PCインターフェイス</summary>
        PcInterfaceError,

        /// <summary>マスターが対応外の部品である</summary>
        NotSupportedMasterRecognized,

        /// <summary>違うタイプのマスターが認識されている</summary>
        OtherTypeMasterRecognized,

        /// <summary>FWが古いマスターが認識されている</summary>
        MasterFirmwareTooOld,

        /// <summary>FWが古いマスターが認識されており、FWファイルが見つからない</summary>
        MasterFirmwareTooOldAndFwFileNotFound,

        /// <summary>PCインターフェイスが複数認識されている</summary>
        ExistsMultiplePcInterfaceUnits,

        /// <summary>認識が完了したデバイスの中にDi2アダプタ-がある</summary>
        Di2AdapterError,
    }
}
