using System;
using System.Collections.Generic;
using Barcode.Common;
using Barcode.Utilities;

namespace Barcode.QR
{
	/// <summary>
	/// QR Code, versions 1 to 40: the data in one mode (numeric, alphanumeric, byte or Kanji) with
	/// its headers (structured append, ECI, FNC1), padding, Reed-Solomon blocks, and the symbol with
	/// its finder, timing and alignment patterns, format and version information and the mask of
	/// lowest penalty.
	/// </summary>
	internal class QREncoder
	{
		/// <summary>
		/// These values index modeNames and the fits array in chooseMode, so all three must keep
		/// the same order.
		/// </summary>
		public const int AUTO = 0, ALPHANUMERIC = 1, BYTE = 2, NUMERIC = 3, KANJI = 4;

		private static string[] modeNames = new string[] { "Auto", "AlphaNumeric", "Byte", "Numeric", "Kanji" };

		/// <summary>
		/// 0 to 3 for L, M, Q, H.
		/// </summary>
		public int ecLevel;

		/// <summary>
		/// 0 for the smallest that fits, else 1 to 40.
		/// </summary>
		public int version;

		public int mode = AUTO;

		/// <summary>
		/// The ECI assignment of the whole data, -1 for none.
		/// </summary>
		public int eci = -1;

		/// <summary>
		/// 0 none, 1 FNC1 in first position (GS1), 2 in second position (AIM, with the
		/// application indicator).
		/// </summary>
		public int fnc1;

		public int applicationIndicator;

		public bool structuredAppend;

		/// <summary>
		/// The symbol's part (1 based) of count.
		/// </summary>
		public int structuredAppendIndex, structuredAppendCount;

