/*
 * A Windows Forms demo that previews a PDF417 barcode and saves it as an image file. When the form
 * loads, each combo box gets a default selection and the barcode control shows the starting data.
 * The Draw and Save buttons both call verifyInputs first and continue only if it passes.
 * drawBarcode then copies every input field onto the barcode control, parsing text into numbers,
 * enum values and booleans, and repaints it. Save also rebuilds the barcode and writes it to a
 * file the user picks, so the barcode control is the state that all handlers share and each draw
 * overwrites.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BarcodeLib.Barcode;
using System.IO;
using BarcodeLib.Barcode.Linear;
using System.Drawing.Imaging;
using BarcodeLib.Barcode.PDF417;

namespace WinDemo
{
    /// <summary>
    /// The designer code below creates and places every control, and the handlers in this class
    /// read those controls only after InitializeComponent has run.
    /// </summary>
    public class PDF417Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Closes the form, and Dispose then runs with disposing set to true.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #region Constructor/Destructor/WinDesigner generated code

        /// <summary>
        /// InitializeComponent must run before the Load handler, because that handler sets indices
        /// on combo boxes the designer code creates.
        /// </summary>
        public PDF417Form()
        {
            //Required for Win Form Designer Support
            InitializeComponent();
        }

        private void PDF417Form_Load(object sender, EventArgs e)
        {
            // These indices select Text, level 2, False, True, ratio 3, GIF and Pixel, which match
            // the designer defaults for the barcode control.
            this.ctrMode.SelectedIndex = 1;
            this.ctrEcl.SelectedIndex = 2;
            this.ctrCompact.SelectedIndex = 1;
            this.ctrProcessTilde.SelectedIndex = 0;
            this.ctrBarRatio.SelectedIndex = 1;
            this.ctrImageFormat.SelectedIndex = 0;
            this.ctrUOM.SelectedIndex = 0;
            // The control is given the same text as the data box, so the first preview matches the
            // field.
            this.barcode.Data = "BarcodeLib.com";
            // Refresh repaints the control right away, so the preview shows the new data before
            // the user presses Draw.
            this.barcode.Refresh();
        }
        /// <summary>
        /// This method assumes verifyInputs has just passed: every Parse call here throws on text
        /// that check would reject. Bar ratio is not checked there because its combo offers only
        /// numeric items.
        /// </summary>
        private void drawBarcode()
        {
            // The data is passed untrimmed. The emptiness check trims only for its test, so
            // leading or trailing spaces end up encoded.
            barcode.Data = this.ctrData.Text;
            // The mode is passed as the item text, so the Binary, Text and Numeric spellings must
            // match what the converter expects.
            barcode.Mode = BarcodeUtils.convertString2PDF417Mode(this.ctrMode.Text);
            // The items "0" to "8" are parsed and cast, so each number must stay equal to its
            // PDF417ErrorCorrectionLevel value.
            barcode.ECL = (PDF417ErrorCorrectionLevel)int.Parse(this.ctrEcl.Text);
            // bool.Parse accepts only "True" or "False", case ignored, so these combo items must
            // keep those spellings.
            barcode.Compact = bool.Parse(this.ctrCompact.Text);
            barcode.ProcessTilde = bool.Parse(this.ctrProcessTilde.Text);
            // The cast assumes the Pixel, CM, Inch item order matches the UnitOfMeasure values, so
            // reordering the list changes the unit silently.
            barcode.UOM = (UnitOfMeasure)ctrUOM.SelectedIndex;
            // float.Parse and int.Parse use the current culture, so whether "2.5" or "2,5" is
            // accepted depends on the machine's locale settings.
            barcode.BarWidth = float.Parse(this.ctrBarWidth.Text);
            barcode.BarRatio = int.Parse(this.ctrBarRatio.Text);
            barcode.Rows = int.Parse(this.ctrRows.Text);
            barcode.Columns = int.Parse(this.ctrColumns.Text);
            barcode.LeftMargin = float.Parse(this.ctrLeftMargin.Text);
            barcode.RightMargin = float.Parse(this.ctrRightMargin.Text);
            barcode.TopMargin = float.Parse(this.ctrTopMargin.Text);
            barcode.BottomMargin = float.Parse(this.ctrBottomMargin.Text);
            barcode.Resolution = int.Parse(this.ctrResolution.Text);

            // GIF is used when the combo text is not recognised.
            barcode.ImageFormat = BarcodeUtils.convertString2ImageFormat(this.ctrImageFormat.Text, ImageFormat.Gif);
            barcode.Refresh();
        }
        private void ctrDrawBarcode_Click(object sender, EventArgs e)
        {
            // The barcode is redrawn only when every check passes; on failure the preview keeps
            // its previous state.
            if (verifyInputs() == true)
                drawBarcode();
        }

        /// <summary>
        /// Runs every check even after one fails. It returns true only when no check has written a
        /// message.
        /// </summary>
        private bool verifyInputs()
        {
            // Each failed check overwrites this message and takes focus, so only the last failing
            // field is reported and focused, in the order the checks run.
            string error = "";
            // Because of Trim, data made only of spaces or line breaks counts as empty.
            if (ctrData.Text.Trim().Equals(""))
            {
                error = "Barcode data cannot be empty.";
                ctrData.Focus();
            }
            try
            {
                // Zero fails here as well as negatives, so "0" gives the same message as "abc".
                float barwidth = float.Parse(this.ctrBarWidth.Text);
                // Range failures throw FormatException, so they share the parse-failure message
                // and path.
                if (barwidth <= 0)
                    throw new FormatException();
            }
            catch (FormatException)
            {
                error = "float only for bar width.";
                ctrBarWidth.Focus();
            }
            try
            {
                // For example, "0" passes, "2" fails the range check, "90" passes and "91" fails.
                int rows = int.Parse(this.ctrRows.Text);
                // Zero is allowed and lets the system decide the rows, so only nonzero values must
                // fall in 3 to 90.
                if (rows != 0 && (rows < 3 || rows > 90))
                    throw new FormatException();
            }
            catch (Exception)
            {
                error = "Valid values for rows, 0 (decided by system), and 3 - 90.";
                ctrRows.Focus();
            }
            try
            {
                // For example, with rows "2" and columns "40", the rows message is overwritten, so
                // only the columns message appears and ctrColumns gets focus.
                int columns = int.Parse(this.ctrColumns.Text);
                // Columns has no automatic value, so zero is rejected.
                if (columns < 1 || columns > 30)
                    throw new FormatException();
            }
            catch (Exception)
            {
                error = "Valid values for columns, 1 - 30.";
                ctrColumns.Focus();
            }
            try
            {
                // Margins allow zero, so "0" passes and "-1" fails. The right, top and bottom
                // margin checks below follow the same rule.
                float leftmargin = float.Parse(this.ctrLeftMargin.Text);
                if (leftmargin < 0)
                    throw new FormatException();
            }
            catch (FormatException)
            {
                error = "float only for left margin.";
                ctrLeftMargin.Focus();
            }
            try
            {
                float rightmargin = float.Parse(this.ctrRightMargin.Text);
                if (rightmargin < 0)
                    throw new FormatException();
            }
            catch (FormatException)
            {
                error = "float only for right margin.";
                ctrRightMargin.Focus();
            }
            try
            {
                float topmargin = float.Parse(this.ctrTopMargin.Text);
                if (topmargin < 0)
                    throw new FormatException();
            }
            catch (FormatException)
            {
                error = "float only for top margin.";
                ctrTopMargin.Focus();
            }
            try
            {
                float bottommargin = float.Parse(this.ctrBottomMargin.Text);
                if (bottommargin < 0)
                    throw new FormatException();
            }
            catch (FormatException)
            {
                error = "float only for bottom margin.";
                ctrBottomMargin.Focus();
            }
            try
            {
                int resolution = int.Parse(this.ctrResolution.Text);
                // Zero passes this check; only negative values are rejected.
                if (resolution < 0)
                    throw new FormatException();
            }
            catch (Exception)
            {
                error = "int only for resolution.";
                ctrResolution.Focus();
            }



            // An empty message means every check passed.
            if (!error.Equals(""))
            {
                // Only one message box appears, showing the last error written.
                MessageBox.Show(error);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Validation runs before the dialog opens, so invalid input never reaches the file prompt.
        /// </summary>
        private void ctrSaveImage_Click(object sender, EventArgs e)
        {
            if (verifyInputs() == false)
                return;
            // The filter only sets the file name; the encoding written comes from the image format
            // combo.
            this.saveFileDialog.Filter = "GIF (*.gif)|*.gif|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp";
            // FilterIndex is one-based, so 1 selects the GIF entry.
            this.saveFileDialog.FilterIndex = 1;
            // If the user cancels, nothing is redrawn and no file is opened.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The barcode is rebuilt from the current inputs before writing, so the file
                // matches the fields rather than the last preview.
                drawBarcode();
                Stream myStream;
                // The stream is closed only after SaveAsImage returns.
                if ((myStream = saveFileDialog.OpenFile()) != null)
                {
                    // The bytes are written in the format drawBarcode just took from
                    // ctrImageFormat, whichever filter entry was chosen.
                    barcode.SaveAsImage(myStream);
                    if (myStream != null)
                        myStream.Close();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container can be null, because nothing in the designer code creates
            // it.
            if (disposing)
                if (components != null)
                    components.Dispose();
            // The base call disposes the form's child controls, including the barcode control.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.barcode = new PDF417WinForm();
            this.button1 = new System.Windows.Forms.Button();
            this.ctrSaveImage = new System.Windows.Forms.Button();
            this.ctrDrawBarcode = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.ctrData = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ctrMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ctrEcl = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ctrCompact = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ctrProcessTilde = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ctrBarWidth = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ctrBarRatio = new System.Windows.Forms.ComboBox();
            this.ctrRows = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.ctrColumns = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.ctrLeftMargin = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ctrTopMargin = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.ctrBottomMargin = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.ctrRightMargin = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.ctrUOM = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.ctrResolution = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.ctrImageFormat = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // barcode
            // 
            this.barcode.BarRatio = 3;
            this.barcode.BarWidth = ((float)(3));
            this.barcode.BinaryData = new byte[0];
            this.barcode.BottomMargin = ((float)(10));
            this.barcode.Columns = 5;
            this.barcode.Compact = false;
            this.barcode.Data = "";
            this.barcode.ECL = BarcodeLib.Barcode.PDF417ErrorCorrectionLevel.Level2;
            this.barcode.Height = ((float)(10));
            this.barcode.ImageFormat = System.Drawing.Imaging.ImageFormat.Gif;
            this.barcode.LeftMargin = ((float)(10));
            this.barcode.Location = new System.Drawing.Point(51, 26);
            this.barcode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barcode.Mode = BarcodeLib.Barcode.PDF417Encoding.Text;
            this.barcode.Name = "barcode";
            this.barcode.ProcessTilde = true;
            this.barcode.Resolution = 96;
            this.barcode.RightMargin = ((float)(10));
            this.barcode.Rows = 0;
            this.barcode.Size = new System.Drawing.Size(593, 256);
            this.barcode.TabIndex = 0;
            this.barcode.TopMargin = ((float)(10));
            this.barcode.UOM = BarcodeLib.Barcode.UnitOfMeasure.PIXEL;
            this.barcode.Width = ((float)(10));
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(672, 231);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(171, 30);
            this.button1.TabIndex = 64;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(button1_Click);
            // 
            // ctrSaveImage
            // 
            this.ctrSaveImage.Location = new System.Drawing.Point(672, 167);
            this.ctrSaveImage.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrSaveImage.Name = "ctrSaveImage";
            this.ctrSaveImage.Size = new System.Drawing.Size(171, 30);
            this.ctrSaveImage.TabIndex = 63;
            this.ctrSaveImage.Text = "Save Image";
            this.ctrSaveImage.UseVisualStyleBackColor = true;
            this.ctrSaveImage.Click += new System.EventHandler(this.ctrSaveImage_Click);
            // 
            // ctrDrawBarcode
            // 
            this.ctrDrawBarcode.Location = new System.Drawing.Point(672, 110);
            this.ctrDrawBarcode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrDrawBarcode.Name = "ctrDrawBarcode";
            this.ctrDrawBarcode.Size = new System.Drawing.Size(171, 34);
            this.ctrDrawBarcode.TabIndex = 62;
            this.ctrDrawBarcode.Text = "Draw Barcode";
            this.ctrDrawBarcode.UseVisualStyleBackColor = true;
            this.ctrDrawBarcode.Click += new System.EventHandler(this.ctrDrawBarcode_Click);
            // 
            // ctrData
            // 
            this.ctrData.Location = new System.Drawing.Point(192, 318);
            this.ctrData.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrData.Multiline = true;
            this.ctrData.Name = "ctrData";
            this.ctrData.Size = new System.Drawing.Size(257, 158);
            this.ctrData.TabIndex = 66;
            this.ctrData.Text = "BarcodeLib.com";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(73, 320);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 17);
            this.label2.TabIndex = 65;
            this.label2.Text = "Barcode Data";
            // 
            // ctrMode
            // 
            this.ctrMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrMode.FormattingEnabled = true;
            this.ctrMode.Items.AddRange(new object[] {
            "Binary",
            "Text",
            "Numeric"});
            this.ctrMode.Location = new System.Drawing.Point(193, 481);
            this.ctrMode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrMode.Name = "ctrMode";
            this.ctrMode.Size = new System.Drawing.Size(257, 24);
            this.ctrMode.TabIndex = 68;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 484);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 17);
            this.label1.TabIndex = 67;
            this.label1.Text = "Compaction Mode";
            // 
            // ctrEcl
            // 
            this.ctrEcl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrEcl.FormattingEnabled = true;
            this.ctrEcl.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8"});
            this.ctrEcl.Location = new System.Drawing.Point(193, 529);
            this.ctrEcl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrEcl.Name = "ctrEcl";
            this.ctrEcl.Size = new System.Drawing.Size(257, 24);
            this.ctrEcl.TabIndex = 70;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 532);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(147, 17);
            this.label3.TabIndex = 69;
            this.label3.Text = "Error Correction Level";
            // 
            // ctrCompact
            // 
            this.ctrCompact.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrCompact.FormattingEnabled = true;
            this.ctrCompact.Items.AddRange(new object[] {
            "True",
            "False"});
            this.ctrCompact.Location = new System.Drawing.Point(195, 578);
            this.ctrCompact.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrCompact.Name = "ctrCompact";
            this.ctrCompact.Size = new System.Drawing.Size(257, 24);
            this.ctrCompact.TabIndex = 72;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(51, 582);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(118, 17);
            this.label4.TabIndex = 71;
            this.label4.Text = "Compact PDF417";
            // 
            // ctrProcessTilde
            // 
            this.ctrProcessTilde.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrProcessTilde.FormattingEnabled = true;
            this.ctrProcessTilde.Items.AddRange(new object[] {
            "True",
            "False"});
            this.ctrProcessTilde.Location = new System.Drawing.Point(195, 622);
            this.ctrProcessTilde.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrProcessTilde.Name = "ctrProcessTilde";
            this.ctrProcessTilde.Size = new System.Drawing.Size(257, 24);
            this.ctrProcessTilde.TabIndex = 74;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(75, 624);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(94, 17);
            this.label5.TabIndex = 73;
            this.label5.Text = "Process Tilde";
            // 
            // ctrBarWidth
            // 
            this.ctrBarWidth.Location = new System.Drawing.Point(597, 341);
            this.ctrBarWidth.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrBarWidth.Name = "ctrBarWidth";
            this.ctrBarWidth.Size = new System.Drawing.Size(85, 22);
            this.ctrBarWidth.TabIndex = 76;
            this.ctrBarWidth.Text = "3";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(515, 345);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 17);
            this.label6.TabIndex = 75;
            this.label6.Text = "Bar Width";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(519, 374);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 17);
            this.label7.TabIndex = 77;
            this.label7.Text = "Bar Ratio";
            // 
            // ctrBarRatio
            // 
            this.ctrBarRatio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrBarRatio.FormattingEnabled = true;
            this.ctrBarRatio.Items.AddRange(new object[] {
            "2",
            "3",
            "4",
            "5"});
            this.ctrBarRatio.Location = new System.Drawing.Point(597, 370);
            this.ctrBarRatio.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrBarRatio.Name = "ctrBarRatio";
            this.ctrBarRatio.Size = new System.Drawing.Size(161, 24);
            this.ctrBarRatio.TabIndex = 78;
            // 
            // ctrRows
            // 
            this.ctrRows.Location = new System.Drawing.Point(597, 402);
            this.ctrRows.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrRows.Name = "ctrRows";
            this.ctrRows.Size = new System.Drawing.Size(161, 22);
            this.ctrRows.TabIndex = 80;
            this.ctrRows.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(532, 406);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 17);
            this.label8.TabIndex = 79;
            this.label8.Text = "Rows";
            // 
            // ctrColumns
            // 
            this.ctrColumns.Location = new System.Drawing.Point(597, 436);
            this.ctrColumns.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrColumns.Name = "ctrColumns";
            this.ctrColumns.Size = new System.Drawing.Size(161, 22);
            this.ctrColumns.TabIndex = 82;
            this.ctrColumns.Text = "5";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(519, 439);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(62, 17);
            this.label9.TabIndex = 81;
            this.label9.Text = "Columns";
            // 
            // ctrLeftMargin
            // 
            this.ctrLeftMargin.Location = new System.Drawing.Point(597, 478);
            this.ctrLeftMargin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrLeftMargin.Name = "ctrLeftMargin";
            this.ctrLeftMargin.Size = new System.Drawing.Size(85, 22);
            this.ctrLeftMargin.TabIndex = 84;
            this.ctrLeftMargin.Text = "10";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(497, 481);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(79, 17);
            this.label10.TabIndex = 83;
            this.label10.Text = "Left Margin";
            // 
            // ctrTopMargin
            // 
            this.ctrTopMargin.Location = new System.Drawing.Point(596, 537);
            this.ctrTopMargin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrTopMargin.Name = "ctrTopMargin";
            this.ctrTopMargin.Size = new System.Drawing.Size(87, 22);
            this.ctrTopMargin.TabIndex = 86;
            this.ctrTopMargin.Text = "10";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(496, 540);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(80, 17);
            this.label11.TabIndex = 85;
            this.label11.Text = "Top Margin";
            // 
            // ctrBottomMargin
            // 
            this.ctrBottomMargin.Location = new System.Drawing.Point(596, 566);
            this.ctrBottomMargin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrBottomMargin.Name = "ctrBottomMargin";
            this.ctrBottomMargin.Size = new System.Drawing.Size(87, 22);
            this.ctrBottomMargin.TabIndex = 90;
            this.ctrBottomMargin.Text = "10";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(477, 570);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(99, 17);
            this.label12.TabIndex = 89;
            this.label12.Text = "Bottom Margin";
            // 
            // ctrRightMargin
            // 
            this.ctrRightMargin.Location = new System.Drawing.Point(596, 507);
            this.ctrRightMargin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrRightMargin.Name = "ctrRightMargin";
            this.ctrRightMargin.Size = new System.Drawing.Size(87, 22);
            this.ctrRightMargin.TabIndex = 88;
            this.ctrRightMargin.Text = "10";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(488, 511);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(88, 17);
            this.label13.TabIndex = 87;
            this.label13.Text = "Right Margin";
            // 
            // ctrUOM
            // 
            this.ctrUOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrUOM.FormattingEnabled = true;
            this.ctrUOM.Items.AddRange(new object[] {
            "Pixel",
            "CM",
            "Inch"});
            this.ctrUOM.Location = new System.Drawing.Point(597, 310);
            this.ctrUOM.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrUOM.Name = "ctrUOM";
            this.ctrUOM.Size = new System.Drawing.Size(183, 24);
            this.ctrUOM.TabIndex = 97;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(477, 314);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(108, 17);
            this.label18.TabIndex = 96;
            this.label18.Text = "Unit of Measure";
            // 
            // ctrResolution
            // 
            this.ctrResolution.Location = new System.Drawing.Point(596, 597);
            this.ctrResolution.Margin = new System.Windows.Forms.Padding(4);
            this.ctrResolution.Name = "ctrResolution";
            this.ctrResolution.Size = new System.Drawing.Size(85, 22);
            this.ctrResolution.TabIndex = 98;
            this.ctrResolution.Text = "96";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(496, 601);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(75, 17);
            this.label19.TabIndex = 99;
            this.label19.Text = "Resolution";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(689, 597);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(27, 17);
            this.label20.TabIndex = 100;
            this.label20.Text = "dpi";
            // 
            // ctrImageFormat
            // 
            this.ctrImageFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrImageFormat.FormattingEnabled = true;
            this.ctrImageFormat.Items.AddRange(new object[] {
            "GIF",
            "BMP",
            "JPEG"});
            this.ctrImageFormat.Location = new System.Drawing.Point(596, 631);
            this.ctrImageFormat.Margin = new System.Windows.Forms.Padding(4);
            this.ctrImageFormat.Name = "ctrImageFormat";
            this.ctrImageFormat.Size = new System.Drawing.Size(184, 24);
            this.ctrImageFormat.TabIndex = 101;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(501, 635);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(94, 17);
            this.label21.TabIndex = 102;
            this.label21.Text = "Image Format";
            // 
            // PDF417Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(868, 695);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.ctrImageFormat);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.ctrResolution);
            this.Controls.Add(this.ctrUOM);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.ctrBottomMargin);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.ctrRightMargin);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.ctrTopMargin);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.ctrLeftMargin);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.ctrColumns);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.ctrRows);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.ctrBarRatio);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.ctrBarWidth);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.ctrProcessTilde);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ctrCompact);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ctrEcl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ctrMode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ctrData);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ctrSaveImage);
            this.Controls.Add(this.ctrDrawBarcode);
            this.Controls.Add(this.barcode);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "PDF417Form";
            this.Text = "Barcode Professional - PDF417 - by BarcodeLib.com";
            this.Load += new System.EventHandler(this.PDF417Form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
        #region Private Properties
        /// <summary>
        /// Load, drawBarcode and the save handler all set or read this control, and each draw
        /// replaces its whole configuration.
        /// </summary>
        private PDF417WinForm barcode;
        private System.ComponentModel.IContainer components;
        private Button button1;
        private Button ctrSaveImage;
        private Button ctrDrawBarcode;
        /// <summary>
        /// Its filter and index are set again on every save, so changes made in the designer have
        /// no effect.
        /// </summary>
        private SaveFileDialog saveFileDialog;
        private TextBox ctrData;
        private Label label2;
        /// <summary>
        /// Its selected text, not its index, goes to the mode converter.
        /// </summary>
        private ComboBox ctrMode;
        private Label label1;
        /// <summary>
        /// Each item's text is parsed to a number and cast to the error correction level enum.
        /// </summary>
        private ComboBox ctrEcl;
        private Label label3;
        private ComboBox ctrCompact;
        private Label label4;
        private ComboBox ctrProcessTilde;
        private Label label5;
        private TextBox ctrBarWidth;
        private Label label6;
        private Label label7;
        private ComboBox ctrBarRatio;
        private TextBox ctrRows;
        private Label label8;
        private TextBox ctrColumns;
        private Label label9;
        private TextBox ctrLeftMargin;
        private Label label10;
        private TextBox ctrTopMargin;
        private Label label11;
        private TextBox ctrBottomMargin;
        private Label label12;
        private TextBox ctrRightMargin;
        private Label label13;
        /// <summary>
        /// Only its index is used, cast directly to UnitOfMeasure.
        /// </summary>
        private ComboBox ctrUOM;
        private Label label18;
        private TextBox ctrResolution;
        private Label label19;
        private Label label20;
        /// <summary>
        /// Its text picks the image encoding for both the preview and the saved file.
        /// </summary>
        private ComboBox ctrImageFormat;
        private Label label21;
        #endregion

    }
}
