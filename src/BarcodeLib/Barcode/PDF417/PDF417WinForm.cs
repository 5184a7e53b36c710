/*
 * Shows a PDF417 symbol in a Windows Forms control by passing every setting to one PDF417RS
 * instance it owns, so the control keeps no barcode state of its own. Painting and SaveAsImage
 * both have that instance encode and draw, then copy its DrawnSize into Width and Height. If a
 * paint's data can't be encoded, the exception text is drawn in red instead of the symbol.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace BarcodeLib.Barcode.PDF417
{
    /// <summary>
    /// A control that paints a PDF417 symbol through PDF417RS; data that can't be drawn shows its
    /// message instead. Width and Height give the drawn symbol's size in UOM.
    /// </summary>
    public class PDF417WinForm : UserControl
    {
        /// <summary>
        /// Rotate, ResizeImage, ImageWidth and ImageHeight aren't forwarded, so the control draws
        /// with the PDF417RS defaults for them.
        /// </summary>
        private PDF417RS pdf417 = new PDF417RS();

        public string Data { get { return pdf417.Data; } set { pdf417.Data = value; } }
        public byte[] BinaryData { get { return pdf417.BinaryData; } set { pdf417.BinaryData = value; } }
        public PDF417Encoding Mode { get { return pdf417.Encoding; } set { pdf417.Encoding = value; } }
        public PDF417ErrorCorrectionLevel ECL { get { return pdf417.ECL; } set { pdf417.ECL = value; } }
        public bool Compact { get { return pdf417.Compact; } set { pdf417.Compact = value; } }
        public bool ProcessTilde { get { return pdf417.ProcessTilde; } set { pdf417.ProcessTilde = value; } }
        public UnitOfMeasure UOM { get { return pdf417.UOM; } set { pdf417.UOM = value; } }
        public float BarWidth { get { return pdf417.BarWidth; } set { pdf417.BarWidth = value; } }
        public float BarRatio { get { return pdf417.BarRatio; } set { pdf417.BarRatio = value; } }
        public int Rows { get { return pdf417.Rows; } set { pdf417.Rows = value; } }
        public int Columns { get { return pdf417.Columns; } set { pdf417.Columns = value; } }
        public float LeftMargin { get { return pdf417.LeftMargin; } set { pdf417.LeftMargin = value; } }
        public float RightMargin { get { return pdf417.RightMargin; } set { pdf417.RightMargin = value; } }
        public float TopMargin { get { return pdf417.TopMargin; } set { pdf417.TopMargin = value; } }
        public float BottomMargin { get { return pdf417.BottomMargin; } set { pdf417.BottomMargin = value; } }
        public int Resolution { get { return pdf417.Resolution; } set { pdf417.Resolution = value; } }
        public ImageFormat ImageFormat { get { return pdf417.ImageFormat; } set { pdf417.ImageFormat = value; } }

        /// <summary>
        /// These hide the control's int Width and Height only when the control is reached through
        /// its own type; code holding it as a Control or UserControl still gets the layout size.
        /// </summary>
        public new float Width { get; set; }
        public new float Height { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                pdf417.drawBarcode(e.Graphics);
                // These are set only after drawBarcode returns, so a failed draw leaves the sizes
                // from the last successful one.
                Width = pdf417.DrawnSize.Width;
                Height = pdf417.DrawnSize.Height;
            }
            catch (ArgumentException ex)
            {
                e.Graphics.DrawString(ex.Message, Font, Brushes.Red, 0, 0);
            }
        }

        public void SaveAsImage(Stream stream)
        {
            // Unlike painting, nothing is caught here: an ArgumentException for bad data goes to
            // the caller, and Width and Height stay unchanged.
            pdf417.drawBarcode(stream);
            Width = pdf417.DrawnSize.Width;
            Height = pdf417.DrawnSize.Height;
        }
    }
}
