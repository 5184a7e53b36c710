namespace Rss14
{
    /// <summary>
    /// RSS Limited: a GTIN whose first digit is 0 or 1, widths from Rss14Encoder between a left
    /// and a right guard of a space and a bar.
    /// </summary>
    internal class RssLimitedEncoder : global::ElementMatrix.AbstractUPCEANComponentEncoder
    {
        public RssLimitedEncoder()
        {
            symbolType = 51;
        }

        public override int[] validate(int[] srcValSeq)
        {
            srcValSeq = base.validate(srcValSeq);
            return srcValSeq != null && (srcValSeq[0] == '0' || srcValSeq[0] == '1') ? srcValSeq : null;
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
    }
}
