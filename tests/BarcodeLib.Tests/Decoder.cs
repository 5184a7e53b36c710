using System.Drawing;
using System.IO;
using ZXing;

namespace BarcodeLib.Tests
{
	/// <summary>
	/// Reads a drawn image back with ZXing.
	/// </summary>
	static class Decoder
	{
		public static Result Read(MemoryStream image, params BarcodeFormat[] formats)
		{
			image.Position = 0;
			using (var bitmap = new Bitmap(image))
			{
				var reader = new BarcodeReader();
				reader.Options.TryHarder = true;
				reader.Options.PossibleFormats = formats;
				reader.AutoRotate = true;
				return reader.Decode(bitmap);
			}
		}
	}
}
