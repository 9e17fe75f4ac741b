/*
 * Culture-independent conversions: decimals print with a dot separator, so 1234.5m gives "1234.5",
 * and dates parse only in exact yyyy-MM-dd form, any other text throwing FormatException.
 */
using System;
using System.Globalization;

namespace Common.Functions
{
    public static class Converters
    {
        public static string DecimalToString(decimal d)
        {
            return d.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// data w formacie yyyy-MM-dd
        /// </summary>
        public static DateTime StringToDate(string s)
        {
            return DateTime.ParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
