using System;
using System.Collections.Generic;
using Barcode.Common;

namespace Ecc200
{
	/// <summary>
	/// Data Matrix ECC 200: the data in ASCII, C40, Text, X12 or Base256 encodation, padding,
	/// Reed-Solomon blocks, the module placement and the finder and alignment patterns.
	/// </summary>
	internal class DataMatrixEncoder
	{
		public const int ASCII = 0, C40 = 1, TEXT = 2, X12 = 3, BASE256 = 4;

		/// <summary>
		/// rows, columns, data region rows and columns, data codewords, error codewords, blocks:
		/// the 24 squares, then the 6 rectangles.
		/// </summary>
		internal static int[][] sizes = new int[][]
		{
			new int[] { 10, 10, 8, 8, 3, 5, 1 }, new int[] { 12, 12, 10, 10, 5, 7, 1 }, new int[] { 14, 14, 12, 12, 8, 10, 1 },
			new int[] { 16, 16, 14, 14, 12, 12, 1 }, new int[] { 18, 18, 16, 16, 18, 14, 1 }, new int[] { 20, 20, 18, 18, 22, 18, 1 },
			new int[] { 22, 22, 20, 20, 30, 20, 1 }, new int[] { 24, 24, 22, 22, 36, 24, 1 }, new int[] { 26, 26, 24, 24, 44, 28, 1 },
			new int[] { 32, 32, 14, 14, 62, 36, 1 }, new int[] { 36, 36, 16, 16, 86, 42, 1 }, new int[] { 40, 40, 18, 18, 114, 48, 1 },
			new int[] { 44, 44, 20, 20, 144, 56, 1 }, new int[] { 48, 48, 22, 22, 174, 68, 1 }, new int[] { 52, 52, 24, 24, 204, 84, 2 },
			new int[] { 64, 64, 14, 14, 280, 112, 2 }, new int[] { 72, 72, 16, 16, 368, 144, 4 }, new int[] { 80, 80, 18, 18, 456, 192, 4 },
			new int[] { 88, 88, 20, 20, 576, 224, 4 }, new int[] { 96, 96, 22, 22, 696, 272, 4 }, new int[] { 104, 104, 24, 24, 816, 336, 6 },
			new int[] { 120, 120, 18, 18, 1050, 408, 6 }, new int[] { 132, 132, 20, 20, 1304, 496, 8 }, new int[] { 144, 144, 22, 22, 1558, 620, 10 },
			new int[] { 8, 18, 6, 16, 5, 7, 1 }, new int[] { 8, 32, 6, 14, 10, 11, 1 }, new int[] { 12, 26, 10, 24, 16, 14, 1 },
			new int[] { 12, 36, 10, 16, 22, 18, 1 }, new int[] { 16, 36, 14, 16, 32, 24, 1 }, new int[] { 16, 48, 14, 22, 49, 28, 1 }
		};

		public int encodation = ASCII;

		/// <summary>
		/// The index in sizes, or -1 for the smallest square that fits.
		/// </summary>
		public int size = -1;

		/// <summary>
		/// The codewords of the data: reader programming or a macro first, ECI where its item
		/// stands, each run in the encodation asked for and back to ASCII after it.
		/// </summary>
		internal List<int> dataCodewords(int[] values, ControlItemList items)
		{
			List<int> cw = new List<int>();
			if (items.getCtrlItem(global::Gs1Parsing.Gs1Message.RpCode) != null)
			{
				cw.Add(234);
			}
			else if (items.getCtrlItem(global::Gs1Parsing.Gs1Message.M5Code) != null)
			{
				cw.Add(236);
			}
			else if (items.getCtrlItem(global::Gs1Parsing.Gs1Message.M6Code) != null)
			{
				cw.Add(237);
			}
			int i = 0;
			while (i < values.Length)
			{
				ControlItem eci = items.getECICtrlItem(i);
				if (eci != null)
				{
					cw.Add(241);
					appendEci(cw, eci.getValue());
				}
				int end = i + 1;
				while (end < values.Length && items.getECICtrlItem(end) == null)
				{
					end++;
				}
				switch (encodation)
				{
					case C40:
					case TEXT:
						c40(values, i, end, cw);
						break;
					case X12:
						x12(values, i, end, cw);
						break;
					case BASE256:
						base256(values, i, end, cw);
						break;
					default:
						ascii(values, i, end, cw);
						break;
				}
				i = end;
			}
			return cw;
		}

