using System;

namespace Activation
{
    // Each proxy below wraps the one framework call that its callers make; the sibling windows
    // make the same calls in plain form.

    internal static class DateConverter
    {
        public static DateTime Convert(ref DateTime value)
        {
            return value.Date;
        }
    }

    internal static class DateAdjuster
    {
        public static DateTime Adjust(ref DateTime value, double days)
        {
            return value.AddDays(days);
        }
    }

    internal static class StringPadder
    {
        public static string Pad(string value, int startIndex)
        {
            return value.Substring(startIndex);
        }
    }

    internal static class StringFormatter
    {
        public static string Format(string first, string second, string third)
        {
            return string.Concat(first, second, third);
        }
    }
}
