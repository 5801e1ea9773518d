/*
 * Converts whole seconds to milliseconds and milliseconds to fractional seconds.
 */
namespace prirenix.Common.Utilities
{
    /// <summary>
    /// Conversions between seconds and milliseconds.
    /// </summary>
    public static class TimeSpanUtil
    {
        public static long ConvertSecondsToMilliseconds(int seconds)
        {
            // The long literal keeps large inputs from overflowing int: 3,000,000 seconds gives
            // 3,000,000,000.
            return seconds * 1000L;
        }

        public static double ConvertMillisecondsToSeconds(int milliseconds)
        {
            // Dividing by 1000.0 keeps the fraction: 1500 gives 1.5, not 1.
            return milliseconds / 1000.0;
        }
    }
}
