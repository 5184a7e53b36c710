/*
 * Accepts the same 978 or 979 data as its base class, followed by a separator code and five
 * supplement values, and encodes the whole sequence through the inherited convert.
 */
using System;
using Barcode.Common; 

namespace Barcode.Isbn
{
    class IsbnWithSupplement : IsbnBarcodeRules
    {
        private static int DATA_LEN = 12;

        private static int SUPPLEMENT_LEN = 5;

        private const int SUPPLEMENT_SEPARATOR = Gs1Parsing.Gs1Message.SupplementaryFiveDigitCode;

        public IsbnWithSupplement()
        {
            symbolType = 14;
            isInnerSymbol = true;
        }

        public sealed override int[] validate(int[] srcValSeq )
        {
            srcValSeq = Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq, SUPPLEMENT_SEPARATOR);
            int[] valSeq = null;
            // Only 18 values pass: 12 data values, the separator at index 12 and 5 supplement
            // values. Any other shape leaves valSeq null.
            if (srcValSeq.Length == DATA_LEN + 1 + SUPPLEMENT_LEN && srcValSeq[DATA_LEN] == SUPPLEMENT_SEPARATOR)
            {
                if (srcValSeq[0] != '9' || srcValSeq[1] != '7' || (srcValSeq[2] != '8' && srcValSeq[2] != '9'))
                {
                    return null;
                }
                valSeq = new int[DATA_LEN + 1 + SUPPLEMENT_LEN];
                // Copies the full length, so the caller gets a new array rather than the filtered
                // one.
                Array.Copy(srcValSeq, 0, valSeq, 0, valSeq.Length);
            }
            return valSeq;
        }

        public Bars.BarElement[] translate(int[] codewordSeq, int index)
        {
            return convert(Codeword.CodewordConverter.convertToString(codewordSeq));
        }
    }
}
