/*
 * Checks the GS1 DataBar (RSS) encoders at two levels. Element widths and module rows from the
 * encoders themselves are compared against fixed patterns. Whole symbols drawn by LinearRS, or by
 * Paint, are read back with Decoder.Read. Values turns data text into the character codes the
 * encoders take. Paint draws rows straight from an encoder, so RssExpandedStacked can be read back
 * at a chosen segment width. The last test checks that ill-formed data is refused with its
 * message.
 */
using System;
using System.IO;
using System.Linq;
using BarcodeLib.Barcode;
using BarElement = Bars.BarElement;
using Xunit;
using ZXing;

namespace BarcodeLib.Tests
{
	public class RssTests
	{
		static int[] Values(string data)
		{
			return data.Select(c => (int)c).ToArray();
		}

		[Fact]
		public void RssLimitedHasTheWorkedExampleWidths()
		{
			// (01)15012345678907: guard, left character, check character, right character, guard; space first
			BarElement[] bars = new Rss14.RssLimitedEncoder().translate(Values("1501234567890"));
			// Thirteen digits go in, and the widths are joined element by element: guards of two
			// 1-wide elements at each end around three characters of 14 elements each.
			Assert.Equal("11" + "32223212111123" + "11211112112211" + "21211232132222" + "11", string.Concat(bars.Select(e => e.getModuleWidth())));
			Assert.Equal(BarElement.TYPE_SPACE, bars[0].getType());
			// The human-readable text adds the (01) and the check digit 7, making the
			// fourteen-digit number.
			Assert.Equal("(01)15012345678907", new Rss14.RssLimitedEncoder().convertToHRI(Values("1501234567890"), false)[0].textStr);
		}

		static MemoryStream Draw(LinearRS linear)
		{
			var image = new MemoryStream();
			linear.drawBarcode(image);
			return image;
		}

		[Fact]
		public void RssStackedOmniReadsBack()
		{
			var linear = new LinearRS { Type = BarcodeType.RSS14STACKEDOMNI, Data = "0001234567890" };
			Result result = Decoder.Read(Draw(linear), BarcodeFormat.RSS_14);
			Assert.NotNull(result);
			// The read text has the check digit 5 after the thirteen input digits.
			Assert.Equal("00012345678905", result.Text);
		}

		/// <summary>
		/// The rows as zint 2.11.1 (Debian) dumps them for the same data.
		/// </summary>
		[Theory]
		[InlineData("0001234567890", "01010100100000000100111111100001011100101101111010", "00001011011111111010000000010100100011010010000000",
			"00000110101001111010000000101000110011000010000000", "10111001010110000101111111000111001100111101110101")]
		[InlineData("2001234567890", "01010001110100000100111111100001010011011011111010", "00001110001011111010000000010100101100100100000000",
			"00001111101101011010010101010000111001001001110000", "10110000010010100101100000000111000110110110001101")]
		[InlineData("6990688022098", "01010100111100001100011111111001010000100111001010", "00001011000011110010100000000100101111011000110000",
			"00001100011101001010000000000100110100011000000000", "10100011100010110101111111110111001011100111110101")]
		public void RssStackedOmniSeparatorsInvertTheRowsAndAlternateOverTheFinders(string data, string top, string topSeparator, string bottomSeparator, string bottom)
		{
			BarElement[][] rows = new ElementMatrix.RowMatrixBuilder().translate2D(Values(data));
			// Each element stands for one module, '1' for a bar and '0' for a space, giving
			// 50-character rows.
			string[] modules = rows.Select(row => string.Concat(row.Select(e => e.getType() == BarElement.TYPE_BAR ? '1' : '0'))).ToArray();
			Assert.Equal(new[] { top, topSeparator, "00000101010101010101010101010101010101010101010000", bottomSeparator, bottom }, modules);
			// Height 0 marks the two symbol rows and 1 the three separator rows; Paint relies on
			// the same split.
			Assert.Equal(new[] { 0f, 1f, 1f, 1f, 0f }, rows.Select(row => row[0].getModuleHeight()));
		}

