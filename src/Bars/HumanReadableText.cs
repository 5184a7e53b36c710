namespace Bars
{
	/// <summary>
	/// One piece of text drawn with the bars: it spans the bars startBarId to stopBarId (-1: to the
	/// last bar), at position, moved by distanceX and distanceY (in modules).
	/// </summary>
	internal class HumanReadableText
	{
		public const int TEXT_POSITION_BOTTOMCENTER = 0;
		public const int TEXT_POSITION_BOTTOMLEFT = 1;
		public const int TEXT_POSITION_TOPCENTER = 2;

		public string textStr = "";
		public int startBarId = 0;
		public int stopBarId = -1;
		public float distanceX = 0F;
		public float distanceY = 0F;
		public int position = TEXT_POSITION_BOTTOMCENTER;
		/// <summary>
		/// 0 for the symbol's own text, 1 for a caption line such as ISBN's top text.
		/// </summary>
		public int textType = 0;
	}
}
