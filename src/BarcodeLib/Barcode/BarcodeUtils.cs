using System.Drawing.Imaging;

namespace BarcodeLib.Barcode
{
    /// <summary>
    /// Turns the demo's and the report items' option texts into settings.
    /// </summary>
    public class BarcodeUtils
    {
        /// <summary>
        /// "GIF", "BMP", "JPEG" (or "JPG"), "PNG", "TIFF"; anything else gives the fallback.
        /// </summary>
        public static ImageFormat convertString2ImageFormat(string text, ImageFormat fallback)
        {
            switch ((text ?? "").Trim().ToUpperInvariant())
            {
                case "GIF": return ImageFormat.Gif;
                case "BMP": return ImageFormat.Bmp;
                case "JPEG":
                case "JPG": return ImageFormat.Jpeg;
                case "PNG": return ImageFormat.Png;
                case "TIFF": return ImageFormat.Tiff;
                default: return fallback;
            }
        }

        /// <summary>
        /// "Binary", "Text" or "Numeric", case ignored; anything else gives Text.
        /// </summary>
        public static PDF417Encoding convertString2PDF417Mode(string text)
        {
            PDF417Encoding mode;
            return System.Enum.TryParse((text ?? "").Trim(), true, out mode) ? mode : PDF417Encoding.Text;
        }

        /// <summary>
        /// "ASCII", "C40", "Text", "X12" or "Base256", case ignored; anything else gives ASCII.
        /// </summary>
        public static DataMatrixEncoding convertString2DataMatrixEncoding(string text)
        {
            DataMatrixEncoding encoding;
            return System.Enum.TryParse((text ?? "").Trim(), true, out encoding) ? encoding : DataMatrixEncoding.ASCII;
        }

        /// <summary>
        /// "Auto", "AlphaNumeric", "Byte", "Numeric" or "Kanji", case ignored; anything else gives Auto.
        /// </summary>
        public static QRCode.QRCodeEncoding convertString2QRCodeEncoding(string text)
        {
            QRCode.QRCodeEncoding encoding;
            return System.Enum.TryParse((text ?? "").Trim(), true, out encoding) ? encoding : QRCode.QRCodeEncoding.Auto;
        }
    
        /// <summary>
        /// The values to encode: BinaryData's bytes when it holds any, else Data through the message
        /// (tilde escapes and their control items, as the message's settings ask).
        /// </summary>
        internal static int[] messageValues(Gs1Parsing.Gs1Message message, string data, byte[] binaryData)
        {
            if (binaryData != null && binaryData.Length > 0)
            {
                return System.Array.ConvertAll(binaryData, b => (int)b);
            }
            if (string.IsNullOrEmpty(data))
            {
                throw new System.ArgumentException("Barcode data cannot be empty.");
            }
            message.SetMessage(data, "", null);
            return Gs1Parsing.Gs1Message.filterFunctionCharacter(message.getMsgValSeq());
        }

        /// <summary>
        /// Refuses a value beyond a byte, naming the symbology.
        /// </summary>
        internal static void refuseBeyondBytes(int[] values, string symbology)
        {
            foreach (int value in values)
            {
                if (value > 255)
                {
                    throw new System.ArgumentException("Character '" + (char)value + "' can't be encoded in " + symbology + ".");
                }
            }
        }
    }
}
