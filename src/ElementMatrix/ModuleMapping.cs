namespace ElementMatrix
{
	/// <summary>
	/// Places the 46 widths of RSS-14 as Stacked Omnidirectional modules (1 dark, 0 light): the
	/// top row, three separator rows and the bottom row, 50 modules each.
	/// </summary>
	internal class ModuleMapping
	{
		public static void transformElementToModuleOmni(int[][] modArray, int[] elemWidthSeq)
		{
			// Top row: guard, character 1, left finder, character 2, then a bar and a space.
			int pos = placeElements(modArray[0], 0, elemWidthSeq, 0, 23, 0);
			modArray[0][pos] = 1;
			// Bottom row: a bar and a space, character 4, right finder, character 3, guard.
			modArray[4][0] = 1;
			placeElements(modArray[4], 2, elemWidthSeq, 23, 46, 1);
			for (int i = 5; i < 46; i += 2)
			{
				modArray[2][i] = 1;
			}
			separate(modArray[1], modArray[0], 18);
			separate(modArray[3], modArray[4], 17);
			// Over a right finder of value 3 (1, 1, 9, 1, 3 in this row) the one dark module among
			// the 13 over the finder's end stands over the start of its 3-wide bar.
			if (elemWidthSeq[33] == 9 && elemWidthSeq[35] == 3)
			{
				modArray[3][28] = 0;
				modArray[3][29] = 1;
			}
		}

		private static int placeElements(int[] row, int pos, int[] widths, int from, int to, int dark)
		{
			for (int e = from; e < to; e++, dark = 1 - dark)
			{
				for (int m = 0; m < widths[e]; m++)
				{
					row[pos++] = dark;
				}
			}
			return pos;
		}

		/// <summary>
		/// The inverse of the row beside it from module 4 to 45; over its finder (15 modules from
		/// finderStart) the light modules of the row alternate dark and light instead.
		/// </summary>
		private static void separate(int[] separator, int[] row, int finderStart)
		{
			for (int i = 4; i < 46; i++)
			{
				separator[i] = 1 - row[i];
			}
			int next = 1;
			for (int i = finderStart; i < finderStart + 15; i++)
			{
				separator[i] = row[i] == 0 ? next : 0;
				next = row[i] == 0 ? 1 - next : 1;
			}
		}
	}
}
