/*
 * Draws Codabar symbols with LinearRS into memory streams and reads them back through Decoder.Read
 * with a ZXing BarcodeFormat. It also checks how units, resolution, rotation, shown text and the
 * wide-to-narrow ratio N change the image size. Codabar gives every test the same starting
 * settings, and Draw runs drawBarcode into a fresh MemoryStream that the test then decodes or
 * loads as a Bitmap. Invalid data throws an ArgumentException with a fixed message, while the
 * LinearWinForm control paints that message in red instead.
 */
using System;
using System.Drawing;
using System.IO;
using BarcodeLib.Barcode;
using BarcodeLib.Barcode.Linear;
using Xunit;
using ZXing;

namespace BarcodeLib.Tests
{
	public class LinearEngineTests
	{
		static LinearRS Codabar()
		{
			return new LinearRS
			{
				Type = BarcodeType.CODABAR,
				Data = "40156-$:/.+",
				CodabarStartChar = CodabarStartStopChar.C,
				CodabarStopChar = CodabarStartStopChar.D,
			};
		}

		static MemoryStream Draw(LinearRS linear)
		{
			var image = new MemoryStream();
			linear.drawBarcode(image);
			return image;
		}

		[Theory]
		[InlineData(true, UnitOfMeasure.PIXEL, RotateOrientation.BottomFacingDown)]
		[InlineData(false, UnitOfMeasure.PIXEL, RotateOrientation.BottomFacingDown)]
		[InlineData(true, UnitOfMeasure.CM, RotateOrientation.BottomFacingLeft)]
		[InlineData(true, UnitOfMeasure.PIXEL, RotateOrientation.BottomFacingUp)]
		public void CodabarReadsBack(bool showText, UnitOfMeasure uom, RotateOrientation rotate)
		{
			LinearRS linear = Codabar();
			linear.ShowText = showText;
			linear.UOM = uom;
			linear.Rotate = rotate;
			// Centimetre sizes are turned into pixels through the resolution, which counts per
			// inch: a 0.03 cm bar is 0.03 / 2.54 × 300, about 3.5 pixels.
			if (uom == UnitOfMeasure.CM)
			{
				linear.Resolution = 300;
				linear.BarWidth = 0.03f;
				linear.BarHeight = 1f;
				linear.LeftMargin = 0.3f;
				linear.TopMargin = 0.3f;
			}
			Result result = Decoder.Read(Draw(linear), BarcodeFormat.CODABAR);
			Assert.NotNull(result);
			// Contains rather than Equal lets the test pass whether or not the read text carries
			// start and stop characters around the data.
			Assert.Contains("40156-$:/.+", result.Text);
		}

		[Fact]
		public void CentimetresFollowTheResolutionAndRotationTurnsTheImage()
		{
			LinearRS linear = Codabar();
			linear.ShowText = false;
			linear.UOM = UnitOfMeasure.CM;
			linear.Resolution = 300;
			linear.BarHeight = 2.54f;
			linear.TopMargin = 0f;
			linear.LeftMargin = 0f;
			// 2.54 cm is one inch, so at 300 the bar height is 300 pixels and the 0.0254 cm bar
			// width is 3 pixels; with zero margins and no text, the bars make up the whole height.
			linear.BarWidth = 0.0254f;
			using (var bitmap = new Bitmap(Draw(linear)))
			{
				Assert.Equal(300, bitmap.Height);
				int width = bitmap.Width;
				// A quarter turn swaps the sides: the height of 300 becomes the width, and the old
				// width becomes the height.
				linear.Rotate = RotateOrientation.BottomFacingRight;
				using (var turned = new Bitmap(Draw(linear)))
				{
					Assert.Equal(300, turned.Width);
					Assert.Equal(width, turned.Height);
				}
			}
		}

		[Fact]
		public void TheTextAddsToTheHeight()
		{
			LinearRS linear = Codabar();
			// Codabar leaves ShowText at its default, and turning it off must lower the image, so
			// the default draws the text.
			int withText = new Bitmap(Draw(linear)).Height;
			linear.ShowText = false;
			Assert.True(withText > new Bitmap(Draw(linear)).Height);
		}

		[Fact]
		public void NWidensTheWideElements()
		{
			LinearRS linear = Codabar();
			int narrow = new Bitmap(Draw(linear)).Width;
			// N is the wide-to-narrow ratio; raising it to 3 must widen the whole image.
			linear.N = 3f;
			Assert.True(new Bitmap(Draw(linear)).Width > narrow);
		}

		[Theory]
		[InlineData("", "Barcode data cannot be empty.")]
		[InlineData("12A4", "Character 'A' can't be encoded in CODABAR.")]
		public void BadDataGivesItsMessage(string data, string message)
		{
			LinearRS linear = Codabar();
			// 'A' is refused in Data; the start and stop characters are set through
			// CodabarStartChar and CodabarStopChar instead.
			linear.Data = data;
			var error = Assert.Throws<ArgumentException>(() => linear.drawBarcode(new MemoryStream()));
			Assert.Equal(message, error.Message);
		}

		[Fact]
		public void TheControlShowsTheMessageInsteadOfTheBarcode()
		{
			var control = new LinearWinForm { Type = BarcodeType.CODABAR, Data = "12A4", Size = new Size(300, 100) };
			using (var bitmap = new Bitmap(300, 100))
			{
				// The control draws the error message rather than throwing, so DrawToBitmap is
				// called without expecting an exception.
				control.DrawToBitmap(bitmap, new Rectangle(0, 0, 300, 100));
				// the message is the only red the control paints
				int red = 0;
				for (int x = 0; x < 300; x++)
					for (int y = 0; y < 100; y++)
					{
						Color pixel = bitmap.GetPixel(x, y);
						// A pixel counts as red when R exceeds twice G plus 40: pure red (255
						// against 40) passes, while black (0 against 40) and white (255 against
						// 550) fail, so neither the background nor bars are counted.
						if (pixel.R > 2 * pixel.G + 40) red++;
					}
				Assert.True(red > 20, red.ToString());
				// Valid data set afterwards must give a readable barcode again, so the error state
				// does not persist.
				control.Data = "123";
				var image = new MemoryStream();
				control.SaveAsImage(image);
				Assert.NotNull(Decoder.Read(image, BarcodeFormat.CODABAR));
				Assert.True(control.Width > 0);
			}
		}
	}
}
