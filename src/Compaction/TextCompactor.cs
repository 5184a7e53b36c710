/*
 * Packs characters three at a time into pairs of byte values. translateCharacter maps each input
 * to 0–39, and convert combines each triple into one number split over two output values. Any one
 * or two leftover characters follow the value 254. Element 0 of the result holds the count of
 * values after it.
 */
using System;

namespace Compaction
{
	internal class TextCompactor
	{
		public static int[] convert(int[] srcStream, int offset, int dataLen)
		{
			int[] reg = new int[dataLen * 3];
			int k = 0;
			int c, r, s;

			for (r = 0; r < dataLen; r++)
			{
				c = srcStream[offset + r];
				reg[k++] = translateCharacter(c);
			}

			int regLen = k;
			int[] dataWd = new int[Math.Max(regLen + 1, 4)];
			k = 0;

			for (r = 0; r < regLen / 3; r++)
			{
				// For "A1 ": A gives 14, '1' gives 5 and space gives 3, so s = 14*1600 + 5*40 + 3
				// + 1 = 22604, written as 88 and 76 (88*256 + 76). The largest s is 39*1600 +
				// 39*40 + 39 + 1 = 64000, which still fits in two bytes.
				s = reg[r * 3] * 1600 + reg[r * 3 + 1] * 40 + reg[r * 3 + 2] + 1;
				dataWd[++k] = s / 256;
				dataWd[++k] = s % 256;
			}

			// Leftover characters follow the unlatch 254 in ASCII, each as its code mod 128 plus 1.
			int mod = regLen % 3;

			if (mod == 1)
			{
				dataWd[++k] = 254;
				dataWd[++k] = srcStream[offset + dataLen - 1] % 128 + 1;
			}
			else if (mod == 2)
			{
				dataWd[++k] = 254;
				dataWd[++k] = srcStream[offset + dataLen - 2] % 128 + 1;
				dataWd[++k] = srcStream[offset + dataLen - 1] % 128 + 1;
			}
			else
			{
				dataWd[++k] = 254;
			}

			dataWd[0] = k;
			return dataWd;
		}

		/// <summary>
		/// Carriage return, *, &gt;, space, digits (4–13) and capital letters (14–39) each have a
		/// value; any other input maps to 0, the same as carriage return.
		/// </summary>
		private static int translateCharacter(int c)
		{
			if (c == 13)
			{
				return 0;
			}
			else if (c == 42)
			{
				return 1;
			}
			else if (c == 62)
			{
				return 2;
			}
			else if (c == 32)
			{
				return 3;
			}
			else if (48 <= c && c <= 57)
			{
				return c - 44;
			}
			else if (65 <= c && c <= 90)
			{
				return c - 51;
			}
			else
			{
				return 0;
			}

		}
	}
}
