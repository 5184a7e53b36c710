namespace Barcode.Isbn
{
    /// <summary>
    /// ISSN: the EAN-13 of 977, the ISSN's seven digits and two more; takes its data as ISBN
    /// does and prints "ISSN 1234-5679" above, with the ISSN's own mod 11 check digit.
    /// </summary>
    internal class Issn : IsbnBarcodeRules
    {
        public Issn()
        {
            symbolType = 16;
        }

        public override int[] validate(int[] srcValSeq)
        {
            int[] values = validateWithAddOn(srcValSeq, 12);
            if (values == null || values[0] != '9' || values[1] != '7' || values[2] != '7')
            {
                return null;
            }
            return values;
        }

        public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
        {
            global::Bars.HumanReadableText[] texts = base.convertToHRI(msgSeqVal, hasChecksum);
            if (showTopText)
            {
                string issn = Codeword.CodewordConverter.convertToString(msgSeqVal).Substring(3, 7);
                int sum = 0;
                for (int i = 0; i < 7; i++)
                {
                    sum += (issn[i] - '0') * (8 - i);
                }
                int check = (11 - sum % 11) % 11;
                texts[3].textStr = "ISSN " + issn.Substring(0, 4) + "-" + issn.Substring(4) + (check == 10 ? "X" : check.ToString());
            }
            return texts;
        }
    }
}
