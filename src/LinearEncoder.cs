/// <summary>
/// Base of every linear encoder. The flow that drives it: validate the message values, then
/// convertCodeword, appendCheckSum where it is asked for or required, translate (one row) or
/// encodeCodewordsToBarMatrix (several rows), and convertToHRI for the text.
/// </summary>
internal abstract class LinearEncoder
{
	public const int ColorBlack = 0;
	public const int ColorWhite = 1;
	public const int hf = 2;

	public int symbolType;
	public bool isInnerSymbol;
	public bool isVertical;
	public int outputColor;
	public int forgroundColor;
	public int backgroundColor;
	public int forgroundColorRev;
	public int classificationX;
	public int classificationY;

	/// <summary>
	/// Whether the check characters appear in the text.
	/// </summary>
	public bool showCheckSumInText;

	/// <summary>
	/// Distance between the bars and the text, in modules.
	/// </summary>
	public float textDistance;

	/// <summary>
	/// Whether one character value can be encoded.
	/// </summary>
	protected abstract bool validate(int aCharVal);

	/// <summary>
	/// The values to encode, or null when their form (length, prefix) is wrong.
	/// </summary>
	public abstract int[] validate(int[] srcValSeq);

	public abstract int[] convertCodeword(global::Gs1Parsing.Gs1Message userInput);

	public abstract int[] appendCheckSum(int[] codewordSeq);

	public abstract global::Bars.BarElement[] translate(int[] codewordSeq);

	public abstract global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq);

	public abstract global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum);

	/// <summary>
	/// Adds new elements with the widths of a pattern, e.g. "131112", bar first; returns the
	/// index after them.
	/// </summary>
	protected static int appendWidths(global::Bars.BarElement[] bars, int index, string widths)
	{
		for (int i = 0; i < widths.Length; i++, index++)
		{
			bars[index] = new global::Bars.BarElement();
			bars[index].setType(i % 2 == 0 ? global::Bars.BarElement.TYPE_BAR : global::Bars.BarElement.TYPE_SPACE);
			bars[index].setModuleWidth(widths[i] - '0');
		}
		return index;
	}

	/// <summary>
	/// Weights a and b alternate from the rightmost digit.
	/// </summary>
	protected static int[] appendWeightedCheck(int[] codewordSeq, int a, int b)
	{
		int sum = 0;
		for (int i = 0; i < codewordSeq.Length; i++)
		{
			sum += (codewordSeq[codewordSeq.Length - 1 - i] - '0') * (i % 2 == 0 ? a : b);
		}
		return Codeword.CodewordConverter.appendChecksum(codewordSeq, '0' + (10 - sum % 10) % 10);
	}

	/// <summary>
	/// The first value (below the function codes) that validate(int) refuses, or -1.
	/// </summary>
	public int findInvalidChar(int[] valSeq)
	{
		foreach (int value in valSeq)
		{
			if (value < global::Gs1Parsing.Gs1Message.FunctionCodeStart && !validate(value))
			{
				return value;
			}
		}
		return -1;
	}
}
