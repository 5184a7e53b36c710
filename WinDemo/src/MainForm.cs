/*
 * Presents a launcher window whose buttons open the linear, Data Matrix, PDF417 and QR code
 * dialogs, plus a button that closes the window. InitializeComponent builds and wires every
 * control once, from the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Windows.Forms;

namespace WinDemo
{
    /// <summary>
    /// Each button opens one barcode dialog with ShowDialog, blocking this window until that dialog
    /// closes, and then disposes it.
    /// </summary>
    public class MainForm:  Form
    {
        /// <summary>
        /// Disposed by Dispose only when it is non-null.
        /// </summary>
        private IContainer components;
        private Button btnLinear;
        private Button btnDataMatrix;
        private Button button1;
        private Button btnPDF417;
        private Button button2;

        public MainForm()
        {
            InitializeComponent();
        }

        private void btnLinear_Click(object sender, EventArgs e)
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // releases it after ShowDialog returns.
            using (var frm = new LinearForm())
                frm.ShowDialog();
        }

        private void btnDataMatrix_Click(object sender, EventArgs e)
        {
            using (var frm = new DataMatrixForm())
                frm.ShowDialog();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        private void btnPDF417_Click(object sender, EventArgs e)
        {
            using (var frm = new PDF417Form())
                frm.ShowDialog();
        }

        /// <summary>
        /// This is the handler wired to the QRCode button in InitializeComponent.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            using (var frm = new QRCodeForm())
                frm.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs last and releases the window and its child controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// SuspendLayout defers layout while controls are positioned, and ResumeLayout(false) ends
        /// it without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            btnLinear = new Button();
            btnDataMatrix = new Button();
            button1 = new Button();
            btnPDF417 = new Button();
            button2 = new Button();
            SuspendLayout();
            // 
            // btnLinear
            // 
            btnLinear.Location = new Point(156, 52);
            btnLinear.Margin = new Padding(3, 2, 3, 2);
            btnLinear.Name = "btnLinear";
            btnLinear.Size = new Size(183, 39);
            btnLinear.TabIndex = 0;
            btnLinear.Text = "Linear Barcode";
            btnLinear.UseVisualStyleBackColor = true;
            btnLinear.Click += btnLinear_Click;
            // 
            // btnDataMatrix
            // 
            btnDataMatrix.Location = new Point(156, 119);
            btnDataMatrix.Margin = new Padding(3, 2, 3, 2);
            btnDataMatrix.Name = "btnDataMatrix";
            btnDataMatrix.Size = new Size(183, 39);
            btnDataMatrix.TabIndex = 1;
            btnDataMatrix.Text = "Data Matrix";
            btnDataMatrix.UseVisualStyleBackColor = true;
            btnDataMatrix.Click += btnDataMatrix_Click;
            // 
            // button1
            // 
            button1.Location = new Point(156, 354);
            button1.Margin = new Padding(3, 2, 3, 2);
            button1.Name = "button1";
            button1.Size = new Size(183, 39);
            button1.TabIndex = 4;
            button1.Text = "Close";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // btnPDF417
            // 
            btnPDF417.Location = new Point(156, 190);
            btnPDF417.Margin = new Padding(3, 2, 3, 2);
            btnPDF417.Name = "btnPDF417";
            btnPDF417.Size = new Size(183, 39);
            btnPDF417.TabIndex = 5;
            btnPDF417.Text = "PDF417";
            btnPDF417.UseVisualStyleBackColor = true;
            btnPDF417.Click += btnPDF417_Click;
            // 
            // button2
            // 
            button2.Location = new Point(156, 268);
            button2.Margin = new Padding(3, 2, 3, 2);
            button2.Name = "button2";
            button2.Size = new Size(183, 39);
            button2.TabIndex = 7;
            button2.Text = "QRCode";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click_1;
            // 
            // MainForm
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(539, 480);
            Controls.Add(button2);
            Controls.Add(btnPDF417);
            Controls.Add(button1);
            Controls.Add(btnDataMatrix);
            Controls.Add(btnLinear);
            Margin = new Padding(3, 2, 3, 2);
            Name = "MainForm";
            Text = "Barcode Professional - from BarcodeLib.com";
            Load += MainForm_Load;
            ResumeLayout(false);
        }
    }
}
