using System;
using System.IO;
using System.Linq;
using BarcodeLib.Barcode;
using Xunit;
using ZXing;

namespace BarcodeLib.Tests
{
	public class EanUpcTests
	{
		static Result Read(LinearRS linear, BarcodeFormat format)
		{
			var image = new MemoryStream();
			linear.drawBarcode(image);
			return Decoder.Read(image, format);
		}

		[Theory]
		[InlineData(BarcodeType.EAN8, "1234567", 0, BarcodeFormat.EAN_8, "12345670")]
		[InlineData(BarcodeType.EAN13, "590123412345", 0, BarcodeFormat.EAN_13, "5901234123457")]
		[InlineData(BarcodeType.UPCA, "01234567890", 0, BarcodeFormat.UPC_A, "012345678905")]
		[InlineData(BarcodeType.UPCE, "123456", 0, BarcodeFormat.UPC_E, "01234565")]
		[InlineData(BarcodeType.UPCE, "123456", 1, BarcodeFormat.UPC_E, "11234562")]
		[InlineData(BarcodeType.ISBN, "978030640615", 0, BarcodeFormat.EAN_13, "9780306406157")]
		[InlineData(BarcodeType.ISSN, "977123456700", 0, BarcodeFormat.EAN_13, "9771234567003")]
		public void ReadsBackAloneAndWithEachAddOn(BarcodeType type, string data, int numberSystem, BarcodeFormat format, string expected)
		{
			foreach (string addOn in new[] { "", "12", "52495" })
			{
				var linear = new LinearRS { Type = type, Data = data, SData = addOn, UPCENumber = numberSystem };
				Result result = Read(linear, format);
				Assert.NotNull(result);
				Assert.Equal(expected, result.Text);
				if (addOn != "")
				{
					Assert.Equal(addOn, result.ResultMetadata[ResultMetadataType.UPC_EAN_EXTENSION]);
				}
			}
		}

		static string Text(LinearEncoder encoder, string data)
		{
			var texts = encoder.convertToHRI(data.Select(c => (int)c).ToArray(), false);
			return string.Join("|", texts.Select(t => t.textStr));
		}

		[Fact]
		public void TheTextsAreGroupedAsEachSymbologyPrintsThem()
		{
			Assert.Equal("780306|406157|9|ISBN 978-0-306406-15-7", Text(new global::Barcode.Isbn.IsbnBarcodeRules(), "978030640615"));
			Assert.Equal("771234|567003|9|ISSN 1234-5679", Text(new global::Barcode.Isbn.Issn(), "977123456700"));
			Assert.Equal("12345|67890|0|5", Text(new global::Barcode.Isbn.Upca(), "001234567890"));
			Assert.Equal("123456|0|5", Text(new global::Barcode.Isbn.Upce(), "123456"));
		}

		[Theory]
		[InlineData(BarcodeType.EAN13, "59012341234", "", "Data \"59012341234\" is not valid for EAN13.")]
		[InlineData(BarcodeType.EAN8, "1234567", "123", "Data \"1234567\" with supplement \"123\" is not valid for EAN8.")]
		[InlineData(BarcodeType.ISBN, "977123456700", "", "Data \"977123456700\" is not valid for ISBN.")]
		[InlineData(BarcodeType.UPCA, "0123456789O", "", "Character 'O' can't be encoded in UPCA.")]
		public void RefusesWrongLengthsPrefixesAndNonDigits(BarcodeType type, string data, string addOn, string message)
		{
			var linear = new LinearRS { Type = type, Data = data, SData = addOn };
			Assert.Equal(message, Assert.Throws<ArgumentException>(() => linear.drawBarcode(new MemoryStream())).Message);
		}
	}
}
