using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Commons
{
    public static class Extensions
    {
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }

        public static bool IsMatch(this string text, string pattern)
        {
            return Regex.IsMatch(text, pattern);
        }
        public static string ReplaceRegex(this string text, string pattern, string replacement)
        {
            return Regex.Replace(text, pattern, replacement);
        }

        /// <summary>
        /// Every bit of flag is set in value (a zero flag is always set).
        /// </summary>
        public static bool HasFlag<T>(this T value, T flag) where T : struct, Enum
        {
            return ((Enum)value).HasFlag(flag);
        }

        /// <summary>
        /// The single-bit flags set in value, lowest bit first.
        /// </summary>
        public static IEnumerable<T> GetSingleFlags<T>(this T value) where T : struct, Enum
        {
            int bits = Marshal.SizeOf(Enum.GetUnderlyingType(typeof(T))) * 8;
            for (int i = 0; i < bits; i++)
            {
                var flag = (T)Enum.ToObject(typeof(T), 1UL << i);
                if (((Enum)value).HasFlag(flag))
                {
                    yield return flag;
                }
            }
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// The first element that repeats an earlier one; InvalidOperationException when none does.
        /// </summary>
        public static T FirstDuplicated<T>(this IEnumerable<T> source)
        {
            var seen = new HashSet<T>();
            foreach (var item in source)
            {
                if (!seen.Add(item))
                {
                    return item;
                }
            }
            throw new InvalidOperationException("The sequence has no duplicated element.");
        }

        /// <summary>
        /// The first element of each key, in the order of the source.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var keys = new HashSet<TKey>();
            foreach (var item in source)
            {
                if (keys.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }
    }
}
