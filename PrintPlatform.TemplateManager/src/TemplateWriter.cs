/*
 * Builds template XML in memory and saves it to a file. Write creates a fresh document with a
 * Template root carrying the head info, then adds one element per object. WriteDrawObject sends
 * each object to a registered serializer or to a Create builder; the builders share attribute
 * helpers layered from common to region to rectangle. Load, then RefreshBsObj or WriteObj, then
 * Save instead edits an existing file, swapping one BusinessObjs element. The xmlDoc and docName
 * fields are set by whichever of Write or Load ran last, and Save and RefreshBsObj act on that
 * state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Xml;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;

namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// 把打印对象写成模板XML，格式与TemplateReader读取的一致：根元素带模板头信息，
    /// 每个对象一个元素（Rgn、TextRect、PicRect、Line、Strip、BusinessObjs、TableProperty），
    /// 其他对象由SerializerManager登记的序列化器写出。
    /// </summary>
    public class TemplateWriter
    {
        /// <summary>
        /// This is the document that Write, RefreshBsObj and the Create helpers add to; it is null
        /// before any Write or Load and after a failed Load.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// The path Save writes to, taken from the last Write or Load.
        /// </summary>
        private string docName;

        /// <summary>
        /// 新建文档写入全部对象并保存
        /// </summary>
        public bool Write(ArrayList drawObjs, string docName, TplHeadInfo headInfo)
        {
            this.docName = docName;
            xmlDoc = new XmlDocument();
            // The declaration has to be the document's first node, so it is appended before the
            // root.
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = xmlDoc.CreateElement("Template");
            xmlDoc.AppendChild(root);
            // Without head info the root gets no attributes. Booleans are written as True or
            // False, and enums as their member names.
            if (headInfo != null)
            {
                root.SetAttribute("Name", headInfo.TemplateName ?? string.Empty);
                root.SetAttribute("PaperType", headInfo.PaperType.ToString());
                root.SetAttribute("PaperSize", DataTypeConverter.SizeToString(headInfo.PaperSize));
                root.SetAttribute("IsOnePageTwoReport", headInfo.IsOnePageTwoReport.ToString());
                root.SetAttribute("PrintType", headInfo.PrintType.ToString());
                root.SetAttribute("Direction", headInfo.Direction.ToString());
                root.SetAttribute("EnableGroupIndex", headInfo.EnableGroupIndex.ToString());
                root.SetAttribute("DoubleColumn", headInfo.DoubleColumn.ToString());
            }
            // Entries that are not a DrawObject become null here and are skipped by
            // WriteDrawObject.
            foreach (object obj in drawObjs)
            {
                WriteDrawObject(root, obj as DrawObject);
            }
            // The result is Save's: false means the file was not written, though the document
            // still stays in memory.
            return Save();
        }

        /// <summary>
        /// 载入已有的业务对象文件，用于更新其中的业务对象
        /// </summary>
        public bool Load(string docName)
        {
            this.docName = docName;
            xmlDoc = new XmlDocument();
            // With a null resolver, no external DTD or entity named in the file is fetched.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(docName);
                return true;
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                // Clearing the document makes RefreshBsObj do nothing and Save return false until
                // a later Load or Write.
                xmlDoc = null;
                return false;
            }
        }

        /// <summary>
        /// 写入业务对象：替换类型名和纸张相同的业务对象，没有时追加
        /// </summary>
        public void WriteObj(DrawBusinessObjs bsObj)
        {
            RefreshBsObj(bsObj);
        }

        public void RefreshBsObj(DrawBusinessObjs bsObj)
        {
            // Without a loaded document there is nothing to update, so the call returns without
            // doing anything.
            if (xmlDoc == null || xmlDoc.DocumentElement == null || bsObj == null)
            {
                return;
            }
            XmlElement root = xmlDoc.DocumentElement;
            // The new element is built from xmlDoc before the search, because only nodes created
            // by this document can be inserted into it.
            XmlElement newXe = CreateBusinessObjs(bsObj);
            // Only direct BusinessObjs children of the root are checked, and the first one whose
            // TypeName and PaperType both match is replaced. The same type on a different paper is
            // left alone, and later duplicates stay. Returning right after ReplaceChild also stops
            // iterating the changed child list.
            foreach (XmlNode node in root.SelectNodes("BusinessObjs"))
            {
                XmlElement xe = (XmlElement)node;
                if (xe.GetAttribute("TypeName") == bsObj.TypeName && xe.GetAttribute("PaperType") == bsObj.Paper.ToString())
                {
                    root.ReplaceChild(newXe, xe);
                    return;
                }
            }
            // When nothing matches, the element is appended after all existing children.
            root.AppendChild(newXe);
        }

        public bool Save()
        {
            if (xmlDoc == null || string.IsNullOrEmpty(docName))
            {
                return false;
            }
            try
            {
                xmlDoc.Save(docName);
                return true;
            }
            catch (Exception e)
            {
                // I/O or serialization failures are logged and reported as false instead of being
                // thrown.
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
        }

        private void WriteDrawObject(XmlElement parent, DrawObject obj)
        {
            if (obj == null)
            {
                return;
            }
            // The lookup uses the exact runtime type name, so a registered serializer takes
            // precedence over every branch below; a subclass of a registered type falls through to
            // them.
            ITemplateSerialize serializer = SerializerManager.Instance.GetSerializer(obj.GetType().Name);
            if (serializer != null)
            {
                serializer.WriteDrawObject(xmlDoc, parent, obj);
            }
            else if (obj is DrawBusinessObjs)
            {
                parent.AppendChild(CreateBusinessObjs((DrawBusinessObjs)obj));
            }
            else if (obj is DrawTableProperty)
            {
                // This test must stay ahead of the DrawTextRect one: a DrawTableProperty is passed
                // to CreateTextRect as a DrawTextRect, so the later test would also match it and
                // lose its cells.
                DrawTableProperty table = (DrawTableProperty)obj;
                XmlElement xe = CreateTextRect("TableProperty", table);
                // Only DrawTextRect sub-objects become TextRect children; other kinds in subObjs
                // are not written.
                foreach (DrawObject sub in table.subObjs)
                {
                    DrawTextRect cell = sub as DrawTextRect;
                    if (cell != null)
                    {
                        xe.AppendChild(CreateTextRect("TextRect", cell));
                    }
                }
                parent.AppendChild(xe);
            }
            else if (obj is DrawTextRect)
            {
                parent.AppendChild(CreateTextRect("TextRect", (DrawTextRect)obj));
            }
            else if (obj is DrawPicRect)
            {
                parent.AppendChild(CreatePicRect((DrawPicRect)obj));
            }
            else if (obj is DrawStrip)
            {
                parent.AppendChild(CreateStrip((DrawStrip)obj));
            }
            else if (obj is DrawLine)
            {
                parent.AppendChild(CreateLine((DrawLine)obj));
            }
            else if (obj is DrawRgn)
            {
                // DrawRgn is tested last because text, picture and strip objects also pass as
                // DrawRgn to SetRgnAttributes. A plain region gets only the region attributes, and
                // an object that matches no branch writes nothing.
                XmlElement xe = xmlDoc.CreateElement("Rgn");
                SetRgnAttributes(xe, (DrawRgn)obj);
                parent.AppendChild(xe);
            }
        }

        /// <summary>
        /// Writes the paper and type name, the pair RefreshBsObj matches on, then each contained
        /// object through WriteDrawObject, so tables or further business objects can nest inside.
        /// </summary>
        private XmlElement CreateBusinessObjs(DrawBusinessObjs bsObj)
        {
            XmlElement xe = xmlDoc.CreateElement("BusinessObjs");
            xe.SetAttribute("PaperType", bsObj.Paper.ToString());
            xe.SetAttribute("TypeName", bsObj.TypeName ?? string.Empty);
            foreach (DrawObject obj in bsObj.ObjList)
            {
                WriteDrawObject(xe, obj);
            }
            return xe;
        }

        /// <summary>
        /// The name parameter lets one builder produce both TextRect and TableProperty elements.
        /// </summary>
        private XmlElement CreateTextRect(string name, DrawTextRect rect)
        {
            XmlElement xe = xmlDoc.CreateElement(name);
            SetRgnAttributes(xe, rect);
            SetRectAttributes(xe, rect.ScrPoint, rect.Width(), rect.Height());
            xe.SetAttribute("Type", rect.Type.ToString());
            xe.SetAttribute("Align", rect.Align.ToString());
            xe.SetAttribute("StringTrimming", rect.StrTrimming.ToString());
            xe.SetAttribute("LineAlign", rect.LineAlign.ToString());
            xe.SetAttribute("Angle", ToText(rect.Angle));
            xe.SetAttribute("Text", rect.Text ?? string.Empty);
            // Colors are stored as their signed ARGB integer; for example, opaque red 0xFFFF0000
            // is written as -65536.
            xe.SetAttribute("TextColor", ToText(rect.TextColor.ToArgb()));
            xe.SetAttribute("TextFont", DataTypeConverter.FontToString(rect.TextFont));
            xe.SetAttribute("IsCharAlignment", rect.IsCharAlignment.ToString());
            xe.SetAttribute("IsRotated", rect.IsRotated.ToString());
            xe.SetAttribute("NoWrap", rect.NoWrap.ToString());
            return xe;
        }

        private XmlElement CreatePicRect(DrawPicRect pic)
        {
            XmlElement xe = xmlDoc.CreateElement("PicRect");
            SetRgnAttributes(xe, pic);
            SetRectAttributes(xe, pic.ScrPoint, pic.Width(), pic.Height());
            xe.SetAttribute("PicFileName", pic.PicFileName);
            xe.SetAttribute("PictureMode", pic.PictureMode.ToString());
            xe.SetAttribute("Align", pic.Align.ToString());
            xe.SetAttribute("LineAlign", pic.LineAlign.ToString());
            return xe;
        }

        private XmlElement CreateStrip(DrawStrip strip)
        {
            XmlElement xe = xmlDoc.CreateElement("Strip");
            SetRgnAttributes(xe, strip);
            // The casts to int drop any fractional part of the strip size.
            SetRectAttributes(xe, strip.ScrPoint, (int)strip.RectWidth, (int)strip.RectHeight);
            xe.SetAttribute("NormalColor", ToText(strip.NormalColor.ToArgb()));
            xe.SetAttribute("LowValueColor", ToText(strip.LowValueColor.ToArgb()));
            xe.SetAttribute("HighValueColor", ToText(strip.HighValueColor.ToArgb()));
            xe.SetAttribute("ParamValue", ToText(strip.ParamValue));
            xe.SetAttribute("RectDis", ToText(strip.RectDis));
            xe.SetAttribute("ParaRectWidth", ToText(strip.ParaRectWidth));
            return xe;
        }

        private XmlElement CreateLine(DrawLine line)
        {
            XmlElement xe = xmlDoc.CreateElement("Line");
            // A line has no region or rectangle fields, so it gets only the common attributes plus
            // its two end points.
            SetCommonAttributes(xe, line);
            xe.SetAttribute("StartPoint", DataTypeConverter.PointToString(line.StartPoint));
            xe.SetAttribute("EndPoint", DataTypeConverter.PointToString(line.EndPoint));
            return xe;
        }

        /// <summary>
        /// Location and size, written after the region attributes by each rectangle-shaped element.
        /// </summary>
        private static void SetRectAttributes(XmlElement xe, Point location, int width, int height)
        {
            xe.SetAttribute("ScrPoint", DataTypeConverter.PointToString(location));
            xe.SetAttribute("Width", ToText(width));
            xe.SetAttribute("Height", ToText(height));
        }

        /// <summary>
        /// Region attributes extend the common ones, so every rectangle-shaped element carries both
        /// sets.
        /// </summary>
        private static void SetRgnAttributes(XmlElement xe, DrawRgn rgn)
        {
            SetCommonAttributes(xe, rgn);
            xe.SetAttribute("BackColor", ToText(rgn.BackColor.ToArgb()));
            xe.SetAttribute("IsPrintBorderLine", rgn.IsPrintBorderLine.ToString());
        }

        /// <summary>
        /// These attributes are shared by every built-in element. Null string properties are
        /// written as empty strings.
        /// </summary>
        private static void SetCommonAttributes(XmlElement xe, DrawObject obj)
        {
            xe.SetAttribute("BorderLineColor", ToText(obj.BorderLineColor.ToArgb()));
            xe.SetAttribute("BorderLineStyle", obj.BorderLineStyle.ToString());
            xe.SetAttribute("BorderLineWidth", ToText(obj.BorderLineWidth));
            xe.SetAttribute("EveryPagePrint", obj.EveryPagePrint.ToString());
            xe.SetAttribute("PageRepeatPrint", obj.PageRepeatPrint.ToString());
            xe.SetAttribute("IsPrint", obj.IsPrint.ToString());
            xe.SetAttribute("Name", obj.Name ?? string.Empty);
            xe.SetAttribute("PrintID", obj.PrintID ?? string.Empty);
            xe.SetAttribute("UniqueID", ToText(obj.UniqueID));
            xe.SetAttribute("HasSetPrintData", obj.HasSetPrintData.ToString());
            xe.SetAttribute("IDVM", obj.IDVM ?? string.Empty);
            xe.SetAttribute("IdvmName", obj.IdvmName ?? string.Empty);
            xe.SetAttribute("GroupIndex", ToText(obj.GroupIndex));
        }

        /// <summary>
        /// The invariant culture keeps the text independent of the current culture's number
        /// formatting, such as its negative sign.
        /// </summary>
        private static string ToText(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
