/*
 * Turns a GS1 message into a stacked bar matrix. validate drops function codes, convertCodeword
 * encodes the primary values with RssExpandedEncoder, and translate2D lays the resulting element
 * widths out in rows of segmentWidth segments, with three separator rows between each pair of data
 * rows. The single-row translate and encodeCodewordsToBarMatrix return null, so translate2D is
 * what produces bars. segmentWidth must be even and between 2 and 20; setSegmentWidth ignores any
 * other value.
 */
using Bars;
using Codeword;
using Gs1Parsing;
namespace RssStacked;
internal class RssExpandedStacked : LinearEncoder
{
    private int segmentWidth;


    public RssExpandedStacked()
    {
        symbolType = 53;
        isVertical = false;
        outputColor = LinearEncoder.ColorBlack;
        forgroundColor = LinearEncoder.ColorWhite;
        backgroundColor = LinearEncoder.ColorBlack;
        forgroundColorRev = LinearEncoder.ColorWhite;
        classificationX = 0;
        classificationY = 0;
        segmentWidth = 2;
    }


    /// <summary>
    /// Single characters are valid only in the 7-bit range 0 to 127.
    /// </summary>
    protected override bool validate(int aCharVal)
    {
        return aCharVal >= 0 && aCharVal <= 127;
    }


    public override int[] validate(int[] srcValSeq)
    {
        return Gs1Message.filterFunctionCharacter(srcValSeq);
    }


    /// <summary>
    /// Only the primary part of the checked message is encoded; any supplement is ignored here.
    /// </summary>
    public override int[] convertCodeword(Gs1Message userInput)
    {
        return RssExpandedEncoder.encodeMessage(userInput.getValidMsgValSeq(true));
    }


    public override int[] appendCheckSum(int[] codewordSeq)
    {
        return codewordSeq;
    }


    public override BarElement[] translate(int[] codewordSeq)
    {
        return null;
    }


    public BarElement[][] translate2D(int[] codewordSeq)
    {
        if (codewordSeq == null || codewordSeq.Length == 0)
        {
            return null;
        }
        // Rows are codewords plus one divided by segmentWidth, rounded up; 5 codewords with width
        // 2 give 6 / 2 = 3 full rows, while 4 give 5 / 2 = 2 rows plus a partial third.
        int rowCount = (codewordSeq.Length + 1) / segmentWidth;
        bool partialLastRow = (codewordSeq.Length + 1) % segmentWidth != 0;
        if (partialLastRow)
        {
            rowCount++;
        }
        // Data rows sit four rows apart and the last has no separators after it, so 3 data rows
        // need 3 * 4 - 3 = 9 rows.
        int totalRows = rowCount * 4 - 3;
        // Each segment pair takes 49 modules plus 4 guard modules per row, so width 2 gives 53.
        int rowWidth = segmentWidth / 2 * segmentPairWidth + 4;
        // For width 2 this is 2 * 8 + 1 * 5 + 4 = 25 elements per row, of which 21 carry data.
        int elementsPerRow = getRowElementCount(segmentWidth);
        int dataElements = elementsPerRow - 4;

        BarElement[][] matrix = new BarElement[totalRows][];
        int[][] modules = new int[totalRows][];
        for (int row = 0; row < totalRows; row++)
        {
            matrix[row] = new BarElement[rowWidth];
            for (int col = 0; col < rowWidth; col++)
            {
                matrix[row][col] = new BarElement();
            }
            modules[row] = new int[rowWidth];
        }

        int[] widths = RssExpandedEncoder.getSymbolElementWidths(codewordSeq);
        for (int r = 0; r < rowCount; r++)
        {
            bool evenRow = r % 2 == 0;
            bool lastRow = r == rowCount - 1;
            bool reversed = false;
            bool shiftedStart = false;
            // Rows alternate direction only when segmentWidth is a multiple of 4; otherwise every
            // row runs left to right.
            if (segmentWidth % 4 == 0)
            {
                reversed = !evenRow;
            }
            // A partial last row always runs left to right; one that would run right to left
            // starts one module later with a light-light-dark start.
            if (lastRow && partialLastRow)
            {
                shiftedStart = reversed;
                reversed = false;
            }

            int[] current = modules[r * 4];
            // The start guard is light then dark on even rows and dark then light on odd rows.
            current[0] = evenRow ? lightModule : darkModule;
            current[1] = evenRow ? darkModule : lightModule;
            int pos = 2;
            if (shiftedStart)
            {
                current[0] = lightModule;
                current[1] = lightModule;
                current[2] = darkModule;
                pos++;
            }

            for (int element = 0; element < dataElements; element++)
            {
                // Widths are numbered continuously across rows; indexes past the end are skipped,
                // which leaves a partial last row short.
                int widthIndex = r * dataElements + element;
                if (widthIndex >= widths.Length)
                {
                    continue;
                }
                for (int m = 0; m < widths[widthIndex]; m++)
                {
                    int col = reversed ? rowWidth - 1 - pos : pos;
                    pos++;
                    // Even elements of the symbol give light modules and odd ones dark, since
                    // light is 0 and dark is 1.
                    current[col] = widthIndex % 2;
                    if (!lastRow)
                    {
                        // The separator row below this data row (r * 4 + 1) and the one above it
                        // (r * 4 - 1) take the inverse of the data module.
                        modules[r * 4 + 1][col] = current[col] == lightModule ? darkModule : lightModule;
                    }
                    if (r != 0)
                    {
                        modules[r * 4 - 1][col] = current[col] == lightModule ? darkModule : lightModule;
                    }
                    // At element offsets 8, 10 and 32 within each 42-element stretch, the
                    // separator module instead inverts its neighbour in reading direction.
                    int offset = widthIndex % 42;
                    if (offset == 8 || offset == 10 || offset == 32)
                    {
                        int neighbour = reversed ? col + 1 : col - 1;
                        if (!lastRow)
                        {
                            modules[r * 4 + 1][col] = modules[r * 4 + 1][neighbour] == lightModule ? darkModule : lightModule;
                        }
                        if (r != 0)
                        {
                            modules[r * 4 - 1][col] = modules[r * 4 - 1][neighbour] == lightModule ? darkModule : lightModule;
                        }
                    }
                }
            }

            // The right guard inverts the element beside it, then repeats it.
            int beside = current[pos - 1];
            current[pos++] = beside == lightModule ? darkModule : lightModule;
            current[pos] = beside;
            // Columns after the last row's guard are marked unused, which the separator pass below
            // checks.
            if (lastRow)
            {
                for (int col = pos + 1; col < rowWidth; col++)
                {
                    current[col] = unusedModule;
                }
            }
            // Data rows are filled without setting a module height, unlike the separator rows.
            fillBars(matrix[r * 4], 0, current, false);
        }

        for (int r = 0; r < rowCount - 1; r++)
        {
            for (int col = 0; col < rowWidth; col++)
            {
                // The first and last four columns of every separator row are light.
                if (col < 4 || col >= rowWidth - 4)
                {
                    modules[r * 4 + 1][col] = lightModule;
                    modules[r * 4 + 2][col] = lightModule;
                    modules[r * 4 + 3][col] = lightModule;
                }
                else
                {
                    // The middle separator row alternates by column, light on even columns and
                    // dark on odd ones.
                    modules[r * 4 + 2][col] = col % 2 == 0 ? lightModule : darkModule;
                    // Where the next data row is unused, the four modules ending at this column in
                    // the separator row just above it are set light; col is at least 4 here, so
                    // col - 3 stays in range.
                    if (modules[r * 4 + 4][col] == unusedModule)
                    {
                        for (int back = 0; back < 4; back++)
                        {
                            modules[r * 4 + 3][col - back] = lightModule;
                        }
                    }
                }
            }
            fillBars(matrix[r * 4 + 1], 0, modules[r * 4 + 1], true);
            fillBars(matrix[r * 4 + 2], 0, modules[r * 4 + 2], true);
            fillBars(matrix[r * 4 + 3], 0, modules[r * 4 + 3], true);
        }
        return matrix;
    }


