namespace BarcodeLib.Barcode
{
    /// <summary>
    /// The Data Matrix encodation the data is put in.
    /// </summary>
    public enum DataMatrixEncoding
    {
        ASCII,
        C40,
        Text,
        X12,
        Base256
    }
}
