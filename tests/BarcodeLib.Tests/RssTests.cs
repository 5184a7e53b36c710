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
			Assert.Equal("11" + "32223212111123" + "11211112112211" + "21211232132222" + "11", string.Concat(bars.Select(e => e.getModuleWidth())));
			Assert.Equal(BarElement.TYPE_SPACE, bars[0].getType());
			Assert.Equal("(01)15012345678907", new Rss14.RssLimitedEncoder().convertToHRI(Values("1501234567890"), false)[0].textStr);
		}
	}
}
