namespace ErrorCorrection
{
	internal class ErrorCorrectionHelper
	{
		private static int[] RUNERROR = { 2, 5, 6, 6, 8, 8, 10, 14 };
		private static int[] NCWORDS = { 3, 5, 4, 11, 9, 16, 14, 10 };

		/// <summary>
		/// Pads to NCWORDS[ver] entries with alternating 236 and 17, starting with 236. For ver
		/// 0, 3 and 4 the final slot is 0 instead. For example, ver 1 with two codewords gives d0,
		/// d1, 236, 17, 236. codewords must not be longer than NCWORDS[ver].
		/// </summary>
		internal static int[] PadCodewords(int[] codewords, int ver)
		{
			int ccbNum = NCWORDS[ver];
			int[] streamData = new int[ccbNum];

			for (int i = 0; i < codewords.Length; i++)
			{
				streamData[i] = codewords[i];
			}

			for (int i = codewords.Length; i < ccbNum; i++)
			{
				if (i == ccbNum - 1)
				{
					if (ver == 0 || ver == 3 || ver == 4)
					{
						streamData[i] = 0;
						continue;
					}
				}
				streamData[i] = ((i - codewords.Length) % 2 == 0) ? 236 : 17;
			}
			return streamData;
		}

		public static int[] addErrorCodewords(int[] codewords, int ver)
		{
			int run = RUNERROR[ver];
			int ccNum = NCWORDS[ver];
			// The output is run + 1 entries longer than the input, with the data at the front.
			int[] output = new int[codewords.Length + run + 1];

			for (int i = 0; i < codewords.Length; i++)
			{
				output[i] = codewords[i];
			}

			// Calculate the error correction codewords
			ErrorCorrector ecc = new ErrorCorrector();
			ecc.process(output, ccNum, run, 256, 285);

			return output;
		}

		public static int[][] getModuleMatrix(int[] codewords, int ver)
		{
			global::Barcode.Utilities.MaskEvaluator evaluator = new global::Barcode.Utilities.MaskEvaluator();
			evaluator.setSize(COLROW.sizes[ver]);
			evaluator.setCodeword(codewords);

			int mask = evaluator.evaluate(ver);
			return evaluator.getModuleMatrix(mask, ver);
		}
	}
}