		/// <summary>
		/// For each version and level L, M, Q, H: error codewords per block, then the blocks'
		/// count and data codewords, one or two groups.
		/// </summary>
		private static int[][][] blocks = new int[][][]
		{
			new int[][] { new int[] { 7, 1, 19 }, new int[] { 10, 1, 16 }, new int[] { 13, 1, 13 }, new int[] { 17, 1, 9 } },
			new int[][] { new int[] { 10, 1, 34 }, new int[] { 16, 1, 28 }, new int[] { 22, 1, 22 }, new int[] { 28, 1, 16 } },
			new int[][] { new int[] { 15, 1, 55 }, new int[] { 26, 1, 44 }, new int[] { 18, 2, 17 }, new int[] { 22, 2, 13 } },
			new int[][] { new int[] { 20, 1, 80 }, new int[] { 18, 2, 32 }, new int[] { 26, 2, 24 }, new int[] { 16, 4, 9 } },
			new int[][] { new int[] { 26, 1, 108 }, new int[] { 24, 2, 43 }, new int[] { 18, 2, 15, 2, 16 }, new int[] { 22, 2, 11, 2, 12 } },
			new int[][] { new int[] { 18, 2, 68 }, new int[] { 16, 4, 27 }, new int[] { 24, 4, 19 }, new int[] { 28, 4, 15 } },
			new int[][] { new int[] { 20, 2, 78 }, new int[] { 18, 4, 31 }, new int[] { 18, 2, 14, 4, 15 }, new int[] { 26, 4, 13, 1, 14 } },
			new int[][] { new int[] { 24, 2, 97 }, new int[] { 22, 2, 38, 2, 39 }, new int[] { 22, 4, 18, 2, 19 }, new int[] { 26, 4, 14, 2, 15 } },
			new int[][] { new int[] { 30, 2, 116 }, new int[] { 22, 3, 36, 2, 37 }, new int[] { 20, 4, 16, 4, 17 }, new int[] { 24, 4, 12, 4, 13 } },
			new int[][] { new int[] { 18, 2, 68, 2, 69 }, new int[] { 26, 4, 43, 1, 44 }, new int[] { 24, 6, 19, 2, 20 }, new int[] { 28, 6, 15, 2, 16 } },
			new int[][] { new int[] { 20, 4, 81 }, new int[] { 30, 1, 50, 4, 51 }, new int[] { 28, 4, 22, 4, 23 }, new int[] { 24, 3, 12, 8, 13 } },
			new int[][] { new int[] { 24, 2, 92, 2, 93 }, new int[] { 22, 6, 36, 2, 37 }, new int[] { 26, 4, 20, 6, 21 }, new int[] { 28, 7, 14, 4, 15 } },
			new int[][] { new int[] { 26, 4, 107 }, new int[] { 22, 8, 37, 1, 38 }, new int[] { 24, 8, 20, 4, 21 }, new int[] { 22, 12, 11, 4, 12 } },
			new int[][] { new int[] { 30, 3, 115, 1, 116 }, new int[] { 24, 4, 40, 5, 41 }, new int[] { 20, 11, 16, 5, 17 }, new int[] { 24, 11, 12, 5, 13 } },
			new int[][] { new int[] { 22, 5, 87, 1, 88 }, new int[] { 24, 5, 41, 5, 42 }, new int[] { 30, 5, 24, 7, 25 }, new int[] { 24, 11, 12, 7, 13 } },
			new int[][] { new int[] { 24, 5, 98, 1, 99 }, new int[] { 28, 7, 45, 3, 46 }, new int[] { 24, 15, 19, 2, 20 }, new int[] { 30, 3, 15, 13, 16 } },
			new int[][] { new int[] { 28, 1, 107, 5, 108 }, new int[] { 28, 10, 46, 1, 47 }, new int[] { 28, 1, 22, 15, 23 }, new int[] { 28, 2, 14, 17, 15 } },
			new int[][] { new int[] { 30, 5, 120, 1, 121 }, new int[] { 26, 9, 43, 4, 44 }, new int[] { 28, 17, 22, 1, 23 }, new int[] { 28, 2, 14, 19, 15 } },
			new int[][] { new int[] { 28, 3, 113, 4, 114 }, new int[] { 26, 3, 44, 11, 45 }, new int[] { 26, 17, 21, 4, 22 }, new int[] { 26, 9, 13, 16, 14 } },
			new int[][] { new int[] { 28, 3, 107, 5, 108 }, new int[] { 26, 3, 41, 13, 42 }, new int[] { 30, 15, 24, 5, 25 }, new int[] { 28, 15, 15, 10, 16 } },
			new int[][] { new int[] { 28, 4, 116, 4, 117 }, new int[] { 26, 17, 42 }, new int[] { 28, 17, 22, 6, 23 }, new int[] { 30, 19, 16, 6, 17 } },
			new int[][] { new int[] { 28, 2, 111, 7, 112 }, new int[] { 28, 17, 46 }, new int[] { 30, 7, 24, 16, 25 }, new int[] { 24, 34, 13 } },
			new int[][] { new int[] { 30, 4, 121, 5, 122 }, new int[] { 28, 4, 47, 14, 48 }, new int[] { 30, 11, 24, 14, 25 }, new int[] { 30, 16, 15, 14, 16 } },
			new int[][] { new int[] { 30, 6, 117, 4, 118 }, new int[] { 28, 6, 45, 14, 46 }, new int[] { 30, 11, 24, 16, 25 }, new int[] { 30, 30, 16, 2, 17 } },
			new int[][] { new int[] { 26, 8, 106, 4, 107 }, new int[] { 28, 8, 47, 13, 48 }, new int[] { 30, 7, 24, 22, 25 }, new int[] { 30, 22, 15, 13, 16 } },
			new int[][] { new int[] { 28, 10, 114, 2, 115 }, new int[] { 28, 19, 46, 4, 47 }, new int[] { 28, 28, 22, 6, 23 }, new int[] { 30, 33, 16, 4, 17 } },
			new int[][] { new int[] { 30, 8, 122, 4, 123 }, new int[] { 28, 22, 45, 3, 46 }, new int[] { 30, 8, 23, 26, 24 }, new int[] { 30, 12, 15, 28, 16 } },
			new int[][] { new int[] { 30, 3, 117, 10, 118 }, new int[] { 28, 3, 45, 23, 46 }, new int[] { 30, 4, 24, 31, 25 }, new int[] { 30, 11, 15, 31, 16 } },
			new int[][] { new int[] { 30, 7, 116, 7, 117 }, new int[] { 28, 21, 45, 7, 46 }, new int[] { 30, 1, 23, 37, 24 }, new int[] { 30, 19, 15, 26, 16 } },
			new int[][] { new int[] { 30, 5, 115, 10, 116 }, new int[] { 28, 19, 47, 10, 48 }, new int[] { 30, 15, 24, 25, 25 }, new int[] { 30, 23, 15, 25, 16 } },
			new int[][] { new int[] { 30, 13, 115, 3, 116 }, new int[] { 28, 2, 46, 29, 47 }, new int[] { 30, 42, 24, 1, 25 }, new int[] { 30, 23, 15, 28, 16 } },
			new int[][] { new int[] { 30, 17, 115 }, new int[] { 28, 10, 46, 23, 47 }, new int[] { 30, 10, 24, 35, 25 }, new int[] { 30, 19, 15, 35, 16 } },
			new int[][] { new int[] { 30, 17, 115, 1, 116 }, new int[] { 28, 14, 46, 21, 47 }, new int[] { 30, 29, 24, 19, 25 }, new int[] { 30, 11, 15, 46, 16 } },
			new int[][] { new int[] { 30, 13, 115, 6, 116 }, new int[] { 28, 14, 46, 23, 47 }, new int[] { 30, 44, 24, 7, 25 }, new int[] { 30, 59, 16, 1, 17 } },
			new int[][] { new int[] { 30, 12, 121, 7, 122 }, new int[] { 28, 12, 47, 26, 48 }, new int[] { 30, 39, 24, 14, 25 }, new int[] { 30, 22, 15, 41, 16 } },
			new int[][] { new int[] { 30, 6, 121, 14, 122 }, new int[] { 28, 6, 47, 34, 48 }, new int[] { 30, 46, 24, 10, 25 }, new int[] { 30, 2, 15, 64, 16 } },
			new int[][] { new int[] { 30, 17, 122, 4, 123 }, new int[] { 28, 29, 46, 14, 47 }, new int[] { 30, 49, 24, 10, 25 }, new int[] { 30, 24, 15, 46, 16 } },
			new int[][] { new int[] { 30, 4, 122, 18, 123 }, new int[] { 28, 13, 46, 32, 47 }, new int[] { 30, 48, 24, 14, 25 }, new int[] { 30, 42, 15, 32, 16 } },
			new int[][] { new int[] { 30, 20, 117, 4, 118 }, new int[] { 28, 40, 47, 7, 48 }, new int[] { 30, 43, 24, 22, 25 }, new int[] { 30, 10, 15, 67, 16 } },
			new int[][] { new int[] { 30, 19, 118, 6, 119 }, new int[] { 28, 18, 47, 31, 48 }, new int[] { 30, 34, 24, 34, 25 }, new int[] { 30, 20, 15, 61, 16 } }
		};

