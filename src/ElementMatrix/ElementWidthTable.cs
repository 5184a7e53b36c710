namespace ElementMatrix
{
	/// <summary>
	/// The 46 element widths of RSS-14, space first: guard, character 1, left finder, character 2
	/// (reversed), character 4, right finder (reversed), character 3 (reversed), guard.
	/// </summary>
	internal class ElementWidthTable
	{
		// Per character group: lowest value, odd modules, even modules, widest odd, widest even,
		// odd combinations, even combinations.
		private static int[][] outsideGroups = new int[][]
		{
			new int[] { 0, 12, 4, 8, 1, 161, 1 },
			new int[] { 161, 10, 6, 6, 3, 80, 10 },
			new int[] { 961, 8, 8, 4, 5, 31, 34 },
			new int[] { 2015, 6, 10, 3, 6, 10, 70 },
			new int[] { 2715, 4, 12, 1, 8, 1, 126 }
		};

		private static int[][] insideGroups = new int[][]
		{
			new int[] { 0, 5, 10, 2, 7, 4, 84 },
			new int[] { 336, 7, 8, 4, 5, 20, 35 },
			new int[] { 1036, 9, 6, 6, 3, 48, 10 },
			new int[] { 1516, 11, 4, 8, 1, 81, 1 }
		};

		private static int[][] finderPatterns = new int[][]
		{
			new int[] { 3, 8, 2, 1, 1 }, new int[] { 3, 5, 5, 1, 1 }, new int[] { 3, 3, 7, 1, 1 },
			new int[] { 3, 1, 9, 1, 1 }, new int[] { 2, 7, 4, 1, 1 }, new int[] { 2, 5, 6, 1, 1 },
			new int[] { 2, 3, 8, 1, 1 }, new int[] { 1, 5, 7, 1, 1 }, new int[] { 1, 3, 9, 1, 1 }
		};

		/// <summary>
		/// codewordSeq holds the digits of the GTIN as characters; the first 13 make the value.
		/// </summary>
		public static int[] getSymbolElementWidths(int[] codewordSeq)
		{
			long value = 0;
			for (int i = 0; i < 13; i++)
			{
				value = value * 10 + codewordSeq[i] - '0';
			}
			long left = value / 4537077, right = value % 4537077;
			int[] data = { (int)(left / 1597), (int)(left % 1597), (int)(right / 1597), (int)(right % 1597) };
			int[][] chars = new int[4][];
			int checksum = 0, weight = 1;
			for (int c = 0; c < 4; c++)
			{
				chars[c] = characterWidths(data[c], c % 2 == 0);
				// Weights are the powers of 3 modulo 79, character by character.
				for (int j = 0; j < 8; j++)
				{
					checksum = (checksum + chars[c][j] * weight) % 79;
					weight = weight * 3 % 79;
				}
			}
			// The finder pairs (0, 0) and (8, 8) are not used.
			if (checksum >= 8)
			{
				checksum++;
			}
			if (checksum >= 72)
			{
				checksum++;
			}
			int[] widths = new int[46];
			widths[0] = widths[1] = widths[44] = widths[45] = 1;
			for (int i = 0; i < 8; i++)
			{
				widths[2 + i] = chars[0][i];
				widths[15 + i] = chars[1][7 - i];
				widths[23 + i] = chars[3][i];
				widths[36 + i] = chars[2][7 - i];
			}
			for (int i = 0; i < 5; i++)
			{
				widths[10 + i] = finderPatterns[checksum / 9][i];
				widths[31 + i] = finderPatterns[checksum % 9][4 - i];
			}
			return widths;
		}

		/// <summary>
		/// Odd and even widths interleaved; outside characters (1 and 3) split their value by the
		/// even combinations, inside ones (2 and 4) by the odd ones.
		/// </summary>
		private static int[] characterWidths(int value, bool outside)
		{
			int[][] groups = outside ? outsideGroups : insideGroups;
			int g = groups.Length - 1;
			while (value < groups[g][0])
			{
				g--;
			}
			int[] group = groups[g];
			int rest = value - group[0];
			int oddValue = outside ? rest / group[6] : rest % group[5];
			int evenValue = outside ? rest % group[6] : rest / group[5];
			int[] odd = Rss14.RssWidthCalculator.getRSSwidths(oddValue, group[1], 4, group[3], outside);
			int[] even = Rss14.RssWidthCalculator.getRSSwidths(evenValue, group[2], 4, group[4], !outside);
			int[] widths = new int[8];
			for (int i = 0; i < 4; i++)
			{
				widths[i * 2] = odd[i];
				widths[i * 2 + 1] = even[i];
			}
			return widths;
		}
	}
}
