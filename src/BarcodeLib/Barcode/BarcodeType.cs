/*
 * Lists the linear symbologies that LinearRS can encode. The declared order matters: LinearRS
 * treats the run from EAN8 through ISSN as the types that take an SData supplement.
 */
namespace BarcodeLib.Barcode
{
    /// <summary>
    /// The linear symbologies LinearRS draws.
    /// </summary>
    public enum BarcodeType
    {
        CODABAR,
        CODE93,
        CODE128,
        CODE128C,
        EAN128,
        CODE39,
        CODE2OF5,
        INTERLEAVED25,
        ITF14,
        IDENTCODE,
        POSTNET,
        PLANET,
        EAN8,
        EAN13,
        UPCA,
        UPCE,
        ISBN,
        ISSN,
        RSSLIMITED,
        RSS14STACKEDOMNI,
        RSSEXPANDEDSTACKED
    }
}
