using System;

namespace Myextensions
{
    public static class DateTimeHelpers
    {
        /// <summary>
        /// Date and time in the long form of the current culture.
        /// </summary>
        public static string FormatLong(this DateTime dateTime)
        {
            return dateTime.ToString("f");
        }
    }
}
