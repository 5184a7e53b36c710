using System.Collections.Generic;
using Gs1Parsing;

namespace Barcodes.Code128
{
	/// <summary>
	/// Code 128: the codewords are symbol values, a start code first (103, 104, 105 for sets A, B,
	/// C), code set changes and shifts between them, FNC1 (102) where the data asks for it; the
	/// mod 103 check and the stop pattern close the symbol.
	/// </summary>
	internal class Code128 : LinearEncoder
	{
		private const int FNC1 = 102, SHIFT = 98, CODE_C = 99, CODE_B = 100, CODE_A = 101, START_A = 103;

		private const int SET_A = 0, SET_B = 1, SET_C = 2;

		private static string[] patterns = new string[]
		{
			"212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
			"221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
			"221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
			"212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
			"231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
			"231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
			"314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
			"112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
			"111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
			"214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
			"114131", "311141", "411131", "211412", "211214", "211232"
		};

		private const string stop = "2331112";

		public Code128()
		{
			symbolType = 24;
		}

		/// <summary>
		/// ASCII, and the AI markers and separator that GS1 parsing leaves.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			return (aCharVal >= 0 && aCharVal < 128) || isAiMarker(aCharVal) || aCharVal == Gs1Message.SeparatorCode;
		}

		public override int[] validate(int[] srcValSeq)
		{
			return Gs1Message.filterFunctionCharacter(srcValSeq);
		}

		private static bool isAiMarker(int value)
		{
			return (value >= Gs1Message.VariableAi2Code && value <= Gs1Message.VariableAi7Code) || (value >= Gs1Message.FixedAi2Code && value <= Gs1Message.FixedAi7Code);
		}

		/// <summary>
		/// FNC1 stands for the first AI (FNC1 in first position), for each separator, and where an
		/// FNC1 control item was found in the data; other AI markers give nothing.
		/// </summary>
		public override int[] convertCodeword(Gs1Message userInput)
		{
			int[] values = userInput.getValidMsgValSeq(isPrime: true);
			global::Barcode.Common.ControlItem fnc1 = userInput.getCtrlFuncMgr().getFNC1CtrlItem();
			List<int> data = new List<int>();
			for (int i = 0; i < values.Length; i++)
			{
				if (fnc1 != null && fnc1.getPos() == i)
				{
					data.Add(-1);
				}
				if ((values[i] >= Gs1Message.FixedAi2Code && values[i] <= Gs1Message.FixedAi7Code) || values[i] == Gs1Message.SeparatorCode)
				{
					data.Add(-1);
				}
				else if (values[i] < 128)
				{
					data.Add(values[i]);
				}
			}
			if (fnc1 != null && fnc1.getPos() >= values.Length)
			{
				data.Add(-1);
			}
			return encodeSets(data);
		}

		private static bool isDigit(List<int> data, int i)
		{
			return i < data.Count && data[i] >= '0' && data[i] <= '9';
		}

		private static int digitRun(List<int> data, int i)
		{
			int n = 0;
			while (isDigit(data, i + n))
			{
				n++;
			}
			return n;
		}

