/*
 * Combinable change flags for a group. GroupSampleSet (22) and GroupRackOrder (50) each span
 * several bits.
 */
using System;

namespace LabXpertDmuClient
{
    [Flags]
    public enum GroupContentChangeType
    {
        None = 0,
        GroupName = 1,
        TargetValueType = 1 << 1,   // 质控品均值设置方式
        GroupIvdSetInfo = 1 << 2,   // 特定质控品质控品信息
        GroupParamRange = 1 << 3,   // 分组设置
        GroupSampleSet = 22, // 常规设置
        GroupRackOrder = 50,
    }
}
