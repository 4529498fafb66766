using System;

namespace Quavito.Hematology.Authorization
{
    /// <summary>
    /// 用户角色的识别定义。
    /// </summary>
    /// <remarks>在扩充识别时必须记得加在末尾。数字越大，权限越高。该枚举用于权限识别，
    /// 嵌入到用户访问密码的加密字符串当中。它也用于识别，因此有可能不是顺序数值。</remarks>
    [CLSCompliant(true)]
    public enum UserRole
    {
        /// <summary>
        /// 普通操作员。
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 管理员。
        /// </summary>
        Admin = 1,
        /// <summary>
        /// 维修人员。
        /// </summary>
        Service = 2,
        /// <summary>
        /// 产品部门的人员。
        /// </summary>
        Product = 3,
        /// <summary>
        /// 开发部门的人员。
        /// </summary>
        /// <remarks>优盘授权的人员可以扮演开发人员。推荐用法。</remarks>
        Develop = 4,
    }
    /// <summary>
    /// 权限验证领域。
    /// </summary>
    /// <remarks>只有在利用枚举的按位相加的情况下，一定要在.NET中使用UInt32类型进行处理。而Java则使用Byte
    /// 类型。因为在.NET上int 32 为有符合的，而byte是没符号的。不加权限对应的是Dmu领域。</remarks>
    [Flags]
    public enum Domain
    {
        /// <summary>
        /// 单机领域，可用于无数据采集终端的机器
        /// </summary>
        Dmu = 0x1,
        /// <summary>
        /// 网络领域，可用于有数据采集终端的机器。
        /// </summary>
        Host = 0x2,
    }
    /// <summary>
    /// 条件样式。
    /// </summary>
    [Flags]
    public enum ConditionStyle
    {
        /// <summary>
        /// 无条件。
        /// </summary>
        None = 0,
        /// <summary>
        /// 仅审核。
        /// </summary>
        OnlyAduit = 1,
        /// <summary>
        /// 不审核。
        /// </summary>
        NotAduit = 2,
    }
    /// <summary>
    /// 操作结果枚举。
    /// </summary>
    public enum AclErrorType
    {
        /// <summary>
        /// 操作成功。
        /// </summary>
        Success,
        /// <summary>
        /// 无此ID。
        /// </summary>
        InvalidUserId,
        /// <summary>
        /// 密码输入错误
        /// </summary>
        InvalidPassWord,
        /// <summary>
        /// 权限不够，没有操作权限。
        /// </summary>
        Unauthorized,
        /// <summary>
        /// 用户取消登录，回到退出状态。
        /// </summary>
        CancelLogOff,
        /// <summary>
        /// 直接退出软件。
        /// </summary>
        ExitLogOn,
    }
}
