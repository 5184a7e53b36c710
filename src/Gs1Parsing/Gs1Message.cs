using System;
using Barcode.Common;
namespace Gs1Parsing;
/// <summary>
/// Turns raw GS1 text into a sequence of int values where plain characters keep their code and
/// control or AI markers use codes far above the character range.
/// </summary>
internal class Gs1Message
{
    internal const int MaxSequenceLength = 8000;


    internal const int ControlCodeBaseA = 1703936;


    internal const int ControlCodeBaseB = 1704192;


    internal const int VariableAi2Code = 1704194;


    internal const int VariableAi3Code = 1704195;


    internal const int VariableAi4Code = 1704196;


    internal const int VariableAi5Code = 1704197;


    internal const int VariableAi6Code = 1704198;


    internal const int VariableAi7Code = 1704199;


    internal const int FixedAi2Code = 1704210;


    internal const int FixedAi3Code = 1704211;


    internal const int FixedAi4Code = 1704212;


    internal const int FixedAi5Code = 1704213;


    internal const int FixedAi6Code = 1704214;


    internal const int FixedAi7Code = 1704215;


    internal const int SeparatorCode = 1704224;


    /// <summary>
    /// Values below FunctionCodeStart count as data; filterFunctionCharacter drops everything at or
    /// above it.
    /// </summary>
    internal const int MaxDataValue = 1769471;


    internal const int FunctionCodeStart = 2752512;


    internal const int SupplementaryTwoDigitCode = 2752513;


    internal const int SupplementaryFiveDigitCode = 2752514;


    internal const int SupplementaryOtherCode = 2752527;


    internal const int NumericControlCode = 2752768;


    internal const int EciCode = 2753024;


    internal const int Fnc1Code = 2753536;


    internal const int Fnc1PlusOneCode = 2753537;


    internal const int Fnc1PlusTwoCode = 2753538;


    internal const int NumericSeparatorCode = 2754560;


    internal const int MacroCode = 2756608;


    internal const int FileIdCode = 2756609;


    internal const int RpCode = 2760704;


    internal const int M5Code = 2760705;


    internal const int M6Code = 2760706;


    internal const int ControlCodeL = 2768896;


    internal const int ControlCodeCapL = 2768897;


    internal const int ControlCodeM = 2768898;


    internal const int ControlCodeCapM = 2768900;


    internal const int ControlCodeN = 2768904;


    internal const int ExtendedDataStart = 4194304;


    internal const int ControlCodeO = 4194560;


    internal const int ExtendedDataEnd = 4194815;


    private const int Radix = 10;


    private const char TildeChar = '~';


    private const string Fnc1Tag = "[FNC1]";


    private const int Fnc1TagLength = 6;


    private const string Fnc1PlusOneTag = "[FNC1-1]";


    private const int Fnc1PlusTagLength = 8;


    private const string Fnc1PlusTwoTag = "[FNC1-2]";


    private const int ControlBufferSize = 11;


    private const int Fnc1PlusTwoPrefixLength = 8;


    private const int AiTagLength = 3;


    private ParseFlags featureSupport;


    private bool fnc1InFirstPos;


    private string rawMessage;


    private string supplementaryMessage;


    private string compositeMessage;


    private int[] msgValSeq;


    private int[] primaryValSeq;


    private int[] supplementaryValSeq;


    private ControlItemList ctrlFuncManager;


    public Gs1Message()
    {
        featureSupport = new ParseFlags();
        fnc1InFirstPos = false;
        rawMessage = "";
        supplementaryMessage = "";
        msgValSeq = null;
        primaryValSeq = null;
        supplementaryValSeq = null;
        ctrlFuncManager = new ControlItemList();
    }


    internal bool IsFnc1InFirstPos()
    {
        return fnc1InFirstPos;
    }


