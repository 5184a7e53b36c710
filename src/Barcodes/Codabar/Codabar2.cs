/*
 * Encodes a linear symbol as a start character, the message characters and a stop character, each
 * drawn as seven alternating bar and space elements of width 1 or 2. The static tables pair each
 * entry of characters with the pattern at the same index. translate finds each character with
 * IndexOf and then has AppendPattern write its elements. No check character is added. Start and
 * stop come from setStartChar and setStopChar, which accept only 'A' through 'D'.
 */
namespace Barcodes.Codabar
{
	internal class Codabar2 : LinearEncoder
	{
		private static int narrowBar;

		private static int narrowSpace;

		private static int wideBar;

		private static int wideSpace;

		/// <summary>
		/// Every pattern has exactly this many elements, which GetBarCount relies on.
		/// </summary>
		private static int elementsPerChar;

		private static char[] characters;

		/// <summary>
		/// Kept in step with characters: entry i draws characters[i].
		/// </summary>
		private static int[][] patterns;

		private char startCharacter;

		private char stopCharacter;

		public Codabar2()
		{
			symbolType = 0;
			outputColor = LinearEncoder.ColorBlack;
			forgroundColor = LinearEncoder.ColorWhite;
			backgroundColor = LinearEncoder.ColorWhite;
			forgroundColorRev = LinearEncoder.ColorWhite;
			classificationX = 2;
			classificationY = 0;
			// Start and stop stay 'A' until setStartChar or setStopChar changes them.
			startCharacter = 'A';
			stopCharacter = 'A';
		}

		/// <summary>
		/// Accepts digits and - $ : / . +; the frame characters 'A' to 'D' are rejected, which
		/// keeps them out of the text convertToHRI builds.
		/// </summary>
		protected override bool validate(int aCharVal)
		{
			if (aCharVal < 48 || aCharVal > 57)
			{
				if (aCharVal != 45 && aCharVal != 36 && aCharVal != 58 && aCharVal != 47 && aCharVal != 46)
				{
					return aCharVal == 43;
				}
			}
			return true;
		}

		public sealed override int[] validate(int[] srcValSeq)
		{
			return global::Gs1Parsing.Gs1Message.filterFunctionCharacter(srcValSeq);
		}

		public override int[] convertCodeword(global::Gs1Parsing.Gs1Message userInput)
		{
			return userInput.getValidMsgValSeq(isPrime: true);
		}

		/// <summary>
		/// Returns the input unchanged; no check character is computed.
		/// </summary>
		public sealed override int[] appendCheckSum(int[] codewordSeq)
		{
			return codewordSeq;
		}

		public sealed override global::Bars.BarElement[] translate(int[] codewordSeq)
		{
			// Sized for the message plus start and stop, seven elements each; two message
			// characters need (2 + 2) * 7 = 28 elements.
			global::Bars.BarElement[] bars = new global::Bars.BarElement[GetBarCount(codewordSeq)];
			for (int i = 0; i < bars.Length; i++)
			{
				bars[i] = new global::Bars.BarElement();
			}
			int index = AppendPattern(bars, 0, patterns[IndexOf(startCharacter)], false);
			for (int j = 0; j < codewordSeq.Length; j++)
			{
				int charIndex = IndexOf(codewordSeq[j]);
				if (charIndex < 20)
				{
					index = AppendPattern(bars, index, patterns[charIndex], false);
				}
			}
			// Only the stop pattern passes isLast true, so its final bar gets no interval, while
			// every earlier character ends with one.
			AppendPattern(bars, index, patterns[IndexOf(stopCharacter)], true);
			return bars;
		}

		public override global::Bars.BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
		{
			return null;
		}

		/// <summary>
		/// Compares the int against each char's code in a linear search and gives -1 when the value
		/// is absent.
		/// </summary>
		private int IndexOf(int value)
		{
			for (int i = 0; i < characters.Length; i++)
			{
				if (value == characters[i])
				{
					return i;
				}
			}
			return -1;
		}

		private int GetBarCount(int[] codewords)
		{
			return (codewords.Length + 2) * elementsPerChar;
		}

		private int AppendPattern(global::Bars.BarElement[] segments, int position, int[] pattern, bool isLast)
		{
			for (int i = 0; i < pattern.Length; i++)
			{
				// Even positions are bars and odd ones spaces, so each seven-element pattern
				// starts and ends with a bar.
				if (i % 2 == 0)
				{
					segments[position].setType(global::Bars.BarElement.TYPE_BAR);
				}
				else
				{
					segments[position].setType(global::Bars.BarElement.TYPE_SPACE);
				}
				segments[position].setModuleWidth(pattern[i]);
				// Marks the gap after the last element of each character except the stop
				// character.
				segments[position].setInterval(i == pattern.Length - 1 && !isLast);
				position++;
			}
			return position;
		}

