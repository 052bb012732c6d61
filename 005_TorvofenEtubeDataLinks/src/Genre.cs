/*
 * Maps each bike type to the set of genres it belongs to through a GenreAttribute on every
 * BikeType member. Genre is a bit-flag set, so one type can carry several genres. For example,
 * Road carries ROAD11s | ROAD10s = 0x06, and both CityTrekking and EMTB include EMTB2, so a test
 * for EMTB2 matches either type.
 */
using System;
using System.Linq;

using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    #region BikeType

    /// <summary>
    /// 自転車の種類を表すジャンル
    /// </summary>
    public enum BikeType : int
    {
        /// <summary>
        /// 自転車のジャンルが不明
        /// </summary>
        [GenreAttribute(EtubeDataLinks.Genre.None)]
        Unknown = 0,
        /// <summary>
        /// ロードタイプ
        /// </summary>
        [GenreAttribute(EtubeDataLinks.Genre.ROAD11s | EtubeDataLinks.Genre.ROAD10s)]
        Road = 1,
        /// <summary>
        /// MTBタイプ
        /// </summary>
        [GenreAttribute(EtubeDataLinks.Genre.MTB)]
        MTB = 2,
        /// <summary>
        /// CUタイプ
        /// </summary>
        [GenreAttribute(EtubeDataLinks.Genre.UrbanCity)]
        UrbanCity = 3,

        /// <summary>
        /// CGX, CGZタイプ
        /// </summary>
        [GenreAttribute(EtubeDataLinks.Genre.CityTrekking | EtubeDataLinks.Genre.EMTB2)]
        CityTrekking = 4,

        /// <summary>
        /// EMTBタイプ
        /// </summary>
        [GenreAttribute(EtubeDataLinks.Genre.EMTB1 | EtubeDataLinks.Genre.EMTB2)]
        EMTB = 5,

        /// <summary>
        /// EMTB以外の電動アシストタイプ
        /// </summary>
        [GenreAttribute(EtubeDataLinks.Genre.OhterEBike)]
        OtherEBike = 6,

        /// <summary>
        /// SingleSpeedタイプ
        /// </summary>
        [GenreAttribute(EtubeDataLinks.Genre.All)]
        Single = 7,
        
        /// <summary>
        /// その他
        /// </summary>
        [GenreAttribute(Genre.None)]
        Manual = 8,

        /// <summary>
        /// パワーメーター（E-OPTIS MCR）
        /// </summary>
        [GenreAttribute(Genre.None)]
        PowerMeter = 9,

        /// <summary>
        /// デモ車(自転車タイプとしては選べない)
        /// </summary>
        [GenreAttribute(Genre.None)]
        BIKE_Demo5 = 12,

        /// <summary>
        /// スピード型電動アシスト車(自転車タイプとしては選べない)
        /// </summary>
        [GenreAttribute(Genre.None)]
        SPEED_ELECTRIC = 13,
    }
    
    #endregion

    #region Genre

    /// <summary>
    /// Each genre owns one bit in the low byte, so membership is tested with (genres &amp; Genre.X)
    /// != 0.
    /// </summary>
    [Flags]
    public enum Genre : uint
    {
        None = 0x00000000,
        MTB = 0x00000001,
        ROAD11s = 0x00000002,
        ROAD10s = 0x00000004,
        UrbanCity = 0x00000008,
        CityTrekking = 0x00000010,
        EMTB1 = 0x00000020,
        EMTB2 = 0x00000040,
        OhterEBike = 0x00000080,
        /// <summary>
        /// All is the eight genre bits together, 0xFF, which is what Single carries; it does not
        /// include Invalid.
        /// </summary>
        All = 0x000000FF,
        /// <summary>
        /// Invalid uses the top bit, outside All and every other member, so it never overlaps a
        /// combination of real genres.
        /// </summary>
        Invalid = 0x80000000,
    }

    #endregion
}
