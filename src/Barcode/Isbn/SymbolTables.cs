using System.Linq;

namespace Barcode.Isbn
{
	/// <summary>
	/// The EAN and UPC tables: guards, the digits' widths (L, G, R; four elements each) and the
	/// parities; the helpers that lay them out, and convert, the bars of a 2- or 5-digit add-on.
	/// </summary>
	internal abstract class SymbolTables : LinearEncoder
	{
		/// <summary>
		/// Start and end guard.
		/// </summary>
		internal static int[] normalGuard = new int[] { 1, 1, 1 };

		/// <summary>
		/// Centre guard.
		/// </summary>
		internal static int[] centreGuard = new int[] { 1, 1, 1, 1, 1 };

		/// <summary>
		/// Elements per digit.
		/// </summary>
		internal static int digitElements = 4;

		/// <summary>
		/// Odd parity (L) digits, space first.
		/// </summary>
		internal static int[][] oddDigits = new int[][]
		{
			new int[] { 3, 2, 1, 1 }, new int[] { 2, 2, 2, 1 }, new int[] { 2, 1, 2, 2 }, new int[] { 1, 4, 1, 1 }, new int[] { 1, 1, 3, 2 },
			new int[] { 1, 2, 3, 1 }, new int[] { 1, 1, 1, 4 }, new int[] { 1, 3, 1, 2 }, new int[] { 1, 2, 1, 3 }, new int[] { 3, 1, 1, 2 }
		};

		/// <summary>
		/// Right-hand (R) digits: the L widths, bar first.
		/// </summary>
		internal static int[][] rightDigits = oddDigits;

		/// <summary>
		/// Even parity (G) digits: the L widths reversed.
		/// </summary>
		internal static int[][] evenDigits = oddDigits.Select(widths => widths.Reverse().ToArray()).ToArray();

		/// <summary>
		/// For each leading digit (EAN-13) or check digit (UPC-E, number system 0), which of six
		/// digits take even parity: bit 5 is the first.
		/// </summary>
		internal static int[] parities = new int[] { 0x00, 0x0B, 0x0D, 0x0E, 0x13, 0x19, 0x1C, 0x15, 0x16, 0x1A };

		/// <summary>
		/// Parities of a 5-digit add-on by its check value.
		/// </summary>
		private static int[] addOnParities = new int[] { 0x18, 0x14, 0x12, 0x11, 0x0C, 0x06, 0x03, 0x0A, 0x09, 0x05 };

		/// <summary>
		/// The height ratio of the digits' bars, below the guards'.
		/// </summary>
		public float digitBarHeightRatio = 1f;

		protected override bool validate(int aCharVal)
		{
			return aCharVal >= '0' && aCharVal <= '9';
		}

		public override int[] convertCodeword(global::Gs1Parsing.Gs1Message userInput)
		{
			return userInput.getValidMsgValSeq(isPrime: true);
		}

		/// <summary>
		/// Gives the elements from index on the widths of pattern, bar or space first; isLast says
		/// the pattern closes the symbol. Returns the index after them.
		/// </summary>
		protected int appendPattern(global::Bars.BarElement[] bars, int index, int[] pattern, bool isLast, bool firstIsBar)
		{
			for (int i = 0; i < pattern.Length; i++, index++)
			{
				bars[index].setType((i % 2 == 0) == firstIsBar ? global::Bars.BarElement.TYPE_BAR : global::Bars.BarElement.TYPE_SPACE);
				bars[index].setModuleWidth(pattern[i]);
			}
			return index;
		}

		/// <summary>
		/// Gives the elements from to to an extended type and its height ratio.
		/// </summary>
		protected void setTypeEx(global::Bars.BarElement[] bars, int from, int to, int typeEx, float ratio)
		{
			for (int i = from; i < to; i++)
			{
				bars[i].setTypeEx(typeEx);
				bars[i].setHeightRatio(ratio);
			}
		}

		/// <summary>
		/// The primary digits, then, when the message has an add-on, its marker and digits.
		/// </summary>
		protected static int[] validateWithAddOn(int[] srcValSeq, int primaryLength)
		{
			int marker = System.Array.FindIndex(srcValSeq, v => v == global::Gs1Parsing.Gs1Message.SupplementaryTwoDigitCode || v == global::Gs1Parsing.Gs1Message.SupplementaryFiveDigitCode);
			int[] primary = global::Gs1Parsing.Gs1Message.filterFunctionCharacter(marker < 0 ? srcValSeq : srcValSeq.Take(marker).ToArray());
			if (primary.Length != primaryLength)
			{
				return null;
			}
			return marker < 0 ? primary : primary.Concat(global::Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq.Skip(marker).ToArray(), srcValSeq[marker])).ToArray();
		}

		/// <summary>
		/// The add-on's bars: its guard, then the digits, L or G, with a space and a bar between
		/// them. Two digits take their parities from their value mod 4, five from their check
		/// value (3 and 9 weights).
		/// </summary>
		public global::Bars.BarElement[] convert(string digits)
		{
			int parity;
			if (digits.Length == 2)
			{
				parity = int.Parse(digits) % 4;
			}
			else
			{
				int sum = 0;
				for (int i = 0; i < digits.Length; i++)
				{
					sum += (digits[i] - '0') * (i % 2 == 0 ? 3 : 9);
				}
				parity = addOnParities[sum % 10];
			}
			global::Bars.BarElement[] bars = new global::Bars.BarElement[3 + digits.Length * 6 - 2];
			for (int i = 0; i < bars.Length; i++)
			{
				bars[i] = new global::Bars.BarElement();
			}
			int index = appendPattern(bars, 0, new int[] { 1, 1, 2 }, false, true);
			for (int i = 0; i < digits.Length; i++)
			{
				if (i > 0)
				{
					index = appendPattern(bars, index, new int[] { 1, 1 }, false, false);
				}
				bool even = ((parity >> (digits.Length - 1 - i)) & 1) == 1;
				index = appendPattern(bars, index, (even ? evenDigits : oddDigits)[digits[i] - '0'], i == digits.Length - 1, false);
			}
			return bars;
		}

		public override global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			return new global::Bars.BarElement[][] { translate(codewordSeq) };
		}

		public global::Bars.BarElement[] translate(int[] codewordSeq, int index)
		{
			return convert(Codeword.CodewordConverter.convertToString(codewordSeq));
		}
	}
}
