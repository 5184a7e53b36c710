namespace Rss14
{
    /// <summary>
    /// RSS Limited: 13 digits of a GTIN whose first digit is 0 or 1 (the check digit is implied),
    /// widths from Rss14Encoder between a left and a right guard of a space and a bar.
    /// </summary>
    internal class RssLimitedEncoder : LinearEncoder
    {
        public RssLimitedEncoder()
        {
            symbolType = 51;
        }

        protected override bool validate(int aCharVal)
        {
            return aCharVal >= '0' && aCharVal <= '9';
        }

        public override int[] validate(int[] srcValSeq)
        {
            srcValSeq = global::Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq);
            return srcValSeq.Length == 13 && (srcValSeq[0] == '0' || srcValSeq[0] == '1') ? srcValSeq : null;
        }

        public override int[] convertCodeword(global::Gs1Parsing.Gs1Message userInput)
        {
            return userInput.getValidMsgValSeq(isPrime: true);
        }

        /// <summary>
        /// The check digit is not encoded: the reader computes it.
        /// </summary>
        public override int[] appendCheckSum(int[] codewordSeq)
        {
            return codewordSeq;
        }

        public override global::Bars.BarElement[] translate(int[] codewordSeq)
        {
            int[] widths = Rss14Encoder.getSymbolElementWidths(codewordSeq, false);
            global::Bars.BarElement[] bars = new global::Bars.BarElement[widths.Length + 4];
            for (int i = 0; i < bars.Length; i++)
            {
                bars[i] = new global::Bars.BarElement();
                bars[i].setType(i % 2 == 0 ? global::Bars.BarElement.TYPE_SPACE : global::Bars.BarElement.TYPE_BAR);
                bars[i].setModuleWidth(i < 2 || i >= widths.Length + 2 ? 1 : widths[i - 2]);
            }
            return bars;
        }

        public override global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
        {
            return null;
        }

        /// <summary>
        /// The GTIN with its check digit, after the AI (01).
        /// </summary>
        public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
        {
            global::Bars.HumanReadableText[] texts = new global::Bars.HumanReadableText[] { new global::Bars.HumanReadableText() };
            texts[0].textStr = "(01)" + Codeword.CodewordConverter.convertToString(appendWeightedCheck(msgSeqVal, 3, 1));
            texts[0].distanceY = hu;
            return texts;
        }
    }
}
