/*
 * A single shared modal progress dialog that appears only if the work it covers outlasts a delay.
 * ShowProgress queues the display on a control's UI thread; CloseProgress raises a flag and then
 * closes and forgets the instance on that thread. The static needClose flag links the two, so a
 * close that arrives during the delay stops the dialog from ever appearing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.PublicControls;
using System.Threading;
namespace LabXpertDmuClient
{
    public partial class CmuCloseProgressDialog : CoverFormFoundation
    {
        /// <summary>
        /// One instance shared by all callers; CloseProgress sets it back to null so the next
        /// ShowProgress builds a fresh dialog.
        /// </summary>
        static CmuCloseProgressDialog instanse;
        static bool needClose = false;
        public CmuCloseProgressDialog()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackImage = Resources.CloseProgressBkg;
            this.TitleFont = LabXpertThemeManager.GetLanguageFont(22, FontStyle.Regular, GraphicsUnit.Pixel);
            this.TitleForeColor = LabXpertColorTable.Instance.OperatorForeColorLight;
            this.TitleHeight = 55;
        }
        public static void ShowProgress(IWin32Window owner, string title, Control ctl, int timeout = 2000)
        {
            // Cleared before queuing so a flag left from an earlier close does not cancel this
            // showing.
            needClose = false;
            ctl.BeginInvoke(new MethodInvoker(() =>
            {
                if (instanse == null)
                {
                    instanse = new CmuCloseProgressDialog();
                }
                // The wait runs inside the queued delegate, on ctl's thread, polling every
                // millisecond. Example: timeout 2000 and a close after 500 ms returns early, so
                // the dialog never opens; a timeout of zero or less shows it at once.
                if (timeout > 0)
                {
                    int bt = System.Environment.TickCount;
                    int nt = System.Environment.TickCount;
                    // Abs of the tick difference keeps the elapsed-time test positive if TickCount
                    // wraps between samples.
                    while (System.Math.Abs(nt - bt) < timeout)
                    {
                        if (needClose)
                        {
                            return;
                        }
                        Thread.Sleep(1);
                        nt = System.Environment.TickCount;
                    }
                }
                if (!needClose)
                {
                    if (instanse != null)
                    {
                        instanse.Text = title;
                        // ShowDialog blocks this delegate until CloseProgress closes the form.
                        instanse.ShowDialog(owner);
                    }
                }
            }));

        }

        public static void CloseProgress(Control ctl)
        {
            needClose = true;
            // Invoke runs synchronously, so the caller returns only once the close has happened on
            // the UI thread.
            ctl.Invoke(new MethodInvoker(() =>
            {
                if (instanse != null)
                {
                    instanse.Close();
                    instanse = null;
                }
            }));
        }
    }
}
