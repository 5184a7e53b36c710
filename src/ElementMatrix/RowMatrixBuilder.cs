/*
 * Turns a codeword sequence into a five-row matrix of 50 one-module bar elements.
 * ElementWidthTable supplies the element widths, and ModuleMapping.transformElementToModuleOmni
 * spreads them over the five module rows. translate2DArray then converts each module. Only
 * translate2D yields output; translate returns null.
 */
namespace ElementMatrix
{
	/// <summary>
	/// Lays out five rows of 50 modules each. Only rows 1 to 3 get their height set to 1, and rows
	/// 0 and 4 keep the default height of a new Bars.BarElement.
	/// </summary>
	internal class RowMatrixBuilder : AbstractUPCEANComponentEncoder
	{
		private static int layoutNum = 5;

		public RowMatrixBuilder()
		{
			symbolType = 50;
			isVertical = false;
			outputColor = LinearEncoder.ColorBlack;
			forgroundColor = LinearEncoder.ColorWhite;
			backgroundColor = LinearEncoder.ColorBlack;
			forgroundColorRev = LinearEncoder.ColorBlack;
			classificationX = 0;
			classificationY = 0;
		}

		public override Bars.BarElement[] translate(int[] codewordSeq)
		{
			return null;
		}

		public Bars.BarElement[][] translate2D(int[] codewordSeq)
		{
			Bars.BarElement[][] barArray = new Bars.BarElement[layoutNum][];
			int[][] modArray = new int[layoutNum][];

			int i, j;

			for (i = 0; i < layoutNum; i++)
			{
				barArray[i] = new Bars.BarElement[50];

				for (j = 0; j < barArray[i].Length; j++)
				{
					barArray[i][j] = new Bars.BarElement();
				}

				modArray[i] = new int[50];
			}

			// transformElementToModuleOmni fills modArray in place, so all five rows must already
			// be allocated at 50 entries each.
			int[] elemWidthSeq = ElementWidthTable.getSymbolElementWidths(codewordSeq);
			ModuleMapping.transformElementToModuleOmni(modArray, elemWidthSeq);

			translate2DArray(barArray[0], 0, modArray[0], false);
			translate2DArray(barArray[1], 0, modArray[1], true);
			translate2DArray(barArray[2], 0, modArray[2], true);
			translate2DArray(barArray[3], 0, modArray[3], true);
			translate2DArray(barArray[4], 0, modArray[4], false);

			return barArray;
		}

		/// <summary>
		/// Writes one element per module, starting at index, and returns index plus
		/// modArray.Length, so barPatArr must be at least that long. A module value of 1 becomes a
		/// bar and every other value becomes a space.
		/// </summary>
		private int translate2DArray(Bars.BarElement[] barPatArr, int index, int[] modArray, bool height)
		{
			int count = index;

			for (int i = 0; i < modArray.Length; i++)
			{
				if (modArray[i] == 1)
				{
					barPatArr[count].setType(Bars.BarElement.TYPE_BAR);
				}
				else
				{
					barPatArr[count].setType(Bars.BarElement.TYPE_SPACE);
				}

				barPatArr[count].setModuleWidth(1.0f);

				if (height)
				{
					barPatArr[count].setModuleHeight(1.0f);
				}

				barPatArr[count].setInterval(false);
				count++;
			}

			return count;
		}
	}
}
