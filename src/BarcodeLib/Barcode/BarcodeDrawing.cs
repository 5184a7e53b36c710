using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace BarcodeLib.Barcode
{
    /// <summary>
    /// What every symbology's drawing shares: units, rotation, resizing and saving. A symbol paints
    /// itself unrotated, in pixels, into a box of the size it measured.
    /// </summary>
    internal static class BarcodeDrawing
    {
        internal static float PixelsPerUnit(UnitOfMeasure uom, int resolution)
        {
            switch (uom)
            {
                case UnitOfMeasure.CM: return resolution / 2.54f;
                case UnitOfMeasure.INCH: return resolution;
                default: return 1f;
            }
        }

        /// <summary>
        /// A module of size (in the unit of measure) in whole pixels, at least one, so that every
        /// bar or module of one width comes out alike.
        /// </summary>
        internal static float ModulePixels(float size, UnitOfMeasure uom, int resolution)
        {
            return Math.Max(1f, (float)Math.Round(size * PixelsPerUnit(uom, resolution)));
        }

        /// <summary>
        /// The box after rotation: a quarter turn swaps width and height.
        /// </summary>
        internal static SizeF RotatedSize(SizeF size, RotateOrientation rotate)
        {
            if (rotate == RotateOrientation.BottomFacingLeft || rotate == RotateOrientation.BottomFacingRight)
            {
                return new SizeF(size.Height, size.Width);
            }
            return size;
        }

        /// <summary>
        /// Paints at the origin of g, turned so that the symbol's bottom faces the given side.
        /// </summary>
        internal static void Paint(Graphics g, SizeF size, RotateOrientation rotate, Action<Graphics> paint)
        {
            GraphicsState state = g.Save();
            switch (rotate)
            {
                case RotateOrientation.BottomFacingLeft:
                    g.TranslateTransform(size.Height, 0);
                    g.RotateTransform(90);
                    break;
                case RotateOrientation.BottomFacingUp:
                    g.TranslateTransform(size.Width, size.Height);
                    g.RotateTransform(180);
                    break;
                case RotateOrientation.BottomFacingRight:
                    g.TranslateTransform(0, size.Width);
                    g.RotateTransform(270);
                    break;
            }
            paint(g);
            g.Restore(state);
        }

        /// <summary>
        /// Writes the symbol on white as an image of the given format, at the resolution given;
        /// with resize, stretched to imageWidth by imageHeight (in the unit of measure).
        /// </summary>
        internal static void Save(Stream stream, SizeF size, RotateOrientation rotate, bool resize, float imageWidth, float imageHeight,
            UnitOfMeasure uom, int resolution, ImageFormat format, Action<Graphics> paint)
        {
            SizeF turned = RotatedSize(size, rotate);
            float ppu = PixelsPerUnit(uom, resolution);
            SizeF pixels = resize ? new SizeF(imageWidth * ppu, imageHeight * ppu) : turned;
            using (Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(pixels.Width)), Math.Max(1, (int)Math.Ceiling(pixels.Height))))
            {
                bitmap.SetResolution(resolution, resolution);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    if (resize)
                    {
                        g.ScaleTransform(pixels.Width / turned.Width, pixels.Height / turned.Height);
                    }
                    Paint(g, size, rotate, paint);
                }
                bitmap.Save(stream, format);
            }
        }

        /// <summary>
        /// Paints the dark modules of a matrix symbol, module pixels each, from (left, top).
        /// </summary>
        internal static void PaintModules(Graphics g, bool[][] modules, float module, float left, float top)
        {
            for (int y = 0; y < modules.Length; y++)
            {
                for (int x = 0; x < modules[y].Length; x++)
                {
                    if (modules[y][x])
                    {
                        g.FillRectangle(Brushes.Black, left + x * module, top + y * module, module, module);
                    }
                }
            }
        }

        /// <summary>
        /// A graphics to measure text on before the image exists.
        /// </summary>
        internal static Graphics MeasuringGraphics(int resolution)
        {
            Bitmap bitmap = new Bitmap(1, 1);
            bitmap.SetResolution(resolution, resolution);
            return Graphics.FromImage(bitmap);
        }
    }
}
