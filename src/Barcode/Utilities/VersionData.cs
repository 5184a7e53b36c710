namespace Barcode.Utilities
{
	/// <summary>
	/// Micro QR by index (M1, M2-L, M2-M, M3-L, M3-M, M4-L, M4-M, M4-Q): the size, the data and error
	/// codeword counts, and which data codeword has 4 bits only (-1 for none).
	/// </summary>
	internal class VersionData
	{
		internal static int[][] versions = new int[][]
		{
			new int[] { 11, 3, 2, 2 }, new int[] { 13, 5, 5, -1 }, new int[] { 13, 4, 6, -1 }, new int[] { 15, 11, 6, 10 },
			new int[] { 15, 9, 8, 8 }, new int[] { 17, 16, 8, -1 }, new int[] { 17, 14, 10, -1 }, new int[] { 17, 10, 14, -1 }
		};
	}
}
