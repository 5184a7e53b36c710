using System;
using System.Collections.Generic;
using Barcode.Common;
using MicroPdf417;

namespace Pdf417
{
	/// <summary>
	/// PDF417: the data in text, byte and numeric compaction, the symbol length descriptor, padding
	/// 900, error correction over GF(929), and the rows as bar and space widths: start, left row
	/// indicator, data, right row indicator and stop (or, compact, a one-module bar).
	/// </summary>
	internal class Pdf417Encoder
	{
		public const int Binary = 0, Text = 1, Numeric = 2;

		public int mode = Text;
		public int ecLevel = 2;
		public int rows = 0;
		public int columns = 5;
		public bool compact = false;

		private const string mixed = "0123456789&\r\t,:#-.$/+%*=^";
		private const string punctuation = ";<>@[\\]_`~!\r\t,:\n-.$/\"|*()?{}'";

		private static bool isText(int c)
		{
			return (c >= 32 && c < 127) || c == '\r' || c == '\t' || c == '\n';
		}

		private int classOf(int c)
		{
			if (mode == Binary)
			{
				return Binary;
			}
			if (mode == Numeric && c >= '0' && c <= '9')
			{
				return Numeric;
			}
			return isText(c) ? Text : Binary;
		}

		/// <summary>
		/// The data codewords: runs of one compaction each behind its latch, with an ECI item's
		/// codewords ahead of the run it starts.
		/// </summary>
		internal List<int> dataCodewords(int[] values, ControlItemList items)
		{
			List<int> codewords = new List<int>();
			int i = 0;
			while (i < values.Length)
			{
				ControlItem eci = items.getECICtrlItem(i);
				if (eci != null)
				{
					codewords.AddRange(EciCodewords.getECICodewordSeq(eci.getValue()));
				}
				int kind = classOf(values[i]);
				int end = i + 1;
				while (end < values.Length && classOf(values[end]) == kind && items.getECICtrlItem(end) == null)
				{
					end++;
				}
				if (kind == Text)
				{
					codewords.Add(900);
					textCompaction(values, i, end, codewords);
				}
				else if (kind == Numeric)
				{
					codewords.Add(902);
					int[] numeric = NumericCompaction.convert(values, i, end - i, new ControlItemList());
					for (int k = 1; k <= numeric[0]; k++)
					{
						codewords.Add(numeric[k]);
					}
				}
				else
				{
					byteCompaction(values, i, end, codewords);
				}
				i = end;
			}
			return codewords;
		}

		/// <summary>
		/// Sub-modes alpha, lower and mixed by latches, punctuation by a shift; two values a
		/// codeword, padded with 29.
		/// </summary>
		private static void textCompaction(int[] values, int from, int to, List<int> codewords)
		{
			const int ALPHA = 0, LOWER = 1, MIXED = 2;
			List<int> text = new List<int>();
			int sub = ALPHA;
			for (int i = from; i < to; i++)
			{
				char c = (char)values[i];
				if (c == ' ')
				{
					text.Add(26);
				}
				else if (c >= 'A' && c <= 'Z')
				{
					if (sub == LOWER)
					{
						text.Add(28);
						sub = MIXED;
					}
					if (sub == MIXED)
					{
						text.Add(28);
					}
					sub = ALPHA;
					text.Add(c - 'A');
				}
				else if (c >= 'a' && c <= 'z')
				{
					if (sub != LOWER)
					{
						text.Add(27);
					}
					sub = LOWER;
					text.Add(c - 'a');
				}
				else if (mixed.IndexOf(c) >= 0)
				{
					if (sub != MIXED)
					{
						text.Add(28);
					}
					sub = MIXED;
					text.Add(mixed.IndexOf(c));
				}
				else
				{
					text.Add(29);
					text.Add(punctuation.IndexOf(c));
				}
			}
			if (text.Count % 2 != 0)
			{
				text.Add(29);
			}
			for (int i = 0; i < text.Count; i += 2)
			{
				codewords.Add(text[i] * 30 + text[i + 1]);
			}
		}