		/// <summary>
		/// The alignment patterns' centre rows and columns, by version.
		/// </summary>
		private static int[][] alignment = new int[][]
		{
			new int[] { },
			new int[] { 6, 18 },
			new int[] { 6, 22 },
			new int[] { 6, 26 },
			new int[] { 6, 30 },
			new int[] { 6, 34 },
			new int[] { 6, 22, 38 },
			new int[] { 6, 24, 42 },
			new int[] { 6, 26, 46 },
			new int[] { 6, 28, 50 },
			new int[] { 6, 30, 54 },
			new int[] { 6, 32, 58 },
			new int[] { 6, 34, 62 },
			new int[] { 6, 26, 46, 66 },
			new int[] { 6, 26, 48, 70 },
			new int[] { 6, 26, 50, 74 },
			new int[] { 6, 30, 54, 78 },
			new int[] { 6, 30, 56, 82 },
			new int[] { 6, 30, 58, 86 },
			new int[] { 6, 34, 62, 90 },
			new int[] { 6, 28, 50, 72, 94 },
			new int[] { 6, 26, 50, 74, 98 },
			new int[] { 6, 30, 54, 78, 102 },
			new int[] { 6, 28, 54, 80, 106 },
			new int[] { 6, 32, 58, 84, 110 },
			new int[] { 6, 30, 58, 86, 114 },
			new int[] { 6, 34, 62, 90, 118 },
			new int[] { 6, 26, 50, 74, 98, 122 },
			new int[] { 6, 30, 54, 78, 102, 126 },
			new int[] { 6, 26, 52, 78, 104, 130 },
			new int[] { 6, 30, 56, 82, 108, 134 },
			new int[] { 6, 34, 60, 86, 112, 138 },
			new int[] { 6, 30, 58, 86, 114, 142 },
			new int[] { 6, 34, 62, 90, 118, 146 },
			new int[] { 6, 30, 54, 78, 102, 126, 150 },
			new int[] { 6, 24, 50, 76, 102, 128, 154 },
			new int[] { 6, 28, 54, 80, 106, 132, 158 },
			new int[] { 6, 32, 58, 84, 110, 136, 162 },
			new int[] { 6, 26, 54, 82, 110, 138, 166 },
			new int[] { 6, 30, 58, 86, 114, 142, 170 }
		};

