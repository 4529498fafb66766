/*
 * Holds a font as a point size, a face name and four style bytes, where 1 means on. It is filled
 * from a Font, patched field by field from a FontProperty whose flags mark the fields to change,
 * and turned back into a Font by CreateFont.
 */
using System.Drawing;
using PrintPlatform.DrawObjs;

namespace PrintPlatform.Common
{
    /// <summary>
    /// 字体描述：字号为磅值，样式标志为1时有效
    /// </summary>
    public class LOGFONT
    {
        public float fSize;
        public byte lfBold;
        public byte lfItalic;
        public byte lfStrikeOut;
        public byte lfUnderline;
        public string lfFaceName;

        public LOGFONT()
        {
        }

        public LOGFONT(Font font)
        {
            // SizeInPoints is stored whatever unit the source font uses, which matches the point
            // unit CreateFont applies.
            fSize = font.SizeInPoints;
            lfBold = (byte)(font.Bold ? 1 : 0);
            lfItalic = (byte)(font.Italic ? 1 : 0);
            lfStrikeOut = (byte)(font.Strikeout ? 1 : 0);
            lfUnderline = (byte)(font.Underline ? 1 : 0);
            lfFaceName = font.Name;
        }

        /// <summary>
        /// 空字体（无字体名），每次取得一个新实例
        /// </summary>
        public static LOGFONT Empty
        {
            get { return new LOGFONT(); }
        }

        /// <summary>
        /// 按字体属性中标记的项修改字体
        /// </summary>
        public void SetFontProperty(FontProperty property)
        {
            // Only fields whose flag bit is set change; with Size and Bold set, fSize and lfBold
            // are updated and the face name and other styles are kept.
            FontPropertySetMark mark = property.PropertyFlag;
            if ((mark & FontPropertySetMark.Size) != 0) fSize = property.Size;
            if ((mark & FontPropertySetMark.Bold) != 0) lfBold = (byte)(property.Bold ? 1 : 0);
            if ((mark & FontPropertySetMark.Italic) != 0) lfItalic = (byte)(property.Italic ? 1 : 0);
            if ((mark & FontPropertySetMark.StrikeOut) != 0) lfStrikeOut = (byte)(property.StrikeOut ? 1 : 0);
            if ((mark & FontPropertySetMark.Underline) != 0) lfUnderline = (byte)(property.Underline ? 1 : 0);
            if ((mark & FontPropertySetMark.Name) != 0) lfFaceName = property.Name;
        }

        public Font CreateFont()
        {
            FontStyle style = FontStyle.Regular;
            // A style byte counts only when it equals 1; any other value leaves that style off.
            if (lfBold == 1) style |= FontStyle.Bold;
            if (lfItalic == 1) style |= FontStyle.Italic;
            if (lfStrikeOut == 1) style |= FontStyle.Strikeout;
            if (lfUnderline == 1) style |= FontStyle.Underline;
            // A new or Empty instance has size zero, which the Font constructor rejects, so the
            // size and face must be set before this call.
            return new Font(lfFaceName, fSize, style, GraphicsUnit.Point);
        }
    }
}
