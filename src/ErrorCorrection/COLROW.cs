namespace ErrorCorrection
{
	/// <summary>
	/// Micro QR symbol sizes (modules a side) by index: M1, M2-L, M2-M, M3-L, M3-M, M4-L, M4-M, M4-Q.
	/// </summary>
	internal class COLROW
	{
		internal static int[] sizes = { 11, 13, 13, 15, 15, 17, 17, 17 };
	}
}
