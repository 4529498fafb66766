/*
 * Provides a singleton that walks a control's whole child tree depth-first. It tells each
 * descendant that implements IControlSizeChangedNotifyTarget that the source control changed size.
 * The walk recurses through the Controls collection of every node and applies the predicate and
 * action to a node before its children. The source itself is excluded by the predicate, so it is
 * never notified about itself.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.Utility;


namespace LabXpertDmuClient
{
    public class ControlMethodRouter
    {
        private static ControlMethodRouter instance = new ControlMethodRouter();

        private ControlMethodRouter()
        {
        }

        public static ControlMethodRouter Instance{get { return instance; }}

        public void BroadcastSizeChanged(Control source)
        {
            // The predicate c != source skips only the root. The 'as' cast yields null for
            // controls that lack the interface, and CheckAndNotifySizeChanged returns early on
            // null, so those controls are visited but not notified.
            VisitControlsTree(source, c => c != source, c=>CheckAndNotifySizeChanged(source, c as IControlSizeChangedNotifyTarget));
        }

        private static void CheckAndNotifySizeChanged(Control source, IControlSizeChangedNotifyTarget target)
        {
            if (target == null)
            {
                return;
            }

            target.NotifyControlSizeChanged(source);
        }

        private static void VisitControlsTree(Control control,Predicate<Control> includer, Action<Control> action)
        {
            if (control == null || action == null)
            {
                return;
            }
            VisitControl(control, includer, action);

            var nested = control.Controls;

            // Children are visited after their parent, so a target is notified before any targets
            // nested inside it.
            foreach (Control innerControl in nested)
            {
                VisitControlsTree(innerControl, includer, action);
            }
        }

        private static void VisitControl(Control control, Predicate<Control> includer, Action<Control> action)
        {
            if (control == null || action == null)
            {
                return;
            }

            bool include = IsInclude(control, includer);

            if (include)
            {
                action(control);
            }
        }

        /// <summary>
        /// A null predicate includes every control.
        /// </summary>
        private static bool IsInclude(Control control, Predicate<Control> includer)
        {
            if (includer == null)
            {
                return true;
            }

            return includer(control);
        }
    }

    internal class ViewMonitor
    {
        private static ViewMonitor instance = new ViewMonitor();

        private ViewMonitor()
        {
        }

        public static ViewMonitor Instance { get { return instance; } }

        public void RecordInfo(string source, string format, params object[] args)
        {
        }
    }
}
