using System;
using System.Collections.Generic;
namespace RssStacked;
/// <summary>
/// The RSS Expanded encoder: GS1 data with its AIs in brackets to the encodation bits (the
/// general-purpose method) and 12-bit symbol character values, and those to element widths.
/// </summary>
internal class RssExpandedEncoder
{
    private const int Fnc1 = -1;

    private const int maxDataCharacters = 21;

    // Per character group: lowest value, odd modules, widest odd element, even combinations.
    private static int[][] characterGroups = new int[][]
    {
        new int[] { 0, 12, 7, 4 },
        new int[] { 348, 10, 5, 20 },
        new int[] { 1388, 8, 4, 52 },
        new int[] { 2948, 6, 3, 104 },
        new int[] { 3988, 4, 1, 204 }
    };

    // The finders A to F, as read from the left.
    private static int[][] finderPatterns = new int[][]
    {
        new int[] { 1, 8, 4, 1, 1 }, new int[] { 3, 6, 4, 1, 1 }, new int[] { 3, 4, 6, 1, 1 },
        new int[] { 3, 2, 8, 1, 1 }, new int[] { 2, 6, 5, 1, 1 }, new int[] { 2, 2, 9, 1, 1 }
    };

    // The finder of each pair, by the number of pairs from 2 to 11.
    private static string[] finderSequences = new string[]
    {
        "AA", "ABB", "ACBD", "AEBDC", "AEBDDF", "AEBDEFF", "AABBCCDD", "AABBCCDEE", "AABBCCDEFF", "AABBCDDEEFF"
    };

    private static string alphanumericSpecials = "*,-./";

    private static string isoSpecials = "!\"%&'()*+,-./:;<=>?_ ";

    /// <summary>
    /// The symbol character values that follow the check character. Data outside the character
    /// sets, or too long for 22 symbol characters, raises an ArgumentException.
    /// </summary>
    public static int[] encodeMessage(int[] msgValSeq)
    {
        List<int> data = elementStrings(msgValSeq);
        List<bool> bits = new List<bool>();
        append(bits, 0, 5);
        bool numeric = compact(data, bits);
        int count = Math.Max(3, (bits.Count + 11) / 12);
        if (count > maxDataCharacters)
        {
            throw new ArgumentException("The data is too long for RSS Expanded.");
        }
        // The variable length field: odd number of symbol characters, more than 14 of them.
        bits[3] = (count + 1) % 2 == 1;
        bits[4] = count + 1 > 14;
        // Padding: from numeric mode the latch 0000 first, then 00100 repeated.
        int latch = numeric ? 4 : 0;
        for (int i = 0; bits.Count < count * 12; i++)
        {
            bits.Add(i >= latch && (i - latch) % 5 == 2);
        }
        int[] codewords = new int[count];
        for (int i = 0; i < bits.Count; i++)
        {
            codewords[i / 12] = codewords[i / 12] * 2 + (bits[i] ? 1 : 0);
        }
        return codewords;
    }

    /// <summary>
    /// "(01)123...(10)AB" to the AI digits and data, with FNC1 after a field of no predefined
    /// length that another AI follows.
    /// </summary>
    private static List<int> elementStrings(int[] msgValSeq)
    {
        List<int> data = new List<int>();
        int ai = 0;
        for (int i = 0; i < msgValSeq.Length; i++)
        {
            if (msgValSeq[i] != '(')
            {
                data.Add(msgValSeq[i]);
                continue;
            }
            if (i > 0 && Gs1Parsing.ApplicationIdentifiers.isVariableLength(ai))
            {
                data.Add(Fnc1);
            }
            ai = 0;
            for (i++; i < msgValSeq.Length && msgValSeq[i] != ')'; i++)
            {
                ai = ai * 10 + msgValSeq[i] - '0';
                data.Add(msgValSeq[i]);
            }
        }
        return data;
    }

    private static bool isDigit(List<int> data, int i)
    {
        return i < data.Count && data[i] >= '0' && data[i] <= '9';
    }

    private static int digitRun(List<int> data, int i)
    {
        int n = 0;
        while (isDigit(data, i + n) || (i + n < data.Count && data[i + n] == Fnc1))
        {
            n++;
        }
        return n;
    }

