using System;
using System.Collections.Generic;
using Microsoft.ReportDesigner;
using Microsoft.ReportingServices;
using Microsoft.ReportingServices.Interfaces;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace BarcodeLib.Barcode.ReportingService05
{
    /// <summary>
    /// Designer-time side of the custom report item. Each property setter writes to the in-memory
    /// preview model and also mirrors the value, as a string, into CustomProperties.
    /// </summary>
    [CustomReportItemAttribute("LinearBarcodeControl2005")]
    [LocalizedNameAttribute("LinearBarcodeControl2005")]
    [ToolboxBitmap( typeof( LinearReportService ),"logo.bmp")]
    public class LinearReportService: CustomReportItemDesigner
    {
        
        private IComponentChangeService componentChanger;
        /// <summary>
        /// Preview model. OnPaint draws from it, and every stored custom property string is read
        /// back from it.
        /// </summary>
        private LinearRS barcodergn = new LinearRS();

        /// <summary>
        /// Looks the service up on the first call and caches it. Site must already be set by then.
        /// </summary>
        public IComponentChangeService ChangeService()
        {

                if (componentChanger == null)
                {
                    componentChanger = (IComponentChangeService)Site.GetService(typeof(IComponentChangeService));
                }
                return componentChanger;

        }

        public string GetCustomProperty(string propertyname) { return ""; }
        public void SetCustomProperty(string propertyname, string value) { }
        
        /// <summary>
        /// Runs for a newly placed item and seeds every key with the default from a fresh model.
        /// Add is used rather than setProperty, so the keys must not already exist in the
        /// collection.
        /// </summary>
        public override void InitializeNewComponent()
        {
            barcodergn = new LinearRS();
            CustomProperties.Add("Type", barcodergn.Type.ToString());
            CustomProperties.Add("Data", barcodergn.Data);
            CustomProperties.Add("AddCheckSum", barcodergn.AddCheckSum.ToString());
            // Here UOM, BearerBars and the Codabar characters are stored as their integer values,
            // while Type is stored by name. Whatever reads these keys must parse each one in the
            // matching form.
            CustomProperties.Add("UOM", ((int)barcodergn.UOM).ToString());
            CustomProperties.Add("BarWidth", barcodergn.BarWidth.ToString());
            CustomProperties.Add("BarHeight", barcodergn.BarHeight.ToString());
            CustomProperties.Add("LeftMargin", barcodergn.LeftMargin.ToString());
            CustomProperties.Add("TopMargin", barcodergn.TopMargin.ToString());
            CustomProperties.Add("Resolution", barcodergn.Resolution.ToString());
            CustomProperties.Add("Rotate", barcodergn.Rotate.ToString());
            CustomProperties.Add("ShowText", barcodergn.ShowText.ToString());
            // The font is split into five keys. The TextFont setter rewrites all five together, so
            // they stay in step.
            CustomProperties.Add("TextFontName", barcodergn.TextFont.Name);
            CustomProperties.Add("TextFontSize", barcodergn.TextFont.Size.ToString());
            CustomProperties.Add("TextFontBold", barcodergn.TextFont.Bold.ToString());
            CustomProperties.Add("TextFontItalic", barcodergn.TextFont.Italic.ToString());
            CustomProperties.Add("TextFontUnderline", barcodergn.TextFont.Underline.ToString());
            CustomProperties.Add("SData", barcodergn.SData);
            CustomProperties.Add("SSeparation", barcodergn.SSeparation.ToString());
            CustomProperties.Add("UPCENumber", barcodergn.UPCENumber.ToString());
            CustomProperties.Add("InterGap", barcodergn.InterGap.ToString());
            CustomProperties.Add("N", barcodergn.N.ToString());
            CustomProperties.Add("ShowStartStopChar", barcodergn.ShowStartStopChar.ToString());
            CustomProperties.Add("BearerBars", ((int)barcodergn.BearerBars).ToString());
            CustomProperties.Add("BearerBarWidth", barcodergn.BearerBarWidth.ToString());
            CustomProperties.Add("ProcessTilde", barcodergn.ProcessTilde.ToString());
            CustomProperties.Add("CodabarStartChar", ((int)barcodergn.CodabarStartChar).ToString());
            CustomProperties.Add("CodabarStopChar", ((int)barcodergn.CodabarStopChar).ToString());
            CustomProperties.Add("BarHeightRatio", barcodergn.BarHeightRatio.ToString());
            CustomProperties.Add("ResizeImage", barcodergn.ResizeImage.ToString());
            CustomProperties.Add("ImageWidth",barcodergn.ImageWidth.ToString());
            CustomProperties.Add("ImageHeight",barcodergn.ImageHeight.ToString());
        }

        public override void OnPaint(PaintEventArgs e)
        {
            // Paints straight from the model, so a property change shows in the preview on the
            // next paint.
            barcodergn.drawBarcode(e.Graphics);
        }

        /// <summary>
        /// Overwrites an existing key or adds a missing one. Setters therefore work whether or not
        /// the key was seeded.
        /// </summary>
        private void setProperty(Dictionary<string, string> cp, string name, string value)
        {
            if (cp.ContainsKey(name))
            {
                cp[name] = value;
            }
            else
            {
                cp.Add(name, value);
            }
        }

        //*******************************************************
        //All properties begin here
        //*******************************************************
        [Category("Core Settings")]
        [Description("Barcode symbology type.")]
        public BarcodeType Type
        {
            get
            {
                return barcodergn.Type;
            }
            set
            {
                // The model is set first and the stored string is read back from it. The saved
                // value is then whatever the model actually kept.
                barcodergn.Type = value;
                setProperty(CustomProperties, "Type", barcodergn.Type.ToString());
            }
        }
        [Category("Core Settings")]
        [Description("Barcode data to be encoded.")]
        public string Data
        {
            get
            {
                return barcodergn.Data;
            }
            set
            {
                barcodergn.Data = value;
                // Concatenating with "" turns a null Data into an empty string before it is
                // stored.
                setProperty(CustomProperties, "Data", barcodergn.Data + "");
            }
        }
        [Category("Core Settings")]
        [Description("Determine whether to add checksum digit(s) to the end of barcode data.")]
        public bool AddCheckSum
        {
            get
            {
                return barcodergn.AddCheckSum;
            }
            set
            {
                barcodergn.AddCheckSum = value;
                setProperty(CustomProperties, "AddCheckSum", barcodergn.AddCheckSum + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Unit of measure for all size related settings.")]
        public UnitOfMeasure UOM
        {
            get
            {
                return barcodergn.UOM;
            }
            set
            {
                barcodergn.UOM = value;
                // Stored as the enum's integer value, the same form InitializeNewComponent uses
                // for this key.
                setProperty(CustomProperties, "UOM", ((int)barcodergn.UOM) + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode module width (the narrowest bar width).")]
        public float BarWidth
        {
            get
            {
                return barcodergn.BarWidth;
            }
            set
            {
                barcodergn.BarWidth = value;
                setProperty(CustomProperties, "BarWidth", barcodergn.BarWidth + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode module height (bar height).")]
        public float BarHeight
        {
            get
            {
                return barcodergn.BarHeight;
            }
            set
            {
                barcodergn.BarHeight = value;
                setProperty(CustomProperties, "BarHeight", barcodergn.BarHeight + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode image left margin.")]
        public float LeftMargin
        {
            get
            {
                return barcodergn.LeftMargin;
            }
            set
            {
                barcodergn.LeftMargin = value;
                setProperty(CustomProperties, "LeftMargin", barcodergn.LeftMargin + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode image top margin.")]
        public float TopMargin
        {
            get
            {
                return barcodergn.TopMargin;
            }
            set
            {
                barcodergn.TopMargin = value;
                setProperty(CustomProperties, "TopMargin", barcodergn.TopMargin + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode image resolution in api.")]
        public int Resolution
        {
            get
            {
                return barcodergn.Resolution;
            }
            set
            {
                barcodergn.Resolution = value;
                setProperty(CustomProperties, "Resolution", barcodergn.Resolution + "");
            }
        }
        [Category("Others")]
        [Description("Barcode image orientation.")]
        public RotateOrientation Rotate
        {
            get
            {
                return barcodergn.Rotate;
            }
            set
            {
                barcodergn.Rotate = value;
                setProperty(CustomProperties, "Rotate", barcodergn.Rotate + "");
            }
        }
        [Category("Text Style")]
        [Description("Determine whether to display barcode data (human-readable text).")]
        public bool ShowText
        {
            get
            {
                return barcodergn.ShowText;
            }
            set
            {
                barcodergn.ShowText = value;
                setProperty(CustomProperties, "ShowText", barcodergn.ShowText + "");
            }
        }
        [Category("Text Style")]
        [Description("Barcode human-readable text (data) font style.")]
        public System.Drawing.Font TextFont
        {
            get
            {
                return barcodergn.TextFont;
            }
            set
            {
                // The model is assigned before the five keys are written, so the keys describe the
                // font the model holds.
                barcodergn.TextFont = value;
                setProperty(CustomProperties, "TextFontName", barcodergn.TextFont.Name + "");
                setProperty(CustomProperties, "TextFontSize", barcodergn.TextFont.Size + "");
                setProperty(CustomProperties, "TextFontBold", barcodergn.TextFont.Bold + "");
                setProperty(CustomProperties, "TextFontItalic", barcodergn.TextFont.Italic + "");
                setProperty(CustomProperties, "TextFontUnderline", barcodergn.TextFont.Underline + "");
            }
        }
        [Category("Others")]
        [Description("Supplement data which should be 2 or 5 digits. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public string SData
        {
            get
            {
                return barcodergn.SData;
            }
            set
            {
                barcodergn.SData = value;
                setProperty(CustomProperties, "SData", barcodergn.SData);
            }
        }
        [Category("Others")]
        [Description("Separation between the barcode and the supplement symbology. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public float SSeparation 
        {
            get
            {
                return barcodergn.SSeparation;
            }
            set
            {
                barcodergn.SSeparation = value;
                setProperty(CustomProperties, "SSeparation", barcodergn.SSeparation + "");
            }
        }
        [Category("Others")]
        [Description("Determine the encoding system in UPC-E. UPCE Number System. Valid values are 0 and 1.")]
        public int UPCENumber
        {
            get
            {
                return barcodergn.UPCENumber;
            }
            set
            {
                barcodergn.UPCENumber = value;
                setProperty(CustomProperties, "UPCENumber", barcodergn.UPCENumber + "");
            }
        }

        [Category("Others")]
        [Description("The space between two characters in Code 39 whose value is a multiple of X.")]
        public float InterGap
        {
            get
            {
                return barcodergn.InterGap;
            }
            set
            {
                barcodergn.InterGap = value;
                setProperty(CustomProperties, "InterGap", barcodergn.InterGap + "");
            }
        }
        [Category("Others")]
        [Description("Wide bar to the narrowest bar ratio, 2.0 - 3.0 inclusive. Only available for CODABAR, CODE2OF5, CODE39, ITF14, IDENTCODE and INTERLEAVED25.")]
        public float N
        {
            get
            {
                return barcodergn.N;
            }
            set
            {
                barcodergn.N = value;
                setProperty(CustomProperties, "N", barcodergn.N + "");
            }
        }
        [Category("Others")]
        [Description("Determine whether to display the start and stop characters (*) on both sides of Code 39 barcode.")]
        public bool ShowStartStopChar
        {
            get
            {
                return barcodergn.ShowStartStopChar;
            }
            set
            {
                barcodergn.ShowStartStopChar = value;
                setProperty(CustomProperties, "ShowStartStopChar", barcodergn.ShowStartStopChar + "");
            }
        }
        [Category("ITF14")]
        [Description("")]
        public BearerBar BearerBars
        {
            get
            {
                return barcodergn.BearerBars;
            }
            set
            {
                barcodergn.BearerBars = value;
                setProperty(CustomProperties, "BearerBars", barcodergn.BearerBars + "");
            }
        }
        [Category("Code128")]
        [Description("When enabled, the tilde character (~) can be used to specify special characters in the input data of Code 39, Code 128, and EAN128.")]
        public bool ProcessTilde
        {
            get
            {
                return barcodergn.ProcessTilde;
            }
            set
            {
                barcodergn.ProcessTilde = value;
                setProperty(CustomProperties, "ProcessTilde", barcodergn.ProcessTilde + "");
            }
        }
        [Category("Codabar")]
        [Description("Codabar start character. Valid values are A, B, C and D.")]
        public CodabarStartStopChar CodabarStartChar
        {
            get
            {
                return barcodergn.CodabarStartChar;
            }
            set
            {
                barcodergn.CodabarStartChar = value;
                setProperty(CustomProperties, "CodabarStartChar", barcodergn.CodabarStartChar + "");
            }
        }
        [Category("Codabar")]
        [Description("Codabar stop character. Valid values are A, B, C and D.")]
        public CodabarStartStopChar CodabarStopChar
        {
            get
            {
                return barcodergn.CodabarStopChar;
            }
            set
            {
                barcodergn.CodabarStopChar = value;
                setProperty(CustomProperties, "CodabarStopChar", barcodergn.CodabarStopChar + "");
            }
        }
        [Category("Others")]
        [Description("Short bar to tall bar ratio, 0 - 1.0 inclusive. Only available for PLANET and POSTNET.")]
        public float BarHeightRatio
        {
            get
            {
                return barcodergn.BarHeightRatio;
            }
            set
            {
                barcodergn.BarHeightRatio = value;
                setProperty(CustomProperties, "BarHeightRatio", barcodergn.BarHeightRatio + "");
            }
        }
        /// <summary>
        /// Like ImageWidth, ImageHeight and BearerBarWidth, this property has no Category or
        /// Description attribute, so the property grid lists it under Misc with no help text.
        /// </summary>
        public bool ResizeImage
        {
            get
            {
                return barcodergn.ResizeImage;
            }
            set
            {
                barcodergn.ResizeImage = value;
                setProperty(CustomProperties, "ResizeImage", barcodergn.ResizeImage + "");
            }
        }
        public float ImageWidth
        {
            get
            {
                return barcodergn.ImageWidth;
            }
            set
            {
                barcodergn.ImageWidth = value;
                setProperty(CustomProperties, "ImageWidth", barcodergn.ImageWidth + "");
            }
        }
        public float ImageHeight
        {
            get
            {
                return barcodergn.ImageHeight;
            }
            set
            {
                barcodergn.ImageHeight = value;
                setProperty(CustomProperties, "ImageHeight", barcodergn.ImageHeight + "");
            }
        }
        public float BearerBarWidth
        {
            get
            {
                return barcodergn.BearerBarWidth;
            }
            set 
            {
                barcodergn.BearerBarWidth = value;
                setProperty(CustomProperties, "BearerBarWidth", barcodergn.BearerBarWidth + "");
            }
        }
         
    }
}
