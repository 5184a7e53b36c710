/*
 * Copies the form's text boxes and combo boxes onto a LinearWinForm control, then redraws it or
 * writes its image to a file the user picks. Draw and Save both call verifyInputs first and then
 * drawBarcode, so a saved image always reflects the current inputs. Load sets the combo defaults
 * and draws a CODE128 of "Code 128" before any click. drawBarcode parses the combo texts, so the
 * item strings must parse as BarcodeType names and as booleans.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using BarcodeLib.Barcode;
using BarcodeLib.Barcode.Linear;

namespace WinDemo
{
	/// <summary>
	/// Demo form that copies user inputs onto a LinearWinForm control and redraws or saves it.
	/// </summary>
	public class LinearForm : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Label label1;
		private TextBox ctrData;
		private Label label2;
		private TextBox ctrSData;
		private Label label3;
		private ComboBox ctrType;
		private Label label4;
		private ComboBox ctrAddCheckSum;
		private Label label5;
		private ComboBox ctrShowText;
		private Label label6;
		private ComboBox ctrImageFormat;
		private Label label7;
		private ComboBox ctrUOM;
		private Label label8;
		private TextBox ctrBarWidth;
		private Label label9;
		private TextBox ctrBarHeight;
		private Label label10;
		private TextBox ctrLeftMargin;
		private Label label11;
		private TextBox ctrTopMargin;
		private Label label12;
		private TextBox ctrResolution;
		private Label label13;
		private Button ctrDrawBarcode;
		private Button ctrSaveImage;
		private Button button1;
		private SaveFileDialog saveFileDialog1;
		private LinearWinForm linear;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new Label();
			ctrData = new TextBox();
			label2 = new Label();
			ctrSData = new TextBox();
			label3 = new Label();
			ctrType = new ComboBox();
			label4 = new Label();
			ctrAddCheckSum = new ComboBox();
			label5 = new Label();
			ctrShowText = new ComboBox();
			label6 = new Label();
			ctrImageFormat = new ComboBox();
			label7 = new Label();
			ctrUOM = new ComboBox();
			label8 = new Label();
			ctrBarWidth = new TextBox();
			label9 = new Label();
			ctrBarHeight = new TextBox();
			label10 = new Label();
			ctrLeftMargin = new TextBox();
			label11 = new Label();
			ctrTopMargin = new TextBox();
			label12 = new Label();
			ctrResolution = new TextBox();
			label13 = new Label();
			ctrDrawBarcode = new Button();
			ctrSaveImage = new Button();
			button1 = new Button();
			saveFileDialog1 = new SaveFileDialog();
			linear = new LinearWinForm();
			SuspendLayout();
			// 
			// linear
			// 
			linear.Location = new System.Drawing.Point(20, 10);
			linear.Name = "linear";
			linear.Size = new System.Drawing.Size(630, 230);
			linear.TabIndex = 15;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(20, 253);
			label1.Name = "label1";
			label1.Text = "Barcode Data";
			// 
			// ctrData
			// 
			ctrData.Location = new System.Drawing.Point(140, 250);
			ctrData.Name = "ctrData";
			ctrData.Size = new System.Drawing.Size(180, 20);
			ctrData.TabIndex = 0;
			ctrData.Text = "Code 128";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(20, 283);
			label2.Name = "label2";
			label2.Text = "Supplement Data";
			// 
			// ctrSData
			// 
			ctrSData.Location = new System.Drawing.Point(140, 280);
			ctrSData.Name = "ctrSData";
			ctrSData.Size = new System.Drawing.Size(180, 20);
			ctrSData.TabIndex = 1;
			ctrSData.Text = "";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(20, 313);
			label3.Name = "label3";
			label3.Text = "Barcode Type";
			// 
			// ctrType
			// 
			ctrType.DropDownStyle = ComboBoxStyle.DropDownList;
			ctrType.FormattingEnabled = true;
			ctrType.Items.AddRange(new object[] { "CODABAR", "CODE93", "CODE128", "CODE128C", "EAN128", "CODE39", "CODE2OF5", "INTERLEAVED25", "ITF14", "IDENTCODE", "POSTNET", "PLANET", "EAN8", "EAN13", "UPCA", "UPCE", "ISBN", "ISSN", "RSSLIMITED", "RSS14STACKEDOMNI", "RSSEXPANDEDSTACKED" });
			ctrType.Location = new System.Drawing.Point(140, 310);
			ctrType.Name = "ctrType";
			ctrType.Size = new System.Drawing.Size(180, 21);
			ctrType.TabIndex = 2;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(20, 343);
			label4.Name = "label4";
			label4.Text = "Add Check Sum";
			// 
			// ctrAddCheckSum
			// 
			ctrAddCheckSum.DropDownStyle = ComboBoxStyle.DropDownList;
			ctrAddCheckSum.FormattingEnabled = true;
			ctrAddCheckSum.Items.AddRange(new object[] { "True", "False" });
			ctrAddCheckSum.Location = new System.Drawing.Point(140, 340);
			ctrAddCheckSum.Name = "ctrAddCheckSum";
			ctrAddCheckSum.Size = new System.Drawing.Size(180, 21);
			ctrAddCheckSum.TabIndex = 3;
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(20, 373);
			label5.Name = "label5";
			label5.Text = "Show Text";
			// 
			// ctrShowText
			// 
			ctrShowText.DropDownStyle = ComboBoxStyle.DropDownList;
			ctrShowText.FormattingEnabled = true;
			ctrShowText.Items.AddRange(new object[] { "True", "False" });
			ctrShowText.Location = new System.Drawing.Point(140, 370);
			ctrShowText.Name = "ctrShowText";
			ctrShowText.Size = new System.Drawing.Size(180, 21);
			ctrShowText.TabIndex = 4;
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(20, 403);
			label6.Name = "label6";
			label6.Text = "Image Format";
			// 
			// ctrImageFormat
			// 
			ctrImageFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			ctrImageFormat.FormattingEnabled = true;
			ctrImageFormat.Items.AddRange(new object[] { "GIF", "BMP", "JPEG" });
			ctrImageFormat.Location = new System.Drawing.Point(140, 400);
			ctrImageFormat.Name = "ctrImageFormat";
			ctrImageFormat.Size = new System.Drawing.Size(180, 21);
			ctrImageFormat.TabIndex = 5;
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(350, 253);
			label7.Name = "label7";
			label7.Text = "Unit of Measure";
			// 
			// ctrUOM
			// 
			ctrUOM.DropDownStyle = ComboBoxStyle.DropDownList;
			ctrUOM.FormattingEnabled = true;
			ctrUOM.Items.AddRange(new object[] { "Pixel", "CM", "Inch" });
			ctrUOM.Location = new System.Drawing.Point(470, 250);
			ctrUOM.Name = "ctrUOM";
			ctrUOM.Size = new System.Drawing.Size(180, 21);
			ctrUOM.TabIndex = 6;
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(350, 283);
			label8.Name = "label8";
			label8.Text = "Bar Width";
			// 
			// ctrBarWidth
			// 
			ctrBarWidth.Location = new System.Drawing.Point(470, 280);
			ctrBarWidth.Name = "ctrBarWidth";
			ctrBarWidth.Size = new System.Drawing.Size(180, 20);
			ctrBarWidth.TabIndex = 7;
			ctrBarWidth.Text = "1";
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Location = new System.Drawing.Point(350, 313);
			label9.Name = "label9";
			label9.Text = "Bar Height";
			// 
			// ctrBarHeight
			// 
			ctrBarHeight.Location = new System.Drawing.Point(470, 310);
			ctrBarHeight.Name = "ctrBarHeight";
			ctrBarHeight.Size = new System.Drawing.Size(180, 20);
			ctrBarHeight.TabIndex = 8;
			ctrBarHeight.Text = "80";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Location = new System.Drawing.Point(350, 343);
			label10.Name = "label10";
			label10.Text = "Left Margin";
			// 
			// ctrLeftMargin
			// 
			ctrLeftMargin.Location = new System.Drawing.Point(470, 340);
			ctrLeftMargin.Name = "ctrLeftMargin";
			ctrLeftMargin.Size = new System.Drawing.Size(180, 20);
			ctrLeftMargin.TabIndex = 9;
			ctrLeftMargin.Text = "10";
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Location = new System.Drawing.Point(350, 373);
			label11.Name = "label11";
			label11.Text = "Top Margin";
			// 
			// ctrTopMargin
			// 
			ctrTopMargin.Location = new System.Drawing.Point(470, 370);
			ctrTopMargin.Name = "ctrTopMargin";
			ctrTopMargin.Size = new System.Drawing.Size(180, 20);
			ctrTopMargin.TabIndex = 10;
			ctrTopMargin.Text = "10";
			// 
			// label12
			// 
			label12.AutoSize = true;
			label12.Location = new System.Drawing.Point(350, 403);
			label12.Name = "label12";
			label12.Text = "Resolution";
			// 
			// ctrResolution
			// 
			ctrResolution.Location = new System.Drawing.Point(470, 400);
			ctrResolution.Name = "ctrResolution";
			ctrResolution.Size = new System.Drawing.Size(180, 20);
			ctrResolution.TabIndex = 11;
			ctrResolution.Text = "96";
			// 
			// label13
			// 
			label13.AutoSize = true;
			label13.Location = new System.Drawing.Point(655, 403);
			label13.Name = "label13";
			label13.Text = "dpi";
			// 
			// ctrDrawBarcode
			// 
			ctrDrawBarcode.Location = new System.Drawing.Point(20, 440);
			ctrDrawBarcode.Name = "ctrDrawBarcode";
			ctrDrawBarcode.Size = new System.Drawing.Size(150, 28);
			ctrDrawBarcode.TabIndex = 12;
			ctrDrawBarcode.Text = "Draw Barcode";
			ctrDrawBarcode.UseVisualStyleBackColor = true;
			ctrDrawBarcode.Click += new System.EventHandler(ctrDrawBarcode_Click);
			// 
			// ctrSaveImage
			// 
			ctrSaveImage.Location = new System.Drawing.Point(250, 440);
			ctrSaveImage.Name = "ctrSaveImage";
			ctrSaveImage.Size = new System.Drawing.Size(150, 28);
			ctrSaveImage.TabIndex = 13;
			ctrSaveImage.Text = "Save Image";
			ctrSaveImage.UseVisualStyleBackColor = true;
			ctrSaveImage.Click += new System.EventHandler(ctrSaveImage_Click);
			// 
			// button1
			// 
			button1.Location = new System.Drawing.Point(480, 440);
			button1.Name = "button1";
			button1.Size = new System.Drawing.Size(150, 28);
			button1.TabIndex = 14;
			button1.Text = "Close";
			button1.UseVisualStyleBackColor = true;
			button1.Click += new System.EventHandler(button1_Click);
			// 
			// LinearForm
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(690, 470);
			Controls.Add(linear);
			Controls.Add(button1);
			Controls.Add(ctrSaveImage);
			Controls.Add(ctrDrawBarcode);
			Controls.Add(label13);
			Controls.Add(ctrResolution);
			Controls.Add(label12);
			Controls.Add(ctrTopMargin);
			Controls.Add(label11);
			Controls.Add(ctrLeftMargin);
			Controls.Add(label10);
			Controls.Add(ctrBarHeight);
			Controls.Add(label9);
			Controls.Add(ctrBarWidth);
			Controls.Add(label8);
			Controls.Add(ctrUOM);
			Controls.Add(label7);
			Controls.Add(ctrImageFormat);
			Controls.Add(label6);
			Controls.Add(ctrShowText);
			Controls.Add(label5);
			Controls.Add(ctrAddCheckSum);
			Controls.Add(label4);
			Controls.Add(ctrType);
			Controls.Add(label3);
			Controls.Add(ctrSData);
			Controls.Add(label2);
			Controls.Add(ctrData);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			Name = "LinearForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Linear Barcode";
			Load += new System.EventHandler(LinearForm_Load);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

		public LinearForm()
		{ InitializeComponent(); }

		private void LinearForm_Load(object sender, EventArgs e)
		{
			//SETUP THE COMBO BOXES DEFAULT VALUES/POSITION
			ctrType.SelectedIndex = 2;
			// Index 1 is "False", so the check sum is off by default; the other three pick "True",
			// "GIF" and "Pixel".
			ctrAddCheckSum.SelectedIndex = 1;
			ctrShowText.SelectedIndex = 0;
			ctrImageFormat.SelectedIndex = 0;
			ctrUOM.SelectedIndex = 0;
			//SET THE BARCODE TO DEFAULT AND DRAW THE BARCODE
			linear.Type = BarcodeType.CODE128;
			linear.Data = "Code 128";
			linear.Refresh();
		}

		private void ctrDrawBarcode_Click(object sender, EventArgs e){ if (verifyInputs()) { drawBarcode(); } }

		private bool verifyInputs()
		{
			string ErrorMessage = "";
			// Every check runs, and each failure overwrites the message and focus. Only the last
			// failing field is reported: with empty data and a bar width of "abc", the width
			// message shows and the width box gets focus.
			if (ctrData.Text.Trim().Equals(""))
			{
				ErrorMessage = "Barcode data cannot be empty.";
				ctrData.Focus();
			}
			try
			{
				float xValue = float.Parse(ctrBarWidth.Text);
				// Bar width and height must be above zero, while the margins checked below may be
				// zero. Throwing FormatException sends a bad value to the same catch as unparsable
				// text.
				if (xValue <= 0)
					throw (new FormatException());
			}
			catch (FormatException) { ErrorMessage = "float only for bar width."; ctrBarWidth.Focus(); }
			try
			{
				float xValue = float.Parse(ctrBarHeight.Text);
				if (xValue <= 0)
					throw (new FormatException());
			}
			catch (FormatException) { ErrorMessage = "float only for bar height."; ctrBarHeight.Focus(); }
			try
			{
				float xValue = float.Parse(ctrLeftMargin.Text);
				if (xValue < 0)
					throw (new FormatException());
			}
			catch (FormatException) { ErrorMessage = "float only for left margin."; ctrLeftMargin.Focus(); }
			try
			{
				float xValue = float.Parse(ctrTopMargin.Text);
				if (xValue < 0)
					throw (new FormatException());
			}
			catch (FormatException) { ErrorMessage = "float only for top margin."; ctrTopMargin.Focus(); }
			try
			{
				// This catch takes any exception, so an int overflow such as "3000000000" also
				// gives the resolution message.
				int xValue = int.Parse(ctrResolution.Text);
				if (xValue < 0)
					throw (new FormatException());
			}
			catch (Exception) { ErrorMessage = "int only for resolution."; ctrResolution.Focus(); }

			if (!ErrorMessage.Equals(""))
			{
				MessageBox.Show(ErrorMessage);
				return false;
			}
			return true;
		}

		private void drawBarcode()
		{
			linear.Data = ctrData.Text;
			linear.SData = ctrSData.Text;
			//SET TYPE
			linear.Type = (BarcodeType)Enum.Parse(typeof(BarcodeType), ctrType.Text);
			linear.AddCheckSum = bool.Parse(ctrAddCheckSum.Text);
			linear.ShowText = bool.Parse(ctrShowText.Text);
			//SET UOM
			linear.UOM = (UnitOfMeasure)ctrUOM.SelectedIndex;
			//SET BAR SIZE
			linear.BarWidth = float.Parse(ctrBarWidth.Text);
			linear.BarHeight = float.Parse(ctrBarHeight.Text);
			//SET MARGINS
			linear.LeftMargin = float.Parse(ctrLeftMargin.Text);
			linear.TopMargin = float.Parse(ctrTopMargin.Text);
			//SET RESOLUTION
			linear.Resolution = int.Parse(ctrResolution.Text);
			//SET IMAGE FORMAT
			linear.ImageFormat = BarcodeUtils.convertString2ImageFormat(ctrImageFormat.Text, System.Drawing.Imaging.ImageFormat.Gif);
			//TELL THE CONTROL TO DRAW/REDRAW THE BARCODE
			linear.Refresh();
		}

		private void ctrSaveImage_Click(object sender, EventArgs e)
		{
			if (!verifyInputs()) { return; }

			saveFileDialog1.Filter = "GIF (*.gif)|*.gif|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp";
			saveFileDialog1.FilterIndex = 1;
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// The barcode is redrawn only after OK, so cancelling leaves the control
				// unchanged.
				drawBarcode();
				System.IO.Stream myStream;
				if ((myStream = saveFileDialog1.OpenFile()) != null)
				{
					linear.SaveAsImage(myStream);
					// The stream from OpenFile is closed once SaveAsImage has written to it.
					if (myStream != null) { myStream.Close(); }
				}
			}
		}

		private void button1_Click(object sender, EventArgs e) { this.Close(); }
	}
}
