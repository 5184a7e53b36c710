using System.Linq;
using ErrorCorrection;
using Xunit;

namespace BarcodeLib.Tests
{
	/// <summary>
	/// The Micro QR error correction and mask stage: M1 is index 0, M4-L index 5.
	/// </summary>
	public class MicroQRStageTests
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
		[InlineData(5, 16, 8)]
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

		static bool Masked(int mask, int r, int c)
		{
			switch (mask)
			{
				case 0: return r % 2 == 0;
				case 1: return (r / 2 + c / 3) % 2 == 0;
				case 2: return (r * c % 2 + r * c % 3) % 2 == 0;
				default: return (r * c % 3 + (r + c) % 2) % 2 == 0;
			}
		}

		[Theory]
		[InlineData(0, 11, 3)]
		[InlineData(5, 17, 16)]
		public void TheModuleMatrixHasFinderTimingFormatAndTheData(int ver, int size, int data)
		{
			int[] all = ErrorCorrectionHelper.addErrorCodewords(ErrorCorrectionHelper.PadCodewords(new[] { 0xC5, 0x3A }, ver), ver);
			int[][] m = ErrorCorrectionHelper.getModuleMatrix(all, ver);
			Assert.Equal(size, m.Length);
			for (int r = 0; r < 7; r++)
				for (int c = 0; c < 7; c++)
					Assert.Equal(r == 0 || r == 6 || c == 0 || c == 6 || (r > 1 && r < 5 && c > 1 && c < 5) ? 1 : 0, m[r][c]);
			for (int i = 8; i < size; i++)
			{
				Assert.Equal((i + 1) % 2, m[0][i]);
				Assert.Equal((i + 1) % 2, m[i][0]);
			}
			int format = 0;
			for (int c = 1; c <= 8; c++) format = format << 1 | m[8][c];
			for (int r = 7; r >= 1; r--) format = format << 1 | m[r][8];
			format ^= 0x4445;
			int rest = format;
			for (int i = 14; i >= 10; i--)
				if (((rest >> i) & 1) != 0) rest ^= 0x537 << (i - 10);
			Assert.Equal(0, rest);
			Assert.Equal(ver, format >> 12);
			int mask = (format >> 10) & 3;
			// codeword 0's first bits, from the bottom right corner upward in the two last columns
			int[] bits = Enumerable.Range(0, 4).Select(k => (0xC5 >> (7 - k)) & 1).ToArray();
			int[][] places = { new[] { size - 1, size - 1 }, new[] { size - 1, size - 2 }, new[] { size - 2, size - 1 }, new[] { size - 2, size - 2 } };
			for (int k = 0; k < 4; k++)
				Assert.Equal(bits[k] ^ (Masked(mask, places[k][0], places[k][1]) ? 1 : 0), m[places[k][0]][places[k][1]]);
		}
	}
}