    /// <summary>
    /// Accepts a message only if it has at least 3 characters, balanced non-nested brackets, at
    /// least one AI marker, and starts with "(" or, when tilde processing is on, with "~ai" and a
    /// digit 2 to 7.
    /// </summary>
    internal bool IsValidMessage(string s)
    {
        if (s.Length < 3)
        {
            return false;
        }
        int t = countAiBrackets(s);
        if (t < 0)
        {
            return false;
        }
        if (featureSupport.IsTilde())
        {
            for (int u = 0; u < s.Length; u++)
            {
                // A "~ai" whose length digit is outside 2 to 7 makes the whole message invalid.
                if (s[u] == '~' && u < s.Length - 3 && s[u + 1] == 'a' && s[u + 2] == 'i')
                {
                    if (s[u + 3] >= '2' && s[u + 3] <= '7')
                    {
                        t++;
                        continue;
                    }
                    return false;
                }
            }
        }
        if (t <= 0)
        {
            return false;
        }
        if (s[0] != '(')
        {
            if (!featureSupport.IsTilde())
            {
                return false;
            }
            if (s.Length < 4)
            {
                return false;
            }
            if (s[0] != '~' || s[1] != 'a' || s[2] != 'i' || s[3] < '2' || s[3] > '7')
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Returns the number of closed "(...)" pairs, or -1 on a nested "(", a stray ")" or an
    /// unclosed "(".
    /// </summary>
    private int countAiBrackets(string s)
    {
        bool flag = false;
        int num = 0;
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == '(')
            {
                if (flag)
                {
                    return -1;
                }
                flag = !flag;
            }
            else if (s[i] == ')')
            {
                if (!flag)
                {
                    return -1;
                }
                flag = !flag;
                num++;
            }
        }
        if (flag)
        {
            return -1;
        }
        return num;
    }


    internal void SetMessage(string s, string t, string u)
    {
        rawMessage = s;
        supplementaryMessage = t;
        compositeMessage = u;
        // The FNC1-in-first-position feature switches to AI parsing, which also inserts separators
        // after variable-length fields.
        if (featureSupport.isFNC1In1stPos())
        {
            fnc1InFirstPos = true;
            parseAiMessage();
            return;
        }
        fnc1InFirstPos = false;
        parseMessage();
    }


    /// <summary>
    /// Copies characters through, replacing tilde escapes by their values and recording each
    /// control in ctrlFuncManager at its output index.
    /// </summary>
    private void parseMessage()
    {
        int[] array = new int[MaxSequenceLength];
        int num = 0;
        int length = rawMessage.Length;
        for (int i = 0; i < length; i++)
        {
            char c = rawMessage[i];
            int num2 = 0;
            int[] array2 = new int[ControlBufferSize];
            array2[0] = 0;
            if (featureSupport.IsTilde() && c == TildeChar)
            {
                num2 = parseTildeSequence(array2, i, length);
            }
            else if (c == '[')
            {
                num2 = parseFnc1Sequence(array2, i, length);
            }
            if (array2[0] > 0)
            {
                // Skips the escape body; the loop's own increment then steps past the last escape
                // character.
                i += ((num2 > 0) ? num2 : 0);
                if (array2[0] < 2)
                {
                    ctrlFuncManager.addCtrlItem(array2[1], 0, num);
                }
                else
                {
                    ctrlFuncManager.addCtrlItem(array2[1], array2[2], num);
                }
                // Only numeric escapes put a value into the sequence; other controls are recorded
                // but emit nothing.
                if (array2[1] == NumericControlCode || array2[1] == NumericSeparatorCode)
                {
                    array[num++] = array2[2];
                }
            }
            else
            {
                array[num++] = c;
            }
        }
        // The supplement goes after a marker chosen by its length: one code for 2 characters, one
        // for 5, another for any other length.
        if (supplementaryMessage != null && supplementaryMessage.Length > 0)
        {
            featureSupport.setSupplementaryLen(supplementaryMessage.Length);
            if (supplementaryMessage.Length == 2)
            {
                array[num++] = SupplementaryTwoDigitCode;
            }
            else if (supplementaryMessage.Length == 5)
            {
                array[num++] = SupplementaryFiveDigitCode;
            }
            else
            {
                array[num++] = SupplementaryOtherCode;
            }
            for (int j = 0; j < supplementaryMessage.Length; j++)
            {
                array[num++] = supplementaryMessage[j];
            }
        }
        msgValSeq = new int[num];
        Array.Copy(array, 0, msgValSeq, 0, num);
    }


