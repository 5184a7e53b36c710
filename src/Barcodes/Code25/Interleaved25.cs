namespace Barcodes.Code25
{
	/// <summary>
	/// Interleaved 2 of 5: digits in pairs, the first in the bars, the second in the spaces; an odd
	/// count gets a leading 0. Start is four narrow elements, stop a wide bar, a space and a bar.
	/// </summary>
	internal class Interleaved25 : Industrial25
	{
		public Interleaved25()
		{
			symbolType = 32;
		}

		public override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			string digits = Codeword.CodewordConverter.convertToString(codewordSeq);
			if (digits.Length % 2 != 0)
			{
				digits = "0" + digits;
			}
			global::Bars.BarElement[] bars = new global::Bars.BarElement[4 + digits.Length * 5 + 3];
			int index = appendWidths(bars, 0, "1111");
			for (int i = 0; i < digits.Length; i += 2)
			{
				string barPattern = digitPatterns[digits[i] - '0'], spacePattern = digitPatterns[digits[i + 1] - '0'];
				for (int k = 0; k < 5; k++)
				{
					index = appendWidths(bars, index, (barPattern[k] == '1' ? "2" : "1") + (spacePattern[k] == '1' ? "2" : "1"));
				}
			}
			appendWidths(bars, index, "211");
			return bars;
		}
	}
}
