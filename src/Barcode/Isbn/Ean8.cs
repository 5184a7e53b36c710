/*
 * Turns a seven-digit EAN-8 message into one row of bar elements and two blocks of human-readable
 * text. validate keeps the input only when exactly seven values remain. appendCheckSum adds the
 * eighth digit. translate then writes guard, four left digits, centre guard, four right digits and
 * a closing guard into an array that GetBarCount sizes. encodeCodewordsToBarMatrix wraps that row
 * as a one-row matrix. convertToHRI computes the check digit itself and places its text at the
 * same bar positions translate uses.
 */
namespace Barcode.Isbn
{
	internal class Ean8 : SymbolTables
	{
		/// <summary>
		/// Number of message digits before the check digit; GetBarCount sizes the array for one
		/// more.
		/// </summary>
		private static int dataLength = 7;

		public Ean8()
		{
			symbolType = 7;
			// Passed to setTypeEx in translate for both the left and the right digit span.
			digitBarHeightRatio = 0.932653f;
			outputColor = LinearEncoder.hf;
			forgroundColor = LinearEncoder.hf;
			backgroundColor = LinearEncoder.ColorWhite;
			forgroundColorRev = LinearEncoder.ColorWhite;
			classificationX = 2;
			classificationY = 0;
		}

		public override int[] validate(int[] srcValSeq)
		{
			// Function characters are stripped first, so the length test counts only the remaining
			// values; any other length, shorter or longer, yields null.
			srcValSeq = global::Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq);
			int[] digits = null;
			if (srcValSeq.Length == dataLength)
			{
				digits = new int[dataLength];
				global::System.Array.Copy(srcValSeq, 0, digits, 0, dataLength);
			}
			return digits;
		}

		/// <summary>
		/// Weights alternate 3, 1, 3, ... starting from the rightmost value, and the check digit
		/// brings the weighted sum to a multiple of ten. Example: 5512345 gives 15+4+9+2+3+5+15 =
		/// 53, so the check is (10 - 3) % 10 = 7, appended as ASCII '7'. Values outside '0'-'9' add
		/// nothing to the sum but are still copied through.
		/// </summary>
		public sealed override int[] appendCheckSum(int[] codewordSeq)
		{
			int length = codewordSeq.Length;
			int sum = 0;
			for (int i = 0; i < length; i++)
			{
				int value = codewordSeq[length - 1 - i];
				int weight = ((i % 2 == 0) ? 3 : 1);
				if (value >= 48 && value <= 57)
				{
					sum += (value - 48) * weight;
				}
			}
			// The outer % 10 turns a remainder of 0 into check digit 0 rather than 10.
			sum = (10 - sum % 10) % 10;
			int[] withCheck = new int[codewordSeq.Length + 1];
			withCheck[codewordSeq.Length] = sum + 48;
			global::System.Array.Copy(codewordSeq, 0, withCheck, 0, codewordSeq.Length);
			return withCheck;
		}

		public sealed override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			// Every slot gets a fresh BarElement before appendPattern writes into it.
			global::Bars.BarElement[] bars = new global::Bars.BarElement[GetBarCount(codewordSeq)];
			for (int i = 0; i < bars.Length; i++)
			{
				bars[i] = new global::Bars.BarElement();
			}
			// The left guard starts at slot 0, and appendPattern returns the next free slot, which
			// each later call receives.
			int index = appendPattern(bars, 0, SymbolTables.normalGuard, false, true);
			// Remembers where the left digits start so that the span from start to index can be
			// passed on after the loop.
			int start = index;
			for (int j = 0; j < 4; j++)
			{
				int digit = codewordSeq[j] - 48;
				if (digit >= 0 && digit <= 9)
				{
					index = appendPattern(bars, index, SymbolTables.oddDigits[digit], false, false);
				}
			}
			setTypeEx(bars, start, index, global::Bars.BarElement.TYPEEX_ASCENDER, digitBarHeightRatio);
			index = appendPattern(bars, index, SymbolTables.centreGuard, false, false);
			start = index;
			// Reads codewordSeq[4] to [7], so the input must already hold eight values, the check
			// digit included.
			for (int k = 4; k < 8; k++)
			{
				int digit = codewordSeq[k] - 48;
				if (digit >= 0 && digit <= 9)
				{
					index = appendPattern(bars, index, SymbolTables.rightDigits[digit], false, true);
				}
			}
			setTypeEx(bars, start, index, global::Bars.BarElement.TYPEEX_ASCENDER, digitBarHeightRatio);
			// Only the closing guard is appended with the fourth argument true, and the index it
			// returns is not needed.
			appendPattern(bars, index, SymbolTables.normalGuard, true, true);
			return bars;
		}

		public override global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			// A null row from translate becomes a null matrix.
			global::Bars.BarElement[] bars = translate(codewordSeq);
			global::Bars.BarElement[][] result = null;
			if (bars != null)
			{
				result = new global::Bars.BarElement[1][] { bars };
			}
			return result;
		}

		private int GetBarCount(int[] codewords)
		{
			// The count comes from the fixed layout and ignores the argument: two outer guards,
			// the centre guard and eight digits of digitElements each.
			int count = SymbolTables.normalGuard.Length + SymbolTables.centreGuard.Length + SymbolTables.normalGuard.Length;
			count += (dataLength + 1) * SymbolTables.digitElements;
			return count;
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			// The check digit is added here from msgSeqVal, and hasChecksum is not read;
			// Substring(4, 4) below needs eight characters, which a seven-value message plus its
			// check digit gives.
			int[] withCheck = appendCheckSum(msgSeqVal);
			string text = Codeword.CodewordConverter.convertToString(withCheck);
			global::Bars.HumanReadableText[] texts = new global::Bars.HumanReadableText[2]
			{
				new global::Bars.HumanReadableText(),
				new global::Bars.HumanReadableText()
			};
			texts[0].textStr = text.Substring(0, 4);
			texts[0].startBarId = SymbolTables.normalGuard.Length;
			// The first text spans the four left digits, starting right after the left guard.
			texts[0].stopBarId = texts[0].startBarId + 4 * SymbolTables.digitElements;
			texts[0].distanceX = 0;
			texts[0].distanceY = textDistance;
			texts[1].textStr = text.Substring(4, 4);
			// The second text starts past the left guard, the four left digits and the centre
			// guard, which is where translate places the right digits.
			texts[1].startBarId = SymbolTables.normalGuard.Length + 4 * SymbolTables.digitElements + SymbolTables.centreGuard.Length;
			texts[1].stopBarId = texts[1].startBarId + 4 * SymbolTables.digitElements;
			texts[1].distanceX = 0;
			texts[1].distanceY = textDistance;
			return texts;
		}
	}
}
