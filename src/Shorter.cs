/*
 * Converts a number to a short code and back, using base 62 with the keyspace characters as
 * digits, most significant digit first.
 */
using System;

public static class Shorter
{
    //Shared unless you want to change it.
    const string shortcode_Keyspace = "abcdefghijklmnopqrstuvwxyz0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    const int shortcode_maxLen = 12;

    public static string LongToCode(long number)
    {
        int idLength = shortcode_Keyspace.Length;

        string shortcode = "";

        long tempURLId = number;

        // For example, 62 gives remainder 0 ('a') and then 1 ('b'), so the result is "ba". Because
        // the loop runs at least once, 0 gives "a".
        do
        {
            shortcode = shortcode_Keyspace[(int)(tempURLId % idLength)] + shortcode;
            tempURLId = (tempURLId - tempURLId % idLength) / idLength;
        }
        while (tempURLId != 0);

        return shortcode;
    }

    public static long CodeToLong(string shortcode)
    {
        int keyspacelen = shortcode_Keyspace.Length;

        long returnval = 0;
        int chrlen = shortcode.Length;

        foreach (char chr in shortcode)
        {
            chrlen--;
            // Adds each character's keyspace index times 62 raised to its position. For example,
            // "ba" gives 1 × 62 + 0 = 62.
            returnval += shortcode_Keyspace.IndexOf(chr) * (long)Math.Pow(keyspacelen, chrlen);
        }

        return returnval;
    }

}