		public override global::Bars.HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
		{
			global::Bars.HumanReadableText[] texts = new global::Bars.HumanReadableText[1]
			{
				new global::Bars.HumanReadableText()
			};
			// Example: values for "A12-B" give the text "12-", since 'A' and 'B' fail validate.
			texts[0].textStr = Codeword.CodewordConverter.convertToString(FilterValidChars(msgSeqVal));
			texts[0].distanceY = textDistance;
			return texts;
		}

		private int[] FilterValidChars(int[] values)
		{
			// The first pass counts matches so the array is sized exactly before the second pass
			// copies them in order.
			int count = 0;
			for (int i = 0; i < values.Length; i++)
			{
				if (validate(values[i]))
				{
					count++;
				}
			}
			int[] valid = new int[count];
			count = 0;
			for (int j = 0; j < values.Length; j++)
			{
				if (validate(values[j]))
				{
					valid[count++] = values[j];
				}
			}
			return valid;
		}

		public void setStartChar(char startChar)
		{
			// Anything outside 'A'-'D', lowercase included, falls back to 'A'; for example 'E'
			// sets 'A'.
			if (startChar >= 'A' && startChar <= 'D')
			{
				startCharacter = startChar;
				return;
			}
			startCharacter = 'A';
		}

		public void setStopChar(char stopChar)
		{
			if (stopChar >= 'A' && stopChar <= 'D')
			{
				stopCharacter = stopChar;
				return;
			}
			stopCharacter = 'A';
		}

		/// <summary>
		/// The widths are assigned before patterns is built because the pattern rows read them;
		/// static ints left unset would make every width 0.
		/// </summary>
		static Codabar2()
		{
			narrowBar = 1;
			narrowSpace = 1;
			wideBar = 2;
			wideSpace = 2;
			elementsPerChar = 7;
			characters = new char[20]
			{
				'0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
				'-', '$', ':', '/', '.', '+', 'A', 'B', 'C', 'D'
			};
			patterns = new int[20][]
			{
				new int[7] { narrowBar, narrowSpace, narrowBar, narrowSpace, narrowBar, wideSpace, wideBar },
				new int[7] { narrowBar, narrowSpace, narrowBar, narrowSpace, wideBar, wideSpace, narrowBar },
				new int[7] { narrowBar, narrowSpace, narrowBar, wideSpace, narrowBar, narrowSpace, wideBar },
				new int[7] { wideBar, wideSpace, narrowBar, narrowSpace, narrowBar, narrowSpace, narrowBar },
				new int[7] { narrowBar, narrowSpace, wideBar, narrowSpace, narrowBar, wideSpace, narrowBar },
				new int[7] { wideBar, narrowSpace, narrowBar, narrowSpace, narrowBar, wideSpace, narrowBar },
				new int[7] { narrowBar, wideSpace, narrowBar, narrowSpace, narrowBar, narrowSpace, wideBar },
				new int[7] { narrowBar, wideSpace, narrowBar, narrowSpace, wideBar, narrowSpace, narrowBar },
				new int[7] { narrowBar, wideSpace, wideBar, narrowSpace, narrowBar, narrowSpace, narrowBar },
				new int[7] { wideBar, narrowSpace, narrowBar, wideSpace, narrowBar, narrowSpace, narrowBar },
				new int[7] { narrowBar, narrowSpace, narrowBar, wideSpace, wideBar, narrowSpace, narrowBar },
				new int[7] { narrowBar, narrowSpace, wideBar, wideSpace, narrowBar, narrowSpace, narrowBar },
				new int[7] { wideBar, narrowSpace, narrowBar, narrowSpace, wideBar, narrowSpace, wideBar },
				new int[7] { wideBar, narrowSpace, wideBar, narrowSpace, narrowBar, narrowSpace, wideBar },
				new int[7] { wideBar, narrowSpace, wideBar, narrowSpace, wideBar, narrowSpace, narrowBar },
				new int[7] { narrowBar, narrowSpace, wideBar, narrowSpace, wideBar, narrowSpace, wideBar },
				new int[7] { narrowBar, narrowSpace, wideBar, wideSpace, narrowBar, wideSpace, narrowBar },
				new int[7] { narrowBar, wideSpace, narrowBar, wideSpace, narrowBar, narrowSpace, wideBar },
				new int[7] { narrowBar, narrowSpace, narrowBar, wideSpace, narrowBar, wideSpace, wideBar },
				new int[7] { narrowBar, narrowSpace, narrowBar, wideSpace, wideBar, wideSpace, narrowBar }
			};
		}
	}
}
