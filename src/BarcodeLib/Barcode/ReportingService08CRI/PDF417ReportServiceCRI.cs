/*
 * Renders a PDF417 barcode as PNG bytes for a Reporting Services custom report item.
 * GenerateReportItemDefinition makes the item an image; EvaluateReportItemInstance then reads each
 * custom property into the shared req object, draws the symbol into a memory stream and stores
 * those bytes as the image data. Properties cover data, encoding, error correction level, row and
 * column counts, compact mode, sizes, margins, resolution and rotation. Missing or null properties
 * use defaults, and any value that fails to parse throws before drawing.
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
    public class PDF417ReportServiceCRI : ICustomReportItem
    {
        /// <summary>
        /// An expression property yields its evaluated instance value and a literal yields its
        /// design-time value. A missing property, a null value, or a null collection,
        /// yields defValue.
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
        /// The default is passed as its enum name, and the property text is parsed into enum type
        /// t, ignoring case. Numeric strings are accepted, and unknown names throw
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
            // GeneratedReportItem must be an Image when EvaluateReportItemInstance casts it, so
            // this runs first.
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
        /// Shared by all evaluations on this instance; each evaluation overwrites the fields it
        /// reads.
        /// </summary>
        private PDF417RS req = new PDF417RS();

        [System.Data.SqlClient.SqlClientPermission(System.Security.Permissions.SecurityAction.Assert, Unrestricted = true)]
        private byte[] ReportSvrGenerateBarcode(CustomReportItem cri)
        {
            CustomPropertyCollection customProperties = cri.CustomProperties;
            req.Data = ReportSvrGetPropertyValue(customProperties, "Data", PDF417RS.DefaultData);
            req.ProcessTilde = bool.Parse(ReportSvrGetPropertyValue(customProperties, "ProcessTilde", PDF417RS.DefaultProcessTilde.ToString()));
            // Encoding and ECL are enums, so each takes a member name in any case, or the member's
            // number.
            req.Encoding = (PDF417Encoding)ReportSvrGetPropertyValue(customProperties, "Encoding", PDF417RS.DefaultEncoding, typeof(PDF417Encoding));
            req.ECL = (PDF417ErrorCorrectionLevel)ReportSvrGetPropertyValue(customProperties, "ECL", PDF417RS.DefaultECL, typeof(PDF417ErrorCorrectionLevel));
            // Rows and Columns go through int.Parse, so the text must be a whole number. A blank
            // value throws FormatException rather than falling back.
            req.Rows = int.Parse(ReportSvrGetPropertyValue(customProperties, "Rows", PDF417RS.DefaultRows.ToString()));
            req.Columns = int.Parse(ReportSvrGetPropertyValue(customProperties, "Columns", PDF417RS.DefaultColumns.ToString()));
            req.Compact = bool.Parse(ReportSvrGetPropertyValue(customProperties, "Compact", PDF417RS.DefaultCompact.ToString()));
            // Resize and image size defaults come from LinearRS, not PDF417RS.
            req.ResizeImage = bool.Parse(ReportSvrGetPropertyValue(customProperties, "ResizeImage", LinearRS.DefaultResizeImage.ToString()));
            req.ImageWidth = float.Parse(ReportSvrGetPropertyValue(customProperties, "ImageWidth", LinearRS.DefaultImageWidth.ToString()));
            req.ImageHeight = float.Parse(ReportSvrGetPropertyValue(customProperties, "ImageHeight", LinearRS.DefaultImageHeight.ToString()));
            // UOM must be the enum's integer value, because it is parsed with int.Parse and then
            // cast. A name such as the member's identifier throws FormatException.
            req.UOM = (UnitOfMeasure)int.Parse(ReportSvrGetPropertyValue(customProperties, "UOM", ((int)PDF417RS.DefaultUOM).ToString()));
            // BarWidth and the margins are integers, so text like "1.5" throws. BarRatio is a
            // float parsed in the current culture.
            req.BarWidth = int.Parse(ReportSvrGetPropertyValue(customProperties, "BarWidth", PDF417RS.DefaultBarWidth.ToString()));
            req.BarRatio = float.Parse(ReportSvrGetPropertyValue(customProperties, "BarRatio", PDF417RS.DefaultBarRatio.ToString()));
            req.LeftMargin = int.Parse(ReportSvrGetPropertyValue(customProperties, "LeftMargin", PDF417RS.DefaultLeftMargin.ToString()));
            req.RightMargin = int.Parse(ReportSvrGetPropertyValue(customProperties, "RightMargin", PDF417RS.DefaultRightMargin.ToString()));
            req.TopMargin = int.Parse(ReportSvrGetPropertyValue(customProperties, "TopMargin", PDF417RS.DefaultTopMargin.ToString()));
            req.BottomMargin = int.Parse(ReportSvrGetPropertyValue(customProperties, "BottomMargin", PDF417RS.DefaultBottomMargin.ToString()));
            req.Resolution = int.Parse(ReportSvrGetPropertyValue(customProperties, "Resolution", PDF417RS.DefaultResolution.ToString()));
            req.Rotate = (RotateOrientation)ReportSvrGetPropertyValue(customProperties, "Rotate", PDF417RS.DefaultRotate, typeof(RotateOrientation));
            // The output is always PNG, whatever the properties contain.
            req.ImageFormat = ImageFormat.Png;


            MemoryStream ms = new MemoryStream();
            //get the barcode image and save it to an array of bytes
            req.drawBarcode(ms);
            //set the byte array to the image data

            byte[] b = new byte[ms.Length];
            // drawBarcode leaves the position past the data, so rewinding is needed for Read to
            // copy anything.
            ms.Position = 0;
            // MemoryStream.Read returns all remaining bytes in one call. The cast limits the image
            // to int.MaxValue bytes.
            ms.Read(b, 0, (int)ms.Length);

            return b;
        }
    }
}
