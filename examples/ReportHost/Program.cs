using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using BarcodeLib.Barcode;
using Microsoft.ReportDesigner;
using Rendering2005 = Microsoft.ReportingServices.ReportRendering;
using Rendering2008 = Microsoft.ReportingServices.OnDemandReportRendering;

namespace ReportHost
{
	/// <summary>
	/// Does the reporting server's part, and no more: places each designer item, sets a few of its
	/// properties and paints it; hands the designer's properties to the matching runtime item and
	/// asks it for its image. Every image goes as a PNG into the folder named on the command line.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: ReportHost.exe OUTPUT-FOLDER");
				return 2;
			}
			Directory.CreateDirectory(args[0]);
			Action<string, byte[]> write = (name, png) =>
			{
				File.WriteAllBytes(Path.Combine(args[0], name + ".png"), png);
				Console.WriteLine(name + ".png");
			};

			var linear2005 = new BarcodeLib.Barcode.ReportingService05.LinearReportService();
			linear2005.InitializeNewComponent();
			linear2005.Type = BarcodeType.CODE128;
			linear2005.Data = "Report 2005";
			write("designer2005-linear", Paint(linear2005, (d, g) => d.OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, 400, 200)))));
			write("runtime2005-linear", Render2005(new BarcodeLib.Barcode.ReportingService05CRI.LinearReportServiceCRI(), linear2005.CustomProperties));

			var pdf4172005 = new BarcodeLib.Barcode.ReportingService05.PDF417ReportService();
			pdf4172005.InitializeNewComponent();
			pdf4172005.Data = "PDF417 in a 2005 report";
			pdf4172005.BarWidth = 2;
			write("designer2005-pdf417", Paint(pdf4172005, (d, g) => d.OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, 400, 200)))));
			write("runtime2005-pdf417", Render2005(new BarcodeLib.Barcode.ReportingService05CRI.PDF417ReportServiceCRI(), pdf4172005.CustomProperties));

			var linear2008 = new BarcodeLib.Barcode.ReportingService08.LinearReportService();
			linear2008.InitializeNewComponent();
			linear2008.Type = BarcodeType.EAN13;
			linear2008.Data = "590123412345";
			write("designer2008-linear", Paint(linear2008, (d, g) => d.Draw(g, new ReportItemDrawParams())));
			write("runtime2008-linear", Render2008(new BarcodeLib.Barcode.ReportingService08CRI.LinearReportServiceCRI(), linear2008.CustomProperties));
			write("runtime2008-pdf417", Render2008(new BarcodeLib.Barcode.ReportingService08CRI.PDF417ReportServiceCRI(), pdf4172005.CustomProperties));

			// the Data Matrix items have no designer: their properties are the report's own
			var dataMatrix = new Dictionary<string, string> { { "Data", "Data Matrix in a report" }, { "ModuleSize", "4" }, { "Encoding", "C40" } };
			write("runtime2005-datamatrix", Render2005(new BarcodeLib.Barcode.ReportingService05CRI.DataMatrixReportServiceCRI(), dataMatrix));
			write("runtime2008-datamatrix", Render2008(new BarcodeLib.Barcode.ReportingService08CRI.DataMatrixReportServiceCRI(), dataMatrix));
			return 0;
		}

		/// <summary>
		/// The designer's surface: a white bitmap the item paints on.
		/// </summary>
		public static byte[] Paint<T>(T designer, Action<T, Graphics> paint)
		{
			using (var bitmap = new Bitmap(400, 200))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					paint(designer, g);
				}
				var png = new MemoryStream();
				bitmap.Save(png, ImageFormat.Png);
				return png.ToArray();
			}
		}

		/// <summary>
		/// The 2005 server: the item gets its report item, then is asked for what it renders.
		/// </summary>
		public static byte[] Render2005(Rendering2005.ICustomReportItem item, IDictionary<string, string> properties)
		{
			var reportItem = new Rendering2005.CustomReportItem("Barcode", "1");
			foreach (var property in properties)
			{
				reportItem.CustomProperties.Add(property.Key, property.Value);
			}
			item.CustomItem = reportItem;
			return ((Rendering2005.Image)item.RenderItem).ImageData;
		}

		/// <summary>
		/// The 2008 server: the item defines what it generates, then evaluates its instance.
		/// </summary>
		public static byte[] Render2008(Rendering2008.ICustomReportItem item, IDictionary<string, string> properties)
		{
			var reportItem = new Rendering2008.CustomReportItem { Name = "Barcode" };
			foreach (var property in properties)
			{
				reportItem.CustomProperties.Add(property.Key, property.Value);
			}
			item.GenerateReportItemDefinition(reportItem);
			item.EvaluateReportItemInstance(reportItem);
			return ((Rendering2008.Image)reportItem.GeneratedReportItem).ImageInstance.ImageData;
		}
	}
}
