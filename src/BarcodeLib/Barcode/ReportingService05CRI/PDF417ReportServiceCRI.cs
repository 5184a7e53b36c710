/*
 * Builds a PDF417 barcode image for a Reporting Services custom report item. Process maps each
 * named custom property, or its default when absent or empty, onto a PDF417RS instance and draws a
 * PNG into memory. It then wraps the bytes in a rendering Image named after the report item.
 * RenderItem returns that image, running Process first only when no image exists yet, so
 * CustomItem must be set before either is used.
 */
using System;
using System.IO;
using Microsoft.ReportingServices.ReportRendering;
using System.Security.Permissions;
using System.Data.SqlClient;
using Action = Microsoft.ReportingServices.ReportRendering.Action;

namespace BarcodeLib.Barcode.ReportingService05CRI
{
	public class PDF417ReportServiceCRI : ICustomReportItem
	{
		private PDF417RS pdf417 = new PDF417RS();
		private CustomReportItem customReportItem;
		private Image generatedImage;
		private ImageMapAreasCollection maps;
		/// <summary>
		/// A missing collection, a missing property, a null value or an empty string gives the
		/// default; any other value is turned into a string.
		/// </summary>
		private string GetProperty(CustomPropertyCollection properties, string name, string defaultValue)
		{
			if (properties == null)
			{
				return defaultValue;
			}
			CustomProperty item = properties[name];
			if (item == null || item.Value == null)
			{
				return defaultValue;
			}
			if (item.Value.GetType() == typeof(string) && (string)item.Value == "")
			{
				return defaultValue;
			}
			return item.Value.ToString();
		}
		/// <summary>
		/// Parses the property text, or the default's member name, into enumType ignoring case;
		/// text naming no member throws ArgumentException.
		/// </summary>
		private object GetProperty(CustomPropertyCollection properties, string name, object defaultValue, Type enumType)
		{
			string text = this.GetProperty(properties, name, defaultValue.ToString());
			return System.Enum.Parse(enumType, text, true);
		}
		[SqlClientPermissionAttribute(SecurityAction.Assert, Unrestricted = true)]
		public ChangeType Process()
		{
			// Bool, int and float values are parsed from text, so text that does not parse throws
			// FormatException and Process stops before any image is built.
			CustomPropertyCollection customProperties = customReportItem.CustomProperties;
			pdf417.Data = this.GetProperty(customProperties, "Data", PDF417RS.DefaultData);
			pdf417.ProcessTilde = bool.Parse(this.GetProperty(customProperties, "ProcessTilde", PDF417RS.DefaultProcessTilde.ToString()));
			pdf417.Encoding = (PDF417Encoding)this.GetProperty(customProperties, "Encoding", PDF417RS.DefaultEncoding, typeof(PDF417Encoding));
			pdf417.ECL = (PDF417ErrorCorrectionLevel)this.GetProperty(customProperties, "ECL", PDF417RS.DefaultECL, typeof(PDF417ErrorCorrectionLevel));
			pdf417.Rows = int.Parse(this.GetProperty(customProperties, "Rows", PDF417RS.DefaultRows.ToString()));
			pdf417.Columns = int.Parse(this.GetProperty(customProperties, "Columns", PDF417RS.DefaultColumns.ToString()));
			pdf417.Compact = bool.Parse(this.GetProperty(customProperties, "Compact", PDF417RS.DefaultCompact.ToString()));
			// These three settings take their defaults from LinearRS, so changing those constants
			// changes this item as well.
			pdf417.ResizeImage = bool.Parse(this.GetProperty(customProperties, "ResizeImage", LinearRS.DefaultResizeImage.ToString()));
			pdf417.ImageWidth = float.Parse(this.GetProperty(customProperties, "ImageWidth", LinearRS.DefaultImageWidth.ToString()));
			pdf417.ImageHeight = float.Parse(this.GetProperty(customProperties, "ImageHeight", LinearRS.DefaultImageHeight.ToString()));
			// Unlike Rotate, UOM is read as an integer, so the property must hold the numeric
			// value, for example "0", not a member name.
			pdf417.UOM = (UnitOfMeasure)int.Parse(this.GetProperty(customProperties, "UOM", ((int)PDF417RS.DefaultUOM).ToString()));
			// BarWidth and the four margins are parsed as int, so fractional text such as "1.5"
			// throws FormatException.
			pdf417.BarWidth = int.Parse(this.GetProperty(customProperties, "BarWidth", PDF417RS.DefaultBarWidth.ToString()));
			pdf417.BarRatio = float.Parse(this.GetProperty(customProperties, "BarRatio", PDF417RS.DefaultBarRatio.ToString()));
			pdf417.LeftMargin = int.Parse(this.GetProperty(customProperties, "LeftMargin", PDF417RS.DefaultLeftMargin.ToString()));
			pdf417.RightMargin = int.Parse(this.GetProperty(customProperties, "RightMargin", PDF417RS.DefaultRightMargin.ToString()));
			pdf417.TopMargin = int.Parse(this.GetProperty(customProperties, "TopMargin", PDF417RS.DefaultTopMargin.ToString()));
			pdf417.BottomMargin = int.Parse(this.GetProperty(customProperties, "BottomMargin", PDF417RS.DefaultBottomMargin.ToString()));
			pdf417.Resolution = int.Parse(this.GetProperty(customProperties, "Resolution", PDF417RS.DefaultResolution.ToString()));
			pdf417.Rotate = (RotateOrientation)this.GetProperty(customProperties, "Rotate", PDF417RS.DefaultRotate, typeof(RotateOrientation));
			// PNG output matches the image/png MIME type set below.
			pdf417.ImageFormat = System.Drawing.Imaging.ImageFormat.Png;

			// A new Image is built on every call, carrying the report item's Name and ID.
			generatedImage = new Image(customReportItem.Name, customReportItem.ID);
			MemoryStream ms = new MemoryStream();
			pdf417.drawBarcode(ms);
			// Sized from ms.Length after drawing, so the array holds exactly the bytes written.
			generatedImage.ImageData = new byte[ms.Length];
			ms.Seek(0, SeekOrigin.Begin); // Make sure we read from beginning
			ms.Read(generatedImage.ImageData, 0, (int)ms.Length); // Put stream into byte array
			generatedImage.MIMEType = "image/png";
			generatedImage.Sizing = Image.Sizings.FitProportional;

			maps = new ImageMapAreasCollection();

			if (maps.Count > 0)
			{
				generatedImage.ImageMap = maps;
			}

			return ChangeType.NewItem;
		}
		public Action Action
		{
			get
			{
					return null;
			}
		}
		public CustomReportItem CustomItem
		{
			set
			{
				customReportItem = value;
			}
		}
		public ReportItem RenderItem
		{
			get
			{
				// Draws only once; later reads return the stored image.
				if (generatedImage == null)
				{
					Process();
				}
				return generatedImage;
			}
		}
	}
}
