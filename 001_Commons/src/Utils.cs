using System.Collections.Generic;

namespace Commons
{
    public static class Utils
    {
        /// <summary>
        /// Pairs the elements of first and second by position, as long as the shorter one lasts.
        /// </summary>
        public static IEnumerable<EtubeTuple<T1, T2>> Zip<T1, T2>(IEnumerable<T1> first, IEnumerable<T2> second)
        {
            using (var e1 = first.GetEnumerator())
            using (var e2 = second.GetEnumerator())
            {
                while (e1.MoveNext() && e2.MoveNext())
                {
                    yield return EtubeTuple.Create(e1.Current, e2.Current);
                }
            }
        }
    }

    public static class StringUtils
    {
        public static string Join(string separator, IEnumerable<string> values)
        {
            return string.Join(separator, values);
        }
    }
}
