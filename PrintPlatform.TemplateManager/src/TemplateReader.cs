/*
 * Loads print template XML files and rebuilds the drawing objects they describe. Read loads a
 * file, keeps its root element and passes each child to ReadObj, which picks a reader by element
 * name (Rgn, TextRect, PicRect, Line, Strip, BusinessObjs, TableProperty); any other name goes to
 * a serializer registered for it. Header attributes such as name, paper, print type, direction and
 * flags are read either statically from a path or from the root kept by the last Read. The
 * TemplateName and PaperType properties also use that root. A static overload returns one
 * BusinessObjs group, chosen by type name and paper type, without touching instance state.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using PrintPlatform.DrawObjs;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using PrintPlatform.Common;

namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// Instance members that read header values need Read to have loaded a file first, because they
    /// use the root it stores. Static members open the file at the given path on each call and
    /// share no state apart from TemplateDir.
    /// </summary>
    public class TemplateReader
    {
        /// <summary>
        /// Root element of the document last loaded by Read. It is null until a load gets past
        /// XmlDocument.Load, and the header properties and the instance ReadTemplateInfo all depend
        /// on it.
        /// </summary>
        XmlNode root = null;
        XmlDocument xmlDoc = null;

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName
        {
            get
            {
                // A null root casts to a null XmlElement, so calling this before a successful Read
                // throws NullReferenceException. A missing Name attribute gives an empty string.
                return ((XmlElement)root).GetAttribute("Name");
            }
        }

        public PaperType PaperType
        {
            get
            {
                string paperT = ((XmlElement)root).GetAttribute("PaperType");
                // Like TemplateName, this needs root to be set. The attribute text, which is empty
                // if the attribute is absent, goes straight to the converter.
                return DataTypeConverter.StringToPaper(paperT);
            }
        }

        /// <summary>
        /// Shared by all instances. ReadDrawPicRect joins it to a fixed relative path with plain
        /// string concatenation, so it must end with a path separator.
        /// </summary>
        public static string TemplateDir
        {
            get;
            set;
        }

        #region 读取模板头信息

        public static TplHeadInfo ReadTemplateInfo(string docName)
        {
            // Null, empty or missing paths return null rather than throwing, so callers must check
            // for null.
            if ((docName == null) || (docName.Length == 0))
            {
                return null;
            }
            if (!File.Exists(docName))
            {
                return null;
            }

            TplHeadInfo tplHeadInfo = new TplHeadInfo();

            XmlDocument xDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // template.
            xDoc.XmlResolver = null;
            try
            {
                // Any load failure is logged and turned into a null result, so malformed XML and
                // I/O errors look the same to the caller.
                xDoc.Load(docName);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                return null;
            }

            XmlElement root = xDoc.DocumentElement;

            // GetAttribute returns an empty string, never null, for an absent attribute, so each
            // converter below receives "" when a header value is missing.
            tplHeadInfo.TemplateName = root.GetAttribute("Name");
            tplHeadInfo.PaperType = DataTypeConverter.StringToPaper(root.GetAttribute("PaperType"));
            tplHeadInfo.PaperSize = DataTypeConverter.StringToSize(root.GetAttribute("PaperSize"));

            string iopt = root.GetAttribute("IsOnePageTwoReport");
            tplHeadInfo.IsOnePageTwoReport = DataTypeConverter.StringToBool(iopt);

            string printType = root.GetAttribute("PrintType");
            tplHeadInfo.PrintType = DataTypeConverter.StringToPrintType(printType);

            string direction = root.GetAttribute("Direction");
            tplHeadInfo.Direction = DataTypeConverter.StringToDirection(direction);

            tplHeadInfo.EnableGroupIndex = DataTypeConverter.StringToBool(root.GetAttribute("EnableGroupIndex"));
            tplHeadInfo.DoubleColumn = DataTypeConverter.StringToBool(root.GetAttribute("DoubleColumn"));

            return tplHeadInfo;
        }

        public TplHeadInfo ReadTemplateInfo()
        {
            TplHeadInfo tplHeadInfo = new TplHeadInfo();
            // Returns null when no document has been loaded, so a caller can tell "no template"
            // apart from a template with empty header values.
            if (root != null)
            {
                tplHeadInfo.TemplateName = ((XmlElement)root).GetAttribute("Name");
                tplHeadInfo.PaperType = DataTypeConverter.StringToPaper(((XmlElement)root).GetAttribute("PaperType"));
                tplHeadInfo.PaperSize = DataTypeConverter.StringToSize(((XmlElement)root).GetAttribute("PaperSize"));

                string iopt = ((XmlElement)root).GetAttribute("IsOnePageTwoReport");
                tplHeadInfo.IsOnePageTwoReport = DataTypeConverter.StringToBool(iopt);

                string printType = ((XmlElement)root).GetAttribute("PrintType");
                tplHeadInfo.PrintType = DataTypeConverter.StringToPrintType(printType);

                string direction = ((XmlElement)root).GetAttribute("Direction");
                tplHeadInfo.Direction = DataTypeConverter.StringToDirection(direction);

                tplHeadInfo.EnableGroupIndex = DataTypeConverter.StringToBool(((XmlElement)root).GetAttribute("EnableGroupIndex"));
                tplHeadInfo.DoubleColumn = DataTypeConverter.StringToBool(((XmlElement)root).GetAttribute("DoubleColumn"));
            }
            else
            {
                tplHeadInfo = null;
            }
            return tplHeadInfo;
        }

        #endregion

        #region 读取处方单模板

        public ArrayList Read(string docName)
        {
            // A null or empty path returns null before any state changes, so root still refers to
            // the previous template.
            if ((docName == null) || (docName.Length == 0))
            {
                return null;
            }

            ArrayList tBodyObjs = new ArrayList();

            try
            {
                FileInfo dInfo = new FileInfo(docName);
                if (dInfo.Exists)
                {
                    // The document and root are replaced before the objects are read. If reading
                    // the objects then throws, root already points at the new file and the header
                    // properties describe it, even though the method returns null.
                    xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(docName);
                    root = xmlDoc.DocumentElement;

                    // Children are returned in document order, which is the order the drawing
                    // objects appear in the list.
                    tBodyObjs = ReadObjList((XmlElement)root);
                }
                else
                {
                    tBodyObjs = null;
                    // A missing file is reported to the user with a blocking message box instead
                    // of being logged. The caller still gets null.
                    System.Windows.Forms.MessageBox.Show(docName + " is Not Found!");
                }
            }
            catch (Exception e)
            {
                // Any exception from loading or parsing ends up here, so one bad element makes the
                // whole list null rather than partly filled.
                tBodyObjs = null;
                ExceptionLog.WriteToLogFile(e);
            }

            return tBodyObjs;
        }

        #endregion

        #region 读取集合对象
        /// <summary>
        /// 读取集合对象 TypeName为xml文件中具体的集合对象typeName
        /// </summary>
        /// <param name="xe"></param>
        public DrawBusinessObjs ReadDrawBusinessObjs(XmlElement xe)
        {
            // Reads one BusinessObjs element into a group object. The group's paper and type name
            // come from the element's attributes, and its members come from its child elements.
            if (xe == null)
            {
                return null;
            }
            DrawBusinessObjs bObjs = new DrawBusinessObjs();

            string paperT = xe.GetAttribute("PaperType");
            bObjs.Paper = DataTypeConverter.StringToPaper(paperT);
            bObjs.TypeName = xe.GetAttribute("TypeName");

            if (xe.HasChildNodes)
            {
                // Each child node is cast to XmlElement, so a comment or text node directly inside
                // a BusinessObjs element would throw InvalidCastException.
                foreach (XmlElement x1 in xe.ChildNodes)
                {
                    switch (x1.Name)
                    {
                        // Only Rgn, TextRect, PicRect, Line and Strip are recognised inside a
                        // group. A nested BusinessObjs or TableProperty element falls to the
                        // default branch and is added only if a serializer is registered under
                        // that name.
                        case "Rgn":
                            DrawRgn drawRgn = ReadDrawRgn(x1);
                            bObjs.ObjList.Add(drawRgn);
                            break;
                        case "TextRect":
                            DrawTextRect drawTextRect = ReadDrawTextRect(x1);
                            bObjs.ObjList.Add(drawTextRect);
                            break;
                        case "PicRect":
                            DrawPicRect drawPicRect = ReadDrawPicRect(x1);
                            bObjs.ObjList.Add(drawPicRect);
                            break;
                        case "Line":
                            DrawLine drawLine = ReadDrawLine(x1);
                            bObjs.ObjList.Add(drawLine);
                            break;
                        case "Strip":
                            DrawStrip drawStrip = ReadDrawStrip(x1);
                            bObjs.ObjList.Add(drawStrip);
                            break;
                        default:
                            // Unknown names are passed to the serializer registry. Elements with
                            // no registered serializer are skipped without an error.
                            DefaultReadDrawObj(bObjs.ObjList, x1);
                            break;
                    }
                }
            }
            // A group element with no children still returns a group, with an empty ObjList.
            return bObjs;
        }
        /// <summary>
        /// 从模板文件中读取指定类型和纸张的集合对象
        /// </summary>
        /// <param name="docName"></param>
        /// <param name="typeName"></param>
        /// <param name="paperType"></param>
        public static DrawBusinessObjs ReadDrawBusinessObjs(string docName, string typeName, PaperType paperType)
        {
            // Static lookup that loads the file on its own and leaves root and xmlDoc of any
            // instance untouched.
            if ((docName == null) || (docName.Length == 0))
            {
                return null;
            }

            if (!File.Exists(docName))
            {
                return null;
            }

            XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(docName);
            }
            catch (XmlException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return null;
            }
            XmlElement root = xmlDoc.DocumentElement;
            XmlNodeList businessObjsNodes = null;
            try
            {
                // The XPath "BusinessObjs" selects only direct children of the root with that
                // name. Groups nested deeper are not searched.
                businessObjsNodes = root.SelectNodes("BusinessObjs");
            }
            catch (System.Xml.XPath.XPathException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return null;
            }

            if (businessObjsNodes == null)
            {
                return null;
            }

            DrawBusinessObjs modelBObjs = new DrawBusinessObjs();
            // Tracks whether a match was found, so that a group object created but never filled is
            // turned into null at the end.
            bool isFind = false;
            foreach (XmlNode node in businessObjsNodes)
            {
                // SelectNodes on an element name returns only element nodes, so this cast gives a
                // usable element.
                XmlElement businessObjsElement = node as XmlElement;
                string modelName = businessObjsElement.GetAttribute("TypeName");
                string mPaper = businessObjsElement.GetAttribute("PaperType");

                // Both tests are exact, case-sensitive string comparisons. The PaperType attribute
                // must be spelled exactly as the enum member's ToString() result. A null typeName
                // never matches and gives a null result.
                if (modelName.Equals(typeName) && mPaper.Equals(paperType.ToString()))
                {
                    modelBObjs.Paper = DataTypeConverter.StringToPaper(mPaper);
                    modelBObjs.TypeName = modelName;
                    isFind = true;
                    // Members are read only after the match, so groups that do not match are never
                    // parsed.
                    AddToObjList(modelBObjs, businessObjsElement);
                    // The first matching group wins. Later groups with the same type name and
                    // paper are ignored.
                    break;
                }

            }

            // The method returns null both when no group matches and when the root has no
            // BusinessObjs children.
            if (!isFind)
            {
                modelBObjs = null;
            }
            return modelBObjs;
        }

        /// <summary>
        /// 向modelBObjs中添加实例化对象
        /// </summary>
        /// <param name="bObjs"></param>
        /// <param name="xe"></param>
        private static void AddToObjList(DrawBusinessObjs bObjs, XmlElement xe)
        {
            // Static version of the child dispatch in the instance ReadDrawBusinessObjs, with the
            // same five known names. The static lookup uses it because it has no instance. A
            // change to one list of cases has to be made in the other too.
            if (xe.HasChildNodes)
            {
                foreach (XmlElement x1 in xe.ChildNodes)
                {
                    switch (x1.Name)
                    {
                        case "Rgn":
                            DrawRgn drawRgn = ReadDrawRgn(x1);
                            bObjs.ObjList.Add(drawRgn);
                            break;
                        case "TextRect":
                            DrawTextRect drawTextRect = ReadDrawTextRect(x1);
                            bObjs.ObjList.Add(drawTextRect);
                            break;
                        case "PicRect":
                            DrawPicRect drawPicRect = ReadDrawPicRect(x1);
                            bObjs.ObjList.Add(drawPicRect);
                            break;
                        case "Line":
                            DrawLine drawLine = ReadDrawLine(x1);
                            bObjs.ObjList.Add(drawLine);
                            break;
                        case "Strip":
                            DrawStrip drawStrip = ReadDrawStrip(x1);
                            bObjs.ObjList.Add(drawStrip);
                            break;
                        default:
                            DefaultReadDrawObj(bObjs.ObjList, x1);
                            break;
                    }
                }
            }
        }
        #endregion

        #region 读取DrawRgn
        /// <summary>
        /// Builds a region from attributes only. Its child elements are not read, and position and
        /// size are not taken from this element.
        /// </summary>
        private static DrawRgn ReadDrawRgn(XmlElement xe)
        {
            if (xe == null)
            {
                return null;
            }

            DrawRgn rgn = new DrawRgn();

            string backColor = xe.GetAttribute("BackColor");
            if (!string.IsNullOrEmpty(backColor))
            {
                // The stored integer is a packed ARGB value. For example, -16777216 (0xFF000000)
                // gives opaque black, and -1 gives opaque white.
                rgn.BackColor = Color.FromArgb(DataTypeConverter.StringToInt32(backColor));
            }
            else
            {
                rgn.BackColor = Color.White;
            }

            string borderLineColor = xe.GetAttribute("BorderLineColor");
            if (!string.IsNullOrEmpty(borderLineColor))
            {
                rgn.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(borderLineColor));
            }
            else
            {
                rgn.BorderLineColor = Color.Black;
            }

            // Dash style is always passed to the converter, even when empty, so any default for a
            // missing style comes from DataTypeConverter.
            rgn.BorderLineStyle = DataTypeConverter.StringToDashStyle(xe.GetAttribute("BorderLineStyle"));

            string borderLineWidth = xe.GetAttribute("BorderLineWidth");
            if (!string.IsNullOrEmpty(borderLineWidth))
            {
                rgn.BorderLineWidth = DataTypeConverter.StringToInt32(borderLineWidth);
            }
            else
            {
                // A missing width defaults to a 1-unit border. An explicit 0 in the file is kept
                // as 0.
                rgn.BorderLineWidth = 1;
            }

            string everyPagePrint = xe.GetAttribute("EveryPagePrint");
            // Boolean flags are read without an empty check, so whether a missing flag means false
            // depends on DataTypeConverter.StringToBool.
            rgn.EveryPagePrint = DataTypeConverter.StringToBool(everyPagePrint);

            rgn.IsPrint = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrint"));
            rgn.IsPrintBorderLine = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrintBorderLine"));
            rgn.Name = xe.GetAttribute("Name");
            string pageRepeatPrint = xe.GetAttribute("PageRepeatPrint");
            rgn.PageRepeatPrint = DataTypeConverter.StringToBool(pageRepeatPrint);
            rgn.PrintID = xe.GetAttribute("PrintID");
            string uniqueID = xe.GetAttribute("UniqueID");
            // An absent or empty UniqueID becomes 0. The same default is used by every reader in
            // this class.
            if (!string.IsNullOrEmpty(uniqueID))
            {
                rgn.UniqueID = DataTypeConverter.StringToInt32(uniqueID);
            }
            else
            {
                rgn.UniqueID = 0;
            }

            rgn.HasSetPrintData = DataTypeConverter.StringToBool(xe.GetAttribute("HasSetPrintData"));

            return rgn;
        }
        #endregion

        #region 读取DrawTextRect
        /// <summary>
        /// Reads a text box. Position and size go to the constructor together with the text type,
        /// and the remaining style and data-binding attributes are then applied one by one.
        /// </summary>
        private static DrawTextRect ReadDrawTextRect(XmlElement xe)
        {
            if (xe == null)
            {
                return null;
            }

            // Absent or empty Height and Width become 0, which gives a zero-sized box rather than
            // an error.
            string ht = xe.GetAttribute("Height");
            int height = 0;
            if (!string.IsNullOrEmpty(ht))
            {
                height = DataTypeConverter.StringToInt32(ht);
            }
            else
            {
                height = 0;
            }

            string wt = xe.GetAttribute("Width");
            int width = 0;
            if (!string.IsNullOrEmpty(wt))
            {
                width = DataTypeConverter.StringToInt32(wt);
            }
            else
            {
                width = 0;
            }

            // ScrPoint is parsed once and reused for both the constructor and the ScrPoint
            // property below.
            Point tPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            TextType textType = DataTypeConverter.StingToTextType(xe.GetAttribute("Type"));

            DrawTextRect tRect = new DrawTextRect(tPoint.X, tPoint.Y, width, height, textType);

            string backColor = xe.GetAttribute("BackColor");
            if (!string.IsNullOrEmpty(backColor))
            {
                tRect.BackColor = Color.FromArgb(DataTypeConverter.StringToInt32(backColor));
            }
            else
            {
                tRect.BackColor = Color.White;
            }

            string borderLineColor = xe.GetAttribute("BorderLineColor");
            if (!string.IsNullOrEmpty(borderLineColor))
            {
                tRect.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(borderLineColor));
            }
            else
            {
                tRect.BorderLineColor = Color.Black;
            }
            tRect.BorderLineStyle = DataTypeConverter.StringToDashStyle(xe.GetAttribute("BorderLineStyle"));
            string borderLineWidth = xe.GetAttribute("BorderLineWidth");
            if (!string.IsNullOrEmpty(borderLineWidth))
            {
                tRect.BorderLineWidth = DataTypeConverter.StringToInt32(borderLineWidth);
            }
            else
            {
                tRect.BorderLineWidth = 1;
            }

            string everyPagePrint = xe.GetAttribute("EveryPagePrint");
            tRect.EveryPagePrint = DataTypeConverter.StringToBool(everyPagePrint);
            tRect.PrintID = xe.GetAttribute("PrintID");
            string pageRepeatPrint = xe.GetAttribute("PageRepeatPrint");
            tRect.PageRepeatPrint = DataTypeConverter.StringToBool(pageRepeatPrint);
            tRect.IsPrint = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrint"));
            tRect.IsPrintBorderLine = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrintBorderLine"));
            tRect.Name = xe.GetAttribute("Name");
            tRect.Align = DataTypeConverter.StringToAlign(xe.GetAttribute("Align"));
            // This reads the attribute named StringTrimming, not StrTrimming. Files must use that
            // attribute name.
            tRect.StrTrimming = DataTypeConverter.StringToTrimming(xe.GetAttribute("StringTrimming"));

            // HasAttribute decides here, so a LineAlign attribute that is present but empty is
            // still given to the converter rather than replaced by Near.
            if (xe.HasAttribute("LineAlign"))
            {
                tRect.LineAlign = DataTypeConverter.StringToLineAlign(xe.GetAttribute("LineAlign"));
            }
            else
            {
                tRect.LineAlign = StringAlignment.Near;
            }

            // Angle is an integer. An absent or empty value means no rotation angle (0).
            string angle = xe.GetAttribute("Angle");
            if (!string.IsNullOrEmpty(angle))
            {
                tRect.Angle = DataTypeConverter.StringToInt32(angle);
            }
            else
            {
                tRect.Angle = 0;
            }

            // Convert.ToUInt32 throws OverflowException for a negative size. For example,
            // Width="-5" makes this text box fail, and that failure aborts the surrounding Read.
            tRect.RectWidth = Convert.ToUInt32(width);
            tRect.RectHeight = Convert.ToUInt32(height);
            tRect.ScrPoint = tPoint;

            // An empty Text attribute and a missing one both become "".
            string text = xe.GetAttribute("Text");
            if (!string.IsNullOrEmpty(text))
            {
                tRect.Text = text;
            }
            else
            {
                tRect.Text = "";
            }

            // Text colour defaults to black when absent. The background default above is white, so
            // a bare element draws black text on white.
            string textColor = xe.GetAttribute("TextColor");
            if (!string.IsNullOrEmpty(textColor))
            {
                tRect.TextColor = Color.FromArgb(DataTypeConverter.StringToInt32(textColor));
            }
            else
            {
                tRect.TextColor = Color.Black;
            }

            // The font string always goes to the converter. How an empty or malformed font is
            // handled depends on DataTypeConverter.StringToFont.
            tRect.TextFont = DataTypeConverter.StringToFont(xe.GetAttribute("TextFont"));
            string uniqueID = xe.GetAttribute("UniqueID");
            if (!string.IsNullOrEmpty(uniqueID))
            {
                tRect.UniqueID = DataTypeConverter.StringToInt32(uniqueID);
            }
            else
            {
                tRect.UniqueID = 0;
            }

            tRect.HasSetPrintData = DataTypeConverter.StringToBool(xe.GetAttribute("HasSetPrintData"));

            // IDVM and IdvmName are copied as raw strings. A missing attribute becomes "", so
            // these properties are never left unset by this reader.
            if (xe.HasAttribute("IDVM"))
            {
                tRect.IDVM = xe.GetAttribute("IDVM");
            }
            else
            {
                tRect.IDVM = "";
            }
            if (xe.HasAttribute("IdvmName"))
            {
                tRect.IdvmName = xe.GetAttribute("IdvmName");
            }
            else
            {
                tRect.IdvmName = "";
            }

            // Convert.ToInt32 is used here instead of DataTypeConverter. A GroupIndex attribute
            // that is present but empty or non-numeric throws FormatException.
            if (xe.HasAttribute("GroupIndex"))
            {
                tRect.GroupIndex = Convert.ToInt32(xe.GetAttribute("GroupIndex"));
            }
            else
            {
                tRect.GroupIndex = 0;
            }

            // Convert.ToBoolean accepts "True" or "False" in any letter case. Other text,
            // including "1" or an empty value, throws FormatException.
            if (xe.HasAttribute("IsCharAlignment"))
            {
                tRect.IsCharAlignment = Convert.ToBoolean(xe.GetAttribute("IsCharAlignment"));
            }
            else
            {
                tRect.IsCharAlignment = false;
            }

            if (xe.HasAttribute("IsRotated"))
            {
                tRect.IsRotated = Convert.ToBoolean(xe.GetAttribute("IsRotated"));
            }
            else
            {
                tRect.IsRotated = false;
            }

            if (xe.HasAttribute("NoWrap"))
            {
                tRect.NoWrap = Convert.ToBoolean(xe.GetAttribute("NoWrap"));
            }
            else
            {
                tRect.NoWrap = false;
            }
            return tRect;
        }
        #endregion

        #region 读取DrawPicRect
        /// <summary>
        /// Reads a picture box. Size and position are read like a text box, with one exception: the
        /// hospital-logo PrintID is always pointed at a shared file.
        /// </summary>
        private static DrawPicRect ReadDrawPicRect(XmlElement xe)
        {
            if (xe == null)
            {
                return null;
            }

            // ScrPoint is parsed here for the constructor and again below for the property. Both
            // parse the same attribute, so they get the same point.
            Point tPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));

            string ht = xe.GetAttribute("Height");
            int height = 0;
            if (!string.IsNullOrEmpty(ht))
            {
                height = DataTypeConverter.StringToInt32(ht);
            }
            else
            {
                height = 0;
            }

            string wt = xe.GetAttribute("Width");
            int width = 0;
            if (!string.IsNullOrEmpty(wt))
            {
                width = DataTypeConverter.StringToInt32(wt);
            }
            else
            {
                width = 0;
            }

            // Missing Width or Height give 0, so the picture box is created with zero size.
            DrawPicRect picRect = new DrawPicRect(tPoint.X, tPoint.Y, width, height);
            string backColor = xe.GetAttribute("BackColor");
            if (!string.IsNullOrEmpty(backColor))
            {
                picRect.BackColor = Color.FromArgb(DataTypeConverter.StringToInt32(backColor));
            }
            else
            {
                picRect.BackColor = Color.White;
            }

            string borderLineColor = xe.GetAttribute("BorderLineColor");
            if (!string.IsNullOrEmpty(borderLineColor))
            {
                picRect.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(borderLineColor));
            }
            else
            {
                picRect.BorderLineColor = Color.Black;
            }

            picRect.BorderLineStyle = DataTypeConverter.StringToDashStyle(xe.GetAttribute("BorderLineStyle"));

            string borderLineWidth = xe.GetAttribute("BorderLineWidth");
            if (!string.IsNullOrEmpty(borderLineWidth))
            {
                picRect.BorderLineWidth = DataTypeConverter.StringToInt32(borderLineWidth);
            }
            else
            {
                picRect.BorderLineWidth = 1;
            }

            string everyPagePrint = xe.GetAttribute("EveryPagePrint");
            picRect.EveryPagePrint = DataTypeConverter.StringToBool(everyPagePrint);

            string pageRepeatPrint = xe.GetAttribute("PageRepeatPrint");
            picRect.PageRepeatPrint = DataTypeConverter.StringToBool(pageRepeatPrint);
            picRect.PrintID = xe.GetAttribute("PrintID");

            picRect.IsPrint = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrint"));
            picRect.IsPrintBorderLine = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrintBorderLine"));
            picRect.Name = xe.GetAttribute("Name");

            //处理这张图片是否是医院标志，因为医院标志放置在公用文件夹下不再多个模板目录下
            if (!picRect.PrintID.Equals("PRINTID_HOSPITAL_LOGO"))
            {
                picRect.PicFileName = xe.GetAttribute("PicFileName");
            }
            else
            {
                // The PicFileName attribute is ignored for this PrintID. With a TemplateDir ending
                // in a backslash, the result is that directory plus PrintTemplate\HopitalLogo.bmp.
                picRect.PicFileName = TemplateDir + "PrintTemplate\\HopitalLogo.bmp";
            }
            picRect.ScrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            // An unchecked cast, unlike the Convert.ToUInt32 used for text boxes. A negative
            // height such as -1 wraps to 4294967295 instead of throwing.
            picRect.RectHeight = (uint)height;
            picRect.RectWidth = (uint)width;
            string uniqueID = xe.GetAttribute("UniqueID");
            if (!string.IsNullOrEmpty(uniqueID))
            {
                picRect.UniqueID = DataTypeConverter.StringToInt32(uniqueID);
            }
            else
            {
                picRect.UniqueID = 0;
            }
            picRect.HasSetPrintData = DataTypeConverter.StringToBool(xe.GetAttribute("HasSetPrintData"));

            if (xe.HasAttribute("IDVM"))
            {
                picRect.IDVM = xe.GetAttribute("IDVM");
            }
            else
            {
                picRect.IDVM = "";
            }

            if (xe.HasAttribute("IdvmName"))
            {
                picRect.IdvmName = xe.GetAttribute("IdvmName");
            }
            else
            {
                picRect.IdvmName = "";
            }

            if (xe.HasAttribute("GroupIndex"))
            {
                picRect.GroupIndex = Convert.ToInt32(xe.GetAttribute("GroupIndex"));
            }
            else
            {
                picRect.GroupIndex = 0;
            }

            // PictureMode is set only when the attribute parses. A missing or unknown value leaves
            // whatever the constructor set.
            if (xe.HasAttribute("PictureMode"))
            {
                PictureMode pm = PictureMode.Normal;
                // Enum.TryParse is case-sensitive here and also accepts numeric strings, so "1"
                // maps to the member with that underlying value.
                if (Enum.TryParse<PictureMode>(xe.GetAttribute("PictureMode"), out pm))
                {
                    picRect.PictureMode = pm;
                }
            }

            // Align and LineAlign are changed only when present. Without them the picture keeps
            // its constructor alignment, unlike text boxes, which default LineAlign to Near.
            if (xe.HasAttribute("Align"))
            {
                picRect.Align = DataTypeConverter.StringToAlign(xe.GetAttribute("Align"));
            }

            if (xe.HasAttribute("LineAlign"))
            {
                picRect.LineAlign = DataTypeConverter.StringToLineAlign(xe.GetAttribute("LineAlign"));
            }
            return picRect;
        }
        #endregion

        #region 读取DrawLine
        /// <summary>
        /// Reads a line from its two end points and border settings. Lines have no background
        /// colour or IsPrintBorderLine flag in this reader.
        /// </summary>
        private static DrawLine ReadDrawLine(XmlElement xe)
        {
            if (xe == null)
            {
                return null;
            }

            // Start and end points are parsed once for the constructor and again below for the
            // properties. Both parse the same attributes, so the values match.
            Point srcPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("StartPoint"));
            Point endPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("EndPoint"));

            // The constructor takes the start x and y first, then the end x and y.
            DrawLine line = new DrawLine(srcPoint.X, srcPoint.Y, endPoint.X, endPoint.Y);

            line.StartPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("StartPoint"));

            string borderLineColor = xe.GetAttribute("BorderLineColor");
            if (!string.IsNullOrEmpty(borderLineColor))
            {
                line.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(borderLineColor));
            }
            else
            {
                line.BorderLineColor = Color.Black;
            }

            line.BorderLineStyle = DataTypeConverter.StringToDashStyle(xe.GetAttribute("BorderLineStyle"));

            string borderLineWidth = xe.GetAttribute("BorderLineWidth");
            if (!string.IsNullOrEmpty(borderLineWidth))
            {
                line.BorderLineWidth = DataTypeConverter.StringToInt32(borderLineWidth);
            }
            else
            {
                line.BorderLineWidth = 1;
            }

            string everyPagePrint = xe.GetAttribute("EveryPagePrint");
            line.EveryPagePrint = DataTypeConverter.StringToBool(everyPagePrint);
            // EndPoint is assigned between other properties. The order does not matter, because
            // each setter only stores a parsed value.
            line.EndPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("EndPoint"));
            line.PrintID = xe.GetAttribute("PrintID");

            string pageRepeatPrint = xe.GetAttribute("PageRepeatPrint");
            line.PageRepeatPrint = DataTypeConverter.StringToBool(pageRepeatPrint);
            line.IsPrint = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrint"));
            // Missing string attributes such as Name and PrintID become "" through GetAttribute.
            line.Name = xe.GetAttribute("Name");
            string uniqueID = xe.GetAttribute("UniqueID");
            if (!string.IsNullOrEmpty(uniqueID))
            {
                line.UniqueID = DataTypeConverter.StringToInt32(uniqueID);
            }
            else
            {
                line.UniqueID = 0;
            }
            line.HasSetPrintData = DataTypeConverter.StringToBool(xe.GetAttribute("HasSetPrintData"));

            if (xe.HasAttribute("IDVM"))
            {
                line.IDVM = xe.GetAttribute("IDVM");
            }
            else
            {
                line.IDVM = "";
            }
            if (xe.HasAttribute("IdvmName"))
            {
                line.IdvmName = xe.GetAttribute("IdvmName");
            }
            else
            {
                line.IdvmName = "";
            }

            if (xe.HasAttribute("GroupIndex"))
            {
                line.GroupIndex = Convert.ToInt32(xe.GetAttribute("GroupIndex"));
            }
            else
            {
                line.GroupIndex = 0;
            }
            return line;
        }
        #endregion

        #region 读取DrawTableProeprty
        /// <summary>
        /// Reads a table header: the element's own attributes describe a text box, and each child
        /// element becomes a sub text box. This is an instance method, so only ReadObj can reach
        /// it.
        /// </summary>
        private DrawTableProperty ReadDrawTableProperty(XmlElement xe)
        {
            if (xe == null)
            {
                return null;
            }

            // The element is first parsed as an ordinary text box, so the table shares the text
            // box defaults and failure cases, such as a negative size throwing.
            DrawTextRect fatherRect = ReadDrawTextRect(xe);

            Point tPoint = fatherRect.ScrPoint;
            // The table is created from the parsed box's position, size and type. The property
            // copies below carry over the style and data fields that the constructor does not
            // take.
            DrawTableProperty fRect = new DrawTableProperty(tPoint.X, fatherRect.ScrPoint.Y,
                                    fatherRect.Width(),
                                        fatherRect.Height(),
                                        fatherRect.Type
                                    );
            fRect.Align = fatherRect.Align;
            fRect.Angle = fatherRect.Angle;
            fRect.BackColor = fatherRect.BackColor;
            fRect.BorderLineColor = fatherRect.BorderLineColor;
            fRect.BorderLineStyle = fatherRect.BorderLineStyle;
            fRect.BorderLineWidth = fatherRect.BorderLineWidth;
            fRect.EveryPagePrint = fatherRect.EveryPagePrint;
            fRect.HasSetPrintData = fatherRect.HasSetPrintData;

            fRect.IDVM = fatherRect.IDVM;
            fRect.IdvmName = fatherRect.IdvmName;

            fRect.IsPrint = fatherRect.IsPrint;
            fRect.IsPrintBorderLine = fatherRect.IsPrintBorderLine;
            // IsSelected comes from a freshly built text box, so it is whatever that type sets by
            // default, not a value from the file.
            fRect.IsSelected = fatherRect.IsSelected;

            fRect.LineAlign = fatherRect.LineAlign;
            fRect.StrTrimming = fatherRect.StrTrimming;
            fRect.Name = fatherRect.Name;
            fRect.PageRepeatPrint = fatherRect.PageRepeatPrint;
            fRect.PrintID = fatherRect.PrintID;
            fRect.ScrPoint = fatherRect.ScrPoint;
            fRect.Text = fatherRect.Text;
            fRect.TextColor = fatherRect.TextColor;
            fRect.TextFont = fatherRect.TextFont;
            fRect.Type = fatherRect.Type;
            fRect.UniqueID = fatherRect.UniqueID;
            // Children are read in document order, so the order of subObjs matches the order of
            // the columns or cells in the file.
            if (xe.HasChildNodes)
            {
                foreach (XmlElement x1 in xe.ChildNodes)
                {
                    // Every child is read as a text box whatever its element name, and each child
                    // must be an element for the cast in the loop to succeed.
                    DrawTextRect tRect = ReadDrawTextRect(x1);
                    fRect.subObjs.Add(tRect);
                }
            }

            return fRect;
        }
        #endregion

        #region 读取DrawStrip
        /// <summary>
        /// Reads a strip object. Alongside the shared box attributes it has three value colours, a
        /// parameter value and two spacing values.
        /// </summary>
        private static DrawStrip ReadDrawStrip(XmlElement xe)
        {
            if (xe == null)
            {
                return null;
            }

            Point tPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));

            string ht = xe.GetAttribute("Height");
            int height = 0;
            if (!string.IsNullOrEmpty(ht))
            {
                height = DataTypeConverter.StringToInt32(ht);
            }
            else
            {
                height = 0;
            }

            string wt = xe.GetAttribute("Width");
            int width = 0;
            if (!string.IsNullOrEmpty(wt))
            {
                width = DataTypeConverter.StringToInt32(wt);
            }
            else
            {
                width = 0;
            }

            DrawStrip strip = new DrawStrip(tPoint.X, tPoint.Y, width, height);
            string backColor = xe.GetAttribute("BackColor");
            if (!string.IsNullOrEmpty(backColor))
            {
                strip.BackColor = Color.FromArgb(DataTypeConverter.StringToInt32(backColor));
            }
            else
            {
                strip.BackColor = Color.White;
            }

            string borderLineColor = xe.GetAttribute("BorderLineColor");
            if (!string.IsNullOrEmpty(borderLineColor))
            {
                strip.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(borderLineColor));
            }
            else
            {
                strip.BorderLineColor = Color.Black;
            }

            // Missing colours default to black for normal, red for low and blue for high values.
            string normalColor = xe.GetAttribute("NormalColor");
            if (!string.IsNullOrEmpty(normalColor))
            {
                strip.NormalColor = Color.FromArgb(DataTypeConverter.StringToInt32(normalColor));
            }
            else
            {
                strip.NormalColor = Color.Black;
            }

            string lowValueColor = xe.GetAttribute("LowValueColor");
            if (!string.IsNullOrEmpty(lowValueColor))
            {
                strip.LowValueColor = Color.FromArgb(DataTypeConverter.StringToInt32(lowValueColor));
            }
            else
            {
                strip.LowValueColor = Color.Red;
            }

            string highValueColor = xe.GetAttribute("HighValueColor");
            if (!string.IsNullOrEmpty(highValueColor))
            {
                strip.HighValueColor = Color.FromArgb(DataTypeConverter.StringToInt32(highValueColor));
            }
            else
            {
                strip.HighValueColor = Color.Blue;
            }

            strip.BorderLineStyle = DataTypeConverter.StringToDashStyle(xe.GetAttribute("BorderLineStyle"));

            string borderLineWidth = xe.GetAttribute("BorderLineWidth");
            if (!string.IsNullOrEmpty(borderLineWidth))
            {
                strip.BorderLineWidth = DataTypeConverter.StringToInt32(borderLineWidth);
            }
            else
            {
                strip.BorderLineWidth = 1;
            }

            string everyPagePrint = xe.GetAttribute("EveryPagePrint");
            strip.EveryPagePrint = DataTypeConverter.StringToBool(everyPagePrint);

            string pageRepeatPrint = xe.GetAttribute("PageRepeatPrint");
            strip.PageRepeatPrint = DataTypeConverter.StringToBool(pageRepeatPrint);
            strip.PrintID = xe.GetAttribute("PrintID");

            strip.IsPrint = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrint"));
            strip.IsPrintBorderLine = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrintBorderLine"));
            strip.Name = xe.GetAttribute("Name");
            // ParamValue always goes to the converter with no empty check, unlike RectDis and
            // ParaRectWidth below, which default to 0 when missing.
            strip.ParamValue = DataTypeConverter.StringToInt32(xe.GetAttribute("ParamValue"));
            strip.ScrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            // Unchecked casts, as for picture boxes, so a negative size wraps to a large unsigned
            // value instead of throwing.
            strip.RectHeight = (uint)height;
            strip.RectWidth = (uint)width;
            string uniqueID = xe.GetAttribute("UniqueID");
            if (!string.IsNullOrEmpty(uniqueID))
            {
                strip.UniqueID = DataTypeConverter.StringToInt32(uniqueID);
            }
            else
            {
                strip.UniqueID = 0;
            }

            // RectDis and ParaRectWidth are absent from older or simpler strip elements, and read
            // as 0 then.
            string rectDis = xe.GetAttribute("RectDis");
            if (!string.IsNullOrEmpty(rectDis))
            {
                strip.RectDis = DataTypeConverter.StringToInt32(rectDis);
            }
            else
            {
                strip.RectDis = 0;
            }

            string paraRectWidth = xe.GetAttribute("ParaRectWidth");
            if (!string.IsNullOrEmpty(paraRectWidth))
            {
                strip.ParaRectWidth = DataTypeConverter.StringToInt32(paraRectWidth);
            }
            else
            {
                strip.ParaRectWidth = 0;
            }
            strip.HasSetPrintData = DataTypeConverter.StringToBool(xe.GetAttribute("HasSetPrintData"));

            if (xe.HasAttribute("IDVM"))
            {
                strip.IDVM = xe.GetAttribute("IDVM");
            }
            else
            {
                strip.IDVM = "";
            }
            if (xe.HasAttribute("IdvmName"))
            {
                strip.IdvmName = xe.GetAttribute("IdvmName");
            }
            else
            {
                strip.IdvmName = "";
            }
            if (xe.HasAttribute("GroupIndex"))
            {
                strip.GroupIndex = Convert.ToInt32(xe.GetAttribute("GroupIndex"));
            }
            else
            {
                strip.GroupIndex = 0;
            }
            return strip;
        }
        #endregion

        #region 列表读取
        /// <summary>
        /// Walks every child of the given element and collects the results in order. A null element
        /// gives null rather than an empty list.
        /// </summary>
        private ArrayList ReadObjList(XmlElement xe)
        {
            #region 列表读取
            ArrayList drawObjs = new ArrayList();
            if ((drawObjs == null) || (xe == null))
            {
                return null;
            }


            // Each child is cast to XmlElement, so comments or whitespace text nodes directly
            // under the root would throw, and Read would then return null.
            foreach (XmlElement x1 in xe.ChildNodes)
            {
                ReadObj(drawObjs, x1);
            }
            return drawObjs;
            #endregion
        }



        /// <summary>
        /// Top-level dispatch. It differs from the group dispatch in also accepting BusinessObjs
        /// and TableProperty, whose readers are instance methods, which is why this method is not
        /// static.
        /// </summary>
        private void ReadObj(ArrayList template, XmlElement xe)
        {
            switch (xe.Name)
            {
                case "Rgn":
                    DrawRgn drawRgn = ReadDrawRgn(xe);
                    template.Add(drawRgn);
                    break;
                case "TextRect":
                    DrawTextRect drawTextRect = ReadDrawTextRect(xe);
                    template.Add(drawTextRect);
                    break;
                case "PicRect":
                    DrawPicRect drawPicRect = ReadDrawPicRect(xe);
                    template.Add(drawPicRect);
                    break;
                case "Line":
                    DrawLine drawLine = ReadDrawLine(xe);
                    template.Add(drawLine);
                    break;
                // Groups are only recognised at the top level. Inside a group, the static dispatch
                // does not include this case.
                case "BusinessObjs":
                    DrawBusinessObjs bObjs = this.ReadDrawBusinessObjs(xe);
                    template.Add(bObjs);
                    break;
                // Table headers, like groups, are handled only here, so a TableProperty inside a
                // BusinessObjs element is read only through a registered serializer.
                case "TableProperty":
                    DrawTableProperty tableProperty = this.ReadDrawTableProperty(xe);
                    template.Add(tableProperty);
                    break;
                case "Strip":
                    DrawStrip drawStrip = ReadDrawStrip(xe);
                    template.Add(drawStrip);
                    break;
                // Names not listed above, including misspelled built-in names, go to the
                // serializer registry and are skipped if no serializer is registered.
                default:
                    DefaultReadDrawObj(template, xe);
                    break;
            }
        }

        /// <summary>
        /// 读取自定义对象
        /// </summary>
        /// <param name="drawObjs"></param>
        /// <param name="objXe"></param>
        private static void DefaultReadDrawObj(IList drawObjs, XmlElement objXe)
        {
            // A null target list is ignored, so the element is not read at all.
            if (drawObjs == null)
            {
                return;
            }
            //加载第三方自定义对象:如果自定义对象继承了ITemplateSerialize接口
            ITemplateSerialize serializer = SerializerManager.Instance.GetSerializer(objXe.Name);
            // Serializers are looked up by the exact element name. The instance is a process-wide
            // singleton, so registrations made anywhere affect every template read.
            if (serializer != null)
            {
                DrawObject drawObject = serializer.ReadDrawObject(objXe); ;
                // A serializer may return null to decline an element, in which case nothing is
                // added and the list keeps its previous length.
                if (drawObject != null)
                {
                    drawObjs.Add(drawObject);
                }
            }
        }

        #endregion
    }
}
