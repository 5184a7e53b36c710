using System;
using System.Drawing;
using System.IO;
using System.Linq;
using BarcodeLib.Barcode;
using BarElement = Bars.BarElement;
using BearerBar = BarcodeLib.Barcode.BearerBar;
using Xunit;
using ZXing;

namespace BarcodeLib.Tests
{
	public class Code39And25AndPostnetTests
	{
		static MemoryStream Draw(LinearRS linear)
		{
			var image = new MemoryStream();
			linear.drawBarcode(image);
			return image;
		}

		static Size SizeOf(LinearRS linear)
		{
			return new Bitmap(Draw(linear)).Size;
		}

		/// <summary>
		/// With a check digit the decoder returns it as well: 'A' for the Code 39 data, 1 for ITF14
		/// and 3 for Identcode.
		/// </summary>
		[Theory]
		[InlineData(BarcodeType.CODE39, "CODE-39 $/+%", false, BearerBar.None, BarcodeFormat.CODE_39, "CODE-39 $/+%")]
		[InlineData(BarcodeType.CODE39, "CODE-39 $/+%", true, BearerBar.None, BarcodeFormat.CODE_39, "CODE-39 $/+%A")]
		[InlineData(BarcodeType.INTERLEAVED25, "1234567890", false, BearerBar.None, BarcodeFormat.ITF, "1234567890")]
		[InlineData(BarcodeType.ITF14, "1234567890123", false, BearerBar.Frame, BarcodeFormat.ITF, "12345678901231")]
		[InlineData(BarcodeType.IDENTCODE, "56310243031", false, BearerBar.None, BarcodeFormat.ITF, "563102430313")]
		public void ReadsBack(BarcodeType type, string data, bool check, BearerBar bearer, BarcodeFormat format, string expected)
		{
			var linear = new LinearRS { Type = type, Data = data, AddCheckSum = check, BearerBars = bearer, N = 2.5f };
			Result result = Decoder.Read(Draw(linear), format);
			Assert.NotNull(result);
			Assert.Equal(expected, result.Text);
		}

		static string Widths(LinearEncoder encoder, string data)
		{
			int[] values = data.Select(c => (int)c).ToArray();
			return string.Concat(encoder.translate(values).Select(e => e.getModuleWidth()));
		}

		[Fact]
		public void Code2of5HasItsStartDigitsAndStop()
		{
			// start, '1' (wide bars 1 and 5), '2' (wide bars 2 and 5), each bar followed by a narrow space, stop
			Assert.Equal("212111" + "2111111121" + "1121111121" + "21112", Widths(new Barcodes.Code25.Industrial25(), "12"));
		}

		[Fact]
		public void IdentcodeAndItf14ShowTheCheckDigitOfTheBarsInTheText()
		{
			var identcode = new Barcodes.Code25.Identcode();
			int[] values = "56310243031".Select(c => (int)c).ToArray();
			// Identcode text groups the digits with dots and ends with the check digit 3, even
			// though addCheckSum is false.
			Assert.Equal("56.310 243.031 3", identcode.convertToHRI(values, false)[0].textStr);
			var itf14 = new Barcodes.Code25.Itf14();
			values = "1540014128876".Select(c => (int)c).ToArray();
			foreach (bool addCheckSum in new[] { false, true })
			{
				// The ITF14 text shows the check digit 3 whichever way showCheckSumInText and
				// addCheckSum are set.
				itf14.showCheckSumInText = addCheckSum;
				Assert.Equal("15400141288763", itf14.convertToHRI(values, addCheckSum)[0].textStr);
			}
		}

		/// <summary>
		/// These are five bars per digit, including the check digit 5 (1+2+3+4+5 = 15, which 5
		/// brings to 20), between full framing bars. PLANET inverts POSTNET's full and short bars.
		/// </summary>
		[Theory]
		[InlineData(false, "1" + "00011" + "00101" + "00110" + "01001" + "01010" + "01010" + "1")]
		[InlineData(true, "1" + "11100" + "11010" + "11001" + "10110" + "10101" + "10101" + "1")]
		public void PostnetAndPlanetHaveFullAndShortBars(bool planet, string fullBars)
		{
			// This ratio must match the 0.4f that the next lines count as a short bar.
			var encoder = new Barcodes.Postnet.Postnet(planet) { shortBarRatio = 0.4f };
			int[] values = encoder.appendCheckSum("12345".Select(c => (int)c).ToArray());
			BarElement[] bars = encoder.translate(values);
			string drawn = string.Concat(bars.Where(e => e.getType() == BarElement.TYPE_BAR)
				.Select(e => e.getTypeEx() == BarElement.TYPEEX_DESCENDER && e.getHeightRatio() == 0.4f ? '0' : '1'));
			Assert.Equal(fullBars, drawn);
		}

		[Fact]
		public void TheirPropertiesChangeTheImage()
		{
			var code39 = new LinearRS { Type = BarcodeType.CODE39, Data = "AB", ShowText = false };
			int width = SizeOf(code39).Width;
			code39.N = 3f;
			// four characters with three wide elements each
			Assert.Equal(width + 12, SizeOf(code39).Width);
			code39.InterGap = 3f;
			// three gaps between them
			Assert.Equal(width + 12 + 3 * 2, SizeOf(code39).Width);

			var itf = new LinearRS { Type = BarcodeType.ITF14, Data = "1234567890123", BearerBars = BearerBar.None, ShowText = false, BearerBarWidth = 3 };
			Size plain = SizeOf(itf);
			itf.BearerBars = BearerBar.TopAndBottom;
			// Top and bottom bearer bars add 3 pixels each to the height and leave the width
			// unchanged.
			Assert.Equal(new Size(plain.Width, plain.Height + 6), SizeOf(itf));
			itf.BearerBars = BearerBar.Frame;
			Assert.Equal(new Size(plain.Width + 2 * (10 + 3), plain.Height + 6), SizeOf(itf));

			var postnet = new LinearRS { Type = BarcodeType.POSTNET, Data = "12345", ShowText = false };
			int dark = Dark(postnet);
			postnet.BarHeightRatio = 0.6f;
			// Only the direction is asserted: taller bars give more dark pixels.
			Assert.True(Dark(postnet) > dark);
		}

		static int Dark(LinearRS linear)
		{
			var bitmap = new Bitmap(Draw(linear));
			int count = 0;
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).R < 128) count++;
			return count;
		}

		[Fact]
		public void ShowStartStopCharPutsTheAsterisksInTheText()
		{
			var code39 = new Barcodes.Code39.Code39();
			int[] values = "AB".Select(c => (int)c).ToArray();
			Assert.Equal("*AB*", code39.convertToHRI(values, false)[0].textStr);
			code39.showStartStop = false;
			Assert.Equal("AB", code39.convertToHRI(values, false)[0].textStr);
		}

		[Theory]
		[InlineData(BarcodeType.ITF14, "123456789012", "Data \"123456789012\" is not valid for ITF14.")]
		[InlineData(BarcodeType.POSTNET, "1234A", "Character 'A' can't be encoded in POSTNET.")]
		[InlineData(BarcodeType.CODE39, "abc", "Character 'a' can't be encoded in CODE39.")]
		public void RefusesWrongData(BarcodeType type, string data, string message)
		{
			var linear = new LinearRS { Type = type, Data = data };
			// Drawing to a stream raises the error instead of painting the message as the controls
			// do. The message text is compared exactly.
			Assert.Equal(message, Assert.Throws<ArgumentException>(() => linear.drawBarcode(new MemoryStream())).Message);
		}
	}
}
