/*
 * Checks TextCompactor's X12 output, where the first word counts the input values and each three
 * values pack into two bytes.
 */
using Compaction;
using Xunit;

namespace BarcodeLib.Tests
{
	public class TextCompactorTests
	{
		[Fact]
		public void X12PacksThreeValuesIntoTwoBytes()
		{
			// 14 × 1600 + 5 × 40 + 6 + 1 = 22607, which is 88 × 256 + 79.
			int[] words = TextCompactor.convert(new int[] { 'A', '1', '2' }, 0, 3);
			// count, the two bytes of 14 * 1600 + 5 * 40 + 6 + 1, then the unlatch
			Assert.Equal(new[] { 3, 88, 79, 254 }, words);
		}

		[Fact]
		public void X12EndsALeftoverCharacterAsAsciiAfterTheUnlatch()
		{
			int[] words = TextCompactor.convert(new int[] { 'A', '1', '2', 'B' }, 0, 4);
			// The count stays 4, the input length; the lone B after the unlatch is 'B' % 128 + 1 =
			// 67.
			Assert.Equal(new[] { 4, 88, 79, 254, 'B' % 128 + 1 }, words);
		}

		[Fact]
		public void X12EndsALeftoverPairAsAsciiAfterTheUnlatch()
		{
			int[] words = TextCompactor.convert(new int[] { 'A', '1', '2', 'B', 'C' }, 0, 5);
			// The leftover pair becomes 67 and 68 after the unlatch, each value plus one.
			Assert.Equal(new[] { 5, 88, 79, 254, 'B' + 1, 'C' + 1 }, words);
		}
	}
}
