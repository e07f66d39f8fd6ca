using System;
using System.Globalization;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Reads the dates the screens show back into DateTime values.
    /// </summary>
    public static class DateUtil
    {
        /// <summary>
        /// Parses a date in AppConstant.DATEFORMAT_MMDDYYYY, e.g. 03/07/2025. Text in any other form
        /// gives DateTime.MinValue, which callers test for.
        /// </summary>
        public static DateTime GetDateFormatInDateTime(string date)
        {
            DateTime.TryParseExact(date, AppConstant.DATEFORMAT_MMDDYYYY, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime);
            return dateTime;
        }
    }
}
