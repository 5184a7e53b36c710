/*
 * A Windows Forms control that shows a linear barcode by forwarding a subset of LinearRS settings
 * and drawing it on every paint. A paint that fails with an ArgumentException draws the message in
 * red instead of the barcode. SaveAsImage writes the same barcode to a stream. After each
 * successful draw, Width and Height receive the drawn size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace BarcodeLib.Barcode.Linear
{
    /// <summary>
    /// A control that paints a linear barcode through LinearRS; data that can't be drawn shows its
    /// message instead. Width and Height give the drawn barcode's size in UOM.
    /// </summary>
    public class LinearWinForm : UserControl
    {
        /// <summary>
        /// All barcode state lives here. Settings without a property below, such as rotation,
        /// margins other than left and top, or bearer bars, keep their LinearRS defaults.
        /// </summary>
        private LinearRS linear = new LinearRS();

        public BarcodeType Type { get { return linear.Type; } set { linear.Type = value; } }
        public string Data { get { return linear.Data; } set { linear.Data = value; } }
        public string SData { get { return linear.SData; } set { linear.SData = value; } }
        public bool AddCheckSum { get { return linear.AddCheckSum; } set { linear.AddCheckSum = value; } }
        public bool ShowText { get { return linear.ShowText; } set { linear.ShowText = value; } }
        public UnitOfMeasure UOM { get { return linear.UOM; } set { linear.UOM = value; } }
        public float BarWidth { get { return linear.BarWidth; } set { linear.BarWidth = value; } }
        public float BarHeight { get { return linear.BarHeight; } set { linear.BarHeight = value; } }
        public float LeftMargin { get { return linear.LeftMargin; } set { linear.LeftMargin = value; } }
        public float TopMargin { get { return linear.TopMargin; } set { linear.TopMargin = value; } }
        public int Resolution { get { return linear.Resolution; } set { linear.Resolution = value; } }
        public ImageFormat ImageFormat { get { return linear.ImageFormat; } set { linear.ImageFormat = value; } }

        /// <summary>
        /// These hide the base Width and Height, so they do not resize the control. They only
        /// report the last drawn size, in UOM.
        /// </summary>
        public new float Width { get; set; }
        public new float Height { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                // Encoding happens inside drawBarcode, so invalid data throws before painting, and
                // Width and Height keep their earlier values.
                linear.drawBarcode(e.Graphics);
                Width = linear.DrawnSize.Width;
                Height = linear.DrawnSize.Height;
            }
            catch (ArgumentException ex)
            {
                // Other exception types are not caught and propagate out of OnPaint.
                e.Graphics.DrawString(ex.Message, Font, Brushes.Red, 0, 0);
            }
        }

        /// <summary>
        /// Re-encodes from the current settings. Exceptions, including ArgumentException, reach the
        /// caller.
        /// </summary>
        public void SaveAsImage(Stream stream)
        {
            linear.drawBarcode(stream);
            Width = linear.DrawnSize.Width;
            Height = linear.DrawnSize.Height;
        }
    }
}
