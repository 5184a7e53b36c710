/*
 * Converts a GS1 message string into a sequence of int values in which plain characters keep their
 * char codes. Escapes (tilde sequences, FNC1 tags and bracketed AIs) are recorded in
 * ctrlFuncManager with the value index where they occur, and only numeric escapes, AI markers and
 * supplement markers also add values. SetMessage picks the path from featureSupport: with FNC1 in
 * first position it parses bracketed AIs and then inserts separators; otherwise it parses escapes
 * and appends an optional supplement after a marker. featureSupport must therefore be set before
 * SetMessage. A checked sequence is later stored with setValidMsgValSeq, which splits off the
 * supplement by the length recorded while parsing, and is read back as values or as text.
 */
using System;
using Barcode.Common;
namespace Gs1Parsing;
internal class Gs1Message
{
    /// <summary>
    /// Size of the working buffer in each parse method; a message that yields more values than this
    /// runs past the array and throws.
    /// </summary>
    internal const int MaxSequenceLength = 8000;


    internal const int ControlCodeBaseA = 1703936;


    internal const int ControlCodeBaseB = 1704192;


    internal const int VariableAi2Code = 1704194;


    internal const int VariableAi3Code = 1704195;


    internal const int VariableAi4Code = 1704196;


    internal const int VariableAi5Code = 1704197;


    internal const int VariableAi6Code = 1704198;


    internal const int VariableAi7Code = 1704199;


    /// <summary>
    /// Each FixedAi code is its VariableAi counterpart plus 16; parseAiMessage gives the first AI
    /// of a message this form.
    /// </summary>
    internal const int FixedAi2Code = 1704210;


    internal const int FixedAi3Code = 1704211;


    internal const int FixedAi4Code = 1704212;


    internal const int FixedAi5Code = 1704213;


    internal const int FixedAi6Code = 1704214;


    internal const int FixedAi7Code = 1704215;


    /// <summary>
    /// Written by insertSeparators after the marker of an AI that follows a variable-length AI.
    /// </summary>
    internal const int SeparatorCode = 1704224;


    internal const int MaxDataValue = 1769471;


    /// <summary>
    /// filterFunctionCharacter drops values at or above this; the AI and separator codes above lie
    /// below it and are kept.
    /// </summary>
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


    /// <summary>
    /// Length of "[FNC1]"; the two "[FNC1-n]" tags are 8 characters long.
    /// </summary>
    private const int Fnc1TagLength = 6;


    private const string Fnc1PlusOneTag = "[FNC1-1]";


    private const int Fnc1PlusTagLength = 8;


    private const string Fnc1PlusTwoTag = "[FNC1-2]";


    /// <summary>
    /// The escape buffer uses only its first three slots, {count, code, value}.
    /// </summary>
    private const int ControlBufferSize = 11;


    /// <summary>
    /// The three digits of a "[FNC1-2]" escape start 8 characters after its '['.
    /// </summary>
    private const int Fnc1PlusTwoPrefixLength = 8;


    private const int AiTagLength = 3;


    /// <summary>
    /// Parse flags read during parsing (tilde escapes, FNC1 in first position); they also carry the
    /// supplement length that parseMessage records and setValidMsgValSeq reads.
    /// </summary>
    private ParseFlags featureSupport;


    /// <summary>
    /// Set by SetMessage to show which parse path ran.
    /// </summary>
    private bool fnc1InFirstPos;


    private string rawMessage;


    private string supplementaryMessage;


    private string compositeMessage;


    /// <summary>
    /// Result of the last SetMessage; null when insertSeparators rejects an AI message.
    /// </summary>
    private int[] msgValSeq;


    /// <summary>
    /// Filled by setValidMsgValSeq and returned by getValidMsgValSeq.
    /// </summary>
    private int[] primaryValSeq;


    private int[] supplementaryValSeq;