		private static int dataCodewords(int v, int level)
		{
			// Row 0 is version 1. Example: version 5 level Q is {18, 2, 15, 2, 16}, so 2*15 + 2*16
			// = 62 data codewords.
			int[] b = blocks[v - 1][level];
			return b[1] * b[2] + (b.Length > 3 ? b[3] * b[4] : 0);
		}

		/// <summary>
		/// Bits of the character count: by mode and version group (1-9, 10-26, 27-40).
		/// </summary>
		private static int countBits(int m, int v)
		{
			// Example: numeric data in version 10 takes a 12-bit count.
			int group = v <= 9 ? 0 : v <= 26 ? 1 : 2;
			switch (m)
			{
				case NUMERIC: return new int[] { 10, 12, 14 }[group];
				case ALPHANUMERIC: return new int[] { 9, 11, 13 }[group];
				case BYTE: return new int[] { 8, 16, 16 }[group];
				// The default covers Kanji.
				default: return new int[] { 8, 10, 12 }[group];
			}
		}

		private static bool isAiMarker(int v)
		{
			return v >= global::Gs1Parsing.Gs1Message.VariableAi2Code && v <= global::Gs1Parsing.Gs1Message.VariableAi7Code;
		}

		private int chooseMode(int[] values)
		{
			bool[] fits = new bool[]
			{
				true,
				AlphanumericEncoder.AllAlphanumeric(values),
				ByteModeEncoder.AllBytesValid(values),
				DigitUtils.IsAllDigits(values),
				global::Charsets.Gb18030Helper.AllInRange(values)
			};
			// fits[AUTO] is always true but is never checked; a forced mode must pass its own test
			// or the call throws.
			if (mode != AUTO)
			{
				if (!fits[mode])
				{
					throw new ArgumentException("The data can't be encoded in " + modeNames[mode] + " mode.");
				}
				return mode;
			}
			// Denser modes are tried first, and the first that fits wins, so Kanji is chosen only
			// when Byte can't hold the data.
			foreach (int m in new int[] { NUMERIC, ALPHANUMERIC, BYTE, KANJI })
			{
				if (fits[m])
				{
					return m;
				}
			}
			throw new ArgumentException("The data can't be encoded in QR Code.");
		}

		/// <summary>
		/// The characters the mode writes: GS1 AI markers become FNC1 ('%' or GS), a '%' of GS1
		/// alphanumeric data is written twice.
		/// </summary>
		private int characterCount(int[] values, int m, int from, int to)
		{
			int count = 0;
			for (int i = from; i < to; i++)
			{
				if (isAiMarker(values[i]))
				{
					// With FNC1 in first position each AI marker is written as one character;
					// otherwise markers add nothing to the count.
					count += fnc1 == 1 ? 1 : 0;
				}
				else if (values[i] < 65536 && (values[i] <= 255 || m == KANJI))
				{
					// Values at or above 65536, and values above 255 outside Kanji mode, are not
					// counted.
					count += m == ALPHANUMERIC && fnc1 == 1 && values[i] == '%' ? 2 : 1;
				}
			}
			return count;
		}

