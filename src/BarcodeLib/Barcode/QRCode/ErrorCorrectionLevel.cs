namespace BarcodeLib.Barcode.QRCode
{
    /// <summary>
    /// QR Code error correction levels, about 7, 15, 25 and 30 percent.
    /// </summary>
    public enum ErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H
    }
}
