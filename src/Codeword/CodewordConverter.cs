using System;
namespace Codeword;
internal class CodewordConverter

{
    public static int[] appendChecksum(int[] srcValSeq, int checkSum)
    {
        int[] array = new int[srcValSeq.Length + 1];
        array[srcValSeq.Length] = checkSum;
        Array.Copy(srcValSeq, 0, array, 0, srcValSeq.Length);
        return array;
    }


    public static int[] convertToValueSeq(string srcStr)
    {
        int[] array = new int[srcStr.Length];
        for (int i = 0; i < srcStr.Length; i++)
        {
            array[i] = srcStr[i];
        }
        return array;
    }


    /// <summary>
    /// Values 127 and above are dropped, so control and AI markers vanish from the text.
    /// </summary>
    public static string convertToString(int[] srcValSeq)
    {
        string text = "";
        for (int i = 0; i < srcValSeq.Length; i++)
        {
            if (srcValSeq[i] < 127)
            {
                text = text + (char)srcValSeq[i];
            }
        }
        return text;
    }
}
