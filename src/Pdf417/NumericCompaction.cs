/*
 * Converts a run of ASCII digits into PDF417 numeric-compaction codewords. The digits are split
 * into groups of 44, and each group is written as base-900 codewords, most significant first. ECI
 * codeword sequences are inserted wherever the control list marks one.
 */
using System;
using System.Numerics;

namespace Pdf417
{
	internal class NumericCompaction
	{
		public static int[] convert(int[] srcStream, int offset, int dataLen, global::Barcode.Common.ControlItemList ctrlFuncMgr)
		{
			// dest[0] holds the count of codewords written, and the codewords follow from index 1.
			int[] dest = new int[dataLen + 1];

			int div44 = dataLen / 44;
			int mod44 = dataLen % 44;

			int size = 0;

			global::Barcode.Common.ControlItem item = ctrlFuncMgr.getECICtrlItem(offset);
			if (item != null)
			{
				int[] seq = EciCodewords.getECICodewordSeq(item.getValue());
				System.Array.Copy(seq, 0, dest, size + 1, seq.Length);
				size += seq.Length;
			}

			for (int i = 0;i < div44;i++)
			{
				// A leading 1 keeps leading zeros; 44 digits then give at most about 1.99e44,
				// which fits in 15 base-900 digits, since 900^15 is about 2.06e44.
				BigInteger val = BigInteger.One;
				int j;
				for (j = 0;j < 44;j++)
				{
					val = BigInteger.Multiply(val, 10);
					val = BigInteger.Add(val, asc(srcStream[offset + (i * 44 + j)]));
				}
				int[] cw = new int[15];
				for (int k = 0;k < 15;k++)
				{
					cw[k] = (int)BigInteger.Remainder(val, 900);
					val = BigInteger.Divide(val, 900);
				}

				for (int l = 0;l < 15;l++)
				{
					// Remainders come out least significant first, so they are copied in reverse.
					dest[++size] = cw[14 - l];
				}

				// The lookup uses the start offset of the next group, so an ECI sequence lands
				// between groups.
				item = ctrlFuncMgr.getECICtrlItem(offset + (i + 1) * 44);
				if (item != null)
				{
					int[] seq = EciCodewords.getECICodewordSeq(item.getValue());
					System.Array.Copy(seq, 0, dest, size + 1, seq.Length);
					size += seq.Length;
				}
			}

			if (mod44 > 0)
			{
				BigInteger val = BigInteger.One;
				int g;
				for (g = 0;g < mod44;g++)
				{
					val = BigInteger.Multiply(val, 10);
					val = BigInteger.Add(val, asc(srcStream[offset + (div44 * 44 + g)]));
				}
				// Example "123": val is 1123, cwLen is 3/3+1 = 2, and 1123 = 1*900+223, so the
				// codewords written are 1 then 223.
				int cwLen = (mod44 / 3) + 1;
				int[] cw = new int[cwLen];
				for (int h = 0;h < cwLen;h++)
				{
					cw[h] = (int)BigInteger.Remainder(val, 900);
					val = BigInteger.Divide(val, 900);
				}
				for (int m = 0;m < cwLen;m++)
				{
					dest[++size] = cw[cwLen - 1 - m];
				}
			}

			dest[0] = size;

			return dest;
		}
		/// <summary>
		/// Turns a digit's character code into its value: '7' (55) becomes 7.
		/// </summary>
		private static long asc(int ch)
		{
			return ch - 48;
		}
	}
}
