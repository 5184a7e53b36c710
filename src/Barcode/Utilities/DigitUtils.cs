namespace Barcode.Utilities
{
    class DigitUtils
    {

        internal static bool IsAllDigits(int[] valSeq)
        {
            for (int i = 0; i < valSeq.Length; i++)
            {
                if (!IsDigit(valSeq[i]))
                {
                    return false;
                }

            }
            return true;
        }

        internal static bool IsDigit(int val)
        {
            return (48 <= val && val <= 57);
        }

        /// <summary>
        /// Packs ASCII digits three per 10-bit group, then writes a trailing 1 or 2 digits in 4 or
        /// 7 bits. For example, "12345" gives 123 in 10 bits followed by 45 in 7 bits.
        /// </summary>
        internal static void AssignDigitGroups(int[] valSeq, int offset, int valueLen, CodewordSink sink)
        {

            int[] numBuf = encodeNumberToBinary(valSeq, offset, valueLen);

            // The last buffer slot always holds the remainder group, so it is skipped here. When
            // valueLen is a multiple of 3 that slot is 0 and nothing is written for it.
            for (int i = 0; i < numBuf.Length - 1; i++)
            {
                sink.assign(numBuf[i], 10);
            }

            // Last one.
            int lastNumber = numBuf[numBuf.Length - 1];

            // A trailing group of one digit takes 4 bits, a trailing group of two digits takes 7 bits.
            int lastNumberType = 0;

            if (valueLen % 3 != 0)
            {
                lastNumberType = (valueLen % 3 == 1) ? 4 : 7;
            }

            if (lastNumberType == 4)
            {
                sink.assign(lastNumber, 4);
            }
            else if (lastNumberType == 7)
            {
                sink.assign(lastNumber, 7);
            }
        }

        /// <summary>
        /// The caller must supply valueLen digits starting at offset. The result always has
        /// valueLen/3 + 1 entries, and the last one holds the 0 to 2 leftover digits.
        /// </summary>
        private static int[] encodeNumberToBinary(int[] valSeq, int offset, int valueLen)
        {
            int numLen = valueLen / 3;
            int[] numBuf = new int[numLen + 1];
            int i;
            // Since one number code present 3 number. we must take three number as 
            // a part when encoding. Thus we can reduce the length of barcode.
            for (i = 0; i < numLen; i++)
            {
                numBuf[i] = convertToInt(valSeq[offset + i * 3]) * 100 + convertToInt(valSeq[offset + i * 3 + 1]) * 10 + convertToInt(valSeq[offset + i * 3 + 2]);
            }

            int suffixLen = valueLen % 3;

            numBuf[numLen] = 0;

            // Append other characters to the barcode.
            for (int j = 0; j < suffixLen; j++)
            {
                numBuf[numLen] *= 10;
                numBuf[numLen] += convertToInt(valSeq[offset + numLen * 3 + j]);
            }
            return numBuf;
        }

        private static int convertToInt(int val)
        {
            return val - 48;
        }
    }
}
