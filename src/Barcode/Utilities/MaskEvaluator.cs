/*
 * Builds a square module matrix for a symbol version under one of four mask patterns and picks the
 * pattern whose last row and column score best. Callers set size and codeword first. Each build
 * then fetches the byte position matrix, places the codeword bits, computes the mask and combines
 * the two, and each step reads the fields the previous step wrote. evaluate runs that chain for
 * masks 0 to 3, and getModuleMatrix runs it once for a chosen mask, so the fields always hold the
 * last mask built.
 */
namespace Barcode.Utilities
{ 
    class MaskEvaluator
    {
        private int mode;

        private int size;

        private int[] codeword;

        private bool[][] maskBits;

        /// <summary>
        /// Cell codes read by every build step: below 2 the code itself is copied as the module, 10
        /// or more names a codeword and a bit, and 2 to 9 always ends as a light module.
        /// </summary>
        private int[][] posMatrix;

        private int[][] modMatrixP;

        /// <summary>
        /// Final modules after masking. getModuleMatrix returns this array, and each build
        /// allocates a new one, so an earlier result is not changed by a later build.
        /// </summary>
        private int[][] modMatrixM;

        /// <summary>
        /// Each value as 8 bits, most significant first, then 0 bits up to bitLength: one byte a
        /// bit, 1 for set; null when the values need more than bitLength bits.
        /// </summary>
        public static byte[] convertDataToBitStr(int[] data, int bitLength)
        {
            if (data == null || data.Length * 8 > bitLength)
            {
                return null;
            }
            byte[] bits = new byte[bitLength];
            for (int i = 0; i < data.Length * 8; i++)
            {
                // Shift binds tighter than &, so this takes bit 7 - i % 8 of the value; for
                // example i = 9 reads bit 6 of data[1]. Bits above the lowest 8 are ignored.
                bits[i] = (byte)(data[i / 8] >> (7 - i % 8) & 1);
            }
            return bits;
        }

        public MaskEvaluator()
        {
            mode = -1;

            size = 0;

            codeword = null;
            maskBits = null;

            posMatrix = null;
            modMatrixP = null;
            modMatrixM = null;
        }

        /// <summary>
        /// Builds and scores the symbol once per mask 0 to 3 and returns the mask of the highest
        /// score (the more dark modules along both free edges, the better); -1 means no score has
        /// been recorded yet.
        /// </summary>
        public int evaluate(int ver)
        {
            int bestMode = 0;
            long bestScore = -1;

            for (int i = 0; i < 4; i++)
            {
                mode = i;
                // Each pass overwrites mode, posMatrix and the matrices, so after the loop they
                // hold mask 3, not the winner.
                posMatrix = BytePosMatrixBuilder.GetBytePosMatrix(ver, mode, VersionData.versions[ver]);
                createInvertData(ver);
                mask();
                geneFinalMatrix();
                long score = evaluateMatrix();
                // The bestScore == -1 test lets mask 0 set the first score. On a tie the earlier
                // mask is kept.
                if (score > bestScore || bestScore == -1)
                {
                    bestMode = i;
                    bestScore = score;
                }
            }

            return bestMode;
        }

        /// <summary>
        /// Rebuilds the whole chain for the given mask. size and codeword must be set first, and
        /// posMatrix must be at least size by size.
        /// </summary>
        public int[][] getModuleMatrix(int modeType, int ver)
        {
            mode = modeType;
            posMatrix = BytePosMatrixBuilder.GetBytePosMatrix(ver, mode, VersionData.versions[ver]);
            createInvertData(ver);
            mask();
            geneFinalMatrix();

            return modMatrixM;
        }


