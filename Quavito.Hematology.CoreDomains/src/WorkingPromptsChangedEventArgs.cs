/*
 * Event data pairing the previous and the replacing prompts of the working day; both are set once
 * by the constructor and are read-only afterwards.
 */
using System;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// The current work day's prompts were replaced.
    /// </summary>
    public class WorkingPromptsChangedEventArgs : EventArgs
    {
        public WorkingPromptsChangedEventArgs(IWorkDayPrompts oldPrompts, IWorkDayPrompts newPrompts)
        {
            this.OldPrompts = oldPrompts;
            this.NewPrompts = newPrompts;
        }

        public IWorkDayPrompts OldPrompts { get; private set; }

        public IWorkDayPrompts NewPrompts { get; private set; }
    }
}
