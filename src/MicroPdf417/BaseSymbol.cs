namespace MicroPdf417
{
	/// <summary>
	/// Base of a composite symbol: a 2D component (compositeCodewords) over the linear symbol of
	/// LinearType (an encoder's symbolType), which does the linear part of the work.
	/// </summary>
	internal abstract class BaseSymbol : LinearEncoder
	{
		public int[] compositeCodewords;

		public int LinearType { get; set; }

		/// <summary>
		/// Module width to row height of the 2D component: its rows are 2 modules high.
		/// </summary>
		public float CCXtoYRatio { get; set; } = 0.5f;

		/// <summary>
		/// A new encoder of the EAN and UPC symbols that take a 2D component; null for the others.
		/// </summary>
		protected LinearEncoder getLinearEncoder(int type)
		{
			switch (type)
			{
				case 7:
					return new Barcode.Isbn.Ean8();
				case 8:
					return new CompositeSymbology.CompositeEncoder();
				case 10:
					return new Barcode.Isbn.ModuleEncoderBase();
				case 11:
					return new Barcode.Isbn.Upca();
				case 15:
					return new Barcode.Isbn.Upce();
				default:
					return null;
			}
		}

		/// <summary>
		/// 1 (CC-A, the component this builder draws) where the linear type takes one, else 0.
		/// </summary>
		protected int getCompositeType(int type)
		{
			return getLinearEncoder(type) == null ? 0 : 1;
		}

		protected override bool validate(int aCharVal)
		{
			return getLinearEncoder(LinearType).findInvalidChar(new int[] { aCharVal }) < 0;
		}

		public override int[] validate(int[] srcValSeq)
		{
			return getLinearEncoder(LinearType).validate(srcValSeq);
		}

		public override int[] convertCodeword(Gs1Parsing.Gs1Message userInput)
		{
			return getLinearEncoder(LinearType).convertCodeword(userInput);
		}

		/// <summary>
		/// The symbol has no single-row form: callers use translate2D.
		/// </summary>
		public override Bars.BarElement[] translate(int[] codewordSeq)
		{
			return null;
		}

		public override Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			return null;
		}

		public override Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			return getLinearEncoder(LinearType).convertToHRI(msgSeqVal, hasChecksum);
		}
	}
}