		/// <summary>
		/// Set C for runs of four digits or more (or a data made of an even run), else set A
		/// while a control character comes before any lower case letter, else set B; a single
		/// character of the other set goes by a shift.
		/// </summary>
		private static int[] encodeSets(List<int> data)
		{
			List<int> codewords = new List<int>();
			int set = -1;
			int i = 0;
			while (i < data.Count)
			{
				int run = digitRun(data, i);
				bool wantC = run >= 4 || (run >= 2 && run % 2 == 0 && i + run == data.Count);
				if (set == SET_C && run >= 2)
				{
					codewords.Add((data[i] - '0') * 10 + data[i + 1] - '0');
					i += 2;
					continue;
				}
				if (wantC && run % 2 == 0 && set != SET_C)
				{
					codewords.Add(set < 0 ? START_A + SET_C : CODE_C);
					set = SET_C;
					continue;
				}
				if (data[i] < 0)
				{
					if (set < 0)
					{
						set = digitRun(data, i + 1) >= 4 ? SET_C : (wantsSetA(data, i) ? SET_A : SET_B);
						codewords.Add(START_A + set);
					}
					codewords.Add(FNC1);
					i++;
					continue;
				}
				int needed = data[i] < 32 ? SET_A : (data[i] >= 96 ? SET_B : -1);
				if (set < 0 || set == SET_C || (needed >= 0 && needed != set && !canShift(data, i, set)))
				{
					int next = needed >= 0 ? needed : (wantsSetA(data, i) ? SET_A : SET_B);
					codewords.Add(set < 0 ? START_A + next : (next == SET_A ? CODE_A : CODE_B));
					set = next;
				}
				else if (needed >= 0 && needed != set)
				{
					codewords.Add(SHIFT);
					codewords.Add(value(data[i], needed));
					i++;
					continue;
				}
				codewords.Add(value(data[i], set));
				i++;
			}
			return codewords.ToArray();
		}

		/// <summary>
		/// A control character comes before any lower case letter.
		/// </summary>
		private static bool wantsSetA(List<int> data, int i)
		{
			for (; i < data.Count; i++)
			{
				if (data[i] >= 0 && data[i] < 32)
				{
					return true;
				}
				if (data[i] >= 96)
				{
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Only this character needs the other set: the next one is fine in the current set.
		/// </summary>
		private static bool canShift(List<int> data, int i, int set)
		{
			if (i + 1 >= data.Count || data[i + 1] < 0)
			{
				return true;
			}
			int c = data[i + 1];
			return set == SET_A ? c < 96 : c >= 32;
		}

		private static int value(int c, int set)
		{
			if (set == SET_A && c < 32)
			{
				return c + 64;
			}
			return c - 32;
		}

		/// <summary>
		/// The start code weighs 1, then each codeword its position; mod 103.
		/// </summary>
		public override int[] appendCheckSum(int[] codewordSeq)
		{
			int sum = codewordSeq[0];
			for (int i = 1; i < codewordSeq.Length; i++)
			{
				sum += codewordSeq[i] * i;
			}
			return Codeword.CodewordConverter.appendChecksum(codewordSeq, sum % 103);
		}

		public override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			global::Bars.BarElement[] bars = new global::Bars.BarElement[codewordSeq.Length * 6 + stop.Length];
			int index = 0;
			foreach (int codeword in codewordSeq)
			{
				index = appendWidths(bars, index, patterns[codeword]);
			}
			appendWidths(bars, index, stop);
			return bars;
		}

		public override global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			return null;
		}

		/// <summary>
		/// The data as text, each AI in brackets.
		/// </summary>
		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			for (int i = 0; i < msgSeqVal.Length; i++)
			{
				if (isAiMarker(msgSeqVal[i]))
				{
					int digits = msgSeqVal[i] >= Gs1Message.FixedAi2Code ? msgSeqVal[i] - Gs1Message.FixedAi2Code + 2 : msgSeqVal[i] - Gs1Message.VariableAi2Code + 2;
					if (i + 1 < msgSeqVal.Length && msgSeqVal[i + 1] == Gs1Message.SeparatorCode)
					{
						i++;
					}
					text.Append('(').Append(Codeword.CodewordConverter.convertToString(sub(msgSeqVal, i + 1, digits))).Append(')');
					i += digits;
				}
				else if (msgSeqVal[i] < 127)
				{
					text.Append((char)msgSeqVal[i]);
				}
			}
			global::Bars.HumanReadableText[] texts = new global::Bars.HumanReadableText[] { new global::Bars.HumanReadableText() };
			texts[0].textStr = text.ToString();
			texts[0].distanceY = textDistance;
			return texts;
		}

		private static int[] sub(int[] values, int from, int count)
		{
			int[] part = new int[System.Math.Min(count, values.Length - from)];
			System.Array.Copy(values, from, part, 0, part.Length);
			return part;
		}
	}
}