		private static void appendEci(List<int> cw, int v)
		{
			if (v <= 126)
			{
				cw.Add(v + 1);
			}
			else if (v <= 16382)
			{
				cw.Add((v - 127) / 254 + 128);
				cw.Add((v - 127) % 254 + 1);
			}
			else
			{
				cw.Add((v - 16383) / 64516 + 192);
				cw.Add((v - 16383) / 254 % 254 + 1);
				cw.Add((v - 16383) % 254 + 1);
			}
		}

		/// <summary>
		/// Digit pairs as 130 + their value, other values as value + 1, above 127 behind the upper
		/// shift 235.
		/// </summary>
		private static void ascii(int[] values, int from, int to, List<int> cw)
		{
			for (int i = from; i < to; i++)
			{
				int c = values[i];
				if (isDigit(c) && i + 1 < to && isDigit(values[i + 1]))
				{
					cw.Add(130 + (c - '0') * 10 + values[i + 1] - '0');
					i++;
				}
				else if (c > 127)
				{
					cw.Add(235);
					cw.Add(c - 127);
				}
				else
				{
					cw.Add(c + 1);
				}
			}
		}

		private static bool isDigit(int c)
		{
			return c >= '0' && c <= '9';
		}

		/// <summary>
		/// The C40 (or Text, where the cases trade places) values of one character.
		/// </summary>
		private List<int> c40Values(int c)
		{
			List<int> v = new List<int>();
			if (c > 127)
			{
				v.Add(1);
				v.Add(30);
				c -= 128;
			}
			int upper = encodation == TEXT ? c - 'a' + 'A' : c, lower = encodation == TEXT ? c - 'A' + 'a' : c;
			if (c == ' ')
			{
				v.Add(3);
			}
			else if (isDigit(c))
			{
				v.Add(c - '0' + 4);
			}
			else if (upper >= 'A' && upper <= 'Z' && (encodation == TEXT ? c >= 'a' : c <= 'Z'))
			{
				v.Add(upper - 'A' + 14);
			}
			else if (c < 32)
			{
				v.Add(0);
				v.Add(c);
			}
			else if (c <= 47 || (c >= 58 && c <= 64) || (c >= 91 && c <= 95))
			{
				v.Add(1);
				v.Add(c <= 47 ? c - 33 : c <= 64 ? c - 43 : c - 69);
			}
			else
			{
				v.Add(2);
				v.Add(lower >= 'a' && lower <= 'z' ? lower - 'a' + 1 : c == '`' ? 0 : c - 96);
			}
			return v;
		}

		/// <summary>
		/// Latch 230 (C40) or 239 (Text), triplets in two codewords, unlatch 254; the characters
		/// after the last whole triplet go in ASCII.
		/// </summary>
		private void c40(int[] values, int from, int to, List<int> cw)
		{
			List<int> triplets = new List<int>();
			int cut = from;
			for (int i = from; i < to; i++)
			{
				triplets.AddRange(c40Values(values[i]));
				if (triplets.Count % 3 == 0)
				{
					cut = i + 1;
				}
			}
			if (cut > from)
			{
				cw.Add(encodation == TEXT ? 239 : 230);
				triplets.Clear();
				for (int i = from; i < cut; i++)
				{
					triplets.AddRange(c40Values(values[i]));
				}
				for (int k = 0; k < triplets.Count; k += 3)
				{
					int s = triplets[k] * 1600 + triplets[k + 1] * 40 + triplets[k + 2] + 1;
					cw.Add(s / 256);
					cw.Add(s % 256);
				}
				cw.Add(254);
			}
			ascii(values, cut, to, cw);
		}

		private static bool isX12(int c)
		{
			return c == 13 || c == '*' || c == '>' || c == ' ' || isDigit(c) || (c >= 'A' && c <= 'Z');
		}

