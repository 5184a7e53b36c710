using System.Linq;
using ErrorCorrection;
using Xunit;

namespace BarcodeLib.Tests
{
	/// <summary>
	/// The Micro QR error correction and masks: M1 is index 0, M4-L index 5.
	/// </summary>
	public class MicroQRTests
	{
		[Fact]
		public void PadCodewordsAlternates236And17()
		{
			Assert.Equal(new[] { 1, 2, 236, 17, 236 }, ErrorCorrectionHelper.PadCodewords(new[] { 1, 2 }, 1));
			// M1's last data codeword has four bits: it pads with 0
			Assert.Equal(new[] { 1, 236, 0 }, ErrorCorrectionHelper.PadCodewords(new[] { 1 }, 0));
		}

		static int Multiply(int a, int b)
		{
			int p = 0;
			for (; b > 0; b >>= 1, a = (a << 1) ^ ((a & 0x80) != 0 ? 0x11D : 0))
				if ((b & 1) != 0) p ^= a;
			return p;
		}

		[Theory]
		[InlineData(0, 3, 2)]
		public void ErrorCodewordsMakeTheCodewordVanishAtTheRoots(int ver, int data, int ec)
		{
			int[] padded = ErrorCorrectionHelper.PadCodewords(new[] { 0x40, 0x18, 0xA0 }.Take(data).ToArray(), ver);
			int[] all = ErrorCorrectionHelper.addErrorCodewords(padded, ver);
			Assert.Equal(padded, all.Take(data).ToArray());
			int root = 1;
			for (int i = 0; i < ec; i++, root = Multiply(root, 2))
			{
				int value = 0;
				foreach (int c in all.Take(data + ec)) value = Multiply(value, root) ^ c;
				Assert.Equal(0, value);
			}
		}

		/// <summary>
		/// "Micro QR M4" in byte mode at M4-L: the bytes after the mode and count, then the
		/// terminator's zero bytes. The symbol is what segno 1.4.1 (Debian's python3-segno) makes of
		/// it, with the mask it chose (2).
		/// </summary>
		[Fact]
		public void TheModuleMatrixIsTheWholeSymbolWithTheBestMask()
		{
			int[] data = { 75, 77, 105, 99, 114, 111, 32, 81, 82, 32, 77, 52, 0, 0 };
			int[][] m = ErrorCorrectionHelper.getModuleMatrix(ErrorCorrectionHelper.addErrorCodewords(ErrorCorrectionHelper.PadCodewords(data, 5), 5), 5);
			string[] expected =
			{
				"11111110101010101", "10000010100010111", "10111010111110111", "10111010001100100", "10111010110110000",
				"10000010101011011", "11111110011001010", "00000000100010001", "10011101011110101", "00110010110010111",
				"10101001011110001", "01010100010100001", "11110101011111101", "01111001000000111", "11010011001010010",
				"00111010101110101", "11111000000011100"
			};
			Assert.Equal(expected, m.Select(row => string.Concat(row)));
		}
	}
}
