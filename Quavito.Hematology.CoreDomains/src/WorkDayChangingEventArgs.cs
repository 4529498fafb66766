/*
 * Event data whose old and new days are fixed when it is built, while the three new-day members
 * stay null until a handler assigns them, so whoever raises the event reads them back afterwards.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Raised before the work day switches; handlers supply the new day's prompts, operation
    /// histories and work-day history.
    /// </summary>
    public class WorkDayChangingEventArgs : EventArgs
    {
        public WorkDayChangingEventArgs(WorkDay oldWorkDay, WorkDay newWorkDay)
        {
            this.OldWorkDay = oldWorkDay;
            this.NewWorkDay = newWorkDay;
        }

        public WorkDay OldWorkDay { get; private set; }

        public WorkDay NewWorkDay { get; private set; }

        public IWorkDayPrompts NewPrompts { get; set; }

        public IWorkDayOperateHistories NewOperateHistories { get; set; }

        public IWorkDayHistory NewWorkDayHistory { get; set; }

        public override string ToString()
        {
            // Uses the current culture for formatting; members still unset print as empty text,
            // because string.Format writes null arguments that way.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "WorkDayChangingEventArgs(OldWorkDay={0}, NewWorkDay={1}, NewPrompts={2}, NewOperateHistories={3}, NewWorkDayHistory={4})",
                OldWorkDay, NewWorkDay, NewPrompts, NewOperateHistories, NewWorkDayHistory);
        }
    }
}
