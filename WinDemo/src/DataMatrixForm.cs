/*
 * Lets the user pick the data, encoding, symbol size, tilde handling, unit, module size, margins,
 * resolution and image format, then shows or saves a Data Matrix barcode through the
 * DataMatrixWinForm control. Load selects the first item of each list and shows default data. Draw
 * Barcode and Save Image both run verifyInputs first and only then drawBarcode, which copies every
 * input onto the control and refreshes it. That order matters because drawBarcode parses the text
 * boxes with no error handling. Saving also writes the control's image to the stream of the file
 * chosen in the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using BarcodeLib.Barcode;
using BarcodeLib.Barcode.DataMatrix;
using BarcodeLib.Barcode.Linear;

namespace WinDemo
{
	/// <summary>
	/// Demo form that copies user inputs onto a DataMatrixWinForm control and redraws or saves it.
	/// </summary>
	public class DataMatrixForm : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Button ctrSaveImage;
		private Button ctrDrawBarcode;
		private TextBox ctrData;
		private Label label2;
		private Label label1;
		private Label label3;
		private ComboBox ctrEncoding;
		private ComboBox ctrFormat;
		private TextBox ctrTopMargin;
		private TextBox ctrLeftMargin;
		private Label label6;
		private Label label5;
		private ComboBox ctrProcessTilde;
		private Label label10;
		private TextBox ctrModuleSize;
		private Label label4;
		private ComboBox ctrImageFormat;
		private Label label12;
		private SaveFileDialog saveFileDialog1;
		private Button button1;
		/// <summary>
		/// Holds all barcode settings; drawBarcode overwrites every property set on it in
		/// InitializeComponent except BinaryData, Height and Width, so those designer values stay
		/// in effect.
		/// </summary>
		private DataMatrixWinForm dataMatrix;
		private TextBox ctrBottomMargin;
		private TextBox ctrRightMargin;
		private Label label7;
		private Label label8;
        private Label label13;
        private Label label14;
		private ComboBox ctrUOM;
		private Label label16;
		private TextBox ctrResolution;
		private Label label9;
		private Label label11;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on a managed dispose, while the base call
			// runs in both cases.
			if( disposing )
			{
				if(components != null)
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
		private void InitializeComponent() {
            ctrSaveImage = new Button();
            ctrDrawBarcode = new Button();
            ctrData = new TextBox();
            label2 = new Label();
            label1 = new Label();
            label3 = new Label();
            ctrEncoding = new ComboBox();
            ctrFormat = new ComboBox();
            ctrTopMargin = new TextBox();
            ctrLeftMargin = new TextBox();
            label6 = new Label();
            label5 = new Label();
            ctrProcessTilde = new ComboBox();
            label10 = new Label();
            ctrModuleSize = new TextBox();
            label4 = new Label();
            ctrImageFormat = new ComboBox();
            label12 = new Label();
            saveFileDialog1 = new SaveFileDialog();
            button1 = new Button();
            ctrBottomMargin = new TextBox();
            ctrRightMargin = new TextBox();
            label7 = new Label();
            label8 = new Label();
            dataMatrix = new DataMatrixWinForm();
            label13 = new Label();
            label14 = new Label();
            ctrUOM = new ComboBox();
            label16 = new Label();
            ctrResolution = new TextBox();
            label9 = new Label();
            label11 = new Label();
            SuspendLayout();
            // 
            // ctrSaveImage
            // 
            ctrSaveImage.Location = new System.Drawing.Point(482, 66);
            ctrSaveImage.Margin = new Padding(2, 2, 2, 2);
            ctrSaveImage.Name = "ctrSaveImage";
            ctrSaveImage.Size = new System.Drawing.Size(128, 24);
            ctrSaveImage.TabIndex = 43;
            ctrSaveImage.Text = "Save Image";
            ctrSaveImage.UseVisualStyleBackColor = true;
            ctrSaveImage.Click += new System.EventHandler(ctrSaveImage_Click);
            // 
            // ctrDrawBarcode
            // 
            ctrDrawBarcode.Location = new System.Drawing.Point(482, 19);
            ctrDrawBarcode.Margin = new Padding(2, 2, 2, 2);
            ctrDrawBarcode.Name = "ctrDrawBarcode";
            ctrDrawBarcode.Size = new System.Drawing.Size(128, 28);
            ctrDrawBarcode.TabIndex = 42;
            ctrDrawBarcode.Text = "Draw Barcode";
            ctrDrawBarcode.UseVisualStyleBackColor = true;
            ctrDrawBarcode.Click += new System.EventHandler(ctrDrawBarcode_Click);
            // 
            // ctrData
            // 
            ctrData.Location = new System.Drawing.Point(157, 233);
            ctrData.Margin = new Padding(2, 2, 2, 2);
            ctrData.Multiline = true;
            ctrData.Name = "ctrData";
            ctrData.Size = new System.Drawing.Size(194, 123);
            ctrData.TabIndex = 45;
            ctrData.Text = "BarcodeLib.com";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(66, 254);
            label2.Margin = new Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(73, 13);
            label2.TabIndex = 44;
            label2.Text = "Barcode Data";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(30, 371);
            label1.Margin = new Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(109, 13);
            label1.TabIndex = 46;
            label1.Text = "Data Matrix Encoding";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(41, 407);
            label3.Margin = new Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(96, 13);
            label3.TabIndex = 48;
            label3.Text = "Data Matrix Format";
            // 
            // ctrEncoding
            // 
            ctrEncoding.DropDownStyle = ComboBoxStyle.DropDownList;
            ctrEncoding.FormattingEnabled = true;
            ctrEncoding.Items.AddRange(new object[] { "ASCII", "C40", "Text", "Base256" });
            ctrEncoding.Location = new System.Drawing.Point(158, 371);
            ctrEncoding.Margin = new Padding(2, 2, 2, 2);
            ctrEncoding.Name = "ctrEncoding";
            ctrEncoding.Size = new System.Drawing.Size(194, 21);
            ctrEncoding.TabIndex = 49;
            // 
            // ctrFormat
            // 
            ctrFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            ctrFormat.FormattingEnabled = true;
            ctrFormat.Items.AddRange(new object[] { "Auto", "10X10", "12X12", "14X14", "16X16", "18X18", "20X20", "22X22", "24X24", "26X26", "32X32", "36X36", "40X40", "44X44", "48X48", "52X52", "64X64", "72X72", "80X80", "88X88", "96X96", "104X104", "120X120", "132X132", "144X144", "8X18", "8X32", "12X26", "12X36", "16X36", "16X48", " \t" });
            ctrFormat.Location = new System.Drawing.Point(158, 405);
            ctrFormat.Margin = new Padding(2, 2, 2, 2);
            ctrFormat.Name = "ctrFormat";
            ctrFormat.Size = new System.Drawing.Size(194, 21);
            ctrFormat.TabIndex = 50;
            ctrFormat.SelectedIndexChanged += new System.EventHandler(ctrFormat_SelectedIndexChanged);
            // 
            // ctrTopMargin
            // 
            ctrTopMargin.CharacterCasing = CharacterCasing.Lower;
            ctrTopMargin.Location = new System.Drawing.Point(451, 341);
            ctrTopMargin.Margin = new Padding(2, 2, 2, 2);
            ctrTopMargin.Name = "ctrTopMargin";
            ctrTopMargin.Size = new System.Drawing.Size(121, 20);
            ctrTopMargin.TabIndex = 54;
            ctrTopMargin.Text = "10";
            // 
            // ctrLeftMargin
            // 
            ctrLeftMargin.Location = new System.Drawing.Point(450, 293);
            ctrLeftMargin.Margin = new Padding(2, 2, 2, 2);
            ctrLeftMargin.Name = "ctrLeftMargin";
            ctrLeftMargin.Size = new System.Drawing.Size(121, 20);
            ctrLeftMargin.TabIndex = 53;
            ctrLeftMargin.Text = "10";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(377, 344);
            label6.Margin = new Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(61, 13);
            label6.TabIndex = 52;
            label6.Text = "Top Margin";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(379, 296);
            label5.Margin = new Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(60, 13);
            label5.TabIndex = 51;
            label5.Text = "Left Margin";
            // 
            // ctrProcessTilde
            // 
            ctrProcessTilde.DropDownStyle = ComboBoxStyle.DropDownList;
            ctrProcessTilde.FormattingEnabled = true;
            ctrProcessTilde.Items.AddRange(new object[] { "True", "False" });
            ctrProcessTilde.Location = new System.Drawing.Point(158, 441);
            ctrProcessTilde.Margin = new Padding(2, 2, 2, 2);
            ctrProcessTilde.Name = "ctrProcessTilde";
            ctrProcessTilde.Size = new System.Drawing.Size(193, 21);
            ctrProcessTilde.TabIndex = 56;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(66, 447);
            label10.Margin = new Padding(2, 0, 2, 0);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(71, 13);
            label10.TabIndex = 55;
            label10.Text = "Process Tilde";
            // 
            // ctrModuleSize
            // 
            ctrModuleSize.Location = new System.Drawing.Point(451, 258);
            ctrModuleSize.Margin = new Padding(2, 2, 2, 2);
            ctrModuleSize.Name = "ctrModuleSize";
            ctrModuleSize.Size = new System.Drawing.Size(121, 20);
            ctrModuleSize.TabIndex = 58;
            ctrModuleSize.Text = "5";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(374, 261);
            label4.Margin = new Padding(2, 0, 2, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(65, 13);
            label4.TabIndex = 57;
            label4.Text = "Module Size";
            // 
            // ctrImageFormat
            // 
            ctrImageFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            ctrImageFormat.FormattingEnabled = true;
            ctrImageFormat.Items.AddRange(new object[] { "GIF", "BMP", "JPEG" });
            ctrImageFormat.Location = new System.Drawing.Point(450, 439);
            ctrImageFormat.Margin = new Padding(2, 2, 2, 2);
            ctrImageFormat.Name = "ctrImageFormat";
            ctrImageFormat.Size = new System.Drawing.Size(182, 21);
            ctrImageFormat.TabIndex = 60;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(367, 444);
            label12.Margin = new Padding(2, 0, 2, 0);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(71, 13);
            label12.TabIndex = 59;
            label12.Text = "Image Format";
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(482, 118);
            button1.Margin = new Padding(2, 2, 2, 2);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(128, 24);
            button1.TabIndex = 61;
            button1.Text = "Close";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(button1_Click);
            // 
            // ctrBottomMargin
            // 
            ctrBottomMargin.Location = new System.Drawing.Point(450, 365);
            ctrBottomMargin.Margin = new Padding(2, 2, 2, 2);
            ctrBottomMargin.Name = "ctrBottomMargin";
            ctrBottomMargin.Size = new System.Drawing.Size(122, 20);
            ctrBottomMargin.TabIndex = 66;
            ctrBottomMargin.Text = "10";
            // 
            // ctrRightMargin
            // 
            ctrRightMargin.Location = new System.Drawing.Point(451, 317);
            ctrRightMargin.Margin = new Padding(2, 2, 2, 2);
            ctrRightMargin.Name = "ctrRightMargin";
            ctrRightMargin.Size = new System.Drawing.Size(121, 20);
            ctrRightMargin.TabIndex = 65;
            ctrRightMargin.Text = "10";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(364, 368);
            label7.Margin = new Padding(2, 0, 2, 0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(75, 13);
            label7.TabIndex = 64;
            label7.Text = "Bottom Margin";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(371, 320);
            label8.Margin = new Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(67, 13);
            label8.TabIndex = 63;
            label8.Text = "Right Margin";
            // 
            // dataMatrix
            // 
            dataMatrix.BinaryData = null;
            dataMatrix.BottomMargin = 10F;
            dataMatrix.Data = "Data Matrix";
            dataMatrix.Encoding = DataMatrixEncoding.ASCII;
            dataMatrix.Format = DataMatrixFormat.Auto;
            dataMatrix.Height = 10F;
            dataMatrix.ImageFormat = System.Drawing.Imaging.ImageFormat.Gif;
            dataMatrix.LeftMargin = 10F;
            dataMatrix.Location = new System.Drawing.Point(48, 10);
            dataMatrix.Margin = new Padding(2, 2, 2, 2);
            dataMatrix.ModuleSize = 5F;
            dataMatrix.Name = "dataMatrix";
            dataMatrix.ProcessTilde = true;
            dataMatrix.Resolution = 96;
            dataMatrix.RightMargin = 10F;
            dataMatrix.Size = new System.Drawing.Size(412, 227);
            dataMatrix.TabIndex = 62;
            dataMatrix.TopMargin = 10F;
            dataMatrix.UOM = UnitOfMeasure.PIXEL;
            dataMatrix.Width = 10F;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(582, 300);
            label13.Margin = new Padding(2, 0, 2, 0);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(0, 13);
            label13.TabIndex = 68;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(582, 264);
            label14.Margin = new Padding(2, 0, 2, 0);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(0, 13);
            label14.TabIndex = 67;
            // 
            // ctrUOM
            // 
            ctrUOM.DropDownStyle = ComboBoxStyle.DropDownList;
            ctrUOM.FormattingEnabled = true;
            ctrUOM.Items.AddRange(new object[] { "Pixel", "CM", "Inch" });
            ctrUOM.Location = new System.Drawing.Point(451, 233);
            ctrUOM.Margin = new Padding(2, 2, 2, 2);
            ctrUOM.Name = "ctrUOM";
            ctrUOM.Size = new System.Drawing.Size(138, 21);
            ctrUOM.TabIndex = 73;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(356, 239);
            label16.Margin = new Padding(2, 0, 2, 0);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(82, 13);
            label16.TabIndex = 72;
            label16.Text = "Unit of Measure";
            // 
            // ctrResolution
            // 
            ctrResolution.Location = new System.Drawing.Point(451, 395);
            ctrResolution.Name = "ctrResolution";
            ctrResolution.Size = new System.Drawing.Size(119, 20);
            ctrResolution.TabIndex = 74;
            ctrResolution.Text = "96";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(381, 398);
            label9.Margin = new Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(57, 13);
            label9.TabIndex = 75;
            label9.Text = "Resolution";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(574, 395);
            label11.Margin = new Padding(2, 0, 2, 0);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(21, 13);
            label11.TabIndex = 76;
            label11.Text = "dpi";
            // 
            // DataMatrixForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(668, 501);
            Controls.Add(label11);
            Controls.Add(label9);
            Controls.Add(ctrResolution);
            Controls.Add(ctrUOM);
            Controls.Add(label16);
            Controls.Add(label13);
            Controls.Add(label14);
            Controls.Add(ctrBottomMargin);
            Controls.Add(ctrRightMargin);
            Controls.Add(label7);
            Controls.Add(label8);
            Controls.Add(dataMatrix);
            Controls.Add(button1);
            Controls.Add(ctrImageFormat);
            Controls.Add(label12);
            Controls.Add(ctrModuleSize);
            Controls.Add(label4);
            Controls.Add(ctrProcessTilde);
            Controls.Add(label10);
            Controls.Add(ctrTopMargin);
            Controls.Add(ctrLeftMargin);
            Controls.Add(label6);
            Controls.Add(label5);
            Controls.Add(ctrFormat);
            Controls.Add(ctrEncoding);
            Controls.Add(label3);
            Controls.Add(label1);
            Controls.Add(ctrData);
            Controls.Add(label2);
            Controls.Add(ctrSaveImage);
            Controls.Add(ctrDrawBarcode);
            Margin = new Padding(2, 2, 2, 2);
            Name = "DataMatrixForm";
            Text = "Barcode Professional - Data Matrix - by BarcodeLib.com";
			Load +=new EventHandler(DataMatrixForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
		#endregion

		/// <summary>
		/// InitializeComponent must run first, because it creates every control and also subscribes
		/// the Load handler that sets the list defaults.
		/// </summary>
		public DataMatrixForm()
		{ InitializeComponent(); }

		/// <summary>
		/// Selecting index 0 on each list makes the first item the default; drawBarcode reads these
		/// selections.
		/// </summary>
		private void DataMatrixForm_Load(object sender, EventArgs e)
		{
			//SETUP THE COMBO BOXES DEFAULT VALUES/POSITION
			ctrEncoding.SelectedIndex = 0;       
			// Index 0 is "Auto", which matches the control's designer Format, so the first draw
			// keeps automatic sizing.
			ctrFormat.SelectedIndex = 0;                        
			ctrProcessTilde.SelectedIndex = 0;            
			ctrImageFormat.SelectedIndex = 0;    
			ctrUOM.SelectedIndex = 0;             
			//SET THE BARCODE TO DEFAULT AND DRAW THE BARCODE
			dataMatrix.Data = "BarcodeLib.com";
			// Shows the default data before the user presses Draw Barcode.
			dataMatrix.Refresh();
		}       

		/// <summary>
		/// When any input fails, the control is left untouched and the previous barcode stays on
		/// screen.
		/// </summary>
		private void ctrDrawBarcode_Click(object sender, EventArgs e){ if (verifyInputs()) { drawBarcode(); } }

		/// <summary>
		/// Returns true only when the data is non-blank, module size is a positive float, each
		/// margin is a non-negative float and resolution is a non-negative int. For example, module
		/// size "0" or left margin "-1" fails, while margin "0" passes.
		/// </summary>
		private bool verifyInputs()
		{
			// Stays empty when every input passes.
			string ErrorMessage = "";
			// Whitespace-only data counts as empty.
			if (ctrData.Text.Trim().Equals(""))
			{
				ErrorMessage = "Barcode data cannot be empty.";
				ctrData.Focus();
			}
			try
			{
				// Text that does not parse and a value out of range get the same message, because
				// the range check rethrows as FormatException.
				float xValue = float.Parse(ctrModuleSize.Text);
				// Zero is rejected for module size, while margins and resolution accept zero.
				if (xValue <= 0)
					throw (new FormatException());
			}
			catch (FormatException) { ErrorMessage = "float only for module size."; ctrModuleSize.Focus(); }
			try
			{
				float xValue = float.Parse(ctrLeftMargin.Text);
				if (xValue < 0)
					throw (new FormatException());
			}
			catch (FormatException) { ErrorMessage = "float only for left margin."; ctrLeftMargin.Focus(); }

			try
			{
				float xValue = float.Parse(ctrRightMargin.Text);
				if (xValue < 0)
					throw (new FormatException());
			}
			catch (FormatException) { ErrorMessage = "float only for right margin."; ctrRightMargin.Focus(); }

			try
			{
				float xValue = float.Parse(ctrTopMargin.Text);
				if (xValue < 0)
					throw (new FormatException());
			}
			catch (FormatException) { ErrorMessage = "float only for top margin."; ctrTopMargin.Focus(); }

			try
			{
				float xValue = float.Parse(ctrBottomMargin.Text);
				if (xValue < 0)
					throw (new FormatException());
			}
			catch (FormatException) { ErrorMessage = "float only for bottom margin."; ctrBottomMargin.Focus(); }

			try
			{
				// Catching Exception rather than FormatException also covers OverflowException, so
				// text such as "99999999999" produces this message instead of escaping the
				// handler.
				int xValue = int.Parse(ctrResolution.Text);
				if (xValue < 0)
					throw (new FormatException());
			}
			catch (Exception) { ErrorMessage = "int only for resolution."; ctrResolution.Focus(); }

			// Every check runs, so only the last failing field's message is shown and that field
			// keeps focus.
			if (!ErrorMessage.Equals(""))
			{
				MessageBox.Show(ErrorMessage);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Assumes verifyInputs has just passed, since each Parse here throws on text that check
		/// rejects. The Format and UOM casts use list positions as enum values, so reordering
		/// either combo's items changes what is drawn.
		/// </summary>
		private void drawBarcode()
		{       
			dataMatrix.Data = ctrData.Text;	

			//SET ENCODING
			dataMatrix.Encoding = BarcodeUtils.convertString2DataMatrixEncoding(ctrEncoding.Text);

			//SET FORMAT
			dataMatrix.Format = (DataMatrixFormat)ctrFormat.SelectedIndex;

			// Parses the combo text, so the items must stay "True" and "False".
			dataMatrix.ProcessTilde = bool.Parse(ctrProcessTilde.Text);
			//SET UOM
			dataMatrix.UOM = (UnitOfMeasure)ctrUOM.SelectedIndex;
			//SET MODULE SIZE
			dataMatrix.ModuleSize = float.Parse(ctrModuleSize.Text);
			//SET MARGINS
			dataMatrix.TopMargin = float.Parse(ctrTopMargin.Text);
			dataMatrix.LeftMargin = float.Parse(ctrLeftMargin.Text);
			dataMatrix.RightMargin = float.Parse(ctrRightMargin.Text);
			dataMatrix.BottomMargin = float.Parse(ctrBottomMargin.Text);
			//SET RESOLUTION
			dataMatrix.Resolution = int.Parse(ctrResolution.Text);
			//SET IMAGE FORMAT
			dataMatrix.ImageFormat = BarcodeUtils.convertString2ImageFormat(ctrImageFormat.Text, System.Drawing.Imaging.ImageFormat.Gif);
			//TELL THE CONTROL TO DRAW/REDRAW THE BARCODE
			dataMatrix.Refresh();
		}

		private void ctrSaveImage_Click(object sender, EventArgs e)
		{
			// Nothing is drawn or written when an input fails validation.
			if (!verifyInputs()) { return; }

			// The chosen filter does not set the encoder; the saved format comes from the Image
			// Format combo, so a ".jpg" name can hold GIF data.
			saveFileDialog1.Filter = "GIF (*.gif)|*.gif|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp";
			// FilterIndex counts from one, so this preselects the first filter, GIF.
			saveFileDialog1.FilterIndex = 1;
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Redraws from the current inputs so the saved file matches what was just
				// validated.
				drawBarcode();
				System.IO.Stream myStream;
				// OpenFile creates or overwrites the file chosen in the dialog.
				if ((myStream = saveFileDialog1.OpenFile()) != null)
				{
					// The image is written in the control's ImageFormat, which drawBarcode set
					// from the Image Format combo just above.
					dataMatrix.SaveAsImage(myStream);
					// Closing the stream flushes and releases the file once the image has been
					// written.
					if (myStream != null) { myStream.Close(); }
				}
			}
		}

		private void button1_Click(object sender, EventArgs e) { this.Close(); }

		private void dataMatrix_Load(object sender, EventArgs e) { }

        private void ctrFormat_SelectedIndexChanged(object sender, EventArgs e)
        {

        }		
	}
}
