namespace BarcodeLib.Barcode
{
    /// <summary>
    /// Codabar start and stop characters.
    /// </summary>
    public enum CodabarStartStopChar
    {
        A,
        B,
        C,
        D
    }
}