    /// <summary>
    /// Receives every escape with the index of the value it comes before.
    /// </summary>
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
    /// Accepts a message of at least 3 characters with balanced, non-nested brackets, at least one
    /// AI from brackets or "~aiN" tags, and a start of '(' or, with tildes enabled, "~aiN". For
    /// example "(01)123" has one bracket pair and starts with '(', so it passes.
    /// </summary>
    internal bool IsValidMessage(string message)
    {
        if (message.Length < 3)
        {
            return false;
        }
        // Every bracket pair anywhere in the message counts as an AI, including brackets inside
        // data.
        int aiCount = countAiBrackets(message);
        if (aiCount < 0)
        {
            return false;
        }
        if (featureSupport.IsTilde())
        {
            for (int i = 0; i < message.Length; i++)
            {
                // The bound i < Length - 3 keeps i + 3 in range; a "~ai" at the very end is
                // neither counted nor rejected.
                if (message[i] == '~' && i < message.Length - 3 && message[i + 1] == 'a' && message[i + 2] == 'i')
                {
                    // A "~ai" followed by anything other than 2 to 7 rejects the whole message.
                    if (message[i + 3] >= '2' && message[i + 3] <= '7')
                    {
                        aiCount++;
                        continue;
                    }
                    return false;
                }
            }
        }
        if (aiCount <= 0)
        {
            return false;
        }
        if (message[0] != '(')
        {
            if (!featureSupport.IsTilde())
            {
                return false;
            }
            if (message.Length < 4)
            {
                return false;
            }
            if (message[0] != '~' || message[1] != 'a' || message[2] != 'i' || message[3] < '2' || message[3] > '7')
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Returns the number of matched "(...)" pairs, or -1 for a nested '(', a ')' with no open
    /// bracket or an unclosed '('. For example "(01)x(10)y" gives 2 and "((" gives -1.
    /// </summary>
    private int countAiBrackets(string message)
    {
        bool inBrackets = false;
        int pairs = 0;
        for (int i = 0; i < message.Length; i++)
        {
            if (message[i] == '(')
            {
                if (inBrackets)
                {
                    return -1;
                }
                inBrackets = !inBrackets;
            }
            else if (message[i] == ')')
            {
                if (!inBrackets)
                {
                    return -1;
                }
                inBrackets = !inBrackets;
                pairs++;
            }
        }
        if (inBrackets)
        {
            return -1;
        }
        return pairs;
    }


    /// <summary>
    /// The composite text is kept for getValidCCMsg; the supplement is used only on the non-FNC1
    /// path.
    /// </summary>
    internal void SetMessage(string message, string supplementary, string composite)
    {
        rawMessage = message;
        supplementaryMessage = supplementary;
        compositeMessage = composite;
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
    /// Each character becomes its char code unless it starts a tilde escape (when tildes are
    /// enabled) or an FNC1 tag.
    /// </summary>
    private void parseMessage()
    {
        int[] values = new int[MaxSequenceLength];
        int count = 0;
        int length = rawMessage.Length;
        for (int i = 0; i < length; i++)
        {
            char c = rawMessage[i];
            int used = 0;
            int[] escape = new int[ControlBufferSize];
            escape[0] = 0;
            if (featureSupport.IsTilde() && c == TildeChar)
            {
                used = parseTildeSequence(escape, i, length);
            }
            else if (c == '[')
            {
                used = parseFnc1Sequence(escape, i, length);
            }
            if (escape[0] > 0)
            {
                // used counts characters after the lead character, which the loop's own increment
                // skips; for "~065", used is 3, so all four characters are consumed.
                i += ((used > 0) ? used : 0);
                // Escapes that carry only a code record 0 as their value.
                if (escape[0] < 2)
                {
                    ctrlFuncManager.addCtrlItem(escape[1], 0, count);
                }
                else
                {
                    ctrlFuncManager.addCtrlItem(escape[1], escape[2], count);
                }
                // Only numeric escapes put their value into the sequence; for "~065" the value 65
                // is added, while FNC1 tags and "~rp" leave only a control item.
                if (escape[1] == NumericControlCode || escape[1] == NumericSeparatorCode)
                {
                    values[count++] = escape[2];
                }
            }
            else
            {
                values[count++] = c;
            }
        }
        // The marker code depends on the supplement length, 2, 5 or anything else, and is followed
        // by the supplement's characters; for "12" the tail becomes [SupplementaryTwoDigitCode,
        // '1', '2']. The recorded length later lets setValidMsgValSeq split the two parts.
        if (supplementaryMessage != null && supplementaryMessage.Length > 0)
        {
            featureSupport.setSupplementaryLen(supplementaryMessage.Length);
            if (supplementaryMessage.Length == 2)
            {
                values[count++] = SupplementaryTwoDigitCode;
            }
            else if (supplementaryMessage.Length == 5)
            {
                values[count++] = SupplementaryFiveDigitCode;
            }
            else
            {
                values[count++] = SupplementaryOtherCode;
            }
            for (int j = 0; j < supplementaryMessage.Length; j++)
            {
                values[count++] = supplementaryMessage[j];
            }
        }
        msgValSeq = new int[count];
        Array.Copy(values, 0, msgValSeq, 0, count);
    }


    /// <summary>
    /// Bracketed AIs become an AI marker followed by the AI digits as char codes; only tilde
    /// escapes are recognised here, not FNC1 tags. insertSeparators then checks and rewrites the
    /// sequence.
    /// </summary>
    private void parseAiMessage()
    {
        int[] values = new int[MaxSequenceLength];
        int count = 0;
        int length = rawMessage.Length;
        for (int i = 0; i < length; i++)
        {
            char c = rawMessage[i];
            int used = 0;
            int[] escape = new int[ControlBufferSize];
            escape[0] = 0;
            if (featureSupport.IsTilde() && c == TildeChar)
            {
                used = parseTildeSequence(escape, i, length);
            }
            if (escape[0] > 0)
            {
                i += ((used > 0) ? used : 0);
                if (escape[0] < 2)
                {
                    ctrlFuncManager.addCtrlItem(escape[1], 0, count);
                }
                else
                {
                    ctrlFuncManager.addCtrlItem(escape[1], escape[2], count);
                }
                if (escape[1] == NumericControlCode || escape[1] == NumericSeparatorCode)
                {
                    values[count++] = escape[2];
                }
                // A "~aiN" escape also writes its AI marker, using the fixed form when it is the
                // first value; the AI digits after it in the text stay plain characters.
                if (escape[1] >= VariableAi2Code && escape[1] <= VariableAi7Code)
                {
                    if (count != 0)
                    {
                        values[count++] = escape[1];
                    }
                    else
                    {
                        values[count++] = escape[1] + 16;
                    }
                }
            }
            else if (c == '(')
            {
                // Digits are counted up to ')' or the end of the message; the marker is chosen by
                // that count and stays VariableAi2Code for counts outside 2 to 7.
                int digits = 0;
                for (int k = i + 1; k < length && rawMessage[k] != ')'; k++)
                {
                    digits++;
                }
                int aiCode = VariableAi2Code;
                switch (digits)
                {
                    case 2:
                        aiCode = VariableAi2Code;
                        break;
                    case 3:
                        aiCode = VariableAi3Code;
                        break;
                    case 4:
                        aiCode = VariableAi4Code;
                        break;
                    case 5:
                        aiCode = VariableAi5Code;
                        break;
                    case 6:
                        aiCode = VariableAi6Code;
                        break;
                    case 7:
                        aiCode = VariableAi7Code;
                        break;
                }
                ctrlFuncManager.addCtrlItem(aiCode, 0, count);
                // The first value of the sequence gets the fixed form, so "(01)123" gives
                // [FixedAi2Code, '0', '1', '1', '2', '3'].
                if (count != 0)
                {
                    values[count++] = aiCode;
                }
                else
                {
                    values[count++] = aiCode + 16;
                }
                for (int k = 0; k < digits; k++)
                {
                    values[count++] = rawMessage[i + k + 1];
                }
                // This lands i on ')' and the loop increment steps past it; without a ')' it lands
                // on the message length and the loop ends.
                i += (digits + 1);
            }
            else
            {
                values[count++] = c;
            }
        }
        msgValSeq = new int[count];
        Array.Copy(values, 0, msgValSeq, 0, count);
        insertSeparators();
    }


    /// <summary>
    /// Rebuilds the sequence, adding a separator before each later AI when the previous AI number
    /// passes ApplicationIdentifiers.isVariableLength.
    /// </summary>
    private void insertSeparators()
    {
        int[] values = new int[MaxSequenceLength];
        int count = 0;
        int ai = 0;
        int next = 0;
        int aiDigits = 0;
        // The first value must be one of the fixed AI codes that the first AI receives in
        // parseAiMessage; it sets how many AI digits follow. Anything else, or no value, leaves
        // msgValSeq null.
        switch (msgValSeq.Length > 0 ? msgValSeq[0] : 0)
        {
            case FixedAi2Code:
                aiDigits = 2;
                break;
            case FixedAi3Code:
                aiDigits = 3;
                break;
            case FixedAi4Code:
                aiDigits = 4;
                break;
            case FixedAi5Code:
                aiDigits = 5;
                break;
            case FixedAi6Code:
                aiDigits = 6;
                break;
            case FixedAi7Code:
                aiDigits = 7;
                break;
        }
        if (aiDigits == 0)
        {
            msgValSeq = null;
            return;
        }
        // The first marker and its digits are copied while the AI number is built up.
        values[count] = msgValSeq[0];
        next++;
        count++;
        for (int i = 0; i < aiDigits; i++)
        {
            int digit = msgValSeq[next++];
            values[count++] = digit;
            ai *= Radix;
            // Subtracting 48, the code of '0', turns a digit character into its value, so '1' then
            // '7' gives 17.
            ai += digit - 48;
        }
        while (next < msgValSeq.Length)
        {
            aiDigits = 0;
            // Values that are not AI markers, such as data characters and other codes, are copied
            // unchanged.
            int value = msgValSeq[next++];
            values[count++] = value;
            switch (value)
            {
                case VariableAi2Code:
                    aiDigits = 2;
                    break;
                case VariableAi3Code:
                    aiDigits = 3;
                    break;
                case VariableAi4Code:
                    aiDigits = 4;
                    break;
                case VariableAi5Code:
                    aiDigits = 5;
                    break;
                case VariableAi6Code:
                    aiDigits = 6;
                    break;
                case VariableAi7Code:
                    aiDigits = 7;
                    break;
            }
            if (aiDigits > 0)
            {
                // The separator goes after the new AI's marker and before its digits, based on the
                // AI read before it; the AI number is then rebuilt from the new digits for the
                // next check.
                if (ApplicationIdentifiers.isVariableLength(ai))
                {
                    values[count++] = SeparatorCode;
                }
                ai = 0;
                for (int j = 0; j < aiDigits; j++)
                {
                    value = msgValSeq[next++];
                    values[count++] = value;
                    ai *= Radix;
                    ai += value - 48;
                }
            }
        }
        msgValSeq = new int[count];
        Array.Copy(values, 0, msgValSeq, 0, count);
    }


    /// <summary>
    /// Decodes the escape after the tilde into escape as {count, code, value} and returns how many
    /// characters it used; 0 means no escape.
    /// </summary>
    private int parseTildeSequence(int[] escape, int tilde, int end)
    {
        // Three digits from 000 to 255 form a byte escape using 3 characters, so "~065" gives 65.
        if (tilde < end - 3 && areDigits(tilde + 1, 3))
        {
            int number = parseNumber(tilde + 1, 3);
            if (isByteValue(number))
            {
                int[] found = new int[]
                {
                    2,
                    NumericControlCode,
                    number
                };
                Array.Copy(found, 0, escape, 0, found.Length);
                return 3;
            }
            // A leading 6, 7 or 9 makes the first three digits at least 600, so those forms always
            // reach these branches; "~612345" gives 612345 - 600000 = 12345, which must fit 0 to
            // 65535.
            if (tilde < end - 6 && areDigits(tilde + 1, 6) && parseNumber(tilde + 1, 1) == 6)
            {
                number = parseNumber(tilde + 1, 6) - 600000;
                if (isWordValue(number))
                {
                    int[] found = new int[]
                    {
                        2,
                        NumericControlCode,
                        number
                    };
                    Array.Copy(found, 0, escape, 0, found.Length);
                    return 6;
                }
            }
            else if (tilde < end - 6 && areDigits(tilde + 1, 6) && parseNumber(tilde + 1, 1) == 9)
            {
                // The count of 1 makes the caller record 0 as the item value, while escape[2]
                // still holds the number and the caller adds it to the sequence because the code
                // is NumericSeparatorCode.
                number = parseNumber(tilde + 1, 6) - 900000;
                if (isWordValue(number))
                {
                    int[] found = new int[]
                    {
                        1,
                        NumericSeparatorCode,
                        number
                    };
                    Array.Copy(found, 0, escape, 0, found.Length);
                    return 6;
                }
            }
            else if (tilde < end - 7 && areDigits(tilde + 1, 7) && parseNumber(tilde + 1, 1) == 7)
            {
                // Seven digits starting with 7 give an ECI number with no range check, so
                // "~7000003" gives 3.
                number = parseNumber(tilde + 1, 7) - 7000000;
                int[] found = new int[]
                {
                    2,
                    EciCode,
                    number
                };
                Array.Copy(found, 0, escape, 0, found.Length);
                return 7;
            }
        }
        // "~aiN" uses 3 characters; isAiTag limits N to 2 to 7, so the switch always matches.
        if (tilde < end - 3 && isAiTag(tilde + 1, AiTagLength))
        {
            int aiCode = VariableAi2Code;
            switch (rawMessage[tilde + 3] - '0')
            {
                case 2:
                    aiCode = VariableAi2Code;
                    break;
                case 3:
                    aiCode = VariableAi3Code;
                    break;
                case 4:
                    aiCode = VariableAi4Code;
                    break;
                case 5:
                    aiCode = VariableAi5Code;
                    break;
                case 6:
                    aiCode = VariableAi6Code;
                    break;
                case 7:
                    aiCode = VariableAi7Code;
                    break;
            }
            int[] found = new int[]
            {
                1,
                aiCode
            };
            Array.Copy(found, 0, escape, 0, found.Length);
            return 3;
        }
        // "~rp", "~m5" and "~m6" use 2 characters; anything else returns 0 and the tilde is kept
        // as a plain character.
        if (tilde < end - 2)
        {
            if (rawMessage[tilde + 1] == 'r' && rawMessage[tilde + 2] == 'p')
            {
                int[] found = new int[]
                {
                    1,
                    RpCode
                };
                Array.Copy(found, 0, escape, 0, found.Length);
                return 2;
            }
            if (rawMessage[tilde + 1] == 'm' && rawMessage[tilde + 2] == '5')
            {
                int[] found = new int[]
                {
                    1,
                    M5Code
                };
                Array.Copy(found, 0, escape, 0, found.Length);
                return 2;
            }
            if (rawMessage[tilde + 1] == 'm' && rawMessage[tilde + 2] == '6')
            {
                int[] found = new int[]
                {
                    1,
                    M6Code
                };
                Array.Copy(found, 0, escape, 0, found.Length);
                return 2;
            }
        }
        return 0;
    }


    /// <summary>
    /// Matches "[FNC1]", "[FNC1-1]" or "[FNC1-2]" at start and returns the tag length minus one, plus 3
    /// when "[FNC1-2]" has three digits after it.
    /// </summary>
    private int parseFnc1Sequence(int[] escape, int start, int end)
    {
        // The bound guarantees the six characters that Substring reads; the "[FNC1-n]" checks
        // below need eight.
        if (start < end - 5)
        {
            string tag = rawMessage.Substring(start, Fnc1TagLength);
            if (tag.CompareTo(Fnc1Tag) == 0)
            {
                int[] found = new int[]
                {
                    1,
                    Fnc1Code
                };
                Array.Copy(found, 0, escape, 0, found.Length);
                return 5;
            }
            if (start < end - 7)
            {
                tag = rawMessage.Substring(start, Fnc1PlusTagLength);
                if (tag.CompareTo(Fnc1PlusOneTag) == 0)
                {
                    int[] found = new int[]
                    {
                        1,
                        Fnc1PlusOneCode
                    };
                    Array.Copy(found, 0, escape, 0, found.Length);
                    return 7;
                }
                if (tag.CompareTo(Fnc1PlusTwoTag) == 0)
                {
                    // The three digits after "[FNC1-2]" give a value from 000 to 999 and use 10
                    // characters; without them nothing is written to escape, so the caller ignores
                    // the returned 7 and keeps '[' as a plain character.
                    if (start < end - 10 && areDigits(start + Fnc1PlusTwoPrefixLength, 3))
                    {
                        int number = parseNumber(start + Fnc1PlusTwoPrefixLength, 3);
                        int[] found = new int[]
                        {
                            2,
                            Fnc1PlusTwoCode,
                            number
                        };
                        Array.Copy(found, 0, escape, 0, found.Length);
                        return 10;
                    }
                    return 7;
                }
            }
        }
        return 0;
    }


    /// <summary>
    /// Keeps values below FunctionCodeStart in their order, so ['A', Fnc1Code, 'B'] gives ['A',
    /// 'B']; an empty input gives an empty array.
    /// </summary>
    public static int[] filterFunctionCharacter(int[] srcValSeq)
    {
        int[] values = new int[srcValSeq.Length];
        int count = 0;
        for (int i = 0; i < srcValSeq.Length; i++)
        {
            if (srcValSeq[i] < FunctionCodeStart)
            {
                values[count++] = srcValSeq[i];
            }
        }
        int[] filtered = new int[count];
        Array.Copy(values, 0, filtered, 0, count);
        return filtered;
    }


    /// <summary>
    /// Same as the other overload, except that one chosen function code is also kept.
    /// </summary>
    public static int[] filterFunctionCharacter(int[] srcValSeq, int validFuncCode)
    {
        int[] values = new int[srcValSeq.Length];
        int count = 0;
        for (int i = 0; i < srcValSeq.Length; i++)
        {
            if (srcValSeq[i] < FunctionCodeStart || srcValSeq[i] == validFuncCode)
            {
                values[count++] = srcValSeq[i];
            }
        }
        int[] filtered = new int[count];
        Array.Copy(values, 0, filtered, 0, count);
        return filtered;
    }


    private bool isByteValue(int value)
    {
        return value >= 0 && value <= 255;
    }


    private bool isWordValue(int value)
    {
        return value >= 0 && value <= 65535;
    }


    private bool isDigit(char c)
    {
        return c >= '0' && c <= '9';
    }


    /// <summary>
    /// Returns -1 for a non-digit, which parseNumber would add unchecked.
    /// </summary>
    private int digitValue(char c)
    {
        if (!isDigit(c))
        {
            return -1;
        }
        return c - '0';
    }


    /// <summary>
    /// Reads rawMessage directly, so callers must make sure start + count stays within it.
    /// </summary>
    private bool areDigits(int start, int count)
    {
        for (int i = 0; i < count; i++)
        {
            if (!isDigit(rawMessage[start + i]))
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Parses count digits from rawMessage at start; callers check them with areDigits first, since a
    /// non-digit would add -1.
    /// </summary>
    private int parseNumber(int start, int count)
    {
        int number = 0;
        for (int i = 0; i < count; i++)
        {
            number *= Radix;
            number += digitValue(rawMessage[start + i]);
        }
        return number;
    }


    /// <summary>
    /// Matches 'a', 'i' and a digit from 2 to 7 at start; callers check that start + 2 is inside
    /// the message.
    /// </summary>
    private bool isAiTag(int start, int count)
    {
        return rawMessage[start] == 'a' && rawMessage[start + 1] == 'i' && rawMessage[start + 2] >= '2' && rawMessage[start + 2] <= '7';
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


    /// <summary>
    /// Every value, including the last, is followed by ", ", so [65, 66] gives "65, 66, ".
    /// </summary>
    public string getMsgValSeqStr()
    {
        string result = "";
        for (int i = 0; i < msgValSeq.Length; i++)
        {
            result += msgValSeq[i] + ", ";
        }
        return result;
    }


    /// <summary>
    /// With a supplement, src is the primary values, one marker, then the supplement; a 10-value
    /// src with supplement length 2 gives 7 primary values and the 2 values from index 8, skipping
    /// the marker at 7.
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


    /// <summary>
    /// Returns the composite text as char codes, without escape parsing.
    /// </summary>
    public int[] getValidCCMsg()
    {
        int[] values = new int[compositeMessage.Length];
        for (int i = 0; i < compositeMessage.Length; i++)
        {
            values[i] = compositeMessage[i];
        }
        return values;
    }


    /// <summary>
    /// Each value is masked to its low seven bits before becoming a char, so 65 stays 'A' and
    /// SeparatorCode becomes a space (32); a missing sequence gives "".
    /// </summary>
    public string getValidMsgString(bool isPrime)
    {
        int[] validMsgValSeq = getValidMsgValSeq(isPrime);
        string result = "";
        if (validMsgValSeq != null)
        {
            for (int i = 0; i < validMsgValSeq.Length; i++)
            {
                result += (char)(validMsgValSeq[i] & 127);
            }
        }
        return result;
    }


    public ControlItemList getCtrlFuncMgr()
    {
        return ctrlFuncManager;
    }
}
