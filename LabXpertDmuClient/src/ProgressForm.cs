/*
 * Shows one shared modal progress window after a delay, so that short operations finish without it
 * appearing. A static flag and the static instance coordinate ShowProgress and CloseProgress
 * through callbacks posted to the UI thread.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.CustomControls;
using System.Threading;

namespace LabXpertDmuClient
{
    public partial class ProgressForm : MRFormFoundation
    {
        private static ProgressForm instanse;
        static bool needClose;

        public ProgressForm() 
        {
            InitializeComponent();
        }
        /// <summary>
        /// Shows the progress form. 2000ms delay will be used.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="ctl">The CTL.</param>
        public static void ShowProgress(string title, Control ctl, int timeout = 2000)
        {
            // Cleared before posting so that a CloseProgress call made during the delay cancels
            // the pending show.
            needClose = false;
            ctl.BeginInvoke(new MethodInvoker(()=> {

                if (instanse == null)
                {
                    instanse = new ProgressForm();
                }

                if (timeout > 0)
                {
                    // This wait runs on the UI thread, so a posted close cannot run until it ends;
                    // the flag set directly by CloseProgress ends it early. A timeout of 0 or less
                    // shows the form at once.
                    for (int beginTime = Environment.TickCount, now = Environment.TickCount; Math.Abs(now - beginTime) < timeout; now = Environment.TickCount)
                    { 
                        if(needClose)
                            return;                        
                        Thread.Sleep(1);
                    }
                }

                if (!needClose && instanse != null)
                {
                    instanse.Text = title;
                    // ShowDialog blocks this callback until the form closes; CloseProgress's
                    // posted Close runs inside the dialog's message loop.
                    instanse.ShowDialog();
                }
            }));
        }

        /// <summary>
        /// Closes the progress.
        /// </summary>
        /// <param name="ctl">The CTL.</param>
        public static void CloseProgress(Control ctl)
        {
            needClose = true;
            ctl.BeginInvoke(new MethodInvoker(() => {

                if (instanse != null)
                {
                    instanse.Close();
                    // Cleared so the next ShowProgress builds a new form.
                    instanse = null;
                }
            }));
        }
    }
}
