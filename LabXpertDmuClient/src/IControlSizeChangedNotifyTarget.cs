/*
 * Implemented by objects that must be told when a given control is resized.
 */
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public interface IControlSizeChangedNotifyTarget
    {
        void NotifyControlSizeChanged(Control source);
    }
}
