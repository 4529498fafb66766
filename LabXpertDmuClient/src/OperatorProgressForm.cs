using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Shows and closes the common progress dialog for work running on a background thread. Both
    /// calls are posted to the invoker's UI thread in order, so the dialog is open before it is
    /// closed; the owner is the key of the progress.
    /// </summary>
    public static class OperatorProgressForm
    {
        public static void ShowProgress(IWin32Window owner, string title, Control invoker, int range)
        {
            invoker.BeginInvoke(new MethodInvoker(() =>
            {
                ProgressShowController.PrepareProgress(owner, new PrepareWorkEventArgs(CustormType.Default));
                ProgressShowController.BeginProgress(owner, owner, new BeginWorkEventArgs(title, range, true));
            }));
        }

        public static void CloseProgress(Control owner)
        {
            owner.BeginInvoke(new MethodInvoker(() =>
            {
                ProgressShowController.EndProgress(owner, new WorkEndEventArgs(string.Empty, false));
            }));
        }
    }
}
