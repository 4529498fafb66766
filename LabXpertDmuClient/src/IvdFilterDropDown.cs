/*
 * An auto-closing drop-down list of check boxes, one per dictionary entry, whose ticked state is
 * read back as a list of keys. SetData discards the previous items and hosted check boxes and
 * rebuilds them, then ticks those whose key appears in the given selection. SelectedIvds scans the
 * current check boxes, so it reflects the user's clicks until the next SetData.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public class IvdFilterDropDown : MRToolStripDropDown
    {
        /// <summary>
        /// Every row is a fixed 200 by 35 pixels regardless of text length.
        /// </summary>
        Size itemSize = new Size(200, 35);
        /// <summary>
        /// Parallel to Items, holding the hosted check boxes so their state can be read without
        /// unwrapping each host.
        /// </summary>
        List<MRCheckBox> chkList = new List<MRCheckBox>();

        public IvdFilterDropDown()
        {
            // AutoClose lets a click outside dismiss the list, which raises the Closed event that
            // IvdFilterControl uses to collect the selection.
            this.AutoClose = true;
        }

        public List<string> SelectedIvds
        {
            get
            {
                // A new list on each call, holding the keys (stored in Name) of ticked boxes in
                // the order the items were added.
                List<string> filterItems = new List<string>();
                foreach (MRCheckBox ckb in this.chkList)
                {
                    if (ckb.Checked)
                    {
                        filterItems.Add(ckb.Name);
                    }
                }
                return filterItems;
            }
        }

        public void SetData(Dictionary<string, string> sourceItems, List<string> selectedItems)
        {
            this.InitDropDown(sourceItems, selectedItems);
        }

        private void InitDropDown(Dictionary<string, string> sourceItems, List<string> selectedItems)
        {
            // The items are copied out first because Items.Clear removes them from the collection,
            // and the hosts still need disposing afterwards.
            ToolStripItem[] oldItems = new ToolStripItem[this.Items.Count];
            this.Items.CopyTo(oldItems, 0);
            this.chkList.Clear();
            this.Items.Clear();
            foreach (ToolStripItem oldItem in oldItems)
            {
                if (oldItem is ToolStripControlHost)
                {
                    oldItem.Dispose();
                }
            }

            if (sourceItems != null)
            {
                foreach (var item in sourceItems)
                {
                    MRCheckBox ckb = new MRCheckBox();
                    ckb.BackColor = Color.White;
                    ckb.AutoSize = false;
                    ckb.Font = this.Font;
                    // The key goes in Name so SelectedIvds and the selection match below can
                    // recover it; Text shows the display name.
                    ckb.Name = item.Key;
                    ckb.Text = item.Value;
                    ckb.MinimumSize = ckb.Size = this.itemSize;

                    ToolStripControlHost host = new ToolStripControlHost(ckb);
                    // A 20-pixel left indent for each row.
                    host.Padding = new Padding(20, 0, 0, 0);

                    this.Items.Add(host);
                    this.chkList.Add(ckb);
                }
            }

            // Each selected key is compared against every box; keys with no matching box are
            // ignored, and a null or empty selection leaves all boxes unticked.
            if (selectedItems != null)
            {
                foreach (var item in selectedItems)
                {
                    foreach (MRCheckBox ckb in this.chkList)
                    {
                        if (ckb.Name == item)
                        {
                            ckb.Checked = true;
                        }
                    }
                }
            }
        }
    }
}
