namespace Barcode.Isbn
{
	/// <summary>
	/// UPC-A: 11 digits and the check digit, drawn as the EAN-13 of a leading 0; the text gives
	/// the number system digit, five and five digits, and the check digit under the end guard.
	/// </summary>
	internal class Upca : ModuleEncoderBase
	{
		public Upca()
		{
			symbolType = 11;
		}

		public override int[] validate(int[] srcValSeq)
		{
			int[] values = validateWithAddOn(srcValSeq, 11);
			if (values == null)
			{
				return null;
			}
			int[] withZero = new int[values.Length + 1];
			withZero[0] = '0';
			System.Array.Copy(values, 0, withZero, 1, values.Length);
			return withZero;
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			global::Bars.HumanReadableText[] texts = base.convertToHRI(msgSeqVal, hasChecksum);
			string text = texts[2].textStr + texts[0].textStr + texts[1].textStr;
			texts[2].textStr = text.Substring(1, 1);
			texts[0].textStr = text.Substring(2, 5);
			texts[1].textStr = text.Substring(7, 5);
			global::Bars.HumanReadableText check = new global::Bars.HumanReadableText();
			check.textStr = text.Substring(12);
			check.startBarId = texts[1].stopBarId;
			check.distanceY = textDistance;
			return new global::Bars.HumanReadableText[] { texts[0], texts[1], texts[2], check };
		}
	}
}
