/*
 * Event data for a replacement of the working operation histories, holding the previous and the
 * replacing set; both are fixed by the constructor and handlers can only read them.
 */
using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// The current work day's operation histories were replaced.
    /// </summary>
    public class WorkingOperateHistoriesChangedEventArgs : EventArgs
    {
        public WorkingOperateHistoriesChangedEventArgs(IWorkDayOperateHistories oldHistories, IWorkDayOperateHistories newHistories)
        {
            this.OldHistories = oldHistories;
            this.NewHistories = newHistories;
        }

        public IWorkDayOperateHistories OldHistories { get; private set; }

        public IWorkDayOperateHistories NewHistories { get; private set; }
    }
}
