namespace BarcodeLib.Barcode
{
    /// <summary>
    /// Bearer bars around an ITF-14 symbol: none, a frame, or bars above and below.
    /// </summary>
    public enum BearerBar
    {
        None,
        Frame,
        TopAndBottom
    }
}