    /// <summary>
    /// Like parseMessage but also turns "(nn)" brackets and "~aiN" tags into AI markers followed by
    /// the AI digits.
    /// </summary>
    private void parseAiMessage()
    {
        int[] array = new int[MaxSequenceLength];
        int num = 0;
        int length = rawMessage.Length;
        for (int i = 0; i < length; i++)
        {
            char c = rawMessage[i];
            int num2 = 0;
            int[] array2 = new int[ControlBufferSize];
            array2[0] = 0;
            if (featureSupport.IsTilde() && c == TildeChar)
            {
                num2 = parseTildeSequence(array2, i, length);
            }
            if (array2[0] > 0)
            {
                i += ((num2 > 0) ? num2 : 0);
                if (array2[0] < 2)
                {
                    ctrlFuncManager.addCtrlItem(array2[1], 0, num);
                }
                else
                {
                    ctrlFuncManager.addCtrlItem(array2[1], array2[2], num);
                }
                if (array2[1] == NumericControlCode || array2[1] == NumericSeparatorCode)
                {
                    array[num++] = array2[2];
                }
                if (array2[1] >= VariableAi2Code && array2[1] <= VariableAi7Code)
                {
                    // The first AI in the sequence gets its code plus 16, which moves it from the
                    // variable into the matching fixed code range, e.g. 1704194 + 16 = 1704210.
                    if (num != 0)
                    {
                        array[num++] = array2[1];
                    }
                    else
                    {
                        array[num++] = array2[1] + 16;
                    }
                }
            }
            else if (c == '(')
            {
                int j = 0;
                for (int k = i + 1; k < length && rawMessage[k] != ')'; k++)
                {
                    j++;
                }
                // Bracket contents of length outside 2 to 7 fall back to the 2-digit AI code.
                int num3 = VariableAi2Code;
                switch (j)
                {
                    case 2:
                        num3 = VariableAi2Code;
                        break;
                    case 3:
                        num3 = VariableAi3Code;
                        break;
                    case 4:
                        num3 = VariableAi4Code;
                        break;
                    case 5:
                        num3 = VariableAi5Code;
                        break;
                    case 6:
                        num3 = VariableAi6Code;
                        break;
                    case 7:
                        num3 = VariableAi7Code;
                        break;
                }
                ctrlFuncManager.addCtrlItem(num3, 0, num);
                if (num != 0)
                {
                    array[num++] = num3;
                }
                else
                {
                    array[num++] = num3 + 16;
                }
                for (int k = 0; k < j; k++)
                {
                    array[num++] = rawMessage[i + k + 1];
                }
                // Advances past the digits and ")", the loop increment then moves past the last
                // character.
                i += (j + 1);
            }
            else
            {
                array[num++] = c;
            }
        }
        msgValSeq = new int[num];
        Array.Copy(array, 0, msgValSeq, 0, num);
        insertSeparators();
    }


