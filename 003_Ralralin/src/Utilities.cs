using System;

using System.Collections.Generic;


using System.Data;

using System.Drawing;

using System.Drawing.Imaging;

using System.IO;

using System.Linq;

using System.Management;

using System.Reflection;

using System.Runtime.InteropServices;


using System.Threading;

using System.Windows.Forms;



using Microsoft.Win32;



using static Microsoft.Win32.Registry;

using static Ralralin.Utilities.Logger;



namespace Ralralin
{
    public partial class PrintTestDocument : System.Drawing.Printing.PrintDocument
    {
        private DB.Test testDoc = null;
        private UserControls.CompareTestsUserControl compareTestsUc = null;



        #region PROPERTIES

        public DB.Test TestDocument
        {
            get
            {
                return testDoc;
            }
            set {
                testDoc = value;
                if (testDoc != null)
                {
                    DefaultPageSettings = testDoc.pageSettings.Get();
                }
            }
        }

        public UserControls.CompareTestsUserControl TestsComparator
        {
            get
            {
                return compareTestsUc;
            }
            set
            {
                compareTestsUc = value;
                if (compareTestsUc != null)
                {
                    DefaultPageSettings = compareTestsUc.pageSettings.Get();
                }
            }
        }

        #endregion



        public PrintTestDocument(DB.Test test)
        {
            // Set the document name. This will show up in the
            // printers queue, for example.
            DocumentName = LT("PrintTestTitle") + DateTime.Now.ToString("dd.MM.yyyy HH_mm_ss");
            TestDocument = test;
        }

        public PrintTestDocument(UserControls.CompareTestsUserControl compareTestsUserControl)
        {
            // Set the document name. This will show up in the
            // printers queue, for example.
            DocumentName = LT("Results comparator") + " - " + DateTime.Now.ToString("dd.MM.yyyy HH_mm_ss");
            TestsComparator = compareTestsUserControl;
        }
    }



    public class SVToolStripMenuItem : ToolStripMenuItem
    {
        private DocClasses.IDocument document;
        private Form     parentForm;

        DocScreenZoneForm scrZoneForm = null;

        private ScreenVideoMode videoMode;

        Point     screenZoneLocation;
        Size      screenZoneSize;
        Rectangle screenZoneBounds;
        static bool windowResized = false;




        #region PROPERTIES

        public DocClasses.IDocument Document
        {
            get
            {
                return document;
            }
            set
            {
                document = value;
            }
        }

        public static bool DisableHeaderMenu { get; set; }

        public ScreenVideoMode ScreenVideoMode
        {
            get { return videoMode; }
        }

        /// <summary>
        /// initialisated at doc scren opening 
        /// Control Rectangle does not describe-specify accurately doc screen zone for doc document or Form screen zone bounds
        /// Screen zone rectangle is located right below tool strip menu item
        /// </summary>
        public Point ScreenZoneLocation
        {
            get {
                return screenZoneLocation;
            }
        }

        public Size ScreenZoneSize
        {
            get
            {
                return screenZoneSize;
            }
        }

        public Rectangle ScreenZoneBounds
        {
            get
            {
                return screenZoneBounds;
            }
        }

        #endregion



        #region CONSTRUCTORS

        public SVToolStripMenuItem(DocClasses.IDocument doc)
        {
            Document = doc;
            Text     = GetMenuItemText(ScreenVideoMode.GDIScreen);
            videoMode = ScreenVideoMode.GDIScreen;
        }

        public SVToolStripMenuItem(DocClasses.IDocument doc, Rectangle screenZone, ScreenVideoMode screenVideoMode)
        {
            Document         = doc;
            screenZoneBounds = screenZone;
            videoMode        = screenVideoMode;
            Text             = "Rectangle";
        }

        public SVToolStripMenuItem(Rectangle screenZone, ScreenVideoMode screenVideoMode)
        {
            screenZoneBounds = screenZone;
            videoMode        = screenVideoMode;
            Text             = "Rectangle";
        }

        public SVToolStripMenuItem(ScreenVideoMode screenVideoMode, Form form = null)
        {
            this.parentForm = form;
            Text = GetMenuItemText(screenVideoMode);
            videoMode = screenVideoMode;
        }
        #endregion



        #region STATIC METHODS

