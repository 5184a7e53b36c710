namespace MicroPdf417
{
	/// <summary>
	/// Puts a 2D component over an EAN or UPC linear symbol: the linear symbol ends one module
	/// left of the component's end, and three separator rows between them mark its outer guard
	/// bars (the middle one a module further out).
	/// </summary>
	internal class CompositeCombiner
	{
		private float separatorHeight;

		/// <summary>
		/// The EAN and UPC linear types all take the same alignment; separator rows are
		/// separatorHeight modules high.
		/// </summary>
		public CompositeCombiner(int linearType, float separatorHeight)
		{
			this.separatorHeight = separatorHeight;
		}

		public Bars.BarElement[][] combine(Bars.BarElement[][] compositeMatrix, Bars.BarElement[][] linearMatrix)
		{
			float compositeWidth = modules(compositeMatrix[0]);
			float linearWidth = modules(linearMatrix[0]);
			float linearOffset = compositeWidth - linearWidth - 1;
			float compositeOffset = linearOffset < 1 ? 1 - linearOffset : 0;
			linearOffset += compositeOffset;
			int width = (int)System.Math.Max(compositeOffset + compositeWidth, linearOffset + linearWidth + 1);

			Bars.BarElement[][] result = new Bars.BarElement[compositeMatrix.Length + 3 + linearMatrix.Length][];
			int row = 0;
			foreach (Bars.BarElement[] elements in compositeMatrix)
			{
				result[row++] = shift(elements, compositeOffset);
			}
			int guard = (int)linearOffset;
			result[row++] = separator(width, guard, guard + (int)linearWidth - 1);
			result[row++] = separator(width, guard - 1, guard + (int)linearWidth);
			result[row++] = separator(width, guard, guard + (int)linearWidth - 1);
			foreach (Bars.BarElement[] elements in linearMatrix)
			{
				result[row++] = shift(elements, linearOffset);
			}
			return result;
		}

		private static float modules(Bars.BarElement[] elements)
		{
			float width = 0;
			foreach (Bars.BarElement element in elements)
			{
				width += element.getModuleWidth();
			}
			return width;
		}

		/// <summary>
		/// The row behind a space of offset modules, as high as the row.
		/// </summary>
		private static Bars.BarElement[] shift(Bars.BarElement[] elements, float offset)
		{
			if (offset <= 0)
			{
				return elements;
			}
			Bars.BarElement space = new Bars.BarElement();
			space.setType(Bars.BarElement.TYPE_SPACE);
			space.setModuleWidth(offset);
			space.setModuleHeight(elements[0].getModuleHeight());
			Bars.BarElement[] row = new Bars.BarElement[elements.Length + 1];
			row[0] = space;
			System.Array.Copy(elements, 0, row, 1, elements.Length);
			return row;
		}

		/// <summary>
		/// A row of single modules, dark at the two columns given.
		/// </summary>
		private Bars.BarElement[] separator(int width, int left, int right)
		{
			Bars.BarElement[] row = new Bars.BarElement[width];
			for (int i = 0; i < width; i++)
			{
				row[i] = new Bars.BarElement();
				row[i].setType(i == left || i == right ? Bars.BarElement.TYPE_BAR : Bars.BarElement.TYPE_SPACE);
				row[i].setModuleWidth(1f);
				row[i].setModuleHeight(separatorHeight);
			}
			return row;
		}
	}
}