    /// <summary>
    /// Rebuilds the sequence, adding a separator before each later AI when the previous AI number
    /// passes ApplicationIdentifiers.isVariableLength.
    /// </summary>
    private void insertSeparators()
    {
        int[] array = new int[MaxSequenceLength];
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        int num4 = 0;
        // The first value must be one of the fixed AI codes that the first AI receives in
        // parseAiMessage; it sets how many AI digits follow. Anything else, or no value, leaves
        // msgValSeq null.
        int num5 = msgValSeq.Length > 0 ? msgValSeq[0] : 0;
        switch (num5)
        {
            case FixedAi2Code:
                num4 = 2;
                break;
            case FixedAi3Code:
                num4 = 3;
                break;
            case FixedAi4Code:
                num4 = 4;
                break;
            case FixedAi5Code:
                num4 = 5;
                break;
            case FixedAi6Code:
                num4 = 6;
                break;
            case FixedAi7Code:
                num4 = 7;
                break;
        }
        if (num4 == 0)
        {
            msgValSeq = null;
            return;
        }
        array[num] = msgValSeq[0];
        num3++;
        num++;
        for (int i = 0; i < num4; i++)
        {
            int num6 = msgValSeq[num3++];
            array[num++] = num6;
            // Builds the AI number from its digit characters, e.g. '0','1' gives 1.
            num2 *= Radix;
            num2 += num6 - 48;
        }
        while (num3 < msgValSeq.Length)
        {
            num4 = 0;
            int num7 = msgValSeq[num3++];
            array[num++] = num7;
            int num8 = num7;
            switch (num8)
            {
                case VariableAi2Code:
                    num4 = 2;
                    break;
                case VariableAi3Code:
                    num4 = 3;
                    break;
                case VariableAi4Code:
                    num4 = 4;
                    break;
                case VariableAi5Code:
                    num4 = 5;
                    break;
                case VariableAi6Code:
                    num4 = 6;
                    break;
                case VariableAi7Code:
                    num4 = 7;
                    break;
            }
            if (num4 > 0)
            {
                if (ApplicationIdentifiers.isVariableLength(num2))
                {
                    array[num++] = SeparatorCode;
                }
                num2 = 0;
                for (int j = 0; j < num4; j++)
                {
                    num7 = msgValSeq[num3++];
                    array[num++] = num7;
                    num2 *= Radix;
                    num2 += num7 - 48;
                }
            }
        }
        msgValSeq = new int[num];
        Array.Copy(array, 0, msgValSeq, 0, num);
    }


    /// <summary>
    /// Decodes the escape after the tilde at t into s as {count, code, value} and returns how many
    /// characters it used; 0 means no escape.
    /// </summary>
    private int parseTildeSequence(int[] s, int t, int u)
    {
        // Three digits up to 255 form a byte value; larger ones are tried as 6-digit or 7-digit
        // forms by their leading digit.
        if (t < u - 3 && areDigits(t + 1, 3))
        {
            int num = parseNumber(t + 1, 3);
            if (isByteValue(num))
            {
                int[] array = new int[]
                {
                    2,
                    NumericControlCode,
                    num
                };
                Array.Copy(array, 0, s, 0, array.Length);
                return 3;
            }
            if (t < u - 6 && areDigits(t + 1, 6) && parseNumber(t + 1, 1) == 6)
            {
                // "~6nnnnn" carries a word value, e.g. "~601234" gives 1234, accepted only up to
                // 65535.
                num = parseNumber(t + 1, 6) - 600000;
                if (isWordValue(num))
                {
                    int[] array2 = new int[]
                    {
                        2,
                        NumericControlCode,
                        num
                    };
                    Array.Copy(array2, 0, s, 0, array2.Length);
                    return 6;
                }
            }
            else if (t < u - 6 && areDigits(t + 1, 6) && parseNumber(t + 1, 1) == 9)
            {
                num = parseNumber(t + 1, 6) - 900000;
                if (isWordValue(num))
                {
                    int[] array3 = new int[]
                    {
                        1,
                        NumericSeparatorCode,
                        num
                    };
                    Array.Copy(array3, 0, s, 0, array3.Length);
                    return 6;
                }
            }
            else if (t < u - 7 && areDigits(t + 1, 7) && parseNumber(t + 1, 1) == 7)
            {
                // "~7nnnnnn" has no range check; the value is the number minus 7000000.
                num = parseNumber(t + 1, 7) - 7000000;
                int[] array4 = new int[]
                {
                    2,
                    EciCode,
                    num
                };
                Array.Copy(array4, 0, s, 0, array4.Length);
                return 7;
            }
        }
        if (t < u - 3 && isAiTag(t + 1, AiTagLength))
        {
            int num2 = VariableAi2Code;
            // Reads the length digit of "~aiN"; t + 3 is that digit since t is the tilde.
            switch (rawMessage[t + 3] - '0')
            {
                case 2:
                    num2 = VariableAi2Code;
                    break;
                case 3:
                    num2 = VariableAi3Code;
                    break;
                case 4:
                    num2 = VariableAi4Code;
                    break;
                case 5:
                    num2 = VariableAi5Code;
                    break;
                case 6:
                    num2 = VariableAi6Code;
                    break;
                case 7:
                    num2 = VariableAi7Code;
                    break;
            }
            int[] array5 = new int[]
            {
                1,
                num2
            };
            Array.Copy(array5, 0, s, 0, array5.Length);
            return 3;
        }
        if (t < u - 2)
        {
            if (rawMessage[t + 1] == 'r' && rawMessage[t + 2] == 'p')
            {
                int[] array6 = new int[]
                {
                    1,
                    RpCode
                };
                Array.Copy(array6, 0, s, 0, array6.Length);
                return 2;
            }
            if (rawMessage[t + 1] == 'm' && rawMessage[t + 2] == '5')
            {
                int[] array7 = new int[]
                {
                    1,
                    M5Code
                };
                Array.Copy(array7, 0, s, 0, array7.Length);
                return 2;
            }
            if (rawMessage[t + 1] == 'm' && rawMessage[t + 2] == '6')
            {
                int[] array8 = new int[]
                {
                    1,
                    M6Code
                };
                Array.Copy(array8, 0, s, 0, array8.Length);
                return 2;
            }
        }
        return 0;
    }


