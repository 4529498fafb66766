/*
 * Event argument types for the progress lifecycle in ProgressShowController. PrepareWorkEventArgs
 * selects a style, BeginWorkEventArgs sets caption, range and auto-step mode, WorkReportEventArgs
 * carries a new value and tip, and WorkEndEventArgs ends the work. All properties are fixed at
 * construction except BeginWorkEventArgs.Style.
 */
using System;
using System.Globalization;

namespace LabXpertDmuClient
{
    public class PrepareWorkEventArgs : EventArgs
    {
        public PrepareWorkEventArgs(CustormType srcStyle)
        {
            Style = srcStyle;
        }

        public CustormType Style { get; private set; }
    }

    public class BeginWorkEventArgs : EventArgs
    {
        /// <summary>
        /// Current always starts at 0, and Step is 1000 for manual work and 0 for auto work. A
        /// negative range forces auto mode with ExpectedEnd of three steps: isauto false with range
        /// -1 gives Step 1000, ExpectedEnd 3000 and IsAuto true, while isauto true with range -1
        /// gives ExpectedEnd 0, which InitProgressValue replaces with its fixed 0..1000 bar.
        /// </summary>
        public BeginWorkEventArgs(string caption, int range, bool isauto, EventHandler cancelAction = null)
        {
            CancelAction = cancelAction;
            Caption = caption;
            Current = 0;
            Step = isauto ? 0 : 1000;
            ExpectedEnd = range;
            IsAuto = isauto;

            if (range < Current)
            {
                ExpectedEnd = 3 * Step;
                IsAuto = true;
            }
        }

        public string Caption { get; private set; }
        public int Current { get; private set; }
        public int ExpectedEnd { get; private set; }
        public int Step { get; private set; }
        public bool IsAuto { get; private set; }
        public EventHandler CancelAction { get; private set; }

        /// <summary>
        /// Not set by the constructor. PrepareProgress and BeginProgress ignore the args unless it
        /// is CustormType.Default.
        /// </summary>
        public CustormType Style { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "BeginWorkEventArgs(Caption={0}, Current={1}, ExpectedEnd={2}, Step={3}, IsAuto={4})",
                Caption, Current, ExpectedEnd, Step, IsAuto);
        }
    }

    public class WorkReportEventArgs : EventArgs
    {
        /// <summary>
        /// Current takes effect only if it lies within the form's Minimum..Maximum, and the default
        /// empty tip leaves the shown tip unchanged.
        /// </summary>
        public WorkReportEventArgs(int current, string tips = "")
        {
            Current = current;
            ProgressTip = tips;
        }

        public int Current { get; private set; }
        public string ProgressTip { get; private set; }
    }

    public class WorkEndEventArgs : EventArgs
    {
        public WorkEndEventArgs(string caption, bool isPrepareFail)
        {
            Caption = caption;
            IsPrepareFail = isPrepareFail;
        }

        public string Caption { get; private set; }
        public bool IsPrepareFail { get; private set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "WorkEndEventArgs(Caption={0}, IsPrepareFail={1})",
                Caption, IsPrepareFail);
        }
    }
}
