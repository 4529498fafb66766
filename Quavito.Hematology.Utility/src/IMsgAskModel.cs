/*
 * Extends the report model with allowed answers, a default choice, a timeout and its change event.
 */
using System;
using System.Collections.ObjectModel;

namespace Quavito.Hematology.Utility
{
    public interface IMsgAskModel : IMsgReportModel
    {
        event EventHandler TimeOutChanged;
        ReadOnlyCollection<AskResult> Optionals { get; }
        AskDefaut DefaultOption { get; }
        int TimeOut { get; }
    }
}
