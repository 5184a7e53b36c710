/*
 * Design-time editor for a linear barcode report item. It keeps a LinearRS model that drives the
 * preview, and it mirrors each property into the item's CustomProperties as a string.
 * InitializeNewComponent seeds every key once, when the item is first placed. After that, each
 * property-grid setter updates the model first and then rewrites its key through setProperty, and
 * OnPaint draws whatever the model currently holds. The render-time item LinearReportServiceCRI
 * reads these strings back with bool.Parse, float.Parse, int.Parse and Enum.Parse, so the text
 * form written here must be one those parsers accept.
 */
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
        
        /// <summary>
        /// Stays null until ChangeService first finds the service on the Site.
        /// </summary>
        private IComponentChangeService componentChanger;
        /// <summary>
        /// Preview model. OnPaint draws from it, and every stored custom property string is read
        /// back from it.
        /// </summary>
        private LinearRS barcode = new LinearRS();

        /// <summary>
        /// Looks the service up on the first call and caches it. Site must already be set by then.
        /// </summary>
        public IComponentChangeService ChangeService()
        {

                // A null result from GetService is not cached, so the lookup runs again on the
                // next call. The direct cast throws InvalidCastException if the Site returns some
                // other kind of object.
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
            // The model is replaced first, so every seeded key and the first preview both come
            // from default values, not from any earlier state of the field.
            barcode = new LinearRS();
            CustomProperties.Add("Type", barcode.Type.ToString());
            CustomProperties.Add("Data", barcode.Data);
            CustomProperties.Add("AddCheckSum", barcode.AddCheckSum.ToString());
            // Here UOM, BearerBars and the Codabar characters are stored as their integer values,
            // while Type is stored by name. Whatever reads these keys must parse each one in the
            // matching form.
            CustomProperties.Add("UOM", ((int)barcode.UOM).ToString());
            // Float values are turned into text with the designer's current culture, and the
            // reader parses them with the server's culture, so both cultures need the same decimal
            // mark.
            CustomProperties.Add("BarWidth", barcode.BarWidth.ToString());
            CustomProperties.Add("BarHeight", barcode.BarHeight.ToString());
            CustomProperties.Add("LeftMargin", barcode.LeftMargin.ToString());
            CustomProperties.Add("TopMargin", barcode.TopMargin.ToString());
            CustomProperties.Add("Resolution", barcode.Resolution.ToString());
            CustomProperties.Add("Rotate", barcode.Rotate.ToString());
            CustomProperties.Add("ShowText", barcode.ShowText.ToString());
            // The font is split into five keys. The TextFont setter rewrites all five together, so
            // they stay in step.
            CustomProperties.Add("TextFontName", barcode.TextFont.Name);
            CustomProperties.Add("TextFontSize", barcode.TextFont.Size.ToString());
            CustomProperties.Add("TextFontBold", barcode.TextFont.Bold.ToString());
            CustomProperties.Add("TextFontItalic", barcode.TextFont.Italic.ToString());
            CustomProperties.Add("TextFontUnderline", barcode.TextFont.Underline.ToString());
            CustomProperties.Add("SData", barcode.SData);
            CustomProperties.Add("SSeparation", barcode.SSeparation.ToString());
            CustomProperties.Add("UPCENumber", barcode.UPCENumber.ToString());
            CustomProperties.Add("InterGap", barcode.InterGap.ToString());
            CustomProperties.Add("N", barcode.N.ToString());
            CustomProperties.Add("ShowStartStopChar", barcode.ShowStartStopChar.ToString());
            // The BearerBars setter later writes the enum name instead, for example "Frame" in
            // place of "1". Enum.Parse on the reading side accepts either form.
            CustomProperties.Add("BearerBars", ((int)barcode.BearerBars).ToString());
            CustomProperties.Add("BearerBarWidth", barcode.BearerBarWidth.ToString());
            CustomProperties.Add("ProcessTilde", barcode.ProcessTilde.ToString());
            // As with BearerBars, the Codabar setters overwrite these integers with names such as
            // "A". Both forms parse back to the same CodabarStartStopChar value.
            CustomProperties.Add("CodabarStartChar", ((int)barcode.CodabarStartChar).ToString());
            CustomProperties.Add("CodabarStopChar", ((int)barcode.CodabarStopChar).ToString());
            CustomProperties.Add("BarHeightRatio", barcode.BarHeightRatio.ToString());
            CustomProperties.Add("ResizeImage", barcode.ResizeImage.ToString());
            CustomProperties.Add("ImageWidth",barcode.ImageWidth.ToString());
            CustomProperties.Add("ImageHeight",barcode.ImageHeight.ToString());
        }

        public override void OnPaint(PaintEventArgs e)
        {
            // Paints straight from the model, so a property change shows in the preview on the
            // next paint.
            barcode.drawBarcode(e.Graphics);
        }

        /// <summary>
        /// Overwrites an existing key or adds a missing one. Setters therefore work whether or not
        /// the key was seeded.
        /// </summary>
        private void setProperty(Dictionary<string, string> cp, string name, string value)
        {
            // Dictionary.Add throws ArgumentException for a key that already exists, so an
            // existing key is assigned through the indexer instead.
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
                // Every getter returns the model's value, not the stored string. The property grid
                // therefore shows what the model holds, even when the two have drifted apart.
                return barcode.Type;
            }
            set
            {
                // The model is set first and the stored string is read back from it. The saved
                // value is then whatever the model actually kept.
                barcode.Type = value;
                setProperty(CustomProperties, "Type", barcode.Type.ToString());
            }
        }
        [Category("Core Settings")]
        [Description("Barcode data to be encoded.")]
        public string Data
        {
            get
            {
                return barcode.Data;
            }
            set
            {
                barcode.Data = value;
                // Concatenating with "" turns a null Data into an empty string before it is
                // stored.
                setProperty(CustomProperties, "Data", barcode.Data + "");
            }
        }
        [Category("Core Settings")]
        [Description("Determine whether to add checksum digit(s) to the end of barcode data.")]
        public bool AddCheckSum
        {
            get
            {
                return barcode.AddCheckSum;
            }
            set
            {
                barcode.AddCheckSum = value;
                // Appending "" turns a bool into "True" or "False". bool.Parse in the render item
                // accepts these, ignoring case.
                setProperty(CustomProperties, "AddCheckSum", barcode.AddCheckSum + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Unit of measure for all size related settings.")]
        public UnitOfMeasure UOM
        {
            get
            {
                return barcode.UOM;
            }
            set
            {
                barcode.UOM = value;
                // Stored as the enum's integer value, the same form InitializeNewComponent uses
                // for this key.
                setProperty(CustomProperties, "UOM", ((int)barcode.UOM) + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode module width (the narrowest bar width).")]
        public float BarWidth
        {
            get
            {
                return barcode.BarWidth;
            }
            set
            {
                barcode.BarWidth = value;
                // With a culture whose decimal mark is a comma, 1.5 is stored as "1,5". Parsed
                // under a culture that uses a period, that text reads as 15 and makes the bars ten
                // times wider.
                setProperty(CustomProperties, "BarWidth", barcode.BarWidth + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode module height (bar height).")]
        public float BarHeight
        {
            get
            {
                return barcode.BarHeight;
            }
            set
            {
                barcode.BarHeight = value;
                setProperty(CustomProperties, "BarHeight", barcode.BarHeight + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode image left margin.")]
        public float LeftMargin
        {
            get
            {
                return barcode.LeftMargin;
            }
            set
            {
                barcode.LeftMargin = value;
                setProperty(CustomProperties, "LeftMargin", barcode.LeftMargin + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode image top margin.")]
        public float TopMargin
        {
            get
            {
                return barcode.TopMargin;
            }
            set
            {
                barcode.TopMargin = value;
                setProperty(CustomProperties, "TopMargin", barcode.TopMargin + "");
            }
        }
        [Category("Barcode Size")]
        [Description("Barcode image resolution in api.")]
        public int Resolution
        {
            get
            {
                return barcode.Resolution;
            }
            set
            {
                barcode.Resolution = value;
                // Stored as a plain integer string, for example "300", which int.Parse reads back
                // unchanged.
                setProperty(CustomProperties, "Resolution", barcode.Resolution + "");
            }
        }
        [Category("Others")]
        [Description("Barcode image orientation.")]
        public RotateOrientation Rotate
        {
            get
            {
                return barcode.Rotate;
            }
            set
            {
                barcode.Rotate = value;
                // Rotate is written by enum name here, the same form InitializeNewComponent uses
                // for this key, so both writers agree.
                setProperty(CustomProperties, "Rotate", barcode.Rotate + "");
            }
        }
        [Category("Text Style")]
        [Description("Determine whether to display barcode data (human-readable text).")]
        public bool ShowText
        {
            get
            {
                return barcode.ShowText;
            }
            set
            {
                barcode.ShowText = value;
                setProperty(CustomProperties, "ShowText", barcode.ShowText + "");
            }
        }
        [Category("Text Style")]
        [Description("Barcode human-readable text (data) font style.")]
        public System.Drawing.Font TextFont
        {
            get
            {
                return barcode.TextFont;
            }
            set
            {
                // The model is assigned before the five keys are written, so the keys describe the
                // font the model holds.
                barcode.TextFont = value;
                // Only the name, the size and three styles are saved, so Strikeout and a unit
                // other than points are lost. The render item rebuilds the font in points from
                // these five keys.
                setProperty(CustomProperties, "TextFontName", barcode.TextFont.Name + "");
                setProperty(CustomProperties, "TextFontSize", barcode.TextFont.Size + "");
                setProperty(CustomProperties, "TextFontBold", barcode.TextFont.Bold + "");
                setProperty(CustomProperties, "TextFontItalic", barcode.TextFont.Italic + "");
                // Each key is written separately, so if one access throws, the keys already
                // written stay updated while the later ones keep their old text.
                setProperty(CustomProperties, "TextFontUnderline", barcode.TextFont.Underline + "");
            }
        }
        [Category("Others")]
        [Description("Supplement data which should be 2 or 5 digits. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public string SData
        {
            get
            {
                return barcode.SData;
            }
            set
            {
                barcode.SData = value;
                // Unlike Data, nothing is appended here, so a null SData from the model is stored
                // as null. The render item treats a null value as missing and uses its default.
                setProperty(CustomProperties, "SData", barcode.SData);
            }
        }
        [Category("Others")]
        [Description("Separation between the barcode and the supplement symbology. Only available for EAN8, EAN13, UPCA, UPCE, ISBN and ISSN.")]
        public float SSeparation 
        {
            get
            {
                return barcode.SSeparation;
            }
            set
            {
                barcode.SSeparation = value;
                // Culture-formatted like the other floats; the render item reads this key with
                // float.Parse.
                setProperty(CustomProperties, "SSeparation", barcode.SSeparation + "");
            }
        }
        [Category("Others")]
        [Description("Determine the encoding system in UPC-E. UPCE Number System. Valid values are 0 and 1.")]
        public int UPCENumber
        {
            get
            {
                return barcode.UPCENumber;
            }
            set
            {
                barcode.UPCENumber = value;
                // Whatever integer the model kept is stored. The render item reads it back with
                // int.Parse, so only digits and an optional sign are valid.
                setProperty(CustomProperties, "UPCENumber", barcode.UPCENumber + "");
            }
        }

        [Category("Others")]
        [Description("The space between two characters in Code 39 whose value is a multiple of X.")]
        public float InterGap
        {
            get
            {
                return barcode.InterGap;
            }
            set
            {
                barcode.InterGap = value;
                // Stored in the same culture-dependent float form as BarWidth.
                setProperty(CustomProperties, "InterGap", barcode.InterGap + "");
            }
        }
        [Category("Others")]
        [Description("Wide bar to the narrowest bar ratio, 2.0 - 3.0 inclusive. Only available for CODABAR, CODE2OF5, CODE39, ITF14, IDENTCODE and INTERLEAVED25.")]
        public float N
        {
            get
            {
                return barcode.N;
            }
            set
            {
                barcode.N = value;
                // Stored in the same culture-dependent float form; a ratio of 2.5 is written as
                // "2.5" or "2,5" depending on the designer's culture.
                setProperty(CustomProperties, "N", barcode.N + "");
            }
        }
        [Category("Others")]
        [Description("Determine whether to display the start and stop characters (*) on both sides of Code 39 barcode.")]
        public bool ShowStartStopChar
        {
            get
            {
                return barcode.ShowStartStopChar;
            }
            set
            {
                barcode.ShowStartStopChar = value;
                setProperty(CustomProperties, "ShowStartStopChar", barcode.ShowStartStopChar + "");
            }
        }
        [Category("ITF14")]
        [Description("")]
        public BearerBar BearerBars
        {
            get
            {
                return barcode.BearerBars;
            }
            set
            {
                barcode.BearerBars = value;
                // This writes the enum name, such as "TopAndBottom", over the integer that
                // InitializeNewComponent stored for this key. Enum.Parse reads either form to the
                // same value.
                setProperty(CustomProperties, "BearerBars", barcode.BearerBars + "");
            }
        }
        [Category("Code128")]
        [Description("When enabled, the tilde character (~) can be used to specify special characters in the input data of Code 39, Code 128, and EAN128.")]
        public bool ProcessTilde
        {
            get
            {
                return barcode.ProcessTilde;
            }
            set
            {
                barcode.ProcessTilde = value;
                setProperty(CustomProperties, "ProcessTilde", barcode.ProcessTilde + "");
            }
        }
        [Category("Codabar")]
        [Description("Codabar start character. Valid values are A, B, C and D.")]
        public CodabarStartStopChar CodabarStartChar
        {
            get
            {
                return barcode.CodabarStartChar;
            }
            set
            {
                barcode.CodabarStartChar = value;
                // Written by name, for example "B". This replaces the integer text that
                // InitializeNewComponent seeded for this key.
                setProperty(CustomProperties, "CodabarStartChar", barcode.CodabarStartChar + "");
            }
        }
        [Category("Codabar")]
        [Description("Codabar stop character. Valid values are A, B, C and D.")]
        public CodabarStartStopChar CodabarStopChar
        {
            get
            {
                return barcode.CodabarStopChar;
            }
            set
            {
                barcode.CodabarStopChar = value;
                // Follows the same name-versus-integer pattern as CodabarStartChar; both forms
                // parse to the same enum value.
                setProperty(CustomProperties, "CodabarStopChar", barcode.CodabarStopChar + "");
            }
        }
        [Category("Others")]
        [Description("Short bar to tall bar ratio, 0 - 1.0 inclusive. Only available for PLANET and POSTNET.")]
        public float BarHeightRatio
        {
            get
            {
                return barcode.BarHeightRatio;
            }
            set
            {
                barcode.BarHeightRatio = value;
                // A culture-formatted float like the others; for example 0.4 is written as "0.4"
                // under a culture that uses a period.
                setProperty(CustomProperties, "BarHeightRatio", barcode.BarHeightRatio + "");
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
                return barcode.ResizeImage;
            }
            set
            {
                barcode.ResizeImage = value;
                // Written as "True" or "False". The render item parses it with bool.Parse before
                // it reads ImageWidth and ImageHeight.
                setProperty(CustomProperties, "ResizeImage", barcode.ResizeImage + "");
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
                // A culture-formatted float. The render item parses it whatever the value of
                // ResizeImage is.
                setProperty(CustomProperties, "ImageWidth", barcode.ImageWidth + "");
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
                // Stored in the same form as ImageWidth, and read back by the render item with
                // float.Parse.
                setProperty(CustomProperties, "ImageHeight", barcode.ImageHeight + "");
            }
        }
        public float BearerBarWidth
        {
            get
            {
                return barcode.BearerBarWidth;
            }
            set 
            {
                barcode.BearerBarWidth = value;
                // Written in the same float form as the other sizes; the render item reads it back
                // with float.Parse right after BearerBars.
                setProperty(CustomProperties, "BearerBarWidth", barcode.BearerBarWidth + "");
            }
        }
         
    }
}
