/*
 * Shortens an int for currency display by dividing by 1000 until it is below 1000 and appending
 * the suffix at that step's index.
 */
using UnityEngine;

internal static class StringExtension
{
    public static string[] formatting = {"", "k", "m", "b",
                                       "t", "q", "Q", "u", "U",
                                       "p", "P", "s", "S",
                                       "r", "R","c", "C", "x", "X"};

    public static string ToCurrency(this int value)
    {
        if (value < 1000)
        {
            return value.ToString("F0");
        }

        // For example, 1234567 becomes 1234.567 at mag 1 and 1.234567 at mag 2, so the result is
        // "1.23m".
        int mag = 0;
        double ret = value;
        while (ret >= 1000)
        {
            ret /= 1000.00;
            ++mag;
            if (mag >= formatting.Length)
            {
                return value.ToString("e2");
            }
        }
        return ret.ToString("F2") + formatting[mag];
    }
}
