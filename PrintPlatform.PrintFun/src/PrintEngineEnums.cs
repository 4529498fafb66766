using System.Drawing.Printing;
using System.Windows.Forms;

using PrintPlatform.TemplateManager;
using PrintPlatform.DrawObjs;

namespace PrintPlatform.PrintFun
{
    /// <summary>
    /// 语言类型
    /// </summary>
    public enum Language 
    {
        /// <summary>
        /// Values are fixed explicitly, so any caller that stores or passes the integer keeps the
        /// same meaning even if members are reordered or new ones added.
        /// </summary>
        CHINESE = 0,    //汉语
        ENGLISH = 1		//英语
    };

    /// <summary>
    /// 打印错误码
    /// </summary>
    public enum PrintErrorCode
    {
        /// <summary>
        /// 打印类OK
        /// </summary>
        Ok = 0,
        /// <summary>
        /// 模板路径非法
        /// </summary>
        InvalidPath = 1,
        /// <summary>
        /// 模板有误
        /// </summary>
        TemplateError = 2,
        /// <summary>
        /// 数据格式错误
        /// </summary>
        LoadDataError = 3
    }

    /// <summary>
    /// 查找id结果类型
    /// </summary>
    public enum FindIDResult
    {
        /// <summary>
        /// 没有找到
        /// </summary>
        NoFind,//没有找到

        /// <summary>
        /// 找到并且已设值
        /// </summary>
        FindAndSet,

        /// <summary>
        /// 找到但没有设值
        /// </summary>
        FindAndNoSet,
    };
}
