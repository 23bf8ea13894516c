using System;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Properties;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    /// <summary>
    /// Wrapper class to provide time conversion functionalities.
    /// </summary>
    public class TimeConverter
    {
        private const string TimestampFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.FFFFFF'Z'";

        /// <summary>
        /// Converts the specified DateTime instance into a string with the following format: yyyy'-'MM'-'dd'T'HH':'mm':'ss.FFFFFF'Z'
        /// As an example, October 12, 1492 12:08:50 noon will be converted into:
        /// 1492-10-12T12:08:50.000000Z
        /// </summary>
        /// <param name="timestamp">DateTime object to be converted</param>
        /// <returns>A string representing the specified DateTime</returns>
        public static string ToString(DateTime timestamp)
        {
            // No time zone conversion takes place: the stored wall-clock time is printed with a
            // literal Z. FFFFFF drops trailing zeros, and drops the dot as well for a zero
            // fraction, so 12:08:50.25 prints as ...T12:08:50.25Z and 12:08:50 as ...T12:08:50Z.
            return timestamp.ToString(TimestampFormat);
        }

        /// <summary>
        /// Converts the specified DateTime instance into an ISO 8601 conform string.
        /// </summary>
        /// <param name="timestamp">DateTime object to be converted</param>
        /// <returns>An ISO 8601 conform string representing the specified DateTime, including timezone.</returns>
        public static string ToIsoString(DateTime timestamp)
        {
            // Unspecified input is treated as local and UTC input is shifted to local. The output
            // carries seven fraction digits and a local offset such as +02:00.
            var convertedTimestamp = TimeZoneInfo.ConvertTime(timestamp, TimeZoneInfo.Local);
            // Set kind to local so O format specifier does not try to convert to utc and appends Z
            convertedTimestamp = DateTime.SpecifyKind(convertedTimestamp, DateTimeKind.Local);
            // Note: use "O"(not "o") format specifier, as that is the one which prints out according to ISO 8601
            return convertedTimestamp.ToString("O");
        }

        /// <summary>
        /// Converts a supplied time and date string into a local DateTime.
        /// If the provided time and date does not match the correct time zone (independently of its
        /// Kind property) an error will be thrown.
        /// </summary>
        /// <param name="timestring">DateTime object to be converted</param>
        /// <returns>DateTime</returns>
        public static DateTime ToLocalDateTime(string timestring)
        {
            DateTime timestamp;
            // Parsing follows the current culture, and this throws only when the text cannot be
            // parsed. Text with an offset or Z comes back already Local; text without one is
            // Unspecified, is taken as local, and stays unchanged.
            if (!DateTime.TryParse(timestring, out timestamp))
            {
                throw new ProcessingException("Time Converter", "Conversion failed. ", string.Format(Resources.E_INVALID_DATETIME, timestring, TimestampFormat));
            }
            if (timestamp.Kind != DateTimeKind.Local)
            {
                timestamp = TimeZoneInfo.ConvertTime(timestamp, TimeZoneInfo.Local);
            }

            return timestamp;
        }

        /// <summary>
        /// Converts the specified S&R timestamp into a DateTime object.
        /// </summary>
        /// <param name="usiTimeSeconds">S&R timestamp</param>
        /// <returns>A DateTime in Local Time specifying date and time</returns>
        public static DateTime GetDateTimeFromUsiTimeSeconds(long usiTimeSeconds)
        {
            // Counts seconds from 1904-01-01 00:00 UTC. The sum is built as a local time, then
            // shifted by the local UTC offset at that instant, so daylight saving applies. At
            // +01:00, an input of 0 gives 01:00 local on the epoch day.
            DateTime timestamp = new DateTime(1904, 1, 1, 0, 0, 0, 0, DateTimeKind.Local).AddSeconds(usiTimeSeconds);
            TimeSpan timevalue = TimeZone.CurrentTimeZone.GetUtcOffset(timestamp);
            timestamp = timestamp.Add(timevalue);
            return timestamp;
        }

        /// <summary>
        /// Converts the specified DateTime object into an S&R timestamp (Time in seconds from January 1, 1904.
        /// </summary>
        /// <param name="timestamp">DateTime object specifying date and time</param>
        /// <returns>S&R timestamp</returns>
        public static long GetUsiTimeSecondsFromDateTime(DateTime timestamp)
        {
            if (timestamp.Kind != DateTimeKind.Local)
            {
                timestamp = TimeZoneInfo.ConvertTime(timestamp, TimeZoneInfo.Local);
            }
            DateTime t1904 = new DateTime(1904, 1, 1, 0, 0, 0, 0, DateTimeKind.Local);
            TimeSpan timevalue = TimeZone.CurrentTimeZone.GetUtcOffset(timestamp);
            // Inverse of GetDateTimeFromUsiTimeSeconds: subtracting the UTC offset makes 01:00
            // local on the epoch day at +01:00 yield 0. The cast truncates fractional seconds
            // toward zero.
            TimeSpan ts = timestamp.Subtract(t1904).Subtract(timevalue);
            return (long)ts.TotalSeconds;
        }
    }
}
