/*
 * Code 93 encoder whose check step chains the base class's two check routines and whose printed
 * text can optionally include the check values.
 */
namespace Barcodes.Code93
{
	internal class Code932 : Code93Base
	{
		public Code932()
		{
			symbolType = 35;
			outputColor = LinearEncoder.hf;
		}

		public sealed override int[] appendCheckSum(int[] codewordSeq)
		{
			// The order matters here: appendCheckK works on the sequence that appendCheckC
			// returns, not on the bare data.
			return appendCheckK(appendCheckC(codewordSeq));
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			// Whether check values appear in the text is decided by showCheckSumInText, not by hasChecksum.
			if (showCheckSumInText)
			{
				msgSeqVal = appendCheckSum(msgSeqVal);
			}
			global::Bars.HumanReadableText[] texts = new global::Bars.HumanReadableText[1]
			{
				new global::Bars.HumanReadableText()
			};
			texts[0].textStr = Codeword.CodewordConverter.convertToString(msgSeqVal);
			texts[0].distanceY = textDistance;
			return texts;
		}
	}
}
