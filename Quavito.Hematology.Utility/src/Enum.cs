namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 进度条类型
    /// </summary>
    public enum ProgressType
    {
        /// <summary>
        /// Dialog has value 0, so an unassigned ProgressType means the modal dialog. Keep it first.
        /// </summary>
        Dialog,  // 模态进度对话框,有异步运行作业功能
        NoBlockCustom, // 不锁UI线程的自定义进度条(支持多次调用)
        UserCustom,  // 用户自定义进度条(如主界面底部进度条)  定义该类型时不要修改WorkingProgressForm.CustomForm属性
    }

    public enum PersonNameFormat
    {
        /// <summary>
        /// Default has value 0, so an unassigned PersonNameFormat means Default.
        /// </summary>
        Default,  //默认格式方式
        FamilyNameFirst,  //姓氏放在第一位
        FamilyNameLast,   // 姓氏放在最后
    }

    /// <summary>
    /// 必须预定义状态值为0 : 同时支持反射赋值(0)
    /// </summary>
    public enum ProcessState
    {
        /// <summary>
        /// 程序没运行
        /// </summary>
        NoRun,

        /// <summary>
        /// 其他用户正在运行
        /// </summary>
        OtherUserRun,

        /// <summary>
        /// 本地机器有运行
        /// </summary>
        LocalRun,
    }
}
