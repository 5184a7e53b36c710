/*
 * Exercises the data path the encoders share. Gs1Message turns the input string into a sequence of
 * values plus control items keyed by position, and the mode encoders write that sequence as bits
 * into a CodewordSink or as PDF417 codewords. Bits reads a sink back as a string of 0s and 1s, and
 * Bin pads a value to a set bit count, so each expected bit string is built from the numbers it
 * should hold. Tilde escapes, GS1 AI markers and supplements are checked first, then numeric,
 * alphanumeric, Kanji, byte and ECI output.
 */
using System.Linq;
using Barcode.Common;
using Barcode.Utilities;
using Charsets;
using Gs1Parsing;
using Pdf417;
using Xunit;

namespace BarcodeLib.Tests
{
	public class SharedDataPathTests
	{
		static string Bits(CodewordSink sink)
		{
			var text = new System.Text.StringBuilder();
			for (int i = 0; i < sink.getLength(); i++)
			{
				text.Append(sink.getBit(i) ? '1' : '0');
			}
			return text.ToString();
		}

		static string Bin(int value, int bits)
		{
			return System.Convert.ToString(value, 2).PadLeft(bits, '0');
		}

		[Fact]
		public void TildeEscapesBecomeValuesAndControlItems()
		{
			var msg = new Gs1Message();
			msg.getFeatureSupport().setTilde(true);
			// Trace: A is at 0, and ~065 gives value 65 at 1 along with a numeric control item. B
			// is at 2. The ECI escape gives 26 with no value and sits before C at 3, and ~rp sits
			// after the last value, at 4.
			msg.SetMessage("A~065B~7000026C~rp", "", null);
			Assert.Equal(new int[] { 'A', 65, 'B', 'C' }, msg.getMsgValSeq());
			ControlItemList items = msg.getCtrlFuncMgr();
			Assert.Equal(65, items.getCtrlItem(Gs1Message.NumericControlCode).getValue());
			Assert.Equal(26, items.getECICtrlItem(3).getValue());
			Assert.Equal(4, items.getCtrlItem(Gs1Message.RpCode).getPos());
		}

		[Fact]
		public void WithoutTildeProcessingTheEscapeStaysText()
		{
			var msg = new Gs1Message();
			// Without setTilde, the four characters pass through as plain values.
			msg.SetMessage("~065", "", null);
			Assert.Equal(new int[] { '~', '0', '6', '5' }, msg.getMsgValSeq());
		}

		[Fact]
		public void AiParsingPutsASeparatorAfterAVariableLengthAi()
		{
			var msg = new Gs1Message();
			msg.getFeatureSupport().setFNC1In1stPos(true);
			msg.SetMessage("(01)09501101530003(10)AB(17)140704", "", null);
			// FixedAi2Code marks an AI with a predefined length, such as (01), and VariableAi2Code
			// one without, such as (10).
			var expected = new System.Collections.Generic.List<int> { Gs1Message.FixedAi2Code, '0', '1' };
			foreach (char c in "09501101530003") expected.Add(c);
			// (01) has a predefined length: no separator before (10)
			expected.AddRange(new int[] { Gs1Message.VariableAi2Code, '1', '0', 'A', 'B' });
			// (10) has none: the separator follows the next AI's marker
			expected.AddRange(new int[] { Gs1Message.VariableAi2Code, Gs1Message.SeparatorCode, '1', '7' });
			foreach (char c in "140704") expected.Add(c);
			Assert.Equal(expected.ToArray(), msg.getMsgValSeq());
			Assert.True(msg.IsFnc1InFirstPos());
		}

		[Theory]
		[InlineData("12", Gs1Message.SupplementaryTwoDigitCode)]
		[InlineData("12345", Gs1Message.SupplementaryFiveDigitCode)]
		[InlineData("123", Gs1Message.SupplementaryOtherCode)]
		public void TheSupplementFollowsAMarkerChosenByItsLength(string supplement, int marker)
		{
			var msg = new Gs1Message();
			msg.SetMessage("1234567", supplement, null);
			int[] seq = msg.getMsgValSeq();
			// The seven main digits fill indexes 0 to 6, so the marker sits at 7; two digits, five
			// digits and any other length each get their own marker.
			Assert.Equal(marker, seq[7]);
			msg.setValidMsgValSeq(seq);
			// Once the sequence is set back, getValidMsgString(true) gives the main part and false
			// gives the supplement.
			Assert.Equal("1234567", msg.getValidMsgString(true));
			Assert.Equal(supplement, msg.getValidMsgString(false));
		}