    public override BarElement[][] encodeCodewordsToBarMatrix(int[] codewordSeq)
    {
        return null;
    }


    /// <summary>
    /// Counts 8 elements per segment, 5 per segment pair and 2 guard elements at each end.
    /// </summary>
    private int getRowElementCount(int segments)
    {
        int pairs = segments / 2;
        return segments * 8 + pairs * 5 + 2 + 2;
    }


    /// <summary>
    /// Writes one element per module, a bar for dark and a space for light or unused, and returns
    /// the index after the last one written.
    /// </summary>
    private int fillBars(BarElement[] bars, int start, int[] rowModules, bool fullHeight)
    {
        int index = start;
        for (int m = 0; m < rowModules.Length; m++)
        {
            if (rowModules[m] == darkModule)
            {
                bars[index].setType(BarElement.TYPE_BAR);
            }
            else
            {
                bars[index].setType(BarElement.TYPE_SPACE);
            }
            bars[index].setModuleWidth(1f);
            if (fullHeight)
            {
                bars[index].setModuleHeight(1f);
            }
            bars[index].setInterval(false);
            index++;
        }
        return index;
    }


    /// <summary>
    /// appendCheckSum returns its input unchanged, so the text is the same with or without a
    /// checksum.
    /// </summary>
    public override HumanReadableText[] convertToHRI(int[] msgSeqVal, bool hasChecksum)
    {
        HumanReadableText[] texts = new HumanReadableText[1];
        texts[0] = new HumanReadableText();
        if (hasChecksum && showCheckSumInText)
        {
            msgSeqVal = appendCheckSum(msgSeqVal);
        }
        texts[0].textStr = CodewordConverter.convertToString(msgSeqVal);
        texts[0].distanceY = textDistance;
        return texts;
    }


    public int getSegmentWidth()
    {
        return segmentWidth;
    }


    public void setSegmentWidth(int segmentWidth)
    {
        if (segmentWidth < 2 || segmentWidth > 20)
        {
            return;
        }
        if (segmentWidth % 2 != 0)
        {
            return;
        }
        this.segmentWidth = segmentWidth;
    }


    private static int patternWidthA = 17;


    private static int patternWidthB = 15;


    private static int segmentPairWidth = 49;


    private static int guardBarWidth = 1;


    private static int guardSpaceWidth = 1;


    private static int[] leftGuardPattern = new int[] { guardSpaceWidth, guardBarWidth };


    private static int[] rightGuardPattern = new int[] { guardSpaceWidth, guardBarWidth };


    private static int darkModule = 1;


    private static int lightModule = 0;


    private static int unusedModule = 2;
}