		/// <summary>
		/// Runs of three X12 characters or more through TextCompactor, the rest in ASCII.
		/// </summary>
		private static void x12(int[] values, int from, int to, List<int> cw)
		{
			int i = from;
			while (i < to)
			{
				int end = i;
				while (end < to && isX12(values[end]))
				{
					end++;
				}
				if (end - i >= 3)
				{
					cw.Add(238);
					int[] packed = global::Compaction.TextCompactor.convert(values, i, end - i);
					for (int k = 1; k <= packed[0]; k++)
					{
						cw.Add(packed[k]);
					}
					i = end;
				}
				else
				{
					ascii(values, i, i + 1, cw);
					i++;
				}
			}
		}

		/// <summary>
		/// Latch 231, the length in one or two codewords, the bytes; all of it randomised by its
		/// position (the 255-state algorithm).
		/// </summary>
		private static void base256(int[] values, int from, int to, List<int> cw)
		{
			cw.Add(231);
			List<int> field = new List<int>();
			int n = to - from;
			if (n <= 249)
			{
				field.Add(n);
			}
			else
			{
				field.Add(n / 250 + 249);
				field.Add(n % 250);
			}
			for (int i = from; i < to; i++)
			{
				field.Add(values[i] & 0xFF);
			}
			foreach (int v in field)
			{
				int position = cw.Count + 1;
				int r = v + (149 * position % 255) + 1;
				cw.Add(r <= 255 ? r : r - 256);
			}
		}

		/// <summary>
		/// The symbol's modules, true for dark, [row][column].
		/// </summary>
		internal bool[][] encode(int[] values, ControlItemList items)
		{
			List<int> cw = dataCodewords(values, items);
			int index = size;
			if (index < 0)
			{
				index = 0;
				while (index < 24 && sizes[index][4] < cw.Count)
				{
					index++;
				}
				if (index == 24)
				{
					throw new ArgumentException("The data is too large for a Data Matrix symbol.");
				}
			}
			int[] s = sizes[index];
			if (cw.Count > s[4])
			{
				throw new ArgumentException("The data is too large for a Data Matrix symbol of " + s[0] + "X" + s[1] + ".");
			}
			// padding: 129, then 129 randomised by its position (the 253-state algorithm)
			int dataCount = cw.Count;
			for (int p = dataCount; p < s[4]; p++)
			{
				int r = 129 + (149 * (p + 1) % 253) + 1;
				cw.Add(p == dataCount ? 129 : r <= 254 ? r : r - 254);
			}
			int[] all = interleave(cw.ToArray(), s[5], s[6]);
			return place(all, s);
		}

		/// <summary>
		/// Codeword i goes to block i mod blocks; each block gets its error codewords, which are
		/// interleaved the same way after the data.
		/// </summary>
		private static int[] interleave(int[] data, int ecCount, int blocks)
		{
			int[] all = new int[data.Length + ecCount];
			Array.Copy(data, all, data.Length);
			int ecPerBlock = ecCount / blocks;
			for (int b = 0; b < blocks; b++)
			{
				List<int> block = new List<int>();
				for (int i = b; i < data.Length; i += blocks)
				{
					block.Add(data[i]);
				}
				int[] buffer = new int[block.Count + ecPerBlock];
				block.CopyTo(buffer);
				new global::ErrorCorrection.ErrorCorrector().process(buffer, block.Count, ecPerBlock, 256, 301);
				// in 144X144 the error codewords of its two shorter blocks (8 and 9) come first
				int slot = blocks == 10 ? (b + 2) % 10 : b;
				for (int j = 0; j < ecPerBlock; j++)
				{
					all[data.Length + j * blocks + slot] = buffer[block.Count + j];
				}
			}
			return all;
		}

		private int[] grid;
		private int nrow, ncol;

		private void module(int row, int col, int chr, int bit)
		{
			if (row < 0)
			{
				row += nrow;
				col += 4 - ((nrow + 4) % 8);
			}
			if (col < 0)
			{
				col += ncol;
				row += 4 - ((ncol + 4) % 8);
			}
			grid[row * ncol + col] = 10 * chr + bit;
		}

