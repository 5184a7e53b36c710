namespace BarcodeLib.Barcode
{
    /// <summary>
    /// Data Matrix sizes, rows by columns: Auto (the smallest square that fits), the 24 squares,
    /// then the 6 rectangles.
    /// </summary>
    public enum DataMatrixFormat
    {
        Auto,
        Format10X10,
        Format12X12,
        Format14X14,
        Format16X16,
        Format18X18,
        Format20X20,
        Format22X22,
        Format24X24,
        Format26X26,
        Format32X32,
        Format36X36,
        Format40X40,
        Format44X44,
        Format48X48,
        Format52X52,
        Format64X64,
        Format72X72,
        Format80X80,
        Format88X88,
        Format96X96,
        Format104X104,
        Format120X120,
        Format132X132,
        Format144X144,
        Format8X18,
        Format8X32,
        Format12X26,
        Format12X36,
        Format16X36,
        Format16X48
    }
}
