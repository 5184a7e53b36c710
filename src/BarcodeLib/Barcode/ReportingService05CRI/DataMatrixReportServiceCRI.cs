/*
 * Reads barcode settings from the report item's custom properties into a DataMatrixRS, draws the
 * barcode as PNG into memory and wraps the bytes in a Reporting Services image. The host must set
 * CustomItem first, since Process reads the item's properties, name and ID. RenderItem calls
 * Process on first access when no image exists yet and returns the cached image after that.
 * Process reports ImageDataOnly as its change type.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Security.Permissions;
using System.Text;
using Microsoft.ReportingServices.ReportRendering;

namespace BarcodeLib.Barcode.ReportingService05CRI;

public class DataMatrixReportServiceCRI : ICustomReportItem
{
    /// <summary>
    /// Process assigns each listed setting on every call, so this one object is reused rather than
    /// rebuilt.
    /// </summary>
    DataMatrixRS data = new DataMatrixRS();
    /// <summary>
    /// Set only through CustomItem; Process dereferences it, so it must be set before Process or
    /// RenderItem runs.
    /// </summary>
    private CustomReportItem customReportItem;
    private Microsoft.ReportingServices.ReportRendering.Image image;
    private ImageMapAreasCollection imageMap;

    public DataMatrixReportServiceCRI() { }

    /// <summary>
    /// Returns the property value as text; a missing collection, a missing property, a null value
    /// or an empty string all fall back to the default.
    /// </summary>
    private string getValue(CustomPropertyCollection pc, string name, string defaultVal) {
        if (pc == null)
            return defaultVal;
        CustomProperty cp = pc[name];
        if (cp == null || cp.Value == null)
            return defaultVal;
        if (cp.Value.GetType() == typeof(string))
        {
            if (((string)cp.Value) == "")
                return defaultVal;
        }
        return cp.Value + "";
    }

    /// <summary>
    /// Turns the default enum value into its name, reads the property as text and parses it
    /// case-insensitively into the given enum type; text that names no member makes Enum.Parse
    /// throw.
    /// </summary>
    private object getValue(CustomPropertyCollection pc, string name, object defaultVal, Type type) {
        string val = getValue(pc, name, defaultVal.ToString());
        return Enum.Parse(type, val, true);
    }

    /// <summary>
    /// Each setting falls back to its default when the property is absent or empty, while text that
    /// fails to parse throws instead of falling back.
    /// </summary>
    [SqlClientPermission(SecurityAction.Assert, Unrestricted = true)]
    public ChangeType Process() {
        CustomPropertyCollection pc = customReportItem.CustomProperties;
        data.Data           = getValue(pc, "Data", DataMatrixRS.DefaultData);
        // The default is built from the bool's own text, so it parses back; bool.Parse accepts
        // only true or false in any case.
        data.ProcessTilde   = bool.Parse(getValue(pc, "ProcessTilde", DataMatrixRS.DefaultProcessTilde + ""));
        data.Encoding       = (DataMatrixEncoding)getValue(pc, "Encoding", DataMatrixRS.DefaultEncoding, typeof(DataMatrixEncoding));
        data.Format         = (DataMatrixFormat)getValue(pc, "Format", DataMatrixRS.DefaultFormat, typeof(DataMatrixFormat));
        data.ResizeImage    = bool.Parse(getValue(pc, "ResizeImage", LinearRS.DefaultResizeImage + ""));
        // Both the default's text and float.Parse use the current culture, so the default parses
        // back; a property written with another decimal separator may not.
        data.ImageWidth     = float.Parse(getValue(pc, "ImageWidth", LinearRS.DefaultImageWidth + ""));
        data.ImageHeight    = float.Parse(getValue(pc, "ImageHeight", LinearRS.DefaultImageHeight + ""));
        // UOM is read as its integer value rather than its name, unlike the enum settings around
        // it, so the default is cast to int before becoming text.
        data.UOM            = (UnitOfMeasure)(int.Parse(getValue(pc, "UOM", (int)DataMatrixRS.DefaultUOM + "")));
        data.ModuleSize     = int.Parse(getValue(pc, "ModuleSize", DataMatrixRS.DefaultModuleSize + ""));
        data.LeftMargin     = int.Parse(getValue(pc, "LeftMargin", DataMatrixRS.DefaultLeftMargin + ""));
        data.RightMargin    = int.Parse(getValue(pc, "RightMargin", DataMatrixRS.DefaultRightMargin + ""));
        data.TopMargin      = int.Parse(getValue(pc, "TopMargin", DataMatrixRS.DefaultTopMargin + ""));
        data.BottomMargin   = int.Parse(getValue(pc, "BottomMargin", DataMatrixRS.DefaultBottomMargin + ""));
        data.Resolution     = int.Parse(getValue(pc, "Resolution", DataMatrixRS.DefaultResolution + ""));
        data.Rotate = (RotateOrientation)getValue(pc, "Rotate", DataMatrixRS.DefaultRotate, typeof(RotateOrientation));
        // PNG matches the MIME type set on the image below.
        data.ImageFormat = ImageFormat.Png;

        // Create new image inside report
        image = new Microsoft.ReportingServices.ReportRendering.Image(customReportItem.Name, customReportItem.ID);

        // Save barcode image to a stream
        MemoryStream ms = new MemoryStream();
        data.drawBarcode(ms);
        image.ImageData = new byte[ms.Length];
        // The stream is rewound so the copy starts at the first byte wherever drawing left the
        // position; the buffer was sized from the full stream length.
        ms.Seek(0, SeekOrigin.Begin);
        ms.Read(image.ImageData, 0, (int)ms.Length);
        image.MIMEType = "image/png";
        // FitProportional scales the image into the item's box while keeping its aspect ratio.
        image.Sizing = Microsoft.ReportingServices.ReportRendering.Image.Sizings.FitProportional;

        // Insert Image Map
        imageMap = new ImageMapAreasCollection();
        if (imageMap.Count > 0)
            image.ImageMap = imageMap;
        
        return ChangeType.ImageDataOnly;
    }

    #region properties

    /// <summary>
    /// No action is attached to the rendered item.
    /// </summary>
    public Microsoft.ReportingServices.ReportRendering.Action Action { get { return null; } }

    public CustomReportItem CustomItem { set { customReportItem = value; } }

    /// <summary>
    /// Builds the image lazily; once image is set, later reads return the same object without
    /// re-reading the properties.
    /// </summary>
    public ReportItem RenderItem
    {
        get
        {
            if (image == null)
                Process();
            return image;
        }
    }
    #endregion
}
