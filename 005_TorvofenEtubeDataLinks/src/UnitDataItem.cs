/*
 * Holds one named, categorized value of Unit communication data as three properties that can each
 * be set separately, with no checks.
 */
using System;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// Unit 通信データの項目情報
    /// </summary>
    public class UnitDataItem
    {
        /// <summary>
        /// Stays null until Name is set.
        /// </summary>
        private string name;
        /// <summary>
        /// 項目名
        /// </summary>
        public string Name { get { return this.name; } set { this.name = value; } }

        /// <summary>
        /// 値
        /// </summary>
        private Object value;
        /// <summary>
        /// Typed as Object, so readers must cast to the stored type.
        /// </summary>
        public Object Value { get { return this.value; } set { this.value = value; } }

        /// <summary>
        /// 分類名
        /// </summary>
        private string category;
        /// <summary>
        /// Like Name, null until assigned.
        /// </summary>
        public string Category { get { return this.category; } set { this.category = value; } }

    }
}
