using System.Linq;

namespace MicroPdf417
{
	/// <summary>
	/// Reed-Solomon over GF(929): the coefficients a0 ... ak-1 of the generator polynomial
	/// (x - 3)(x - 3^2)...(x - 3^k), for the k that PDF417 (2 to 512) and MicroPDF417 (4 to 8) use.
	/// </summary>
	internal class ErrorCoefficientTables
	{
		public static int[][] ERROR_COEFFICIENT = new int[] { 2, 4, 8, 16, 32, 64, 128, 256, 512, 5, 6, 7 }.Select(generator).ToArray();

		private static int[] generator(int k)
		{
			// coefficients from x^0 up, the leading 1 last
			int[] poly = new int[] { 1 };
			int root = 1;
			for (int i = 1; i <= k; i++)
			{
				root = root * 3 % 929;
				int[] next = new int[poly.Length + 1];
				for (int j = 0; j < poly.Length; j++)
				{
					next[j + 1] = (next[j + 1] + poly[j]) % 929;
					next[j] = (next[j] + (929 - root) * poly[j]) % 929;
				}
				poly = next;
			}
			return poly.Take(k).ToArray();
		}
	}
}
