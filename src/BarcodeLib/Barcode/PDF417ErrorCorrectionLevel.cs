namespace BarcodeLib.Barcode
{
    /// <summary>
    /// PDF417 error correction: level n adds 2^(n+1) codewords.
    /// </summary>
    public enum PDF417ErrorCorrectionLevel
    {
        Level0,
        Level1,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        Level7,
        Level8
    }
}
