/*
 * Lists the paper types. The first nine have fixed values 0 to 8, and CUSTOM, Continuous and
 * Transparent follow implicitly as 9, 10 and 11.
 */
using System.Drawing.Printing;

namespace PrintPlatform.DrawObjs
{    
    /// <summary>
    /// 纸张类型
    /// </summary>
    public enum PaperType : int
    {        
        A3 = 0,
        A4 = 1,
        A4_Half = 2,
        A5 = 3,
        B4 = 4,
        B5 = 5,
        B6 = 6,
        S_220_139 = 7,
        LETTER = 8,
        CUSTOM,
        /// <summary>
        /// 连续纸
        /// </summary>
        Continuous,
        /// <summary>
        /// 透明纸（按A4纵向打印）
        /// </summary>
        Transparent,
    }
}
