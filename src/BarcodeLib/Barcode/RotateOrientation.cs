/*
 * Lists four rotation choices, each named by which way the bottom faces.
 */
namespace BarcodeLib.Barcode
{
    public enum RotateOrientation
    {
        BottomFacingDown,
        BottomFacingRight,
        BottomFacingUp,
        BottomFacingLeft
    }
}
