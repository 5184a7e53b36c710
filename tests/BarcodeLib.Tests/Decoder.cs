using System.Drawing;
using System.IO;
using ZXing;

// libgdiplus draws text through pango, which crashes when two test classes draw at once under Mono.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BarcodeLib.Tests
{
	/// <summary>
	/// Reads a drawn image back with ZXing.
	/// </summary>
	static class Decoder
	{
		public static Result Read(MemoryStream image, BarcodeFormat format, bool assumeGs1 = false, string characterSet = null)
		{
			image.Position = 0;
			using (var bitmap = new Bitmap(image))
			{
				var reader = new BarcodeReader();
				reader.Options.TryHarder = true;
				reader.Options.PossibleFormats = new[] { format };
				reader.Options.AssumeGS1 = assumeGs1;
				reader.Options.CharacterSet = characterSet;
				reader.Options.AllowedEANExtensions = new[] { 2, 5 };
				reader.AutoRotate = true;
				return reader.Decode(bitmap);
			}
		}
	}
}
