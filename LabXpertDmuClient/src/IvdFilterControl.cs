/*
 * A read-only text box plus a drop-down button for picking a subset of entries from a key-to-name
 * dictionary. SetIvds supplies the dictionary; each click rebuilds the IvdFilterDropDown from it
 * and the current selection, and the drop-down's Closed event copies the checked keys back and
 * refreshes the text. SelectedIvds exposes the chosen keys, and ResetIvds clears them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using LabXpertDmuClient.Properties;

namespace LabXpertDmuClient
{
    public partial class IvdFilterControl : MRUserControl
    {
        static Image NormalImg = Resources.DropDown_Available;
        static Image InvalidImg = Resources.DropDown_Invalid;
        static Image PressedImg = Resources.DropDown_Press;
        static Image FloatImg = Resources.DropDown_Float;

        /// <summary>
        /// Key is what gets selected and returned; value is the display name shown in the box and
        /// on each check box.
        /// </summary>
        Dictionary<string, string> ivdDict;
        List<string> selectedSerialNos = new List<string>();
        IvdFilterDropDown dropDown = new IvdFilterDropDown();

        public IvdFilterControl()
        {
            InitializeComponent();
            InitDropDownButton();
        }

        public string[] SelectedIvds
        {
            get
            {
                //seleced all
                if (null == this.ivdDict || null == this.selectedSerialNos || this.selectedSerialNos.Count <= 0)
                {
                    // Null both when no dictionary was set and when nothing is ticked; otherwise a
                    // fresh array copy of the selected keys is returned.
                    return null;
                }

                return this.selectedSerialNos.ToArray();
            }
        }

        public void SetIvds(Dictionary<string, string> srcIvdDict)
        {
            // Only stores the reference; the text and drop-down are rebuilt on the next reset or
            // click.
            this.ivdDict = srcIvdDict;
        }

        public void ResetIvds()
        {
            // Selection becomes null rather than empty; SelectedIvds and UpdateSelectedText treat
            // both the same.
            this.selectedSerialNos = null;
            this.dropDown.SetData(this.ivdDict, this.selectedSerialNos);
            this.UpdateSelectedText();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Subscribed once the handle exists; OnHandleDestroyed removes it and disposes the
            // drop-down.
            this.dropDown.Closed += new ToolStripDropDownClosedEventHandler(OnDropDownClosed);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            this.dropDown.Closed -= new ToolStripDropDownClosedEventHandler(OnDropDownClosed);
            this.dropDown.Dispose();
        }

        private void InitDropDownButton()
        {
            this.btnDropDown.NormalImg = NormalImg;
            this.btnDropDown.InvalidImg = InvalidImg;
            this.btnDropDown.PressedImg = PressedImg;
            this.btnDropDown.FloatImg = FloatImg;
        }

        private void OnDropDownClick(object sender, EventArgs e)
        {
            // Font is copied before SetData because each check box takes the drop-down's font when
            // created.
            this.dropDown.Font = this.Font;
            this.dropDown.SetData(this.ivdDict, this.selectedSerialNos);
            // Anchored at the button's bottom-right corner and opening below-left, so the list's
            // right edge lines up with the button.
            this.dropDown.Show(this.btnDropDown, new Point(this.btnDropDown.Width, this.btnDropDown.Height), ToolStripDropDownDirection.BelowLeft);
            this.dropDown.Focus();
        }

        private void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Whatever is ticked when the list closes becomes the selection; there is no cancel
            // path.
            this.selectedSerialNos = this.dropDown.SelectedIvds;
            this.UpdateSelectedText();
        }

        private void UpdateSelectedText()
        {
            if (this.selectedSerialNos == null || this.selectedSerialNos.Count <= 0)
            {
                this.txtIvds.Text = string.Empty;
                return;
            }

            List<string> tmpSelectedNames = new List<string>();
            if (this.ivdDict != null)
            {
                // Names follow dictionary order, not selection order, and keys missing from the
                // dictionary are skipped. Example: {"A1":"Alpha","B2":"Beta"} with selection
                // ["B2","A1"] gives "Alpha, Beta".
                foreach (var kv in this.ivdDict)
                {
                    if (this.selectedSerialNos.Contains(kv.Key))
                    {
                        tmpSelectedNames.Add(kv.Value);
                    }
                }
            }

            this.txtIvds.Text = string.Join(", ", tmpSelectedNames.ToArray());
        }
    }
}
