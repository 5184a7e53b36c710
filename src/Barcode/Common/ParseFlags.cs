/*
 * Holds four mutable settings: a tilde switch, whether FNC1 is in the first or second position,
 * and a supplementary length. The two FNC1 flags are independent, and no setter checks or clears
 * another.
 */
namespace Barcode.Common
{
    class ParseFlags
    {
        private bool tilde;

        private bool fnc1In1stPos;

        private bool fnc1In2ndPos;

        private int supplementaryLen;

        public ParseFlags()
        {
            tilde = false;

            fnc1In1stPos = false;

            fnc1In2ndPos = false;

            supplementaryLen = 0;
        }

        public bool IsTilde()
        {
            return tilde;
        }

        public void setTilde(bool tilde)
        {
            this.tilde = tilde;
        }

        public bool isFNC1In1stPos()
        {
            return fnc1In1stPos;
        }

        public void setFNC1In1stPos(bool fnc1In1stPos)
        {
            this.fnc1In1stPos = fnc1In1stPos;
        }

        public bool isFNC1In2ndPos()
        {
            return fnc1In2ndPos;
        }

        public void setFNC1In2ndPos(bool fnc1In2ndPos)
        {
            this.fnc1In2ndPos = fnc1In2ndPos;
        }

        /// <summary>
        /// Derived from the length alone, so a length of zero or a negative length both read as no
        /// supplement, and there is no separate flag to keep in step.
        /// </summary>
        public bool isSupplementary()
        {
            return supplementaryLen > 0;
        }

        public int getSupplementaryLen()
        {
            return supplementaryLen;
        }

        public void setSupplementaryLen(int supplementaryLen)
        {
            this.supplementaryLen = supplementaryLen;
        }
    }
}
