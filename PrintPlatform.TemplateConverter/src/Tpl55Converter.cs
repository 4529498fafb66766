/*
 * Converts a saved XML print template into a text template made of #HEAD, #CONSTS and #VALUES
 * sections that hold PostScript drawing commands with $-prefixed print ID placeholders.
 * TplTo5500Plus drives each run: ReadTpl loads the XML and its header info, InitDxDy picks one or
 * two reports per page, ConvertTpl sorts elements into const and values lists and renders each one
 * to command text, and Save writes the accumulated template string as UTF-8. The draw steps share
 * instance fields (template, the section string lists, dpi, dx, dy and maxnumPage), so the steps
 * must run in that order and Clear must reset them before the instance is reused. Coordinates are
 * flipped so Y grows upward and converted from millimetres to output units, and values-section X
 * coordinates carry an '@' prefix. Static helpers also parse ID types and validate a list of
 * editor draw objects against the 5500 ID rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

using PrintPlatform.Common;
using PrintPlatform.TemplateManager;
using PrintPlatform.DrawObjs;
using PrintPlatform.IDManager;

namespace PrintPlatform.TemplateConverter
{
    /// <summary>
    /// 5500模板转V31模板实现类。
    /// </summary>
    public class Tpl55Converter
    {
        /// <summary>
        /// Header info of the source template, read in ReadTpl; InitDxDy, TransPoint and the
        /// picture methods read its paper size and one-page-two-report flag, so it must be set
        /// before any conversion step.
        /// </summary>
        private TplHeadInfo headInfo;
        /// <summary>
        /// Set once the const elements have been rendered into the first FOR group in two-report
        /// mode, so later groups do not repeat them; Clear resets it.
        /// </summary>
        private bool constIsMovedToValue;

        #region 直方图与散点图大小及坐标常量定义
        // 直方图常量定义
        private static HistPicInfo[] histPicInfoArray = InitHistPicInfo();
        /// <summary>
        /// 直方图大小及坐标常量定义。
        /// </summary>
        public static HistPicInfo[] HistPicInfoArray
        {
            get
            {
                // The static initializer already fills the array; this check only rebuilds it if
                // the field has become null.
                if (histPicInfoArray == null)
                {
                    histPicInfoArray = InitHistPicInfo();
                }
                return histPicInfoArray;
            }
        }
        // 散点图常量定义
        private static ScatterPicInfo[] scatterPicInfoArray = InitScatterPicInfo();
        /// <summary>
        /// 散点图大小及坐标常量定义。
        /// </summary>
        public static ScatterPicInfo[] ScatterPicInfoArray
        {
            get
            {
                if (scatterPicInfoArray == null)
                {
                    scatterPicInfoArray = InitScatterPicInfo();
                }
                return scatterPicInfoArray;
            }
        }
        #endregion
                
        /// <summary>
        /// Selects which pair of ID lines ValuesSectionHead writes; it defaults to Count.
        /// </summary>
        private ReportType reportType = ReportType.Count;
        /// <summary>
        /// Output resolution per inch, set to 72 by the constructor; UnitConvert, GetLineWidth and
        /// GetFontSize scale by it, so one output unit is one point.
        /// </summary>
        private int dpi;
        /// <summary>
        /// Written as DX= and DY= in every FOR group header; InitDxDy sets DY to half the converted
        /// paper height in two-report mode and both to zero otherwise.
        /// </summary>
        private int dx;
        private int dy;
        private HeadBottomType headBottomType;
        /// <summary>
        /// Reports per page, 1 or 2, set by InitDxDy; it decides whether const content stays in
        /// #CONSTS and whether histogram axes go into the const or the values section.
        /// </summary>
        private int maxnumPage;

        /// <summary>
        /// Written as VERSION= and HEIGHT= on the first lines of the #HEAD section.
        /// </summary>
        private string version = "1.0.0";
        private string height = "0";
        /// <summary>
        /// 页脚类型。
        /// </summary>
        public HeadBottomType HeadBottomType
        {
            get { return headBottomType; }
            set { headBottomType = value; }
        }
        
        /// <summary>
        /// Output text built up by the section methods: HeadSection assigns it, later steps append
        /// to it, and InsertToConst splices text into it before the #STSNOC marker.
        /// </summary>
        private string template;
        /// <summary>
        /// Rendered command strings for each section, concatenated into template in list order.
        /// </summary>
        private List<string> headSection;
        private List<string> constSection;
        private List<string> valuesSection;
        /// <summary>
        /// Source elements sorted by section; Classify fills the const and values lists, and
        /// DealXmlElementInHead reads the head list.
        /// </summary>
        private List<XmlElement> xeHeadSection;
        private List<XmlElement> xeConstSection;
        private List<XmlElement> xeValuesSection;

        /// <summary>
        /// Source file path, loaded document and its root element, all set by ReadTpl.
        /// </summary>
        private string srcDocName;
        private XmlDocument srcXmlDoc;
        private XmlNode srcRoot;

        /// <summary>
        /// 报告类型。
        /// </summary>
        public ReportType ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        /// <summary>
        /// 5500/Plus模板转换器构造函数。
        /// </summary>
        public Tpl55Converter()
        {
            headSection = new List<string>();
            constSection = new List<string>();
            valuesSection = new List<string>();
            xeHeadSection = new List<XmlElement>();
            xeConstSection = new List<XmlElement>();
            xeValuesSection = new List<XmlElement>();
            // Output units are computed at 72 per inch; the other state keeps its defaults until
            // ReadTpl and InitDxDy run.
            dpi = 72;
            
        }

        /// <summary>
        /// 转换5500模板。
        /// </summary>
        /// <param name="desDocName">生成模板名</param>
        /// <param name="srcDocName">源模板名</param>
        /// <returns>转换成功返回true，否则返回false。</returns>
        public bool TplTo5500Plus(string desDocName, string srcDocName)
        {
            // Each step relies on state the previous one left in the fields, so a failed step
            // stops the run and returns false.
            bool ret = false;

            // 第一步：读取5500模板。
            ret = ReadTpl(srcDocName);
            if (false == ret)
            {
                return false;
            }

            // 第二步：计算DX,DY
            ret = InitDxDy();
            if (false == ret)
            {
                return false;
            }

            // 第三步：转换模板
            ret = ConvertTpl();
            if (false == ret)
            {
                return false;
            }

            // 第四步：保存为目标模板文件
            ret = Save(desDocName);

            // 第五步：清除对象状态
            Clear();

            // Clear runs only when the run reaches Save, whatever Save returns; the earlier
            // returns leave the section lists and template as they were, so reusing the instance
            // after such a failure needs a Clear call first.
            return ret;
        }

        /// <summary>
        /// 清除对象状态。
        /// </summary>
        public void Clear()
        {
            // Resets per-run output and the const-move flag; headInfo, dx, dy, maxnumPage and the
            // source document stay as they are until the next ReadTpl and InitDxDy overwrite them.
            template = "";
            constIsMovedToValue = false;
            xeHeadSection.Clear();
            xeConstSection.Clear();
            xeValuesSection.Clear();
            headSection.Clear();
            constSection.Clear();
            valuesSection.Clear();
        }

        /// <summary>
        /// 获取打印ID类型。
        /// </summary>
        /// <param name="id">打印ID</param>
        /// <returns>打印ID类型。</returns>
        public static IDType GetIDType(string id)
        {
            // Only the text before the first underscore decides the type, and an ID with no
            // underscore or an unknown prefix falls back to IDS. For example "IDVS_WBC" gives
            // IDVS, while "IDVSX_WBC" and "WBC" give IDS.
            IDType idType = IDType.IDS;

            if (id.Contains("_"))
            {
                string[] split = id.Split('_');
                switch (split[0])
                {
                    case "IDS":
                        idType = IDType.IDS;
                        break;
                    case "IDVM":
                        idType = IDType.IDVM;
                        break;
                    case "IDVS":
                        idType = IDType.IDVS;
                        break;
                    case "IDVSM":
                        idType = IDType.IDVSM;
                        break;
                    default:
                        break;
                }
            }
            return idType;
        }

        #region 直方图与散点图大小及坐标常量初始化
        /// <summary>
        /// 初始化直方图大小及坐标常量。
        /// </summary>
        private static HistPicInfo[] InitHistPicInfo()
        {
            // Sizes are in output units. The three half-width values are strings because they are
            // pasted straight into PostScript text as left offsets for one-, two- and three-digit
            // axis labels. RbcAxisScaleDis and PltAxisScaleDis are the spacing between the seven
            // axis ticks; at 22.5 the last tick sits 6 × 22.5 = 135 units right of the origin,
            // inside the 142-unit axis.
            HistPicInfo[] info = new HistPicInfo[2];
            info[0] = new HistPicInfo();
            info[0].Width = 142;
            info[0].Height = 65;
            info[0].HistWidth = 120;
            info[0].OneNumHalfWidth = "2.5";
            info[0].TwoNumHalfWidth = "5";
            info[0].ThreeNumHalfWidth = "7.5";
            info[0].ScaleAdjustY = 12;
            info[0].RbcAxisScaleDis = 22.5;
            info[0].PltAxisScaleDis = 22.0;
            info[0].LineWidth = 0.5;
            info[0].FontSize = 9;

            // Smaller metrics chosen as PicSizeType.SmallOne on two-report pages; with RBC spacing
            // 16 the seventh tick lands at 96, inside the 100-unit axis.
            info[1] = new HistPicInfo();
            info[1].Width = 100;
            info[1].Height = 60;
            info[1].HistWidth = 100;
            info[1].OneNumHalfWidth = "2.5";
            info[1].TwoNumHalfWidth = "5";
            info[1].ThreeNumHalfWidth = "7.5";
            info[1].ScaleAdjustY = 10;
            info[1].RbcAxisScaleDis = 16;
            info[1].PltAxisScaleDis = 15.7;
            info[1].LineWidth = 0.5;
            info[1].FontSize = 9;

            return info;
        }

        private static ScatterPicInfo[] InitScatterPicInfo()
        {
            // Scatter axes are Width by Height units, and the scatter image is scaled to a
            // ScatterWidth-unit square; index 1 is the smaller two-report size.
            ScatterPicInfo[] info = new ScatterPicInfo[2];
            info[0] = new ScatterPicInfo();
            info[0].Width = 142;
            info[0].Height = 124;
            info[0].ScatterWidth = 120;
            info[0].LineWidth = 0.5;
            info[0].FontSize = 9;

            info[1] = new ScatterPicInfo();
            info[1].Width = 92;
            info[1].Height = 72;
            info[1].ScatterWidth = 70;
            info[1].LineWidth = 0.5;
            info[1].FontSize = 9;

            return info;
        }
        #endregion

        /// <summary>
        /// 获取XmlElement所在段。
        /// </summary>
        /// <param name="xe"></param>
        /// <returns></returns>
        private SectionType GetSection(XmlElement xe)
        {
            // A non-empty IDVM marks a value-driven element for the values section; a missing or
            // empty IDVM means a const element.
            if (xe.HasAttribute("IDVM"))
            {
                string idvm = xe.GetAttribute("IDVM");
                if (!string.IsNullOrEmpty(idvm))
                {
                    return SectionType.ValuesSection;
                }
                else
                {
                    return SectionType.ConstSection;
                }
            }
            else
            {
                return SectionType.ConstSection;
            }
        }

        /// <summary>
        /// 生成moveto命令。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="st"></param>
        /// <returns></returns>
        private string MoveTo(int x, int y, SectionType st)
        {
            // Head and const coordinates are written as plain numbers, while a values-section X
            // carries an '@' prefix; each token goes on its own line. An unknown section gives an
            // empty string.
            string cmd = "";
            switch (st)
            {
                case SectionType.HeadSection:
                    cmd = x.ToString() + "\n" + y.ToString() + "\nmoveto\n";
                    break;
                case SectionType.ValuesSection:
                    cmd = "@" + x.ToString() + "\n" + y.ToString() + "\nmoveto\n";
                    break;
                case SectionType.ConstSection:
                    cmd = x.ToString() + "\n" + y.ToString() + "\nmoveto\n";
                    break;
                default:
                    break;
            }
            return cmd;
        }

        /// <summary>
        /// 大小转换描述。
        /// </summary>
        /// <param name="width">线宽</param>
        /// <returns>描述段。</returns>
        private static string SetLineWidth(double width)
        {
            // Emits the width, then the PostScript setlinewidth operator, each on its own line.
            return width.ToString() + "\nsetlinewidth\n";
        }

        /// <summary>
        /// 字体大小转换描述。
        /// </summary>
        /// <param name="size">字体像素大小</param>
        /// <returns>描述段。</returns>
        private static string SetFontSize(int size)
        {
            // Emits only the numeric size before selectfont; no font name is written here.
            return size.ToString() + "\nselectfont\n";
        }

        /// <summary>
        /// 生成直线命令。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="st"></param>
        /// <returns></returns>
        private string LineTo(int x, int y, SectionType st)
        {
            // Strokes right away, so each MoveTo-then-LineTo pair is a separate stroked path;
            // values-section X gets the '@' prefix as in MoveTo.
            string cmd = "";
            switch (st)
            {
                case SectionType.HeadSection:
                case SectionType.ConstSection:
                    cmd = x.ToString() + "\n" + y.ToString() + "\nlineto\nstroke\n";
                    break;
                case SectionType.ValuesSection:
                    cmd = "@" + x.ToString() + "\n" + y.ToString() + "\nlineto\nstroke\n";
                    break;
                default:
                    break;
            }
            return cmd;
        }

        /// <summary>
        /// 绘制线段。
        /// </summary>
        /// <param name="startX">线段起点X坐标</param>
        /// <param name="startY">线段起点Y坐标</param>
        /// <param name="endX">线段终点X坐标</param>
        /// <param name="endY">线段终点Y坐标</param>
        /// <param name="st">线段作用域</param>
        /// <returns></returns>
        private string Line(int startX, int startY, int endX, int endY, SectionType st)
        {
            // Example: Line(10, 20, 110, 20, ConstSection) gives
            // "10\n20\nmoveto\n110\n20\nlineto\nstroke\n".
            return MoveTo(startX, startY, st) + LineTo(endX, endY, st);
        }

        /// <summary>
        /// 相对移动。
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <returns></returns>
        private string RLineTo(int dx, int dy)
        {
            // Relative offsets are written without the '@' prefix in every section.
            return dx.ToString() + "\n" + dy.ToString() + "\nrlineto\n";
        }

        /// <summary>
        /// 绘制矩形，后两点相对于第一个点坐标。
        /// </summary>
        /// <param name="x">起始点X坐标</param>
        /// <param name="y">起始点Y坐标</param>
        /// <param name="dx1">第二个点相对于起始点dx坐标</param>
        /// <param name="dy1">第二个点相对于起始点dy坐标</param>
        /// <param name="dx2">第三个点相对于起始点dx坐标</param>
        /// <param name="dy2">第三个点相对于起始点dy坐标</param>
        /// <param name="dx3">第四个点相对于起始点dx坐标</param>
        /// <param name="dy3">第四个点相对于起始点dy坐标</param>
        /// <param name="section">后三点相对于第一个点坐标</param>
        /// <returns>描述段。</returns>
        private string Rect(int x, int y, 
            int dx1, int dy1, 
            int dx2, int dy2, 
            int dx3, int dy3, 
            SectionType section)
        {
            // Draws from the start point through three relative steps and lets closepath draw the
            // fourth side back to the start. TextRect passes (width, 0), (0, height), (-width, 0),
            // which trace the bottom, right and top edges from the bottom-left corner. A
            // head-section call returns an empty string.
            string strRet = "";
            switch (section)
            {
                case SectionType.ConstSection:
                    strRet = strRet + "newpath\n"
                        + MoveTo(x, y, section)
                        + RLineTo(dx1, dy1)
                        + RLineTo(dx2, dy2)
                        + RLineTo(dx3, dy3)
                        + "closepath stroke\n";
                    break;
                case SectionType.ValuesSection:
                    strRet = strRet + "newpath\n"
                        + MoveTo(x, y, section)
                        + RLineTo(dx1, dy1)
                        + RLineTo(dx2, dy2)
                        + RLineTo(dx3, dy3)
                        + "closepath stroke\n";
                    break;
                default:
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// 左下角绘制。
        /// </summary>
        /// <param name="x">绘制点X坐标。</param>
        /// <param name="y">绘制点Y坐标。</param>
        /// <param name="id">打印ID。</param>
        /// <param name="section">段类型。</param>
        /// <returns>描述段。</returns>
        private string LeftShow(int x, int y, string id, SectionType section)
        {
            // Head and const text is written as "x y moveto" on one line, while values text puts
            // '@x' and y on separate lines. The $-prefixed ID is written where show expects its
            // string. An extra newline is appended in every case, including an unknown section.
            string strRet = "";
            switch (section)
            {
                case SectionType.HeadSection:
                    strRet = strRet + x.ToString() + " " + y.ToString() +
                        " moveto\n$" + id + "\nshow\n";
                    break;
                case SectionType.ConstSection:
                    strRet = strRet + x.ToString() + " " + y.ToString() +
                        " moveto\n$" + id + "\nshow\n";
                    break;
                case SectionType.ValuesSection:
                    strRet = strRet + "@" + x.ToString() + "\n" + y.ToString() +
                        "\nmoveto\n$" + id + "\nshow\n";
                    break;
                default:
                    break;
            }
            strRet += "\n";
            return strRet;
        }

        /// <summary>
        /// 中点绘制。
        /// </summary>
        /// <param name="x">绘制点X坐标。</param>
        /// <param name="y">绘制点Y坐标。</param>
        /// <param name="id">打印ID。</param>
        /// <param name="section">段类型。</param>
        /// <returns>描述段。</returns>
        private string CenterShow(int x, int y, string id, SectionType section)
        {
            // The PostScript starts with x, y and the string on the stack. dup stringwidth pop
            // adds the width w, 4 -1 roll brings x to the top, exch and 2 div sub give x - w/2,
            // and 3 -1 roll restores the order for moveto, so the string is centred on x. A
            // 40-unit-wide string at x 100 starts at 80.
            string cs = "dup stringwidth pop 4 -1 roll exch 2 div sub 3 -1 roll moveto show\n";
            switch (section)
            {
                case SectionType.HeadSection:
                    return x.ToString() + " " + y.ToString() + "\n$" + id + "\n" + cs;
                case SectionType.ConstSection:
                    return x.ToString() + " " + y.ToString() + "\n$" + id + "\n" + cs;
                case SectionType.ValuesSection:
                    return "@" + x.ToString() + "\n" + y.ToString() + "\n$" + id + "\n" + cs;
                default:
                    break;
            }
            return "";
        }

        /// <summary>
        /// 右下角绘制。
        /// </summary>
        /// <param name="x">绘制点X坐标。</param>
        /// <param name="y">绘制点Y坐标。</param>
        /// <param name="id">打印ID。</param>
        /// <param name="section">段类型。</param>
        /// <returns>描述段。</returns>
        private string RightShow(int x, int y, string id, SectionType section)
        {
            // Same stack sequence as CenterShow but subtracts the full width, so the string ends
            // at x; a 40-unit string at x 100 starts at 60.
            string cs = "dup stringwidth pop 4 -1 roll exch sub 3 -1 roll moveto show\n";
            switch (section)
            {
                case SectionType.HeadSection:
                    return x.ToString() + " " + y.ToString() + "\n$" + id + "\n" + cs;
                case SectionType.ConstSection:
                    return x.ToString() + " " + y.ToString() + "\n$" + id + "\n" + cs;
                case SectionType.ValuesSection:
                    return "@" + x.ToString() + "\n" + y.ToString() + "\n$" + id + "\n" + cs;
                default:
                    break;
            }
            return "";
        }

        /// <summary>
        /// 线段描述。
        /// </summary>
        /// <param name="xe"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        private string Line(XmlElement xe, SectionType section)
        {
            // Both ends are flipped to a bottom-up Y axis before unit conversion, so they share
            // the same paper-height reference.
            Point startPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("StartPoint"));
            startPoint = TransPoint(startPoint);
            Point endPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("EndPoint"));
            endPoint = TransPoint(endPoint);
            string borderLineWidth = xe.GetAttribute("BorderLineWidth");
            // A missing BorderLineWidth reads as an empty string, which Convert.ToInt32 rejects
            // with FormatException. That case, overflow and argument errors all fall back to a 1.0
            // line width and are logged.
            double tmpLineWidth = 0.0;
            try
            {
                tmpLineWidth = GetLineWidth(Convert.ToInt32(borderLineWidth));
            }
            catch (ArgumentException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                tmpLineWidth = 1.0;
            }
            catch (OverflowException oe)
            {
                ExceptionLog.WriteToLogFile(oe);
                tmpLineWidth = 1.0;
            }
            catch (FormatException fe)
            {
                ExceptionLog.WriteToLogFile(fe);
                tmpLineWidth = 1.0;
            }
            // The width is emitted ahead of the moveto, so each line carries its own setlinewidth.
            string line = SetLineWidth(tmpLineWidth)
                + Line(UnitConvert(startPoint.X), UnitConvert(startPoint.Y),
                    UnitConvert(endPoint.X), UnitConvert(endPoint.Y),
                    section);
            return line + "\n";
        }

        /// <summary>
        /// 转换线宽。
        /// </summary>
        /// <param name="width">线宽</param>
        /// <returns>转换结果。</returns>
        private double GetLineWidth(int width)
        {
            // Converts the pixel width through UnitChange, then from millimetres to output units
            // as UnitConvert does, but keeps the fraction instead of rounding to an int.
            return UnitChange.PixToDoubleMmY(width) * 0.0394 * dpi;
        }

        /// <summary>
        /// 文本区域。
        /// </summary>
        /// <param name="xe">XML节点。</param>
        /// <param name="section">段类型。</param>
        /// <returns>描述段。</returns>
        private string TextRect(XmlElement xe, SectionType section)
        {
            // Font size is converted with the instance dpi. The ID comes from GetID, so head
            // elements show their IDVM, const elements their PrintID, and values elements their
            // IDVM or else their PrintID.
            Font tmpFont = DataTypeConverter.StringToFont(xe.GetAttribute("TextFont"));
            int fontSize = GetFontSize(tmpFont, dpi);
            string text = xe.GetAttribute("Text");
            Alignment alignment = DataTypeConverter.StringToAlign(xe.GetAttribute("Align"));
            bool borderLine = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrintBorderLine"));
            string id = GetID(xe, section);
            Point scrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            scrPoint = TransPoint(scrPoint);
            // Each numeric attribute falls back to 0 and is logged when it is missing or
            // unparsable, so a bad Width or Height yields a zero-size box rather than an error.
            int borderLineWidth = 0;
            try
            {
                borderLineWidth = Convert.ToInt32(xe.GetAttribute("BorderLineWidth"));
            }
            catch (Exception e)
            {
                borderLineWidth = 0;
                ExceptionLog.WriteToLogFile(e);
            }
            int width = 0;
            try
            {
                width = UnitConvert(Convert.ToInt32(xe.GetAttribute("Width")));
            }
            catch (Exception e)
            {
                width = 0;
                ExceptionLog.WriteToLogFile(e);
            }
            int height = 0;
            try
            {
                height = Convert.ToInt32(xe.GetAttribute("Height"));
            }
            catch (Exception e)
            {
                height = 0;
                ExceptionLog.WriteToLogFile(e);
            }
            // After flipping, ScrPoint is the top edge in bottom-up coordinates, so subtracting
            // the raw Height before conversion gives the bottom edge and (x, y) is the bottom-left
            // corner. Example with paper height 297: ScrPoint (10, 20), Width 50 and Height 8 flip
            // to (10, 277), giving x 28, y UnitConvert(269) = 763, width 142 and box height 23.
            int x = UnitConvert(scrPoint.X);
            int y = UnitConvert(scrPoint.Y - height);
            int dx1 = width;
            int dy1 = 0;
            int dx2 = 0;
            int dy2 = UnitConvert(height);
            int dx3 = -width;
            int dy3 = 0;
            string strRet = "";
            // The border rectangle is drawn before the font is selected and the text shown; both
            // branches put the text baseline on the box's bottom edge y.
            if (borderLine)
            {
                double tmpLineWidth = GetLineWidth(borderLineWidth);
                strRet = strRet + SetLineWidth(tmpLineWidth);
                strRet = strRet + Rect(x, y, dx1, dy1, dx2, dy2, dx3, dy3, section);
                strRet = strRet + SetFontSize(fontSize);
                strRet = strRet + ShowText(section, alignment, id, x, y, width);
            }
            else
            {
                strRet = strRet + SetFontSize(fontSize);
                strRet = strRet + ShowText(section, alignment, id, x, y, width);
            }
            return strRet;
        }

        /// <summary>
        /// 文本描述。
        /// </summary>
        /// <param name="section">段类型。</param>
        /// <param name="align">对齐方式。</param>
        /// <param name="id">打印ID。</param>
        /// <param name="x">绘制点X坐标。</param>
        /// <param name="y">绘制点Y坐标。</param>
        /// <param name="width">文本显示区域宽度。</param>
        /// <returns>描述段。</returns>
        private string ShowText(SectionType section, Alignment align, string id, int x, int y, int width)
        {
            // Mid and Right shift the anchor within the box width: with x 28 and width 142, Mid
            // anchors at 28 + 71 = 99 and Right at 170. Any other alignment produces no text.
            string cmd = "";
            switch (align)
            {
                case Alignment.Left:
                    cmd = cmd + LeftShow(x, y, id, section);
                    break;
                case Alignment.Mid:
                    int centerX = x + width / 2;
                    cmd = cmd + CenterShow(centerX, y, id, section);
                    break;
                case Alignment.Right:
                    int rightX = x + width;
                    cmd = cmd + RightShow(rightX, y, id, section);
                    break;
                default:
                    break;
            }
            return cmd;
        }

        /// <summary>
        /// 根据section获取ID。
        /// </summary>
        /// <param name="xe">XML节点</param>
        /// <param name="section">段类型。</param>
        /// <returns>ID字符串。</returns>
        private static string GetID(XmlElement xe, SectionType section)
        {
            // Values elements fall back to PrintID when IDVM is empty, which covers IDVS elements
            // classified into the values list without an IDVM. An unknown section gives an empty
            // ID.
            string id = "";
            switch (section)
            {
                case SectionType.HeadSection:
                    id = xe.GetAttribute("IDVM");
                    break;
                case SectionType.ConstSection:
                    id = xe.GetAttribute("PrintID");
                    break;
                case SectionType.ValuesSection:
                    id = xe.GetAttribute("IDVM");
                    if (string.IsNullOrEmpty(id))
                    {
                        id = xe.GetAttribute("PrintID");
                    }
                    break;
            }
            return id;
        }

        /// <summary>
        /// 根据ID标识获取图片类型。
        /// </summary>
        /// <param name="id">图片打印ID。</param>
        /// <returns>图片类型。</returns>
        public static PicType GetPicType(string id)
        {
            // The abnormal-sample ID is matched whole and without regard to case. Any other ID
            // ending in SCATTER is a scatter plot, and every remaining ID, including an empty one,
            // is treated as a histogram.
            if (String.Compare(id, "IDVSM_SAMPLE_RESULT_OF_ABNORMAL_SAMPLE", true) == 0)
            {
                return PicType.Flag;
            }

            if (id.EndsWith("SCATTER"))
            {
                return PicType.Scatter;
            }
            else
            {
                return PicType.Hist;
            }
        }

        /// <summary>
        /// 获取直方图类型。
        /// </summary>
        /// <param name="idvsm"></param>
        /// <returns></returns>
        private HistType GetHistType(string idvsm)
        {
            // Every "_HIST" is removed and the rest is tested for an RBC ending: "IDVSM_RBC_HIST"
            // becomes "IDVSM_RBC" and gives RBCHist, while "IDVSM_PLT_HIST" or any other ID gives
            // PLTHist.
            string type = null;
            try
            {
                type = idvsm.Replace("_HIST", "");
            }
            catch (ArgumentNullException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
            catch (ArgumentException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }

            bool isRBC = false;
            try
            {
                isRBC = type.EndsWith("RBC");
            }
            catch (ArgumentNullException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }

            if (isRBC)
            {
                return HistType.RBCHist;
            }
            else
            {
                return HistType.PLTHist;
            }
        }

        /// <summary>
        /// 图片描述。
        /// </summary>
        /// <param name="xe"></param>
        /// <returns></returns>
        private string PicRect(XmlElement xe)
        {
            // A picture is rendered only from its IDVM, which selects flag, scatter or histogram
            // output; without an IDVM attribute the result is null, which GetValuesSection skips
            // as empty. No section is passed on, and the picture methods write '@'-prefixed
            // values-section coordinates.
            if (!xe.HasAttribute("IDVM"))
            {
                return null;
            }

            string idvsm = xe.GetAttribute("IDVM");
            switch (GetPicType(idvsm))
            {
                case PicType.Hist:
                    return HistPicProc(xe);
                case PicType.Scatter:
                    return ScatterPicProc(xe);
                case PicType.Flag:
                    return FlagPicPro(xe);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 直方图描述处理。
        /// </summary>
        /// <param name="xe"></param>
        /// <returns></returns>
        private string HistPicProc(XmlElement xe)
        {
            // Position is found as in TextRect: the flipped ScrPoint minus the raw Height, then
            // converted, giving the picture's bottom-left corner.
            Point scrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            scrPoint = TransPoint(scrPoint);

            int height = 0;
            try
            {
                height = Convert.ToInt32(xe.GetAttribute("Height"));
            }
            catch (Exception e)
            {
                height = 0;
                ExceptionLog.WriteToLogFile(e);
            }
            int x = UnitConvert(scrPoint.X);
            int y = UnitConvert(scrPoint.Y - height);

            // Two-report pages use the smaller SmallOne metrics; the cast enum value is the index
            // into histPicInfoArray.
            PicSizeType size = PicSizeType.Normal;
            if (headInfo.IsOnePageTwoReport)
            {
                size = PicSizeType.SmallOne;
            }
            int histWidth = histPicInfoArray[(int)size].HistWidth;

            string idvsm = "";
            if (xe.HasAttribute("IDVM"))
            {
                idvsm = xe.GetAttribute("IDVM");
            }
            else
            {
                return null;
            }

            // With histWidth already on the stack, the normal case computes an X scale of
            // histWidth / 176 + 0.12 and a Y scale of 0.8; for width 120 that is about 0.80 by
            // 0.8. The small case gives 100 / 176, about 0.57, by 0.7.
            string scale = (size == PicSizeType.Normal) ? "176 div 0.12 add 0.8 scale" : "176 div 0.7 scale";

            // The picture commands run between gsave and grestore with the origin moved to the
            // picture corner, so the scaling applies only to the $IDVM content, and the axes drawn
            // afterwards use unscaled page coordinates.
            string strRet = "";
            strRet = strRet + "@" + x.ToString() + "\n";
            strRet = strRet + y.ToString() + "\n";
            strRet += "moveto\n";
            strRet += "gsave\n";
            strRet += "currentpoint translate\n";
            strRet = strRet + histWidth.ToString() + " " + scale + "\n";
            strRet = strRet + "$" + idvsm + "\n";
            strRet += "grestore\n";
            // AddHistAxis stores the axis text itself instead of returning it; in the values case
            // it therefore lands ahead of this picture's own commands, which the caller adds after
            // this method returns.
            AddHistAxis(x, y, idvsm, size);
            return strRet;
        }

        /// <summary>
        /// 添加直方图坐标轴。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="idvsm"></param>
        /// <param name="picSize"></param>
        private void AddHistAxis(int x, int y, string idvsm, PicSizeType picSize)
        {
            // With one report per page the axis goes into the const section in plain coordinates;
            // with two, it is added to the values list inside the current FOR group with
            // '@'-prefixed coordinates.
            if (1 == maxnumPage)
            {
                HistType histType = GetHistType(idvsm);
                string axisStr = HistAxisInConst(x, y, histType, picSize);
                InsertToConst(axisStr);
            }
            else
            {
                HistType histType = GetHistType(idvsm);
                string axisStr = HistAxisInValue(x, y, histType, picSize);
                valuesSection.Add(axisStr);
            }
        }

        /// <summary>
        /// 把字符串插入模板。
        /// </summary>
        /// <param name="axisStr"></param>
        private void InsertToConst(string axisStr)
        {
            // The text lands just before the #STSNOC end marker, so it ends up at the end of the
            // const section and successive inserts keep their order. ConstSection must have
            // written the marker first; without it IndexOf returns -1 and Insert throws, which
            // ConvertTpl catches as a failed conversion.
            int index = template.IndexOf("#STSNOC");
            template = template.Insert(index, axisStr);
        }

        /// <summary>
        /// 提示图片描述处理。
        /// </summary>
        /// <param name="xe"></param>
        /// <returns></returns>
        private string FlagPicPro(XmlElement xe)
        {
            string strRet = string.Empty;

            // From the top, the box holds a WBC title strip, a WBC band, an RBC title strip, an
            // RBC band, a PLT title strip and a PLT band. The three bands share the height left
            // after three 20-unit title strips in the ratio 0.45, 0.35 and 0.2.
            int flagTitleHeight = 20;
            double flagMaxHeightProportion = 0.45;
            double flagMinHeightProportion = 0.35;
            double flagMidHeightProportion = 0.2;

            int flagRectHeight = 0;
            int flagMaxValueHeight = 0;
            int flagMinValueHeight = 0;
            int flagMidValueHeight = 0;

            string idvsm = "";
            if (xe.HasAttribute("IDVM"))
            {
                idvsm = xe.GetAttribute("IDVM");
            }
            else
            {
                return null;
            }

            // Unlike TextRect, the corner is converted first and the already converted Height is
            // subtracted afterwards, so sPoint is the bottom-left corner in output units.
            Point scrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            Point transScrPoint = TransPoint(scrPoint);
            transScrPoint.X = UnitConvert(transScrPoint.X);
            transScrPoint.Y = UnitConvert(transScrPoint.Y);

            int height = 0;
            try
            {
                height = UnitConvert(Convert.ToInt32(xe.GetAttribute("Height")));
            }
            catch (Exception e)
            {
                height = 0;
                ExceptionLog.WriteToLogFile(e);

            }
            // Boxes shorter than the three title strips (60 output units) produce an empty string
            // instead of a layout.
            if (height < flagTitleHeight * 3)
            {
                return string.Empty;
            }
            // Example: a converted height of 200 leaves 140 for the bands, giving 63 for WBC, 49
            // for RBC and 28 for PLT. With the three 20-unit strips this fills exactly 200, though
            // for other heights the int casts can leave a unit or two unused.
            flagRectHeight = height - flagTitleHeight * 3;
            flagMaxValueHeight = (int)(flagRectHeight * flagMaxHeightProportion);
            flagMinValueHeight = (int)(flagRectHeight * flagMinHeightProportion);
            flagMidValueHeight = (int)(flagRectHeight * flagMidHeightProportion);

            int width = 0;
            try
            {
                width = UnitConvert(Convert.ToInt32(xe.GetAttribute("Width")));
            }
            catch (Exception e)
            {
                width = 0;
                ExceptionLog.WriteToLogFile(e);
            }
            Point sPoint = new Point(transScrPoint.X, transScrPoint.Y - height);

            int borderLineWidth = 0;
            try
            {
                borderLineWidth = Convert.ToInt32(xe.GetAttribute("BorderLineWidth"));
            }
            catch (Exception e)
            {
                borderLineWidth = 0;
                ExceptionLog.WriteToLogFile(e);
            }
            double tmpLineWidth = GetLineWidth(borderLineWidth);
            Alignment alignment = Alignment.Mid;

            strRet += SetLineWidth(tmpLineWidth);
            // The outer frame is always drawn in values-section form.
            strRet += Rect(sPoint.X, sPoint.Y, width, 0, 0, height, -width, 0, SectionType.ValuesSection);
            // 绘制颜色选择区域，并添加文字。
            int tempY = sPoint.Y;
            int tempX = sPoint.X;
            // tempY climbs from the bottom edge. Each title strip gets a divider at its bottom and
            // top, and its label is centred across the width 5 units above the lower divider. In
            // the 200-unit example the dividers fall at 28, 48, 97, 117 and 180 above the bottom,
            // the PLT, RBC and WBC labels at 33, 102 and 185, and the frame top at 200.
            tempY += flagMidValueHeight;
            // Lines starting with % are PostScript comments that only mark the block in the
            // output.
            strRet += "\n% FlagTitle\n";
            strRet += MoveTo(tempX, tempY, SectionType.ValuesSection);
            strRet += RLineTo(width, 0);
            strRet += "\n";
            strRet += ShowText(SectionType.ValuesSection, alignment, "IDS_RESULT_PLT_FLAG", tempX, tempY + 5, width);
            strRet += "\n";

            tempY += flagTitleHeight;
            strRet += MoveTo(tempX, tempY, SectionType.ValuesSection);
            strRet += RLineTo(width, 0);
            tempY += flagMinValueHeight;
            strRet += "\n";
            strRet += MoveTo(tempX, tempY, SectionType.ValuesSection);
            strRet += RLineTo(width, 0);
            strRet += "\n";
            strRet += ShowText(SectionType.ValuesSection, alignment, "IDS_RESULT_RBC_FLAG", tempX, tempY + 5, width);
            strRet += "\n";

            tempY += flagTitleHeight;
            strRet += MoveTo(tempX, tempY, SectionType.ValuesSection);
            strRet += RLineTo(width, 0);
            tempY += flagMaxValueHeight;
            strRet += "\n";
            strRet += MoveTo(tempX, tempY, SectionType.ValuesSection);
            strRet += RLineTo(width, 0);
            strRet += "\n";
            strRet += ShowText(SectionType.ValuesSection, alignment, "IDS_RESULT_WBC_FLAG", tempX, tempY + 5, width);

            //根据标志内容绘制结果文本。
            tempX = sPoint.X + 10;
            // Flag text starts 10 units in from the left edge. The $IDVM placeholder is written
            // before the loops, which use the names wbcflagnum, rbcflagnum, pltflagnum, WBCFLAG,
            // RBCFLAG, PLTFLAG and mt, none of them defined in this text, and move down 10 units
            // per entry.
            tempY = sPoint.Y + height;
            int padding = 15;
            strRet += "\n% Flag Text\n";
            strRet = strRet + "$" + idvsm + "\n";
            // Each list starts 15 units (the padding) below the top of its band: in the 200-unit
            // example WBC starts at 165, RBC at 165 - 83 = 82 and PLT at 82 - 69 = 13 above the
            // bottom edge.
            tempY -= flagTitleHeight + padding;
            strRet += string.Format("/x {0} def /y {1} def\n", tempX, tempY);
            strRet += "0 1 wbcflagnum 1 sub {/i exch def x y mt WBCFLAG i get show /y y 10 sub def} for\n";
            tempY -= flagMaxValueHeight + flagTitleHeight;
            strRet += string.Format("/y {0} def\n", tempY);
            strRet += "0 1 rbcflagnum 1 sub {/i exch def x y mt RBCFLAG i get show /y y 10 sub def} for\n";
            tempY -= flagMinValueHeight + flagTitleHeight;
            strRet += string.Format("/y {0} def\n", tempY);
            strRet += "0 1 pltflagnum 1 sub {/i exch def x y mt PLTFLAG i get show /y y 10 sub def} for\n";

            return strRet;
        }

        /// <summary>
        /// 散点图描述处理。
        /// </summary>
        /// <param name="xe"></param>
        /// <returns></returns>
        private string ScatterPicProc(XmlElement xe)
        {
            // Position is computed as in HistPicProc, giving the scatter image's bottom-left
            // corner.
            Point scrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            scrPoint = TransPoint(scrPoint);

            int height = 0;
            try
            {
                height = Convert.ToInt32(xe.GetAttribute("Height"));
            }
            catch (Exception e)
            {
                height = 0;
                ExceptionLog.WriteToLogFile(e);
            }

            int x = UnitConvert(scrPoint.X);
            int y = UnitConvert(scrPoint.Y - height);

            string idvsm = "";
            if (xe.HasAttribute("IDVM"))
            {
                idvsm = xe.GetAttribute("IDVM");
            }
            else
            {
                return null;
            }

            PicSizeType size = PicSizeType.Normal;
            if (headInfo.IsOnePageTwoReport)
            {
                size = PicSizeType.SmallOne;
            }
            // The same ScatterWidth scales X and Y, so the image's unit square becomes a square of
            // 120 units normally, or 70 on two-report pages.
            int scatterWidth = scatterPicInfoArray[(int)size].ScatterWidth;
            string scatterScale = scatterWidth.ToString();

            string strRet = "";
            strRet = strRet + "@" + x.ToString() + "\n";
            strRet = strRet + y.ToString() + "\n";
            strRet += "moveto\n";
            strRet += "gsave\n";
            strRet = strRet + "currentpoint translate " + scatterScale + " " + scatterScale + " scale\n";
            // picstr holds 176 × 3 bytes, one row of 176 RGB samples. colorimage takes a 176 by
            // 176 image with 8 bits per component and 3 components, and the matrix [176 0 0 -176 0
            // 176] maps it into the unit square with its first row at the top. Its data procedure
            // reads hex from the current file, so the $IDVM line placed right after it is where
            // that data is read.
            strRet += "/picstr 176 3 mul string def\n";
            strRet += "176 176 8 [176 0 0 -176 0 176]\n";
            strRet += "{currentfile picstr readhexstring pop} false 3 colorimage\n";
            strRet = strRet + "$" + idvsm + "\n" + "176\n";
            strRet += "grestore\n";
            // Scatter axes are appended to this picture's own text, unlike histogram axes, which
            // AddHistAxis stores separately.
            strRet += AddScatterAxis(x, y, size);
            return strRet;
        }

        /// <summary>
        /// 添加散点图坐标轴。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="picSize"></param>
        private string AddScatterAxis(int x, int y, PicSizeType picSize)
        {
            // Draws the X axis Width units right and the Y axis Height units up from the picture
            // corner in values-section form, with one stroke for both: 142 by 124 for the normal
            // size.
            double lw = scatterPicInfoArray[(int)picSize].LineWidth;
            string width = scatterPicInfoArray[(int)picSize].Width.ToString();
            string height = scatterPicInfoArray[(int)picSize].Height.ToString();
            return "%---scatteraxis---\n"
                + SetLineWidth(lw)
                + "@" + x.ToString() + "\n"
                + y.ToString() + "\n"
                + "moveto\n" + width + " 0\n"
                + "rlineto\n"
                + "@" + x.ToString() + "\n"
                + y.ToString() + "\n"
                + "moveto\n0 " + height
                + " rlineto stroke\n\n";
        }

        /// <summary>
        /// 添加直方图坐标轴到常规段。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="ht"></param>
        /// <param name="picType"></param>
        /// <returns></returns>
        private string HistAxisInConst(int x, int y, HistType ht, PicSizeType picType)
        {
            // Const-section axes define the PostScript variables x, y and dis once and reuse them,
            // since const coordinates need no '@' prefix. Seven 3-unit ticks hang below the X axis
            // at multiples of dis. Each tick is labelled yAdjust units below and moved left by the
            // half-width for its digit count, and the seventh tick gets the $IDS_UNIT_FL text
            // instead of a number.
            string strRet = "";
            string height = "";
            double rbcAxisScaleDis = histPicInfoArray[(int)picType].RbcAxisScaleDis;
            string rbcAxisScaleDisText = rbcAxisScaleDis.ToString();
            string pltAxisScaleDis = histPicInfoArray[(int)picType].PltAxisScaleDis.ToString();
            int w = histPicInfoArray[(int)picType].Width;
            string width = w.ToString();
            int h = histPicInfoArray[(int)picType].Height;
            height = h.ToString();

            string yAdjust = histPicInfoArray[(int)picType].ScaleAdjustY.ToString(); ;
            double lwHist = histPicInfoArray[(int)picType].LineWidth;
            int fontSize = (int)histPicInfoArray[(int)picType].FontSize;

            string oneHalfNumWidth = histPicInfoArray[(int)picType].OneNumHalfWidth;
            string twoHalfNumWidth = histPicInfoArray[(int)picType].TwoNumHalfWidth;
            string threeHalfNumWidth = histPicInfoArray[(int)picType].ThreeNumHalfWidth;

            switch (ht)
            {
                // RBC labels run from 0 to 250 in steps of 50; with the normal spacing of 22.5,
                // the 250 label starts at x + 112.5 - 7.5 and the unit text at x + 135, 12 units
                // below the axis.
                case HistType.RBCHist:
                    strRet = strRet + "%---histaxis---\n"
                        + SetLineWidth(lwHist)
                        + SetFontSize(fontSize)
                        + "/x " + x.ToString()
                        + " def /y " + y.ToString()
                        + " def /dis " + rbcAxisScaleDisText + " def\n"
                        + "x y moveto " + width + " 0 rlineto x y moveto 0 "
                        + height
                        + " rlineto\n"
                        + "x y moveto 0 -3 rlineto\n"
                        + "x dis add y moveto 0 -3 rlineto\n"
                        + "x dis 2 mul add y moveto 0 -3 rlineto\n"
                        + "x dis 3 mul add y moveto 0 -3 rlineto\n"
                        + "x dis 4 mul add y moveto 0 -3 rlineto\n"
                        + "x dis 5 mul add y moveto 0 -3 rlineto\n"
                        + "x dis 6 mul add y moveto 0 -3 rlineto\n"
                        + "stroke\n"
                        + "x " + oneHalfNumWidth + " sub y " + yAdjust + " sub moveto (0) show\n"
                        + "x dis add " + twoHalfNumWidth + " sub y " + yAdjust + " sub moveto (50) show\n"
                        + "x dis 2 mul add " + threeHalfNumWidth + " sub y " + yAdjust + " sub moveto (100) show\n"
                        + "x dis 3 mul add " + threeHalfNumWidth + " sub y " + yAdjust + " sub moveto (150) show\n"
                        + "x dis 4 mul add " + threeHalfNumWidth + " sub y " + yAdjust + " sub moveto (200) show\n"
                        + "x dis 5 mul add " + threeHalfNumWidth + " sub y " + yAdjust + " sub moveto (250) show\n"
                        + "x dis 6 mul add y " + yAdjust + " sub moveto\n"
                        + "$IDS_UNIT_FL\nshow\n";
                    break;
                // PLT labels run from 0 to 25 in steps of 5, at spacing 22.0 normally or 15.7 for
                // the small size; 0 and 5 use the one-digit offset and 10 to 25 the two-digit
                // offset.
                case HistType.PLTHist:
                    strRet = strRet + "%---histaxis---\n"
                        + SetLineWidth(lwHist)
                        + SetFontSize(fontSize)
                        + "/x " + x.ToString()
                        + " def /y " + y.ToString()
                        + " def /dis " + pltAxisScaleDis + " def\n"
                        + "x y moveto " + width + " 0 rlineto x y moveto 0 "
                        + height
                        + " rlineto\n"
                        + "x y moveto 0 -3 rlineto\n"
                        + "x dis add y moveto 0 -3 rlineto\n"
                        + "x dis 2 mul add y moveto 0 -3 rlineto\n"
                        + "x dis 3 mul add y moveto 0 -3 rlineto\n"
                        + "x dis 4 mul add y moveto 0 -3 rlineto\n"
                        + "x dis 5 mul add y moveto 0 -3 rlineto\n"
                        + "x dis 6 mul add y moveto 0 -3 rlineto\n"
                        + "stroke\n"
                        + "x " + oneHalfNumWidth + " sub y " + yAdjust + " sub moveto (0) show\n"
                        + "x dis add " + oneHalfNumWidth + " sub y " + yAdjust + " sub moveto (5) show\n"
                        + "x dis 2 mul add " + twoHalfNumWidth + " sub y " + yAdjust + " sub moveto (10) show\n"
                        + "x dis 3 mul add " + twoHalfNumWidth + " sub y " + yAdjust + " sub moveto (15) show\n"
                        + "x dis 4 mul add " + twoHalfNumWidth + " sub y " + yAdjust + " sub moveto (20) show\n"
                        + "x dis 5 mul add " + twoHalfNumWidth + " sub y " + yAdjust + " sub moveto (25) show\n"
                        + "x dis 6 mul add y " + yAdjust + " sub moveto\n"
                        + "$IDS_UNIT_FL\nshow\n";
                    break;
            }

            // A HistType other than RBC or PLT returns an empty string.
            return strRet;
        }

        /// <summary>
        /// 添加直方图坐标轴到组描述段。
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="ht"></param>
        /// <param name="picType"></param>
        /// <returns></returns>
        private string HistAxisInValue(int x, int y, HistType ht, PicSizeType picType)
        {
            // Values-section axes write every X as '@' followed by an inline expression instead of
            // using variables, so each position carries the prefix.
            string strRet = "";
            strRet = DrawHistAxis(x, y, ht, picType);
            switch (ht)
            {
                case HistType.PLTHist:
                    strRet += DrawTextInPLT(x, y, picType);
                    break;
                case HistType.RBCHist:
                    strRet += DrawTextInRBC(x, y, picType);
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// 绘制直方图坐标轴。
        /// </summary>
        /// <param name="x">坐标起点X值。</param>
        /// <param name="y">坐标起点Y值。</param>
        /// <param name="ht">直方图类型。</param>
        /// <returns>描述段。</returns>
        private static string DrawHistAxis(int x, int y, HistType ht, PicSizeType picType)
        {
            // Only the tick spacing depends on the histogram type; width, height and line width
            // come from the size entry.
            string scale;
            if (HistType.PLTHist == ht)
            {
                double pltAxisScaleDis = histPicInfoArray[(int)picType].PltAxisScaleDis;
                scale = pltAxisScaleDis.ToString();
            }
            else
            {
                double rbcAxisScaleDis = histPicInfoArray[(int)picType].RbcAxisScaleDis;
                scale = rbcAxisScaleDis.ToString();
            }
            int w = histPicInfoArray[(int)picType].Width;
            string width = w.ToString();
            int h = histPicInfoArray[(int)picType].Height;
            string height = h.ToString();
            double lw = histPicInfoArray[(int)picType].LineWidth;

            // '@x s n mul add' evaluates to x + n × s, so with RBC spacing 22.5 the fifth tick
            // ('@x 22.5 4 mul add') is at x + 90. The axis lines and all ticks form one path that
            // the final stroke draws.
            string strRet = "";
            // 绘制开始点
            strRet += "%---histaxis---\n"
                    + SetLineWidth(lw)
                    + "@" + x.ToString() + "\n"
                    + y.ToString() + "\n"
                    + "moveto " + width + " 0 rlineto\n"
                    + "@" + x.ToString() + "\n"
                    + y.ToString() + "\n"
                    + "moveto 0 " + height
                    + " rlineto\n";
            //第一段
            strRet += "@" + x.ToString() + "\n"
                + y.ToString() + "\n"
                + "moveto 0 -3 rlineto\n";
            //第二段
            strRet += "@" + x.ToString() + " " + scale + " add\n"
                + y.ToString() + "\n"
                + "moveto 0 -3 rlineto\n";
            //第三段
            strRet += "@" + x.ToString() + " " + scale + " 2 mul add\n"
                + y.ToString() + "\n"
                + "moveto 0 -3 rlineto\n";
            //第四段
            strRet += "@" + x.ToString() + " " + scale + " 3 mul add\n"
                + y.ToString() + "\n"
                + "moveto 0 -3 rlineto\n";
            //第五段
            strRet += "@" + x.ToString() + " " + scale + " 4 mul add\n"
                + y.ToString() + "\n"
                + "moveto 0 -3 rlineto\n";
            //第六段
            strRet += "@" + x.ToString() + " " + scale + " 5 mul add\n"
                + y.ToString() + "\n"
                + "moveto 0 -3 rlineto\n";
            //第七段
            strRet += "@" + x.ToString() + " " + scale + " 6 mul add\n"
                + y.ToString() + "\n"
                + "moveto 0 -3 rlineto\n";
            // 结束
            strRet += "stroke\n";
            return strRet;
        }

        /// <summary>
        /// 在RBC直方图绘制文本。
        /// </summary>
        /// <param name="x">坐标起点X值。</param>
        /// <param name="y">坐标起点Y值。</param>
        /// <returns>描述段。</returns>
        private static string DrawTextInRBC(int x, int y, PicSizeType picType)
        {
            // Labels are placed at x + n × spacing minus the half-width for their digit count, and
            // yAdjust units below y. The last moveto leaves the current point under the seventh
            // tick, where $IDS_UNIT_FL is shown.
            double rbcAxisScaleDis = histPicInfoArray[(int)picType].RbcAxisScaleDis;
            string scale = rbcAxisScaleDis.ToString();
            int adjustYValue = histPicInfoArray[(int)picType].ScaleAdjustY;
            string yAdjust = adjustYValue.ToString();
            int fontSize = (int)histPicInfoArray[(int)picType].FontSize;
            string oneHalfNumWidth = histPicInfoArray[(int)picType].OneNumHalfWidth;
            string twoHalfNumWidth = histPicInfoArray[(int)picType].TwoNumHalfWidth;
            string threeHalfNumWidth = histPicInfoArray[(int)picType].ThreeNumHalfWidth;

            string strRet = "";
            strRet += SetFontSize(fontSize);
            // 第一段
            strRet += "@" + x.ToString() + " " + oneHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (0) show\n";
            // 第二段
            strRet += "@" + x.ToString() + " " + scale + " add " + twoHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (50) show\n";
            // 第三段
            strRet += "@" + x.ToString() + " " + scale + " 2 mul add " + threeHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (100) show\n";
            // 第四段
            strRet += "@" + x.ToString() + " " + scale + " 3 mul add " + threeHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (150) show\n";
            // 第五段
            strRet += "@" + x.ToString() + " " + scale + " 4 mul add " + threeHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (200) show\n";
            // 第六段
            strRet += "@" + x.ToString() + " " + scale + " 5 mul add " + threeHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (250) show\n";
            // 第七段
            strRet += "@" + x.ToString() + " " + scale + " 6 mul add \n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto\n";
            // 结束
            strRet += "$IDS_UNIT_FL\n";
            strRet += "show\n";
            return strRet;
        }

        /// <summary>
        /// 在PLT直方图绘制文本。
        /// </summary>
        /// <param name="x">坐标起点X值。</param>
        /// <param name="y">坐标起点Y值。</param>
        /// <returns>描述段。</returns>
        private static string DrawTextInPLT(int x, int y, PicSizeType picType)
        {
            // Same layout as DrawTextInRBC with labels 0 to 25, using the one-digit offset for 0
            // and 5 and the two-digit offset for 10 through 25.
            double pltAxisScaleDis = histPicInfoArray[(int)picType].PltAxisScaleDis;
            string scale = pltAxisScaleDis.ToString();
            int adjustYValue = histPicInfoArray[(int)picType].ScaleAdjustY;
            string yAdjust = adjustYValue.ToString();
            int fontSize = (int)histPicInfoArray[(int)picType].FontSize;
            string oneHalfNumWidth = histPicInfoArray[(int)picType].OneNumHalfWidth;
            string twoHalfNumWidth = histPicInfoArray[(int)picType].TwoNumHalfWidth;
            string threeHalfNumWidth = histPicInfoArray[(int)picType].ThreeNumHalfWidth;

            string strRet = "";
            strRet += SetFontSize(fontSize);
            // 第一段
            strRet += "@" + x.ToString() + " " + oneHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (0) show\n";
            // 第二段
            strRet += "@" + x.ToString() + " " + scale + " add " + oneHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (5) show\n";
            // 第三段
            strRet += "@" + x.ToString() + " " + scale + " 2 mul add " + twoHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (10) show\n";
            // 第四段
            strRet += "@" + x.ToString() + " " + scale + " 3 mul add " + twoHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (15) show\n";
            // 第五段
            strRet += "@" + x.ToString() + " " + scale + " 4 mul add " + twoHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (20) show\n";
            // 第六段
            strRet += "@" + x.ToString() + " " + scale + " 5 mul add " + twoHalfNumWidth + " sub\n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto (25) show\n";
            // 第七段
            strRet += "@" + x.ToString() + " " + scale + " 6 mul add \n"
                + y.ToString() + " " + yAdjust + " sub\n";
            strRet += "moveto\n";
            // 结束
            strRet += "$IDS_UNIT_FL\n";
            strRet += "show\n";
            return strRet;
        }

        #region Classify Xml Node
        /// <summary>
        /// 读取原Tpl模板内容。
        /// </summary>
        /// <param name="srcDocName">源文件名</param>
        /// <returns>读取成功返回true，否则返回false。</returns>
        private bool ReadTpl(string srcDocName)
        {
            // Header info and the XML document are both read from the same path. Only XmlException
            // is caught here and turned into false; other exception types are not caught in this
            // method.
            bool ret = false;
            this.srcDocName = srcDocName;
            srcXmlDoc = new XmlDocument();
            try
            {
                headInfo = TemplateReader.ReadTemplateInfo(srcDocName);
                srcXmlDoc.Load(srcDocName);
                ret = true;
            }
            catch (XmlException ex)
            {
                ret = false;
                ExceptionLog.WriteToLogFile(ex);
            }
            // srcRoot is assigned even after a failure, when it is the root of a document that
            // never loaded (null); TplTo5500Plus stops on false before it is used.
            srcRoot = srcXmlDoc.DocumentElement;
            return ret;
        }

        /// <summary>
        /// 计算dx，dy。
        /// </summary>
        /// <returns>计算成功返回true, 否则返回false。</returns>
        private bool InitDxDy()
        {
            // Without header info there is no paper size for flipping coordinates, so the run
            // stops here.
            if (headInfo == null)
            {
                return false;
            }

            // In two-report mode each FOR group gets a DY of half the converted paper height: a
            // height of 297 converts to 843, giving DY 421 after integer division. One-report
            // pages use no offset.
            if (headInfo.IsOnePageTwoReport)
            {
                maxnumPage = 2;
                dx = 0;
                dy = UnitConvert(headInfo.PaperSize.Height) / 2;
            }
            else
            {
                maxnumPage = 1;
                dx = 0;
                dy = 0;
            }
            return true;
        }

        /// <summary>
        /// 把源文件XmlNode分类为Const,Values,Head三段。
        /// </summary>
        private void Classify()
        {
            // Flattens the root's children and sorts them into the const and values lists; the
            // lists are appended to, so any earlier run must have been cleared.
            XmlElement tmpRoot = srcRoot as XmlElement;
            List<XmlElement> xeList = GetXmlElementList(tmpRoot);
            ClassifyXmlElementList(xeList);
        }

        /// <summary>
        /// 获取根结点下的所有元素。
        /// </summary>
        /// <param name="xe">根节点。</param>
        /// <returns>根节点下的所有元素。</returns>
        private static List<XmlElement> GetXmlElementList(XmlElement xe)
        {
            List<XmlElement> ret = new List<XmlElement>();
            // Children of a BusinessObjs element are lifted one level, and BusinessObjs itself is
            // left out. Every other top-level element is kept as is, and a top-level comment or
            // text node is skipped.
            foreach (XmlNode curNode in xe.ChildNodes)
            {
                XmlElement curXe = curNode as XmlElement;
                if (curXe == null)
                {
                    continue;
                }
                if (curXe.Name == "BusinessObjs")
                {
                    if (curXe.HasChildNodes)
                    {
                        foreach (XmlElement XeChild in curXe.ChildNodes)
                        {
                            ret.Add(XeChild);
                        }
                    }
                }
                else
                {
                    ret.Add(curXe);
                }
            }
            // Elements come back in document order, which fixes the order of commands within each
            // output section.
            return ret;
        }

        /// <summary>
        /// 将元素列表分类到各段列表中。
        /// </summary>
        /// <param name="xeList">元素列表。</param>
        private void ClassifyXmlElementList(List<XmlElement> xeList)
        {
            // A PicRect always goes to the values list. Any other element goes to the values list
            // when its PrintID is IDVS-typed and to the const list when its IDVM is missing or
            // empty. So an IDVS element without an IDVM lands in both lists, and an element with
            // an IDVM but a non-IDVS PrintID lands in neither.
            foreach (XmlElement xe in xeList)
            {
                if (xe.Name == "PicRect")
                {
                    xeValuesSection.Add(xe);
                    continue;
                }

                // A missing PrintID reads as an empty string, which GetIDType treats as IDS.
                string psid = xe.GetAttribute("PrintID");
                string idvs = null;
                if (xe.HasAttribute("IDVM"))
                {
                    idvs = xe.GetAttribute("IDVM");
                }
                switch (GetIDType(psid))
                {
                    case IDType.IDS:
                        break;
                    case IDType.IDVS:
                        xeValuesSection.Add(xe);
                        break;
                    case IDType.IDVM:
                        break;
                    case IDType.IDVSM:
                        break;
                    default:
                        break;
                }
                if (string.IsNullOrEmpty(idvs))
                {
                    xeConstSection.Add(xe);
                }
            }
        }
        #endregion

        /// <summary>
        /// 对各种Xml节点元素进行分段处理。
        /// </summary>
        /// <param name="xe"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        private string XmlElementProc(XmlElement xe, SectionType section)
        {
            // Rgn elements and unknown element names produce an empty string, which the section
            // builders other than MoveConstToValue skip; PicRect does not receive the section
            // argument.
            switch (xe.Name)
            {
                case "Line":
                    return Line(xe, section);
                case "Rgn":
                    return "";
                case "TextRect":
                    return TextRect(xe, section);
                case "PicRect":
                    return PicRect(xe);
                default:
                    return "";
            }
        }

        #region GetSection
        /// <summary>
        /// 生成头部描述段
        /// </summary>
        private void GetHeadSection()
        {
            string strRet = "";
            // Header lines are written once per run from the version and height fields.
            strRet = strRet + "VERSION=" + version + "\n";
            strRet = strRet + "HEIGHT=" + height + "\n";
            headSection.Add(strRet);
        }

        /// <summary>
        /// 处理转换Xml节点。
        /// </summary>
        private void DealXmlElementInHead()
        {
            // ForSectionManager groups the head elements into ForSection entries, each with an
            // IDVS and an element list; each group is written as an '&' line with its IDVS,
            // followed by its rendered elements.
            ForSectionManager forsm = new ForSectionManager();
            foreach (XmlElement xe in xeHeadSection)
            {
                forsm.Add(xe);
            }

            foreach (ForSection fs in forsm.FsList)
            {
                HeadIdvsHead(fs.IDVS);
                foreach (XmlElement xe in fs.XeList)
                {
                    string tmp = this.XmlElementProc(xe, SectionType.HeadSection);
                    if (!string.IsNullOrEmpty(tmp))
                    {
                        headSection.Add(tmp);
                    }
                }
            }
        }

        /// <summary>
        /// Idvas区段头部处理
        /// </summary>
        /// <param name="idvs"></param>
        private void HeadIdvsHead(string idvs)
        {
            string strRet = "";
            strRet = strRet + "&" + idvs + "\n";
            headSection.Add(strRet);
        }

        /// <summary>
        /// 生成常规描述段。
        /// </summary>
        private void GetConstSection()
        {
            // Renders every const element in const form; ConstSection decides afterwards whether
            // these strings are written into #CONSTS.
            foreach (XmlElement xe in xeConstSection)
            {
                string tmp = XmlElementProc(xe, SectionType.ConstSection);
                if (!string.IsNullOrEmpty(tmp))
                {
                    constSection.Add(tmp);
                }
            }
        }

        /// <summary>
        /// 生成组描述段。
        /// </summary>
        private void GetValuesSection()
        {
            // Each group is framed by a FOR header carrying its IDVS and the DX/DY offsets and by
            // an ROF trailer. In two-report mode the const elements are rendered in values form
            // into the first group only, right after its header. When there are no values groups
            // at all, no group is written and the const elements do not appear in two-report
            // output.
            ForSectionManager forsm = new ForSectionManager();
            foreach (XmlElement xe in xeValuesSection)
            {
                forsm.Add(xe);
            }

            foreach (ForSection fs in forsm.FsList)
            {
                ForSectionHead(fs.IDVS);
                if (maxnumPage == 2 && !constIsMovedToValue)
                {
                    // 常规段移动到组描述段。
                    MoveConstToValue();
                    constIsMovedToValue = true;
                }
                foreach (XmlElement xe in fs.XeList)
                {
                    string tmp = XmlElementProc(xe, SectionType.ValuesSection);
                    if (!string.IsNullOrEmpty(tmp))
                    {
                        valuesSection.Add(tmp);
                    }
                }

                ForSectionTail();
            }
        }

        /// <summary>
        /// 组区段头部处理
        /// </summary>
        /// <param name="idvs"></param>
        private void ForSectionHead(string idvs)
        {
            string strRet = "";
            // Example with DX 0 and DY 421: "&FOR\n<idvs>\nDX=0\nDY=421\n\n".
            strRet = "&FOR\n" + idvs + "\nDX=" + dx.ToString() + "\nDY=" + dy.ToString() + "\n\n";
            valuesSection.Add(strRet);
        }

        /// <summary>
        /// ForSection区段尾部处理
        /// </summary>
        private void ForSectionTail()
        {
            string strRet = "&ROF\n\n";
            valuesSection.Add(strRet);
        }

        /// <summary>
        /// 组描述段头部处理。
        /// </summary>
        /// <param name="rt"></param>
        private void ValuesSectionHead(ReportType rt)
        {
            // Count and Review reports each write their own pair of IDVM lines; any other report
            // type writes only the MAXNUM_PERPAGE line.
            string strRet = "";
            switch (rt)
            {
                case ReportType.Count:
                    strRet += "IDVM_PRINT_NUM_CT\n";
                    strRet += "IDVM_PRINT_POSARRAY_CT\n";
                    break;
                case ReportType.Review:
                    strRet += "IDVM_SELECTED_NUM_REVIEW\n";
                    strRet += "IDVM_SELECTED_POSARRAY_REVIEW\n";
                    break;
                default:
                    break;
            }
            strRet = strRet + "MAXNUM_PERPAGE=" + maxnumPage.ToString() + "\n\n";
            valuesSection.Add(strRet);
        }
        #endregion

        /// <summary>
        /// 执行转换过程。
        /// </summary>
        /// <returns>执行成功返回true，失败返回false。</returns>
        private bool ConvertTpl()
        {
            // Order matters here. HeadSection assigns template and so must run first. ConstSection
            // writes the #STSNOC marker that histogram axes are later inserted before.
            // ValuesSection renders the pictures. Any exception in these steps, such as a failed
            // insert, is logged and reported as false.
            try
            {
                #region 分类
                // 分类。
                Classify();
                #endregion

                #region HEAD CONSTS VALUES
                // 拼接描述段。
                // HEAD
                HeadSection();

                // CONSTS
                ConstSection();

                //VALUES
                ValuesSection(reportType);
                #endregion

                #region Show page
                // 输出页
                template += "showpage\n";
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                return false;
            }
        }

        /// <summary>
        /// 转换头部。
        /// </summary>
        private void HeadSection()
        {
            // template is reassigned here, discarding any text left from a previous run.
            GetHeadSection();
            DealXmlElementInHead();

            template = "#HEAD\n";
            foreach (string str in headSection)
            {
                template += str;
            }
            template += "#DAEH\n\n";
        }

        /// <summary>
        /// 转换常规段。
        /// </summary>
        private void ConstSection()
        {
            // 常规段XmlElement列表分类。
            GetConstSection();
            // The footer keyword always follows #CONSTS. The rendered const strings are written
            // only with one report per page, since in two-report mode GetValuesSection renders the
            // const elements inside the first FOR group instead.
            template += "#CONSTS\n";
            PageHeadBottom();
            if (1 == maxnumPage)
            {
                // 常规段描述处理。
                foreach (string str in constSection)
                {
                    template += str;
                }
            }
            template += "#STSNOC\n\n";
        }

        /// <summary>
        /// 转换组描述段。
        /// </summary>
        /// <param name="rt">报告类型。</param>
        private void ValuesSection(ReportType rt)
        {
            // 处理
            ValuesSectionHead(rt);

            // The values header is added to valuesSection before the groups, so it is written
            // right after #VALUES; no end marker follows, and ConvertTpl appends showpage.
            GetValuesSection();
            template += "#VALUES\n";
            foreach (string str in valuesSection)
            {
                template += str;
            }

        }

        /// <summary>
        /// 把常规段内容移动到组描述段。
        /// </summary>
        private void MoveConstToValue()
        {
            // Results are added even when empty or null; they add nothing when valuesSection is
            // concatenated into template.
            foreach (XmlElement xe in xeConstSection)
            {
                string tmp = XmlElementProc(xe, SectionType.ValuesSection);
                valuesSection.Add(tmp);
            }
        }

        /// <summary>
        /// 页脚描述。
        /// </summary>
        private void PageHeadBottom()
        {
            // An unlisted value writes nothing, leaving #CONSTS followed directly by the const
            // content.
            switch (headBottomType)
            {
                case HeadBottomType.None:
                    template += "NONE\n";
                    break;
                case HeadBottomType.PageNumber:
                    template += "PAGE_NUMBER\n";
                    break;
                case HeadBottomType.RNumber:
                    template += "R_NUMBER\n";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 单位转换。
        /// </summary>
        /// <param name="mmValue">毫米值。</param>
        /// <returns>描述值。</returns>
        private int UnitConvert(int mmValue)
        {
            // Multiplies by 0.0394 inches per millimetre and by dpi, then rounds with
            // Convert.ToInt32, which rounds halves to even. At 72 dpi, 100 becomes 283.68 and so
            // 284, and 10 becomes 28.37 and so 28.
            double inchesPerMm = 0.0394;
            double convert = 0;
            double tmp = mmValue * inchesPerMm;
            convert = tmp * dpi;
            return Convert.ToInt32(convert);
        }

        /// <summary>
        /// 转换字体大小。
        /// </summary>
        /// <param name="font">字体字典项。</param>
        /// <param name="dpi">dpi。</param>
        /// <returns>转换结果。</returns>
        public static int GetFontSize(Font font, int dpi)
        {
            // Returns the font size in output units at the given dpi. Point sizes scale by dpi /
            // 72, so a 9 pt font stays 9 at 72 dpi. Document units are 1/300 inch, and Pixel and
            // World sizes go through UnitChange as line widths do. Any other unit, such as
            // Display, yields 0.
            double inchesPerMm = 0.0394;
            double result = 0;
            switch (font.Unit)
            {
                case GraphicsUnit.Document:
                    result = font.Size * dpi / 300;
                    break;
                case GraphicsUnit.Inch:
                    result = font.Size * dpi;
                    break;
                case GraphicsUnit.Millimeter:
                    result = font.Size * inchesPerMm * dpi;
                    break;
                case GraphicsUnit.Pixel:
                    result = UnitChange.PixToDoubleMmY(Convert.ToInt32(font.Size)) * inchesPerMm * dpi;
                    break;
                case GraphicsUnit.Point:
                    result = font.Size * dpi / 72;
                    break;
                case GraphicsUnit.World:
                    result = UnitChange.PixToDoubleMmY(Convert.ToInt32(font.Size)) * inchesPerMm * dpi;
                    break;
                default:
                    break;
            }
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// 保存模板。
        /// </summary>
        /// <param name="desDocName">保存文件名。</param>
        /// <returns>保存成功返回true，否则返回false。</returns>
        private bool Save(string desDocName)
        {
            // FileMode.Create replaces any existing file. The Encoder from Encoding.UTF8 writes no
            // byte order mark, and flushing on both calls encodes the whole template into one
            // buffer. Only IOException is caught and reported as false.
            bool ret = false;
            byte[] bOutput = null;
            char[] cOutput = null;
            try
            {
                FileStream fs = new FileStream(desDocName, FileMode.Create);
                cOutput = template.ToCharArray();
                Encoder enc = Encoding.UTF8.GetEncoder();
                bOutput = new byte[enc.GetByteCount(cOutput, 0, cOutput.Length, true)];
                enc.GetBytes(cOutput, 0, cOutput.Length, bOutput, 0, true);
                fs.Seek(0, SeekOrigin.Begin);
                fs.Write(bOutput, 0, bOutput.Length);
                fs.Close();
                ret = true;
            }
            catch (IOException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                return false;
            }
            finally
            {
                if (bOutput != null)
                {
                    bOutput = null;
                }
                if (cOutput != null)
                {
                    cOutput = null;
                }
            }
            return ret;
        }

        /// <summary>
        /// 变换坐标系。
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private Point TransPoint(Point p)
        {
            // Flips Y about the paper height so it grows upward: with a height of 297, a point at
            // Y 20 becomes 277. X is unchanged, and the result stays in source units for
            // UnitConvert.
            return new Point(p.X, headInfo.PaperSize.Height - p.Y);
        }

        /// <summary>
        /// 根据5500的打印ID判断模板是否有效。
        /// </summary>
        /// <param name="drawList"></param>
        /// <returns></returns>
        public static bool Tpl55IdValid(List<DrawObject> drawList, PrintPlatform.IDManager.PrintIDManager pm, AssistantIdManager am)
        {
            // Checks each non-line object in order and stops at the first failure, selecting that
            // object and showing the matching message. A PrintID must be present, a picture's
            // PrintID must be IDVS-typed, an IDVS PrintID needs an IDVM, the PrintID must be known
            // to pm, and a non-empty IDVM must pass am.Is5500Idvsm. A null am fails without a
            // message once an object passes the PrintID check, while an empty list or one holding
            // only lines returns true.
            foreach (DrawObject drawObj in drawList)
            {
                if (drawObj is DrawLine)
                {
                    continue;
                }
                else
                {
                    if (string.IsNullOrEmpty(drawObj.PrintID))
                    {
                        drawObj.IsSelected = true;
                        MessageBox.Show(ResourceManager.GetString("IDS_PRINT_IDCANNOTBENULL"));
                        return false;
                    }
                    else
                    {
                        // The picture rule uses GetIDType's prefix parsing, so a picture whose
                        // PrintID has no underscore counts as IDS and fails.
                        if (drawObj is DrawPicRect
                            && IDType.IDVS != TemplateConverter.Tpl55Converter.GetIDType(drawObj.PrintID))
                        {
                            drawObj.IsSelected = true;
                            MessageBox.Show(ResourceManager.GetString("IDS_PRINT_PICIDMUSTBEIDVS"));
                            return false;
                        }

                        if (IDType.IDVS == GetIDType(drawObj.PrintID)
                            && string.IsNullOrEmpty(drawObj.IDVM))
                        {
                            drawObj.IsSelected = true;
                            MessageBox.Show(ResourceManager.GetString("IDS_PRINT_IDVSMUSTHAVEIDVSM"));
                            return false;
                        }

                        // 判断PrintID是否符合5500/Plus规范。
                        if (!pm.StrIdIsExist(drawObj.PrintID))
                        {
                            drawObj.IsSelected = true;
                            MessageBox.Show(ResourceManager.GetString("IDS_PRINT_IDMUSTBE55ID"));
                            return false;
                        }
                        else
                        {
                            if (am == null)
                            {
                                return false;
                            }
                            else if (!string.IsNullOrEmpty(drawObj.IDVM) && !am.Is5500Idvsm(drawObj.IDVM))
                            {
                                drawObj.IsSelected = true;
                                MessageBox.Show(ResourceManager.GetString("IDS_PRINT_IDMUSTBE55ID"));
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
