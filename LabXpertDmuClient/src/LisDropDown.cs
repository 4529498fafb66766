/*
 * Builds a drop-down holding one styled reconnect menu item and forwards its click as an event.
 * The constructor tags the item with an Ids string and lists it, then InitDropDown styles each
 * listed item, hooks its Click and hosts it in the drop-down. OnMenuItemClick hides the drop-down
 * and raises MenuItemClick, and GetIds reads an item's Ids string back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public class LisDropDown : MRToolStripDropDown
    {
        public event EventHandler MenuItemClick;

        /// <summary>
        /// Live list, not a copy. Items added after construction are neither styled nor hosted.
        /// </summary>
        public List<LabXpertMenuItem> MenuItems
        {
            get { return this.menuItems; }
        }

        public LabXpertMenuItem ReconnectMenu
        {
            get { return this.reconnectMenu; }
        }

        private class LisDropDownMenuTag
        {
            public string Ids
            {
                get { return this.ids; }
                set { this.ids = value; }
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "LisDropDownMenuTag(ids={0})", this.ids);
            }

            private string ids = string.Empty;
        }

        private List<LabXpertMenuItem> menuItems = new List<LabXpertMenuItem>();
        private LabXpertMenuItem reconnectMenu = new LabXpertMenuItem();
        private Size itemSize = new Size(200, 50);

        public LisDropDown()
        {
            this.reconnectMenu.Tag = new LisDropDownMenuTag() { Ids = "IDS_LIS_RECONNECT" };

            this.menuItems.Add(reconnectMenu);

            this.InitDropDown();
        }

        /// <summary>
        /// Returns the tag's Ids string, or empty when the Tag is missing or is not a
        /// LisDropDownMenuTag, such as a tag from another drop-down class. A null item throws.
        /// </summary>
        internal string GetIds(LabXpertMenuItem item)
        {
            var tag = item.Tag as LisDropDownMenuTag;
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
                item.MinimumSize = item.Size = itemSize;
                item.BackColor = Color.FromArgb(24, 45, 66);
                item.CheckedBackColor = Color.FromArgb(57, 94, 133);
                item.ForeColor = Color.White;
                item.UnCheckedForeColor = Color.White;
                item.HasCount = false;
                item.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                item.Click += new EventHandler(this.OnMenuItemClick);

                // The host wraps the control so it can go into the ToolStrip Items collection.
                // Empty padding and margin let items stack without gaps.
                var host = new ToolStripControlHost(item);
                host.Padding = host.Margin = Padding.Empty;
                this.Items.Add(host);
            }
        }

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // Hides first so the drop-down is closed before subscribers act. The handler is copied
            // to a local so an unsubscribe between the check and the call cannot make it null.
            this.Hide();
            var handler = this.MenuItemClick;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
