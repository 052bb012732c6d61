/*
 * Groups warranty items into separate lists, one for each item's Category string; a category's
 * list is created the first time an item with that category is added. Looking up a category that
 * has no items returns an empty sequence instead of failing, so Get and ForEachCategoryOfWarranty
 * can be called with any category.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証画面で使用するデータ一覧
    /// </summary>
    class WarrantyData
    {

        /// <summary>
        /// A key exists only after at least one item with that category has been added, so an empty
        /// dictionary means no items at all. Keys use the default case-sensitive string comparison.
        /// </summary>
        private readonly IDictionary<string, IList<WarrantyDataItem>> items = new Dictionary<string, IList<WarrantyDataItem>>();

        /// <summary>
        /// 空かどうか
        /// </summary>
        public bool IsEmpty
        {
            get { return items.Count == 0; }
        }

        /// <summary>
        /// 指定したカテゴリが含まれているか？
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public bool HasCategory(string category)
        {
            return items.ContainsKey(category);
        }

        /// <summary>
        /// 保証データを追加する
        /// </summary>
        /// <param name="item"></param>
        public void Add(WarrantyDataItem item)
        {
            // A null Category makes the dictionary throw ArgumentNullException here.
            if (!items.ContainsKey(item.Category))
            {
                items[item.Category] = new List<WarrantyDataItem>();
            }
            // Items keep their insertion order within a category, and adding the same item twice
            // keeps both copies.
            items[item.Category].Add(item);
        }

        /// <summary>
        /// 指定したカテゴリ内の要素に対して処理を実施する
        /// </summary>
        /// <param name="category"></param>
        /// <param name="action"></param>
        public void ForEachCategoryOfWarranty(string category, Action<WarrantyDataItem> action)
        {
            foreach (var x in this.Get(category))
            {
                action.Invoke(x);
            }
        }

        /// <summary>
        /// 指定したカテゴリの保証データのリストを取得する
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public IEnumerable<WarrantyDataItem> Get(string category)
        {
            if (!items.ContainsKey(category))
            {
                // This lets callers iterate over an unknown category without checking HasCategory
                // first.
                return Enumerable.Empty<WarrantyDataItem>();
            }
            return items[category];
        }
    }
}