		const string Expanded = "(01)98898765432106(3202)012345(15)991231";

		/// <summary>
		/// The rows as the drawing lays them out: 3 pixels a module, a symbol row 34 modules high.
		/// </summary>
		static MemoryStream Paint(BarElement[][] rows)
		{
			// 30 pixels of margin on each side: a 50-element row needs 50 × 3 + 60 = 210 pixels.
			int width = rows.Max(row => row.Length) * 3 + 60;
			// A row of height 0 is a symbol row of 34 modules, 102 pixels; any other row is a
			// single 3-pixel separator.
			int height = rows.Sum(row => row[0].getModuleHeight() > 0 ? 3 : 102) + 60;
			using (var bitmap = new System.Drawing.Bitmap(width, height))
			using (var g = System.Drawing.Graphics.FromImage(bitmap))
			{
				g.Clear(System.Drawing.Color.White);
				int y = 30;
				foreach (BarElement[] row in rows)
				{
					int h = row[0].getModuleHeight() > 0 ? 3 : 102;
					for (int i = 0; i < row.Length; i++)
					{
						if (row[i].getType() == BarElement.TYPE_BAR)
						{
							g.FillRectangle(System.Drawing.Brushes.Black, 30 + i * 3, y, 3, h);
						}
					}
					// Rows are stacked top to bottom with no gap, starting 30 pixels down.
					y += h;
				}
				var image = new MemoryStream();
				// Saved as PNG into the stream so Decoder.Read can load it the same way as a drawn
				// symbol.
				bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
				return image;
			}
		}

		[Fact]
		public void RssExpandedStackedReadsBack()
		{
			Result result = Decoder.Read(Draw(new LinearRS { Type = BarcodeType.RSSEXPANDEDSTACKED, Data = Expanded }), BarcodeFormat.RSS_EXPANDED);
			Assert.NotNull(result);
			Assert.Equal(Expanded, result.Text);
		}

		[Theory]
		[InlineData(4, Expanded)]
		[InlineData(6, "(21)ABC12345678(10)ab%-/")]
		public void RssExpandedStackedReadsBackAtOtherSegmentWidths(int segments, string data)
		{
			var encoder = new RssStacked.RssExpandedStacked();
			// setSegmentWidth is called before translate2D and sets how many segments go in a row,
			// so the data wraps differently from the default drawing.
			encoder.setSegmentWidth(segments);
			// encodeMessage turns the bracketed AI text into the value sequence, and translate2D
			// lays it out in rows.
			BarElement[][] rows = encoder.translate2D(RssStacked.RssExpandedEncoder.encodeMessage(Values(data)));
			Result result = Decoder.Read(Paint(rows), BarcodeFormat.RSS_EXPANDED);
			Assert.NotNull(result);
			Assert.Equal(data, result.Text);
		}

		[Theory]
		[InlineData(BarcodeType.RSSLIMITED, "2501234567890", "is not valid for RSSLIMITED")]
		[InlineData(BarcodeType.RSS14STACKEDOMNI, "12345", "is not valid for RSS14STACKEDOMNI")]
		[InlineData(BarcodeType.RSSEXPANDEDSTACKED, "12345", "must start with an AI in brackets")]
		[InlineData(BarcodeType.RSSEXPANDEDSTACKED, "(10)A#B", "Character '#' can't be encoded")]
		[InlineData(BarcodeType.RSSEXPANDEDSTACKED, "(10)ABCDEFGHIJKLMNOPQRSTUVWXYZABCDEFGHIJKLMN", "too long")]
		public void RssDataOfTheWrongFormIsRefused(BarcodeType type, string data, string message)
		{
			var error = Assert.Throws<ArgumentException>(() => Draw(new LinearRS { Type = type, Data = data }));
			// Only part of each message is checked, so the wording around it can change.
			Assert.Contains(message, error.Message);
		}
	}
}
