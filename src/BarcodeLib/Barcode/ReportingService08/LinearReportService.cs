/*
 * Acts as the report-designer item for a linear barcode: a LinearRS object in barcode2008 holds
 * the settings and does the drawing. Each public property reads from barcode2008. On set, each
 * property also writes a string copy of the value into the designer's CustomProperties through
 * SetParameter. InitializeNewComponent seeds CustomProperties with one key per setting from a
 * fresh LinearRS, so the keys exist before any property is edited. Draw paints whatever state
 * barcode2008 holds when it is called. The Category and Description attributes supply the grouping
 * and help text shown in the designer's property grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using Microsoft.ReportDesigner;
using Microsoft.ReportingServices.Interfaces;
using BarcodeLib;

namespace BarcodeLib.Barcode.ReportingService08
{
	/// <summary>
	/// CustomReportItem names the report item type this designer serves, and ToolboxBitmap takes
	/// the toolbox icon from the resource logo.bmp in this type's assembly.
	/// </summary>
	[LocalizedName("LinearBarcodeControl2008"), CustomReportItem("LinearBarcodeControl2008"), ToolboxBitmap(typeof(LinearReportService), "logo.bmp")]
	public class LinearReportService : CustomReportItemDesigner
	{
		/// <summary>
		/// Holds the live settings read by every property getter and by Draw.
		/// InitializeNewComponent replaces this instance, so anything assigned to it before that
		/// call is discarded.
		/// </summary>
		private LinearRS barcode2008 = new LinearRS();

		#region Rendering
		/// <summary>
		/// Ignores propertyname and returns an empty string for every key; CustomProperties is not
		/// read here.
		/// </summary>
		public string GetCustomProperty(string propertyname)
		{
			return "";
		}

		/// <summary>
		/// Returns without storing value; values reach CustomProperties only through the typed
		/// property setters and InitializeNewComponent.
		/// </summary>
		public void SetCustomProperty(string propertyname, string value)
		{
			return;
		}

		/// <summary>
		/// Rebuilds barcode2008 with its defaults and adds one CustomProperties entry per setting,
		/// with TextFont split over five keys. It calls Add directly, so unlike SetParameter it
		/// does not check whether a key is already present.
		/// </summary>
		public override void InitializeNewComponent()
		{
			barcode2008 = new LinearRS();
			//---Initialize properties
			this.CustomProperties.Add("Type", barcode2008.Type.ToString());
			// Data is added as the raw string here, without the null-to-empty mapping that the
			// Data setter applies.
			this.CustomProperties.Add("Data", barcode2008.Data);
			this.CustomProperties.Add("AddCheckSum", barcode2008.AddCheckSum.ToString());
			// UOM is stored as its integer enum value, not its name, and the UOM setter uses the
			// same form, so code reading this key must parse an integer.
			this.CustomProperties.Add("UOM", ((int)barcode2008.UOM).ToString());
			// Float and bool values go through ToString(), so floats use the current culture's
			// number format and bools become True or False.
			this.CustomProperties.Add("BarWidth", barcode2008.BarWidth.ToString());
			this.CustomProperties.Add("BarHeight", barcode2008.BarHeight.ToString());
			this.CustomProperties.Add("LeftMargin", barcode2008.LeftMargin.ToString());
			this.CustomProperties.Add("TopMargin", barcode2008.TopMargin.ToString());
			this.CustomProperties.Add("Resolution", barcode2008.Resolution.ToString());
			this.CustomProperties.Add("Rotate", barcode2008.Rotate.ToString());
			this.CustomProperties.Add("ShowText", barcode2008.ShowText.ToString());
			// TextFont is not stored as one value: name, size and the bold, italic and underline
			// flags each get their own key, and the TextFont setter rewrites all five together.
			this.CustomProperties.Add("TextFontName", barcode2008.TextFont.Name);
			this.CustomProperties.Add("TextFontSize", barcode2008.TextFont.Size.ToString());
			this.CustomProperties.Add("TextFontBold", barcode2008.TextFont.Bold.ToString());
			this.CustomProperties.Add("TextFontItalic", barcode2008.TextFont.Italic.ToString());
			this.CustomProperties.Add("TextFontUnderline", barcode2008.TextFont.Underline.ToString());
			this.CustomProperties.Add("SData", barcode2008.SData);
			this.CustomProperties.Add("SSeparation", barcode2008.SSeparation.ToString());
			this.CustomProperties.Add("UPCENumber", barcode2008.UPCENumber.ToString());
			this.CustomProperties.Add("InterGap", barcode2008.InterGap.ToString());
			this.CustomProperties.Add("N", barcode2008.N.ToString());
			this.CustomProperties.Add("ShowStartStopChar", barcode2008.ShowStartStopChar.ToString());
			// BearerBars, CodabarStartChar and CodabarStopChar are written here as integer enum
			// values.
			this.CustomProperties.Add("BearerBars", ((int)barcode2008.BearerBars).ToString());
			this.CustomProperties.Add("BearerBarWidth", barcode2008.BearerBarWidth.ToString());
			this.CustomProperties.Add("ProcessTilde", barcode2008.ProcessTilde.ToString());
			this.CustomProperties.Add("CodabarStartChar", ((int)barcode2008.CodabarStartChar).ToString());
			this.CustomProperties.Add("CodabarStopChar", ((int)barcode2008.CodabarStopChar).ToString());
			this.CustomProperties.Add("BarHeightRatio", barcode2008.BarHeightRatio.ToString());
			this.CustomProperties.Add("ResizeImage", barcode2008.ResizeImage.ToString());
			this.CustomProperties.Add("ImageWidth", barcode2008.ImageWidth.ToString());
			this.CustomProperties.Add("ImageHeight", barcode2008.ImageHeight.ToString());
		}
		
		/// <summary>
		/// Draws the current barcode2008 state onto the designer's Graphics;
		/// reportItemDrawParameters is not passed on, so nothing from it reaches the drawing.
		/// </summary>
		public override void Draw(System.Drawing.Graphics graphics, ReportItemDrawParams reportItemDrawParameters)
		{
			barcode2008.drawBarcode(graphics);
		}

		/// <summary>
		/// Upserts one string value: it replaces the value when key is present and adds it
		/// otherwise, so a setter never attempts a second Add of the same key.
		/// </summary>
		private void SetParameter(IDictionary<string, string> customProperties, string key, string value)
		{
			if (customProperties.ContainsKey(key))
			{
				customProperties[key] = value;
			}
			else
			{
				customProperties.Add(key, value);
			}
			return;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Every property below follows one pattern. The getter reads barcode2008. The setter
		/// assigns barcode2008 first, then stores the value read back from it. As a result,
		/// whatever LinearRS returns after the assignment is what lands in CustomProperties.
		/// </summary>
		[Category("Core Settings"), Description("Barcode symbology type.")]
		public BarcodeType Type { get { return barcode2008.Type; } set { barcode2008.Type = value; SetParameter(this.CustomProperties, "Type", barcode2008.Type.ToString()); } }
		/// <summary>
		/// A null Data is written to CustomProperties as an empty string.
		/// </summary>
		[Category("Core Settings"), Description("Barcode data to be encoded.")]
		public string Data { get { return barcode2008.Data; } set { barcode2008.Data = value; SetParameter(this.CustomProperties, "Data", barcode2008.Data == null ? "" : barcode2008.Data); } }
		[Category("Core Settings"), Description("Determine whether to add checksum digit(s) to the end of barcode data.")]
		public bool AddCheckSum { get { return barcode2008.AddCheckSum; } set { barcode2008.AddCheckSum = value; SetParameter(this.CustomProperties, "AddCheckSum", barcode2008.AddCheckSum.ToString()); } }
		[Category("Barcode Size"), Description("Unit of measure for all size related settings.")]
		public UnitOfMeasure UOM { get { return barcode2008.UOM; } set { barcode2008.UOM = value; SetParameter(this.CustomProperties, "UOM", ((int)barcode2008.UOM).ToString()); } }
		[Category("Barcode Size"), Description("Barcode module width (the narrowest bar width).")]
		public float BarWidth { get { return barcode2008.BarWidth; } set { barcode2008.BarWidth = value; SetParameter(this.CustomProperties, "BarWidth", barcode2008.BarWidth.ToString()); } }
		[Category("Barcode Size"), Description("Barcode module height (bar height).")]
		public float BarHeight { get { return barcode2008.BarHeight; } set { barcode2008.BarHeight = value; SetParameter(this.CustomProperties, "BarHeight", barcode2008.BarHeight.ToString()); } }
		[Category("Barcode Size"), Description("Barcode image left margin.")]
		public float LeftMargin { get { return barcode2008.LeftMargin; } set { barcode2008.LeftMargin = value; SetParameter(this.CustomProperties, "LeftMargin", barcode2008.LeftMargin.ToString()); } }
		[Category("Barcode Size"), Description("Barcode image top margin.")]
		public float TopMargin { get { return barcode2008.TopMargin; } set { barcode2008.TopMargin = value; SetParameter(this.CustomProperties, "TopMargin", barcode2008.TopMargin.ToString()); } }
		[Category("Barcode Size"), Description("Barcode image resolution in api.")]
		public int Resolution { get { return barcode2008.Resolution; } set { barcode2008.Resolution = value; SetParameter(this.CustomProperties, "Resolution", barcode2008.Resolution.ToString()); } }
		[Category("Others"), Description("Barcode image orientation.")]
		public RotateOrientation Rotate { get { return barcode2008.Rotate; } set { barcode2008.Rotate = value; SetParameter(this.CustomProperties, "Rotate", barcode2008.Rotate.ToString()); } }
		[Category("Text Style"), Description("Determine whether to display barcode data (human-readable text).")]
		public bool ShowText { get { return barcode2008.ShowText; } set { barcode2008.ShowText = value; SetParameter(this.CustomProperties, "ShowText", barcode2008.ShowText.ToString()); } }
		/// <summary>
		/// Setting TextFont rewrites all five TextFont* keys from the font read back from
		/// barcode2008, with a null Name stored as an empty string.
		/// </summary>
		[Category("Text Style"), Description("Barcode human-readable text (data) font style.")]
		public Font TextFont { get { return barcode2008.TextFont; } set { barcode2008.TextFont = value; SetParameter(this.CustomProperties, "TextFontName", barcode2008.TextFont.Name == null ? "" : barcode2008.TextFont.Name); SetParameter(this.CustomProperties, "TextFontSize", barcode2008.TextFont.Size.ToString()); SetParameter(this.CustomProperties, "TextFontBold", barcode2008.TextFont.Bold.ToString()); SetParameter(this.CustomProperties, "TextFontItalic", barcode2008.TextFont.Italic.ToString()); SetParameter(this.CustomProperties, "TextFontUnderline", barcode2008.TextFont.Underline.ToString()); } }
		/// <summary>
		/// SData is passed to SetParameter as it is, without the empty-string substitution used for
		/// Data.
		/// </summary>
		[Category("Others"), Description("Supplement data which should be 2 or 5 digits. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
		public string SData { get { return barcode2008.SData; } set { barcode2008.SData = value; SetParameter(this.CustomProperties, "SData", barcode2008.SData); } }
		[Category("Others"), Description("Separation between the barcode and the supplement symbology. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
		public float SSeparation { get { return barcode2008.SSeparation; } set { barcode2008.SSeparation = value; SetParameter(this.CustomProperties, "SSeparation", barcode2008.SSeparation.ToString()); } }
		[Category("Others"), Description("Determine the encoding system in UPC-E. UPCE Number System. Valid values are 0 and 1.")]
		public int UPCENumber { get { return barcode2008.UPCENumber; } set { barcode2008.UPCENumber = value; SetParameter(this.CustomProperties, "UPCENumber", barcode2008.UPCENumber.ToString()); } }
		[Category("Others"), Description("The space between two characters in Code 39 whose value is a multiple of X.")]
		public float InterGap { get { return barcode2008.InterGap; } set { barcode2008.InterGap = value; SetParameter(this.CustomProperties, "InterGap", barcode2008.InterGap.ToString()); } }
		/// <summary>
		/// The 2.0 to 3.0 range in the description is not checked by this setter.
		/// </summary>
		[Category("Others"), Description("Wide bar to the narrowest bar ratio, 2.0 - 3.0 inclusive. Only available for CODABAR, CODE2OF5, CODE39, ITF14, IDENTCODE and INTERLEAVED25.")]
		public float N { get { return barcode2008.N; } set { barcode2008.N = value; SetParameter(this.CustomProperties, "N", barcode2008.N.ToString()); } }
		[Category("Others"), Description("Determine whether to display the start and stop characters (*) on both sides of Code 39 barcode.")]
		public bool ShowStartStopChar { get { return barcode2008.ShowStartStopChar; } set { barcode2008.ShowStartStopChar = value; SetParameter(this.CustomProperties, "ShowStartStopChar", barcode2008.ShowStartStopChar.ToString()); } }
		/// <summary>
		/// The empty Description leaves BearerBars without help text in the property grid.
		/// </summary>
		[Category("ITF14"), Description("")]
		public BearerBar BearerBars { get { return barcode2008.BearerBars; } set { barcode2008.BearerBars = value; SetParameter(this.CustomProperties, "BearerBars", barcode2008.BearerBars.ToString()); } }
		[Category("Code128"), Description("When enabled, the tilde character (~) can be used to specify special characters in the input data of Code 39, Code 128, and EAN128.")]
		public bool ProcessTilde { get { return barcode2008.ProcessTilde; } set { barcode2008.ProcessTilde = value; SetParameter(this.CustomProperties, "ProcessTilde", barcode2008.ProcessTilde.ToString()); } }
		[Category("Codabar"), Description("Codabar start character. Valid values are A, B, C and D.")]
		public CodabarStartStopChar CodabarStartChar { get { return barcode2008.CodabarStartChar; } set { barcode2008.CodabarStartChar = value; SetParameter(this.CustomProperties, "CodabarStartChar", barcode2008.CodabarStartChar.ToString()); } }
		[Category("Codabar"), Description("Codabar stop character. Valid values are A, B, C and D.")]
		public CodabarStartStopChar CodabarStopChar { get { return barcode2008.CodabarStopChar; } set { barcode2008.CodabarStopChar = value; SetParameter(this.CustomProperties, "CodabarStopChar", barcode2008.CodabarStopChar.ToString()); } }
		[Category("Others"), Description("Short bar to tall bar ratio, 0 - 1.0 inclusive. Only available for PLANET and POSTNET.")]
		public float BarHeightRatio { get { return barcode2008.BarHeightRatio; } set { barcode2008.BarHeightRatio = value; SetParameter(this.CustomProperties, "BarHeightRatio", barcode2008.BarHeightRatio.ToString()); } }
		/// <summary>
		/// ResizeImage, ImageWidth, ImageHeight and BearerBarWidth carry no Category or
		/// Description, so the property grid lists them in its default group with no help text.
		/// </summary>
		public bool ResizeImage { get { return barcode2008.ResizeImage; } set { barcode2008.ResizeImage = value; SetParameter(this.CustomProperties, "ResizeImage", barcode2008.ResizeImage.ToString()); } }
		public float ImageWidth { get { return barcode2008.ImageWidth; } set { barcode2008.ImageWidth = value; SetParameter(this.CustomProperties, "ImageWidth", barcode2008.ImageWidth.ToString()); } }
		public float ImageHeight { get { return barcode2008.ImageHeight; } set { barcode2008.ImageHeight = value; SetParameter(this.CustomProperties, "ImageHeight", barcode2008.ImageHeight.ToString()); } }
		public float BearerBarWidth { get { return barcode2008.BearerBarWidth; } set { barcode2008.BearerBarWidth = value; SetParameter(this.CustomProperties, "BearerBarWidth", barcode2008.BearerBarWidth.ToString()); } }
		#endregion
	}
}
