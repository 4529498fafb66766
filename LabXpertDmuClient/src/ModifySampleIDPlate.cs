/*
 * Shows one of two content panels under a row of two menu items: one for editing invalid sample
 * IDs and one for the edit history. Each click handler checks its own item, creates its panel on
 * first use, shows it and hides the other one. The panels are kept in fields and reused after
 * that. While the page has a window handle, it listens for invalid-count changes from the view
 * model and shows a capped count as a badge on the modify item. RefreshSamples is passed on to the
 * edit panel only once that panel exists.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
namespace LabXpertDmuClient
{
    /// <summary>
    /// Page with two tabs, one for modifying invalid sample IDs and one for the modification
    /// history. Each tab's panel is created on first selection and then reused.
    /// </summary>
    public class ModifySampleIDPlate : ModulePanel
    {
        /// <summary>
        /// Both panel fields stay null until their tab is first selected. Code outside the click
        /// handlers must check them for null.
        /// </summary>
        private ModifyInvalidSampleHistoriesPanel panelHistories;
        private ModifyInvalidSampleIDPanel panelModify;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Besides switching tabs, this item shows the invalid-count badge through its TextCount.
        /// </summary>
        private LabXpertMenuItem lxmModifySampleID;
        private LabXpertMenuItem lxmHistories;

        public ModifySampleIDPlate()
        {
            InitializeComponent();
            // Scaling stays off, so the 38-pixel menu height set in InitializeComponent keeps
            // matching the 38-pixel panel offset used when the panels are created.
            this.AutoScaleMode = AutoScaleMode.None;
            InitStyle();
            // Selecting the modify tab here creates panelModify, so the page never opens with an
            // empty content area.
            OnLxmModifySampleIDClick(lxmModifySampleID, EventArgs.Empty);
        }

        #region Override function
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.lxmModifySampleID.Text = ResManager.GetStrOrId("IDS_MODIFY_SAMPLEID");
            this.lxmHistories.Text = ResManager.GetStrOrId("IDS_CAPTION_MODIFY_HISTORY_RECORD");


            // This runs after both captions are set, so it works with the current texts.
            UIHelper.SetMenuPostion(new MenuItemBase[] { lxmModifySampleID, lxmHistories }, true, 0);
        }
        #endregion

        #region Public function
        /// <summary>
        /// This does nothing until the modify tab has been opened at least once.
        /// </summary>
        public void RefreshSamples()
        {
            if (panelModify != null)
            {
                panelModify.RefreshSamples();
            }
        }
        #endregion

        #region Override event
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The handler is added when the handle is created and removed when it is destroyed, so
            // the singleton view model does not keep calling into a page that has no handle. The
            // immediate refresh shows the current count without waiting for the next event.
            InvalidSampleViewModel.Instance.InvalidCountChanged += OnInvalidCountChanged;
            RefreshCountTip(InvalidSampleViewModel.Instance.FlowLineInvalidCount);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // This removes the handler added in OnHandleCreated. Because the two calls pair up, a
            // re-created handle leaves the handler attached only once.
            InvalidSampleViewModel.Instance.InvalidCountChanged -= OnInvalidCountChanged;
        }
        #endregion

        #region Private function
        private void InitStyle()
        {
            BackColor = LabXpertColorTable.Instance.OperatorContentBackColor;

            OperatorRenderHelper.SetLxmStyle(lxmModifySampleID);
            OperatorRenderHelper.SetLxmStyle(lxmHistories);
        }
        #endregion

        #region Private event
        private void OnLxmModifySampleIDClick(object sender, EventArgs e)
        {
            lxmModifySampleID.Checked = true;

            // The other item is unchecked only while it is visible. A hidden item keeps its
            // Checked state.
            if (lxmHistories.Visible)
            {
                lxmHistories.Checked = false;
            }

            if (panelModify == null)
            {
                CreateModifyPanel();
            }

            panelModify.Visible = true;

            // Both panels share the same bounds, so the shown panel is brought in front of the
            // other one.
            panelModify.BringToFront();

            // The history panel may not have been created yet, so it is hidden only if it exists.
            if (panelHistories != null)
            {
                panelHistories.Visible = false;
            }
        }

        private void OnLxmHistoriesClick(object sender, EventArgs e)
        {
            // This mirrors the modify handler, with the roles of the two items and panels swapped.
            if(lxmModifySampleID.Visible)
            {
                lxmModifySampleID.Checked = false;
            }

            lxmHistories.Checked = true;

            if (panelHistories == null)
            {
                CreateHistoryPanel();
            }

            panelHistories.Visible = true;

            panelHistories.BringToFront();

            if (panelModify != null)
            {
                panelModify.Visible = false;
            }
        }

        /// <summary>
        /// The count is read back from the view model because the plain EventArgs carries no value.
        /// </summary>
        private void OnInvalidCountChanged(object sender, EventArgs e)
        {
            RefreshCountTip(InvalidSampleViewModel.Instance.FlowLineInvalidCount);
        }

        private void RefreshCountTip(int count)
        {
            // Badge text rules: zero or a negative count shows no badge, 1 to 99 shows the digits,
            // and anything larger is capped. For example, 150 shows as "99+". The invariant
            // culture keeps the digits the same under any user locale.
            string countText = count <= 0 ? string.Empty : (count > 99 ? "99+" : count.ToString(CultureInfo.InvariantCulture));
            lxmModifySampleID.TextCount = countText;
        }

        /// <summary>
        /// The panel starts at y 38, just below the 38-pixel-high menu items, and fills the rest of
        /// the page. Its anchors keep it stretched when the page is resized.
        /// </summary>
        private void CreateModifyPanel()
        {
            panelModify = new ModifyInvalidSampleIDPanel();
            panelModify.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelModify.BackColor = System.Drawing.Color.White;
            panelModify.ForeColor = System.Drawing.Color.FromArgb(101, 111, 121);
            panelModify.Location = new System.Drawing.Point(0, 38);
            panelModify.Name = "panelModify";
            panelModify.Padding = new System.Windows.Forms.Padding(0);
            // The size comes from the page at creation time, and the anchors keep it matched after
            // that. For example, a 762 by 448 page gives a 762 by 410 panel.
            panelModify.Size = new System.Drawing.Size(Width, Height - 38);
            Controls.Add(panelModify);
        }

        /// <summary>
        /// Uses the same bounds and styling as the modify panel, which the BringToFront calls in
        /// both click handlers depend on.
        /// </summary>
        private void CreateHistoryPanel()
        {
            panelHistories = new ModifyInvalidSampleHistoriesPanel();
            panelHistories.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelHistories.BackColor = System.Drawing.Color.White;
            panelHistories.ForeColor = System.Drawing.Color.FromArgb(101, 111, 121);
            panelHistories.Location = new System.Drawing.Point(0, 38);
            panelHistories.Name = "panelHistories";
            panelHistories.Padding = new System.Windows.Forms.Padding(0);
            panelHistories.Size = new System.Drawing.Size(Width, Height - 38);
            Controls.Add(panelHistories);
        }
        /// <summary>
        /// The lazily created panels are in Controls, so the base Dispose disposes them along with
        /// the menu items.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out the two 38-pixel-high menu items side by side: modify at x 0 with width 215,
        /// and history at x 215 with width 180. Only the modify item starts checked, which matches
        /// the tab that the constructor selects.
        /// </summary>
        private void InitializeComponent()
        {
            this.lxmModifySampleID = new LabXpertMenuItem();
            this.lxmHistories = new LabXpertMenuItem();

            this.SuspendLayout();
            // 
            // lxmModifySampleID
            // 
            this.lxmModifySampleID.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.ModifySampleID;
            this.lxmModifySampleID.BackColor = System.Drawing.Color.Transparent;
            this.lxmModifySampleID.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmModifySampleID.Checked = true;
            this.lxmModifySampleID.CheckedBackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.lxmModifySampleID.CheckedForeColor = System.Drawing.Color.FromArgb(101, 111, 121);
            this.lxmModifySampleID.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmModifySampleID.FloatImg = null;
            this.lxmModifySampleID.FocusImg = null;
            this.lxmModifySampleID.ForeColor = System.Drawing.Color.FromArgb(101, 111, 121);
            this.lxmModifySampleID.HasCount = false;
            this.lxmModifySampleID.Identifier = null;
            this.lxmModifySampleID.Image = global::LabXpertDmuClient.Properties.Resources.ModifySampleID;
            this.lxmModifySampleID.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lxmModifySampleID.InvalidImg = null;
            this.lxmModifySampleID.Location = new System.Drawing.Point(0, 0);
            this.lxmModifySampleID.Name = "lxmModifySampleID";
            this.lxmModifySampleID.Padding = new System.Windows.Forms.Padding(10, 0, 58, 0);
            this.lxmModifySampleID.PageRepeatPrint = false;
            this.lxmModifySampleID.PressImg = null;
            this.lxmModifySampleID.PrintId = null;
            this.lxmModifySampleID.Radius = 0;
            this.lxmModifySampleID.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
            this.lxmModifySampleID.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmModifySampleID.Size = new System.Drawing.Size(215, 38);
            this.lxmModifySampleID.Style = global::LabXpertDmuClient.MenuItemStyle.Slope;
            this.lxmModifySampleID.TabIndex = 14;
            this.lxmModifySampleID.Text = "修改样本编号";
            this.lxmModifySampleID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lxmModifySampleID.UncheckedBackColor = System.Drawing.Color.FromArgb(101, 111, 121);
            this.lxmModifySampleID.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmModifySampleID.UncheckedImg = global::LabXpertDmuClient.Properties.Resources.ModifySampleIDUnselect;
            this.lxmModifySampleID.UseMnemonic = false;
            this.lxmModifySampleID.Click += new System.EventHandler(this.OnLxmModifySampleIDClick);
            // 
            // lxmHistories
            // 
            this.lxmHistories.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.ModifyHistorySelected;
            this.lxmHistories.BackColor = System.Drawing.Color.Transparent;
            this.lxmHistories.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmHistories.CheckedBackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            this.lxmHistories.CheckedForeColor = System.Drawing.Color.FromArgb(101, 111, 121);
            this.lxmHistories.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmHistories.FloatImg = null;
            this.lxmHistories.FocusImg = null;
            this.lxmHistories.ForeColor = System.Drawing.Color.White;
            this.lxmHistories.HasCount = false;
            this.lxmHistories.Identifier = null;
            this.lxmHistories.Image = global::LabXpertDmuClient.Properties.Resources.ModifyHistoryUnselect;
            this.lxmHistories.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lxmHistories.InvalidImg = null;
            this.lxmHistories.Location = new System.Drawing.Point(215, 0);
            this.lxmHistories.Name = "lxmHistories";
            this.lxmHistories.Padding = new System.Windows.Forms.Padding(10, 0, 35, 0);
            this.lxmHistories.PageRepeatPrint = false;
            this.lxmHistories.PressImg = null;
            this.lxmHistories.PrintId = null;
            this.lxmHistories.Radius = 0;
            this.lxmHistories.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
            this.lxmHistories.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmHistories.Size = new System.Drawing.Size(180, 38);
            this.lxmHistories.Style = global::LabXpertDmuClient.MenuItemStyle.Slope;
            this.lxmHistories.TabIndex = 18;
            this.lxmHistories.Text = "修改记录";
            this.lxmHistories.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lxmHistories.UncheckedBackColor = System.Drawing.Color.FromArgb(101, 111, 121);
            this.lxmHistories.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmHistories.UncheckedImg = global::LabXpertDmuClient.Properties.Resources.ModifyHistoryUnselect;
            this.lxmHistories.UseMnemonic = false;
            this.lxmHistories.Click += new System.EventHandler(this.OnLxmHistoriesClick);
            // 
            // ModifySampleIDPlate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lxmModifySampleID);
            this.Controls.Add(this.lxmHistories);
            this.Name = "ModifySampleIDPlate";
            this.Size = new System.Drawing.Size(762, 448);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
