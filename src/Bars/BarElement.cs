/*
 * Holds one element of a bar pattern: bar or space, an extended kind (none, full, tracker,
 * ascender or descender), a width in modules, a height ratio, an interval flag and a module
 * height, each read and written through get/set pairs.
 */
namespace Bars
{
	internal class BarElement
	{
		/// <summary>
		/// setType and setTypeEx store any int as given, without checking it against these
		/// constants.
		/// </summary>
		public const int TYPE_BAR = 0;
		public const int TYPE_SPACE = 1;
		public const int TYPE_INVALID = -1;

		public const int TYPEEX_NONE = 0;
		public const int TYPEEX_FULL = 1;
		public const int TYPEEX_TRACKER = 2;
		public const int TYPEEX_ASCENDER = 3;
		public const int TYPEEX_DESCENDER = 4;

		private int barType;
		private int barTypeEx;
		private float barModuleWidth;
		private float barHeightRatio;
		private bool barInterval;
		private float barModuleHeight;

		/// <summary>
		/// Defaults: a bar with no extended kind, one module wide, height ratio 1, no interval and
		/// module height 0.
		/// </summary>
		public BarElement()
		{
			barType = TYPE_BAR;
			barTypeEx = TYPEEX_NONE;
			barModuleWidth = 1F;
			barHeightRatio = 1F;
			barInterval = false;
			barModuleHeight = 0F;
		}
		/// <summary>
		/// setAscender, setDescender and setTracker each set the extended kind and the height ratio
		/// together, storing the ratio as given, for example 0.5.
		/// </summary>
		public void setAscender(float ratio)
		{
			barTypeEx = TYPEEX_ASCENDER;
			barHeightRatio = ratio;
		}
		public void setDescender(float ratio)
		{
			barTypeEx = TYPEEX_DESCENDER;
			barHeightRatio = ratio;
		}
		public void setTracker(float ratio)
		{
			barTypeEx = TYPEEX_TRACKER;
			barHeightRatio = ratio;
		}
		public int getType()
		{
			return barType;
		}
		public void setType(int type)
		{
			barType = type;
		}
		public int getTypeEx()
		{
			return barTypeEx;
		}
		public void setTypeEx(int typeEx)
		{
			barTypeEx = typeEx;
		}
		public float getModuleWidth()
		{
			return barModuleWidth;
		}
		public float getHeightRatio()
		{
			return barHeightRatio;
		}
		public void setHeightRatio(float heightRatio)
		{
			barHeightRatio = heightRatio;
		}
		public void setModuleWidth(float moduleWidth)
		{
			barModuleWidth = moduleWidth;
		}
		public bool isInterval()
		{
			return barInterval;
		}
		public void setInterval(bool interval)
		{
			barInterval = interval;
		}
		public float getModuleHeight()
		{
			return barModuleHeight;
		}
		public void setModuleHeight(float moduleHeight)
		{
			barModuleHeight = moduleHeight;
		}
	}
}
