/*
 * Converts text into a sequence of character codes and back, and appends a checksum value to such
 * a sequence; each value holds one character code.
 */
using System;
namespace Codeword;
internal class CodewordConverter

{
    public static int[] appendChecksum(int[] srcValSeq, int checkSum)
    {
        int[] withCheck = new int[srcValSeq.Length + 1];
        // The checksum fills the extra last slot, e.g. {1,2} with 9 gives {1,2,9}.
        withCheck[srcValSeq.Length] = checkSum;
        Array.Copy(srcValSeq, 0, withCheck, 0, srcValSeq.Length);
        return withCheck;
    }


    public static int[] convertToValueSeq(string srcStr)
    {
        int[] values = new int[srcStr.Length];
        for (int i = 0; i < srcStr.Length; i++)
        {
            // Each UTF-16 code unit becomes one value, so a surrogate pair gives two.
            values[i] = srcStr[i];
        }
        return values;
    }


    /// <summary>
    /// Values 127 and above are dropped, so control and AI markers vanish from the text.
    /// </summary>
    public static string convertToString(int[] srcValSeq)
    {
        string result = "";
        for (int i = 0; i < srcValSeq.Length; i++)
        {
            if (srcValSeq[i] < 127)
            {
                result = result + (char)srcValSeq[i];
            }
        }
        return result;
    }
}
