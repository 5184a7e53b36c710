/*
 * Converts a bit stream into base-928 codewords and lays them out with mod-929 error correction.
 * The conversion works 69 bits at a time, adding precomputed powers of two stored as seven
 * base-928 digits. generateCodewordMatrix places the data and error codewords into a
 * rows-by-columns grid. The static base928Powers is refilled on every conversion.
 */
using System;

namespace MicroPdf417
{
	internal class RadixEncoder
	{
		// Base of Conversion for the manipulation of the input Data.
		private static int BaseConv = 929;
		/// <summary>
		/// Error codeword count per version, indexed like ccbVersion; each count must match the
		/// length of a row in ERROR_COEFFICIENT.
		/// </summary>
		private static int[] errorCorrectOut = { 4, 4, 5, 5, 6, 6, 7, 4, 5, 6, 7, 7, 4, 5, 6, 7, 8 };

		#region

		public static int[] base928RadixConversion(byte[] bStr)
		{
			// Initiallize the base928Powers arrays. (for the conversion)
			init928powers();

			// Seven slots per 69-bit chunk plus one spare chunk; 56 bits give (0 + 2) * 7 = 14
			// slots, of which 56 / 10 + 1 = 6 are used.
			int[] result = new int[(bStr.Length / 69 + 2) * 7];
			int digitTotal = convertChunks(bStr, result, bStr.Length);
			int[] digits = new int[digitTotal];
			Array.Copy(result, 0, digits, 0, digitTotal);

			return digits;
		}

		private static int[][] base928Powers = new int[69][];

		private static void init928powers()
		{
			for (int h = 0; h < base928Powers.Length; h++)
			{
				base928Powers[h] = new int[7];
			}

			int[] reg = new int[7];
			reg[6] = 1;

			for (int j = 5; j >= 0; j--)
			{
				reg[j] = 0;
			}

			for (int j = 0; j < 7; j++)
			{
				base928Powers[0][j] = reg[j];
			}

			for (int i = 1; i < 69; i++)
			{
				int carry = 0;

				for (int j = 6; j >= 1; j--)
				{
					// Doubles the number one digit at a time, adding the lower digit's overflow
					// (carry / 928) before reducing mod 928; the top digit at index 0 is never
					// reduced.
					carry = 2 * reg[j] + carry / 928; // bit shift
					reg[j] = carry % 928;
					base928Powers[i][j] = reg[j];
				}

				reg[0] = 2 * reg[0] + carry / 928;
				base928Powers[i][0] = reg[0];
			}
		}

		// Converts the bit stream chunk by chunk into base-928 digits; returns how many it wrote.
		private static int convertChunks(byte[] bStr, int[] targetArray, int inputStrAreaLen)
		{
			int count = 0;
			int i, j;
			int bitIndex = count;
			int chunkLength, targetIndex, digitCount;

			int totalDigits = count;
			targetIndex = count;

			while (bitIndex < inputStrAreaLen)
			{
				chunkLength = Math.Min(inputStrAreaLen - bitIndex, 69);
				// A full chunk yields 69 / 10 + 1 = 7 digits, and only the last chunk can be
				// shorter.
				totalDigits += digitCount = chunkLength / 10 + 1;

				j = 0;
				for (; j < digitCount; j++)
				{
					targetArray[targetIndex + j] = 0;
				}

				j = 0;
				for (; j < chunkLength; j++)
				{
					// Bits are read from the end of the chunk, so the chunk's last element is 2^0.
					if (bStr[bitIndex + chunkLength - j - 1] == 1)
					{
						for (i = 0; i < digitCount; i++)
						{
							// Only the low digitCount digits of each power are added,
							// because the higher digits of 2^j are zero for j below the chunk
							// length.
							targetArray[targetIndex + i] += base928Powers[j][i + 7 - digitCount];
						}
					}
				}

				// Moves overflow from the least significant digit toward index 0, leaving each
				// lower digit below 928.
				j = digitCount - 1;
				for (; j > 0; j--)
				{
					targetArray[targetIndex + j - 1] += targetArray[targetIndex + j] / 928;
					targetArray[targetIndex + j] %= 928;
				}

				bitIndex += 69;
				targetIndex += 7;
			}

			return totalDigits;
		}

		#endregion

		#region

		/// <summary>
		/// The grid is filled backward from its bottom-right cell: the first errorCorrectOut[ver]
		/// cells take error codewords and the following cells take the reversed data. Read forward,
		/// the grid holds the data in original order, then ec from its last index down to 0. Cells
		/// left at the start stay 0, and data that do not fit lose their earliest values.
		/// </summary>
		public static int[][] generateCodewordMatrix(int[] codewordSeq, int nRow, int nCol, int ver)
		{
			int[] codewordSeqCopy = new int[codewordSeq.Length];

			for (int i = 0; i < codewordSeq.Length; i++)
			{
				codewordSeqCopy[i] = codewordSeq[codewordSeq.Length - 1 - i];
			}

			int[] errorCorrectCode = generateErrorCorrectionCodewords(codewordSeqCopy, ver);
			int ecIndex = 0;
			int dataIndex = 0;
			int[][] symbolCodewords = new int[nRow][];

			for (int i = 0; i < nRow; i++)
			{
				symbolCodewords[i] = new int[nCol];
			}

			for (int i = 0; i < nRow; i++)
			{
				for (int j = 0; j < nCol; j++)
				{
					if (ecIndex < errorCorrectOut[ver])
					{
						symbolCodewords[nRow - 1 - i][nCol - 1 - j] = errorCorrectCode[ecIndex++];
					}
					else if (dataIndex < codewordSeqCopy.Length)
					{
						symbolCodewords[nRow - 1 - i][nCol - 1 - j] = codewordSeqCopy[dataIndex++];
					}
				}
			}

			return symbolCodewords;
		}

		private static int[] generateErrorCorrectionCodewords(int[] realDataWord, int ver)
		{
			int errCorNum = errorCorrectOut[ver];
			int[] ecCoe = null;

			for (int i = 0; i < ErrorCoefficientTables.ERROR_COEFFICIENT.Length; i++)
			{
				if (errCorNum == ErrorCoefficientTables.ERROR_COEFFICIENT[i].Length)
				{
					ecCoe = ErrorCoefficientTables.ERROR_COEFFICIENT[i];
					break;
				}
			}

			if (ecCoe == null)
			{
				return null;
			}

			int[] ec = new int[errCorNum];

			for (int j = 0; j < ec.Length; j++)
			{
				ec[j] = 0;
			}

			for (int i = 0; i < realDataWord.Length; i++)
			{
				// realDataWord is reversed, so this feeds the data in original order. ec[errCorNum
				// - 1] acts as the register's top, and each step shifts ec up one place while
				// subtracting feedback times the coefficient, mod 929.
				int feedback = (realDataWord[realDataWord.Length - 1 - i] + ec[errCorNum - 1]) % BaseConv;

				for (int j = 0; j < ec.Length - 1; j++)
				{
					int term = BaseConv - feedback * ecCoe[ec.Length - 1 - j] % BaseConv;
					ec[ec.Length - 1 - j] = (ec[ec.Length - 2 - j] + term) % BaseConv;
				}

				ec[0] = (BaseConv - feedback * ecCoe[0] % BaseConv) % BaseConv;
			}

			// Nonzero remainders are negated mod 929, and zeros stay 0.
			for (int i = 0; i < ec.Length; i++)
			{
				if (ec[i] != 0)
				{
					ec[i] = BaseConv - ec[i];
				}
			}

			return ec;
		}

		#endregion
	}
}