    /// <summary>
    /// Matches "[FNC1]", "[FNC1-1]" or "[FNC1-2]" at t and returns the tag length minus one, plus 3
    /// when "[FNC1-2]" has three digits after it.
    /// </summary>
    private int parseFnc1Sequence(int[] s, int t, int u)
    {
        if (t < u - 5)
        {
            string a = rawMessage.Substring(t, Fnc1TagLength);
            if (a.CompareTo(Fnc1Tag) == 0)
            {
                int[] array = new int[]
                {
                    1,
                    Fnc1Code
                };
                Array.Copy(array, 0, s, 0, array.Length);
                return 5;
            }
            if (t < u - 7)
            {
                a = rawMessage.Substring(t, Fnc1PlusTagLength);
                if (a.CompareTo(Fnc1PlusOneTag) == 0)
                {
                    int[] array2 = new int[]
                    {
                        1,
                        Fnc1PlusOneCode
                    };
                    Array.Copy(array2, 0, s, 0, array2.Length);
                    return 7;
                }
                if (a.CompareTo(Fnc1PlusTwoTag) == 0)
                {
                    if (t < u - 10 && areDigits(t + Fnc1PlusTwoPrefixLength, 3))
                    {
                        int num = parseNumber(t + Fnc1PlusTwoPrefixLength, 3);
                        int[] array3 = new int[]
                        {
                            2,
                            Fnc1PlusTwoCode,
                            num
                        };
                        Array.Copy(array3, 0, s, 0, array3.Length);
                        return 10;
                    }
                    return 7;
                }
            }
        }
        return 0;
    }


    public static int[] filterFunctionCharacter(int[] srcValSeq)
    {
        int[] array = new int[srcValSeq.Length];
        int num = 0;
        for (int i = 0; i < srcValSeq.Length; i++)
        {
            if (srcValSeq[i] < FunctionCodeStart)
            {
                array[num++] = srcValSeq[i];
            }
        }
        int[] array2 = new int[num];
        Array.Copy(array, 0, array2, 0, num);
        return array2;
    }


