/*
 * Four replacement choices, which UpgradeForm's ReplaceType maps its radio buttons onto.
 */
namespace TemplateUpgrade
{
    /// <summary>
    /// 模板替换方式：全部替换、全部不替换、只替换未被修改的、只替换选中的
    /// </summary>
    public enum ReplaceType
    {
        All,
        AllNot,
        NotChanged,
        Single
    }
}
