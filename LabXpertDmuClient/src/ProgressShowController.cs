/*
 * Tracks progress dialogs for each sender through three states, preparing, working and pausing.
 * Each state is a dictionary keyed by the sender object, so a sender has at most one form per
 * state. The expected order is PrepareProgress, then BeginProgress, which moves the form to
 * working and shows it modally, then any ReportProgress, PauseProgress and ResumeProgress calls,
 * and finally EndProgress, which closes the form so BeginProgress can dispose it. RegisteAutoStep
 * and UnregisteAutoStep let a caller-owned form join or leave the working set without that dialog.
 * A shared one-second timer advances every auto-step form in working by elapsed milliseconds, and
 * it is stopped once none is left to advance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    public static class ProgressShowController
    {
        /// <summary>
        /// Forms created by PrepareProgress and not yet shown; BeginProgress and EndProgress take
        /// them out again.
        /// </summary>
        private static Dictionary<object, IProgressForm> preparing = new Dictionary<object, IProgressForm>();
        /// <summary>
        /// Forms that the timer and ReportProgress update. Entries are added with Add, so a sender
        /// already present here makes BeginProgress, ResumeProgress and RegisteAutoStep throw.
        /// </summary>
        private static Dictionary<object, IProgressForm> working = new Dictionary<object, IProgressForm>();
        /// <summary>
        /// Forms taken out of working by PauseProgress; the timer skips them until ResumeProgress
        /// puts them back.
        /// </summary>
        private static Dictionary<object, IProgressForm> pausing = new Dictionary<object, IProgressForm>();

        /// <summary>
        /// Shared by all forms. Its Tick handler is attached only in StartTimer and detached only
        /// in StopTimer, and StartTimer runs only while the timer is disabled, so the handler is
        /// never attached twice.
        /// </summary>
        private static Timer clock = new Timer();

        /// <summary>
        /// Used by BeginProgress when the caller passes a null owner.
        /// </summary>
        public static IWin32Window DefaultOwner { get; set; }

        public static void PrepareProgress(object sender, PrepareWorkEventArgs args)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");
            if (args == null)
                throw new ArgumentNullException("args");

            // Only the Default style is handled; other styles are ignored here and in
            // BeginProgress.
            if (CustormType.Default != args.Style)
                return;
            // A second prepare for a sender that already has a waiting form keeps the first form.
            if (preparing.ContainsKey(sender))
                return;//only one preparing status

            preparing[sender] = new CommonProgressForm();


        }


        public static void BeginProgress(IWin32Window owner, object sender, BeginWorkEventArgs args)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");
            if (args == null)
                throw new ArgumentNullException("args");

            if (CustormType.Default != args.Style)
                return;

            IProgressForm frm = null;
            // Without an earlier PrepareProgress for this sender, nothing is shown.
            if (!preparing.TryGetValue(sender, out frm))
                return;

            CommonProgressForm progress = frm as CommonProgressForm;
            try
            {
                // Moving the form out of preparing before it is shown means that an EndProgress
                // arriving while the dialog is open finds it in working and closes it.
                preparing.Remove(sender);

                progress.AsCustomForm = false;
                InitProgressValue(progress, args);

                // The timer must start before ShowDialog, because ShowDialog blocks until the form
                // closes.
                if (progress.IsAutoStep && !clock.Enabled)
                    StartTimer();//start clock timer

                working.Add(sender, progress);

                progress.Canceled += args.CancelAction;

                // ShowDialog runs a modal loop and returns only after the form closes, normally
                // through EndProgress; the finally block then disposes it.
                progress.ShowDialog(owner != null ? owner : DefaultOwner);
            }
            finally
            {
                progress.Dispose();
            }
        }

        public static void ReportProgress(object sender, WorkReportEventArgs args)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");
            if (args == null)
                throw new ArgumentNullException("args");

            IProgressForm frm = null;
            if (!working.TryGetValue(sender, out frm))
                return;

            CommonProgressForm progress = frm as CommonProgressForm;
            // Custom forms, and any form that is not a CommonProgressForm, are left for their
            // owner to update.
            if ((progress == null) || progress.AsCustomForm)
                return;

            // Values outside Minimum..Maximum are dropped by SetCurrentValue; with a range of
            // 0..3000, a report of 3500 changes nothing.
            SetCurrentValue(frm, args.Current);
            SetCurrentTips(frm, args.ProgressTip);
        }

        public static void PauseProgress(object sender, EventArgs args)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");

            IProgressForm frm = null;
            // Holds at most one entry, the sender's working form, so the loop below runs zero or
            // one times.
            Dictionary<object, IProgressForm> tmp = new Dictionary<object, IProgressForm>();

            if (!working.TryGetValue(sender, out frm))
            {
                TraceLogger.RecordInfo("PauseProgress not get sender:{0}", sender.ToString());
            }
            else
            {
                tmp.Add(sender, frm);
            }

            foreach( KeyValuePair<object,IProgressForm> kv in tmp )
            {
                working.Remove(kv.Key);
                // If the sender is already paused, the working entry is still removed but the
                // earlier paused form is kept.
                if (!pausing.ContainsKey(kv.Key))
                {
                    pausing.Add(kv.Key, kv.Value);
                    TryStopTimer();
                }
            }

        }

        public static void ResumeProgress(object sender, EventArgs args)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");

            IProgressForm frm = null;
            Dictionary<object, IProgressForm> tmp = new Dictionary<object, IProgressForm>();
            if (!pausing.TryGetValue(sender, out frm))
            {
                TraceLogger.RecordInfo("ResumeProgress not get sender:{0}", sender.ToString());
            }
            else
            {
                tmp.Add(sender, frm);
            }

            foreach( KeyValuePair<object,IProgressForm>kv in tmp )
            {
                pausing.Remove(kv.Key);
                frm = kv.Value;
                // StartTick is moved back so that elapsed time continues from the paused value. If
                // the form was paused at 1200, the next tick computes 1200 plus the milliseconds
                // since resume instead of restarting from zero.
                frm.StartTick = Environment.TickCount - frm.CurrentValue;
                working.Add(kv.Key, frm);

                if (frm.IsAutoStep && !clock.Enabled)
                    StartTimer();//start clock timer
            }
        }

        public static void EndProgress(object sender, WorkEndEventArgs args)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");
            if (args == null)
                throw new ArgumentNullException("args");

            IProgressForm frm = null;
            CommonProgressForm progress = null;
            // A form still in preparing was never shown, so it is disposed directly.
            if (preparing.TryGetValue(sender, out frm))//used in prepare
            {
                preparing.Remove(sender);
                progress = frm as CommonProgressForm;
                if (progress != null)
                    progress.Dispose();

                TraceLogger.RecordInfo("EndProgress: remove :{0} from preparing", sender.ToString());
            }
            else if (pausing.TryGetValue(sender, out frm))//used in pausing
            {
                progress = frm as CommonProgressForm;
                // A paused custom form stays in pausing.
                if ((progress != null) && !progress.AsCustomForm)
                {
                    pausing.Remove(sender);
                    progress.Dispose();
                }
                TraceLogger.RecordInfo("EndProgress: remove :{0} from pausing", sender.ToString());
            }
            else
            {
                if (!working.TryGetValue(sender, out frm))
                {
                    TraceLogger.RecordInfo("EndProgress not get sender:{0}", sender.ToString());
                    return;
                }

                progress = frm as CommonProgressForm;
                if (progress == null)
                    return;

                working.Remove(sender);
                // The bar is filled to Maximum before closing. Close ends the ShowDialog in
                // BeginProgress, whose finally block disposes the form. Custom forms are filled
                // but left open.
                progress.CurrentValue = progress.Maximum;
                if (!progress.AsCustomForm)
                    progress.Close();

                TryStopTimer();
            }
        }


        /// <summary>
        /// Adds a caller-owned form straight to working, skipping preparing and the modal dialog;
        /// showing and disposing it stay with the caller.
        /// </summary>
        public static void RegisteAutoStep(object sender, IProgressForm frm)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");
            if (frm == null)
                throw new ArgumentNullException("frm");

            working.Add(sender, frm);

            if (frm.IsAutoStep && !clock.Enabled)
                StartTimer();//start clock timer
        }

        /// <summary>
        /// Initialises the form from args the same way BeginProgress does, then registers it.
        /// </summary>
        public static void RegisteAutoStep(object sender, IProgressForm frm, BeginWorkEventArgs args)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");
            if (frm == null)
                throw new ArgumentNullException("frm");

            InitProgressValue(frm, args);
            RegisteAutoStep(sender, frm);
        }

        /// <summary>
        /// Acts only if frm is the same instance registered for sender, checking pausing first and
        /// then working. The form is filled to Maximum but not closed.
        /// </summary>
        public static void UnregisteAutoStep(object sender, IProgressForm frm)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");
            if (frm == null)
                throw new ArgumentNullException("frm");

            IProgressForm tmp = null;

            if (pausing.TryGetValue(sender, out tmp) && (tmp == frm))
            {
                pausing.Remove(sender);
                tmp.CurrentValue = tmp.Maximum;
                TryStopTimer();
            }
            else if (!working.TryGetValue(sender, out tmp) || (tmp != frm))
            {
                TraceLogger.RecordInfo("UnregisteAutoStep: not get frm, send is {0}, frm is {1}", sender.ToString(),
                    frm.ToString());
            }
            else
            {
                working.Remove(sender);
                frm.CurrentValue = frm.Maximum;
                TryStopTimer();
            }
        }

        private static void InitProgressValue(IProgressForm form, BeginWorkEventArgs args)
        {
            form.WorkText = args.Caption;

                // A positive ExpectedEnd above Current gives the range Current..ExpectedEnd;
                // otherwise a fixed 0..1000 bar already at 900 is used. From the args constructor,
                // range 3000 gives 0..3000, while range 0 gives the fixed bar.
                if ((args.ExpectedEnd > 0) && (args.ExpectedEnd > args.Current))
                {
                    form.Maximum = args.ExpectedEnd;
                    form.Minimum = args.Current;
                    form.CurrentValue = args.Current;
                }
                else
                {
                    form.Maximum = 1000;
                    form.Minimum = 0;
                    form.CurrentValue = 900;
                }

            form.PerStep = args.Step;
            form.IsAutoStep = args.IsAuto;
            // This is the reference point for auto-step: OnClockTick sets CurrentValue to the
            // milliseconds elapsed since this tick count.
            form.StartTick = Environment.TickCount;
        }

        private static void SetCurrentValue(IProgressForm form, int curValue)
        {
            if (form == null)
                return;

            // Out-of-range values are ignored, not clamped.
            if ((curValue < form.Minimum) || (curValue > form.Maximum))
                return;

            form.CurrentValue = curValue;
        }

        private static void SetCurrentTips(IProgressForm form, string tips)
        {
            if (form == null)
                return;

            // Null or empty tips keep the previous text, and WorkReportEventArgs defaults its tip
            // to empty.
            if (!string.IsNullOrEmpty(tips))
                form.WorkTips = tips;
        }

        private static void StartTimer()
        {
            clock.Interval = 1000;
            clock.Tick += new EventHandler(OnClockTick);
            clock.Enabled = true;
        }

        private static void StopTimer()
        {
            clock.Tick -= new EventHandler(OnClockTick);
            clock.Enabled = false;
        }

        /// <summary>
        /// Stops the timer when no form in working is auto-step; paused forms do not count.
        /// </summary>
        private static void TryStopTimer()
        {
            bool isauto = false;
            foreach( IProgressForm frm in working.Values )
            {
                if (frm.IsAutoStep)
                {
                    isauto = true;
                    break;
                }
            }
            if (!isauto)
                StopTimer();
        }

        private static void OnClockTick(object sender, EventArgs e)
        {
            bool isauto = false;
            int averageTime = 0;
            int curTick;
            foreach (IProgressForm frm in working.Values)
            {
                if (frm.IsAutoStep)
                {
                    // Elapsed milliseconds become the value, so Maximum acts as an expected
                    // duration in milliseconds: with a range of 0..3000, the bar shows about 1000
                    // on the first tick and 2000 on the next.
                    curTick = Environment.TickCount - frm.StartTick;
                    if (curTick < frm.Maximum)
                    {
                        isauto = true;
                        SetCurrentValue(frm, curTick);
                    }
                    else
                    {
                        // Once elapsed time reaches Maximum, the bar is held at Maximum minus 100
                        // (2900 for 3000), or at its current value if that is higher, so it does
                        // not show completion before EndProgress.
                        averageTime = frm.Maximum - 100;
                        frm.CurrentValue = ((averageTime <= frm.CurrentValue) ? frm.CurrentValue : averageTime);
                    }
                }
            }

            // The timer stops when no auto-step form is still below its Maximum, even if overrun
            // forms remain in working.
            if (!isauto)
                StopTimer();
        }
    }

}
