/*
 * Formats dates as yyyy-MM-dd text for the external API; a null date becomes an empty string.
 */
using System;

namespace Meltalix.Business.ExternalApi
{
    public static class ExtApiTools
    {
        public static string Date2String(DateTime d)
        {
            return d.ToString("yyyy-MM-dd");
        }

        public static string Date2StringApi(DateTime? d)
        {
            return d.HasValue ? Date2String(d.Value) : string.Empty;
        }
    }
}