		/// <summary>
		/// The headers, then a segment (mode, count, data) for each run between ECI items.
		/// </summary>
		private CodewordSink dataBits(int[] values, ControlItemList items, int m, int v)
		{
			CodewordSink sink = new CodewordSink();
			if (structuredAppend)
			{
				// Parity is the XOR of the low and high byte of every value. Example: values 0x41
				// and 0x42 give 0x03.
				int parity = 0;
				foreach (int value in values)
				{
					parity ^= (value & 0xFF) ^ ((value >> 8) & 0xFF);
				}
				// Mode 3, then index and count less one in 4 bits each, so both must lie from 1 to
				// 16.
				sink.assign(3, 4);
				sink.assign(structuredAppendIndex - 1, 4);
				sink.assign(structuredAppendCount - 1, 4);
				sink.assign(parity, 8);
			}
			if (eci >= 0)
			{
				EciHeader.getECICodewordSeq(sink, eci);
			}
			if (fnc1 == 1)
			{
				// FNC1 in first position is mode 5; in second position it is mode 9 followed by
				// the 8-bit application indicator.
				sink.assign(5, 4);
			}
			else if (fnc1 == 2)
			{
				sink.assign(9, 4);
				sink.assign(applicationIndicator, 8);
			}
			int start = 0;
			while (start < values.Length)
			{
				// ECI items split the data into runs, and each run gets its own mode indicator and
				// character count.
				ControlItem item = items.getECICtrlItem(start);
				if (item != null)
				{
					EciHeader.getECICodewordSeq(sink, item.getValue());
				}
				// end starts one past start, so a run is never empty, even when an item sits at
				// start.
				int end = start + 1;
				while (end < values.Length && items.getECICtrlItem(end) == null)
				{
					end++;
				}
				// Mode indicators are 1 numeric, 2 alphanumeric, 4 byte and 8 Kanji.
				sink.assign(m == NUMERIC ? 1 : m == ALPHANUMERIC ? 2 : m == BYTE ? 4 : 8, 4);
				sink.assign(characterCount(values, m, start, end), countBits(m, v));
				switch (m)
				{
					case NUMERIC:
						DigitUtils.AssignDigitGroups(values, start, end - start, sink);
						break;
					case ALPHANUMERIC:
						AlphanumericEncoder.convert(values, start, end - start, sink, fnc1 == 1);
						break;
					case BYTE:
						// An empty item list is passed because ECI items were already written
						// above.
						ByteModeEncoder.AppendByteSegment(values, start, end - start, sink, new ControlItemList(), fnc1 == 1);
						break;
					default:
						global::Charsets.Gb18030Helper.EncodeSequence(values, start, end - start, sink);
						break;
				}
				start = end;
			}
			return sink;
		}

		/// <summary>
		/// The symbol's modules, true for dark, [row][column].
		/// </summary>
		internal bool[][] encode(int[] values, ControlItemList items)
		{
			// Data that is not all Kanji gives Byte mode each Kanji's two Shift JIS bytes.
			if (!global::Charsets.Gb18030Helper.AllInRange(values))
			{
				List<int> bytes = new List<int>();
				foreach (int value in values)
				{
					// Values IsTwoByteRange accepts become two values, high byte first.
					bytes.AddRange(global::Charsets.Gb18030Helper.IsTwoByteRange(value) ? new int[] { value >> 8, value & 0xFF } : new int[] { value });
				}
				values = bytes.ToArray();
			}
			int m = chooseMode(values);
			int v = version;
			CodewordSink bits = null;
			// The count width depends on the version, so the bits are rebuilt on every try; a
			// fixed version gets exactly one try.
			for (int tryVersion = version == 0 ? 1 : version; tryVersion <= 40; tryVersion++)
			{
				bits = dataBits(values, items, m, tryVersion);
				// The comparison is in bits. Example: version 1 level L holds 19 * 8 = 152 bits.
				if (bits.getLength() <= dataCodewords(tryVersion, ecLevel) * 8)
				{
					v = tryVersion;
					break;
				}
				if (version != 0)
				{
					throw new ArgumentException("The data is too large for QR Code version " + version + ".");
				}
				if (tryVersion == 40)
				{
					throw new ArgumentException("The data is too large for a QR Code symbol.");
				}
			}
			int capacity = dataCodewords(v, ecLevel);
			// terminator, then to a whole byte, then 236 and 17 by turns
			int[] data = new int[capacity];
			for (int i = 0; i < bits.getLength(); i++)
			{
				if (bits.getBit(i))
				{
					data[i / 8] |= 0x80 >> (i % 8);
				}
			}
			// The terminator's zero bits are already in the zero-initialised array; only the start
			// of padding moves. Example: 100 bits in 19 codewords gives min(104, 152) = 104 bits,
			// so padding starts at byte 13.
			for (int i = (Math.Min(bits.getLength() + 4, capacity * 8) + 7) / 8, k = 0; i < capacity; i++, k++)
			{
				data[i] = k % 2 == 0 ? 236 : 17;
			}
			return place(interleave(data, v), v);
		}

