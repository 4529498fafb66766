/*
 * Kinds of group data update that can be reported, from content updates to edit-state changes.
 */
namespace LabXpertDmuClient
{
    public enum GroupDataUpdatedType
    {
        None,
        UpdateGroupContent,     // 更新质控品内容
        SaveGroupContent,       // 保存手工质控品
        DeleteGroup,            // 删除质控品
        EnterEditState,         // 进入手工质控品编辑状态
        ExitEditState,          // 退出手工质控品编辑状态
    }
}
