/*
 * Lists the QR Code version choices that are handed to the encoder as a number.
 */
namespace BarcodeLib.Barcode.QRCode
{
    /// <summary>
    /// QR Code versions: Auto (the smallest that fits), then 1 to 40.
    /// </summary>
    public enum QRCodeVersion
    {
        /// <summary>
        /// Auto is 0 and V1 to V40 are 1 to 40, so (int)Version is the version number itself.
        /// </summary>
        Auto,
        V1,
        V2,
        V3,
        V4,
        V5,
        V6,
        V7,
        V8,
        V9,
        V10,
        V11,
        V12,
        V13,
        V14,
        V15,
        V16,
        V17,
        V18,
        V19,
        V20,
        V21,
        V22,
        V23,
        V24,
        V25,
        V26,
        V27,
        V28,
        V29,
        V30,
        V31,
        V32,
        V33,
        V34,
        V35,
        V36,
        V37,
        V38,
        V39,
        V40
    }
}
