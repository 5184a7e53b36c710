using System.Numerics;

namespace BigMath
{
	/// <summary>
	/// An unbounded integer for the base conversions (PDF417 numeric compaction, RSS values).
	/// </summary>
	internal class BigNumber
	{
		private BigInteger value;

		public BigNumber(string decimalDigits)
		{
			value = BigInteger.Parse(decimalDigits);
		}

		public BigNumber(long value)
		{
			this.value = value;
		}

		private BigNumber(BigInteger value)
		{
			this.value = value;
		}

		public static BigNumber add(BigNumber a, BigNumber b)
		{
			return new BigNumber(a.value + b.value);
		}

		public static BigNumber mul(BigNumber a, BigNumber b)
		{
			return new BigNumber(a.value * b.value);
		}

		public static BigNumber div(BigNumber a, BigNumber b)
		{
			return new BigNumber(BigInteger.Divide(a.value, b.value));
		}

		public static BigNumber div(BigNumber a, int b)
		{
			return new BigNumber(BigInteger.Divide(a.value, b));
		}

		public static BigNumber mod(BigNumber a, BigNumber b)
		{
			return new BigNumber(BigInteger.Remainder(a.value, b.value));
		}

		public static int mod(BigNumber a, int b)
		{
			return (int)BigInteger.Remainder(a.value, b);
		}

		public long longValue()
		{
			return (long)value;
		}
	}
}
