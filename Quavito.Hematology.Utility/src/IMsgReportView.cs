/*
 * Declares the display side for message models: an ISynchronizeInvoke for marshalling calls, an
 * Ask returning the chosen answer, a tip display, and three ways to show progress.
 */
using System.ComponentModel;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// show msgbox , progressbox etc.
    /// </summary>
    public interface IMsgReportView
    {
        ISynchronizeInvoke UInvoker { get; }
        AskResult Ask(IMsgAskModel mode);
        void ShowTip(IMsgReportModel model);
        void ShowNoBlockModel(IMsgProgressModel model);
        void ShowDialogModel(IMsgProgressModel model);
        void ShowUserCustomModel(IMsgProgressModel model);
    }
}
