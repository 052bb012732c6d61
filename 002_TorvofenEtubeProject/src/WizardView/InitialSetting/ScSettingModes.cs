namespace Torvofen.EtubeProject.WizardView.InitialSetting
{
    /// <summary>
    /// サイクルコンピューターの距離単位(ユニットに書き込む値)
    /// </summary>
    public enum DistanceUnitType : byte
    {
        KM = 0,
        MILE = 1,
    }

    /// <summary>
    /// サイクルコンピューターの表示項目(ビットの論理和でユニットに書き込む)
    /// </summary>
    public enum SpeedMode : byte
    {
        DrivingTime = 0x01,
        AverageVelocity = 0x02,
        MaximumVelocity = 0x04,
        RangeOverview = 0x08,
    }

    /// <summary>
    /// ブザー設定
    /// </summary>
    public enum BuzzerMode : byte
    {
        OFF = 0,
        ON = 1,
    }

    /// <summary>
    /// バックライト設定(MINは手動)
    /// </summary>
    public enum BackLightMode : byte
    {
        OFF = 0,
        ON = 1,
        MIN = 2,
    }

    /// <summary>
    /// 表示言語
    /// </summary>
    public enum DisplayLanguage : byte
    {
        English = 0,
        French = 1,
        German = 2,
        Dutch = 3,
        Italian = 4,
        Spanish = 5,
    }
}
