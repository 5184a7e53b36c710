/*
 * Builds QR Code symbols with the QRCodeWinForm control, saves each through SaveAsImage and reads
 * it back with Decoder.Read. Each test checks the text and, where set, the structured-append and
 * symbology metadata the reader reports. Read and Symbol share the rendering setup; Symbol's
 * 16-pixel margins are four 4-pixel modules of quiet zone. Encodings, versions, every error
 * correction level, Kanji, ECI, structured append and FNC1 each get a test, and data that cannot
 * fit or cannot be encoded must throw with a fixed message.
 */
using System;
using System.IO;
using BarcodeLib.Barcode.QRCode;
using Xunit;
using ZXing;

namespace BarcodeLib.Tests
{
	public class QRCodeTests
	{
		static Result Read(QRCodeWinForm qr)
		{
			var image = new MemoryStream();
			qr.SaveAsImage(image);
			return Decoder.Read(image, BarcodeFormat.QR_CODE);
		}

		[Theory]
		[InlineData("Hello, QR 123", QRCodeEncoding.Byte, QRCodeVersion.Auto)]
		[InlineData("0123456789012345", QRCodeEncoding.Numeric, QRCodeVersion.V1)]
		[InlineData("HELLO QR 50%", QRCodeEncoding.AlphaNumeric, QRCodeVersion.V7)]
		[InlineData("HELLO QR", QRCodeEncoding.Byte, QRCodeVersion.V40)]
		[InlineData("0123456789", QRCodeEncoding.Auto, QRCodeVersion.V2)]
		public void ReadsBackAtEachLevel(string data, QRCodeEncoding encoding, QRCodeVersion version)
		{
			// Each case is drawn at every value of ErrorCorrectionLevel; 12-pixel margins at
			// module size 3 give a four-module quiet zone, and V40 with short data checks the
			// largest version.
			foreach (ErrorCorrectionLevel level in Enum.GetValues(typeof(ErrorCorrectionLevel)))
			{
				var qr = new QRCodeWinForm { Data = data, Encoding = encoding, Version = version, ECL = level, ModuleSize = 3, LeftMargin = 12, TopMargin = 12, RightMargin = 12, BottomMargin = 12 };
				Result result = Read(qr);
				Assert.True(result != null, level.ToString());
				Assert.Equal(data, result.Text);
			}
		}

		static QRCodeWinForm Symbol(string data)
		{
			return new QRCodeWinForm { Data = data, ModuleSize = 4, LeftMargin = 16, TopMargin = 16, RightMargin = 16, BottomMargin = 16 };
		}

		[Fact]
		public void KanjiText()
		{
			var qr = Symbol("\u70b9\u8328");
			qr.Encoding = QRCodeEncoding.Kanji;
			// Encoding is set to Kanji, so the two characters go through Kanji mode and must come
			// back as the same text.
			Assert.Equal("\u70b9\u8328", Read(qr).Text);
		}

		[Fact]
		public void EciTellsTheCharacterSet()
		{
			var qr = Symbol("");
			qr.BinaryData = System.Text.Encoding.UTF8.GetBytes("Gr\u00fc\u00dfe \u20ac");
			// The text goes in only as UTF-8 bytes through BinaryData with ECI 26, with Data left
			// empty. The read-back must match, so the symbol itself has to tell the reader the
			// character set.
			qr.ECI = 26;
			Assert.Equal("Gr\u00fc\u00dfe \u20ac", Read(qr).Text);
		}

		[Fact]
		public void StructuredAppendCarriesSequenceAndParity()
		{
			var qr = Symbol("PART TWO");
			qr.EnableStructuredAppend = true;
			qr.StructuredAppendIndex = 2;
			qr.StructuredAppendCount = 3;
			Result result = Read(qr);
			Assert.Equal("PART TWO", result.Text);
			// Index 2 of 3 is expected as (1 << 4) | 2 = 18: the index less one in the high four
			// bits, the count less one in the low four.
			Assert.Equal((1 << 4) | 2, result.ResultMetadata[ResultMetadataType.STRUCTURED_APPEND_SEQUENCE]);
			int parity = 0;
			// The expected parity is the XOR of every character of the data.
			foreach (char c in "PART TWO") parity ^= c;
			Assert.Equal(parity, result.ResultMetadata[ResultMetadataType.STRUCTURED_APPEND_PARITY]);
		}

		[Fact]
		public void Fnc1InFirstPositionCarriesGs1Data()
		{
			var qr = Symbol("(01)09501101530003(10)AB");
			qr.FNC1Mode = QRCodeFNC1Mode.UCCEAN;
			Result result = Read(qr);
			// The brackets are dropped, a GS character stands before the second AI, and the
			// identifier ]Q3 marks FNC1 in first position.
			Assert.Equal("0109501101530003\u001d10AB", result.Text);
			Assert.Equal("]Q3", result.ResultMetadata[ResultMetadataType.SYMBOLOGY_IDENTIFIER]);
		}

		[Fact]
		public void DotsGs1SeparatorsAndKanjiAmongOtherCharactersAreEncoded()
		{
			var dot = Symbol("HTTP://A.B");
			dot.Encoding = QRCodeEncoding.AlphaNumeric;
			Assert.Equal("HTTP://A.B", Read(dot).Text);
			foreach (QRCodeEncoding encoding in new[] { QRCodeEncoding.AlphaNumeric, QRCodeEncoding.Byte })
			{
				var gs1 = Symbol("(10)ABC123(17)140704");
				gs1.FNC1Mode = QRCodeFNC1Mode.UCCEAN;
				gs1.Encoding = encoding;
				Result result = Read(gs1);
				// AlphaNumeric and Byte must give the same GS1 text, with a GS after the
				// variable-length (10) data and none at the end.
				Assert.Equal("10ABC123\u001d17140704", result.Text);
				Assert.Equal("]Q3", result.ResultMetadata[ResultMetadataType.SYMBOLOGY_IDENTIFIER]);
			}
			var image = new MemoryStream();
			Symbol("ABC\u6f22\u5b57").SaveAsImage(image);
			// Latin and Kanji are mixed under default settings; the reader is given Shift_JIS as
			// its character set so the text comes back intact.
			Assert.Equal("ABC\u6f22\u5b57", Decoder.Read(image, BarcodeFormat.QR_CODE, characterSet: "Shift_JIS").Text);
		}

		[Theory]
		[InlineData("This is far too long for version one", QRCodeEncoding.Auto, QRCodeVersion.V1, "The data is too large for QR Code version 1.")]
		[InlineData("abc", QRCodeEncoding.Numeric, QRCodeVersion.Auto, "The data can't be encoded in Numeric mode.")]
		public void RefusesWhatDoesNotFit(string data, QRCodeEncoding encoding, QRCodeVersion version, string message)
		{
			var qr = new QRCodeWinForm { Data = data, Encoding = encoding, Version = version };
			// Version 1 is too small for the long text, and Numeric mode refuses letters; each
			// must throw with its exact message.
			Assert.Equal(message, Assert.Throws<ArgumentException>(() => qr.SaveAsImage(new MemoryStream())).Message);
		}
	}
}
