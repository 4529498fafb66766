/*
 * Stores operation histories and raises an event when one is added. Histories can be queried by
 * identifier or by work day, and out-of-date ones can be removed.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IOperateHistoryRepository
    {
        event EventHandler<OperateHistoryEventArgs> OperateHistoryAdded;

        bool Add(IOperateHistory history);

        IOperateHistory Query(string identifier);

        ARContainer<IOperateHistory> Query(WorkDay workDay);

        bool RemoveOutOfDateHistories(WorkDay workDay);
    }
}
