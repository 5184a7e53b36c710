/*
 * Serves as the report-designer side of a PDF417 custom report item, wrapping a PDF417RS object
 * that holds the settings and draws the preview. Each public property reads from that object.
 * Setting a property assigns it to the object and then records the resulting value as a string in
 * the CustomProperties bag under the same name. InitializeNewComponent seeds the bag with a fresh
 * object's defaults for every property, and OnPaint draws the in-memory object onto the designer
 * surface. SetCustomProperty is the single write path into the bag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ReportDesigner;
using Microsoft.ReportingServices.Interfaces;

namespace BarcodeLib.Barcode.ReportingService05
{
	[ToolboxBitmap(typeof(PDF417ReportService), "logo.bmp")]
	[LocalizedName("PDF417BarcodeControl2005")]
	[CustomReportItem("PDF417BarcodeControl2005")]
	public class PDF417ReportService : CustomReportItemDesigner
	{
		/// <summary>
		/// Holds every setting: the getters read straight from it and OnPaint draws from it.
		/// </summary>
		private PDF417RS barcode = new PDF417RS();

		/// <summary>
		/// Filled on first use by ChangeService and reused afterwards.
		/// </summary>
		private System.ComponentModel.Design.IComponentChangeService changeService;

		public System.ComponentModel.Design.IComponentChangeService ChangeService()
		{
			if (changeService == null)
			{
				// base.Site must be set when this first runs; later calls return the cached
				// service without asking Site again.
				changeService = (System.ComponentModel.Design.IComponentChangeService)base.Site.GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
			}
			return changeService;
		}

		public override void InitializeNewComponent()
		{
			// Starts from a fresh PDF417RS so the bag receives its defaults, replacing whatever
			// the field held.
			barcode = new PDF417RS();
			// Concatenating with an empty string stores a null Data as an empty string rather than
			// null.
			SetCustomProperty(CustomProperties, "Data", barcode.Data + "");
			SetCustomProperty(CustomProperties, "ProcessTilde", barcode.ProcessTilde.ToString());
			// Encoding is stored here as its integer value, not its enum name.
			SetCustomProperty(CustomProperties, "Encoding", ((int)barcode.Encoding).ToString());
			SetCustomProperty(CustomProperties, "ECL", barcode.ECL.ToString());
			SetCustomProperty(CustomProperties, "Rows", barcode.Rows.ToString());
			SetCustomProperty(CustomProperties, "Columns", barcode.Columns.ToString());
			SetCustomProperty(CustomProperties, "Compact", barcode.Compact.ToString());
			// UOM is stored as its integer value, here and in its setter alike.
			SetCustomProperty(CustomProperties, "UOM", (int)barcode.UOM + "");
			SetCustomProperty(CustomProperties, "BarWidth", barcode.BarWidth.ToString());
			SetCustomProperty(CustomProperties, "BarRatio", barcode.BarRatio.ToString());
			SetCustomProperty(CustomProperties, "LeftMargin", barcode.LeftMargin.ToString());
			SetCustomProperty(CustomProperties, "RightMargin", barcode.RightMargin.ToString());
			SetCustomProperty(CustomProperties, "TopMargin", barcode.TopMargin.ToString());
			SetCustomProperty(CustomProperties, "BottomMargin", barcode.BottomMargin.ToString());
			SetCustomProperty(CustomProperties, "Resolution", barcode.Resolution.ToString());
			SetCustomProperty(CustomProperties, "Rotate", barcode.Rotate.ToString());
			SetCustomProperty(CustomProperties, "ResizeImage", barcode.ResizeImage + "");
			SetCustomProperty(CustomProperties, "ImageWidth", barcode.ImageWidth + "");
			SetCustomProperty(CustomProperties, "ImageHeight", barcode.ImageHeight + "");
		}

		public override void OnPaint(PaintEventArgs e)
		{
			// Drawing uses the in-memory barcode, so the preview shows the values assigned through
			// these properties.
			barcode.drawBarcode(e.Graphics);
		}

		/// <summary>
		/// Overwrites an existing key instead of calling Add, which throws ArgumentException on a
		/// duplicate key; a missing key is added.
		/// </summary>
		private void SetCustomProperty(Dictionary<string, string> properties, string name, string value)
		{
			if (properties.ContainsKey(name))
			{
				properties[name] = value;
				return;
			}
			properties.Add(name, value);
		}

		[Category("Core Settings")]
		[Description("Barcode data value to encode")]
		public string Data
		{
			get
			{
				return barcode.Data;
			}
			set
			{
				barcode.Data = value;
				// The stored string is read back from barcode after the assignment, so it records
				// whatever PDF417RS kept rather than the raw input; every setter below follows the
				// same order.
				SetCustomProperty(CustomProperties, "Data", barcode.Data + "");
			}
		}

		[Description("When enabled, the tilde character (~) can be used to specify special characters in the input data.")]
		[Category("Core Settings")]
		public bool ProcessTilde
		{
			get
			{
				return barcode.ProcessTilde;
			}
			set
			{
				barcode.ProcessTilde = value;
				SetCustomProperty(CustomProperties, "ProcessTilde", barcode.ProcessTilde.ToString());
			}
		}

		[Category("Core Settings")]
		[Description("Specify how the information is encoded in PDF417 barcode.")]
		public PDF417Encoding Encoding
		{
			get
			{
				return barcode.Encoding;
			}
			set
			{
				barcode.Encoding = value;
				// Here Encoding is stored by its enum name through ToString.
				SetCustomProperty(CustomProperties, "Encoding", barcode.Encoding.ToString());
			}
		}

		[Category("Core Settings")]
		[Description("PDF417 error correction level, which enables the data to be restored even if the symbol is partially dirty or damaged.")]
		public PDF417ErrorCorrectionLevel ECL
		{
			get
			{
				return barcode.ECL;
			}
			set
			{
				barcode.ECL = value;
				SetCustomProperty(CustomProperties, "ECL", barcode.ECL.ToString());
			}
		}

		[Description("PDF417 number of rows")]
		[Category("Others")]
		public int Rows
		{
			get
			{
				return barcode.Rows;
			}
			set
			{
				barcode.Rows = value;
				SetCustomProperty(CustomProperties, "Rows", barcode.Rows.ToString());
			}
		}

		[Category("Others")]
		[Description("PDF417 number of columns, 1 - 30. Commonly, the maximum value of 30 is difficult to be read by most scanners.")]
		public int Columns
		{
			get
			{
				return barcode.Columns;
			}
			set
			{
				barcode.Columns = value;
				SetCustomProperty(CustomProperties, "Columns", barcode.Columns.ToString());
			}
		}

		[Description("Determine whether to encode a truncated PDF417 barcode for space concern.")]
		[Category("Others")]
		public bool Compact
		{
			get
			{
				return barcode.Compact;
			}
			set
			{
				barcode.Compact = value;
				SetCustomProperty(CustomProperties, "Compact", barcode.Compact.ToString());
			}
		}

		[Category("Barcode Size")]
		[Description("Unit of measure for all size related settings")]
		public UnitOfMeasure UOM
		{
			get
			{
				return barcode.UOM;
			}
			set
			{
				barcode.UOM = value;
				SetCustomProperty(CustomProperties, "UOM", (int)barcode.UOM + "");
			}
		}

		[Category("Barcode Size")]
		[Description("Barcode module width.")]
		public float BarWidth
		{
			get
			{
				return barcode.BarWidth;
			}
			set
			{
				barcode.BarWidth = value;
				SetCustomProperty(CustomProperties, "BarWidth", barcode.BarWidth.ToString());
			}
		}

		[Category("Barcode Size")]
		[Description("PDF417 module width to module height ratio, 0 - 1.0 inclusive.")]
		public float BarRatio
		{
			get
			{
				return barcode.BarRatio;
			}
			set
			{
				barcode.BarRatio = value;
				SetCustomProperty(CustomProperties, "BarRatio", barcode.BarRatio.ToString());
			}
		}

		[Description("Barcode image left margin")]
		[Category("Barcode Size")]
		public float LeftMargin
		{
			get
			{
				return barcode.LeftMargin;
			}
			set
			{
				barcode.LeftMargin = value;
				SetCustomProperty(CustomProperties, "LeftMargin", barcode.LeftMargin.ToString());
			}
		}

		[Category("Barcode Size")]
		[Description("Barcode image right margin")]
		public float RightMargin
		{
			get
			{
				return barcode.RightMargin;
			}
			set
			{
				barcode.RightMargin = value;
				SetCustomProperty(CustomProperties, "RightMargin", barcode.RightMargin.ToString());
			}
		}

		[Description("Barcode image top margin")]
		[Category("Barcode Size")]
		public float TopMargin
		{
			get
			{
				return barcode.TopMargin;
			}
			set
			{
				barcode.TopMargin = value;
				SetCustomProperty(CustomProperties, "TopMargin", barcode.TopMargin.ToString());
			}
		}

		[Description("Barcode image bottom margin")]
		[Category("Barcode Size")]
		public float BottomMargin
		{
			get
			{
				return barcode.BottomMargin;
			}
			set
			{
				barcode.BottomMargin = value;
				SetCustomProperty(CustomProperties, "BottomMargin", barcode.BottomMargin.ToString());
			}
		}

		[Description("Barcode image resolution in dpi")]
		[Category("Barcode Size")]
		public int Resolution
		{
			get
			{
				return barcode.Resolution;
			}
			set
			{
				barcode.Resolution = value;
				// This setter and the ones below build the string by concatenation, which for
				// these int, enum, bool and float values gives the same text as ToString.
				SetCustomProperty(CustomProperties, "Resolution", barcode.Resolution + "");
			}
		}

		[Category("Others")]
		[Description("Barcode image orientation")]
		public RotateOrientation Rotate
		{
			get
			{
				return barcode.Rotate;
			}
			set
			{
				barcode.Rotate = value;
				SetCustomProperty(CustomProperties, "Rotate", barcode.Rotate + "");
			}
		}

		/// <summary>
		/// ResizeImage, ImageWidth and ImageHeight carry no Category or Description, so the
		/// property grid lists them under its default category.
		/// </summary>
		public bool ResizeImage
		{
			get
			{
				return barcode.ResizeImage;
			}
			set
			{
				barcode.ResizeImage = value;
				SetCustomProperty(CustomProperties, "ResizeImage", barcode.ResizeImage + "");
			}
		}

		public float ImageWidth
		{
			get
			{
				return barcode.ImageWidth;
			}
			set
			{
				barcode.ImageWidth = value;
				SetCustomProperty(CustomProperties, "ImageWidth", barcode.ImageWidth + "");
			}
		}

		public float ImageHeight
		{
			get
			{
				return barcode.ImageHeight;
			}
			set
			{
				barcode.ImageHeight = value;
				SetCustomProperty(CustomProperties, "ImageHeight", barcode.ImageHeight + "");
			}
		}
	}
}
