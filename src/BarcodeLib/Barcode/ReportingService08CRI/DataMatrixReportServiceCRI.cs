/*
 * Renders a Data Matrix barcode as PNG bytes for a Reporting Services custom report item. The host
 * first calls GenerateReportItemDefinition, which turns the item into an image. It then calls
 * EvaluateReportItemInstance for each instance. That call reads every custom property as text into
 * the shared req object, draws the barcode into a memory stream and stores the bytes as the
 * image's data. A missing property falls back to a DataMatrixRS or LinearRS default. A value that
 * fails to parse stops the evaluation with an exception, leaving req partly updated.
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
    public class DataMatrixReportServiceCRI: ICustomReportItem
    {
        /// <summary>
        /// An expression property returns its evaluated instance value and a literal returns its
        /// design value. An absent property, a null value or a null collection returns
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
        /// Reads the property as text, using the enum name of defValue as the default, then parses
        /// it case-insensitively into enum type t. Enum.Parse also accepts a numeric string, so "0"
        /// yields the member whose value is 0. An unknown name throws ArgumentException. The caller
        /// casts the boxed result.
        /// </summary>
        private object ReportSvrGetPropertyValue(CustomPropertyCollection customProperties, string propName, object defValue, Type t)
        {
            string v = ReportSvrGetPropertyValue(customProperties, propName, defValue.ToString());
            return Enum.Parse(t, v, true);
        }

        [System.Data.SqlClient.SqlClientPermission(System.Security.Permissions.SecurityAction.Assert, Unrestricted = true)]
        public void GenerateReportItemDefinition(CustomReportItem cri)
        {
            // EvaluateReportItemInstance casts GeneratedReportItem to Image, so this image
            // definition must exist before any instance is evaluated.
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
        /// One req object serves every evaluation on this instance, so each property set here stays
        /// until the next evaluation overwrites it.
        /// </summary>
        private DataMatrixRS req = new DataMatrixRS();

        [System.Data.SqlClient.SqlClientPermission(System.Security.Permissions.SecurityAction.Assert, Unrestricted = true)]
        private byte[] ReportSvrGenerateBarcode(CustomReportItem cri)
        {
            CustomPropertyCollection customProperties = cri.CustomProperties;
            // Only a null value falls back to DefaultData, so an empty string is passed on
            // unchanged.
            req.Data = ReportSvrGetPropertyValue(customProperties, "Data", DataMatrixRS.DefaultData);
            req.ProcessTilde = bool.Parse(ReportSvrGetPropertyValue(customProperties, "ProcessTilde", DataMatrixRS.DefaultProcessTilde.ToString()));
            req.Encoding = (DataMatrixEncoding)ReportSvrGetPropertyValue(customProperties, "Encoding", DataMatrixRS.DefaultEncoding, typeof(DataMatrixEncoding));
            req.Format = (DataMatrixFormat)ReportSvrGetPropertyValue(customProperties, "Format", DataMatrixRS.DefaultFormat, typeof(DataMatrixFormat));
            // These three properties take their defaults from LinearRS. float.Parse uses the
            // current culture, and ToString formats the default with that same culture, so the
            // default round-trips.
            req.ResizeImage = bool.Parse(ReportSvrGetPropertyValue(customProperties, "ResizeImage", LinearRS.DefaultResizeImage.ToString()));
            req.ImageWidth = float.Parse(ReportSvrGetPropertyValue(customProperties, "ImageWidth", LinearRS.DefaultImageWidth.ToString()));
            req.ImageHeight = float.Parse(ReportSvrGetPropertyValue(customProperties, "ImageHeight", LinearRS.DefaultImageHeight.ToString()));
            // UOM goes through int.Parse, so the property must hold the enum's number, not its
            // name. The default is converted to its number to match.
            req.UOM = (UnitOfMeasure)int.Parse(ReportSvrGetPropertyValue(customProperties, "UOM", ((int)DataMatrixRS.DefaultUOM).ToString()));
            req.ModuleSize = int.Parse(ReportSvrGetPropertyValue(customProperties, "ModuleSize", DataMatrixRS.DefaultModuleSize.ToString()));
            req.LeftMargin = int.Parse(ReportSvrGetPropertyValue(customProperties, "LeftMargin", DataMatrixRS.DefaultLeftMargin.ToString()));
            req.RightMargin = int.Parse(ReportSvrGetPropertyValue(customProperties, "RightMargin", DataMatrixRS.DefaultRightMargin.ToString()));
            req.TopMargin = int.Parse(ReportSvrGetPropertyValue(customProperties, "TopMargin", DataMatrixRS.DefaultTopMargin.ToString()));
            req.BottomMargin = int.Parse(ReportSvrGetPropertyValue(customProperties, "BottomMargin", DataMatrixRS.DefaultBottomMargin.ToString()));
            req.Resolution = int.Parse(ReportSvrGetPropertyValue(customProperties, "Resolution", DataMatrixRS.DefaultResolution.ToString()));
            req.Rotate = (RotateOrientation)ReportSvrGetPropertyValue(customProperties, "Rotate", DataMatrixRS.DefaultRotate, typeof(RotateOrientation));
            // The output is always PNG, whatever the properties contain.
            req.ImageFormat = ImageFormat.Png;


            MemoryStream ms = new MemoryStream();
            //get the barcode image and save it to an array of bytes
            req.drawBarcode(ms);
            //set the byte array to the image data

            byte[] b = new byte[ms.Length];
            // drawBarcode leaves the position at the end of the written data, so without
            // rewinding, Read would copy nothing into b.
            ms.Position = 0;
            // MemoryStream.Read returns every remaining byte in one call. The cast limits the
            // image to int.MaxValue bytes.
            ms.Read(b, 0, (int)ms.Length);

            return b;
        }
    }
}
