namespace Barcode.Isbn
{
    /// <summary>
    /// ISBN with a two-digit supplement: 12 data values, one marker and 2 supplement values.
    /// </summary>
    internal class IsbnWithTwoDigitSupplement : IsbnBarcodeRules
    {
        public IsbnWithTwoDigitSupplement()
        {
            symbolType = 17;
            isInnerSymbol = true;
        }

        public override int[] validate(int[] srcValSeq)
        {
            int[] values = validateWithAddOn(srcValSeq, 12);
            if (values == null || values.Length != 15 || base.validate(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(values, 12))) == null)
            {
                return null;
            }
            return values;
        }
    }
}