		/// <summary>
		/// The data split into the version's blocks, each with its error codewords; data and error
		/// codewords interleaved block by block.
		/// </summary>
		private int[] interleave(int[] data, int v)
		{
			// Every block of a version and level has the same number of error codewords, b[0].
			int[] b = blocks[v - 1][ecLevel];
			int ec = b[0];
			List<int[]> parts = new List<int[]>();
			int offset = 0;
			for (int group = 1; group < b.Length; group += 2)
			{
				for (int n = 0; n < b[group]; n++)
				{
					int[] part = new int[b[group + 1] + ec];
					Array.Copy(data, offset, part, 0, b[group + 1]);
					offset += b[group + 1];
					// GF(256) with polynomial 285 (0x11D); process receives the data length and
					// the error count for this block.
					new global::ErrorCorrection.ErrorCorrector().process(part, b[group + 1], ec, 256, 285);
					parts.Add(part);
				}
			}
			List<int> all = new List<int>();
			// When there are two groups, the second group's blocks are one codeword longer.
			int longest = b.Length > 3 ? b[4] : b[2];
			for (int i = 0; i < longest; i++)
			{
				foreach (int[] part in parts)
				{
					// Shorter blocks have no codeword at the last index. Example: version 5 Q
					// blocks of 15, 15, 16, 16 give index 15 only from the last two.
					if (i < part.Length - ec)
					{
						all.Add(part[i]);
					}
				}
			}
			// The error parts all have length ec, so no block is skipped here.
			for (int i = 0; i < ec; i++)
			{
				foreach (int[] part in parts)
				{
					all.Add(part[part.Length - ec + i]);
				}
			}
			return all.ToArray();
		}

		private int size;
		private int[,] modules;
		private bool[,] function;

		private void set(int row, int col, bool dark)
		{
			modules[row, col] = dark ? 1 : 0;
			function[row, col] = true;
		}

		private void finder(int row, int col)
		{
			for (int r = -1; r <= 7; r++)
			{
				for (int c = -1; c <= 7; c++)
				{
					if (row + r >= 0 && row + r < size && col + c >= 0 && col + c < size)
					{
						bool ring = r == 0 || r == 6 || c == 0 || c == 6;
						bool core = r >= 2 && r <= 4 && c >= 2 && c <= 4;
						set(row + r, col + c, r >= 0 && r <= 6 && c >= 0 && c <= 6 && (ring || core));
					}
				}
			}
		}

