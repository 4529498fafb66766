/*
 * Two one-character marker strings that differ only in letter case.
 */
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数编辑标识字符
    /// </summary>
    public static class ParamEditFlag
    {
        public const string EditChar = "E";

        public const string EditedChar = "e";
    }
}
