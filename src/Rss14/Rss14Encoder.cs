/*
 * Turns a sequence of digit character codes into the 42 bar and space widths of a two-half symbol.
 * getSymbolElementWidths runs the steps in order. calcChecksum splits the number by dividing by
 * checksumModulo. toRSSwidths maps each half through a row of dbc_outsideChecksum into 14
 * interleaved widths. checksumWeighting reduces all 28 widths to a value below 89 that picks the
 * finder pattern. combine lays out left widths, finder and right widths. Every method is static
 * and only reads the static tables below, so calls share no changing state.
 */
using System.Drawing.Imaging;
using System.Numerics;

namespace Rss14
{
    class Rss14Encoder
    {

        /// <summary>
        /// Each entry is a character code. For example, the number 12 is passed as {49, 50}.
        /// isComposit adds G1 to the number before it is split.
        /// </summary>
        public static int[] getSymbolElementWidths(int[] codewordSeq, bool isComposit)
        {
            long[] checksum = calcChecksum(codewordSeq, isComposit);
            int[][] widths = toRSSwidths(checksum);
            int checksumChar = checksumWeighting(widths);

            return combine(widths, checksumChar);
        }

        private static long[] calcChecksum(int[] codewordSeq, bool isComposit)
        {
            // Each int is cast to a UTF-16 char and appended. Any code that is not a digit, or an
            // empty array, makes BigInteger.Parse throw FormatException.
            string bitsString = "";
            for (int i = 0; i < codewordSeq.Length; i++)
            {
                bitsString = bitsString + (char)codewordSeq[i];
            }
            BigInteger value = BigInteger.Parse(bitsString);
            if (isComposit)
            {
                value = BigInteger.Add(value, BigInteger.Parse(G1));
            }

            // The quotient becomes the left value and the remainder the right. For example,
            // 2013575 gives r1 = 1 and r2 = 4.
            BigInteger r1 = BigInteger.Divide(value, BigInteger.Parse(checksumModulo));
            BigInteger r2 = BigInteger.Remainder(value, BigInteger.Parse(checksumModulo));
            long[] result = new long[binaryShapes];
            // The explicit conversion throws OverflowException if the quotient exceeds the long
            // range. r2 is always below 2013571.
            result[0] = (long)r1;
            result[1] = (long)r2;
            return result;
        }

        private static int[][] toRSSwidths(long[] checksum)
        {
            int[][] widths = new int[binaryShapes][];
            for (int i = 0; i < binaryShapes; i++)
            {
                widths[i] = new int[dataCharacterRows];
            }
            for (int k = 0; k < binaryShapes; k++)
            {
                long val = 0;
                long val1 = 0;
                int[] r1, r2;

                // Worked example for 500000: it exceeds row 0's limit of 183063 but not row 1's
                // 820063, so row 1 is chosen and g is 183064.
                int row = getRSS14outsideCharacter(checksum[k]);
                int g = (int)dbc_outsideChecksum[row][checksumC];
                // Continuing the example, 500000 - 183064 = 316936. Dividing by row 1's dataWidth
                // of 728 gives 435 with remainder 256.
                val = (checksum[k] - g) / dbc_outsideChecksum[row][dataWidth];
                val1 = (checksum[k] - g) % dbc_outsideChecksum[row][dataWidth];
                // The odd-position widths come from the quotient, using the row's n1 and
                // widestOdd. The even-position widths come from the remainder, using n2 and
                // widestEven.
                r1 = RssWidthCalculator.getRSSwidths(
                    (int)val, (int)dbc_outsideChecksum[row][n1], numElements,
                    (int)dbc_outsideChecksum[row][widestOdd], true
                );
                r2 = RssWidthCalculator.getRSSwidths((int)val1, (int)dbc_outsideChecksum[row][n2], numElements,
                    (int)dbc_outsideChecksum[row][widestEven], false
                );

                // Seven entries are read from each result and interleaved as r1[0], r2[0], r1[1],
                // and so on, filling all 14 slots of the half.
                for (int i = 0; i < numElements; i++)
                {
                    widths[k][i * 2] = r1[i];
                    widths[k][i * 2 + 1] = r2[i];
                }
            }
            return widths;
        }

        private static int getRSS14outsideCharacter(long val)
        {
            // Rows are in ascending order, so the first row whose dataMax is at least val is the
            // one whose range contains it. A value above 2013570 returns -1, and the caller's
            // indexing then throws IndexOutOfRangeException.
            for (int j = 0; j < dbc_outsideChecksum.Length; j++)
                if (val <= dbc_outsideChecksum[j][dataMax])
                    return j;

            return -1;
        }

