using System.Linq;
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
    }
}
