using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// ジャンル情報属性クラス
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class GenreAttribute : Attribute
    {
        /// <summary>
        /// ジャンル情報
        /// </summary>
        public Genre Genre { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="genre">ジャンル情報</param>
        public GenreAttribute(Genre genre)
        {
            // Set only here; the private setter keeps the genre fixed once the attribute is placed
            // on a field.
            this.Genre = genre;
        }
    }
}
