namespace Barcode.Isbn
{
	/// <summary>
	/// EAN-13: 12 digits and the check digit; the first digit is set by the parities of the six
	/// digits of the left half. Takes a 2- or 5-digit add-on too.
	/// </summary>
	internal class ModuleEncoderBase : SymbolTables
	{
		public ModuleEncoderBase()
		{
			symbolType = 10;
			digitBarHeightRatio = 0.932653f;
		}

		public override int[] validate(int[] srcValSeq)
		{
			return validateWithAddOn(srcValSeq, 12);
		}

		/// <summary>
		/// Weights 3 and 1 from the rightmost digit.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			return appendWeightedCheck(codewordSeq, 3, 1);
		}

		public override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			global::Bars.BarElement[] bars = new global::Bars.BarElement[normalGuard.Length * 2 + centreGuard.Length + 12 * digitElements];
			for (int i = 0; i < bars.Length; i++)
			{
				bars[i] = new global::Bars.BarElement();
			}
			int parity = parities[codewordSeq[0] - '0'];
			int index = appendPattern(bars, 0, normalGuard, false, true);
			int start = index;
			for (int j = 1; j < 7; j++)
			{
				bool even = ((parity >> (6 - j)) & 1) == 1;
				index = appendPattern(bars, index, (even ? evenDigits : oddDigits)[codewordSeq[j] - '0'], false, false);
			}
			setTypeEx(bars, start, index, global::Bars.BarElement.TYPEEX_ASCENDER, digitBarHeightRatio);
			index = appendPattern(bars, index, centreGuard, false, false);
			start = index;
			for (int k = 7; k < 13; k++)
			{
				index = appendPattern(bars, index, rightDigits[codewordSeq[k] - '0'], false, true);
			}
			setTypeEx(bars, start, index, global::Bars.BarElement.TYPEEX_ASCENDER, digitBarHeightRatio);
			appendPattern(bars, index, normalGuard, true, true);
			return bars;
		}

		/// <summary>
		/// The 13 digits split 1, 6, 6: the first left of the start guard, the others under the
		/// halves.
		/// </summary>
		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			string text = Codeword.CodewordConverter.convertToString(appendCheckSum(msgSeqVal));
			global::Bars.HumanReadableText[] texts = new global::Bars.HumanReadableText[3];
			for (int i = 0; i < 3; i++)
			{
				texts[i] = new global::Bars.HumanReadableText();
				texts[i].distanceY = textDistance;
			}
			texts[0].textStr = text.Substring(1, 6);
			texts[0].startBarId = normalGuard.Length;
			texts[0].stopBarId = texts[0].startBarId + 6 * digitElements;
			texts[1].textStr = text.Substring(7, 6);
			texts[1].startBarId = normalGuard.Length + 6 * digitElements + centreGuard.Length;
			texts[1].stopBarId = texts[1].startBarId + 6 * digitElements;
			texts[2].textStr = text.Substring(0, 1);
			texts[2].stopBarId = normalGuard.Length;
			texts[2].position = global::Bars.HumanReadableText.TEXT_POSITION_BOTTOMLEFT;
			texts[2].distanceX = 2;
			return texts;
		}
	}
}