        public static string GetMenuItemText(ScreenVideoMode screenVideoMode)
        {
            switch (screenVideoMode)
            {
                case ScreenVideoMode.AVIFile:
                    return "Avi File Recording";

                case ScreenVideoMode.GDIScreen:
                    return "Screen GDI API";
            }
            return "GetMenuItemText unknown";
        }
        #endregion



        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (DisableHeaderMenu)
                return;

            System.Collections.IEnumerator it = Owner.Controls.GetEnumerator();
            while (it.MoveNext())
            {
                Control ctrl = it.Current as Control;
                if (ctrl == null)
                {
                    continue;
                }

                if (ctrl.GetType().ToString().Contains("MenuStrip"))
                {
                    foreach (object item in ((MenuStrip)ctrl).Items)
                    {
                        if (item is ToolStripMenuItem)
                        {
                            (item as ToolStripMenuItem).ShowDropDown();
                        }
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (DisableHeaderMenu)
                return;

            System.Collections.IEnumerator it = Owner.Controls.GetEnumerator();
            while (it.MoveNext())
            {
                Control ctrl = it.Current as Control;
                if (ctrl == null)
                {
                    continue;
                }

                if (ctrl.GetType().ToString().Contains("MenuStrip"))
                {
                    foreach (object item in ((MenuStrip)ctrl).Items)
                    {
                        if (item is ToolStripMenuItem && (item as ToolStripMenuItem) != this)
                        {
                            (item as ToolStripMenuItem).HideDropDown();
                        }
                    }
                }
            }
        }

        public void ClearScreenZone()
        {
            screenZoneBounds   = new Rectangle(0, 0, 1, 1);
            screenZoneLocation = screenZoneBounds.Location;
            screenZoneSize     = screenZoneBounds.Size;
        }
    }



    public partial class DocScreenZoneForm : Form
    {
        Thread bgThread;
        static DocScreenZoneForm instance = null;
        bool _isClosing = false;



        #region PROPERTIES

        public bool CloseRequested
        {
            get
            {
                return this._isClosing; 
            }
        }
        #endregion



        #region CONSTRUCTORS

        public DocScreenZoneForm(Rectangle screenZone)
        {
            InitializeComponent();
        }

        public DocScreenZoneForm(DocClasses.IDocument doc)
        {
            InitializeComponent();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="form">high priority parameter</param>
        public DocScreenZoneForm(Form form)
        {
            if (form == null) {
                return;
            }

            InitializeComponent();
        }
        #endregion



        #region STATIC METHODS

        public static Rectangle GetBounds(Document_Forms.IDocumentContainer docContainer)
        {
            return (docContainer as Form)?.Bounds ?? new Rectangle();
        }

        public static Rectangle AdjustBounds(Rectangle videoScreenRect, bool adaptToWinVers = true)
        {
            Rectangle rect = videoScreenRect;

            if (adaptToWinVers)
            {
                // control params from system settings
                // themes               : openes    closes
                // classic aka NT       : 0 48      2
                // aero                 : 0 32      2
                int inc0 = 0, inc1 = 2;
                if (Utilities.OsVersion >= new Version(6, 1)) // >= Win7
                {
                    inc0 = 32;
                    inc1 = 2;
                }
                rect.Size = new Size(videoScreenRect.Size.Width - inc0 + inc1, videoScreenRect.Size.Height - inc0 + inc1);
            }

            int i = AppConfig.GetValue("x", ConfigFolder.Screen, -1);
            if (i >= 0)
            {
                rect.Location = new Point(i, AppConfig.GetValue("y", ConfigFolder.Screen, 20));
            }
            return rect;
        }

        private static Rectangle GetScreenZoneRectangle(Size formSize, Point formLocation)
        {
            switch (AppConfig.UseSgGDIFrame)
            {
                case 0:
                    return new Rectangle(formSize.Width + 19, 0, AppConfig.ScreenWidth, formSize.Height + 20);

                case 1:
                    return new Rectangle(formLocation.X + 19, formLocation.Y + 1, AppConfig.ScreenWidth - 2, AppConfig.ScreenHeight - 2);

                case 2:
                    return new Rectangle(formLocation.X + 19 + 12, formLocation.Y + 1 + 12, AppConfig.ScreenWidth - 54, AppConfig.ScreenHeight - 54);

                case 3:
                    return new Rectangle(formLocation.X + 19 + 3, formLocation.Y + 1 + 14, AppConfig.ScreenWidth - 22, AppConfig.ScreenHeight - 36);
            }
            return new Rectangle(formSize.Width + 19, 0, AppConfig.ScreenWidth, formSize.Height + 20);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var createParams = base.CreateParams;

                createParams.X      = 0;
                createParams.Y      = 0;
                createParams.Width  = 17; // pict size
                createParams.Height = 17;

                return createParams;
            }
        }

        public static DocScreenZoneForm CreateAndShow(DocClasses.IDocument doc)
        {
            if (AppConfig.IsWinForm)
                throw new Exception("WinForm clients Mode can not use instances such as Document or MediaPlayer ScreenZone");

            // Do not use AppConfig.Document ew. if this app cfg doc differs from doc parameter (and the use of doc program-state rather than config )
            Form docForm = doc.DocumentContainer as Form;
            Rectangle rect = new Rectangle(DocScreenZoneForm.GetScreenZoneRectangle(docForm?.Size ?? Size.Empty, docForm?.Location ?? Point.Empty).Location, new Size(AppConfig.ScreenWidth, AppConfig.ScreenHeight));

            instance = new DocScreenZoneForm(doc);

            App.RunAsync(AppName(doc.GetType().Name), instance);
            instance.BackColor = AppConfig.WindowBackColor;

            return instance;
        }

        public static DocScreenZoneForm CreateAndShow(Rectangle screenZoneBounds)
        {
            if (AppConfig.IsWinForm)
                throw new Exception("WinForm clients Mode can not use instances such as Document or MediaPlayer ScreenZone");

            if (instance == null)
            {
                instance = new DocScreenZoneForm(screenZoneBounds);
            }
            App.RunAsyncMTA(AppName(AppConfig.DocType), instance);
            instance.BackColor = AppConfig.WindowBackColor;

            return instance;
        }

        public static DocScreenZoneForm CreateAndShow(Form form)
        {
            if (AppConfig.IsWinForm)
                throw new Exception("WinForm clients Mode can not use instances such as Document or MediaPlayer ScreenZone");

            if (instance == null)
            {
                instance = new DocScreenZoneForm(form);
            }

            App.RunAsyncMTA(AppName(AppConfig.DocType), instance);
            instance.BackColor = AppConfig.WindowBackColor;

            return instance;
        }

        private static void CloseScreenZone(object form)
        {
            if (form == instance)
            {
                instance = null;
            }
            (form as Form)?.Close();
        }
        #endregion

        public void KillDocScreenZone()
        {
            _isClosing = true;

            if (InvokeRequired)
            {
                Invoke(new Action<object>(CloseScreenZone), this);
            }
            else
            {
                CloseScreenZone(this);
            }
        }
    }



    public partial class Utilities
    {
        static string country;
        static string countryIso2;
        public static List<string> CountriesIso2;
        public static List<string> Countries;



        static Utilities()
        {
            Countries = GetCountries(CountriesIso2 = new List<string>());
        }

        [DllImport("quartz.dll", EntryPoint = "AMGetErrorTextW")]
        public static extern IntPtr AMGetErrorTextW(int hResult, IntPtr buffer, uint bufferLength);



        public static string Concatenate(string[] strings)
        {
            string fileName = "";

            for (int i = 0; i < strings.Length; i++)
            {
                fileName += strings[i];
            }

            return fileName;
        }

        public static string DefaultCountryIso2
        {
            get
            {
                return countryIso2;
            }
            private set {
                countryIso2 = value;
            }
        }

        public static string DefaultCountryCountryAndIso2 
        { 
            get {
                return country;
            }
            private set {
                country = value;
            }
        }

        /// <summary>
        /// Get all countires in the world as a List<string>
        /// </summary>
        public static List<string> GetCountries()
        {
            List<string> countriesTemp = new List<string>();

            foreach (System.Globalization.CultureInfo info in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
            {
                System.Globalization.RegionInfo region = new System.Globalization.RegionInfo(info.LCID);

                if (!countriesTemp.Contains(region.EnglishName))
                {
                    if (region.TwoLetterISORegionName == "IN")
                    {
                        DefaultCountryIso2 = region.TwoLetterISORegionName;
                        DefaultCountryCountryAndIso2 = region.EnglishName; // USED in SWTabSBio.Validate
                    }

                    countriesTemp.Add(region.TwoLetterISORegionName);
                    countriesTemp.Add(region.EnglishName);
                }
            }

            countriesTemp.Sort();

            return countriesTemp;
        }

        public static List<string> GetCountries(List<string> isoNames)
        {
            List<string> countriesTemp = new List<string>();

            foreach (System.Globalization.CultureInfo info in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
            {
                System.Globalization.RegionInfo region = new System.Globalization.RegionInfo(info.LCID);

                if (!countriesTemp.Contains(region.EnglishName))
                {
                    if (region.TwoLetterISORegionName == "IN")
                    {
                        DefaultCountryIso2 = region.TwoLetterISORegionName;
                        DefaultCountryCountryAndIso2 = region.EnglishName; // USED in SWTabSBio.Validate
                    }

                    countriesTemp.Add(region.EnglishName);
                    isoNames.Add(region.TwoLetterISORegionName);
                }
            }

            countriesTemp.Sort();

            return countriesTemp;
        }

        public static string GetCountryName(string iso2letterCode)
        { 
            int size = iso2letterCode.Length;

            if (size == 2)
            {
                for (int i = 0; i < CountriesIso2.Count; i++)
                {
                    string s = CountriesIso2[i];
                    if (s == iso2letterCode)
                    {
                        return new System.Globalization.RegionInfo(s).EnglishName;
                    }
                }
            }

            return "undefined";
        }

        public static string GetCountryIso2(string country)
        {
            for (int i = 0; i < CountriesIso2.Count; i++)
            {
                string s = CountriesIso2[i];
                if (new System.Globalization.RegionInfo(s).EnglishName == country)
                {
                    return s;
                }
            }

            return "";
        }

        public static string GetWinErrorMessage(int hResult)
        {
            IntPtr bstrErr = Marshal.AllocCoTaskMem(256 * 2);
            string str = "";

            if (IntPtr.Zero == Utilities.AMGetErrorTextW(hResult, bstrErr, 256))
            { 
            }
            else
            {
                str = Marshal.PtrToStringUni(bstrErr);
            }

            Marshal.FreeCoTaskMem(bstrErr);

            return str;
        }

        public static DialogResult ShowWinError(Form owner, int hResult, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            string errMess = GetWinErrorMessage(hResult);

            return MessageBox.Show(owner, errMess, errMess, buttons, icon);
        }

        public enum TimeFormat
        {
            HHMMSS      = 0,
            HHMMSSxx    = 1,
            HHMMSSxxxxx = 2,
            MMSSxxxxx   = 3,
            TotalSec    = 4,
            HHMMSSxxx   = 5,
            MMSSxxx     = 6,
            Second4     = 7
        }

        public static string GetTimeFormatString(TimeFormat timeFormat)
        {
            switch (timeFormat)
            {
                case TimeFormat.HHMMSS:
                    return "00:00:00";

                case TimeFormat.HHMMSSxx:
                    return "00:00:00,0";

                case TimeFormat.HHMMSSxxx:

                    return "00:00:00.000";
                case TimeFormat.HHMMSSxxxxx:
                    return "00:00:00,00000";

                case TimeFormat.MMSSxxxxx:
                    return "00:00,00000";

                case TimeFormat.TotalSec:
                    return "0:00";
            }
            return "";
        }

        public static string[] GetTimeFormatsStrings()
        {
            List<string> ls = new List<string>();

            foreach (TimeFormat tf in Enum.GetValues(typeof(TimeFormat)))
            {
                ls.Add(Utilities.GetTimeString(0d, tf));
            }
            return ls.ToArray();
        }

        public static string GetTimeString(double time, TimeFormat format)
        {
            TimeSpan t = TimeSpan.FromSeconds(time);

            int hours = t.Hours;
            int minutes = t.Minutes;

            int seconds = t.Seconds;
            int milliseconds = t.Milliseconds;

            switch (format)
            {
                case TimeFormat.HHMMSS:
                    return $"{hours.ToString("00")}:"
                                      + $"{minutes.ToString("00")}:" + $"{seconds.ToString("00")}";

                case TimeFormat.HHMMSSxx:
                    string ssss = $"{hours.ToString("00")}:"
                                      + $"{minutes.ToString("00")}:" + $"{seconds.ToString("00")}";
                    string xx = $"{(milliseconds / 100).ToString("0")}";
                    return ssss + "," + xx;

                case TimeFormat.HHMMSSxxx:
                    return $"{hours.ToString("00")}:"
                                      + $"{minutes.ToString("00")}:"
                                      + $"{seconds.ToString("00")}"
                                      + "," + $"{milliseconds.ToString("000")}";

                case TimeFormat.HHMMSSxxxxx:
                    ssss = $"{hours.ToString("00")}:"
                                      + $"{minutes.ToString("00")}:" + $"{seconds.ToString("00")}";
                    xx = $"{(milliseconds * 100).ToString("00000")}";
                    return ssss + "," + xx;

                case TimeFormat.MMSSxxxxx:
                    return $"{(t.Hours * 60 + t.Minutes).ToString("00")}:" 
						 + $"{seconds.ToString("00")}" 
						 + "," + $"{(milliseconds * 100).ToString("00000")}";

                case TimeFormat.MMSSxxx:
                    return $"{(t.Hours * 60 + t.Minutes).ToString("00")}:"
                         + $"{seconds.ToString("00")}"
                         + "," + $"{milliseconds.ToString("000")}";

                case TimeFormat.TotalSec:
                    return $"{t.TotalSeconds}";
            }
            return "";
        }

        public static byte[] GetImage(string pictFileName)
        {
            using (Image img = new Bitmap(pictFileName))
            {
                if (img != null)
                {
                    var stream = new MemoryStream();

                    img.Save(stream, img.RawFormat);

                    return stream.ToArray();
                }
            }
            return null;
        }

        public static Bitmap MakeGrayscale(Bitmap original, float alpha = 0.5F)
        {
            //create a blank bitmap the same size as original
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);

            //get a graphics object from the new image
            Graphics g = Graphics.FromImage(newBitmap);

            //create the grayscale ColorMatrix
            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(new float[][]
            {
                    new float[] { 0.3F, 0.3F, 0.3F, 0, 0},
                    new float[] { 0.59F, 0.59F, 0.59F, 0, 0},
                    new float[] { 0.11F, 0.11F, 0.11F, 0, 0},
                    new float[] { 0,     0,     0,     alpha, 0},
                    new float[] { 0,     0,     0,     0, 1},
            });

            //create some image attributes
            System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();

            //set the color matrix attribute
            attributes.SetColorMatrix(colorMatrix);

            //draw the original image on the new image
            //using the grayscale color matrix
            g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
                        0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

            //dispose the Graphics object
            g.Dispose();

            return newBitmap;
        }

        public static string SelectImageFile(IntPtr ownerWindowHandle)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                var result = ofd.ShowDialog(Control.FromHandle(ownerWindowHandle));

                if (result == DialogResult.OK)
                {
                    return ofd.FileName;
                }
            }
            return "";
        }
        
        public static ImageCodecInfo GetImageEncoderInfo(ImageFormat format)
        {
            if (format != null)
            {
                ImageCodecInfo[] encoders;
                encoders = ImageCodecInfo.GetImageEncoders();
                foreach (ImageCodecInfo codec in encoders)
                {
                    if (codec.FormatID == format.Guid)
                    {
                        return codec;
                    }
                }
            }
            return null;
        }

        public static Bitmap MergeBitmaps(Bitmap bm1, Bitmap bm2, int mode = 0, int separatorSize = 0)
        {
            switch (mode)
            {
                case 0:
                    Bitmap header = new Bitmap(bm1.Width, bm1.Height + bm2.Height + separatorSize);
                    using (Graphics gr = Graphics.FromImage(header))
                    {
                        gr.DrawImage(bm1, new Rectangle(0, 0, bm1.Width, bm1.Height));
                        gr.DrawImage(bm2, new Rectangle(0, bm1.Height + separatorSize, bm2.Width, bm2.Height));
                    }

                    return header;

                case 1:
                    // horizontal merge combination

                    Bitmap vertbm = new Bitmap(bm1.Width + bm2.Width + separatorSize, bm1.Height);
                    using (Graphics gr = Graphics.FromImage(vertbm))
                    {
                        gr.DrawImage(bm1, new Rectangle(0, 0, bm1.Width, bm1.Height));
                        gr.DrawImage(bm2, new Rectangle(bm1.Width + separatorSize, 0, bm2.Width, bm2.Height));
                    }
                    return vertbm;
            }
            return new Bitmap(20, 5);
        }

        public static string GetCurrSmtpServerName(string emailAddress)
        {
            switch (emailAddress.Split('@')[1].Split('.')[0])
            {
                case "gmail":
                    return "smtp.gmail.com";

                case "hotmail":
                    return "smtp.live.com";

                case "yahoo":
                    return "smtp.mail.yahoo.com";

                case "aol":
                    return "smtp.aol.com";

                case "sony_ericsson":
                    return "smtp.sonyericsson.com";

                default:
                    return "";
            }
        }

        public static RegistryKey GetRegistryKey()
        {
            // HKEY_CURRENT_USER\Software\Movia\...

            string _softwareKey = GetSoftwareKey();

            try
            {
                if (Utilities.PutSoftwareKey(_softwareKey))
                {
                    return Registry.CurrentUser.OpenSubKey(_softwareKey.Substring(_softwareKey.IndexOf("\\") + 1));
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(" GetRegistryKey :" + " \n" + e.Message);
            }

            return null;
        }

        public static string GetSoftwareKey()
        {
            bool isDebug = false;
#if DEBUG
            isDebug = true;
#endif
            string key = "HKEY_CURRENT_USER\\SOFTWARE\\"
                         + GetProductName() + (isDebug ? "\\debug\\" : "\\");
            string copyRight = GetCopyright();

            return (key + copyRight + "\\" + GetDefaultAlias() + "\\" + GetSoftwareVersion().ToString());
        }

        public static bool PutSoftwareKey(string softwareKey)
        {
            try
            {
                int idx0 = softwareKey.IndexOf("\\");
                string hkeyUserLocal = softwareKey.Substring(0, idx0); // "HKEY_CURRENT_USER"
                string hkeyUserLocalPath = softwareKey.Substring(idx0 + 1);

                if (hkeyUserLocal.StartsWith("HKEY_CURRENT_USER"))
                {
                    RegistryKey target = Registry.CurrentUser;

                    foreach (string key in hkeyUserLocalPath.Split('\\'))
                    {
                        if (target.OpenSubKey(key) == null)
                        {
                            target.CreateSubKey(key);
                        }
                        target = target.OpenSubKey(key, true); // rights done in 2 phases
                    }
                    return true;
                }

                else if (hkeyUserLocal.StartsWith("HKEY_LOCAL_MACHINE"))
                {
                    if (Registry.LocalMachine.OpenSubKey(hkeyUserLocalPath) == null)
                    {
                        Registry.LocalMachine.CreateSubKey(hkeyUserLocalPath);
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("crAAA PutSoftwareKey :" + " \n" + e.Message);
            }
            return false;
        }



        public static bool IsWindows10()
        {
            if (OsVersion != null)
            {
                return (OsVersion >= new Version(10, 0)) ? true : false;
            }
            return false;
        }

        public static Version OsVersion
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT Version FROM Win32_OperatingSystem WHERE Primary='true'");

                    ManagementObjectCollection moc = mos.Get();
                    ManagementObject mo = moc.Cast<ManagementObject>().First();

                    string[] osVerStrings = ((string)mo["Version"]).Split('.');

                    return new Version(int.Parse(osVerStrings[0]), int.Parse(osVerStrings[1]), int.Parse(osVerStrings[2]));
                }

                return null;
            }
        }

        public static int OsRelease
        {
            get
            {
                var v = OsVersion;
                if (v != null)
                {
                    return v.Major;
                }

                return 0;
            }
        }

        public static string GetCompanyName()
        {
            return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? "";
        }

        public static string GetCopyright()
        {
            return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? "";
        }

        public static string GetTrademark()
        {
            return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyTrademarkAttribute>()?.Trademark ?? "";
        }

        public static string GetDefaultAlias()
        {
            return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyDefaultAliasAttribute>()?.DefaultAlias ?? "";
        }

        public static string GetConfiguration()
        {
            return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyConfigurationAttribute>()?.Configuration ?? "";
        }

        public static string GetProductName()
        {
            return Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "";
        }

        /// <summary>
        /// .Major, .Minor, .MajorRevision, .MinorRevision
        /// </summary>
        public static Version GetSoftwareVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        public static Version ProductVersion
        {
            get
            {
                return GetSoftwareVersion();
            }
        }

        public static string GetProductVersion()
        {
            return GetSoftwareVersion().ToString();
        }

        public static string GetProductMainVersion()
        {
            Version v = GetSoftwareVersion();
            return $"{v.Major}.{v.Minor}";
        }

        /// <summary>
        /// retrive version from assembly 
        /// </summary>
        public static int GetProductMajorVersion()
        {
            var v = GetSoftwareVersion();

            if (v != null)
            {
                return v.Major;
            }

            return 0;
        }

        public static string GetProductNameAndVersion()
        {
            bool isDebug = false;
#if DEBUG
            isDebug = true;
#endif
            return GetProductName() + (isDebug ? ".Dev" : ".") + GetProductMainVersion();
        }

        public static string ProductNameVersionCpu
        {
            get
            {
                bool isDebug = false;
#if DEBUG
                isDebug = true;
#endif
                return GetProductName() + (isDebug ? ".Dev" : ".") + GetProductMainVersion() + " [" + (Environment.Is64BitProcess?"64bits":"32bits") + "]";
            }
        }

        /// <summary>
        /// read a file and filles buffer(s).
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="maxBuffLen">maximum size of buffers in bytes ( default is 10Mb)</param>
        public static List<byte[]> FileToBinary(string filename, int maxBuffLen = 10485760)
        {
            List<byte[]> buffQ = new List<byte[]>();

            try
            {
                byte[] buffer = new byte[maxBuffLen];
                FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);

                int lenRd = 0;
                while ((lenRd = fileStream.Read(buffer, 0, maxBuffLen)) > 0)
                {
                    buffQ.Add(new byte[lenRd]);
                    Array.Copy(buffer, buffQ.Last(), lenRd);
                }

                fileStream.Close();
                fileStream.Dispose();
            }
            catch (Exception e)
            {
            }

            return buffQ;
        }