		/// <summary>
		/// The function patterns, the data bits in their two-column zigzag from the bottom right,
		/// then for each of the eight masks its penalty; the lowest wins.
		/// </summary>
		private bool[][] place(int[] codewords, int v)
		{
			// Example: version 1 is 21 modules and version 40 is 177.
			size = 17 + 4 * v;
			int best = -1, bestPenalty = int.MaxValue;
			int[,] bestModules = null;
			// Each pass allocates fresh arrays, so bestModules can keep a reference to the winner.
			for (int mask = 0; mask < 8; mask++)
			{
				modules = new int[size, size];
				function = new bool[size, size];
				finder(0, 0);
				finder(0, size - 7);
				finder(size - 7, 0);
				// Timing patterns run along row and column 6 between the finders, dark on even
				// indexes.
				for (int i = 8; i < size - 8; i++)
				{
					set(6, i, i % 2 == 0);
					set(i, 6, i % 2 == 0);
				}
				int[] centres = alignment[v - 1];
				foreach (int r in centres)
				{
					foreach (int c in centres)
					{
						// Alignment centres that fall on a finder are skipped. Example: version 2
						// (size 25) with centres {6, 18} draws only (18, 18).
						if ((r < 9 && (c < 9 || c > size - 10)) || (r > size - 10 && c < 9))
						{
							continue;
						}
						// Within the 5x5 pattern the centre and the outer ring are dark, and the
						// ring at distance 1 is light.
						for (int dr = -2; dr <= 2; dr++)
						{
							for (int dc = -2; dc <= 2; dc++)
							{
								set(r + dr, c + dc, Math.Max(Math.Abs(dr), Math.Abs(dc)) != 1);
							}
						}
					}
				}
				set(size - 8, 8, true);
				// The format bits carry the mask, so they are rewritten for every pass; they also
				// mark their cells as function modules so data skips them.
				formatAndVersion(mask, v);
				int bit = 0;
				// Columns are taken in pairs from the right, and the direction flips with each
				// pair.
				for (int right = size - 1, upward = 1; right > 0; right -= 2, upward ^= 1)
				{
					// Column 6 holds the vertical timing pattern, so after it the pairs become
					// 5-4, 3-2 and 1-0.
					if (right == 6)
					{
						right = 5;
					}
					for (int n = 0; n < size; n++)
					{
						int row = upward == 1 ? size - 1 - n : n;
						for (int k = 0; k < 2; k++)
						{
							int col = right - k;
							if (function[row, col])
							{
								continue;
							}
							// Remainder modules beyond the last codeword are light before masking.
							bool dark = bit < codewords.Length * 8 && ((codewords[bit / 8] >> (7 - bit % 8)) & 1) == 1;
							bit++;
							// The mask touches only data modules; function modules were skipped
							// above.
							modules[row, col] = dark ^ masked(mask, row, col) ? 1 : 0;
						}
					}
				}
				int penalty = this.penalty();
				// The comparison is strict, so on a tie the lower-numbered mask is kept.
				if (penalty < bestPenalty)
				{
					bestPenalty = penalty;
					best = mask;
					bestModules = modules;
				}
			}
			bool[][] symbol = new bool[size][];
			for (int r = 0; r < size; r++)
			{
				symbol[r] = new bool[size];
				for (int c = 0; c < size; c++)
				{
					symbol[r][c] = bestModules[r, c] == 1;
				}
			}
			return symbol;
		}

		private static bool masked(int mask, int i, int j)
		{
			switch (mask)
			{
				case 0: return (i + j) % 2 == 0;
				case 1: return i % 2 == 0;
				case 2: return j % 3 == 0;
				case 3: return (i + j) % 3 == 0;
				case 4: return (i / 2 + j / 3) % 2 == 0;
				case 5: return i * j % 2 + i * j % 3 == 0;
				case 6: return (i * j % 2 + i * j % 3) % 2 == 0;
				default: return ((i + j) % 2 + i * j % 3) % 2 == 0;
			}
		}

		/// <summary>
		/// BCH remainder of value (shifted by the generator's degree) by generator.
		/// </summary>
		private static int bch(int value, int generator)
		{
			// Degree of the generator: 10 for 0x537 and 12 for 0x1F25.
			int degree = 0;
			while ((generator >> (degree + 1)) != 0)
			{
				degree++;
			}
			value <<= degree;
			// Each set bit from bit 31 down to degree is cleared with the shifted generator; what
			// remains below degree is the remainder.
			for (int i = 31 - degree; i >= 0; i--)
			{
				if (((value >> (i + degree)) & 1) != 0)
				{
					value ^= generator << i;
				}
			}
			return value;
		}

