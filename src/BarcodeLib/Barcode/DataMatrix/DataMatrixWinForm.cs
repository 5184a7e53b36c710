/*
 * A Windows Forms control that shows a Data Matrix symbol by forwarding its settings to one
 * DataMatrixRS and drawing it on every paint. A paint that fails with an ArgumentException draws
 * the exception's message in red instead of the symbol. SaveAsImage writes the same symbol into a
 * stream. After each successful draw, the control copies the drawn size into its own Width and
 * Height.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace BarcodeLib.Barcode.DataMatrix
{
    /// <summary>
    /// A control that paints a Data Matrix symbol through DataMatrixRS; data that can't be drawn shows its
    /// message instead. Width and Height give the drawn symbol's size in UOM.
    /// </summary>
    public class DataMatrixWinForm : UserControl
    {
        /// <summary>
        /// Holds all symbol state; each property below reads or writes this instance, so the
        /// control keeps no copy of its own.
        /// </summary>
        private DataMatrixRS dataMatrix = new DataMatrixRS();

        public string Data { get { return dataMatrix.Data; } set { dataMatrix.Data = value; } }
        public byte[] BinaryData { get { return dataMatrix.BinaryData; } set { dataMatrix.BinaryData = value; } }
        public DataMatrixEncoding Encoding { get { return dataMatrix.Encoding; } set { dataMatrix.Encoding = value; } }
        public DataMatrixFormat Format { get { return dataMatrix.Format; } set { dataMatrix.Format = value; } }
        public float ModuleSize { get { return dataMatrix.ModuleSize; } set { dataMatrix.ModuleSize = value; } }
        public bool ProcessTilde { get { return dataMatrix.ProcessTilde; } set { dataMatrix.ProcessTilde = value; } }
        public UnitOfMeasure UOM { get { return dataMatrix.UOM; } set { dataMatrix.UOM = value; } }
        public float LeftMargin { get { return dataMatrix.LeftMargin; } set { dataMatrix.LeftMargin = value; } }
        public float RightMargin { get { return dataMatrix.RightMargin; } set { dataMatrix.RightMargin = value; } }
        public float TopMargin { get { return dataMatrix.TopMargin; } set { dataMatrix.TopMargin = value; } }
        public float BottomMargin { get { return dataMatrix.BottomMargin; } set { dataMatrix.BottomMargin = value; } }
        public int Resolution { get { return dataMatrix.Resolution; } set { dataMatrix.Resolution = value; } }
        public ImageFormat ImageFormat { get { return dataMatrix.ImageFormat; } set { dataMatrix.ImageFormat = value; } }

        /// <summary>
        /// These hide Control.Width and Control.Height, so setting them does not resize the
        /// control. Each successful draw overwrites them with DrawnSize, which is in UOM and not
        /// necessarily in pixels.
        /// </summary>
        public new float Width { get; set; }
        public new float Height { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                // drawBarcode encodes before painting, so bad data throws here before anything is
                // drawn, and Width and Height keep their earlier values.
                dataMatrix.drawBarcode(e.Graphics);
                Width = dataMatrix.DrawnSize.Width;
                Height = dataMatrix.DrawnSize.Height;
            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException is caught. Any other exception from encoding or drawing
                // leaves OnPaint.
                e.Graphics.DrawString(ex.Message, Font, Brushes.Red, 0, 0);
            }
        }

        /// <summary>
        /// Encodes afresh from the current settings, so the saved image matches what the next paint
        /// would show. Exceptions are not caught here and reach the caller.
        /// </summary>
        public void SaveAsImage(Stream stream)
        {
            dataMatrix.drawBarcode(stream);
            Width = dataMatrix.DrawnSize.Width;
            Height = dataMatrix.DrawnSize.Height;
        }
    }
}
