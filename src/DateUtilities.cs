using System.Globalization;

internal static class DateUtilities
{
    internal static class PeriodCalculator
    {
        /// <summary>
        /// The month's name (1 to 12) in the current culture.
        /// </summary>
        public static string GetMonthName(int month)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);
        }
    }
}
