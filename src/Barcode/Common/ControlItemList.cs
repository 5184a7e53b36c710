/*
 * Keeps an ordered list of ControlItem records, each built from a type, value and position, and
 * answers lookups by type. Items are appended in call order and every getter scans from the start,
 * so when several items match, the one added first is returned. Null means no match. reset empties
 * the list so it can be refilled.
 */
using System.Collections; 
using Gs1Parsing;

namespace Barcode.Common
{
    class ControlItemList
    {

        /// <summary>
        /// Untyped ArrayList that only addCtrlItem fills, so every element can be cast back to
        /// ControlItem.
        /// </summary>
        ArrayList codewordList;

        public ControlItemList()
        {
            codewordList = new ArrayList();
        }

        public void reset()
        {
            codewordList.Clear();
        }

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

        public ControlItem getECICtrlItem( int pos )
        {
            for ( int i = 0; i < codewordList.Count; i++ )
            {
                ControlItem item = (ControlItem) codewordList[i];
                // Unlike the other lookups, ECI items are also matched on pos, so an ECI item at a
                // different position is skipped.
                if ( item.getType() == Gs1Message.EciCode && item.getPos() == pos )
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
                // Any of the three FNC1 type codes matches, and the earliest such item is returned
                // whichever of the three it is.
                if ( item.getType() == Gs1Message.Fnc1PlusTwoCode || item.getType() == Gs1Message.Fnc1PlusOneCode || item.getType() == Gs1Message.Fnc1Code )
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
                if ( item.getType() == Gs1Message.MacroCode )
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
                if ( item.getType() == Gs1Message.FileIdCode )
                {
                    return item;
                }
            }
            return null;
        }
    }
}