        private static int checksumWeighting(int[][] widths)
        {
            // Weights start at 1 and are tripled modulo 89 for each element across both halves: 1,
            // 3, 9, 27, 81, 65, and so on. The running sum is also kept modulo 89, so the result
            // is in 0 to 88.
            int c = 0;
            int pos = 1;

            for (int k = 0; k < binaryShapes; k++)
            {
                for (int i = 0; i < dataCharacterRows; i++)
                {
                    c += widths[k][i] * pos;
                    pos *= 3;
                    pos = pos % 89;
                    c = c % 89;
                }
            }
            return c;
        }

        private static int[] combine(int[][] widths, int checksumChar)
        {
            // The 42 entries are 14 left widths, 14 finder widths and 14 right widths, in that
            // order.
            int[] bitSequence = new int[symbolWidth];

            int idx = 0;
            for (int i = 0; i < dataCharacterRows; i++)
            {
                bitSequence[idx++] = widths[0][i];
            }
            int[] periphery = getFinder(checksumChar);
            for (int i = 0; i < finderPatternWidth; i++)
            {
                bitSequence[idx++] = periphery[i];
            }
            for (int i = 0; i < dataCharacterRows; i++)
            {
                bitSequence[idx++] = widths[1][i];
            }
            return bitSequence;
        }

        private static int[] getFinder(int checksumChar)
        {
            // The weighted checksum indexes shortFinder. For example, checksumChar 45 selects 52.
            int finderValue = shortFinder[checksumChar];
            // finderValue is split in base 21; for example, 52 gives 2 and 10. Each part yields 6 widths,
            // which are interleaved.
            int l1 = finderValue / 21;
            int l2 = finderValue % 21;
            int[] b1 = RssWidthCalculator.getRSSwidths(l1, 8, 6, 3, true);
            int[] b2 = RssWidthCalculator.getRSSwidths(l2, 8, 6, 3, true);

            int[] result = new int[finderPatternWidth];
            for (int i = 0; i < 6; i++)
            {
                result[i * 2] = b1[i];
                result[i * 2 + 1] = b2[i];
            }
            // The last two finder entries are fixed at 1 after the 12 interleaved widths.
            result[finderPatternWidth - 2] = 1;
            result[finderPatternWidth - 1] = 1;
            return result;
        }

        /// <summary>
        /// Number of symbol halves; it sizes the checksum and width arrays and bounds their loops.
        /// </summary>
        private static int binaryShapes = 2;
        private static string checksumModulo = "2013571";
        /// <summary>
        /// Added to the number only when isComposit is true.
        /// </summary>
        private static string G1 = "2015133531096";
        private static int[] shortFinder = new int[] { 
            0, 1, 2, 3, 4, 5, 6, 7, 8, 
            9, 10, 11, 12, 13, 14, 15, 16, 17, 
            18, 19, 20, 21, 22, 23, 24, 25, 26, 
            27, 28, 29, 30, 31, 32, 33, 34, 35,
            36, 37, 38, 39, 40, 41, 42, 43, 45, 
            52, 57, 63, 64, 65, 66, 73, 74, 75, 
            76, 77, 78, 79, 82, 126, 127, 128, 129, 
            130, 132, 141, 142, 143, 144, 145, 146, 210, 211, 
            212, 213, 214, 215, 216, 217, 220, 316, 317, 318, 
            319, 320, 322, 323, 326
        };

        private static int symbolWidth = 42;
        private static int finderPatternWidth = 14;
        private static int dataCharacterRows = 14;
        private static int numElements = 7;
        /// <summary>
        /// Rows cover contiguous, ascending ranges from 0 to 2013570, one less than checksumModulo,
        /// so every remainder falls in some row.
        /// </summary>
        private static long[][] dbc_outsideChecksum = new long[][]{
            new long[]{0, 183063, 17, 9, 6, 3, 6538, 28},
            new long[]{183064, 820063, 13, 13, 5, 4, 875, 728},
            new long[]{820064, 1000775, 9, 17, 3, 6, 28, 6454},
            new long[]{1000776, 1491020, 15, 11, 5, 4, 2415, 203},
            new long[]{1491021, 1979844, 11, 15, 4, 5, 203, 2408},
            new long[]{1979845, 1996938, 19, 7, 8, 1, 17094, 1},
            new long[]{1996939, 2013570, 7, 19, 1, 8, 1, 16632}
        };
        /// <summary>
        /// Column indexes into each dbc_outsideChecksum row, used to read the start value, range
        /// limit, element sums, widest elements and divisor.
        /// </summary>
        private static int checksumC = 0;
        private static int dataMax = 1;
        private static int n1 = 2;
        private static int n2 = 3;
        private static int widestOdd = 4;
        private static int widestEven = 5;
        private static int dataWidth = 7;
    }
}
