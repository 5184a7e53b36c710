namespace BarcodeLib.Barcode.QRCode
{
    /// <summary>
    /// FNC1 in QR Code: none, in first position (UCC/EAN, GS1 data with AIs in brackets), or in
    /// second position (AIM, with the application indicator).
    /// </summary>
    public enum QRCodeFNC1Mode
    {
        None,
        UCCEAN,
        AIM
    }
}
