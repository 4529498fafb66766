/*
 * Holds the appearance of a table column's header text: font, horizontal and vertical alignment,
 * trimming and padding. Localized category, name and description attributes and type converters
 * let it be edited as one expandable property. CreateSerializeFields lists each setting with its
 * default for the custom serializer. The style owns its Font: the copy constructor clones it and
 * Dispose releases it, so TableColumn can copy and dispose styles independently. TableCell reads
 * Align when a header cell is built, and LineAlign, StringTrimming and Padding when it draws one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections.Generic;

using PrintPlatform.Common;
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 表格中表头样式类   
    /// </summary>
    [CustomCategory("IDS_PRINT_PROPERTY_ADVANCE")]
    [CustomDisplayName("IDS_PROPERTY_HEADER_STYLE")]
    [CustomDescription("IDS_PROPERTY_HEADER_STYLE_COMMENT")]
    [TypeConverter(typeof(HeaderStyleConverter))]
    public class HeaderStyle : IDisposable, ICustomSerialize
    {
        /// <summary>
        /// 表头文字的字体
        /// </summary>
        [CustomDescription("IDS_PROPERTY_FONT")]
        [CustomDisplayName("IDS_PROPERTY_FONT")]
        public Font Font
        {
            get;
            set;
        }

        /// <summary>
        /// 表头文字的显示位置-左中右
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_ALIGNMENT")]
        [CustomDescription("IDS_PROPERTY_ALIGNMENT")]
        public Alignment Align
        {
            get;
            set;
        }

        /// <summary>
        /// 表头文字的显示位置-上中下
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_LINE_ALIGNMENT")]
        [TypeConverter(typeof(LineAlignmentConverter))]
        [CustomDescription("IDS_PROPERTY_LINE_ALIGNMENT")]
        public StringAlignment LineAlign
        {
            get;
            set;
        }

        /// <summary>
        /// 表头文字的省略方式
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_STRING_TRIMMING")]
        [TypeConverter(typeof(TrimmingConverter))]
        [CustomDescription("IDS_PROPERTY_STRING_TRIMMING")]
        public StringTrimming StringTrimming
        {
            get;
            set;
        }

        /// <summary>
        /// table相关属性---表头文字的边距属性
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_PADDING")]
        [CustomDescription("IDS_PROPERTY_PADDING_COMMENT")]
        [TypeConverter(typeof(PaddingConverter))]
        public Padding Padding
        {
            // TableCell reads this padding as millimetres and converts it to device pixels with
            // the Graphics DPI before it insets the header text rectangle.
            get;
            set;
        }

        /// <summary>
        /// HeaderStyle构造函数
        /// </summary>
        public HeaderStyle()
        {
            // Each new style creates its own font object, which Dispose releases.
            // TableColumn.GetTextFont clones this font for header cells, so it must stay non-null
            // while header cells are created.
            this.Font = new Font("新宋体", 9, FontStyle.Regular, GraphicsUnit.Point);
            this.Align = Alignment.Left;
            this.LineAlign = StringAlignment.Center;
            this.StringTrimming = StringTrimming.EllipsisCharacter;
            this.Padding = System.Windows.Forms.Padding.Empty;
        }

        /// <summary>
        /// Copies the style with its own clone of the font, so disposing one copy leaves the other usable.
        /// </summary>
        public HeaderStyle(HeaderStyle src)
        {
            // A null source font stays null rather than being cloned.
            this.Font = src.Font == null ? null : (Font)src.Font.Clone();
            this.Align = src.Align;
            this.LineAlign = src.LineAlign;
            this.StringTrimming = src.StringTrimming;
            this.Padding = src.Padding;
        }

        #region ICustomSerialize 成员

        /// <summary>
        ///  ICustomSerialize接口自定义序列化定义-----HeaderStyle类序列化
        /// </summary>
        /// <returns>返回类的变量的信息</returns>
        public List<SerialFieldInfo> CreateSerializeFields()
        {
            List<SerialFieldInfo> fields = new List<SerialFieldInfo>();
            // The font is stored as a LOGFONT structure through DrawObject.GetLogFont. The
            // DrawObject.ConvertToFont callback, given as the fifth argument, turns it back into a
            // Font.
            SerialFieldInfo f1 = new SerialFieldInfo("Font",
                typeof(LOGFONT),
               DrawObject.GetLogFont(this.Font),
                LOGFONT.Empty,
                new Func<object, object>(DrawObject.ConvertToFont),
                null);
            fields.Add(f1);

            // The defaults passed for Align, LineAlign, StringTrimming and Padding are the same
            // values the parameterless constructor sets.
            SerialFieldInfo f2 = new SerialFieldInfo("Align",
                typeof(Alignment),
                this.Align,
                Alignment.Left,
                null,
                null);
            fields.Add(f2);

            SerialFieldInfo f3 = new SerialFieldInfo("LineAlign",
               typeof(StringAlignment),
                this.LineAlign,
                StringAlignment.Center,
                null,
                null);
            fields.Add(f3);

            SerialFieldInfo f4 = new SerialFieldInfo("StringTrimming",
               typeof(StringTrimming),
                this.StringTrimming,
                StringTrimming.EllipsisCharacter,
                null,
                null);
            fields.Add(f4);

            SerialFieldInfo f5 = new SerialFieldInfo("Padding",
                typeof(Padding),
                this.Padding,
                System.Windows.Forms.Padding.Empty,
                null,
                null);
            fields.Add(f5);
            // The list follows the declaration order of the five properties. TableColumn passes
            // this list as the nested fields of its HeaderStyle entry.
            return fields;
        }
        #endregion

        /// <summary>
        /// IDisposable:用以释放非托管资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 实现了dispose方法
        /// </summary>
        /// <param name="disposing">是否释放了资源</param>
        virtual protected void Dispose(bool disposing)
        {
            // Only the explicit Dispose path releases the font; this class has no finalizer, and a
            // false argument leaves the font alone.
            if (!disposing)
            {
                return;
            }
            // Font is nulled after disposal, so a second Dispose call does nothing. Anything that
            // later clones Font on this style gets a null reference.
            if (this.Font != null)
            {
                this.Font.Dispose();
                this.Font = null;
            }
        }
    }
}
