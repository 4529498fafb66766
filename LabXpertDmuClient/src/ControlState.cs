/*
 * Visual states a control can be drawn in, with fixed values from 0 to 5.
 */
using System.Diagnostics.CodeAnalysis;

namespace LabXpertDmuClient
{
    public enum ControlState
    {
        Available = 0,
        Float = 1,
        Focus = 2,
        Invalid = 3,
        Press = 4,
        Checked = 5,
    }
}
