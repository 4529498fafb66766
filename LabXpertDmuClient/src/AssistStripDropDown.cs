/*
 * Builds a drop-down of styled menu items and forwards their clicks as events. The constructor
 * tags each item with an Ids string, puts some of them into menuItems, then calls InitDropDown.
 * InitDropDown styles each listed item, hooks its Click and wraps it in a host so the drop-down
 * can show it. OnMenuItemClick hides the drop-down and raises one of two events, depending on
 * which item was clicked, and GetIds lets callers read back an item's Ids string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public class AssistStripDropDown : MRToolStripDropDown
    {
        /// <summary>
        /// Raised after the drop-down hides, for a click on any listed item other than the one held
        /// in customSampleTabMenu. The sender is the clicked item.
        /// </summary>
        public event EventHandler MenuItemClick;

        public event EventHandler CustomSampleTabMenuItemClick;

        /// <summary>
        /// Exposes the live list, not a copy. Items added to it after construction are neither
        /// styled nor hosted, since InitDropDown runs only from the constructor.
        /// </summary>
        public List<LabXpertMenuItem> MenuItems
        {
            get { return this.menuItems; }
        }

        public LabXpertMenuItem RuleMenu
        {
            get { return this.ruleMenu; }
        }

        public LabXpertMenuItem SpecialistMenu
        {
            get { return this.specialistMenu; }
        }

        public LabXpertMenuItem LogMenu
        {
            get { return this.logMenu; }
        }

        public LabXpertMenuItem SetupMenu
        {
            get { return this.setupMenu; }
        }

        public LabXpertMenuItem StatisticMenu
        {
            get { return this.statisticMenu; }
        }

        /// <summary>
        /// Private so only this class can create these tags, which lets GetIds tell its own tags
        /// apart from any other Tag value.
        /// </summary>
        private class AssistStripDropDownMenuTag
        {
            public string Ids
            {
                get { return this.ids; }
                set { this.ids = value; }
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "AssistStripDropDownMenuTag(ids={0})", this.ids);
            }

            private string ids = string.Empty;
        }

        private List<LabXpertMenuItem> menuItems = new List<LabXpertMenuItem>();
        private LabXpertMenuItem setupMenu = new LabXpertMenuItem();
        private LabXpertMenuItem ruleMenu = new LabXpertMenuItem();
        private LabXpertMenuItem specialistMenu = new LabXpertMenuItem();
        private LabXpertMenuItem logMenu = new LabXpertMenuItem();
        private LabXpertMenuItem statisticMenu = new LabXpertMenuItem();
        private LabXpertMenuItem customSampleTabMenu = new LabXpertMenuItem();
        /// <summary>
        /// Read by InitDropDown while the constructor runs, so changing it later does not resize
        /// items already set up.
        /// </summary>
        private Size itemSize = new Size(200, 50);

        public AssistStripDropDown()
        {
            this.logMenu.Tag = new AssistStripDropDownMenuTag() { Ids = "IDS_MENU_LOG" };
            this.ruleMenu.Tag = new AssistStripDropDownMenuTag() { Ids = "IDS_MENU_AUDIT_RULE_SETUP" };
            this.specialistMenu.Tag = new AssistStripDropDownMenuTag() { Ids = "IDS_MENU_EXPERT_TIPS_SETUP" };
            this.setupMenu.Tag = new AssistStripDropDownMenuTag() { Ids = "IDS_MENU_SYSTEM_SETUP" };
            this.statisticMenu.Tag = new AssistStripDropDownMenuTag() { Ids = "IDS_MENU_STATISTIC" };
            this.customSampleTabMenu.Tag = new AssistStripDropDownMenuTag() { Ids = "IDS_CUSTOM_SAMPLE_TABLE" };

            // Only the items added here are styled and shown, and the order they are added in is
            // their display order: setup, statistic, log.
            this.menuItems.Add(setupMenu);
            this.menuItems.Add(statisticMenu);
            this.menuItems.Add(logMenu);

            this.InitDropDown();
        }

        /// <summary>
        /// Returns the Ids string from the tag set in the constructor. It returns an empty string
        /// when the item's Tag is missing or of another type, and a null item throws on the Tag
        /// access.
        /// </summary>
        internal string GetIds(LabXpertMenuItem item)
        {
            var tag = item.Tag as AssistStripDropDownMenuTag;
            if (tag != null)
            {
                return tag.Ids;
            }

            return string.Empty;
        }

        private void InitDropDown()
        {
            foreach (var item in this.menuItems)
            {
                // Setting MinimumSize keeps layout from shrinking an item below 200 by 50.
                item.MinimumSize = item.Size = itemSize;
                item.BackColor = Color.FromArgb(24, 45, 66);
                item.CheckedBackColor = Color.FromArgb(57, 94, 133);
                item.ForeColor = Color.White;
                item.UnCheckedForeColor = Color.White;
                item.HasCount = false;
                item.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                if (item == this.customSampleTabMenu)
                {
                    item.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.Top;
                }
                // Subscribed once per item here. Running InitDropDown a second time would add a
                // second handler and raise the event twice per click.
                item.Click += new EventHandler(this.OnMenuItemClick);

                var host = new ToolStripControlHost(item);
                host.Padding = host.Margin = Padding.Empty;
                this.Items.Add(host);
            }
        }

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // Closes the drop-down before subscribers run, so it is not left open behind whatever
            // they do.
            this.Hide();
            var item = sender as LabXpertMenuItem;
            // A sender that is not a LabXpertMenuItem casts to null and so goes to MenuItemClick.
            // The handler is copied to a local before the null check so that an unsubscribe in
            // between cannot cause a call on null.
            var handler = (item == this.customSampleTabMenu) ? this.CustomSampleTabMenuItemClick : this.MenuItemClick;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
