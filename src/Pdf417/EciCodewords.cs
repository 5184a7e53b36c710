namespace Pdf417
{
	/// <summary>
	/// PDF417 ECI codewords.
	/// </summary>
	internal class EciCodewords
	{
		/// <summary>
		/// 927 and the value up to 899; 926 and two codewords up to 810899; 925 and one codeword
		/// up to 811799.
		/// </summary>
		public static int[] getECICodewordSeq(int value)
		{
			if (value < 900)
			{
				return new int[] { 927, value };
			}
			if (value < 810900)
			{
				return new int[] { 926, value / 900 - 1, value % 900 };
			}
			return new int[] { 925, value - 810900 };
		}
	}
}