		private void utah(int row, int col, int chr)
		{
			module(row - 2, col - 2, chr, 1);
			module(row - 2, col - 1, chr, 2);
			module(row - 1, col - 2, chr, 3);
			module(row - 1, col - 1, chr, 4);
			module(row - 1, col, chr, 5);
			module(row, col - 2, chr, 6);
			module(row, col - 1, chr, 7);
			module(row, col, chr, 8);
		}

		/// <summary>
		/// The eight modules of the corner cases, each as (row, column) pairs, bit 1 first.
		/// </summary>
		private void corner(int chr, params int[] rc)
		{
			for (int k = 0; k < 8; k++)
			{
				module(rc[k * 2], rc[k * 2 + 1], chr, k + 1);
			}
		}

		/// <summary>
		/// The standard's placement of the codewords in the mapping matrix (the data regions
		/// without their finders), then the regions with their finder and alignment patterns.
		/// </summary>
		private bool[][] place(int[] codewords, int[] s)
		{
			int regionsV = s[0] / (s[2] + 2), regionsH = s[1] / (s[3] + 2);
			nrow = regionsV * s[2];
			ncol = regionsH * s[3];
			grid = new int[nrow * ncol];
			int chr = 1, row = 4, col = 0;
			do
			{
				if (row == nrow && col == 0)
				{
					corner(chr++, nrow - 1, 0, nrow - 1, 1, nrow - 1, 2, 0, ncol - 2, 0, ncol - 1, 1, ncol - 1, 2, ncol - 1, 3, ncol - 1);
				}
				if (row == nrow - 2 && col == 0 && ncol % 4 != 0)
				{
					corner(chr++, nrow - 3, 0, nrow - 2, 0, nrow - 1, 0, 0, ncol - 4, 0, ncol - 3, 0, ncol - 2, 0, ncol - 1, 1, ncol - 1);
				}
				if (row == nrow - 2 && col == 0 && ncol % 8 == 4)
				{
					corner(chr++, nrow - 3, 0, nrow - 2, 0, nrow - 1, 0, 0, ncol - 2, 0, ncol - 1, 1, ncol - 1, 2, ncol - 1, 3, ncol - 1);
				}
				if (row == nrow + 4 && col == 2 && ncol % 8 == 0)
				{
					corner(chr++, nrow - 1, 0, nrow - 1, ncol - 1, 0, ncol - 3, 0, ncol - 2, 0, ncol - 1, 1, ncol - 3, 1, ncol - 2, 1, ncol - 1);
				}
				do
				{
					if (row < nrow && col >= 0 && grid[row * ncol + col] == 0)
					{
						utah(row, col, chr++);
					}
					row -= 2;
					col += 2;
				} while (row >= 0 && col < ncol);
				row += 1;
				col += 3;
				do
				{
					if (row >= 0 && col < ncol && grid[row * ncol + col] == 0)
					{
						utah(row, col, chr++);
					}
					row += 2;
					col -= 2;
				} while (row < nrow && col >= 0);
				row += 3;
				col += 1;
			} while (row < nrow || col < ncol);
			if (grid[nrow * ncol - 1] == 0)
			{
				grid[nrow * ncol - 1] = grid[nrow * ncol - ncol - 2] = 1;
			}

			bool[][] symbol = new bool[s[0]][];
			for (int y = 0; y < s[0]; y++)
			{
				symbol[y] = new bool[s[1]];
				for (int x = 0; x < s[1]; x++)
				{
					int ry = y % (s[2] + 2), rx = x % (s[3] + 2);
					if (rx == 0 || ry == s[2] + 1)
					{
						symbol[y][x] = true;
					}
					else if (ry == 0)
					{
						symbol[y][x] = rx % 2 == 0;
					}
					else if (rx == s[3] + 1)
					{
						symbol[y][x] = ry % 2 == 1;
					}
					else
					{
						int v = grid[(y / (s[2] + 2) * s[2] + ry - 1) * ncol + x / (s[3] + 2) * s[3] + rx - 1];
						symbol[y][x] = v == 1 || (v >= 10 && ((codewords[v / 10 - 1] >> (8 - v % 10)) & 1) == 1);
					}
				}
			}
			return symbol;
		}
	}
}
