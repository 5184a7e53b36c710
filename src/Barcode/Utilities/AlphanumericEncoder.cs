/*
 * Packs text from a 45-symbol alphabet into codewords, where each symbol's value is its index in
 * alphanumericChars. Pairs go out as one 11-bit value and a leftover single as a 6-bit value.
 * IsAlphanumeric and AllAlphanumeric test input in advance and also admit GS1
 * application-identifier and separator codes. convert writes each variable AI code as '%' and,
 * when gs1Enable is set, doubles each literal '%', sending the results to the CodewordSink.
 */
using Gs1Parsing;

namespace Barcode.Utilities
{
	internal class AlphanumericEncoder
	{
		/// <summary>
		/// Order matters: a symbol's position here is its encoded value, from 0 for '0' to 44 for
		/// ':'.
		/// </summary>
		private static char[] alphanumericChars = new char[]
		{
			'0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
			'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J',
			'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T',
			'U', 'V', 'W', 'X', 'Y', 'Z', ' ', '$', '%', '*',
			'+', '-', '.', '/', ':'
		};

		internal static bool AllAlphanumeric(int[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (!IsAlphanumeric(values[i]))
				{
					return false;
				}
			}
			return true;
		}

		internal static bool IsAlphanumeric(int value)
		{
			if (value >= Gs1Message.VariableAi2Code && value <= Gs1Message.VariableAi7Code)
			{
				return true;
			}
			if (value >= Gs1Message.FixedAi2Code && value <= Gs1Message.FixedAi7Code)
			{
				return true;
			}
			if (value >= 48 && value <= 57)
			{
				return true;
			}
			if (value >= 65 && value <= 90)
			{
				return true;
			}
			// These are the eight punctuation entries of alphanumericChars other than ':', which
			// is tested last, plus the GS1 separator code.
			switch (value)
			{
				case 32:
				case 36:
				case 37:
				case 42:
				case 43:
				case 45:
				case 46:
				case 47:
				case Gs1Message.SeparatorCode:
					return true;
			}
			return value == 58;
		}

		public static void convert(int[] srcStream, int offset, int dataLen, CodewordSink sink, bool gs1Enable)
		{
			// The first pass sizes the output. In GS1 data each '%' is written twice, so each one
			// adds a slot.
			int extraCount = 0;
			if (gs1Enable)
			{
				for (int i = 0; i < dataLen; i++)
				{
					if (srcStream[offset + i] >= Gs1Message.VariableAi2Code && srcStream[offset + i] <= Gs1Message.VariableAi7Code)
					{
						extraCount++;
					}
				}
				for (int i = 0; i < dataLen; i++)
				{
					if (srcStream[offset + i] == '%')
					{
						extraCount++;
					}
				}
			}
			// Only the first count slots get filled, and the pairing below reads only those, so
			// any reserved slot left unfilled is never emitted.
			int[] values = new int[dataLen + extraCount];
			int count = 0;
			for (int k = 0; k < dataLen; k++)
			{
				// A variable AI code is written as a single '%' whether or not gs1Enable is set.
				if (srcStream[offset + k] >= Gs1Message.VariableAi2Code && srcStream[offset + k] <= Gs1Message.VariableAi7Code)
				{
					values[count++] = IndexOfChar('%');
				}
				else if (srcStream[offset + k] < 255)
				{
					// Values at or above 255 that are not variable AI codes, such as fixed AI and
					// separator codes, produce nothing.
					char c = (char)srcStream[offset + k];
					values[count++] = IndexOfChar(c);
					if (c == '%' && gs1Enable)
					{
						values[count++] = IndexOfChar('%');
					}
				}
			}
			for (int m = 0; m < count / 2; m++)
			{
				// Two values combine in base 45; the largest, 44 * 45 + 44 = 2024, fits under 2048
				// in 11 bits. Example: 'A' (10) and 'C' (12) give 10 * 45 + 12 = 462.
				sink.assign(values[m * 2] * 45 + values[m * 2 + 1], 11);
			}
			if (count % 2 == 1)
			{
				// An odd final value is at most 44, so 6 bits hold it.
				sink.assign(values[count - 1], 6);
			}
		}

		private static int IndexOfChar(char c)
		{
			for (int i = 0; i < alphanumericChars.Length; i++)
			{
				if (c == alphanumericChars[i])
				{
					return i;
				}
			}
			// Characters missing from the table give -1.
			return -1;
		}
	}
}
