/*
 * Extends the report model with progress state: style, minimum, maximum and current values, a
 * range-validity flag and cancellation flags, plus ChangeValue overloads, optionally with new
 * text, and a ValueChanged event.
 */
using System;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// <see cref="IMsgProgressModel"/> Provide progress informantion.
    /// </summary>
    public interface IMsgProgressModel : IMsgReportModel
    {
        event EventHandler ValueChanged;
       
        ProgressType Style { get; }
        bool IsRangeValid { get; }
        int MaxValue { get; }
        int MinValue { get; }
        int CurValue { get; } 
        bool UserCanCancel { get; }
        bool IsUserCanceling { get; }
        void ChangeValue(int curValue);
        void ChangeValue(int curValue, string content);
    } 
}
