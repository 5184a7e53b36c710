namespace Barcode.Isbn
{
	/// <summary>
	/// UPC-E: six digits of number system 0 or 1, whose parities carry the number system and the
	/// check digit of the expanded UPC-A; its own end guard.
	/// </summary>
	internal class Upce : SymbolTables
	{
		/// <summary>
		/// Parities (bit 5 first, 1 for even) by check digit, for number system 0; number system 1
		/// takes their complement.
		/// </summary>
		private static int[] numberSystem0Parities = new int[] { 0x38, 0x34, 0x32, 0x31, 0x2C, 0x26, 0x23, 0x2A, 0x29, 0x25 };

		private static int[] endGuard = new int[] { 1, 1, 1, 1, 1, 1 };

		public int numberSystem;

		public Upce()
		{
			symbolType = 15;
			digitBarHeightRatio = 0.932653f;
		}

		public override int[] validate(int[] srcValSeq)
		{
			return validateWithAddOn(srcValSeq, 6);
		}

		/// <summary>
		/// The UPC-A the six digits stand for: the last digit says where the zeros go.
		/// </summary>
		private string expand(string d)
		{
			string ns = numberSystem.ToString();
			switch (d[5])
			{
				case '0':
				case '1':
				case '2':
					return ns + d.Substring(0, 2) + d[5] + "0000" + d.Substring(2, 3);
				case '3':
					return ns + d.Substring(0, 3) + "00000" + d.Substring(3, 2);
				case '4':
					return ns + d.Substring(0, 4) + "00000" + d[4];
				default:
					return ns + d.Substring(0, 5) + "0000" + d[5];
			}
		}

		/// <summary>
		/// The check digit of the expanded UPC-A, after the six digits.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int[] upca = appendWeightedCheck(Codeword.CodewordConverter.convertToValueSeq(expand(Codeword.CodewordConverter.convertToString(codewordSeq))), 3, 1);
			return Codeword.CodewordConverter.appendChecksum(codewordSeq, upca[upca.Length - 1]);
		}

		public override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			global::Bars.BarElement[] bars = new global::Bars.BarElement[normalGuard.Length + 6 * digitElements + endGuard.Length];
			for (int i = 0; i < bars.Length; i++)
			{
				bars[i] = new global::Bars.BarElement();
			}
			int parity = numberSystem0Parities[codewordSeq[6] - '0'] ^ (numberSystem == 1 ? 0x3F : 0);
			int index = appendPattern(bars, 0, normalGuard, false, true);
			for (int j = 0; j < 6; j++)
			{
				bool even = ((parity >> (5 - j)) & 1) == 1;
				index = appendPattern(bars, index, (even ? evenDigits : oddDigits)[codewordSeq[j] - '0'], false, false);
			}
			setTypeEx(bars, normalGuard.Length, index, global::Bars.BarElement.TYPEEX_ASCENDER, digitBarHeightRatio);
			appendPattern(bars, index, endGuard, true, false);
			return bars;
		}

		/// <summary>
		/// The number system left of the start guard, the six digits, the check digit under the
		/// end guard.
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
			texts[0].textStr = text.Substring(0, 6);
			texts[0].startBarId = normalGuard.Length;
			texts[0].stopBarId = normalGuard.Length + 6 * digitElements;
			texts[1].textStr = numberSystem.ToString();
			texts[1].stopBarId = normalGuard.Length;
			texts[1].position = global::Bars.HumanReadableText.TEXT_POSITION_BOTTOMLEFT;
			texts[1].distanceX = 2;
			texts[2].textStr = text.Substring(6);
			texts[2].startBarId = texts[0].stopBarId;
			return texts;
		}
	}
}