    /// <summary>
    /// Numeric mode takes digits (and FNC1) in pairs; letters go in alphanumeric mode and other
    /// characters in ISO 646 mode. Returns whether it ended in numeric mode.
    /// </summary>
    private static bool compact(List<int> data, List<bool> bits)
    {
        int mode = 0;
        int i = 0;
        while (i < data.Count)
        {
            int c = data[i];
            if (mode == 0)
            {
                if (digitRun(data, i) >= 2 && !(c == Fnc1 && data[i + 1] == Fnc1))
                {
                    append(bits, 11 * numericValue(c) + numericValue(data[i + 1]) + 8, 7);
                    i += 2;
                }
                else if (isDigit(data, i) && i + 1 == data.Count)
                {
                    append(bits, 11 * numericValue(c) + 10 + 8, 7);
                    i++;
                }
                else
                {
                    append(bits, 0, 4);
                    mode = 1;
                }
                continue;
            }
            int run = digitRun(data, i);
            if (run >= 6 || (run >= 4 && i + run == data.Count))
            {
                append(bits, 0, 3);
                mode = 0;
            }
            else if (c == Fnc1)
            {
                append(bits, 15, 5);
                mode = 0;
                i++;
            }
            else if (isDigit(data, i))
            {
                append(bits, c - '0' + 5, 5);
                i++;
            }
            else if (mode == 1 && c >= 'A' && c <= 'Z')
            {
                append(bits, c - 'A' + 32, 6);
                i++;
            }
            else if (mode == 1 && alphanumericSpecials.IndexOf((char)c) >= 0)
            {
                append(bits, alphanumericSpecials.IndexOf((char)c) + 58, 6);
                i++;
            }
            else if (mode == 1)
            {
                append(bits, 4, 5);
                mode = 2;
            }
            else if (c >= 'A' && c <= 'Z')
            {
                append(bits, c - 'A' + 64, 7);
                i++;
            }
            else if (c >= 'a' && c <= 'z')
            {
                append(bits, c - 'a' + 90, 7);
                i++;
            }
            else if (isoSpecials.IndexOf((char)c) >= 0)
            {
                append(bits, isoSpecials.IndexOf((char)c) + 232, 8);
                i++;
            }
            else
            {
                throw new ArgumentException("Character '" + (char)c + "' can't be encoded in RSS Expanded.");
            }
        }
        return mode == 0;
    }

    private static int numericValue(int c)
    {
        return c == Fnc1 ? 10 : c - '0';
    }

    private static void append(List<bool> bits, int value, int length)
    {
        for (int i = length - 1; i >= 0; i--)
        {
            bits.Add((value >> i & 1) == 1);
        }
    }

    /// <summary>
    /// The widths of the check character and the data characters with the finder of each pair,
    /// guards left out: pair p is its left character, finder and right character (reversed), from
    /// element 21p; the finders of odd pairs are reversed.
    /// </summary>
    public static int[] getSymbolElementWidths(int[] codewordSeq)
    {
        int total = codewordSeq.Length + 1;
        int pairs = (total + 1) / 2;
        string sequence = finderSequences[pairs - 2];
        int[] widths = new int[total * 8 + pairs * 5];
        int checksum = 0;
        for (int s = 1; s < total; s++)
        {
            int[] character = characterWidths(codewordSeq[s - 1]);
            // Weights are the powers of 3 modulo 211; each finder side has a row of eight.
            int row = 4 * (sequence[s / 2] - 'A') + (s / 2 % 2) * 2 + s % 2 - 1;
            int weight = 1;
            for (int k = 0; k < row * 8; k++)
            {
                weight = weight * 3 % 211;
            }
            for (int j = 0; j < 8; j++)
            {
                checksum += character[j] * weight;
                weight = weight * 3 % 211;
            }
            place(widths, character, s);
        }
        place(widths, characterWidths(211 * (total - 4) + checksum % 211), 0);
        for (int p = 0; p < pairs; p++)
        {
            int[] finder = finderPatterns[sequence[p] - 'A'];
            for (int j = 0; j < 5; j++)
            {
                widths[21 * p + 8 + j] = finder[p % 2 == 0 ? j : 4 - j];
            }
        }
        return widths;
    }

    private static void place(int[] widths, int[] character, int position)
    {
        int start = position / 2 * 21 + (position % 2) * 13;
        for (int j = 0; j < 8; j++)
        {
            widths[start + j] = character[position % 2 == 0 ? j : 7 - j];
        }
    }

    /// <summary>
    /// Odd and even widths interleaved, odd first: 17 modules, the odd ones by the value divided
    /// by the group's even combinations, the even ones by the rest.
    /// </summary>
    private static int[] characterWidths(int value)
    {
        int g = characterGroups.Length - 1;
        while (value < characterGroups[g][0])
        {
            g--;
        }
        int[] group = characterGroups[g];
        int rest = value - group[0];
        int[] odd = Rss14.RssWidthCalculator.getRSSwidths(rest / group[3], group[1], 4, group[2], false);
        int[] even = Rss14.RssWidthCalculator.getRSSwidths(rest % group[3], 17 - group[1], 4, 9 - group[2], true);
        int[] widths = new int[8];
        for (int i = 0; i < 4; i++)
        {
            widths[i * 2] = odd[i];
            widths[i * 2 + 1] = even[i];
        }
        return widths;
    }
}
