/*
 * Base class for printable drawing objects. It holds the property-grid settings for the border,
 * print behaviour and identity, and it defines virtual hooks for drawing, hit testing, resizing
 * and bounds. Those hooks return neutral defaults until a subclass overrides them. Selection
 * handles come from HandlePositions and GetHandle: DrawTracker draws each one as a small filled
 * square in converted units, while GetHandlePhRectangle gives the unconverted hit area. A clone is
 * a fresh instance filled by FillDrawObjectFields, which copies private state, whereas
 * CopyAttribute copies only public settings between existing objects.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    [DefaultProperty("Name")]
    public abstract class DrawObject
    {

        /// <summary>
        /// Border color, width, style and IsPrint keep their type defaults here and get usable
        /// values only from Initialize. The ID starts as the instance's hash code, which a same-ID
        /// clone later overwrites.
        /// </summary>
        public DrawObject()
        {
            uniqueID = this.GetHashCode();
            name = "";
            this.everyPagePrint = true;
            this.pageRepeatPrint = true;
            this.hasSetData = false;
            this.printID = "";
            this.idvm = "";
            this.idvmName = "";
            groupIndex = 0;
        }

        string idvmName;

        public string IdvmName
        {
            set { this.idvmName = value; }
            get { return this.idvmName; }
        }
        /// <summary>
        /// 打印对象所属组ID
        /// </summary>
        public virtual int GroupIndex
        {
            set { groupIndex = value; }
            get { return groupIndex; }
        }

        /// <summary>
        /// Backing field for IsSelected. FillDrawObjectFields writes it directly, so cloning does
        /// not trigger SelectChild.
        /// </summary>
        bool isSelected;

        [CustomDescription("IDS_PROPERTY_ISSELECTED")]
        [TypeConverter(typeof(BoolValueConverter))]
        [CustomDisplayName("IDS_PROPERTY_ISSELECTED")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]       
        public bool IsSelected
        {
            get { return isSelected; }
            // Every assignment, even of an unchanged value, passes the new state to SelectChild.
            // SelectChild is empty here and is the hook for selecting child objects.
            set
            {
                isSelected = value;
                SelectChild(isSelected);
              
            }
        }

        Color borderLineColor;

        [CustomDescription("IDS_PROPERTY_BORDER_COLOR")]
        [CustomDisplayName("IDS_PROPERTY_BORDER_COLOR")]
        [CustomCategory("IDS_PRINT_PROPERTY_ADVANCE")]
        public Color BorderLineColor
        {
            get { return borderLineColor; }
            set { borderLineColor = value; }
        }

        int borderLineWidth;

        [CustomDescription("IDS_PROPERTY_BORDER_LINE_WIDTH")]
        [CustomDisplayName("IDS_PROPERTY_BORDER_LINE_WIDTH")]
        [CustomCategory("IDS_PRINT_PROPERTY_ADVANCE")]
        public int BorderLineWidth
        {
            set { borderLineWidth = value; }
            get { return borderLineWidth; }
        }

        bool everyPagePrint;

        [CustomDescription("IDS_PROPERTY_EVERY_PAGE_PRINT")]
        [CustomDisplayName("IDS_PROPERTY_EVERY_PAGE_PRINT")]
        [CustomCategory("IDS_PRINT_PROPERTY_ADVANCE")]
        [TypeConverter(typeof(BoolValueConverter))]
        public bool EveryPagePrint
        {
            set { everyPagePrint = value; }
            get { return everyPagePrint; }
        }

        bool pageRepeatPrint;

        [CustomDescription("IDS_PROPERTY_PAGE_REPEAT_PRINT")]
        [CustomDisplayName("IDS_PROPERTY_PAGE_REPEAT_PRINT")]
        [CustomCategory("IDS_PRINT_PROPERTY_ADVANCE")]
        [TypeConverter(typeof(BoolValueConverter))]
        public bool PageRepeatPrint
        {
            set { pageRepeatPrint = value; }
            get { return pageRepeatPrint; }
        }

        /// <summary>
        /// Flag behind HasSetPrintData. SetData sets it and ClearSetData clears it.
        /// FillDrawObjectFields carries it over, but CopyAttribute does not.
        /// </summary>
        protected bool hasSetData;

        public bool HasSetPrintData
        {
            set { this.hasSetData = value; }
            get { return this.hasSetData; }
        }

        string printID;
        [Browsable(true)]
        [TypeConverter(typeof(PrintIDConverter))]
        public virtual string PrintID
        {
            set { printID = value; }
            get { return printID; }
        }

        string idvm;

        public string IDVM
        {
            set { idvm = value; }
            get { return idvm; }
        }

        /// <summary>
        /// The base object has no handles and returns a new empty array on each read, so
        /// DrawTracker draws nothing until this is overridden.
        /// </summary>
        public virtual HandlePosition[] HandlePositions
        {
            get
            {
                return new HandlePosition[0];
            }
        }

        /////////////////////////////////////////////////////////////////////////////
        // Other members

        int uniqueID;
        string name;
        int groupIndex;

        public int UniqueID
        {
            get { return uniqueID; }
            set { uniqueID = value; }
        }

        [Editor(typeof(NameEditor), typeof(UITypeEditor))]
        public virtual string Name
        {
            set { name = value; }
            get { return name; }
        }

        bool isPrint;

        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PROPERTY_ISPRINT")]
        [CustomDescription("IDS_PROPERTY_ISPRINT")]
        [TypeConverter(typeof(BoolValueConverter))]
        public bool IsPrint
        {
            get { return isPrint; }
            set { isPrint = value; }
        }

        DashStyle borderLineStyle;
        [CustomCategory("IDS_PRINT_PROPERTY_ADVANCE")]
        [CustomDisplayName("IDS_PROPERTY_BORDER_LINE_STYLE")]
        [CustomDescription("IDS_PROPERTY_BORDER_LINE_STYLE")]
        [TypeConverter(typeof(DashStyleConverter))]
        public DashStyle BorderLineStyle
        {
            set { borderLineStyle = value; }
            get { return borderLineStyle; }
        }

        ///////////////////////////////////////////////////////////////////////////////
        // Implementation

        public virtual void Draw(Graphics g)
        {
        }

        public virtual void Print(Graphics g)
        {
        }

        public virtual void SetTextStyle(TextStyle style)
        {

        }

        public virtual TextStyle GetTextStyle()
        {
            return null;
        }

        public virtual void SetFont(PrintPlatform.Common.LOGFONT logFont)
        {
        }

        public virtual LOGFONT GetFont()
        {
            return null;
        }

        /// <summary>
        /// 选中子对象
        /// </summary>
        /// <param name="select"></param>
        public virtual void SelectChild(bool select)
        {
        }

        /// <summary>
        /// Anything that is not a boxed LOGFONT, including null, yields a fixed regular default
        /// face at 9 points. A LOGFONT with an empty face name yields null instead, so callers see
        /// two different fallbacks. Each style flag counts only when it equals exactly 1; for
        /// example, lfBold = 1 and lfUnderline = 1 give Bold | Underline. fSize is taken in points
        /// by this Font constructor.
        /// </summary>
        public static Font ConvertToFont(object logFontObj)
        {
            if (logFontObj == null || logFontObj.GetType() != typeof(LOGFONT))
            {
                return new Font("新宋体", 9.0f, FontStyle.Regular, GraphicsUnit.Point);
            }
            LOGFONT logFont = (LOGFONT)logFontObj;
            if (string.IsNullOrEmpty(logFont.lfFaceName))
            {
                return null;
            }
            FontFamily fontFamily = new FontFamily(logFont.lfFaceName);
            FontStyle fontStyle = FontStyle.Regular;
            if (logFont.lfBold == 1)
            {
                fontStyle |= FontStyle.Bold;
            }
            if (logFont.lfItalic == 1)
            {
                fontStyle |= FontStyle.Italic;
            }
            if (logFont.lfStrikeOut == 1)
            {
                fontStyle |= FontStyle.Strikeout;
            }
            if (logFont.lfUnderline == 1)
            {
                fontStyle |= FontStyle.Underline;
            }
            Font font = new Font(
                fontFamily,
                logFont.fSize, fontStyle);
            return font;
        }

        /// <summary>
        /// Copies public settings from another object. It leaves selection, UniqueID, IdvmName, the
        /// set-data flag and the script code untouched. groupIndex goes straight to the field and
        /// bypasses any override of the GroupIndex setter.
        /// </summary>
        public virtual void CopyAttribute(DrawObject dro)
        {
            BorderLineColor = dro.BorderLineColor;
            BorderLineStyle = dro.BorderLineStyle;
            BorderLineWidth = dro.BorderLineWidth;
            Name = dro.Name;
            IsPrint = dro.IsPrint;
            EveryPagePrint = dro.EveryPagePrint;
            IDVM = dro.IDVM;
            PageRepeatPrint = dro.PageRepeatPrint;
            PrintID = dro.PrintID;
            groupIndex = dro.GroupIndex;
        }

        public virtual Point GetHandle(HandlePosition handlePos)
        {
            return new Point(0, 0);
        }

        public abstract DrawObject Clone(bool isSameUniqueID);
        public abstract Point GetLocation();

        /// <summary>
        /// The base only records that data was supplied; the value itself is discarded.
        /// </summary>
        public virtual void SetData(string value)
        {
            this.hasSetData = true;
        }

        /// <summary>
        /// Always true in the base, independent of the hasSetData flag exposed by HasSetPrintData.
        /// </summary>
        public virtual bool HasSetData()
        {
            return true;
        }

        public virtual void ClearSetData()
        {
            this.hasSetData = false;
        }
               

        /// <summary>
        /// Converts the handle point with UnitChange.MmToPixX/MmToPixY and returns a 7-unit square
        /// centred on it. For example, a converted point (100, 50) gives (97, 47, 7, 7).
        /// </summary>
        public virtual Rectangle GetHandleRectangle(HandlePosition handlePos)
        {
            Point pt = GetHandle(handlePos);

            int x = UnitChange.MmToPixX(pt.X) - 3;
            int y = UnitChange.MmToPixY(pt.Y) - 3;

            return new Rectangle(x, y, 7, 7);
        }
        /// <summary>
        /// 获取手柄尺寸和位置
        /// </summary>
        /// <param name="handlePos"></param>
        /// <returns></returns>
        public virtual Rectangle GetHandlePhRectangle(HandlePosition handlePos)
        {
            // Stays in the object's own units with no conversion. Rectangle.Contains excludes the
            // right and bottom edges, so this box accepts only points from pt.X-2 to pt.X and from
            // pt.Y-2 to pt.Y.
            Point pt = GetHandle(handlePos);
            return new Rectangle(pt.X - 2, pt.Y - 2, 3, 3);
        }

        public virtual void DrawTracker(Graphics g)
        {
            // Only selected objects get trackers. Each handle is filled black using the converted
            // squares from GetHandleRectangle.
            if (!IsSelected) return;
            using (SolidBrush brush = new SolidBrush(Color.Black))
            {
                foreach (HandlePosition pos in HandlePositions)
                    g.FillRectangle(brush, GetHandleRectangle(pos));
            }
        }

        /// <summary>
        /// -1 means no hit. DrawRgn returns a handle value, or 0 for the body.
        /// </summary>
        public virtual int HitTest(Point point)
        {
            return -1;
        }

        protected virtual bool PointInObject(Point point)
        {
            return false;
        }

        public virtual Cursor GetHandleCursor(HandlePosition pos)
        {
            return Cursors.Default;
        }

        public virtual bool IntersectsWith(Rectangle rectangle)
        {
            return false;
        }
        /// <summary>
        /// 判断指定区域是否包含该对象
        /// </summary>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        public virtual bool Contains(Rectangle rectangle)
        {
            return false;
        }


        public virtual void Move(int deltaX, int deltaY)
        {
        }

        public virtual void SetHeight(int height)
        {
        }

        public virtual void SetWidth(int width)
        {
        }

        public virtual void MoveHandleTo(Point point, HandlePosition handlePos)
        {
        }


        /// <summary>
        /// Writes the concrete type name, the selection state and the ID to the trace listeners,
        /// using the invariant culture.
        /// </summary>
        public virtual void Dump()
        {
            Trace.WriteLine(this.GetType().Name);
            Trace.WriteLine("Selected = " + isSelected.ToString(CultureInfo.InvariantCulture) +
              " ID = " + UniqueID.ToString(CultureInfo.InvariantCulture));
        }

        public virtual void Normalize()
        {
        }

        public virtual void Write(string docName)
        {
        }

        #region  获取上下左右

        public virtual int LeftX()
        {
            return 0;
        }

        public virtual int TopY()
        {
            return 0;
        }

        public virtual int RightX()
        {
            return 0;
        }

        public virtual int BottomY()
        {
            return 0;
        }

        public virtual int Height()
        {
            return 0;
        }

        public virtual int Width()
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// The DrawObject constructor does not call this, so border and print settings stay at type
        /// defaults until a subclass does. Printing starts enabled.
        /// </summary>
        protected void Initialize()
        {
            // set default border color to black

            borderLineColor = Color.Black;

            // set default border line width to 1

            borderLineWidth = 1;

            // set default border line style to Solid

            borderLineStyle = DashStyle.Solid;

            isPrint = true;
        }

        /// <summary>
        /// Fills a freshly created clone by writing private fields directly, so property side
        /// effects such as SelectChild do not run. UniqueID is copied only when isSameUniqueID is
        /// true; otherwise the clone keeps the hash-code ID from its own constructor. Unlike
        /// CopyAttribute, this also carries IdvmName, the set-data flag and scriptCode.
        /// </summary>
        protected void FillDrawObjectFields(DrawObject drawObject, bool isSameUniqueID)
        {
            drawObject.isSelected = isSelected;
            drawObject.isPrint = isPrint;
            drawObject.borderLineColor = borderLineColor;
            drawObject.borderLineWidth = borderLineWidth;
            drawObject.borderLineStyle = borderLineStyle;
            drawObject.HasSetPrintData = this.HasSetPrintData;
            if (isSameUniqueID)
            {
                drawObject.UniqueID = UniqueID; 
            }
            drawObject.Name = Name;
             drawObject.printID = printID;
             drawObject.scriptCode = scriptCode;

            drawObject.EveryPagePrint = this.EveryPagePrint;
            drawObject.PageRepeatPrint = this.PageRepeatPrint;
            // GroupIndex is set through the virtual property here, so any override of its setter
            // runs.
            drawObject.GroupIndex = GroupIndex;
            drawObject.IDVM = this.IDVM;
            drawObject.IdvmName = this.IdvmName;
        }

        /// <summary>
        /// A null font gives LOGFONT.Empty rather than null.
        /// </summary>
        public static PrintPlatform.Common.LOGFONT GetLogFont(Font font)
        {
            if (font == null)
            {
                return LOGFONT.Empty;
            }
            return new PrintPlatform.Common.LOGFONT(font);

        }

        /// <summary>
        /// Only FillDrawObjectFields touches this field, copying it during cloning.
        /// </summary>
        private string scriptCode;
    }
}