        private void mask()
        {
            maskBits = new bool[size][];
            for (int r = 0; r < size; r++)
            {
                maskBits[r] = new bool[size];
                for (int c = 0; c < size; c++)
                {
                    // Only cells coded 2 or more get a pattern bit, so cells coded below 2 are
                    // never masked.
                    if (posMatrix[r][c] < 2)
                    {
                        maskBits[r][c] = false;
                    }
                    else
                    {
                        if (mode == 0)
                        {
                            maskBits[r][c] = (r % 2 == 0);
                        }
                        else if (mode == 1)
                        {
                            // Blocks of 2 rows by 3 columns in a checkerboard; for example r = 2,
                            // c = 3 gives (1 + 1) % 2 = 0, so that cell is masked.
                            maskBits[r][c] = ((r / 2 + c / 3) % 2 == 0);
                        }
                        else if (mode == 2)
                        {
                            maskBits[r][c] = (((r * c % 2) + (r * c % 3)) % 2 == 0);
                        }
                        else if (mode == 3)
                        {
                            maskBits[r][c] = (((r * c % 3) + ((r + c) % 2)) % 2 == 0);
                        }
                    }
                }
            }
        }

        private void createInvertData(int ver)
        {
            modMatrixP = new int[size][];
            for (int r = 0; r < size; r++)
            {
                modMatrixP[r] = new int[size];
                for (int c = 0; c < size; c++)
                {
                    if (posMatrix[r][c] < 2)
                    {
                        modMatrixP[r][c] = (posMatrix[r][c] % 10);
                    }
                    else
                    {
                        if (posMatrix[r][c] >= 10)
                        {
                            int pVal = posMatrix[r][c];
                            // The code packs codeword index + 1 in the tens and a bit number 1 to
                            // 8 in the units; for example 37 reads bit 6 of codeword[2].
                            int i = pVal / 10 - 1;
                            int j = pVal % 10;

                            int bit = codeword[i] >> (j - 1) & 1;

                            modMatrixP[r][c] = (bit == 1) ? 1 : 0;
                        }
                        else
                        {
                            modMatrixP[r][c] = 0;
                        }
                    }

                }
            }
        }

        private void geneFinalMatrix()
        {
            modMatrixM = new int[size][];
            for (int r = 0; r < size; r++)
            {
                modMatrixM[r] = new int[size];
                for (int c = 0; c < size; c++)
                {
                    // Inverts a data bit only where its cell is coded 10 or more and the mask bit
                    // is set; every other cell keeps its unmasked value.
                    modMatrixM[r][c] = posMatrix[r][c] < 2 ? this.modMatrixP[r][c] : (posMatrix[r][c] >= 10 ? (maskBits[r][c] ? (this.modMatrixP[r][c] == 1 ? 0 : 1) : this.modMatrixP[r][c]) : this.modMatrixP[r][c]);
                }
            }
        }

        private long evaluateMatrix()
        {
            long score;

            int n = modMatrixM.Length;

            // count color bar width at the right and bottom line
            int yLine = 0;
            int xLine = 0;
            // Starts at 1, so the first cell of the last column and the first cell of the last row
            // are left out.
            for (int i = 1; i < n; i++)
            {
                if (modMatrixM[i][n - 1] > 0)
                {
                    yLine++;
                }
                if (modMatrixM[n - 1][i] > 0)
                {
                    xLine++;
                }
            }

            // score
            if (yLine <= xLine)
            {
                score = yLine * 16 + xLine;
            }
            else
            {
                score = xLine * 16 + yLine;
            }
            return score;
        }


        /// <summary>
        /// After evaluate alone this is 3, the last mask tried, not the best mask it returned.
        /// </summary>
        public int getMode()
        {
            return mode;
        }

        /**
         * @param mode The mode to set
         */
        public void setMode(int mode)
        {
            this.mode = mode;
        }

        /**
         * @return Returns the size.
         */
        public int getSize()
        {
            return size;
        }

        /**
         * @param size the size to set
         */
        public void setSize(int size)
        {
            this.size = size;
        }

        /**
         * @return Returns the codeword.
         */
        public int[] getCodeword()
        {
            return codeword;
        }

        /**
         * @param codeword The codeword to set
         */
        public void setCodeword(int[] codeword)
        {
            this.codeword = codeword;
        }

        /**
         * @return Returns the posMatrix.
         */
        public int[][] getPosMatrix()
        {
            return posMatrix;
        }

        /**
         * @param posMatrix The posMatrix to set.
         */
        public void setPosMatrix(int[][] posMatrix)
        {
            // Each build replaces posMatrix from BytePosMatrixBuilder, so a value set here lasts
            // only until evaluate or getModuleMatrix runs.
            this.posMatrix = posMatrix;
        }
    }
}