    /// <summary>
    /// Same as above but keeps one chosen function code, so a marker such as the supplement
    /// separator survives.
    /// </summary>
    public static int[] filterFunctionCharacter(int[] srcValSeq, int validFuncCode)
    {
        int[] array = new int[srcValSeq.Length];
        int num = 0;
        for (int i = 0; i < srcValSeq.Length; i++)
        {
            if (srcValSeq[i] < FunctionCodeStart || srcValSeq[i] == validFuncCode)
            {
                array[num++] = srcValSeq[i];
            }
        }
        int[] array2 = new int[num];
        Array.Copy(array, 0, array2, 0, num);
        return array2;
    }


    private bool isByteValue(int s)
    {
        return s >= 0 && s <= 255;
    }


    private bool isWordValue(int s)
    {
        return s >= 0 && s <= 65535;
    }


    private bool isDigit(char s)
    {
        return s >= '0' && s <= '9';
    }


    private int digitValue(char s)
    {
        if (!isDigit(s))
        {
            return -1;
        }
        return (int)(s - '0');
    }


    private bool areDigits(int s, int t)
    {
        for (int i = 0; i < t; i++)
        {
            if (!isDigit(rawMessage[s + i]))
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Parses count digits from rawMessage at s; callers check them with areDigits first, since a
    /// non-digit would add -1.
    /// </summary>
    private int parseNumber(int s, int t)
    {
        int num = 0;
        for (int i = 0; i < t; i++)
        {
            num *= Radix;
            num += digitValue(rawMessage[s + i]);
        }
        return num;
    }


    private bool isAiTag(int s, int t)
    {
        return rawMessage[s] == 'a' && rawMessage[s + 1] == 'i' && rawMessage[s + 2] >= '2' && rawMessage[s + 2] <= '7';
    }


    public ParseFlags getFeatureSupport()
    {
        return featureSupport;
    }


    public void setFeatureSupport(ParseFlags featureSupport)
    {
        this.featureSupport = featureSupport;
    }


    public string getRawMsg()
    {
        return rawMessage;
    }


    public string getRawSMsg()
    {
        return supplementaryMessage;
    }


    public int[] getMsgValSeq()
    {
        return msgValSeq;
    }


    public string getMsgValSeqStr()
    {
        string text = "";
        for (int i = 0; i < msgValSeq.Length; i++)
        {
            text = string.Concat(new object[]
            {
                text,
                msgValSeq[i],
                ", "
            });
        }
        return text;
    }


    /// <summary>
    /// With a supplement, src must be primary, one marker, then supplement; the marker is dropped
    /// and both parts stored separately.
    /// </summary>
    public void setValidMsgValSeq(int[] src)
    {
        int supplementaryLen = featureSupport.getSupplementaryLen();
        if (supplementaryLen > 0)
        {
            primaryValSeq = new int[src.Length - supplementaryLen - 1];
            supplementaryValSeq = new int[supplementaryLen];
            Array.Copy(src, 0, primaryValSeq, 0, primaryValSeq.Length);
            Array.Copy(src, primaryValSeq.Length + 1, supplementaryValSeq, 0, supplementaryLen);
            return;
        }
        primaryValSeq = src;
        supplementaryValSeq = null;
    }


    public int[] getValidMsgValSeq(bool isPrime)
    {
        if (!isPrime)
        {
            return supplementaryValSeq;
        }
        return primaryValSeq;
    }


    public int[] getValidCCMsg()
    {
        int[] array = new int[compositeMessage.Length];
        for (int i = 0; i < compositeMessage.Length; i++)
        {
            array[i] = compositeMessage[i];
        }
        return array;
    }


    public string getValidMsgString(bool isPrime)
    {
        int[] validMsgValSeq = getValidMsgValSeq(isPrime);
        string text = "";
        if (validMsgValSeq != null)
        {
            for (int i = 0; i < validMsgValSeq.Length; i++)
            {
                // Only the low 7 bits of each value are kept, so marker codes turn into arbitrary
                // ASCII characters.
                text = string.Concat(new object[]
                {
                    text,
                    (char)(validMsgValSeq[i] & 127)
                });
            }
        }
        return text;
    }


    public ControlItemList getCtrlFuncMgr()
    {
        return ctrlFuncManager;
    }
}
