using System;
using System.Globalization;

namespace BELTARIA.Agent.Common.Utilities
{
    public class DateUtility
    {
        /// <summary>
        /// Convert a local time to xml schema dateTime-like string
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string ToLocalString(DateTime date)
        {
            // No offset or 'Z' is written, so the DateTime Kind is lost.
            return date.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        /// <summary>
        /// Convert a time to xml schema dateTime-like string
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static string ToUniversalString(DateTime date)
        {
            // Same format as ToLocalString. No conversion is done, so the value is written as
            // given.
            return date.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        /// <summary>
        /// Parse a xml schema dateTime-like string to local time
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime ToLocalTime(string date)
        {
            // Parses with the current culture. A string without an offset gives Kind Unspecified.
            return DateTime.Parse(date);
        }

        /// <summary>
        /// Parse a xml schema dateTime-like string keeping its time kind
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime ToUtcTime(string date)
        {
            // RoundtripKind keeps "Z" as Utc and an offset as Local. Strings without either stay
            // Unspecified.
            return DateTime.Parse(date, null, DateTimeStyles.RoundtripKind);
        }
    }
}