		[Fact]
		public void ModeEncodersWriteTheirBitGroups()
		{
			var sink = new CodewordSink();
			DigitUtils.AssignDigitGroups(new int[] { '1', '2', '3', '4', '5' }, 0, 5, sink);
			// Digits go in groups of three in 10 bits, with a final pair in 7: 123, then 45.
			Assert.Equal(Bin(123, 10) + Bin(45, 7), Bits(sink));

			sink = new CodewordSink();
			AlphanumericEncoder.convert(new int[] { 'A', 'C', '-' }, 0, 3, sink, false);
			// A is 10 and C is 12, so the pair is 10 × 45 + 12 = 462 in 11 bits; the lone '-' is
			// 41 in 6 bits.
			Assert.Equal(Bin(462, 11) + Bin(41, 6), Bits(sink));

			sink = new CodewordSink();
			Gb18030Helper.EncodeSequence(new int[] { 0x935F, 0xE4AA }, 0, 2, sink);
			// Each double-byte value becomes 13 bits: 0x935F less 0x8140 is 0x121F, and 0x12 ×
			// 0xC0 + 0x1F = 0xD9F; 0xE4AA less 0xC140 is 0x236A, and 0x23 × 0xC0 + 0x6A = 0x1AAA.
			Assert.Equal(Bin(0xD9F, 13) + Bin(0x1AAA, 13), Bits(sink));
		}

		[Fact]
		public void ByteModeWritesTheEciHeaderWhereItsItemStands()
		{
			var items = new ControlItemList();
			items.addCtrlItem(Gs1Message.EciCode, 26, 1);
			items.addCtrlItem(Gs1Message.EciCode, 1000, 2);
			var sink = new CodewordSink();
			ByteModeEncoder.AppendByteSegment(new int[] { 'a', 'b', 'c' }, 0, 3, sink, items, false);
			// Each ECI header goes before the value at its item's position: 0111 and one byte for
			// 26, then 0111, 10 and 14 bits for 1000, which does not fit in a byte.
			Assert.Equal(Bin('a', 8) + "0111" + Bin(26, 8) + Bin('b', 8) + "0111" + "10" + Bin(1000, 14) + Bin('c', 8), Bits(sink));
		}

		[Fact]
		public void NumericCompactionGivesBase900Codewords()
		{
			int[] digits = System.Array.ConvertAll("000213298174000".ToCharArray(), c => (int)c);
			// The count 6 is the number of codewords after it; the first, 1, stands for the
			// leading 1 that numeric compaction puts before the digits.
			int[] words = NumericCompaction.convert(digits, 0, digits.Length, new ControlItemList());
			// the count, then the codewords
			Assert.Equal(new[] { 6, 1, 624, 434, 632, 282, 200 }, words.Take(7).ToArray());
		}

		[Fact]
		public void NumericCompactionStartsWithTheEciCodewords()
		{
			var items = new ControlItemList();
			items.addCtrlItem(Gs1Message.EciCode, 1000, 0);
			int[] digits = System.Array.ConvertAll("1234567890123".ToCharArray(), c => (int)c);
			int[] words = NumericCompaction.convert(digits, 0, digits.Length, items);
			// The ECI codewords 926, 0, 100 come before the digit codewords and are counted too: 3
			// plus 5 makes 8.
			Assert.Equal(new[] { 8, 926, 0, 100, 17, 110, 836, 811, 223 }, words.Take(9).ToArray());
		}

		[Fact]
		public void Pdf417EciCodewordsTakeOneOfThreeForms()
		{
			// Below 900 an ECI takes 927 and the number; 1000 takes 926, with 1000 − 900 split as
			// 0 × 900 + 100; 811000 takes 925 and 811000 − 810900 = 100.
			Assert.Equal(new[] { 927, 26 }, EciCodewords.getECICodewordSeq(26));
			Assert.Equal(new[] { 926, 0, 100 }, EciCodewords.getECICodewordSeq(1000));
			Assert.Equal(new[] { 925, 100 }, EciCodewords.getECICodewordSeq(811000));
		}
	}
}
