/*
 * Shows a QR Code symbol in a Windows Forms control, holding its own settings rather than wrapping
 * an engine object. encode parses the data as a GS1 message, rewrites characters beyond Latin-1 as
 * Shift JIS codes, runs the QR encoder, keeps the module matrix in a field and sets Width and
 * Height. paint then draws that matrix. OnPaint and SaveAsImage both call encode as the argument
 * to BarcodeDrawing, so the matrix is ready before paint is called back.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Gs1Parsing;

namespace BarcodeLib.Barcode.QRCode
{
    /// <summary>
    /// A control that paints a QR Code symbol, drawn as the other symbologies are (units, margins,
    /// saving); data that can't be drawn shows its message instead. Width and Height give the
    /// drawn symbol's size in UOM.
    /// </summary>
    public class QRCodeWinForm : UserControl
    {
        public string Data { get; set; } = "QRCode";
        public byte[] BinaryData { get; set; }
        public QRCodeEncoding Encoding { get; set; } = QRCodeEncoding.Auto;
        public QRCodeVersion Version { get; set; } = QRCodeVersion.Auto;
        public ErrorCorrectionLevel ECL { get; set; } = ErrorCorrectionLevel.L;
        public bool EnableStructuredAppend { get; set; }
        public int StructuredAppendCount { get; set; }
        public int StructuredAppendIndex { get; set; } = 1;
        public QRCodeFNC1Mode FNC1Mode { get; set; } = QRCodeFNC1Mode.None;
        public byte ApplicationIndicator { get; set; }
        public int ECI { get; set; } = -1;
        public bool ProcessTilde { get; set; }
        public UnitOfMeasure UOM { get; set; } = UnitOfMeasure.PIXEL;
        public float ModuleSize { get; set; } = 3f;
        public float LeftMargin { get; set; }
        public float RightMargin { get; set; }
        public float TopMargin { get; set; }
        public float BottomMargin { get; set; }
        public int Resolution { get; set; } = 96;
        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;

        public new float Width { get; set; }
        public new float Height { get; set; }

        /// <summary>
        /// The encoded symbol, read by paint and set only by encode.
        /// </summary>
        private bool[][] modules;

        private float X { get { return BarcodeDrawing.ModulePixels(ModuleSize, UOM, Resolution); } }

        /// <summary>
        /// The data values (Shift JIS codes for characters beyond Latin-1), the symbol, and its
        /// size in pixels with the margins.
        /// </summary>
        private SizeF encode()
        {
            Gs1Message message = new Gs1Message();
            message.getFeatureSupport().setTilde(ProcessTilde);
            // The bracketed-AI check applies only to text data; BinaryData with bytes in it skips
            // it. A null Data is checked as an empty string.
            if (FNC1Mode == QRCodeFNC1Mode.UCCEAN && (BinaryData == null || BinaryData.Length == 0))
            {
                message.getFeatureSupport().setFNC1In1stPos(true);
                if (!message.IsValidMessage(Data ?? ""))
                {
                    throw new ArgumentException("UCC/EAN data must start with an AI in brackets, such as \"(01)\".");
                }
            }
            int[] values = BarcodeUtils.messageValues(message, Data, BinaryData);
            global::Barcode.Common.ControlItemList items = message.getCtrlFuncMgr();
            System.Text.Encoding shiftJis = System.Text.Encoding.GetEncoding("shift_jis");
            for (int i = 0; i < values.Length; i++)
            {
                // Only values 256 to 65535 are looked up. A character whose Shift JIS form is the
                // two bytes 0x88, 0x9F becomes 0x889F, and one that gives a single byte keeps its
                // original value.
                if (values[i] > 255 && values[i] < 65536)
                {
                    byte[] bytes = shiftJis.GetBytes(new char[] { (char)values[i] });
                    values[i] = bytes.Length == 2 ? bytes[0] << 8 | bytes[1] : values[i];
                }
            }
            global::Barcode.QR.QREncoder encoder = new global::Barcode.QR.QREncoder();
            // Enums go by position: Auto is mode 0 and version 0, L to H are 0 to 3, and None,
            // UCCEAN and AIM are 0 to 2. ECI is passed as set, -1 by default.
            encoder.mode = (int)Encoding;
            encoder.version = (int)Version;
            encoder.ecLevel = (int)ECL;
            encoder.eci = ECI;
            encoder.fnc1 = (int)FNC1Mode;
            encoder.applicationIndicator = ApplicationIndicator;
            encoder.structuredAppend = EnableStructuredAppend;
            encoder.structuredAppendCount = StructuredAppendCount;
            encoder.structuredAppendIndex = StructuredAppendIndex;
            modules = encoder.encode(values, items);
            float ppu = BarcodeDrawing.PixelsPerUnit(UOM, Resolution);
            // The matrix's row count serves for both sides. For example, a 21-row matrix with X of
            // 3 and zero margins is 63 by 63 pixels.
            SizeF size = new SizeF(modules.Length * X + (LeftMargin + RightMargin) * ppu, modules.Length * X + (TopMargin + BottomMargin) * ppu);
            // Width and Height are set here, before drawing, and the symbol is drawn without
            // rotation, so pixels over ppu give the size in UOM.
            Width = size.Width / ppu;
            Height = size.Height / ppu;
            return size;
        }

        private void paint(Graphics g)
        {
            float ppu = BarcodeDrawing.PixelsPerUnit(UOM, Resolution);
            BarcodeDrawing.PaintModules(g, modules, X, LeftMargin * ppu, TopMargin * ppu);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                BarcodeDrawing.Paint(e.Graphics, encode(), RotateOrientation.BottomFacingDown, paint);
            }
            catch (ArgumentException ex)
            {
                // Covers the bracketed-AI error thrown by encode as well as any other
                // ArgumentException from encoding or drawing.
                e.Graphics.DrawString(ex.Message, Font, Brushes.Red, 0, 0);
            }
        }

        public void SaveAsImage(Stream stream)
        {
            // No resizing and no rotation; an ArgumentException reaches the caller.
            BarcodeDrawing.Save(stream, encode(), RotateOrientation.BottomFacingDown, false, 0, 0, UOM, Resolution, ImageFormat, paint);
        }
    }
}
