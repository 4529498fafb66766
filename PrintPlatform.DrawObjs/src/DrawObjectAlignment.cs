using System.Text;
using System.ComponentModel;
using PrintPlatform.Common;
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 绘图对象文字对齐方式
    /// </summary>
    [TypeConverterAttribute( typeof( AlignmentConverter ) )]
    public enum Alignment : int
    {
        /// <summary>
        /// The converter's label array follows these numeric values, so reordering one without the
        /// other mismatches the labels.
        /// </summary>
        Right = 0,  // 右
        Left = 1,   // 左
        Mid = 2    // 中
    }

    /// <summary>
    /// 对齐模式
    /// </summary>
    public enum AlignmentMode : int
    {
        /// <summary>
        /// Numbering differs from Alignment, where Left is 1 and Right is 0, so convert between the
        /// two by name, not by value.
        /// </summary>
        Left = 0,   // 左
        Mid = 1,    // 中
        Right = 2   // 右
    }

    /// <summary>
    /// 转换器
    /// </summary>
    public class AlignmentConverter : SelectItemTypeConvertor
    {
        /// <summary>
        /// Display texts read from configuration, in the order Left, Mid, Right.
        /// </summary>
        public static string[] Names;

        protected override string[] ItemSource
        {
            get { return Names != null ? new string[] { Names[2], Names[0], Names[1] } : item; }
        }


        /// <summary>
        /// Order must match Alignment: index 0 Right, 1 Left, 2 Mid.
        /// </summary>
        string[] item = { PrintPlatform.Common.ResourceManager.GetString("IDS_ALIGN_RIGHT"),
                          PrintPlatform.Common.ResourceManager.GetString("IDS_ALIGN_LEFT"),
                          PrintPlatform.Common.ResourceManager.GetString("IDS_ALIGN_MID")
                        };
    }

}
