/*
 * Base class for workers whose progress is shown against a fixed time span rather than a count of
 * items. It keeps the invoker control, the title and the total time. Its BeginProgress and
 * EndProgress run the progress controller calls on the invoker's thread, posting them with
 * BeginInvoke when called from another thread and running them directly otherwise.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    internal abstract class TimeProgressBackgroundWorker : MRBackgroundWorker
    {
        private Control invoker;
        private string title;
        public int showProgressTimeOut = 3000;//超时后才显示进度条
        /// <summary>
        /// Used as the progress span in BeginWorkEventArgs; the constructor replaces the 15000
        /// default.
        /// </summary>
        private int time = 15000;

        public TimeProgressBackgroundWorker(Control srcInvoker, string srcTitle, int srcTime, int srcShowProgressTimeOut)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            invoker = srcInvoker;
            title = srcTitle;
            time = srcTime;
            showProgressTimeOut = srcShowProgressTimeOut;
        }

        internal void BeginProgress()
        {
            Action act = delegate
            {
                // Prepare and begin run in one delegate, so the bar is always prepared immediately
                // before it begins.
                ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
                ProgressShowController.BeginProgress(invoker, this, new BeginWorkEventArgs(title, time, true));
            };

            if (invoker.InvokeRequired)
            {
                invoker.BeginInvoke(act);
            }
            else
            {
                act.Invoke();
            }
        }

        protected void EndProgress()
        {
            Action act = delegate
            {
                ProgressShowController.EndProgress(this, new WorkEndEventArgs(string.Empty, false));
            };

            if (invoker.InvokeRequired)
            {
                invoker.BeginInvoke(act);
            }
            else
            {
                act.Invoke();
            }
        }
    }
}
