/*
 * Encodes Data, or BinaryData when it holds bytes, into a Data Matrix module grid, then paints it
 * onto a Graphics or saves it as an image through BarcodeDrawing. Each draw first runs encode,
 * which builds the module grid, checks every value fits in a byte, computes the unrotated pixel
 * size and records DrawnSize. The paint callback then reads the stored grid, so it depends on
 * encode having run first in the same call. Both the margins and the module size are given in UOM
 * and turned into pixels with the resolution.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Gs1Parsing;

namespace BarcodeLib.Barcode
{
    /// <summary>
    /// Draws a Data Matrix symbol, as the report items and the Data Matrix control set it up. Data
    /// that can't be drawn raises an ArgumentException whose message says why.
    /// </summary>
    public class DataMatrixRS
    {
        /// <summary>
        /// Instances copy these static defaults when they are constructed. Changing a default later
        /// affects only instances created afterwards.
        /// </summary>
        public static string DefaultData = "DataMatrix";
        public static bool DefaultProcessTilde = false;
        public static DataMatrixEncoding DefaultEncoding = DataMatrixEncoding.ASCII;
        public static DataMatrixFormat DefaultFormat = DataMatrixFormat.Auto;
        public static UnitOfMeasure DefaultUOM = UnitOfMeasure.PIXEL;
        public static float DefaultModuleSize = 5f;
        public static float DefaultLeftMargin = 10f;
        public static float DefaultRightMargin = 10f;
        public static float DefaultTopMargin = 10f;
        public static float DefaultBottomMargin = 10f;
        public static int DefaultResolution = 96;
        public static RotateOrientation DefaultRotate = RotateOrientation.BottomFacingDown;

        public string Data { get; set; } = DefaultData;
        public bool ProcessTilde { get; set; } = DefaultProcessTilde;
        public DataMatrixEncoding Encoding { get; set; } = DefaultEncoding;
        public DataMatrixFormat Format { get; set; } = DefaultFormat;
        public UnitOfMeasure UOM { get; set; } = DefaultUOM;
        public float ModuleSize { get; set; } = DefaultModuleSize;
        public float LeftMargin { get; set; } = DefaultLeftMargin;
        public float RightMargin { get; set; } = DefaultRightMargin;
        public float TopMargin { get; set; } = DefaultTopMargin;
        public float BottomMargin { get; set; } = DefaultBottomMargin;
        public int Resolution { get; set; } = DefaultResolution;
        public RotateOrientation Rotate { get; set; } = DefaultRotate;
        /// <summary>
        /// The image resizing settings take their defaults from LinearRS, so the two drawers share
        /// them.
        /// </summary>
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
        /// Rows of dark/light modules written by encode and read by paint; it is null until the
        /// first draw.
        /// </summary>
        private bool[][] modules;

        public void drawBarcode(Graphics g)
        {
            // encode runs first and returns the unrotated size in pixels that Paint lays out.
            // Paint then calls back into paint to draw the modules.
            BarcodeDrawing.Paint(g, encode(), Rotate, paint);
        }

        public void drawBarcode(Stream stream)
        {
            BarcodeDrawing.Save(stream, encode(), Rotate, ResizeImage, ImageWidth, ImageHeight, UOM, Resolution, ImageFormat, paint);
        }

        /// <summary>
        /// Module size in pixels, derived from ModuleSize in UOM at Resolution.
        /// </summary>
        private float X { get { return BarcodeDrawing.ModulePixels(ModuleSize, UOM, Resolution); } }

        private SizeF encode()
        {
            Gs1Message message = new Gs1Message();
            message.getFeatureSupport().setTilde(ProcessTilde);
            // BinaryData wins over Data when it is non-empty; otherwise empty Data throws an
            // ArgumentException before anything is encoded.
            int[] values = BarcodeUtils.messageValues(message, Data, BinaryData);
            global::Barcode.Common.ControlItemList items = message.getCtrlFuncMgr();
            BarcodeUtils.refuseBeyondBytes(values, "Data Matrix");
            // An integer cast to DataMatrixFormat that names no member is refused here, before it
            // can reach the encoder as a size index.
            if (!Enum.IsDefined(typeof(DataMatrixFormat), Format))
            {
                throw new ArgumentException("Format " + (int)Format + " is not a Data Matrix size.");
            }
            global::Ecc200.DataMatrixEncoder encoder = new global::Ecc200.DataMatrixEncoder();
            encoder.encodation = (int)Encoding;
            // The encoder's size is the format's index shifted down by one. Auto (0) becomes -1,
            // Format10X10 becomes 0, and Format12X12 becomes 1.
            encoder.size = (int)Format - 1;
            modules = encoder.encode(values, items);
            float ppu = BarcodeDrawing.PixelsPerUnit(UOM, Resolution);
            // The width is the columns times X plus both side margins in pixels. For example, 10
            // columns at X = 5 with margins of 10 and 10 at one pixel per unit give 70 pixels.
            SizeF size = new SizeF(modules[0].Length * X + (LeftMargin + RightMargin) * ppu, modules.Length * X + (TopMargin + BottomMargin) * ppu);
            SizeF turned = BarcodeDrawing.RotatedSize(size, Rotate);
            // With ResizeImage on, DrawnSize reports the requested image size rather than the
            // measured one.
            DrawnSize = ResizeImage ? new SizeF(ImageWidth, ImageHeight) : new SizeF(turned.Width / ppu, turned.Height / ppu);
            // Returns the unturned size; BarcodeDrawing applies Rotate itself.
            return size;
        }

        private void paint(Graphics g)
        {
            float ppu = BarcodeDrawing.PixelsPerUnit(UOM, Resolution);
            // Modules start inside the left and top margins, converted from UOM to pixels.
            BarcodeDrawing.PaintModules(g, modules, X, LeftMargin * ppu, TopMargin * ppu);
        }
    }
}
