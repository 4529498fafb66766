/*
 * Base for background workers that show a progress display tied to a control. Subclasses supply
 * Count as the total number of steps and call Report and EndProgress during their work;
 * BeginProgress prepares the display and starts it with that total and the stored title. Each of
 * the three calls wraps one ProgressShowController call in a delegate and runs it on the invoker's
 * thread. From another thread it is queued with BeginInvoke and returns at once; on the UI thread
 * it runs directly.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;

using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    internal abstract class ProgressBackgroundWorker : MRBackgroundWorker
    {
        public const int ShowProgressTimeOut = 3000;
        private Control invoker;
               
        private string title;
        /// <summary>
        /// Read by BeginProgress as the number of steps the display expects.
        /// </summary>
        protected abstract int Count
        {
            get;
        }

        /// <summary>
        /// Only the invoker is checked; the title may be null.
        /// </summary>
        public ProgressBackgroundWorker(Control srcInvoker, string srcTitle)
        {
            if (srcInvoker == null)
            {
                throw new ArgumentNullException("srcInvoker");
            }

            this.invoker = srcInvoker;
            this.title = srcTitle;
        }

        internal void BeginProgress()
        {
            Action invokers = delegate()
                {
                    // Prepare and Begin sit in one delegate, so they always run together and in
                    // that order on the UI thread.
                    ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
                    ProgressShowController.BeginProgress(invoker, this, new BeginWorkEventArgs(title, Count,false ,null));
                };

            if (invoker.InvokeRequired)
            {
                invoker.BeginInvoke(invokers);
                
            }
            else
            {
                invokers();
            }
        }

        protected void Report(int progress)
        {
            // The progress value is captured when Report is called, so a queued update shows the
            // value from that moment.
            Action invokers = delegate()
            {
                ProgressShowController.ReportProgress(this, new WorkReportEventArgs(progress, ""));
            }; 
            if (invoker.InvokeRequired)
            {
                invoker.BeginInvoke(invokers);
                
            }
            else
            {
                invokers();
            }
        }

        protected void EndProgress()
        {
            Action invokers = delegate()
            {
                // Ends the display with an empty message and false.
                ProgressShowController.EndProgress(this, new WorkEndEventArgs(string.Empty, false));
            }; 
            if (invoker.InvokeRequired)
            {
                invoker.BeginInvoke(invokers);
                
            }
            else
            {
                invokers();
            }
        }
    }
}
