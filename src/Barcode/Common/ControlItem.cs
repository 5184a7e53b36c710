namespace Barcode.Common
{
    /// <summary>
    /// One control found in the data: its type code, its value, and the index in the value
    /// sequence where it stands.
    /// </summary>
    class ControlItem
    {
        private int type;

        private int value;

        private int pos;

        public ControlItem( int type, int value, int pos )
        {
            this.type = type;
            this.value = value;
            this.pos = pos;
        }

        public int getType()
        {
            return type;
        }

        public int getValue()
        {
            return value;
        }

        public int getPos()
        {
            return pos;
        }
    }
}
