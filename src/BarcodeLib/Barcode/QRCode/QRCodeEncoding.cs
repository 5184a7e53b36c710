namespace BarcodeLib.Barcode.QRCode
{
    /// <summary>
    /// The QR Code mode the data is put in; Auto picks the smallest that carries it.
    /// </summary>
    public enum QRCodeEncoding
    {
        Auto,
        AlphaNumeric,
        Byte,
        Numeric,
        Kanji
    }
}
