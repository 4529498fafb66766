using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// Base class of special control
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public partial class TrendCtrlBase : UserControl, IVntGraph2D
    {
        /// <summary>
        /// This is shared by all instances. The last entry is resolved once when the type is first
        /// used, so it does not follow later culture changes.
        /// </summary>
        private static string[] staticKeyWords = 
        {
            "WBC",
            "HGB",
            "Lymph#",
            "Lymph%",
            ResManager.GetStrOrId("IDS_PARAMETER_DEFAULT_FR_CRP")
        };

        #region GetKeyWords/SetKeyWords
        /// <summary>
        /// Get keywords using in control
        /// </summary>
        /// <returns></returns>
        public static string[] GetKeyWords()
        {
            // A copy is returned so callers cannot alter the shared array.
            return (string[])staticKeyWords.Clone();
        }

        /// <summary>
        /// Set keywords array
        /// </summary>
        /// <param name="keys"></param>
        public static void SetKeyWords(string[] keys)
        {
            // A null argument keeps the current keywords.
            if (keys == null)
            {
                return;
            }
            // The array is copied, so later changes to the caller's array do not reach the
            // control.
            staticKeyWords = (string[])keys.Clone();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the horizontal scrolling offset.
        /// </summary>
        /// <value>The horizontal scrolling offset.</value>
        public int HorizontalScrollingOffset
        {
            get
            {
                if (scrollH != null && !scrollH.IsDisposed)
                {
                    return scrollH.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (scrollH != null && !scrollH.IsDisposed)
                {
                    // The value is clamped to [Minimum, Maximum], not to Maximum - LargeChange + 1
                    // as the wheel handler does. Nothing happens while the bar is missing or
                    // disposed.
                    if (value > scrollH.Minimum)
                    {
                        if (value < scrollH.Maximum)
                        {
                            scrollH.Value = value;
                        }
                        else
                        {
                            scrollH.Value = scrollH.Maximum;
                        }
                    }
                    else
                    {
                        scrollH.Value = scrollH.Minimum;
                    }
                    this.Invalidate();
                }
            }
        }

        public int VerticalScrollingOffset
        {
            get
            {
                if (scrollV != null && !scrollV.IsDisposed)
                {
                    return scrollV.Value;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (scrollV != null && !scrollV.IsDisposed)
                {
                    // Clamped to [Minimum, Maximum] like the horizontal offset. Unlike the
                    // horizontal setter, a repaint is requested even when the bar is missing.
                    if (value > scrollV.Minimum)
                    {
                        if (value < scrollV.Maximum)
                        {
                            scrollV.Value = value;
                        }
                        else
                        {
                            scrollV.Value = scrollV.Maximum;
                        }
                    }
                    else
                    {
                        scrollV.Value = scrollV.Minimum;
                    }
                }
                this.Invalidate();
            }
        }

        private System.Drawing.Pen generalPen = new System.Drawing.Pen(Color.Black);
        protected System.Drawing.Pen GeneralPen
        {
            get
            {
                return generalPen;
            }
            set
            {
                generalPen = value;
            }
        }

        private System.Drawing.SolidBrush generalBrush = new System.Drawing.SolidBrush(Color.Black);
        protected System.Drawing.SolidBrush GeneralBrush
        {
            get
            {
                return generalBrush;
            }
            set
            {
                generalBrush = value;
            }
        }

        private System.Drawing.Image canvasImage;
        protected System.Drawing.Image CanvasImage
        {
            get
            {
                return canvasImage;
            }
            set
            {
                canvasImage = value;
            }
        }

        private System.Drawing.Graphics dc;
        protected System.Drawing.Graphics DC
        {
            get
            {
                if (dc == null)
                {
                    // This creates the back image and its Graphics together, sized to the control.
                    // On a zero or negative size both stay null, so callers may get null.
                    canvasImage = CreateBitmap(this.Size, out dc);
                }
                return dc;
            }
            set
            {
                dc = value;
            }
        }

        protected System.Windows.Forms.HScrollBar ScrollH
        {
            get { return this.scrollH; }
            set { this.scrollH = value; }
        }

        protected System.Windows.Forms.VScrollBar ScrollV
        {
            get { return this.scrollV; }
            set { this.scrollV = value; }
        }
        #endregion

        #region Constructor
        public TrendCtrlBase()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            //Avoid the scroll bars to get focus

            typeof(HScrollBar).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(scrollH, new object[] { ControlStyles.Selectable, false });
            // SetStyle is protected on Control, so it is reached through reflection as a
            // non-public instance method. Both bars get Selectable cleared this way.
            typeof(VScrollBar).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(scrollV, new object[] { ControlStyles.Selectable, false });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Save the image of control to a file on disk
        /// </summary>
        /// <param name="fileName">back-up file name</param>
        /// <returns>back-up result</returns>
        public virtual bool Save(string fileName)
        {
            return Save(fileName, ImageFormat.Bmp);
        }

        /// <summary>
        /// Save the image of control to a file on disk
        /// </summary>
        /// <param name="fileName">back-up file name</param>
        /// <param name="fmtStyle">image saving style</param>
        /// <returns>back-up result</returns>
        public virtual bool Save(string fileName, ImageFormat fmtStyle)
        {
            if (canvasImage == null)
            {
                // Nothing has been drawn yet, so there is nothing to save.
                return false;
            }

            try
            {
                canvasImage.Save(fileName, fmtStyle);
            }
            catch (ExternalException e)
            {
                // This is raised by GDI+, for example when the file cannot be written or encoded.
                // Other exception types propagate to the caller.
                GenericLogger<TraceLogger>.RecordInfo(e);
                return false;
            }
            catch (ArgumentNullException e)
            {
                // This covers a null fileName or format.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                return false;
            }

            return true;
        }

        public virtual Image[] Segment(Size sliceSize)
        {
            // sliceSize is ignored. The whole canvas comes back as one element, which is null
            // before the first render.
            return new Image[] { this.canvasImage };
        }

        /// <summary>
        /// A virtual method, whether data is valid or not is determined by derived class.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsDataValid()
        {
            // Derived classes must override this, because the base always throws.
            throw (new NotImplementedException());
        }

        public virtual void ClearData()
        {
            throw (new NotImplementedException());
        }

        /// <summary>
        /// A virtual method
        /// </summary>
        public virtual void Initialize()
        {
            throw (new NotImplementedException());
        }

        /// <summary>
        /// Load multi-language UI
        /// </summary>
        public void LoadMulLngUI()
        {
            // Texts set in LoadCtlsText come after ApplyLayout, so the resource values do not
            // replace them.
            ApplyLayout();
            LoadCtlsText();
            SetScrollBar();
        }

        /// <summary>
        /// Draw the control
        /// </summary>
        public void Render()
        {
            // Render may be called after disposal, and nothing is drawn then.
            if (this.IsDisposed)
            {
                return;
            }
            //Initialize global variables
            Init();

            //Initialize the back DC and the back image
            if (dc != null)
            {
                // The Graphics is released before the image it draws into.
                dc.Dispose();
                dc = null;
            }

            if (canvasImage != null)
            {
                canvasImage.Dispose();
                canvasImage = null;
            }

            // On a non-positive size the derived drawing steps are skipped entirely.
            canvasImage = CreateBitmap(this.Size, out dc);
            if (canvasImage == null)
            {
                return;
            }

            //Preprocess parameters affecting layout, such as font size
            PreProcess();

            //Get layout corrdinate
            SplitCanvas();

            //Add parameters to custom control for drawing
            TranslateData();

            //Set the scroll bar
            SetScrollBar();

            //Draw the corresponding contents
            DrawImage();

            //Show the content drawn
            this.Invalidate();
        }

        /// <summary>
        /// Draw the background control
        /// </summary>
        public virtual void DrawBlankImage()
        {
            //Initialize global variables
            Init();

            //Get layout corrdinate
            SplitCanvas();

            //Set the scroll bar
            SetScrollBar();
            
            //Draw the corresponding contents
            DrawImage();

            //Show the content drawn
            this.Invalidate();
        }

        /// <summary>
        /// Create Bitmap and Graphics
        /// </summary>
        /// <param name="imageSize">Bitmap size</param>
        /// <param name="graph">Instance of Graphics </param>
        /// <returns>Instance of Bitmap</returns>
        static internal Bitmap CreateBitmap(Size imageSize, out Graphics graph)
        {
            graph = null;
            // A minimized or collapsed control has a non-positive size, so no buffer is made.
            if (imageSize.Width <= 0 || imageSize.Height <= 0 )
            {
                return null;
            }

            Bitmap bitmap = null;
            try
            {
                bitmap = new Bitmap(imageSize.Width, imageSize.Height);
                if (bitmap != null)
                {
                    graph = Graphics.FromImage(bitmap);
                }
            }
            catch(System.ArgumentException e)//a exception will be throw unable to create the Graphics.
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
            }
             
            // The result is either both the bitmap and Graphics or neither. A bitmap without a
            // Graphics is never returned.
            if (graph == null)
            {
                return null;
            }
            return bitmap;
        }

        /// <summary>
        /// A virtual method, initialize the variable for drawing contents
        /// </summary>
        protected virtual void Init()
        {
            // Setting Maximum to 0 also brings Value back to 0. Derived SetScrollBar overrides
            // must set ranges and make the bars visible again.
            ScrollH.Minimum = 0;
            ScrollH.Maximum = 0;
            ScrollH.Visible = false;

            ScrollV.Minimum = 0;
            ScrollV.Maximum = 0;
            ScrollV.Visible = false;

            LoadCtlsText();
        }

        /// <summary>
        /// A virtual function, set font size
        /// </summary>
        protected virtual void PreProcess()
        {
        } 
   
        /// <summary>
        /// A virtual function, calculate areas to be displayed, such as canvas, border, title and content
        /// </summary>
        protected virtual void SplitCanvas()
        {
        }

        /// <summary>
        /// A virtual method, convert data into pixel from canvas
        /// </summary>
        protected virtual void TranslateData()
        {
        }

        /// <summary>
        /// A virtual function, set the scroll bar
        /// </summary>
        protected virtual void SetScrollBar()
        {
        }

        /// <summary>
        /// A virtual function, draw the content
        /// </summary>
        protected virtual void DrawImage()
        {
            //Recreate the back image and the back DC when either of them is missing
            if (this.canvasImage == null || this.dc == null)
            {
                // This recreates both buffers whenever either is missing, for example after a size
                // change. Overrides should call this first and stop if CanvasImage is still null.
                if (this.canvasImage!=null)
                {
                    this.canvasImage.Dispose();
                    this.canvasImage = null;
                }
                if (this.dc!=null)
                {
                    this.dc.Dispose();
                    this.dc = null;
                }
                this.canvasImage = CreateBitmap(this.Size, out this.dc);
                if (this.canvasImage==null)
                {
                    return ;
                }
            }
        }

        /// <summary>
        /// A virtual function, load lanuage dependent contents
        /// </summary>
        protected virtual void LoadCtlsText()
        {
        }

        /// <summary>
        /// Dynamic load UI
        /// </summary>
        protected virtual CultureInfo ApplyLayout()
        {
            //UI resource manager

            ComponentResourceManager resources = new ComponentResourceManager(this.GetType());

            //Get current UI culture info
            CultureInfo currUICulInfo = ResManager.UICultureInfo;

            //Set the UI for current control's child controls
            foreach (Control myctl in this.Controls)
            {
                // Resource keys are the child's Name. Only direct children are covered, not
                // controls nested inside them.
                resources.ApplyResources(myctl, myctl.Name, currUICulInfo);
            }

            //Set the UI for the current control
            resources.ApplyResources(this, "$this", currUICulInfo);
            return currUICulInfo;
        }
        #endregion

        #region Event handlings
        /// <summary>
        /// The handling of display event of control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadMulLngUI();
        }

        /// <summary>
        /// The handling of OnMouseWheel event of control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (ScrollV != null && ScrollV.Visible)
            {
                // This is the largest Value a user can reach by dragging, Maximum - LargeChange +
                // 1, kept no lower than Minimum. For example, Minimum 0, Maximum 100 and
                // LargeChange 10 give 91.
                int maxValue = ScrollV.Maximum - ScrollV.LargeChange + 1 < ScrollV.Minimum
                    ? ScrollV.Minimum : ScrollV.Maximum - ScrollV.LargeChange + 1;
                // One standard wheel notch is a Delta of 120, which moves 30 units. Wheeling up
                // (positive Delta) moves toward Minimum.
                int value = ScrollV.Value - e.Delta / 4;
                if (value < ScrollV.Minimum)
                {
                    ScrollV.Value = ScrollV.Minimum;
                }
                else if (value > maxValue)
                {
                    ScrollV.Value = maxValue;
                }
                else
                {
                    ScrollV.Value = value;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// The handling of OnPaint event of control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // DrawImage runs on every paint, so the buffers discarded by a size change are rebuilt
            // at the new size here.
            DrawImage();
           
            if (canvasImage != null)
            {
                // The back image is drawn unscaled at the origin. Scroll offsets must be applied
                // when drawing into it.
                e.Graphics.DrawImage(canvasImage, new Point(0, 0));
            }
        }

        /// <summary>
        /// The handling of size-changed event of control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The old buffers no longer match the size. Both are rebuilt on the next paint.
            if (canvasImage != null)
            {
                canvasImage.Dispose();
                canvasImage = null;
            }
            if (dc != null)
            {
                dc.Dispose();
                dc = null;
            }

            SplitCanvas();
            SetScrollBar();

            this.Invalidate();
            return;
        }

        /// <summary>
        /// The handling of font-changed event of control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            
            // The font changes layout, so layout is redone, but TranslateData is not rerun.
            PreProcess();
            SplitCanvas();
            SetScrollBar();
            DrawImage();

            this.Invalidate();
            return;
        }

        /// <summary>
        /// The handling of scorll event of control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnScroll(object sender, ScrollEventArgs e)
        {
            // Content reads the scroll offsets at paint time, so a repaint is enough.
            this.Invalidate();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Dispose 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The control disposes whatever pen and brush the properties hold, including any
                // assigned through the setters.
                if (generalPen != null)
                {
                    generalPen.Dispose();
                    generalPen = null;
                }
                if (generalBrush != null)
                {
                    generalBrush.Dispose();
                    generalBrush = null;
                }

                //Dispose the back image of control
                if (canvasImage != null)
                {
                    canvasImage.Dispose();
                    canvasImage = null;
                }

                //Dispose the back DC of control
                if (dc != null)
                {
                    dc.Dispose();
                    dc = null;
                }
            }


            base.Dispose(disposing);
        }
        #endregion
    }
}
