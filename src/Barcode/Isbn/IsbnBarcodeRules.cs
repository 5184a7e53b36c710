/*
 * Accepts 12 digit values beginning 978 or 979 and, after a check digit is appended, places the
 * digits as text under and above the bars of the symbol built by ModuleEncoderBase. validate
 * strips function characters before checking, so callers must use the array it returns.
 * convertToHRI positions the text by bar indices computed from the SymbolTables guard and digit
 * widths.
 */
using Barcode.Common; 

namespace Barcode.Isbn
{
    class IsbnBarcodeRules : ModuleEncoderBase
    {
        /// <summary>
        /// Count of values left after function characters are filtered out; the check digit is not
        /// part of it.
        /// </summary>
        private static int FMT_LEN = 12;

        private const int DIGIT_NUM_FMT_PART1 = 6;
        private const int DIGIT_NUM_FMT_PART2 = 6;
        
        public bool showTopText; 

        public IsbnBarcodeRules()
        {
            symbolType = 13;
            showTopText = true;
        }


        public override int[] validate(int[] srcValSeq )
        {
            srcValSeq = Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq);
            // Only the 12 data values count here, and any other length returns null instead of
            // throwing.
            if (srcValSeq.Length != FMT_LEN )
            {
                return null;
            }
            
            if (srcValSeq[ 0 ] != '9')
            {
                return null;
            }
            if (srcValSeq[ 1 ] != '7' )
            {
                return null;
            }
            // The values are character codes, so these tests compare against the characters '9',
            // '7', and '8' or '9', not against the numbers.
            if (srcValSeq[2] != '8' && srcValSeq[2] != '9')
            {
                return null;
            }

            return srcValSeq;
        }
        
        public override Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
        {
            // fill the checksum digit
            int[] msgSeqVal1 = appendCheckSum(msgSeqVal); 

            // Every Substring call below reads up to index 12, so textStr must hold at least 13
            // characters or Substring throws.
            string textStr = Codeword.CodewordConverter.convertToString(msgSeqVal1);

            Bars.HumanReadableText[] hris;
            if (showTopText == true)
            {
                hris = new Bars.HumanReadableText[4];
            }
            else
            {
                hris = new Bars.HumanReadableText[3];
            }
            hris[0] = new Bars.HumanReadableText();
            // Characters 2 to 7 go under the first group; the leading character is drawn
            // separately by hris[2].
            hris[0].textStr = textStr.Substring(1, DIGIT_NUM_FMT_PART2);
            hris[0].startBarId = SymbolTables.normalGuard.Length;
            // The first group starts after the start pattern (normalGuard.Length bars) and spans six
            // symbols of digitElements bars each.
            hris[0].stopBarId = hris[0].startBarId + DIGIT_NUM_FMT_PART2 * SymbolTables.digitElements;
            hris[0].distanceX = 0;
            hris[0].distanceY = textDistance;

            hris[1] = new Bars.HumanReadableText();
            hris[1].textStr = textStr.Substring(DIGIT_NUM_FMT_PART1 + 1, DIGIT_NUM_FMT_PART2);
            // The second group also skips the middle pattern of centreGuard.Length bars.
            hris[1].startBarId = SymbolTables.normalGuard.Length + DIGIT_NUM_FMT_PART2 * SymbolTables.digitElements + SymbolTables.centreGuard.Length;
            hris[1].stopBarId = hris[1].startBarId + DIGIT_NUM_FMT_PART2 * SymbolTables.digitElements;
            hris[1].distanceX = 0;
            hris[1].distanceY = textDistance;

            hris[2] = new Bars.HumanReadableText();
            // The leading character sits at bottom left, spanning the start guard bars and shifted
            // 2 along X.
            hris[2].textStr = textStr.Substring(0, 1);
            hris[2].startBarId = 0;
            hris[2].stopBarId = SymbolTables.normalGuard.Length;
            hris[2].position = Bars.HumanReadableText.TEXT_POSITION_BOTTOMLEFT;
            hris[2].distanceX = 2;
            hris[2].distanceY = textDistance;

            if (showTopText == true)
            {
                hris[3] = new Bars.HumanReadableText();
                // Splits the 13 characters 3-1-6-2-1; for example 9781234567897 gives ISBN
                // 978-1-234567-89-7.
                string topStr = "ISBN ";
                topStr += textStr.Substring(0, 3) + "-";
                topStr += textStr.Substring(3, 1) + "-";

                topStr += textStr.Substring(4, 6) + "-";
                topStr += textStr.Substring(10, 2) + "-";
                topStr += textStr.Substring(12, 1);

                hris[3].textStr = topStr;
                hris[3].position = Bars.HumanReadableText.TEXT_POSITION_TOPCENTER;
                hris[3].distanceX = 0;
                hris[3].distanceY = 0;
                hris[3].textType = 1;
            }

            return hris;
        }
    }
}
