/*
 * Checks the barcode report items against both report rendering object models, aliased
 * Rendering2005 and Rendering2008, through ReportHost.Program. Main renders every item into PNG
 * files in a fresh temporary folder, and each file is then read back. Render2005 and Render2008
 * take a custom report item and a property set and return PNG bytes. This lets properties set in
 * the designer, and properties that are null, be compared with a default rendering. The 2008 null
 * case drives the item directly: it generates the definition first, evaluates it second, then
 * reads the generated Image's data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BarcodeLib.Barcode;
using Xunit;
using ZXing;
using Rendering2005 = Microsoft.ReportingServices.ReportRendering;
using Rendering2008 = Microsoft.ReportingServices.OnDemandReportRendering;

namespace BarcodeLib.Tests
{
	public class ReportItemTests
	{
		[Fact]
		public void TheHostWritesAReadableImageOfEveryItem()
		{
			// A new GUID in the name gives each run its own folder; Main gets it as its only
			// argument and must return 0.
			string folder = Path.Combine(Path.GetTempPath(), "reporthost-" + Guid.NewGuid());
			Assert.Equal(0, ReportHost.Program.Main(new[] { folder }));
			var expected = new Dictionary<string, Tuple<BarcodeFormat, string>>
			{
				{ "designer2005-linear", Tuple.Create(BarcodeFormat.CODE_128, "Report 2005") },
				{ "runtime2005-linear", Tuple.Create(BarcodeFormat.CODE_128, "Report 2005") },
				{ "designer2005-pdf417", Tuple.Create(BarcodeFormat.PDF_417, "PDF417 in a 2005 report") },
				{ "runtime2005-pdf417", Tuple.Create(BarcodeFormat.PDF_417, "PDF417 in a 2005 report") },
				{ "designer2008-linear", Tuple.Create(BarcodeFormat.EAN_13, "5901234123457") },
				{ "runtime2008-linear", Tuple.Create(BarcodeFormat.EAN_13, "5901234123457") },
				{ "runtime2008-pdf417", Tuple.Create(BarcodeFormat.PDF_417, "PDF417 in a 2005 report") },
				{ "runtime2005-datamatrix", Tuple.Create(BarcodeFormat.DATA_MATRIX, "Data Matrix in a report") },
				{ "runtime2008-datamatrix", Tuple.Create(BarcodeFormat.DATA_MATRIX, "Data Matrix in a report") },
			};
			foreach (var item in expected)
			{
				// Each file name is the dictionary key plus .png; the value pairs the reader
				// format with the expected text.
				var image = new MemoryStream(File.ReadAllBytes(Path.Combine(folder, item.Key + ".png")));
				Result result = Decoder.Read(image, item.Value.Item1);
				// The key is the failure message, so a failed decode names the item.
				Assert.True(result != null, item.Key);
				Assert.Equal(item.Value.Item2, result.Text);
			}
		}

		[Fact]
		public void ADesignerPropertyReachesTheRuntimeItem()
		{
			var designer2005 = new BarcodeLib.Barcode.ReportingService05.LinearReportService();
			designer2005.InitializeNewComponent();
			designer2005.Type = BarcodeType.UPCE;
			designer2005.Data = "123456";
			// UPCENumber 1 appears as the leading digit of the read text 11234562, followed by the
			// six data digits and the check digit 2.
			designer2005.UPCENumber = 1;
			var designer2008 = new BarcodeLib.Barcode.ReportingService08.LinearReportService();
			designer2008.InitializeNewComponent();
			designer2008.Type = BarcodeType.UPCE;
			designer2008.Data = "123456";
			designer2008.UPCENumber = 1;
			// The designer objects only collect properties; their CustomProperties are handed to
			// new runtime items, so a property lost on the way would change the read text.
			byte[] png2005 = ReportHost.Program.Render2005(new BarcodeLib.Barcode.ReportingService05CRI.LinearReportServiceCRI(), designer2005.CustomProperties);
			byte[] png2008 = ReportHost.Program.Render2008(new BarcodeLib.Barcode.ReportingService08CRI.LinearReportServiceCRI(), designer2008.CustomProperties);
			foreach (byte[] png in new[] { png2005, png2008 })
			{
				Assert.Equal("11234562", Decoder.Read(new MemoryStream(png), BarcodeFormat.UPC_E).Text);
			}
		}

		[Fact]
		public void APropertyThatEvaluatesToNullGivesTheDefault()
		{
			var none = new Dictionary<string, string>();
			foreach (Type type in new[] { typeof(Barcode.ReportingService05CRI.LinearReportServiceCRI), typeof(Barcode.ReportingService05CRI.PDF417ReportServiceCRI), typeof(Barcode.ReportingService05CRI.DataMatrixReportServiceCRI) })
			{
				// A Data entry holding null must render the same bytes as no entries at all, for
				// each of the three item kinds.
				byte[] png = ReportHost.Program.Render2005((Rendering2005.ICustomReportItem)Activator.CreateInstance(type), new Dictionary<string, string> { { "Data", null } });
				Assert.Equal(ReportHost.Program.Render2005((Rendering2005.ICustomReportItem)Activator.CreateInstance(type), none), png);
			}
			foreach (Type type in new[] { typeof(Barcode.ReportingService08CRI.LinearReportServiceCRI), typeof(Barcode.ReportingService08CRI.PDF417ReportServiceCRI), typeof(Barcode.ReportingService08CRI.DataMatrixReportServiceCRI) })
			{
				// an expression whose value is null, such as an empty data field
				var report = new Rendering2008.CustomReportItem { Name = "Barcode" };
				report.CustomProperties.Add("Data", "=Fields!Code.Value");
				// IsExpression marks the string as an expression, so it is not drawn as literal
				// text.
				report.CustomProperties["Data"].Value.IsExpression = true;
				var item = (Rendering2008.ICustomReportItem)Activator.CreateInstance(type);
				// The definition is generated before the instance is evaluated, and only after
				// both is GeneratedReportItem read as an Image.
				item.GenerateReportItemDefinition(report);
				item.EvaluateReportItemInstance(report);
				byte[] png = ((Rendering2008.Image)report.GeneratedReportItem).ImageInstance.ImageData;
				Assert.Equal(ReportHost.Program.Render2008((Rendering2008.ICustomReportItem)Activator.CreateInstance(type), none), png);
			}
		}
	}
}
