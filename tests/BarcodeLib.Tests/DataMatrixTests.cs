using System;
using System.IO;
using BarcodeLib.Barcode;
using Xunit;
using ZXing;

namespace BarcodeLib.Tests
{
	public class DataMatrixTests
	{
		static Result Read(DataMatrixRS dataMatrix)
		{
			var image = new MemoryStream();
			dataMatrix.drawBarcode(image);
			return Decoder.Read(image, BarcodeFormat.DATA_MATRIX);
		}

		[Theory]
		[InlineData(DataMatrixEncoding.ASCII, DataMatrixFormat.Auto, "Hello, Data Matrix 1234567 \u00e9")]
		[InlineData(DataMatrixEncoding.C40, DataMatrixFormat.Format52X52, "C40 TEXT 2024 with lower and \u00e9 byte!")]
		[InlineData(DataMatrixEncoding.Text, DataMatrixFormat.Format16X48, "text mode 42 UP")]
		[InlineData(DataMatrixEncoding.X12, DataMatrixFormat.Format144X144, "X12 DATA*123>AB and more")]
		[InlineData(DataMatrixEncoding.Base256, DataMatrixFormat.Format10X10, "\u00ff")]
		[InlineData(DataMatrixEncoding.Base256, DataMatrixFormat.Format8X18, "B25")]
		public void ReadsBack(DataMatrixEncoding encoding, DataMatrixFormat format, string data)
		{
			var dataMatrix = new DataMatrixRS { Data = data, Encoding = encoding, Format = format, ModuleSize = 4 };
			Result result = Read(dataMatrix);
			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
		}

		[Fact]
		public void LongBase256DataFillsTheLargeSymbols()
		{
			string data = new string('\u00e4', 300) + "end";
			var dataMatrix = new DataMatrixRS { Data = data, Encoding = DataMatrixEncoding.Base256, ModuleSize = 2 };
			Assert.Equal(data, Read(dataMatrix).Text);
		}

		[Fact]
		public void TildeEscapesGiveBytesAndEci()
		{
			var dataMatrix = new DataMatrixRS { Data = "A~066C~7000026D", ProcessTilde = true, ModuleSize = 4 };
			Assert.Equal("ABCD", Read(dataMatrix).Text);
			var encoder = new Ecc200.DataMatrixEncoder();
			var message = new Gs1Parsing.Gs1Message();
			message.getFeatureSupport().setTilde(true);
			message.SetMessage("~rpA~7000026B", "", null);
			var codewords = encoder.dataCodewords(Gs1Parsing.Gs1Message.filterFunctionCharacter(message.getMsgValSeq()), message.getCtrlFuncMgr());
			// reader programming first, then A, the ECI 26 and B
			Assert.Equal(new[] { 234, 'A' + 1, 241, 27, 'B' + 1 }, codewords);
		}

		[Theory]
		[InlineData(DataMatrixFormat.Format10X10, "too long for ten by ten", "The data is too large for a Data Matrix symbol of 10X10.")]
		[InlineData((DataMatrixFormat)31, "blank format", "Format 31 is not a Data Matrix size.")]
		public void RefusesWhatDoesNotFit(DataMatrixFormat format, string data, string message)
		{
			var dataMatrix = new DataMatrixRS { Data = data, Format = format };
			Assert.Equal(message, Assert.Throws<ArgumentException>(() => dataMatrix.drawBarcode(new MemoryStream())).Message);
		}
	}
}
