using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZXing;

namespace BarcodeLib.Tests
{
	/// <summary>
	/// Each dialog of the demo, filled in and drawn as a user does.
	/// </summary>
	public class DemoDialogTests
	{
		static T Field<T>(Form form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Shows the dialog, types the data, presses Draw Barcode, and reads what the barcode
		/// control shows.
		/// </summary>
		static Result DrawAndRead(Form form, string data, string barcodeField, BarcodeFormat format)
		{
			form.Show();
			try
			{
				Field<TextBox>(form, "ctrData").Text = data;
				Field<Button>(form, "ctrDrawBarcode").PerformClick();
				Control barcode = Field<Control>(form, barcodeField);
				using (var bitmap = new Bitmap(barcode.ClientSize.Width, barcode.ClientSize.Height))
				{
					barcode.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
					// the part the barcode was drawn in: the control's Width and Height (pixels here)
					PropertyInfo[] size = { barcode.GetType().GetProperty("Width", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), barcode.GetType().GetProperty("Height", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) };
					var drawn = new Rectangle(0, 0, (int)Math.Ceiling((float)size[0].GetValue(barcode)), (int)Math.Ceiling((float)size[1].GetValue(barcode)));
					var image = new MemoryStream();
					bitmap.Clone(Rectangle.Intersect(drawn, new Rectangle(Point.Empty, bitmap.Size)), bitmap.PixelFormat).Save(image, System.Drawing.Imaging.ImageFormat.Png);
					return Decoder.Read(image, format);
				}
			}
			finally
			{
				Field<Button>(form, "button1").PerformClick();
			}
		}

		/// <summary>
		/// Runs act; each modal dialog it opens is closed as soon as its loop is idle. Gives the
		/// types of the dialogs closed.
		/// </summary>
		static System.Collections.Generic.List<Type> ClosingEachModalDialog(Action act)
		{
			var opened = new System.Collections.Generic.List<Type>();
			EventHandler closeDialog = (sender, e) =>
			{
				foreach (Form dialog in Application.OpenForms.OfType<Form>().Where(form => form.Modal).ToArray())
				{
					opened.Add(dialog.GetType());
					dialog.Close();
				}
			};
			Application.Idle += closeDialog;
			try
			{
				act();
			}
			finally
			{
				Application.Idle -= closeDialog;
			}
			return opened;
		}

		[Fact]
		public void TheMainWindowsButtonsOpenTheirDialogsAndCloseClosesIt()
		{
			var main = new WinDemo.MainForm();
			main.Show();
			var opened = ClosingEachModalDialog(() =>
			{
				foreach (string button in new[] { "btnLinear", "btnPDF417", "button2", "btnDataMatrix" })
				{
					Field<Button>(main, button).PerformClick();
				}
			});
			Assert.Equal(new[] { typeof(WinDemo.LinearForm), typeof(WinDemo.PDF417Form), typeof(WinDemo.QRCodeForm), typeof(WinDemo.DataMatrixForm) }, opened);
			Field<Button>(main, "button1").PerformClick();
			Assert.True(main.IsDisposed);
		}

		[Fact]
		public void LinearDialogDrawsWhatIsTyped()
		{
			Assert.Equal("Linear 42", DrawAndRead(new WinDemo.LinearForm(), "Linear 42", "linear", BarcodeFormat.CODE_128).Text);
		}

		[Fact]
		public void Pdf417DialogDrawsWhatIsTyped()
		{
			Assert.Equal("PDF417 dialog", DrawAndRead(new WinDemo.PDF417Form(), "PDF417 dialog", "barcode", BarcodeFormat.PDF_417).Text);
		}

		[Fact]
		public void QRCodeDialogDrawsWhatIsTyped()
		{
			Assert.Equal("QR dialog", DrawAndRead(new WinDemo.QRCodeForm(), "QR dialog", "qrCode", BarcodeFormat.QR_CODE).Text);
		}

		[Fact]
		public void DataMatrixDialogDrawsWhatIsTyped()
		{
			Assert.Equal("Data Matrix dialog", DrawAndRead(new WinDemo.DataMatrixForm(), "Data Matrix dialog", "dataMatrix", BarcodeFormat.DATA_MATRIX).Text);
		}

		[Fact]
		public void AResolutionTooLargeForAnIntIsRefusedWithAMessage()
		{
			var messages = ClosingEachModalDialog(() =>
			{
				foreach (Form form in new Form[] { new WinDemo.LinearForm(), new WinDemo.PDF417Form(), new WinDemo.QRCodeForm(), new WinDemo.DataMatrixForm() })
				{
					form.Show();
					Field<TextBox>(form, "ctrResolution").Text = "9999999999";
					Field<Button>(form, "ctrDrawBarcode").PerformClick();
					Field<Button>(form, "button1").PerformClick();
				}
			});
			Assert.Equal(4, messages.Count);
		}
	}
}
