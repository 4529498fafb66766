/*
 * Builds a history record from a time and the invalid sample ID modification info.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IOperateHistoryFactory
    {
        IOperateHistory Create(DateTime time, ModifyInvalidSampleIDHistoryInfo info);
    }
}
