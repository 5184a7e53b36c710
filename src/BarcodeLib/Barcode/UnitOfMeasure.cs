/*
 * Lists three measurement units: pixels, centimetres and inches.
 */
namespace BarcodeLib.Barcode
{
    public enum UnitOfMeasure
    {
        PIXEL,
        CM,
        INCH
    }
}
