/*
 * Turns Data, plus SData as an add-on for the EAN/UPC family, into bar elements and human-readable
 * text, then measures and paints them onto a Graphics or into an image stream. Each drawBarcode
 * call runs encode, which picks an encoder by Type and fills rows, mainElements and texts. It then
 * runs measure, which lays everything out with no brush to find bounds and DrawnSize. Finally
 * BarcodeDrawing calls paint, which lays out again with a brush, shifted so the measured box
 * starts at the margins. These fields are shared between the steps, so paint is only correct after
 * encode and measure ran in that order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Bars;
using Gs1Parsing;

namespace BarcodeLib.Barcode
{
    /// <summary>
    /// Draws a linear barcode, as the report items and the Linear control set it up. Data that the
    /// symbology can't carry raises an ArgumentException whose message says what is wrong.
    /// </summary>
    public class LinearRS
    {
        /// <summary>
        /// Instances copy these defaults at construction, so changing one affects only instances
        /// created afterwards.
        /// </summary>
        public static BarcodeType DefaultType = BarcodeType.CODABAR;
        public static string DefaultData = "12345";
        public static bool DefaultAddCheckSum = false;
        public static bool DefaultResizeImage = false;
        public static float DefaultImageWidth = 0f;
        public static float DefaultImageHeight = 0f;
        public static UnitOfMeasure DefaultUOM = UnitOfMeasure.PIXEL;
        public static float DefaultBarWidth = 1f;
        public static float DefaultBarHeight = 80f;
        public static float DefaultLeftMargin = 10f;
        public static float DefaultTopMargin = 10f;
        public static int DefaultResolution = 96;
        public static RotateOrientation DefaultRotate = RotateOrientation.BottomFacingDown;
        public static bool DefaultShowText = true;
        /// <summary>
        /// One Font object is shared by every instance that keeps the default TextFont.
        /// </summary>
        public static Font DefaultTextFont = new Font("Arial", 9f);
        public static string DefaultSData = "";
        public static float DefaultSSeparation = 15f;
        public static int DefaultUPCENumber = 0;
        public static float DefaultInterGap = 1f;
        public static float DefaultN = 2f;
        public static bool DefaultShowStartStopChar = true;
        public static BearerBar DefaultBearerBars = BearerBar.Frame;
        public static float DefaultBearerBarWidth = 1f;
        public static bool DefaultProcessTilde = false;
        public static CodabarStartStopChar DefaultCodabarStartChar = CodabarStartStopChar.A;
        public static CodabarStartStopChar DefaultCodabarStopChar = CodabarStartStopChar.A;
        public static float DefaultBarHeightRatio = 0.4f;

        public BarcodeType Type { get; set; } = DefaultType;
        public string Data { get; set; } = DefaultData;
        public bool AddCheckSum { get; set; } = DefaultAddCheckSum;
        public bool ResizeImage { get; set; } = DefaultResizeImage;
        public float ImageWidth { get; set; } = DefaultImageWidth;
        public float ImageHeight { get; set; } = DefaultImageHeight;
        public UnitOfMeasure UOM { get; set; } = DefaultUOM;
        public float BarWidth { get; set; } = DefaultBarWidth;
        public float BarHeight { get; set; } = DefaultBarHeight;
        public float LeftMargin { get; set; } = DefaultLeftMargin;
        public float TopMargin { get; set; } = DefaultTopMargin;
        public int Resolution { get; set; } = DefaultResolution;
        public RotateOrientation Rotate { get; set; } = DefaultRotate;
        public bool ShowText { get; set; } = DefaultShowText;
        public Font TextFont { get; set; } = DefaultTextFont;
        public string SData { get; set; } = DefaultSData;
        public float SSeparation { get; set; } = DefaultSSeparation;
        public int UPCENumber { get; set; } = DefaultUPCENumber;
        public float InterGap { get; set; } = DefaultInterGap;
        public float N { get; set; } = DefaultN;
        public bool ShowStartStopChar { get; set; } = DefaultShowStartStopChar;
        public BearerBar BearerBars { get; set; } = DefaultBearerBars;
        public float BearerBarWidth { get; set; } = DefaultBearerBarWidth;
        public bool ProcessTilde { get; set; } = DefaultProcessTilde;
        public CodabarStartStopChar CodabarStartChar { get; set; } = DefaultCodabarStartChar;
        public CodabarStartStopChar CodabarStopChar { get; set; } = DefaultCodabarStopChar;
        public float BarHeightRatio { get; set; } = DefaultBarHeightRatio;
        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;

        /// <summary>
        /// The size of the last drawing, turned as drawn, in UOM.
        /// </summary>
        internal SizeF DrawnSize { get; private set; }

        /// <summary>
        /// Bar rows from the encoder. Row 0 is the main row and, after addSupplement, also holds
        /// the add-on.
        /// </summary>
        private BarElement[][] rows;
        /// <summary>
        /// Number of elements in row 0 before any add-on is appended. It marks where the main
        /// symbol ends for text placement.
        /// </summary>
        private int mainElements;
        private HumanReadableText[] texts;

        public void drawBarcode(Graphics g)
        {
            // encode must run before measure, since measure lays out the rows and texts that
            // encode produces.
            encode();
            SizeF size = measure(g);
            BarcodeDrawing.Paint(g, size, Rotate, paint);
        }

        public void drawBarcode(Stream stream)
        {
            encode();
            SizeF size;
            // Text is measured on a graphics at the output resolution, so the text extents match
            // the saved image.
            using (Graphics g = BarcodeDrawing.MeasuringGraphics(Resolution))
            {
                size = measure(g);
            }
            BarcodeDrawing.Save(stream, size, Rotate, ResizeImage, ImageWidth, ImageHeight, UOM, Resolution, ImageFormat, paint);
        }

        private LinearEncoder createEncoder()
        {
            switch (Type)
            {
                case BarcodeType.CODABAR:
                    global::Barcodes.Codabar.Codabar2 codabar = new global::Barcodes.Codabar.Codabar2();
                    // Passes the first letter of the enum member's name, A to D, as the character.
                    codabar.setStartChar(CodabarStartChar.ToString()[0]);
                    codabar.setStopChar(CodabarStopChar.ToString()[0]);
                    return codabar;
                case BarcodeType.CODE93:
                    return new global::Barcodes.Code93.Code932();
                case BarcodeType.CODE128:
                case BarcodeType.EAN128:
                    return new global::Barcodes.Code128.Code128();
                case BarcodeType.CODE128C:
                    return new global::Barcodes.Code128.Code128SetC();
                case BarcodeType.CODE39:
                    global::Barcodes.Code39.Code39 code39 = new global::Barcodes.Code39.Code39();
                    code39.showStartStop = ShowStartStopChar;
                    return code39;
                case BarcodeType.CODE2OF5:
                    return new global::Barcodes.Code25.Industrial25();
                case BarcodeType.INTERLEAVED25:
                    return new global::Barcodes.Code25.Interleaved25();
                case BarcodeType.ITF14:
                    return new global::Barcodes.Code25.Itf14();
                case BarcodeType.IDENTCODE:
                    return new global::Barcodes.Code25.Identcode();
                case BarcodeType.POSTNET:
                case BarcodeType.PLANET:
                    // The same encoder serves both postal types, with a flag that is true only for
                    // PLANET.
                    global::Barcodes.Postnet.Postnet postnet = new global::Barcodes.Postnet.Postnet(Type == BarcodeType.PLANET);
                    // Short bars get this fraction of the bar height.
                    postnet.shortBarRatio = BarHeightRatio;
                    return postnet;
                case BarcodeType.EAN8:
                    // For EAN8, EAN13 and ISBN, the encoder is chosen by the add-on length, 2, 5
                    // or anything else, as computed by supplementLength.
                    return supplementLength() == 2 ? new global::CompositeSymbology.CompositeEncoder() : supplementLength() == 5 ? new global::Barcode.Isbn.Ean13() : new global::Barcode.Isbn.Ean8();
                case BarcodeType.EAN13:
                    return supplementLength() == 5 ? new global::CodewordValidation.FixedLengthValidator() : new global::Barcode.Isbn.ModuleEncoderBase();
                case BarcodeType.UPCA:
                    return new global::Barcode.Isbn.Upca();
                case BarcodeType.UPCE:
                    global::Barcode.Isbn.Upce upce = new global::Barcode.Isbn.Upce();
                    upce.numberSystem = UPCENumber;
                    return upce;
                case BarcodeType.ISBN:
                    return supplementLength() == 2 ? new global::Barcode.Isbn.IsbnWithTwoDigitSupplement() : supplementLength() == 5 ? new global::Barcode.Isbn.IsbnWithSupplement() : new global::Barcode.Isbn.IsbnBarcodeRules();
                case BarcodeType.ISSN:
                    return new global::Barcode.Isbn.Issn();
                case BarcodeType.RSSLIMITED:
                    return new global::Rss14.RssLimitedEncoder();
                case BarcodeType.RSS14STACKEDOMNI:
                    return new global::ElementMatrix.RowMatrixBuilder();
                case BarcodeType.RSSEXPANDEDSTACKED:
                    return new global::RssStacked.RssExpandedStacked();
                default:
                    throw new ArgumentException("Barcode type " + Type + " is not supported.");
            }
        }

        /// <summary>
        /// The EAN and UPC symbols take SData as their add-on.
        /// </summary>
        private bool takesSupplement()
        {
            // Relies on the declared enum order: EAN8, EAN13, UPCA, UPCE, ISBN and ISSN lie in
            // this range.
            return Type >= BarcodeType.EAN8 && Type <= BarcodeType.ISSN;
        }

        private int supplementLength()
        {
            // Zero for types outside the range, and also when SData is null or empty.
            return takesSupplement() && SData != null ? SData.Length : 0;
        }

        /// <summary>
        /// Message, validation, codewords, check sum, bars and text, in the order the encoders
        /// expect.
        /// </summary>
        private void encode()
        {
            // Checked before an encoder is created, so empty data fails the same way for every
            // type.
            if (string.IsNullOrEmpty(Data))
            {
                throw new ArgumentException("Barcode data cannot be empty.");
            }
            LinearEncoder encoder = createEncoder();
            Gs1Message message = new Gs1Message();
            message.getFeatureSupport().setTilde(ProcessTilde);
            // RSS Expanded reads the AI brackets itself.
            if (Type == BarcodeType.EAN128 || Type == BarcodeType.RSSEXPANDEDSTACKED)
            {
                // FNC1 in first position is turned on only for EAN128. RSS Expanded Stacked gets
                // the bracket check without it.
                message.getFeatureSupport().setFNC1In1stPos(Type == BarcodeType.EAN128);
                if (!message.IsValidMessage(Data))
                {
                    throw new ArgumentException(Type + " data must start with an AI in brackets, such as \"(01)\".");
                }
            }
            // SData is passed only for types that take a supplement; any other type gets an empty
            // string.
            message.SetMessage(Data, takesSupplement() ? SData : "", null);
            // validate returns null when the data as a whole is not acceptable; this yields the
            // message naming the data and any supplement.
            int[] values = encoder.validate(message.getMsgValSeq());
            if (values == null)
            {
                throw new ArgumentException("Data \"" + Data + "\"" + (supplementLength() > 0 ? " with supplement \"" + SData + "\"" : "") + " is not valid for " + Type + ".");
            }
            // A non-negative result is the offending value, which is shown as a character in the
            // message.
            int invalid = encoder.findInvalidChar(values);
            if (invalid >= 0)
            {
                throw new ArgumentException("Character '" + (char)invalid + "' can't be encoded in " + Type + ".");
            }
            // Stores the validated values so that convertCodeword and the text step read them from
            // the message.
            message.setValidMsgValSeq(values);
            int[] codewords = encoder.convertCodeword(message);
            // Symbologies with a mandatory check character get it even when AddCheckSum is false.
            // AddCheckSum only adds one for the others.
            if (AddCheckSum || checkSumRequired())
            {
                codewords = encoder.appendCheckSum(codewords);
            }
            // Tries the encoder's own bar matrix first, then the stacked RSS rows, and only then a
            // single row built from translate.
            rows = encoder.encodeCodewordsToBarMatrix(codewords) ?? translate2D(encoder, codewords) ?? new BarElement[][] { encoder.translate(codewords) };
            mainElements = rows[0].Length;
            // The check character appears in the text only when AddCheckSum asked for it, even
            // where checkSumRequired added one to the bars.
            encoder.showCheckSumInText = AddCheckSum;
            texts = ShowText ? encoder.convertToHRI(message.getValidMsgValSeq(true), AddCheckSum) : new HumanReadableText[0];
            if (supplementLength() > 0)
            {
                // The add-on bars come from the supplement part of the message (the false
                // argument), and are appended to row 0 after the main symbol.
                addSupplement(((global::Barcode.Isbn.SymbolTables)encoder).translate(message.getValidMsgValSeq(false), 1));
            }
        }

        /// <summary>
        /// The rows of the stacked RSS symbols, which have no single-row form; null for the others.
        /// </summary>
        private static BarElement[][] translate2D(LinearEncoder encoder, int[] codewords)
        {
            // Only these two stacked types provide translate2D. Every other encoder gets null, so
            // the caller falls back to a single row.
            if (encoder is global::ElementMatrix.RowMatrixBuilder omni)
            {
                return omni.translate2D(codewords);
            }
            if (encoder is global::RssStacked.RssExpandedStacked expanded)
            {
                return expanded.translate2D(codewords);
            }
            return null;
        }

        /// <summary>
        /// The add-on follows the symbol SSeparation away, its digits above it.
        /// </summary>
        private void addSupplement(BarElement[] addOn)
        {
            BarElement gap = new BarElement();
            gap.setType(BarElement.TYPE_SPACE);
            // Converts SSeparation from UOM into modules. For example, 15 units at one pixel per
            // unit with X = 1 pixel gives a 15-module space.
            gap.setModuleWidth(SSeparation * BarcodeDrawing.PixelsPerUnit(UOM, Resolution) / X);
            // The new row holds the main elements, then one gap, then the add-on elements.
            BarElement[] row = new BarElement[mainElements + 1 + addOn.Length];
            Array.Copy(rows[0], row, mainElements);
            row[mainElements] = gap;
            Array.Copy(addOn, 0, row, mainElements + 1, addOn.Length);
            // Replaces row 0; mainElements still marks where the main symbol ended.
            rows[0] = row;
            if (ShowText)
            {
                HumanReadableText digits = new HumanReadableText();
                digits.textStr = SData;
                // Spans the add-on's elements. stopBarId equals row.Length, which is valid because
                // layout stores one more start than there are elements, the last one being the
                // row's right edge.
                digits.startBarId = mainElements + 1;
                digits.stopBarId = row.Length;
                // TOPCENTER makes layout place these digits above the bars.
                digits.position = HumanReadableText.TEXT_POSITION_TOPCENTER;
                Array.Resize(ref texts, texts.Length + 1);
                texts[texts.Length - 1] = digits;
            }
        }

        /// <summary>
        /// The symbologies whose check characters are part of the symbol.
        /// </summary>
        private bool checkSumRequired()
        {
            // These types always get their check characters appended in encode. For the rest, only
            // AddCheckSum adds one.
            switch (Type)
            {
                case BarcodeType.CODE93:
                case BarcodeType.CODE128:
                case BarcodeType.CODE128C:
                case BarcodeType.EAN128:
                case BarcodeType.ITF14:
                case BarcodeType.IDENTCODE:
                case BarcodeType.POSTNET:
                case BarcodeType.PLANET:
                case BarcodeType.EAN8:
                case BarcodeType.EAN13:
                case BarcodeType.UPCA:
                case BarcodeType.UPCE:
                case BarcodeType.ISBN:
                case BarcodeType.ISSN:
                    return true;
                default:
                    return false;
            }
        }

        // Layout in pixels: x is the module width, h the bar height.
        private float X { get { return BarcodeDrawing.ModulePixels(BarWidth, UOM, Resolution); } }
        /// <summary>
        /// Bar height in pixels. Elements whose heights are given as ratios scale against it.
        /// </summary>
        private float H { get { return BarHeight * BarcodeDrawing.PixelsPerUnit(UOM, Resolution); } }
        /// <summary>
        /// Box from the last measure, in coordinates with the bars' top left at 0,0. It can start
        /// left of or above 0 when text or bearer bars stick out, and paint shifts by it.
        /// </summary>
        private RectangleF bounds;

        private Font pixelFont()
        {
            // Converts points to pixels at Resolution. For example, 9 pt at 96 dpi gives 12 px.
            return new Font(TextFont.FontFamily, TextFont.SizeInPoints * Resolution / 72f, TextFont.Style, GraphicsUnit.Pixel);
        }

        private SizeF measure(Graphics g)
        {
            // A null brush makes layout only measure, so no drawing happens on g.
            bounds = layout(g, null, 0, 0);
            float ppu = BarcodeDrawing.PixelsPerUnit(UOM, Resolution);
            // LeftMargin is applied on both sides and TopMargin above and below; RightMargin and
            // BottomMargin don't exist here.
            SizeF size = new SizeF(bounds.Width + 2 * LeftMargin * ppu, bounds.Height + 2 * TopMargin * ppu);
            SizeF turned = BarcodeDrawing.RotatedSize(size, Rotate);
            DrawnSize = ResizeImage ? new SizeF(ImageWidth, ImageHeight) : new SizeF(turned.Width / ppu, turned.Height / ppu);
            return size;
        }

        private void paint(Graphics g)
        {
            float ppu = BarcodeDrawing.PixelsPerUnit(UOM, Resolution);
            using (Brush brush = new SolidBrush(Color.Black))
            {
                // Shifts the layout so the measured box, including text or bearer bars sticking
                // out left or above, starts exactly at the margins.
                layout(g, brush, LeftMargin * ppu - bounds.X, TopMargin * ppu - bounds.Y);
            }
        }

        /// <summary>
        /// Wide elements (2 modules) of the symbologies with a wide to narrow ratio take N modules.
        /// </summary>
        private float moduleWidth(BarElement element)
        {
            // For example, with N = 2.5 a 2-module wide bar becomes 2.5 modules. Every other width
            // is used as given.
            float width = element.getModuleWidth();
            switch (Type)
            {
                case BarcodeType.CODABAR:
                case BarcodeType.CODE2OF5:
                case BarcodeType.CODE39:
                case BarcodeType.ITF14:
                case BarcodeType.IDENTCODE:
                case BarcodeType.INTERLEAVED25:
                    return width == 2f ? N : width;
            }
            return width;
        }

        /// <summary>
        /// Bars above and below the symbol, and for a frame at its sides too, 10 modules away;
        /// gives the box with them.
        /// </summary>
        private RectangleF bearerBars(Graphics g, Brush brush, RectangleF bars)
        {
            global::Bars.BearerBar bearer = new global::Bars.BearerBar();
            // The top and bottom thickness is BearerBarWidth rounded to a whole number and used
            // directly as pixels.
            bearer.topWidth = bearer.bottomWidth = (int)Math.Round(BearerBarWidth);
            float quiet = 0f;
            if (BearerBars == BearerBar.Frame)
            {
                bearer.leftWidth = bearer.rightWidth = bearer.topWidth;
                // A frame also gets side bars, placed 10 modules out from the bars on each side.
                // Top and bottom bars alone add no side space.
                quiet = 10 * X;
            }
            bearer.expand((int)X, (int)X);
            RectangleF inner = RectangleF.FromLTRB(bars.Left - quiet, bars.Top, bars.Right + quiet, bars.Bottom);
            bearer.width = (int)inner.Width;
            bearer.height = (int)inner.Height;
            // The outer box wraps the inner box by each bar's thickness. Sides stay at the
            // encoder's default width when there is no frame.
            RectangleF outer = RectangleF.FromLTRB(inner.Left - bearer.leftWidth, inner.Top - bearer.topWidth, inner.Right + bearer.rightWidth, inner.Bottom + bearer.bottomWidth);
            if (brush != null)
            {
                using (Brush color = new SolidBrush(bearer.color))
                {
                    // Top, bottom, left and right strips. The left and right strips only cover the
                    // inner height, since the corners belong to the top and bottom strips.
                    g.FillRectangle(color, outer.Left, outer.Top, outer.Width, bearer.topWidth);
                    g.FillRectangle(color, outer.Left, inner.Bottom, outer.Width, bearer.bottomWidth);
                    g.FillRectangle(color, outer.Left, inner.Top, bearer.leftWidth, inner.Height);
                    g.FillRectangle(color, inner.Right, inner.Top, bearer.rightWidth, inner.Height);
                }
            }
            // Returned whether or not it painted, so measuring and painting get the same box.
            return outer;
        }

        /// <summary>
        /// Places the rows under each other and the text under (or over) the bars it belongs to;
        /// paints with a brush, and gives the box of all it placed, with (ox, oy) the bars' top left.
        /// </summary>
        private RectangleF layout(Graphics g, Brush brush, float ox, float oy)
        {
            // y moves down row by row from oy; right tracks the widest row.
            float x = X, h = H, y = oy, right = ox;
            float[] barX = null;
            foreach (BarElement[] row in rows)
            {
                float cx = ox, rowHeight = 0f;
                // One extra slot holds the row's right edge, so text can span up to the last
                // element.
                float[] starts = new float[row.Length + 1];
                for (int i = 0; i < row.Length; i++)
                {
                    BarElement e = row[i];
                    starts[i] = cx;
                    // Each element's width is rounded to whole pixels, halves away from zero. For
                    // example, 1.5 modules at X = 1 gives 2 px, and the rounding accumulates along
                    // the row.
                    float w = (float)Math.Round(moduleWidth(e) * x, MidpointRounding.AwayFromZero);
                    // A positive module height is in modules times X; otherwise the height is a
                    // ratio of the bar height h.
                    float eh = e.getModuleHeight() > 0 ? e.getModuleHeight() * x : h * e.getHeightRatio();
                    if (e.getType() == BarElement.TYPE_BAR && brush != null)
                    {
                        float ey = y;
                        // Descenders hang from the bottom of the bar area, trackers are centred,
                        // and all other bars start at the top.
                        if (e.getTypeEx() == BarElement.TYPEEX_DESCENDER)
                        {
                            ey = y + h - eh;
                        }
                        else if (e.getTypeEx() == BarElement.TYPEEX_TRACKER)
                        {
                            ey = y + (h - eh) / 2;
                        }
                        g.FillRectangle(brush, cx, ey, w, eh);
                    }
                    cx += w;
                    // Interval elements are followed by an extra InterGap modules of space.
                    if (e.isInterval())
                    {
                        cx += InterGap * x;
                    }
                    // Rows made of fixed-height elements take the tallest such element; any
                    // element without one gives the row the full height h.
                    rowHeight = Math.Max(rowHeight, e.getModuleHeight() > 0 ? eh : h);
                }
                starts[row.Length] = cx;
                // Only the first row's starts are kept, so text always aligns to row 0.
                barX = barX ?? starts;
                right = Math.Max(right, cx);
                y += rowHeight;
            }
            RectangleF box = RectangleF.FromLTRB(ox, oy, right, y);
            // Bearer bars apply only to ITF14. Text then goes below the bottom bar.
            if (Type == BarcodeType.ITF14 && BearerBars != BearerBar.None)
            {
                box = bearerBars(g, brush, box);
                y = box.Bottom;
            }
            using (Font font = pixelFont())
            {
                foreach (HumanReadableText text in texts)
                {
                    SizeF extent = g.MeasureString(text.textStr, font);
                    // Indices are clamped to the last start. A negative stopBarId means the text
                    // runs to the end of the main symbol, before any add-on.
                    float from = barX[Math.Min(text.startBarId, barX.Length - 1)];
                    float to = barX[Math.Min(text.stopBarId < 0 ? mainElements : text.stopBarId, barX.Length - 1)];
                    // By default the text is centred over its span and sits below the bars, offset
                    // by distanceX and distanceY in modules.
                    float tx = (from + to - extent.Width) / 2 + text.distanceX * x;
                    float ty = y + text.distanceY * x;
                    if (text.position == HumanReadableText.TEXT_POSITION_BOTTOMLEFT)
                    {
                        // BOTTOMLEFT text ends distanceX modules left of its first bar.
                        tx = from - extent.Width - text.distanceX * x;
                    }
                    else if (text.position == HumanReadableText.TEXT_POSITION_TOPCENTER)
                    {
                        // TOPCENTER text sits above the top of the bars, at oy, rather than below
                        // them.
                        ty = oy - extent.Height - text.distanceY * x;
                    }
                    if (brush != null)
                    {
                        g.DrawString(text.textStr, font, brush, tx, ty);
                    }
                    // Every text box is added to the result, so measure leaves room for text that
                    // extends beyond the bars.
                    box = RectangleF.Union(box, new RectangleF(tx, ty, extent.Width, extent.Height));
                }
            }
            return box;
        }
    }
}
