/*
 * Converts the strings stored in template attributes into points, sizes, fonts, enums and numbers,
 * and writes points, sizes and fonts back in the same form. Numbers are read and written with the
 * invariant culture, so files read the same on any system locale. The parsing methods use TryParse
 * and return a default on empty or unrecognised text; point and size share SplitInts, and the enum
 * readers share StringToEnum.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;

namespace PrintPlatform.Common
{
    /// <summary>
    /// 模板文件中属性字符串与数据类型之间的转换。
    /// 点和尺寸写作"x,y"，字体写作"字体名,磅值,样式值"，枚举写作成员名，颜色写作ARGB整数。
    /// 空串或无法识别的串取各类型的缺省值。
    /// </summary>
    public static class DataTypeConverter
    {
        public static bool StringToBool(string str)
        {
            bool value;
            // bool.TryParse accepts "true" or "false" in any case; anything else, including null,
            // gives false.
            return bool.TryParse(str, out value) && value;
        }

        public static int StringToInt32(string str)
        {
            int value;
            // The invariant Integer style allows a sign and surrounding whitespace; text such as
            // "12px" gives 0.
            return int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static Point StringToPoint(string str)
        {
            // SplitInts always returns two entries, so the indexing is safe: "5" becomes (5, 0)
            // and an empty string becomes (0, 0).
            int[] values = SplitInts(str);
            return new Point(values[0], values[1]);
        }

        /// <summary>
        /// Writes the "x,y" form that StringToPoint reads, so a point survives a save and load
        /// unchanged.
        /// </summary>
        public static string PointToString(Point point)
        {
            return point.X.ToString(CultureInfo.InvariantCulture) + "," + point.Y.ToString(CultureInfo.InvariantCulture);
        }

        public static Size StringToSize(string str)
        {
            int[] values = SplitInts(str);
            return new Size(values[0], values[1]);
        }

        public static string SizeToString(Size size)
        {
            return size.Width.ToString(CultureInfo.InvariantCulture) + "," + size.Height.ToString(CultureInfo.InvariantCulture);
        }

        public static Font StringToFont(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                // A face name that itself contains a comma splits into more than three parts and
                // falls through to the default font.
                string[] parts = str.Split(',');
                float size;
                int style;
                if (parts.Length == 3
                    && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out size)
                    && int.TryParse(parts[2], out style))
                {
                    // For example "Arial,9.5,1" gives Arial at 9.5 points with style 1, which is
                    // FontStyle.Bold.
                    return new Font(parts[0], size, (FontStyle)style, GraphicsUnit.Point);
                }
            }
            // A fixed face at 10.5 points, regular, used for null, empty or malformed text.
            return new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point);
        }

        public static string FontToString(Font font)
        {
            // The size is written in points, matching the GraphicsUnit.Point used by StringToFont,
            // and the style flags as their integer sum.
            return font.Name + "," + font.SizeInPoints.ToString(CultureInfo.InvariantCulture) + "," + ((int)font.Style).ToString(CultureInfo.InvariantCulture);
        }

        public static PaperType StringToPaper(string str)
        {
            return StringToEnum(str, PaperType.A4);
        }

        public static PrintType StringToPrintType(string str)
        {
            return StringToEnum(str, PrintType.Paginal);
        }

        public static Direction StringToDirection(string str)
        {
            return StringToEnum(str, Direction.Vertical);
        }

        public static TextType StingToTextType(string str)
        {
            return StringToEnum(str, TextType.Edit);
        }

        public static Alignment StringToAlign(string str)
        {
            return StringToEnum(str, Alignment.Left);
        }

        public static StringAlignment StringToLineAlign(string str)
        {
            return StringToEnum(str, StringAlignment.Near);
        }

        public static StringTrimming StringToTrimming(string str)
        {
            return StringToEnum(str, StringTrimming.EllipsisWord);
        }

        public static DashStyle StringToDashStyle(string str)
        {
            return StringToEnum(str, DashStyle.Solid);
        }

        /// <summary>
        /// Matching ignores case, and Enum.TryParse also accepts numeric text such as "1"; a number
        /// with no named member is returned as that value, not the default.
        /// </summary>
        private static T StringToEnum<T>(string str, T defaultValue) where T : struct
        {
            T value;
            if (!string.IsNullOrEmpty(str) && Enum.TryParse(str, true, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Only the first two comma parts are read, each trimmed; missing or unparseable parts stay
        /// 0, so "10, 20, 30" gives [10, 20] and "a,3" gives [0, 3].
        /// </summary>
        private static int[] SplitInts(string str)
        {
            int[] values = new int[2];
            if (!string.IsNullOrEmpty(str))
            {
                string[] parts = str.Split(',');
                for (int i = 0; i < parts.Length && i < 2; i++)
                {
                    values[i] = StringToInt32(parts[i].Trim());
                }
            }
            return values;
        }
    }
}