		/// <summary>
		/// Format information (level and mask, BCH(15,5), XOR 101010000010010) in both copies;
		/// version information (version 7 up, BCH(18,6)) in both blocks.
		/// </summary>
		private void formatAndVersion(int mask, int v)
		{
			// The level bits are L=1, M=0, Q=3, H=2. Example: level M with mask 5 gives data 5.
			int data = (new int[] { 1, 0, 3, 2 }[ecLevel] << 3) | mask;
			int format = ((data << 10) | bch(data, 0x537)) ^ 0x5412;
			for (int i = 0; i < 15; i++)
			{
				bool dark = ((format >> i) & 1) == 1;
				// The first copy wraps the top-left finder and steps over row and column 6: bits
				// 0-5 down column 8, bits 6-7 at rows 7-8, bit 8 at (8, 7), bits 9-14 along row 8
				// from column 5 to 0.
				if (i < 6)
				{
					set(i, 8, dark);
				}
				else if (i < 8)
				{
					set(i + 1, 8, dark);
				}
				else if (i == 8)
				{
					set(8, 7, dark);
				}
				else
				{
					set(8, 14 - i, dark);
				}
				// The second copy puts bits 0-7 along row 8 from the right edge, and bits 8-14
				// down column 8 in the last seven rows.
				if (i < 8)
				{
					set(8, size - 1 - i, dark);
				}
				else
				{
					set(size - 15 + i, 8, dark);
				}
			}
			if (v >= 7)
			{
				// Six version bits plus a 12-bit remainder make 18 bits, placed as 6x3 blocks
				// beside the top-right and bottom-left finders.
				int info = (v << 12) | bch(v, 0x1F25);
				for (int k = 0; k < 18; k++)
				{
					bool dark = ((info >> k) & 1) == 1;
					set(size - 11 + k % 3, k / 3, dark);
					set(k / 3, size - 11 + k % 3, dark);
				}
			}
		}

		private bool dark(int r, int c)
		{
			return modules[r, c] == 1;
		}

		/// <summary>
		/// The four penalty rules: runs of five or more, 2x2 blocks, finder-like patterns, and the
		/// balance of dark modules.
		/// </summary>
		private int penalty()
		{
			int score = 0, darkCount = 0;
			for (int a = 0; a < size; a++)
			{
				for (int horizontal = 0; horizontal < 2; horizontal++)
				{
					int run = 1;
					// b runs to size, so a run that reaches the line's edge is still scored in the
					// else branch.
					for (int b = 1; b <= size; b++)
					{
						bool same = b < size && (horizontal == 1 ? dark(a, b) == dark(a, b - 1) : dark(b, a) == dark(b - 1, a));
						if (same)
						{
							run++;
						}
						else
						{
							// Rule 1: a run of five scores 3, and each further module adds 1, so
							// the score is run - 2.
							score += run >= 5 ? run - 2 : 0;
							run = 1;
						}
						// The seven-module window from b-1 to b+5 must lie inside the line.
						if (b + 5 < size)
						{
							bool pattern = true;
							int[] finderLike = new int[] { 1, 0, 1, 1, 1, 0, 1 };
							for (int k = 0; k < 7 && pattern; k++)
							{
								bool d = horizontal == 1 ? dark(a, b - 1 + k) : dark(b - 1 + k, a);
								pattern = d == (finderLike[k] == 1);
							}
							// The light run can be the four modules before the window or the four
							// after it; modules beyond the edge count as light.
							if (pattern && (lightRun(a, b - 5, horizontal) || lightRun(a, b + 6, horizontal)))
							{
								score += 40;
							}
						}
					}
				}
				for (int b = 0; b < size; b++)
				{
					darkCount += dark(a, b) ? 1 : 0;
					// Every 2x2 block of one colour scores 3; overlapping blocks each count.
					if (a + 1 < size && b + 1 < size && dark(a, b) == dark(a + 1, b) && dark(a, b) == dark(a, b + 1) && dark(a, b) == dark(a + 1, b + 1))
					{
						score += 3;
					}
				}
			}
			// Rule 4: 10 points for each full 5% that the dark share lies away from half. Example:
			// 265 dark of 441 gives 890 / 441 = 2, so 20.
			score += Math.Abs(darkCount * 20 - size * size * 10) / (size * size) * 10;
			return score;
		}

		/// <summary>
		/// Four light modules (or the symbol's edge) from position along line a.
		/// </summary>
		private bool lightRun(int a, int from, int horizontal)
		{
			// Positions beyond the symbol's edge count as light.
			for (int k = from; k < from + 4; k++)
			{
				if (k >= 0 && k < size && (horizontal == 1 ? dark(a, k) : dark(k, a)))
				{
					return false;
				}
			}
			return true;
		}
	}
}
