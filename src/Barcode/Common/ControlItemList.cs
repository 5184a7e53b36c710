using System.Collections; 

namespace Barcode.Common
{
    /// <summary>
    /// Ordered list of control items. Every lookup scans in insertion order and returns the first
    /// match, or null when nothing matches.
    /// </summary>
    class ControlItemList
    {

        ArrayList codewordList;

        public ControlItemList()
        {
            codewordList = new ArrayList();
        }

        public void reset()
        {
            codewordList.Clear();
        }

        /// <summary>
        /// Duplicates are accepted. Because lookups stop at the first match, an item added later
        /// with the same type is never returned by the type-only lookups.
        /// </summary>
        public void addCtrlItem( int type, int value, int pos )
        {
            ControlItem item = new ControlItem( type, value, pos );
            codewordList.Add( item );
        }

        public ControlItem getCtrlItem( int codeVal )
        {
            for ( int i = 0; i < codewordList.Count; i++ )
            {
                ControlItem item = (ControlItem) codewordList[i];
                if ( item.getType() == codeVal )
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// This lookup also matches on position, so several items of this type can be told apart by
        /// pos.
        /// </summary>
        public ControlItem getECICtrlItem( int pos )
        {
            for ( int i = 0; i < codewordList.Count; i++ )
            {
                ControlItem item = (ControlItem) codewordList[i];
                if ( item.getType() == 2753024 && item.getPos() == pos )
                {
                    return item;
                }
            }
            return null;
        }

        public ControlItem getFNC1CtrlItem()
        {
            for ( int i = 0; i < codewordList.Count; i++ )
            {
                ControlItem item = (ControlItem) codewordList[i];
                // Any of the three type codes counts, and whichever of them was added first is
                // returned.
                if ( item.getType() == 2753538 || item.getType() == 2753537 || item.getType() == 2753536 )
                {
                    return item;
                }
            }
            return null;
        }

        public ControlItem getMacroCtrlItem()
        {
            for ( int i = 0; i < codewordList.Count; i++ )
            {
                ControlItem item = (ControlItem) codewordList[i];
                if ( item.getType() == 2756608 )
                {
                    return item;
                }
            }
            return null;
        }

        public ControlItem getFileIdCtrlItem()
        {
            for ( int i = 0; i < codewordList.Count; i++ )
            {
                ControlItem item = (ControlItem) codewordList[i];
                if ( item.getType() == 2756609 )
                {
                    return item;
                }
            }
            return null;
        }
    }
}
