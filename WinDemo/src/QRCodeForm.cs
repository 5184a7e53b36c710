/*
 * Builds a WinForms demo window that gathers QR code settings from text boxes and drop-down lists,
 * checks them, and applies them to a QRCodeWinForm control that previews the symbol. On load, each
 * drop-down gets a default selection and the control gets its starting data. The Draw button runs
 * verifyInputs and, only if it passes, drawBarcode copies every field onto the control and
 * refreshes it. The Save button asks for a file first, then verifies, redraws and writes the
 * control's image to the chosen stream, so the file always reflects the current fields.
 * drawBarcode parses without guards and depends on verifyInputs having accepted the same text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BarcodeLib;
using BarcodeLib.Barcode;
using BarcodeLib.Barcode.QRCode;

namespace WinDemo
{
    public class QRCodeForm : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The preview control that drawBarcode configures; until the first draw it keeps its
        /// designer values, such as module size 3 and PNG, rather than the values shown in the
        /// form's fields.
        /// </summary>
        private BarcodeLib.Barcode.QRCode.QRCodeWinForm qrCode;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button ctrSaveImage;
        private System.Windows.Forms.Button ctrDrawBarcode;
        private System.Windows.Forms.TextBox ctrBottomMargin;
        private System.Windows.Forms.TextBox ctrRightMargin;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox ctrImageFormat;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox ctrModuleSize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox ctrECL;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox ctrTopMargin;
        private System.Windows.Forms.TextBox ctrLeftMargin;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox ctrVersion;
        private System.Windows.Forms.ComboBox ctrEncoding;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ctrData;
        private System.Windows.Forms.Label label2;
        private Label label9;
        private ComboBox ctrStructuredAppend;
        private Label label11;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private TextBox ctrStructuredAppendCount;
        private TextBox ctrStructuredAppendIndex;
        private ComboBox ctrFNC1Mode;
        private TextBox ctrApplicationIndicator;
        private TextBox ctrECI;
        private SaveFileDialog saveFileDialog1;
        private ComboBox ctrProcessTilde;
        private Label label22;
        private ComboBox ctrUOM;
        private Label label17;
        private TextBox ctrResolution;
        private Label label18;
        private Label label19;

        /// <summary>
        /// With disposing true, the container's components are released before the base form
        /// disposes its own controls; the base call runs in both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose( );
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
            this.button1 = new System.Windows.Forms.Button();
            this.ctrSaveImage = new System.Windows.Forms.Button();
            this.ctrDrawBarcode = new System.Windows.Forms.Button();
            this.ctrBottomMargin = new System.Windows.Forms.TextBox();
            this.ctrRightMargin = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ctrImageFormat = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.ctrModuleSize = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ctrECL = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ctrTopMargin = new System.Windows.Forms.TextBox();
            this.ctrLeftMargin = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ctrVersion = new System.Windows.Forms.ComboBox();
            this.ctrEncoding = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ctrData = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.ctrStructuredAppend = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.ctrStructuredAppendCount = new System.Windows.Forms.TextBox();
            this.ctrStructuredAppendIndex = new System.Windows.Forms.TextBox();
            this.ctrFNC1Mode = new System.Windows.Forms.ComboBox();
            this.ctrApplicationIndicator = new System.Windows.Forms.TextBox();
            this.ctrECI = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.ctrProcessTilde = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.ctrUOM = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.qrCode = new BarcodeLib.Barcode.QRCode.QRCodeWinForm();
            this.ctrResolution = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(639, 201);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(171, 30);
            this.button1.TabIndex = 64;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ctrSaveImage
            // 
            this.ctrSaveImage.Location = new System.Drawing.Point(639, 137);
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
            this.ctrDrawBarcode.Location = new System.Drawing.Point(639, 79);
            this.ctrDrawBarcode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrDrawBarcode.Name = "ctrDrawBarcode";
            this.ctrDrawBarcode.Size = new System.Drawing.Size(171, 34);
            this.ctrDrawBarcode.TabIndex = 62;
            this.ctrDrawBarcode.Text = "Draw Barcode";
            this.ctrDrawBarcode.UseVisualStyleBackColor = true;
            this.ctrDrawBarcode.Click += new System.EventHandler(this.ctrDrawBarcode_Click);
            // 
            // ctrBottomMargin
            // 
            this.ctrBottomMargin.Location = new System.Drawing.Point(623, 426);
            this.ctrBottomMargin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrBottomMargin.Name = "ctrBottomMargin";
            this.ctrBottomMargin.Size = new System.Drawing.Size(183, 22);
            this.ctrBottomMargin.TabIndex = 86;
            this.ctrBottomMargin.Text = "10";
            // 
            // ctrRightMargin
            // 
            this.ctrRightMargin.Location = new System.Drawing.Point(624, 367);
            this.ctrRightMargin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrRightMargin.Name = "ctrRightMargin";
            this.ctrRightMargin.Size = new System.Drawing.Size(181, 22);
            this.ctrRightMargin.TabIndex = 85;
            this.ctrRightMargin.Text = "10";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(512, 430);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(99, 17);
            this.label7.TabIndex = 84;
            this.label7.Text = "Bottom Margin";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(523, 370);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(88, 17);
            this.label8.TabIndex = 83;
            this.label8.Text = "Right Margin";
            // 
            // ctrImageFormat
            // 
            this.ctrImageFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrImageFormat.FormattingEnabled = true;
            this.ctrImageFormat.Items.AddRange(new object[] {
            "GIF",
            "BMP",
            "JPEG"});
            this.ctrImageFormat.Location = new System.Drawing.Point(627, 491);
            this.ctrImageFormat.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrImageFormat.Name = "ctrImageFormat";
            this.ctrImageFormat.Size = new System.Drawing.Size(241, 24);
            this.ctrImageFormat.TabIndex = 82;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(516, 494);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(94, 17);
            this.label12.TabIndex = 81;
            this.label12.Text = "Image Format";
            // 
            // ctrModuleSize
            // 
            this.ctrModuleSize.Location = new System.Drawing.Point(625, 308);
            this.ctrModuleSize.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrModuleSize.Name = "ctrModuleSize";
            this.ctrModuleSize.Size = new System.Drawing.Size(183, 22);
            this.ctrModuleSize.TabIndex = 80;
            this.ctrModuleSize.Text = "5";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(521, 311);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 17);
            this.label4.TabIndex = 79;
            this.label4.Text = "Module Size";
            // 
            // ctrECL
            // 
            this.ctrECL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrECL.FormattingEnabled = true;
            this.ctrECL.Items.AddRange(new object[] {
            "L",
            "M",
            "Q",
            "H"});
            this.ctrECL.Location = new System.Drawing.Point(243, 399);
            this.ctrECL.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrECL.Name = "ctrECL";
            this.ctrECL.Size = new System.Drawing.Size(256, 24);
            this.ctrECL.TabIndex = 78;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(76, 399);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(147, 17);
            this.label10.TabIndex = 77;
            this.label10.Text = "Error Correction Level";
            // 
            // ctrTopMargin
            // 
            this.ctrTopMargin.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.ctrTopMargin.Location = new System.Drawing.Point(624, 396);
            this.ctrTopMargin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrTopMargin.Name = "ctrTopMargin";
            this.ctrTopMargin.Size = new System.Drawing.Size(180, 22);
            this.ctrTopMargin.TabIndex = 76;
            this.ctrTopMargin.Text = "10";
            // 
            // ctrLeftMargin
            // 
            this.ctrLeftMargin.Location = new System.Drawing.Point(625, 337);
            this.ctrLeftMargin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrLeftMargin.Name = "ctrLeftMargin";
            this.ctrLeftMargin.Size = new System.Drawing.Size(180, 22);
            this.ctrLeftMargin.TabIndex = 75;
            this.ctrLeftMargin.Text = "10";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(531, 400);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 17);
            this.label6.TabIndex = 74;
            this.label6.Text = "Top Margin";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(532, 341);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 17);
            this.label5.TabIndex = 73;
            this.label5.Text = "Left Margin";
            // 
            // ctrVersion
            // 
            this.ctrVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrVersion.FormattingEnabled = true;
            this.ctrVersion.Items.AddRange(new object[] {
            "Auto",
            "Version 1",
            "Version 2",
            "Version 3",
            "Version 4",
            "Version 5",
            "Version 6",
            "Version 7",
            "Version 8",
            "Version 9",
            "Version 10",
            "Version 11",
            "Version 12",
            "Version 13",
            "Version 14",
            "Version 15",
            "Version 16",
            "Version 17",
            "Version 18",
            "Version 19",
            "Version 20",
            "Version 21",
            "Version 22",
            "Version 23",
            "Version 24",
            "Version 25",
            "Version 26",
            "Version 27",
            "Version 28",
            "Version 29",
            "Version 30",
            "Version 31",
            "Version 32",
            "Version 33",
            "Version 34",
            "Version 35",
            "Version 36",
            "Version 37",
            "Version 38",
            "Version 39",
            "Version 40"});
            this.ctrVersion.Location = new System.Drawing.Point(243, 354);
            this.ctrVersion.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrVersion.Name = "ctrVersion";
            this.ctrVersion.Size = new System.Drawing.Size(257, 24);
            this.ctrVersion.TabIndex = 72;
            // 
            // ctrEncoding
            // 
            this.ctrEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrEncoding.FormattingEnabled = true;
            this.ctrEncoding.Items.AddRange(new object[] {
            "Auto",
            "AlphaNumeric",
            "Byte",
            "Numeric",
            "Kanji"});
            this.ctrEncoding.Location = new System.Drawing.Point(243, 313);
            this.ctrEncoding.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrEncoding.Name = "ctrEncoding";
            this.ctrEncoding.Size = new System.Drawing.Size(257, 24);
            this.ctrEncoding.TabIndex = 71;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(109, 357);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(114, 17);
            this.label3.TabIndex = 70;
            this.label3.Text = "QRCode Version";
            // 
            // label1
            // 
            this.label1.AllowDrop = true;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(99, 316);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 17);
            this.label1.TabIndex = 69;
            this.label1.Text = "QRCode Encoding";
            // 
            // ctrData
            // 
            this.ctrData.Location = new System.Drawing.Point(243, 270);
            this.ctrData.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrData.Name = "ctrData";
            this.ctrData.Size = new System.Drawing.Size(257, 22);
            this.ctrData.TabIndex = 68;
            this.ctrData.Text = "BarcodeLib.com";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(128, 274);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 17);
            this.label2.TabIndex = 67;
            this.label2.Text = "Barcode Data";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(27, 452);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(197, 17);
            this.label9.TabIndex = 87;
            this.label9.Text = "Structured Append Supported";
            // 
            // ctrStructuredAppend
            // 
            this.ctrStructuredAppend.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrStructuredAppend.FormattingEnabled = true;
            this.ctrStructuredAppend.Items.AddRange(new object[] {
            "True",
            "False"});
            this.ctrStructuredAppend.Location = new System.Drawing.Point(243, 446);
            this.ctrStructuredAppend.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrStructuredAppend.Name = "ctrStructuredAppend";
            this.ctrStructuredAppend.Size = new System.Drawing.Size(253, 24);
            this.ctrStructuredAppend.TabIndex = 88;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(55, 491);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(168, 17);
            this.label11.TabIndex = 89;
            this.label11.Text = "Structured Append Count";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(55, 523);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(164, 17);
            this.label13.TabIndex = 90;
            this.label13.Text = "Structured Append Index";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(141, 564);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(82, 17);
            this.label14.TabIndex = 91;
            this.label14.Text = "FNC1 Mode";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(583, 535);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(135, 17);
            this.label15.TabIndex = 92;
            this.label15.Text = "Application Indicator";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(507, 566);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(211, 17);
            this.label16.TabIndex = 93;
            this.label16.Text = "Extended Channel Interpretation";
            // 
            // ctrStructuredAppendCount
            // 
            this.ctrStructuredAppendCount.Location = new System.Drawing.Point(243, 487);
            this.ctrStructuredAppendCount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrStructuredAppendCount.Name = "ctrStructuredAppendCount";
            this.ctrStructuredAppendCount.Size = new System.Drawing.Size(249, 22);
            this.ctrStructuredAppendCount.TabIndex = 94;
            this.ctrStructuredAppendCount.Text = "0";
            // 
            // ctrStructuredAppendIndex
            // 
            this.ctrStructuredAppendIndex.Location = new System.Drawing.Point(244, 523);
            this.ctrStructuredAppendIndex.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrStructuredAppendIndex.Name = "ctrStructuredAppendIndex";
            this.ctrStructuredAppendIndex.Size = new System.Drawing.Size(248, 22);
            this.ctrStructuredAppendIndex.TabIndex = 95;
            this.ctrStructuredAppendIndex.Text = "1";
            // 
            // ctrFNC1Mode
            // 
            this.ctrFNC1Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrFNC1Mode.FormattingEnabled = true;
            this.ctrFNC1Mode.Items.AddRange(new object[] {
            "Not Supported",
            "UCC/EAN",
            "AIM"});
            this.ctrFNC1Mode.Location = new System.Drawing.Point(243, 564);
            this.ctrFNC1Mode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrFNC1Mode.Name = "ctrFNC1Mode";
            this.ctrFNC1Mode.Size = new System.Drawing.Size(248, 24);
            this.ctrFNC1Mode.TabIndex = 96;
            // 
            // ctrApplicationIndicator
            // 
            this.ctrApplicationIndicator.Location = new System.Drawing.Point(741, 537);
            this.ctrApplicationIndicator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrApplicationIndicator.Name = "ctrApplicationIndicator";
            this.ctrApplicationIndicator.Size = new System.Drawing.Size(183, 22);
            this.ctrApplicationIndicator.TabIndex = 97;
            this.ctrApplicationIndicator.Text = "0";
            // 
            // ctrECI
            // 
            this.ctrECI.Location = new System.Drawing.Point(741, 574);
            this.ctrECI.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrECI.Name = "ctrECI";
            this.ctrECI.Size = new System.Drawing.Size(183, 22);
            this.ctrECI.TabIndex = 98;
            this.ctrECI.Text = "-1";
            // 
            // ctrProcessTilde
            // 
            this.ctrProcessTilde.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrProcessTilde.FormattingEnabled = true;
            this.ctrProcessTilde.Items.AddRange(new object[] {
            "True",
            "False"});
            this.ctrProcessTilde.Location = new System.Drawing.Point(244, 599);
            this.ctrProcessTilde.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrProcessTilde.Name = "ctrProcessTilde";
            this.ctrProcessTilde.Size = new System.Drawing.Size(253, 24);
            this.ctrProcessTilde.TabIndex = 105;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(125, 602);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(94, 17);
            this.label22.TabIndex = 104;
            this.label22.Text = "Process Tilde";
            // 
            // ctrUOM
            // 
            this.ctrUOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrUOM.FormattingEnabled = true;
            this.ctrUOM.Items.AddRange(new object[] {
            "Pixel",
            "CM",
            "Inch"});
            this.ctrUOM.Location = new System.Drawing.Point(625, 265);
            this.ctrUOM.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ctrUOM.Name = "ctrUOM";
            this.ctrUOM.Size = new System.Drawing.Size(183, 24);
            this.ctrUOM.TabIndex = 107;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(499, 272);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(108, 17);
            this.label17.TabIndex = 106;
            this.label17.Text = "Unit of Measure";
            // 
            // qrCode
            // 
            this.qrCode.ApplicationIndicator = ((byte)(0));
            this.qrCode.BinaryData = null;
            this.qrCode.BottomMargin = 0F;
            this.qrCode.Data = "QRCode";
            this.qrCode.ECI = -1;
            this.qrCode.ECL = BarcodeLib.Barcode.QRCode.ErrorCorrectionLevel.L;
            this.qrCode.EnableStructuredAppend = false;
            this.qrCode.Encoding = BarcodeLib.Barcode.QRCode.QRCodeEncoding.Auto;
            this.qrCode.FNC1Mode = BarcodeLib.Barcode.QRCode.QRCodeFNC1Mode.None;
            this.qrCode.Height = 1F;
            this.qrCode.ImageFormat = System.Drawing.Imaging.ImageFormat.Png;
            this.qrCode.LeftMargin = 0F;
            this.qrCode.Location = new System.Drawing.Point(101, 12);
            this.qrCode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.qrCode.ModuleSize = 3F;
            this.qrCode.Name = "qrCode";
            this.qrCode.ProcessTilde = false;
            this.qrCode.Resolution = 96;
            this.qrCode.RightMargin = 0F;
            this.qrCode.Size = new System.Drawing.Size(507, 239);
            this.qrCode.StructuredAppendCount = 0;
            this.qrCode.StructuredAppendIndex = 1;
            this.qrCode.TabIndex = 0;
            this.qrCode.TopMargin = 0F;
            this.qrCode.UOM = BarcodeLib.Barcode.UnitOfMeasure.PIXEL;
            this.qrCode.Version = BarcodeLib.Barcode.QRCode.QRCodeVersion.Auto;
            this.qrCode.Width = 9F;
            // 
            // ctrResolution
            // 
            this.ctrResolution.Location = new System.Drawing.Point(624, 457);
            this.ctrResolution.Margin = new System.Windows.Forms.Padding(4);
            this.ctrResolution.Name = "ctrResolution";
            this.ctrResolution.Size = new System.Drawing.Size(179, 22);
            this.ctrResolution.TabIndex = 108;
            this.ctrResolution.Text = "96";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(532, 460);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(75, 17);
            this.label18.TabIndex = 109;
            this.label18.Text = "Resolution";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(810, 460);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(27, 17);
            this.label19.TabIndex = 110;
            this.label19.Text = "dpi";
            // 
            // QRCodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(973, 676);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.ctrResolution);
            this.Controls.Add(this.ctrUOM);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.ctrProcessTilde);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.ctrECI);
            this.Controls.Add(this.ctrApplicationIndicator);
            this.Controls.Add(this.ctrFNC1Mode);
            this.Controls.Add(this.ctrStructuredAppendIndex);
            this.Controls.Add(this.ctrStructuredAppendCount);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.ctrStructuredAppend);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.ctrBottomMargin);
            this.Controls.Add(this.ctrRightMargin);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.ctrImageFormat);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.ctrModuleSize);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ctrECL);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.ctrTopMargin);
            this.Controls.Add(this.ctrLeftMargin);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ctrVersion);
            this.Controls.Add(this.ctrEncoding);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ctrData);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ctrSaveImage);
            this.Controls.Add(this.ctrDrawBarcode);
            this.Controls.Add(this.qrCode);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "QRCodeForm";
            this.Text = "Barcode Professional - QRCode - by BarcodeLib.com";
            this.Load += new System.EventHandler(this.QRCodeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

		public QRCodeForm()
		{
			// Creates the controls and wires the Load and Click handlers, so none of the handlers
			// can fire before this returns.
			InitializeComponent();
		}

		private void QRCodeForm_Load(object sender, System.EventArgs e)
		{
			// DropDownList combos start with no selection, and drawBarcode reads their text or
			// index, so each one gets a default here.
			ctrEncoding.SelectedIndex = 0;
			ctrVersion.SelectedIndex = 0;
			ctrECL.SelectedIndex = 0;
            // Index 1 is "False" in both the structured append and process tilde lists.
            ctrStructuredAppend.SelectedIndex = 1;
			ctrFNC1Mode.SelectedIndex = 0;
			ctrImageFormat.SelectedIndex = 0;
            ctrProcessTilde.SelectedIndex = 1;
            ctrUOM.SelectedIndex = 0;

			// Setting Data here replaces the designer's "QRCode" value with the text shown in
			// ctrData.
			qrCode.Data = "BarcodeLib.com" ;
			// Only Data changes here, so the first preview uses the designer's module size 3 and
			// zero margins, not the 5 and 10 shown in the text boxes, until Draw is pressed.
			qrCode.Refresh();
		}

		/// <summary>
		/// Parses the fields without guarding them, so it must run only after verifyInputs returned
		/// true.
		/// </summary>
		private void drawBarcode( )
		{
			// The untrimmed text is used, so surrounding spaces become part of the encoded data
			// even though verifyInputs trims before its empty check.
			qrCode.Data = ctrData.Text;
			// Encoding and image format are mapped from the combo text, so renaming those items
			// changes the mapping.
			qrCode.Encoding = BarcodeUtils.convertString2QRCodeEncoding(ctrEncoding.Text);
			// The version, ECL, FNC1 mode and unit come from SelectedIndex cast to an enum.
			// Reordering or adding combo items changes which enum value is chosen.
			qrCode.Version = (QRCodeVersion)ctrVersion.SelectedIndex;
			qrCode.ECL = (ErrorCorrectionLevel)ctrECL.SelectedIndex;
            qrCode.EnableStructuredAppend = bool.Parse(ctrStructuredAppend.Text);
            // When structured append is off, count and index are left untouched, so the control
            // keeps whatever an earlier draw set.
            if (qrCode.EnableStructuredAppend)
            {
                qrCode.StructuredAppendCount = int.Parse(ctrStructuredAppendCount.Text);
                qrCode.StructuredAppendIndex = int.Parse(ctrStructuredAppendIndex.Text);
            }
			qrCode.FNC1Mode = (QRCodeFNC1Mode)ctrFNC1Mode.SelectedIndex;
			// Cannot throw after a successful verifyInputs, because the indicator was already
			// limited to 0 to 255 there.
			qrCode.ApplicationIndicator = Byte.Parse(ctrApplicationIndicator.Text);
			qrCode.ECI = int.Parse(ctrECI.Text);
            qrCode.ProcessTilde = bool.Parse(ctrProcessTilde.Text);		
			qrCode.UOM = (BarcodeLib.Barcode.UnitOfMeasure)ctrUOM.SelectedIndex;				
			// float.Parse here and in verifyInputs both use the current culture, so text accepted
			// there parses the same way here.
			qrCode.ModuleSize = float.Parse(ctrModuleSize.Text);
			qrCode.TopMargin = float.Parse(ctrTopMargin.Text);
			qrCode.LeftMargin = float.Parse(ctrLeftMargin.Text);
			qrCode.RightMargin = float.Parse(ctrRightMargin.Text);
			qrCode.BottomMargin = float.Parse(ctrBottomMargin.Text);
			// A value of 0 reaches the control, because verifyInputs rejects only negative
			// resolutions.
			qrCode.Resolution = int.Parse(ctrResolution.Text);		
			// GIF is passed as the fallback format for convertString2ImageFormat.
			qrCode.ImageFormat = BarcodeUtils.convertString2ImageFormat(ctrImageFormat.Text, System.Drawing.Imaging.ImageFormat.Gif);

			qrCode.Refresh();
		}

		private void ctrDrawBarcode_Click(object sender, System.EventArgs e)
		{	
			// On failure verifyInputs has already shown its message, and the preview keeps its
			// previous image.
			bool ret =verifyInputs();

			if(ret == true)
			{
				drawBarcode();			
			}
		}

		/// <summary>
		/// Runs every check even after one fails, so each later failure overwrites err and takes
		/// focus. Only the last failing field's message is shown and that field ends up focused.
		/// Returns true only when no check set err.
		/// </summary>
		private bool verifyInputs()
		{
			// An empty err means no check failed; the final test compares against this same empty
			// string.
			string err ="";
			// Whitespace-only input counts as empty, e.g. "   " trims to "" and fails.
			if(ctrData.Text.Trim().Equals(""))
			{
				err = "Barcode data cannot be empty.";
				ctrData.Focus();
			}

			// Out-of-range values throw FormatException on purpose, so they get the same message
			// and focus as text that doesn't parse.
			try
			{
				float modsize = float.Parse(ctrModuleSize.Text);
				// Zero is rejected for module size, but margins below allow zero.
				if(modsize<= 0)
				{
					throw new FormatException();
				}
			}catch(FormatException)
			{
				err = "float only for module size.";
				ctrModuleSize.Focus();
			}

			try
			{
				float left = float.Parse(ctrLeftMargin.Text);
				if(left<0)
				{
					throw new FormatException();
				}
			}catch(FormatException)
			{
				err = "float only for left margin.";
				ctrLeftMargin.Focus();
			}

			try
			{
				float right = float.Parse(ctrRightMargin.Text);
				if(right<0)
				{
					throw new FormatException();
				}
			}catch(FormatException)
			{
				err = "float only for right margin.";
				ctrRightMargin.Focus();
			}

			try
			{
				float top = float.Parse(ctrTopMargin.Text);
				if(top<0)
				{
					throw new FormatException();
				}
			}catch(FormatException)
			{
				err = "float only for top margin.";
				ctrTopMargin.Focus();
			}

			try
			{
				float bottom = float.Parse(ctrBottomMargin.Text);
				if(bottom<0)
				{
					throw new FormatException();
				}
			}catch(FormatException)
			{
				err = "float only for bottom margin.";
				ctrBottomMargin.Focus();
			}

            // Zero dpi passes; only negative values are rejected.
            try
            {
                // This block catches every exception, so an overflowing value such as
                // "99999999999" gets the same resolution message as non-numeric text.
                int dpi = int.Parse(ctrResolution.Text);
                if (dpi < 0)
                {
                    throw new FormatException();
                }
            }
            catch (Exception)
            {
                err = "int only for resolution.";
                ctrResolution.Focus();
            }

			// Count and index are checked only when structured append is "True", the only case in
			// which drawBarcode parses them.
			if(ctrStructuredAppend.Text.Equals("True"))
			{
				try
				{
					// The count box starts at "0", so choosing "True" without editing it always
					// fails here with the count message.
					int count = int.Parse(ctrStructuredAppendCount.Text);
					if(count <= 0)
					{
						throw new FormatException();
					}
				}catch(Exception)
				{
					err = "Append Count must be integer and greater than 0.";
					ctrStructuredAppendCount.Focus();
				}
			
				try
				{
					int index = int.Parse(ctrStructuredAppendIndex.Text);
					if(index <=0 )
					{
						throw new FormatException();
					}
				}catch(Exception)
				{
					err = "Append Index must start with 1.";
					ctrStructuredAppendIndex.Focus();
				}
			}

			try
			{
				// Parsed as int before the range test, so "256" parses and is then rejected, while
				// "abc" fails in the parse; both give one message.
				int indicator = int.Parse(ctrApplicationIndicator.Text);
				// The range 0 to 255 matches what Byte.Parse in drawBarcode accepts, so a value
				// that passes here also parses there.
				if(indicator <0 || indicator > 255)
				{
					throw new FormatException();
				}
			}catch(Exception)
			{
				err = "Application Indicator is from 0 to 255.";
				ctrApplicationIndicator.Focus();
			}

			try
			{
				// For example "-1" passes as "not applied", "-2" fails, and "1000000" fails on the
				// upper bound.
				int eci = int.Parse(ctrECI.Text);
				// -1 is accepted alongside 0 to 999999 and matches the control's default ECI of
				// -1.
				if(eci < -1 || eci > 999999)
				{
					throw new FormatException();
				}
			}catch(Exception)
			{
				err = "ECI is from 0 to 999999, and -1 (not applied).";
				ctrECI.Focus();
			}



			// Only the last failure's message is shown, even when several fields were wrong.
			if(err.Equals("")!=true)
			{
				MessageBox.Show(err);
				return false;
			}
			return true;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ctrSaveImage_Click(object sender, System.EventArgs e)
		{
			// The filter lists GIF, JPEG and BMP in that order, which differs from the Image
			// Format combo's GIF, BMP, JPEG order.
			saveFileDialog1.Filter = "GIF (*.gif)|*.gif|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp";
			// FilterIndex is 1-based, so this preselects GIF.
			saveFileDialog1.FilterIndex = 1;
			if(saveFileDialog1.ShowDialog()== DialogResult.OK)
			{
				// Inputs are checked only after the user picks a file, so cancelling the dialog
				// skips the checks and their message.
				if(verifyInputs() != true)
				{
					return;
				}
				// Redraws first so the saved image uses the current inputs rather than the last
				// preview. The file's format comes from the Image Format combo, not the chosen
				// extension.
				drawBarcode();
				System.IO.Stream  fileStream;
				// OpenFile creates or overwrites the file the user chose; the stream is closed
				// once the image has been written.
				if((fileStream = saveFileDialog1.OpenFile()) != null)
				{
					// Writes using the ImageFormat that drawBarcode just set from the combo.
					qrCode.SaveAsImage(fileStream);
					if(fileStream != null) 
					{
						fileStream.Close();
					}
				}
			}
		}
	}
}
