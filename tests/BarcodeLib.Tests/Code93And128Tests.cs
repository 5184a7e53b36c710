using System;
using System.IO;
using BarcodeLib.Barcode;
using Xunit;
using ZXing;

namespace BarcodeLib.Tests
{
	public class Code93And128Tests
	{
		static Result Read(LinearRS linear, BarcodeFormat format, bool assumeGs1 = false)
		{
			var image = new MemoryStream();
			linear.drawBarcode(image);
			return Decoder.Read(image, format, assumeGs1);
		}

		[Theory]
		[InlineData(BarcodeType.CODE93, "CODE 93", BarcodeFormat.CODE_93, "CODE 93")]
		[InlineData(BarcodeType.CODE128, "Hello 123456", BarcodeFormat.CODE_128, "Hello 123456")]
		[InlineData(BarcodeType.CODE128, "ab\tCD\n1234567x", BarcodeFormat.CODE_128, "ab\tCD\n1234567x")]
		[InlineData(BarcodeType.CODE128C, "1234567", BarcodeFormat.CODE_128, "12345670")]
		public void ReadsBack(BarcodeType type, string data, BarcodeFormat format, string expected)
		{
			Result result = Read(new LinearRS { Type = type, Data = data }, format);
			Assert.NotNull(result);
			Assert.Equal(expected, result.Text);
		}

		[Fact]
		public void Ean128CarriesItsAisWithFnc1()
		{
			var linear = new LinearRS { Type = BarcodeType.EAN128, Data = "(01)09501101530003(10)AB-123(17)140704" };
			Result result = Read(linear, BarcodeFormat.CODE_128, true);
			// FNC1 in first position reads as the GS1 identifier, the one after the variable (10) as GS
			Assert.Equal("]C1" + "0109501101530003" + "10AB-123\u001d" + "17140704", result.Text);
		}

		[Fact]
		public void Ean128TextShowsTheAisInBrackets()
		{
			var linear = new LinearRS { Type = BarcodeType.EAN128, Data = "(01)09501101530003(17)140704(10)AB-123" };
			linear.drawBarcode(new MemoryStream());
			var texts = (Bars.HumanReadableText[])typeof(LinearRS).GetField("texts", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(linear);
			Assert.Equal("(01)09501101530003(17)140704(10)AB-123", texts[0].textStr);
		}

		[Fact]
		public void Fnc1TagsAndTildeEscapesReachCode128()
		{
			var linear = new LinearRS { Type = BarcodeType.CODE128, Data = "[FNC1]0112345678901231~029X", ProcessTilde = true };
			Result result = Read(linear, BarcodeFormat.CODE_128, true);
			Assert.Equal("]C1" + "0112345678901231\u001dX", result.Text);
		}

		[Fact]
		public void Code93ChecksAreCAndKAndShowOnlyWhenAskedFor()
		{
			var code93 = new Barcodes.Code93.Code932();
			int[] values = Array.ConvertAll("TEST93".ToCharArray(), c => (int)c);
			Assert.Equal("TEST93", code93.convertToHRI(values, false)[0].textStr);
			code93.showCheckSumInText = true;
			Assert.Equal("TEST93+6", code93.convertToHRI(values, true)[0].textStr);
		}

		[Theory]
		[InlineData(BarcodeType.EAN128, "0109501101530003", "EAN128 data must start with an AI in brackets, such as \"(01)\".")]
		public void RefusesWhatTheSymbologyCantCarry(BarcodeType type, string data, string message)
		{
			var linear = new LinearRS { Type = type, Data = data };
			Assert.Equal(message, Assert.Throws<ArgumentException>(() => linear.drawBarcode(new MemoryStream())).Message);
		}
	}
}
