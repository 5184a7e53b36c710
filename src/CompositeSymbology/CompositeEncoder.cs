/*
 * Ean8-based encoder for an inner symbol that accepts only a seven-value primary part, the
 * two-digit supplement marker and two supplement values, and turns codewords into bars through
 * their string form.
 */
using System;
using Bars;
using Codeword;
using Gs1Parsing;
namespace CompositeSymbology;
internal class CompositeEncoder : Barcode.Isbn.Ean8
{
    public CompositeEncoder()
    {
        symbolType = 8;
        isInnerSymbol = true;
    }


    public sealed override int[] validate(int[] srcValSeq)
    {
        srcValSeq = Gs1Message.filterFunctionCharacter(srcValSeq, Gs1Message.SupplementaryTwoDigitCode);
        int[] valSeq = null;
        // After other function codes are removed, the input must be exactly 10 values with the
        // marker at index 7; anything else returns null.
        if (srcValSeq.Length == primaryLength + 1 + supplementLength && srcValSeq[primaryLength] == Gs1Message.SupplementaryTwoDigitCode)
        {
            valSeq = new int[primaryLength + 1 + supplementLength];
            Array.Copy(srcValSeq, 0, valSeq, 0, valSeq.Length);
        }
        return valSeq;
    }


    /// <summary>
    /// Set when the symbol is the linear part of a composite symbol.
    /// </summary>
    public void setCompositeSymbol(bool compositeSymbol)
    {
        this.compositeSymbol = compositeSymbol;
    }


    private bool compositeSymbol;


    public BarElement[] translate(int[] codewordSeq, int index)
    {
        return convert(CodewordConverter.convertToString(codewordSeq));
    }


    private static int primaryLength = 7;


    private static int supplementLength = 2;
}
