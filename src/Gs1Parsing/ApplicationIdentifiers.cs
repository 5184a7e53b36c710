namespace Gs1Parsing
{
	/// <summary>
	/// GS1 Application Identifier lengths.
	/// </summary>
	internal class ApplicationIdentifiers
	{
		/// <summary>
		/// The two leading digits of the AIs whose element strings have a predefined length (GS1
		/// General Specifications); every other AI needs a separator when another AI follows it.
		/// </summary>
		private static int[] predefinedLengthPrefixes = new int[]
		{
			0, 1, 2, 3, 4, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 31, 32, 33, 34, 35, 36, 41
		};

		/// <summary>
		/// True when the AI (its number, e.g. 10 for "(10)" or 3103 for "(3103)") has no
		/// predefined length.
		/// </summary>
		internal static bool isVariableLength(int ai)
		{
			int prefix = ai;
			while (prefix >= 100)
			{
				prefix /= 10;
			}
			return System.Array.IndexOf(predefinedLengthPrefixes, prefix) < 0;
		}
	}
}
