/*
 * Shows one shared modal progress dialog after a delay and closes it on request; both methods post
 * their work to ctl's thread with BeginInvoke. needClose is set before posting, so a close
 * requested during the delay wins: with timeout 2000 and CloseProgress called after 500 ms, the
 * waiting delegate returns and the dialog never opens.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;

namespace LabXpertManage
{
    public partial class ProgressForm : MRFormFoundation
    {
        private static ProgressForm instanse = null;
        public ProgressForm()
        {
            InitializeComponent();
        }
        static bool needClose = false;
        public static void ShowProgress(string title,Control ctl,int timeout=2000)
        {
            needClose = false;

            ctl.BeginInvoke(new MethodInvoker(() =>
            {
                if (instanse == null)
                {
                    instanse = new ProgressForm();
                }
                if (timeout > 0)
                {
                    var startTicks = Environment.TickCount;
                    var nowTicks = Environment.TickCount;

                    // The wait runs inside the posted delegate on ctl's thread, checking needClose
                    // every millisecond. A timeout of 0 or less shows the dialog at once.
                    while (Math.Abs(nowTicks - startTicks) < timeout)
                    {
                        if (needClose) return;

                        System.Threading.Thread.Sleep(1);
                        nowTicks = Environment.TickCount;
                    }
                }
                if (!needClose&&instanse!=null)
                {
                    instanse.Text = title;
                    instanse.ShowDialog();
                }
            }));
        }

        public static void CloseProgress(Control ctl)
        {
            needClose = true;

           
            ctl.BeginInvoke(new MethodInvoker(() =>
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
