/*
 * Checks and emits byte-mode data. AllBytesValid and IsByteValue accept ordinary bytes plus GS1
 * marker codes. AppendByteSegment writes each value as an 8-bit codeword into a CodewordSink and
 * inserts an ECI header wherever the control list holds one for that position.
 */
using Gs1Parsing;

namespace Barcode.Utilities
{
	internal class ByteModeEncoder
	{
		internal static bool AllBytesValid(int[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				if (!IsByteValue(values[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Accepts plain bytes 0-255 plus two reserved ranges, 1704194-1704199 and 1704210-1704215,
		/// and the separator 1704224.
		/// </summary>
		internal static bool IsByteValue(int value)
		{
			if (value >= Gs1Message.VariableAi2Code && value <= Gs1Message.VariableAi7Code)
			{
				return true;
			}
			if (value >= Gs1Message.FixedAi2Code && value <= Gs1Message.FixedAi7Code)
			{
				return true;
			}
			return (value >= 0 && value <= 255) || value == Gs1Message.SeparatorCode;
		}

		internal static void AppendByteSegment(int[] source, int offset, int length, CodewordSink sink, global::Barcode.Common.ControlItemList controlItems, bool gs1Enable)
		{
			for (int i = 0; i < length; i++)
			{
				// Control items are looked up by absolute position offset + i, so an ECI header is
				// written just before the byte it applies to.
				global::Barcode.Common.ControlItem item = controlItems.getECICtrlItem(offset + i);
				if (item != null)
				{
					EciHeader.getECICodewordSeq(sink, item.getValue());
				}
				// Of the accepted non-byte values, only variable AI codes can produce output;
				// fixed AI and separator codes fall through both branches and emit nothing.
				if (source[offset + i] >= Gs1Message.VariableAi2Code && source[offset + i] <= Gs1Message.VariableAi7Code)
				{
					if (gs1Enable)
					{
						// With gs1Enable a variable AI code becomes byte 29; without it the value
						// is dropped.
						sink.assign(29, 8);
					}
				}
				else if (source[offset + i] <= 255)
				{
					sink.assign(source[offset + i], 8);
				}
			}
		}
	}
}
