namespace BarcodeLib.Barcode
{
    /// <summary>
    /// The PDF417 compaction the data is put in; what it can't carry goes into one that can.
    /// </summary>
    public enum PDF417Encoding
    {
        Binary,
        Text,
        Numeric
    }
}
