/*
 * Declares storage for consistency groups with add, query, query-all, update and delete, plus
 * three events carrying ConsistencyGroupEventArgs.
 */
using Quavito.Hematology.CommonTypes;
using System;

namespace Quavito.Hematology.CoreDomains
{
    public interface IConsistencyGroupRepository
    {
        event EventHandler<ConsistencyGroupEventArgs> GroupAdded;

        event EventHandler<ConsistencyGroupEventArgs> GroupDeleted;

        event EventHandler<ConsistencyGroupEventArgs> GroupUpdated;

        bool Add(IConsistencyGroup group);

        IConsistencyGroup Query(object id);

        ARContainer<IConsistencyGroup> QueryAll();

        /// <summary>
        /// When omitted, operateType defaults to ConsistencyOperateType.Default.
        /// </summary>
        bool Update(IConsistencyGroup group, ConsistencyOperateType operateType = ConsistencyOperateType.Default);

        bool Delete(IConsistencyGroup group);
    }
}
