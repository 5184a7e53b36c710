namespace ErrorCorrection
{
	/// <summary>
	/// Reed-Solomon over GF(256), for QR Code (field 285, generator roots a^0 ... a^(n-1)) and Data
	/// Matrix (field 301, roots a^1 ... a^n).
	/// </summary>
	internal class ErrorCorrector
	{
		/// <summary>
		/// Writes the ecCount error correction codewords of data[0 .. dataCount-1] into
		/// data[dataCount ...].
		/// </summary>
		public void process(int[] data, int dataCount, int ecCount, int fieldSize, int primitive)
		{
			int[] exp = new int[fieldSize * 2];
			int[] log = new int[fieldSize];
			int x = 1;
			for (int i = 0; i < fieldSize - 1; i++)
			{
				exp[i] = exp[i + fieldSize - 1] = x;
				log[x] = i;
				x <<= 1;
				if (x >= fieldSize)
				{
					x ^= primitive;
				}
			}
			int firstRoot = primitive == 301 ? 1 : 0;
			// generator coefficients, highest power first (its leading 1 left out)
			int[] g = new int[ecCount + 1];
			g[0] = 1;
			for (int i = 0; i < ecCount; i++)
			{
				int root = exp[i + firstRoot];
				for (int j = i + 1; j > 0; j--)
				{
					g[j] ^= g[j - 1] == 0 ? 0 : exp[log[g[j - 1]] + log[root]];
				}
			}
			int[] remainder = new int[ecCount];
			for (int i = 0; i < dataCount; i++)
			{
				int factor = data[i] ^ remainder[0];
				System.Array.Copy(remainder, 1, remainder, 0, ecCount - 1);
				remainder[ecCount - 1] = 0;
				if (factor != 0)
				{
					for (int j = 0; j < ecCount; j++)
					{
						if (g[j + 1] != 0)
						{
							remainder[j] ^= exp[log[g[j + 1]] + log[factor]];
						}
					}
				}
			}
			System.Array.Copy(remainder, 0, data, dataCount, ecCount);
		}
	}
}
