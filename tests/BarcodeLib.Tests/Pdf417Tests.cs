/*
 * Encodes PDF417 symbols through PDF417RS and the lower-level Pdf417Encoder. Full symbols are
 * drawn to a stream and read back with Decoder.Read. The compact row layout and the
 * error-correction codewords are checked by arithmetic, and impossible sizes must throw with fixed
 * messages. Read ties drawBarcode to the PDF_417 reader, so each case only sets properties.
 */
using System;
using System.IO;
using System.Linq;
using BarcodeLib.Barcode;
using Xunit;
using ZXing;

namespace BarcodeLib.Tests
{
	public class Pdf417Tests
	{
		static Result Read(PDF417RS pdf417)
		{
			var image = new MemoryStream();
			pdf417.drawBarcode(image);
			return Decoder.Read(image, BarcodeFormat.PDF_417);
		}

		[Theory]
		[InlineData("Hello, PDF417! lower UPPER 12 #;", PDF417Encoding.Text, PDF417ErrorCorrectionLevel.Level0, 0, 5)]
		[InlineData("01234567890123456789012345678901234567890123456789", PDF417Encoding.Numeric, PDF417ErrorCorrectionLevel.Level2, 0, 1)]
		[InlineData("Total: 1234567890123 EUR", PDF417Encoding.Numeric, PDF417ErrorCorrectionLevel.Level8, 0, 30)]
		[InlineData("Bytes \u00e9\u00e8\u00ff\u0001 mixed", PDF417Encoding.Binary, PDF417ErrorCorrectionLevel.Level2, 0, 5)]
		[InlineData("caf\u00e9 au lait", PDF417Encoding.Text, PDF417ErrorCorrectionLevel.Level2, 10, 5)]
		public void ReadsBack(string data, PDF417Encoding encoding, PDF417ErrorCorrectionLevel ecl, int rows, int columns)
		{
			// Rows 0 lets the row count follow the data. The third case asks for Numeric on text
			// that is not all digits, and the fifth asks for Text with an accented letter; each
			// must still read back unchanged.
			var pdf417 = new PDF417RS { Data = data, Encoding = encoding, ECL = ecl, Rows = rows, Columns = columns, BarWidth = 2 };
			Result result = Read(pdf417);
			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
		}

		[Fact]
		public void TildeEscapesGiveTheirBytes()
		{
			// With ProcessTilde, ~066 becomes the byte 66, 'B', so A~066C reads back as ABC.
			var pdf417 = new PDF417RS { Data = "A~066C", ProcessTilde = true, BarWidth = 2 };
			Assert.Equal("ABC", Read(pdf417).Text);
		}

		[Fact]
		public void CompactEndsEachRowWithOneBar()
		{
			var encoder = new Pdf417.Pdf417Encoder { compact = true, rows = 3, columns = 2, ecLevel = 0 };
			var symbol = encoder.encode("AB".Select(c => (int)c).ToArray(), new global::Barcode.Common.ControlItemList());
			Assert.Equal(3, symbol.Count);
			foreach (int[] row in symbol)
			{
				// start pattern, left row indicator, two codewords of 17 modules, then the single bar
				Assert.Equal(17 + 17 + 2 * 17 + 1, row.Sum());
				// The widths alternate bar and space, so an odd count ending in 1 puts the closing
				// single bar last; the sum is 17 + 17 + 34 + 1 = 69 modules.
				Assert.Equal(1, row[row.Length - 1]);
				Assert.Equal(1, row.Length % 2);
			}
		}

		[Fact]
		public void ErrorCorrectionOfKnownCodewords()
		{
			// the length descriptor and data of "AB" at level 0 ("AB" in text compaction is 1)
			var ec = Pdf417.Pdf417Encoder.errorCorrection(new System.Collections.Generic.List<int> { 2, 1 }, 2);
			// Level 0 gives two error codewords, placed after the length descriptor and the data.
			int[] all = { 2, 1, ec[0], ec[1] };
			// the symbol evaluates to 0 at the generator's roots 3 and 9
			foreach (int root in new[] { 3, 9 })
			{
				long value = 0;
				// Horner evaluation modulo 929: value becomes value × root + c for each codeword
				// in turn and must end at 0 for each root.
				foreach (int c in all) value = (value * root + c) % 929;
				Assert.Equal(0, value);
			}
		}

		[Theory]
		[InlineData(3, 1, "The data is too large for a PDF417 symbol of 3 rows and 1 columns.")]
		[InlineData(32, 30, "The data is too large for a PDF417 symbol of 32 rows and 30 columns.")]
		[InlineData(2, 5, "Rows must be 0 (chosen from the data) or 3 to 90.")]
		[InlineData(0, 31, "Columns must be 1 to 30.")]
		public void RefusesWhatDoesNotFit(int rows, int columns, string message)
		{
			// 32 rows by 30 columns gives 960 codeword places, more than the 928 a PDF417 symbol
			// may hold, and it gets the same too-large message as 3 by 1; rows 2 and columns 31
			// get their range messages instead.
			var pdf417 = new PDF417RS { Data = "This does not fit in so few codewords", Rows = rows, Columns = columns };
			Assert.Equal(message, Assert.Throws<ArgumentException>(() => pdf417.drawBarcode(new MemoryStream())).Message);
		}
	}
}
