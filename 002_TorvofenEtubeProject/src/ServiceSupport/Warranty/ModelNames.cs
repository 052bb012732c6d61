namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証データで型式を見分けるユニットの型式名
    /// </summary>
    public static class ModelNames
    {
        public static readonly string BtE6000 = "BT-E6000";
        public static readonly string BtE6001 = "BT-E6001";
        public static readonly string BtE6010 = "BT-E6010";
        public static readonly string BtE8010 = "BT-E8010";
        public static readonly string BtE8020 = "BT-E8020";
        public static readonly string DuE6000 = "DU-E6000";
        public static readonly string DuE6001 = "DU-E6001";
        public static readonly string DuE6010 = "DU-E6010";
        public static readonly string DuE6050 = "DU-E6050";
    }
}
