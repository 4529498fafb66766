/*
 * Declares the base model shared by ask and progress models: identity, caption, raw and formatted
 * text, sync object, disposal state, and a Closed event.
 */
using System;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// <see cref="IMsgReportModel"/>Provide messageinformantion.
    /// </summary>
    public interface IMsgReportModel
    {
        event EventHandler Closed; 
        object SyncObj { get; }
        int Identity { get; }
        string Caption { get; }
        string Msg { get; }
        string FmtMsg { get; }
        bool IsDisposed { get; }
        string ExceptionEndTipMsg { get; }
    }
}