		/// <summary>
		/// 924 when the bytes come in whole groups of six, else 901; six bytes give five base-900
		/// codewords, the rest one each.
		/// </summary>
		private static void byteCompaction(int[] values, int from, int to, List<int> codewords)
		{
			codewords.Add((to - from) % 6 == 0 ? 924 : 901);
			int i = from;
			for (; i + 6 <= to; i += 6)
			{
				long value = 0;
				for (int k = 0; k < 6; k++)
				{
					value = value * 256 + values[i + k];
				}
				int[] group = new int[5];
				for (int k = 4; k >= 0; k--)
				{
					group[k] = (int)(value % 900);
					value /= 900;
				}
				codewords.AddRange(group);
			}
			for (; i < to; i++)
			{
				codewords.Add(values[i]);
			}
		}

		/// <summary>
		/// The error correction codewords of level ecLevel (2^(level+1) of them), highest first.
		/// </summary>
		internal static int[] errorCorrection(List<int> data, int count)
		{
			int[] a = Array.Find(ErrorCoefficientTables.ERROR_COEFFICIENT, c => c.Length == count);
			int[] ec = new int[count];
			foreach (int d in data)
			{
				int t1 = (d + ec[count - 1]) % 929;
				for (int j = count - 1; j > 0; j--)
				{
					ec[j] = (ec[j - 1] + 929 - t1 * a[j] % 929) % 929;
				}
				ec[0] = (929 - t1 * a[0] % 929) % 929;
			}
			int[] result = new int[count];
			for (int j = 0; j < count; j++)
			{
				result[j] = ec[count - 1 - j] == 0 ? 0 : 929 - ec[count - 1 - j];
			}
			return result;
		}

		/// <summary>
		/// The rows of the symbol, each as its bar and space widths, bar first.
		/// </summary>
		internal List<int[]> encode(int[] values, ControlItemList items)
		{
			if (columns < 1 || columns > 30)
			{
				throw new ArgumentException("Columns must be 1 to 30.");
			}
			if (rows != 0 && (rows < 3 || rows > 90))
			{
				throw new ArgumentException("Rows must be 0 (chosen from the data) or 3 to 90.");
			}
			List<int> data = dataCodewords(values, items);
			int ecCount = 2 << ecLevel;
			int needed = 1 + data.Count + ecCount;
			int rowCount = rows != 0 ? rows : Math.Max(3, (needed + columns - 1) / columns);
			if (needed > rowCount * columns || rowCount > 90 || rowCount * columns > 928)
			{
				throw new ArgumentException("The data is too large for a PDF417 symbol of " + (rows != 0 ? rows + " rows and " : "") + columns + " columns.");
			}
			while (data.Count + 1 + ecCount < rowCount * columns)
			{
				data.Add(900);
			}
			data.Insert(0, data.Count + 1);
			data.AddRange(errorCorrection(data, ecCount));

			List<int[]> symbol = new List<int[]>();
			for (int r = 0; r < rowCount; r++)
			{
				int cluster = r % 3;
				int group = r / 3 * 30;
				int[] indicators = new int[]
				{
					group + (rowCount - 1) / 3,
					group + ecLevel * 3 + (rowCount - 1) % 3,
					group + columns - 1
				};
				List<int> widths = new List<int>();
				appendDigits(widths, 81111113);
				appendDigits(widths, CharacterEncoder.EncodeChar(cluster * 3, indicators[cluster]));
				for (int c = 0; c < columns; c++)
				{
					appendDigits(widths, CharacterEncoder.EncodeChar(cluster * 3, data[r * columns + c]));
				}
				if (compact)
				{
					widths.Add(1);
				}
				else
				{
					appendDigits(widths, CharacterEncoder.EncodeChar(cluster * 3, indicators[(cluster + 2) % 3]));
					appendDigits(widths, 711311121);
				}
				symbol.Add(widths.ToArray());
			}
			return symbol;
		}

		private static void appendDigits(List<int> widths, int digits)
		{
			string text = digits.ToString();
			foreach (char d in text)
			{
				widths.Add(d - '0');
			}
		}
	}
}
