/*
 * Builds a composite symbol with a two-dimensional part over a linear part. The 2-D part comes
 * from the inherited compositeCodewords. They become a bit stream sized by ccbVersion, then
 * base-928 codewords that RadixEncoder lays out with error correction. Each row is drawn as left,
 * optional center and right row address patterns around codeword patterns, ending with a stop bar.
 * The encoder for LinearType builds the linear part, and CompositeCombiner joins the two.
 */
using CompositeSymbology;
using ElementMatrix;

namespace MicroPdf417
{
	internal class MicroPdf417Builder : BaseSymbol
	{
		/// <summary>
		/// Indexed by ccbVersion, one of the 17 CC-A sizes of MicroPdf417Tables. The composite bit
		/// length is (entry - 1) * 8, the whole bytes that its data codewords hold, so version 0
		/// gives 56 bits and version 1 gives 72.
		/// </summary>
		private static int[] ccbDataCodewords = { 8, 10, 12, 14, 15, 18, 21, 10, 13, 15, 18, 21, 10, 14, 18, 21, 25 };

		/// <summary>
		/// Indexes ccbDataCodewords and the MicroPdf417Tables arrays; the setter accepts any value,
		/// so it has to stay within 0 to 16.
		/// </summary>
		private int ccbVersion;

		public MicroPdf417Builder()
		{
			symbolType = 202;
			isVertical = false;
			outputColor = LinearEncoder.ColorWhite;
			forgroundColor = LinearEncoder.ColorWhite;
			backgroundColor = LinearEncoder.ColorBlack;
			forgroundColorRev = LinearEncoder.ColorWhite;
			classificationX = 0;
			classificationY = 0;
		}

		public int CCBVersion
		{
			get
			{
				return ccbVersion;
			}
			set
			{
				ccbVersion = value;
			}
		}

		/// <summary>
		/// Delegates to the encoder for LinearType and returns codewordSeq unchanged when there is
		/// none.
		/// </summary>
		public sealed override int[] appendCheckSum(int[] codewordSeq)
		{
			LinearEncoder encoder = getLinearEncoder(LinearType);

			if (encoder == null)
			{
				return codewordSeq;
			}

			return encoder.appendCheckSum(codewordSeq);
		}

		public Bars.BarElement[][] translate2D(int[] codewordSeq)
		{
			// The 2-D part is built first, from compositeCodewords rather than codewordSeq; if it
			// is missing or empty, the linear part is never encoded and null is returned.
			Bars.BarElement[][] compositeMatrix = buildCompositeMatrix(compositeCodewords);

			if (compositeMatrix == null || compositeMatrix.Length <= 0 || compositeMatrix[0].Length <= 0)
			{
				return null;
			}

			Bars.BarElement[][] linearMatrix = buildLinearMatrix(LinearType, codewordSeq);

			if (linearMatrix == null || linearMatrix.Length <= 0 || linearMatrix[0].Length <= 0)
			{
				return null;
			}

			return combine(compositeMatrix, linearMatrix);
		}

