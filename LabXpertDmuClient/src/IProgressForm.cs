/*
 * Progress form contract: work text and tips, auto-stepping, start tick, range and step size,
 * current value, and a Canceled event.
 */
using System;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public interface IProgressForm
    {
        string WorkText { get; set; }
        string WorkTips { get; set; }
        bool IsAutoStep { get; set; }
        int StartTick { get; set; }
        int Maximum { get; set; }
        int Minimum { get; set; }
        int PerStep { get; set; }
        int CurrentValue{ get; set; }
        event EventHandler Canceled;
    }
}
