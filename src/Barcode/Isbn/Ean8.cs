namespace Barcode.Isbn
{
	/// <summary>
	/// EAN-8 encoder. It takes seven data digits plus a computed check digit and lays them out as
	/// guard, four left digits, centre guard, four right digits, guard.
	/// </summary>
	internal class Ean8 : SymbolTables
	{
		private static int dataLength = 7;

		public Ean8()
		{
			symbolType = 7;
			digitBarHeightRatio = 0.932653f;
			outputColor = LinearEncoder.hf;
			forgroundColor = LinearEncoder.hf;
			backgroundColor = LinearEncoder.ColorWhite;
			forgroundColorRev = LinearEncoder.ColorWhite;
			classificationX = 2;
			classificationY = 0;
		}

		/// <summary>
		/// Returns null unless exactly seven values remain after filtering. Longer or shorter input
		/// is rejected, not truncated or padded.
		/// </summary>
		public override int[] validate(int[] srcValSeq)
		{
			srcValSeq = global::Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq);
			int[] array = null;
			if (srcValSeq.Length == dataLength)
			{
				array = new int[dataLength];
				global::System.Array.Copy(srcValSeq, 0, array, 0, dataLength);
			}
			return array;
		}

		/// <summary>
		/// Weights run 3,1,3,… starting from the rightmost digit, and non-digits are skipped. For
		/// 1234567: 21+6+15+4+9+2+3 = 60, so the check digit is 0.
		/// </summary>
		public sealed override int[] appendCheckSum(int[] codewordSeq)
		{
			int num = codewordSeq.Length;
			int num2 = 0;
			for (int i = 0; i < num; i++)
			{
				int num3 = codewordSeq[num - 1 - i];
				int num4 = ((i % 2 == 0) ? 3 : 1);
				if (num3 >= 48 && num3 <= 57)
				{
					num2 += (num3 - 48) * num4;
				}
			}
			// The outer % 10 turns a sum already divisible by 10 into 0 instead of 10.
			num2 = (10 - num2 % 10) % 10;
			int[] array = new int[codewordSeq.Length + 1];
			array[codewordSeq.Length] = num2 + 48;
			global::System.Array.Copy(codewordSeq, 0, array, 0, codewordSeq.Length);
			return array;
		}

		public sealed override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			global::Bars.BarElement[] array = new global::Bars.BarElement[GetBarCount(codewordSeq)];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new global::Bars.BarElement();
			}
			int num = 0;
			int num2 = 0;
			num = appendPattern(array, num, SymbolTables.normalGuard, false, true);
			// Remembers where the left digits start so that the span from num2 to num can be
			// passed on after the loop.
			num2 = num;
			for (int j = 0; j < 4; j++)
			{
				int num3 = codewordSeq[j] - 48;
				if (num3 >= 0 && num3 <= 9)
				{
					num = appendPattern(array, num, SymbolTables.oddDigits[num3], false, false);
				}
			}
			setTypeEx(array, num2, num, global::Bars.BarElement.TYPEEX_ASCENDER, digitBarHeightRatio);
			num = appendPattern(array, num, SymbolTables.centreGuard, false, false);
			num2 = num;
			// The right half reads positions 4-7, so codewordSeq must already include the check
			// digit.
			for (int k = 4; k < 8; k++)
			{
				int num4 = codewordSeq[k] - 48;
				if (num4 >= 0 && num4 <= 9)
				{
					num = appendPattern(array, num, SymbolTables.rightDigits[num4], false, true);
				}
			}
			setTypeEx(array, num2, num, global::Bars.BarElement.TYPEEX_ASCENDER, digitBarHeightRatio);
			appendPattern(array, num, SymbolTables.normalGuard, true, true);
			return array;
		}

		public override global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			global::Bars.BarElement[] array = translate(codewordSeq);
			global::Bars.BarElement[][] result = null;
			if (array != null)
			{
				result = new global::Bars.BarElement[1][] { array };
			}
			return result;
		}

		private int GetBarCount(int[] codewords)
		{
			// Three guard patterns plus eight digit patterns, seven data digits and one check
			// digit.
			int num = SymbolTables.normalGuard.Length + SymbolTables.centreGuard.Length + SymbolTables.normalGuard.Length;
			num += (dataLength + 1) * SymbolTables.digitElements;
			return num;
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			// The check digit is computed here, so msgSeqVal must hold only the seven data digits.
			// The text is then split four and four under the two halves.
			int[] array = appendCheckSum(msgSeqVal);
			string text = Codeword.CodewordConverter.convertToString(array);
			global::Bars.HumanReadableText[] array2 = new global::Bars.HumanReadableText[2]
			{
				new global::Bars.HumanReadableText(),
				new global::Bars.HumanReadableText()
			};
			array2[0].textStr = text.Substring(0, 4);
			array2[0].startBarId = SymbolTables.normalGuard.Length;
			array2[0].stopBarId = array2[0].startBarId + 4 * SymbolTables.digitElements;
			array2[0].distanceX = 0;
			array2[0].distanceY = textDistance;
			array2[1].textStr = text.Substring(4, 4);
			array2[1].startBarId = SymbolTables.normalGuard.Length + 4 * SymbolTables.digitElements + SymbolTables.centreGuard.Length;
			array2[1].stopBarId = array2[1].startBarId + 4 * SymbolTables.digitElements;
			array2[1].distanceX = 0;
			array2[1].distanceY = textDistance;
			return array2;
		}
	}
}
