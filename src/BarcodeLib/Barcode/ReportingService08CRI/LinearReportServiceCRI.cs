/*
 * Renders a linear barcode as PNG bytes for a Reporting Services custom report item.
 * GenerateReportItemDefinition makes the item an image, and EvaluateReportItemInstance fills that
 * image for each instance. It loads every custom property into the shared req object: the
 * symbology, data, sizes, margins, text font, supplement, Codabar start/stop characters and bearer
 * bars. It then draws the barcode into a memory stream and returns its bytes. Each property falls
 * back to a LinearRS default when absent or null. A value that fails to parse throws and leaves
 * req with only the properties set before it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.ReportingServices.OnDemandReportRendering;
using System.IO;
using System.Drawing.Printing;
using BarcodeLib.Barcode;
using Image = Microsoft.ReportingServices.OnDemandReportRendering.Image;

namespace BarcodeLib.Barcode.ReportingService08CRI
{
    public class LinearReportServiceCRI : ICustomReportItem
    {
        /// <summary>
        /// Expression properties give their evaluated instance value and literals give their design
        /// value. A missing property, a null value, or no collection at all, gives
        /// defValue.
        /// </summary>
        private string ReportSvrGetPropertyValue(CustomPropertyCollection customProperties, string propName, string defValue)
        {
            if (customProperties != null)
            {
                CustomProperty cp = customProperties[propName];
                if (cp != null)
                    return (cp.Value.IsExpression ? cp.Instance.Value : cp.Value.Value)?.ToString() ?? defValue;
                else
                    return defValue;
            }
            else
                return defValue;
        }

        /// <summary>
        /// Parses the property text as enum type t, ignoring case. defValue's enum name is the
        /// fallback text. A numeric string is also accepted, and an unknown name throws
        /// ArgumentException.
        /// </summary>
        private object ReportSvrGetPropertyValue(CustomPropertyCollection customProperties, string propName, object defValue, Type t)
        {
            string v = ReportSvrGetPropertyValue(customProperties, propName, defValue.ToString());
            return Enum.Parse(t, v, true);
        }

        [System.Data.SqlClient.SqlClientPermission(System.Security.Permissions.SecurityAction.Assert, Unrestricted = true)]
        public void GenerateReportItemDefinition(CustomReportItem cri)
        {
            // EvaluateReportItemInstance casts GeneratedReportItem to Image, so this definition
            // must be created before any instance is evaluated.
            cri.CreateCriImageDefinition();
            Image img = (Image)cri.GeneratedReportItem;
        }

        [System.Data.SqlClient.SqlClientPermission(System.Security.Permissions.SecurityAction.Assert, Unrestricted = true)]
        public void EvaluateReportItemInstance(CustomReportItem cri)
        {
            Image img = (Image)cri.GeneratedReportItem;
            img.ImageInstance.ImageData = ReportSvrGenerateBarcode(cri);
        }

        /// <summary>
        /// The same req is reused for every evaluation on this instance. Its TextFont carries over
        /// between calls, which is why the font replacement below checks it.
        /// </summary>
        private LinearRS req = new LinearRS();

        [System.Data.SqlClient.SqlClientPermission(System.Security.Permissions.SecurityAction.Assert, Unrestricted = true)]
        private byte[] ReportSvrGenerateBarcode(CustomReportItem cri)
        {
            CustomPropertyCollection customProperties = cri.CustomProperties;
            // The symbology is read first. Properties such as AddCheckSum, UPCENumber and the
            // Codabar characters are still read every time, whatever Type is chosen.
            req.Type = (BarcodeType)ReportSvrGetPropertyValue(customProperties, "Type", LinearRS.DefaultType, typeof(BarcodeType));
            req.Data = ReportSvrGetPropertyValue(customProperties, "Data", LinearRS.DefaultData);

            // bool.Parse accepts "true" or "false" in any case, with surrounding whitespace. Any
            // other text throws FormatException.
            req.AddCheckSum = bool.Parse(ReportSvrGetPropertyValue(customProperties, "AddCheckSum", LinearRS.DefaultAddCheckSum.ToString()));
            req.ResizeImage = bool.Parse(ReportSvrGetPropertyValue(customProperties, "ResizeImage", LinearRS.DefaultResizeImage.ToString()));
            req.ImageWidth = float.Parse(ReportSvrGetPropertyValue(customProperties, "ImageWidth", LinearRS.DefaultImageWidth.ToString()));
            req.ImageHeight = float.Parse(ReportSvrGetPropertyValue(customProperties, "ImageHeight", LinearRS.DefaultImageHeight.ToString()));
            // Unlike the Data Matrix and PDF417 items, UOM here goes through Enum.Parse, so either
            // the member name or its number is accepted.
            req.UOM = (UnitOfMeasure)ReportSvrGetPropertyValue(customProperties, "UOM", LinearRS.DefaultUOM, typeof(UnitOfMeasure));
            req.BarWidth = float.Parse(ReportSvrGetPropertyValue(customProperties, "BarWidth", LinearRS.DefaultBarWidth.ToString()));
            req.BarHeight = float.Parse(ReportSvrGetPropertyValue(customProperties, "BarHeight", LinearRS.DefaultBarHeight.ToString()));
            // Only left and top margins are read for the linear symbol, and both are parsed as
            // floats in the current culture.
            req.LeftMargin = float.Parse(ReportSvrGetPropertyValue(customProperties, "LeftMargin", LinearRS.DefaultLeftMargin.ToString()));
            req.TopMargin = float.Parse(ReportSvrGetPropertyValue(customProperties, "TopMargin", LinearRS.DefaultTopMargin.ToString()));
            req.Resolution = int.Parse(ReportSvrGetPropertyValue(customProperties, "Resolution", LinearRS.DefaultResolution.ToString()));
            req.Rotate = (RotateOrientation)ReportSvrGetPropertyValue(customProperties, "Rotate", LinearRS.DefaultRotate, typeof(RotateOrientation));
            req.ShowText = bool.Parse(ReportSvrGetPropertyValue(customProperties, "ShowText", LinearRS.DefaultShowText.ToString()));

            // The default font is split into name, size and style flags, so that each of the five
            // font properties can fall back on its own.
            string defFn = LinearRS.DefaultTextFont.Name;
            float defFs = LinearRS.DefaultTextFont.Size;
            bool defFb = LinearRS.DefaultTextFont.Bold;
            bool defFi = LinearRS.DefaultTextFont.Italic;
            bool defFu = LinearRS.DefaultTextFont.Underline;

            string fn = ReportSvrGetPropertyValue(customProperties, "TextFontName", defFn);
            float fs = float.Parse(ReportSvrGetPropertyValue(customProperties, "TextFontSize", defFs.ToString()));
            bool fb = bool.Parse(ReportSvrGetPropertyValue(customProperties, "TextFontBold", defFb.ToString()));
            bool fi = bool.Parse(ReportSvrGetPropertyValue(customProperties, "TextFontItalic", defFi.ToString()));
            bool fu = bool.Parse(ReportSvrGetPropertyValue(customProperties, "TextFontUnderline", defFu.ToString()));

            // The flags combine. For example, TextFontBold and TextFontUnderline both true give
            // Bold | Underline, and all three false leave Regular.
            FontStyle fstyle = FontStyle.Regular;
            if (fb)
                fstyle |= FontStyle.Bold;
            if (fi)
                fstyle |= FontStyle.Italic;
            if (fu)
                fstyle |= FontStyle.Underline;
            // The new font is built before the old one is released. If this constructor throws,
            // req keeps its previous, still usable font.
            Font fnt = new Font(fn, fs, fstyle);
            // The font of an earlier evaluation is released; the shared default is not this item's.
            if (req.TextFont != LinearRS.DefaultTextFont)
                req.TextFont.Dispose();
            req.TextFont = fnt;
            // SData, SSeparation and UPCENumber are read from their own properties after the font,
            // each with its LinearRS default.
            req.SData = ReportSvrGetPropertyValue(customProperties, "SData", LinearRS.DefaultSData);
            req.SSeparation = float.Parse(ReportSvrGetPropertyValue(customProperties, "SSeparation", LinearRS.DefaultSSeparation.ToString()));
            req.UPCENumber = int.Parse(ReportSvrGetPropertyValue(customProperties, "UPCENumber", LinearRS.DefaultUPCENumber.ToString()));
            req.InterGap = float.Parse(ReportSvrGetPropertyValue(customProperties, "InterGap", LinearRS.DefaultInterGap.ToString()));
            req.N = float.Parse(ReportSvrGetPropertyValue(customProperties, "N", LinearRS.DefaultN.ToString()));
            req.ShowStartStopChar = bool.Parse(ReportSvrGetPropertyValue(customProperties, "ShowStartStopChar", LinearRS.DefaultShowStartStopChar.ToString()));
            // BearerBars is an enum read by name or number, while its width is a float.
            req.BearerBars = (BearerBar)ReportSvrGetPropertyValue(customProperties, "BearerBars", LinearRS.DefaultBearerBars, typeof(BearerBar));
            req.BearerBarWidth = float.Parse(ReportSvrGetPropertyValue(customProperties, "BearerBarWidth", LinearRS.DefaultBearerBarWidth.ToString()));
            req.ProcessTilde = bool.Parse(ReportSvrGetPropertyValue(customProperties, "ProcessTilde", LinearRS.DefaultProcessTilde.ToString()));
            // Start and stop characters are read separately, each as a CodabarStartStopChar name
            // or number.
            req.CodabarStartChar = (CodabarStartStopChar)ReportSvrGetPropertyValue(customProperties, "CodabarStartChar", LinearRS.DefaultCodabarStartChar, typeof(CodabarStartStopChar));
            req.CodabarStopChar = (CodabarStartStopChar)ReportSvrGetPropertyValue(customProperties, "CodabarStopChar", LinearRS.DefaultCodabarStopChar, typeof(CodabarStartStopChar));
            req.BarHeightRatio = float.Parse(ReportSvrGetPropertyValue(customProperties, "BarHeightRatio", LinearRS.DefaultBarHeightRatio.ToString()));
            // The output is always PNG, whatever the properties contain.
            req.ImageFormat = ImageFormat.Png;


            MemoryStream ms = new MemoryStream();
            //get the barcode image and save it to an array of bytes
            req.drawBarcode(ms);
            //set the byte array to the image data

            byte[] b = new byte[ms.Length];
            // The stream must be rewound after drawBarcode writes it. Otherwise Read starts at the
            // end and copies nothing.
            ms.Position = 0;
            // A single Read fills b completely because MemoryStream returns all remaining bytes.
            // The cast limits the image to int.MaxValue bytes.
            ms.Read(b, 0, (int)ms.Length);

            return b;
        }
    }
}
