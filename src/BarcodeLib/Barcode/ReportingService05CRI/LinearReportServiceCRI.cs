/*
 * Builds a linear barcode image for a Reporting Services custom report item. Process reads each
 * named custom property of the item through GetProperty, which falls back to a LinearRS default.
 * It parses the text into the matching LinearRS setting, then has LinearRS draw a PNG into memory
 * and wraps the bytes in a rendering Image. RenderItem returns that image and runs Process first
 * only when none has been built yet. CustomItem has to be set before Process or RenderItem is
 * used, because Process reads the item's properties, Name and ID.
 */
using System;
using System.IO;
using Microsoft.ReportingServices.ReportRendering;
using System.Security.Permissions;
using System.Data.SqlClient;
using System.Drawing;
using Action = Microsoft.ReportingServices.ReportRendering.Action;
using Image = Microsoft.ReportingServices.ReportRendering.Image;

namespace BarcodeLib.Barcode.ReportingService05CRI
{
	public class LinearReportServiceCRI : ICustomReportItem
	{
		/// <summary>
		/// One LinearRS per item instance, reused across calls to Process, which rewrites each
		/// setting it reads.
		/// </summary>
		private LinearRS linear = new LinearRS();
		private CustomReportItem customReportItem;
		/// <summary>
		/// Null until the first Process; RenderItem checks this to decide whether to draw.
		/// </summary>
		private Image generatedImage;
		private ImageMapAreasCollection maps;
		/// <summary>
		/// Same fallback rules as the PDF417 item: no collection, no property, a null value or an
		/// empty string gives the default.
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
		/// Enum variant: the default's ToString gives its member name, and Enum.Parse matches the
		/// text ignoring case, so a property may hold the name in any casing or a numeric value;
		/// text that matches no member throws ArgumentException.
		/// </summary>
		private object GetProperty(CustomPropertyCollection properties, string name, object defaultValue, Type enumType)
		{
			string text = this.GetProperty(properties, name, defaultValue.ToString());
			return System.Enum.Parse(enumType, text, true);
		}
		/// <summary>
		/// Asserts unrestricted SqlClient permission under code access security for the duration of
		/// this call.
		/// </summary>
		[SqlClientPermissionAttribute(SecurityAction.Assert, Unrestricted = true)]
		public ChangeType Process()
		{
			// Each numeric and bool property below goes through Parse on text, so a value that
			// does not parse, such as "yes" for a bool, throws FormatException and no image is
			// built; float.Parse reads text in the current culture, the same culture the defaults'
			// ToString wrote it in.
			CustomPropertyCollection customProperties = customReportItem.CustomProperties;
			linear.Type = (BarcodeType)this.GetProperty(customProperties, "Type", LinearRS.DefaultType, typeof(BarcodeType));
			linear.Data = this.GetProperty(customProperties, "Data", LinearRS.DefaultData);
			linear.AddCheckSum = bool.Parse(this.GetProperty(customProperties, "AddCheckSum", LinearRS.DefaultAddCheckSum.ToString()));
			linear.ResizeImage = bool.Parse(this.GetProperty(customProperties, "ResizeImage", LinearRS.DefaultResizeImage.ToString()));
			linear.ImageWidth = float.Parse(this.GetProperty(customProperties, "ImageWidth", LinearRS.DefaultImageWidth.ToString()));
			linear.ImageHeight = float.Parse(this.GetProperty(customProperties, "ImageHeight", LinearRS.DefaultImageHeight.ToString()));
			linear.UOM = (UnitOfMeasure)this.GetProperty(customProperties, "UOM", LinearRS.DefaultUOM, typeof(UnitOfMeasure));
			linear.BarWidth = float.Parse(this.GetProperty(customProperties, "BarWidth", LinearRS.DefaultBarWidth.ToString()));
			linear.BarHeight = float.Parse(this.GetProperty(customProperties, "BarHeight", LinearRS.DefaultBarHeight.ToString()));
			linear.LeftMargin = float.Parse(this.GetProperty(customProperties, "LeftMargin", LinearRS.DefaultLeftMargin.ToString()));
			linear.TopMargin = float.Parse(this.GetProperty(customProperties, "TopMargin", LinearRS.DefaultTopMargin.ToString()));
			linear.Resolution = int.Parse(this.GetProperty(customProperties, "Resolution", LinearRS.DefaultResolution.ToString()));
			linear.Rotate = (RotateOrientation)this.GetProperty(customProperties, "Rotate", LinearRS.DefaultRotate, typeof(RotateOrientation));
			linear.ShowText = bool.Parse(this.GetProperty(customProperties, "ShowText", LinearRS.DefaultShowText.ToString()));
			// The font arrives as five separate properties and is rebuilt into one Font here.
			string fontName = this.GetProperty(customProperties, "TextFontName", LinearRS.DefaultTextFont.Name);
			float fontSize = float.Parse(this.GetProperty(customProperties, "TextFontSize", LinearRS.DefaultTextFont.Size.ToString()));
			bool fontBold = bool.Parse(this.GetProperty(customProperties, "TextFontBold", LinearRS.DefaultTextFont.Bold.ToString()));
			bool fontItalic = bool.Parse(this.GetProperty(customProperties, "TextFontItalic", LinearRS.DefaultTextFont.Italic.ToString()));
			bool fontUnderline = bool.Parse(this.GetProperty(customProperties, "TextFontUnderline", LinearRS.DefaultTextFont.Underline.ToString()));
			// Style flags are ORed onto Regular; for example TextFontBold true and
			// TextFontUnderline true give Bold | Underline.
			FontStyle fontStyle = FontStyle.Regular;
			if (fontBold)
			{
				fontStyle = fontStyle | FontStyle.Bold;
			}
			if (fontItalic)
			{
				fontStyle = fontStyle | FontStyle.Italic;
			}
			if (fontUnderline)
			{
				fontStyle = fontStyle | FontStyle.Underline;
			}
			Font font = new Font(fontName, fontSize, fontStyle);
			// The font of an earlier Process is released; the shared default is not this item's.
			if (linear.TextFont != LinearRS.DefaultTextFont)
			{
				linear.TextFont.Dispose();
			}
			// The new Font stays with linear until the next Process disposes it.
			linear.TextFont = font;
			linear.SData = this.GetProperty(customProperties, "SData", LinearRS.DefaultSData);
			linear.SSeparation = float.Parse(this.GetProperty(customProperties, "SSeparation", LinearRS.DefaultSSeparation.ToString()));
			linear.UPCENumber = int.Parse(this.GetProperty(customProperties, "UPCENumber", LinearRS.DefaultUPCENumber.ToString()));
			linear.InterGap = float.Parse(this.GetProperty(customProperties, "InterGap", LinearRS.DefaultInterGap.ToString()));
			linear.N = float.Parse(this.GetProperty(customProperties, "N", LinearRS.DefaultN.ToString()));
			linear.ShowStartStopChar = bool.Parse(this.GetProperty(customProperties, "ShowStartStopChar", LinearRS.DefaultShowStartStopChar.ToString()));
			linear.BearerBars = (BearerBar)this.GetProperty(customProperties, "BearerBars", LinearRS.DefaultBearerBars, typeof(BearerBar));
			linear.BearerBarWidth = float.Parse(this.GetProperty(customProperties, "BearerBarWidth", LinearRS.DefaultBearerBarWidth.ToString()));
			linear.ProcessTilde = bool.Parse(this.GetProperty(customProperties, "ProcessTilde", LinearRS.DefaultProcessTilde.ToString()));
			linear.CodabarStartChar = (CodabarStartStopChar)this.GetProperty(customProperties, "CodabarStartChar", LinearRS.DefaultCodabarStartChar, typeof(CodabarStartStopChar));
			linear.CodabarStopChar = (CodabarStartStopChar)this.GetProperty(customProperties, "CodabarStopChar", LinearRS.DefaultCodabarStopChar, typeof(CodabarStartStopChar));
			linear.BarHeightRatio = float.Parse(this.GetProperty(customProperties, "BarHeightRatio", LinearRS.DefaultBarHeightRatio.ToString()));
			linear.ImageFormat = System.Drawing.Imaging.ImageFormat.Png;

			maps = new ImageMapAreasCollection();

			// A new Image is built on each call, carrying the report item's Name and ID.
			generatedImage = new Image(customReportItem.Name, customReportItem.ID);
			MemoryStream ms = new MemoryStream();
			linear.drawBarcode(ms);
			// The array is sized from ms.Length after drawing, so it holds exactly the bytes
			// drawBarcode wrote.
			generatedImage.ImageData = new byte[ms.Length];
			ms.Seek(0, SeekOrigin.Begin); // Make sure we read from beginning
			ms.Read(generatedImage.ImageData, 0, (int)ms.Length); // Put stream into byte array
			// The MIME type has to agree with the Png format set on linear above.
			generatedImage.MIMEType = "image/png";
			// FitProportional scales the image into the item's box while keeping its aspect ratio.
			generatedImage.Sizing = Image.Sizings.FitProportional;

			if (maps.Count > 0)
			{
				generatedImage.ImageMap = maps;
			}

			// NewItem is returned on every call, after generatedImage has been replaced.
			return ChangeType.NewItem;
		}
		/// <summary>
		/// No action is attached to the rendered item.
		/// </summary>
		public Action Action
		{
			get
			{
					return null;
			}
		}
		/// <summary>
		/// Write-only; stores the item whose CustomProperties, Name and ID Process reads.
		/// </summary>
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
				// Lazy build: later reads reuse the stored image instead of drawing again.
				if (generatedImage == null)
				{
					Process();
				}
				return generatedImage;
			}
		}
	}
}
