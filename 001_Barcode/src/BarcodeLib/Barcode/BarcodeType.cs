namespace BarcodeLib.Barcode
{
    /// <summary>
    /// The linear symbologies LinearRS draws.
    /// </summary>
    public enum BarcodeType
    {
        CODABAR
    }
}