		private Bars.BarElement[][] buildCompositeMatrix(int[] dataCodewords)
		{
			if (getCompositeType(LinearType) == 0)
			{
				return null;
			}

			int version = ccbVersion;
			int bitLength = (ccbDataCodewords[version] - 1) * 8;
			byte[] bitStream = global::Barcode.Utilities.MaskEvaluator.convertDataToBitStr(dataCodewords, bitLength);

			if (bitStream == null)
			{
				return null;
			}

			int[] codewords = RadixEncoder.base928RadixConversion(bitStream);
			int columns = MicroPdf417Tables.MICROPDF417_SIZE[version][0];
			int rows = MicroPdf417Tables.MICROPDF417_SIZE[version][1];
			int[][] codewordMatrix = RadixEncoder.generateCodewordMatrix(codewords, rows, columns, version);

			if (codewordMatrix == null)
			{
				return null;
			}

			// Each row has 6 elements per address pattern, 8 per codeword and 1 for the stop bar.
			// Two columns give 6 + 16 + 6 + 1 = 29 with no center pattern, three give 6 + 24 + 6 +
			// 6 + 1 = 43, and four give 51. Any other column count yields null.
			int rowLength = getRowElementCount(columns);

			if (rowLength == -1)
			{
				return null;
			}

			Bars.BarElement[][] matrix = new Bars.BarElement[rows][];

			for (int r = 0; r < rows; r++)
			{
				matrix[r] = new Bars.BarElement[rowLength];

				for (int s = 0; s < rowLength; s++)
				{
					matrix[r][s] = new Bars.BarElement();
				}
			}

			int index = 0;

			for (int row = 0; row < codewordMatrix.Length; row++)
			{
				// The table value is treated as 1-based. Adding the row index makes consecutive
				// rows step through the 52 patterns and wrap; a table value of 1 gives index 0 on
				// row 0 and 0 again on row 52.
				int leftRap = (MicroPdf417Tables.RAP_LEFT[version] - 1 + row) % 52;
				index = appendElements(matrix[row], index, toSixDigits(MicroPdf417Tables.ENCODE_RAP_LR[leftRap]), false);

				int count = codewordMatrix[row].Length;

				for (int col = 0; col < count; col++)
				{
					// The center pattern goes before the second-to-last codeword, so it appears
					// only when a row has three or more columns.
					if (col == count - 2 && col != 0)
					{
						int centerRap = (MicroPdf417Tables.RAP_CENTER[version] - 1 + row) % 52;
						index = appendElements(matrix[row], index, toSixDigits(MicroPdf417Tables.ENCODE_RAP_C[centerRap]), false);
					}

					// The first EncodeChar argument (0, 3 or 6) follows leftRap mod 3, so it
					// changes from row to row along with the left pattern.
					if (leftRap % 3 == 0)
					{
						index = appendElements(matrix[row], index, toEightDigits(CharacterEncoder.EncodeChar(0, codewordMatrix[row][col])), false);
					}
					else if (leftRap % 3 == 1)
					{
						index = appendElements(matrix[row], index, toEightDigits(CharacterEncoder.EncodeChar(3, codewordMatrix[row][col])), false);
					}
					else
					{
						index = appendElements(matrix[row], index, toEightDigits(CharacterEncoder.EncodeChar(6, codewordMatrix[row][col])), false);
					}
				}

				int rightRap = (MicroPdf417Tables.RAP_RIGHT[version] - 1 + row) % 52;
				index = appendElements(matrix[row], index, toSixDigits(MicroPdf417Tables.ENCODE_RAP_LR[rightRap]), false);

				// stop bar
				appendElements(matrix[row], index, new int[] { 1 }, true);
				// The stop bar's returned index is not needed, because each row fills its own
				// array starting at 0.
				index = 0;
			}

			return matrix;
		}

		private Bars.BarElement[][] buildLinearMatrix(int linearType, int[] codewords)
		{
			LinearEncoder encoder = getLinearEncoder(linearType);

			if (encoder == null)
			{
				return null;
			}

			// Only an encoder that is a CompositeEncoder gets setCompositeSymbol(true) before
			// encoding.
			CompositeEncoder compositeEncoder = encoder as CompositeEncoder;

			if (compositeEncoder != null)
			{
				compositeEncoder.setCompositeSymbol(true);
			}

			return encoder.encodeCodewordsToBarMatrix(codewords);
		}

		private Bars.BarElement[][] combine(Bars.BarElement[][] compositeMatrix, Bars.BarElement[][] linearMatrix)
		{
			CompositeCombiner combiner = new CompositeCombiner(LinearType, 1);
			return combiner.combine(compositeMatrix, linearMatrix);
		}

		private int getRowElementCount(int columns)
		{
			if (columns == 2)
			{
				return 29;
			}

			if (columns == 3)
			{
				return 43;
			}

			if (columns == 4)
			{
				return 51;
			}

			return -1;
		}

		/// <summary>
		/// Splits value into six decimal digits, most significant first, each used as an element
		/// width; 321123 gives 3,2,1,1,2,3, and any digits above the sixth are dropped.
		/// </summary>
		private int[] toSixDigits(int value)
		{
			int[] digits = new int[6];
			int rest = value;

			for (int i = 0; i < 6; i++)
			{
				digits[5 - i] = rest % 10;
				rest /= 10;
			}

			return digits;
		}

		private int[] toEightDigits(long value)
		{
			int[] digits = new int[8];
			long rest = value;

			for (int i = 0; i < 8; i++)
			{
				digits[8 - i - 1] = (int)(rest % 10L);
				rest /= 10L;
			}

			return digits;
		}

		/// <summary>
		/// Widths alternate bar, space, bar, always starting with a bar, and each element gets
		/// height 1 / CCXtoYRatio. The returned next free index is passed along to the next call
		/// for the same row.
		/// </summary>
		private int appendElements(Bars.BarElement[] elements, int start, int[] widths, bool isStopBar)
		{
			int index = start;

			for (int i = 0; i < widths.Length; i++)
			{
				if (i % 2 == 0)
				{
					elements[index].setType(Bars.BarElement.TYPE_BAR);
				}
				else
				{
					elements[index].setType(Bars.BarElement.TYPE_SPACE);
				}

				elements[index].setModuleWidth(widths[i]);
				elements[index].setModuleHeight(1f / CCXtoYRatio);
				elements[index].setInterval(false);
				index++;
			}

			return index;
		}
	}
}