        public static void FileToBinary(string filename, Action<byte[], int, int> bufferJob, int maxBuffLen = 10485760)
        {
            try
            {
                byte[] buffer = new byte[maxBuffLen];
                FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);

                int lenRd, lenSum = 0;
                while ((lenRd = fileStream.Read(buffer, 0, maxBuffLen)) > 0)
                {
                    bufferJob(buffer, lenSum, lenRd); // seek
                    lenSum += lenRd;
                }
                fileStream.Close();
                fileStream.Dispose();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// whole file at once whereas FileToBinary() is read per buffers
        /// </summary>
        public static byte[] FileToBytes(string filename)
        {
            int len = 0;
            byte[] buffer;
            len = (int)new FileInfo(filename).Length;
            buffer = new byte[len];
            using (var stream = File.OpenRead(filename))
            {
                stream.Read(buffer, 0, len);
                stream.Flush();
                stream.Close();
            }
            return buffer;
        }

        public static long BinaryToFile(List<byte[]> binaries, string filename)
        {
            FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite);

            foreach (var buffer in binaries)
            {
                fileStream.Write(buffer, 0, buffer.Length);
            }

            fileStream.Close();
            fileStream.Dispose();
            return new FileInfo(filename).Length;
        }

        public static long BinaryToFile(byte[] binary, string filename, int offset = 0, int length = 0)
        {
            FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite);
            fileStream.Write(binary, offset, length > 0 ? length : binary.Length);
            fileStream.Close();
            fileStream.Dispose();
            return new FileInfo(filename).Length;
        }

        public static Guid GuidFrom(byte[] data, int startIdx = 0)
        {
            if (data.Length < startIdx + 16)
            {
                return Guid.Empty;
            }

            byte[] guidBytes = new byte[16];

            Array.Copy(data, startIdx, guidBytes, 0, 16);

            Guid newGuid = new Guid(guidBytes);

            return newGuid;
        }



        public class Logger : IDisposable
        {
            private static Logger instance;
            private static StreamWriter writer;



            public void Dispose()
            {
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                    writer = null;
                }
            }

            public static void Init(string firstInfo = null)
            {
                if (instance == null)
                {
                    instance = new Logger();
                }

                if (firstInfo != null)
                {
                    WriteLine(firstInfo);
                }
            }

            public static void Close()
            {
                if (instance != null)
                {
                    instance.Dispose();
                    instance = null;
                }
            }

            public static void WriteLine(string line)
            {
                if (writer != null)
                {
                    writer.WriteLine(line);
                }
            }
        }
    }
}
