using System;
using System.Globalization;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Splits an amount into the dollars and cents the payment screen shows apart.
    /// </summary>
    public static class SplitAmount
    {
        /// <summary>
        /// Item1 is the whole dollars with a minus sign for a negative amount, Item2 the two-digit
        /// cents, e.g. 12.5 gives ("12", "50") and -3.25 gives ("-3", "25").
        /// </summary>
        public static Tuple<string, string> GetSplitedAmount(decimal amount)
        {
            string[] parts = amount.ToString("0.00", CultureInfo.InvariantCulture).Split('.');
            return Tuple.Create(parts[0], parts[1]);
        }
    }
}
