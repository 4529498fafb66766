/*
 * A tab control where each page may hold a single TabPanel as its only child. Before the selection
 * changes, OnSelecting asks the current page's panel whether it can be left, and cancels the
 * switch if not. After a change, OnSelected and OnHandleCreated update curTabPage. That update
 * turns the top-visible state off on the old panel and on for the new one. GetTabPanel throws when
 * a page's children break the one-TabPanel rule.
 */
using System;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class TabPanelContainer : MRTabControl
    {
        /// <summary>
        /// The page last marked top-visible; the base control's selection can differ while a switch
        /// is in progress.
        /// </summary>
        private TabPage curTabPage = null;

        public TabPanel ActivePanel
        {
            get
            {
                TabPage tp = SelectedTab;
                // The first child is cast with as, so a non-TabPanel child gives null here rather
                // than an exception.
                if (tp == null || !tp.HasChildren) return null;

                return tp.Controls[0] as TabPanel;
            }
        }

        /// <summary>
        /// Does nothing when the page is unchanged. Otherwise it hides the old panel before showing
        /// the new one, so the two are never top-visible together.
        /// </summary>
        private TabPage CurTabPage
        {
            set
            {
                if (value != curTabPage)
                {
                    SetTopVisiableState(curTabPage, false);
                    curTabPage = value;
                    SetTopVisiableState(curTabPage, true);
                }
            }
        }

        private TabPage ActiveTabPage
        {
            get
            {
                // Guards against SelectedIndex being -1 when there are no pages.
                if (SelectedIndex >= 0 && SelectedIndex < TabCount)
                {
                    return TabPages[SelectedIndex];
                }

                return null;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Marks the initially selected page once the handle exists, since no Selected event
            // fires for it.
            CurTabPage = ActiveTabPage;
        }


        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);

            // Skips the check if the event was already cancelled, so CanLeave is not called for a
            // switch that will not happen.
            if (e == null || e.Cancel) return;

            TabPanel tpb = GetTabPanel(curTabPage);
            if (tpb != null && !tpb.IsDisposed)
            {
                e.Cancel = !tpb.CanLeave();
            }
        }

        protected override void OnSelected(TabControlEventArgs e)
        {
            base.OnSelected(e);
            
            CurTabPage = ActiveTabPage;
        }

        private TabPanel GetTabPanel(TabPage tabPage)
        {
            // A page that was removed from the control or disposed yields null instead of its
            // stale panel.
            if (tabPage != null && TabPages.Contains(tabPage) && !tabPage.IsDisposed)
            {
                int childCount = tabPage.Controls.Count;
                if (childCount > 1)
                {
                    throw new InvalidOperationException(
                        "MRTopableTabControl cannot have more than one children. ");
                }

                // An empty page returns null; one child that is not a TabPanel throws.
                if (1 == childCount)
                {
                    TabPanel tpb = tabPage.Controls[0] as TabPanel;
                    if (tpb == null)
                    {
                        throw new InvalidOperationException(
                            "MRTopableTabControl's tabpage must have MRTabPageBase as the only one root child.");
                    }

                    return tpb;
                }
            }

            return null;
        }

        private void SetTopVisiableState(TabPage tabPage, bool visiable)
        {
            TabPanel tpb = GetTabPanel(tabPage);
            // Disposed panels are skipped, so no state is set on them.
            if (tpb != null && !tpb.IsDisposed)
            {
                tpb.SetTopVisiableState(visiable);
            }
        }
    }
}
