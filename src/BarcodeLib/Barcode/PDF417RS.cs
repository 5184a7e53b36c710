/*
 * Turns Data (or BinaryData) into PDF417 rows and draws them, either on a Graphics or into an
 * image stream. Both drawBarcode overloads call encode first. encode runs the GS1 message parsing
 * and the PDF417 encoder, stores the rows of bar and space widths in a field and records
 * DrawnSize. BarcodeDrawing then gets the unrotated pixel size and calls paint back, which draws
 * from those stored rows, so paint depends on encode having run within the same call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Gs1Parsing;

namespace BarcodeLib.Barcode
{
    /// <summary>
    /// Draws a PDF417 symbol, as the report items and the PDF417 control set it up. Data that
    /// can't be drawn raises an ArgumentException whose message says why.
    /// </summary>
    public class PDF417RS
    {
        /// <summary>
        /// Each instance copies these statics when it is constructed, so changing one affects only
        /// instances created afterwards.
        /// </summary>
        public static string DefaultData = "PDF417";
        public static bool DefaultProcessTilde = false;
        public static PDF417Encoding DefaultEncoding = PDF417Encoding.Text;
        public static PDF417ErrorCorrectionLevel DefaultECL = PDF417ErrorCorrectionLevel.Level2;
        public static int DefaultRows = 0;
        public static int DefaultColumns = 5;
        public static bool DefaultCompact = false;
        public static UnitOfMeasure DefaultUOM = UnitOfMeasure.PIXEL;
        public static float DefaultBarWidth = 1f;
        public static float DefaultBarRatio = 3f;
        public static float DefaultLeftMargin = 10f;
        public static float DefaultRightMargin = 10f;
        public static float DefaultTopMargin = 10f;
        public static float DefaultBottomMargin = 10f;
        public static int DefaultResolution = 96;
        public static RotateOrientation DefaultRotate = RotateOrientation.BottomFacingDown;

        public string Data { get; set; } = DefaultData;
        public bool ProcessTilde { get; set; } = DefaultProcessTilde;
        public PDF417Encoding Encoding { get; set; } = DefaultEncoding;
        public PDF417ErrorCorrectionLevel ECL { get; set; } = DefaultECL;
        public int Rows { get; set; } = DefaultRows;
        public int Columns { get; set; } = DefaultColumns;
        public bool Compact { get; set; } = DefaultCompact;
        public UnitOfMeasure UOM { get; set; } = DefaultUOM;
        public float BarWidth { get; set; } = DefaultBarWidth;
        public float BarRatio { get; set; } = DefaultBarRatio;
        public float LeftMargin { get; set; } = DefaultLeftMargin;
        public float RightMargin { get; set; } = DefaultRightMargin;
        public float TopMargin { get; set; } = DefaultTopMargin;
        public float BottomMargin { get; set; } = DefaultBottomMargin;
        public int Resolution { get; set; } = DefaultResolution;
        public RotateOrientation Rotate { get; set; } = DefaultRotate;
        public bool ResizeImage { get; set; } = LinearRS.DefaultResizeImage;
        public float ImageWidth { get; set; } = LinearRS.DefaultImageWidth;
        public float ImageHeight { get; set; } = LinearRS.DefaultImageHeight;
        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;

        /// <summary>
        /// When it holds bytes, encoded instead of Data.
        /// </summary>
        internal byte[] BinaryData { get; set; }

        /// <summary>
        /// The size of the last drawing, turned as drawn, in UOM.
        /// </summary>
        internal SizeF DrawnSize { get; private set; }

        /// <summary>
        /// Set by encode and read by paint. Each int[] is one symbol row of alternating bar and
        /// space widths in modules, starting with a bar.
        /// </summary>
        private List<int[]> rows;

        public void drawBarcode(Graphics g)
        {
            // encode() runs as an argument, before BarcodeDrawing.Paint, so rows is filled by the
            // time paint is called back.
            BarcodeDrawing.Paint(g, encode(), Rotate, paint);
        }

        public void drawBarcode(Stream stream)
        {
            BarcodeDrawing.Save(stream, encode(), Rotate, ResizeImage, ImageWidth, ImageHeight, UOM, Resolution, ImageFormat, paint);
        }

        /// <summary>
        /// One module's width in pixels, recomputed from BarWidth, UOM and Resolution on each read.
        /// </summary>
        private float X { get { return BarcodeDrawing.ModulePixels(BarWidth, UOM, Resolution); } }

        /// <summary>
        /// The rows, and the size in pixels with the margins.
        /// </summary>
        private SizeF encode()
        {
            Gs1Message message = new Gs1Message();
            message.getFeatureSupport().setTilde(ProcessTilde);
            int[] values = BarcodeUtils.messageValues(message, Data, BinaryData);
            global::Barcode.Common.ControlItemList items = message.getCtrlFuncMgr();
            BarcodeUtils.refuseBeyondBytes(values, "PDF417");
            global::Pdf417.Pdf417Encoder encoder = new global::Pdf417.Pdf417Encoder();
            // The enums are passed by position: Binary, Text and Numeric are 0, 1 and 2, and
            // Level0 to Level8 are 0 to 8.
            encoder.mode = (int)Encoding;
            encoder.ecLevel = (int)ECL;
            encoder.rows = Rows;
            encoder.columns = Columns;
            encoder.compact = Compact;
            rows = encoder.encode(values, items);
            float ppu = BarcodeDrawing.PixelsPerUnit(UOM, Resolution);
            int modules = 0;
            // The width comes from the first row alone, so every row is taken to have the same
            // number of modules.
            foreach (int w in rows[0])
            {
                modules += w;
            }
            // Bars span modules times X, each row is BarRatio times X high, and the margins in UOM
            // are turned into pixels. For example, with X and ppu both 1, a first row summing to
            // 120 modules, 10 rows and a ratio of 3, the size is 120 + 20 = 140 by 30 + 20 = 50
            // pixels.
            SizeF size = new SizeF(modules * X + (LeftMargin + RightMargin) * ppu, rows.Count * BarRatio * X + (TopMargin + BottomMargin) * ppu);
            SizeF turned = BarcodeDrawing.RotatedSize(size, Rotate);
            // With ResizeImage the requested image size is reported as it is; otherwise the
            // rotated pixel size is converted back into UOM. The returned size stays unrotated,
            // with Rotate passed alongside to BarcodeDrawing.
            DrawnSize = ResizeImage ? new SizeF(ImageWidth, ImageHeight) : new SizeF(turned.Width / ppu, turned.Height / ppu);
            return size;
        }

        private void paint(Graphics g)
        {
            float ppu = BarcodeDrawing.PixelsPerUnit(UOM, Resolution);
            float x = X, height = BarRatio * X, y = TopMargin * ppu;
            foreach (int[] row in rows)
            {
                float cx = LeftMargin * ppu;
                for (int i = 0; i < row.Length; i++)
                {
                    // Even indices are bars and are filled; odd indices are spaces and only move
                    // cx. For example, a row {2, 1, 3} gives a 2X bar at the left margin, a gap of
                    // X, then a 3X bar.
                    if (i % 2 == 0)
                    {
                        g.FillRectangle(Brushes.Black, cx, y, row[i] * x, height);
                    }
                    cx += row[i] * x;
                }
                y += height;
            }
        }
    }
}
