/*
 * Holds one named integer test result with its unit, an error flag and an optional
 * string-returning delegate, all set by callers.
 */
using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 產品ELM檔, 內部Data Link Result 所要記錄的測試結果值資料
    /// </summary>
    public class UnitLogDataItem
    {
        /// <summary>
        /// Null until a caller assigns it; nothing in this class ever invokes it.
        /// </summary>
        public Func<int, string, string, string> GetToShowValueInReport;
        public bool IsError;
        private string name;
        private int logValue;
        private string unit;

        public string Name { get => name; set => name = value; }
        public int Value { get => logValue; set => logValue = value; }
        public string Unit { get => unit; set => unit = value; }
        public UnitLogDataItem()
        {
        }
    }
}
