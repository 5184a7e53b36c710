namespace MicroPdf417
{
	/// <summary>
	/// The 17 CC-A sizes of the composite symbology specification, by version: 2 columns of 5,
	/// 6, 7, 8, 9, 10 or 12 rows, 3 columns of 4 to 8 rows, 4 columns of 3 to 7 rows (the error
	/// correction counts are RadixEncoder's). The RAPs of the first row are 1-based.
	/// </summary>
	internal class MicroPdf417Tables
	{
		public static int[][] MICROPDF417_SIZE = new int[][]
		{
			new int[] { 2, 5 }, new int[] { 2, 6 }, new int[] { 2, 7 }, new int[] { 2, 8 }, new int[] { 2, 9 },
			new int[] { 2, 10 }, new int[] { 2, 12 }, new int[] { 3, 4 }, new int[] { 3, 5 }, new int[] { 3, 6 },
			new int[] { 3, 7 }, new int[] { 3, 8 }, new int[] { 4, 3 }, new int[] { 4, 4 }, new int[] { 4, 5 },
			new int[] { 4, 6 }, new int[] { 4, 7 }
		};

		public static int[] RAP_LEFT = { 39, 1, 32, 8, 14, 43, 20, 11, 1, 5, 15, 21, 40, 43, 46, 34, 29 };

		public static int[] RAP_CENTER = { 0, 0, 0, 0, 0, 0, 0, 43, 33, 37, 47, 1, 20, 23, 26, 14, 9 };

		public static int[] RAP_RIGHT = { 19, 33, 12, 40, 46, 23, 52, 23, 13, 17, 27, 33, 52, 3, 6, 46, 41 };

		/// <summary>
		/// The 52 left and right RAP patterns, widths bar first.
		/// </summary>
		public static int[] ENCODE_RAP_LR =
		{
			221311, 311311, 312211, 222211, 213211, 214111, 223111, 313111, 322111, 412111, 421111, 331111, 241111,
			232111, 231211, 321211, 411211, 411121, 411112, 321112, 312112, 311212, 311221, 311131, 311122, 311113,
			221113, 221122, 221131, 221221, 222121, 312121, 321121, 231121, 231112, 222112, 213112, 212212, 212221,
			212131, 212122, 212113, 211213, 211123, 211132, 211141, 211231, 211222, 211312, 211321, 211411, 212311
		};

		/// <summary>
		/// The 52 centre RAP patterns, widths bar first.
		/// </summary>
		public static int[] ENCODE_RAP_C =
		{
			112231, 121231, 122131, 131131, 131221, 132121, 141121, 141211, 142111, 133111, 132211, 131311, 122311,
			123211, 124111, 115111, 114211, 114121, 123121, 123112, 122212, 122221, 121321, 121411, 112411, 113311,
			113221, 113212, 113122, 122122, 131122, 131113, 122113, 113113, 112213, 112222, 112312, 112321, 111421,
			111331, 111322, 111232, 111223, 111133, 111124, 111214, 112114, 121114, 121123, 121132, 112132, 112141
		};
	}
}
