/*
 * Turns a value into element widths by ranking: each element but the last tries widths from 1
 * upward and subtracts, using the combins counts, how many width sets begin with that width. It
 * stops once val falls among them, and the last element takes whatever modules remain, so the
 * widths always total n.
 */
namespace Rss14
{
    /// <summary>
    /// The element widths of one RSS character set: value is spread over elements widths of n
    /// modules in all, none wider than maxWidth; with noNarrow, at least one element is wider
    /// than one module.
    /// </summary>
    internal class RssWidthCalculator
    {
        public static int[] getRSSwidths(int val, int n, int elements, int maxWidth, bool noNarrow)
        {
            int[] widths = new int[elements];
            int narrowMask = 0;
            int bar;
            for (bar = 0; bar < elements - 1; bar++)
            {
                int elmWidth = 1;
                int subVal;
                narrowMask |= 1 << bar;
                while (true)
                {
                    // The number of width sets that begin with elmWidth here.
                    subVal = combins(n - elmWidth - 1, elements - bar - 2);
                    if (!noNarrow && narrowMask == 0 && n - elmWidth - (elements - bar - 1) >= elements - bar - 1)
                    {
                        subVal -= combins(n - elmWidth - (elements - bar), elements - bar - 2);
                    }
                    if (elements - bar - 1 > 1)
                    {
                        int lessVal = 0;
                        for (int mxwElement = n - elmWidth - (elements - bar - 2); mxwElement > maxWidth; mxwElement--)
                        {
                            lessVal += combins(n - elmWidth - mxwElement - 1, elements - bar - 3);
                        }
                        // Sets in which one later element is wider than maxWidth are removed,
                        // counted once for each element that could be the wide one.
                        subVal -= lessVal * (elements - 1 - bar);
                    }
                    else if (n - elmWidth > maxWidth)
                    {
                        subVal--;
                    }
                    val -= subVal;
                    if (val < 0)
                    {
                        break;
                    }
                    elmWidth++;
                    narrowMask &= ~(1 << bar);
                }
                // Adding back the last count turns val into the rank among the sets that start
                // with this elmWidth.
                val += subVal;
                n -= elmWidth;
                widths[bar] = elmWidth;
            }
            widths[bar] = n;
            return widths;
        }

        private static int combins(int n, int r)
        {
            // combins gives the binomial coefficient and divides as it multiplies to keep the
            // product small; for example, combins(5,2) gives 5/1=5, then 5*4/2=10.
            int minDenom = n - r > r ? r : n - r;
            int maxDenom = n - r > r ? n - r : r;
            int val = 1;
            int j = 1;
            for (int i = n; i > maxDenom; i--)
            {
                val *= i;
                if (j <= minDenom)
                {
                    val /= j;
                    j++;
                }
            }
            for (; j <= minDenom; j++)
            {
                val /= j;
            }
            return val;
        }
    }
}
