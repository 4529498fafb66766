/*
 * Hosts a grid of consistency groups above a bottom strip of Edit/Save and Delete buttons. Every
 * user action becomes a GroupDataUpdated event, and its UpdateResult tells the control whether to
 * go on. The shared state is allowEdit: it switches the grid's editable display and the edit
 * button's text, and it changes only after the owner agrees. Loading data raises one content
 * update at the end rather than one per selection change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Checks the IVDs chosen for a group; msg carries the text to show when it fails.
    /// </summary>
    public delegate bool ConsistencyGroupValidateHandler(ConsistencyGroupData groupData, out string msg);

    /// <summary>
    /// The group list of the consistency setup: the group grid with buttons to edit and delete
    /// the current group. Each change is first offered to the owner through GroupDataUpdated,
    /// and goes on only when the owner sets UpdateResult.
    /// </summary>
    public class ConsistencyGroupCtrl : MRUserControl
    {
        private readonly ConsistencyGroupDgv dgvGroups = new ConsistencyGroupDgv();
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
        private readonly MRButton btnEdit = new MRButton();
        private readonly MRButton btnDelete = new MRButton();
        private bool allowEdit;
        private bool isRefreshing;

        public ConsistencyGroupCtrl()
        {
            dgvGroups.Dock = DockStyle.Fill;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 40;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            btnEdit.Size = btnDelete.Size = new Size(90, 30);
            // With right-to-left flow, the first button added sits at the right edge, so Delete
            // ends up to the right of Edit.
            pnlButtons.Controls.Add(btnDelete);
            pnlButtons.Controls.Add(btnEdit);
            btnEdit.Click += OnEditClick;
            btnDelete.Click += OnDeleteClick;
            dgvGroups.SelectionChanged += OnGroupSelectionChanged;
            // Docking lays out controls from the last added to the first, so the bottom panel
            // claims its strip before the grid fills what is left.
            Controls.Add(dgvGroups);
            Controls.Add(pnlButtons);
        }

        public event EventHandler<GroupDataUpdatedArgs> GroupDataUpdated;

        /// <summary>
        /// Optional; when it is unset, ValiadateCurSelectedGroupData lets every group pass.
        /// </summary>
        public ConsistencyGroupValidateHandler ValidateGroup { get; set; }

        /// <summary>
        /// Whether the current group's IVDs are being edited.
        /// </summary>
        public bool AllowEdit
        {
            get { return allowEdit; }
            set
            {
                allowEdit = value;
                FreshGroupDgvEditableState();
            }
        }

        public ConsistencyGroupData CurrentGroup
        {
            get { return dgvGroups.GetCurSelectedRowGroupData(); }
            set
            {
                if (value != null)
                {
                    dgvGroups.SetCurSelectedRow(value);
                }
            }
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            UpdateEditText();
            btnDelete.Text = ResManager.GetStrOrId("IDS_DELETE");
        }

        public void SetData(List<ConsistencyGroupData> groupDatas, List<ConsistencyIvdItemSelection> ivdItems)
        {
            // This flag suppresses any selection changes that loading the grid fires. The finally
            // clears it even if loading throws, so later selection changes still reach the owner.
            isRefreshing = true;
            try
            {
                dgvGroups.SetDgvData(groupDatas, ivdItems, allowEdit);
            }
            finally
            {
                isRefreshing = false;
            }
            // Once loading is done, one content update is raised for whichever row is current.
            RaiseGroupDataUpdated(GroupDataUpdatedType.UpdateGroupContent);
        }

        public List<ConsistencyGroupData> GetGroupData()
        {
            return dgvGroups.GetGroupData();
        }

        /// <summary>
        /// Adds a group and starts editing it, if the owner allows editing now.
        /// </summary>
        public void CreateNewGroup()
        {
            // When already editing, no permission is asked and the group is added at once.
            // Otherwise a refused EnterEditState leaves the grid unchanged.
            if (!allowEdit && !RaiseGroupDataUpdated(GroupDataUpdatedType.EnterEditState))
            {
                return;
            }
            ConsistencyGroupData newGroup = dgvGroups.AddNewGroupData(ResManager.GetStrOrId("IDS_CONSISTENCY_NEW_GROUP"));
            // Going through the property rather than the field also ends any grid edit and turns
            // the editable display on before the new row is selected.
            AllowEdit = true;
            CurrentGroup = newGroup;
            UpdateEditText();
        }

        public void EndEdit()
        {
            dgvGroups.EndEdit();
        }

        public void FreshGroupDgvEditableState()
        {
            dgvGroups.EndEdit();
            dgvGroups.DisplayIsEditable = allowEdit;
        }

        /// <summary>
        /// Runs the owner's check on the current group and shows its message when it fails.
        /// </summary>
        public bool ValiadateCurSelectedGroupData()
        {
            ConsistencyGroupData current = CurrentGroup;
            if (current == null || ValidateGroup == null)
            {
                return true;
            }
            string msg;
            bool ok = ValidateGroup(current, out msg);
            if (!ok && !string.IsNullOrEmpty(msg))
            {
                MRMessageBox.Show(this, msg, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
            }
            return ok;
        }

        private void OnEditClick(object sender, EventArgs e)
        {
            if (!allowEdit)
            {
                if (RaiseGroupDataUpdated(GroupDataUpdatedType.EnterEditState))
                {
                    AllowEdit = true;
                }
            }
            else
            {
                FreshGroupDgvEditableState();
                // Any open grid edit is ended first, so the check and the save see it. A failed
                // check stops before the owner is asked to save, and a refused save leaves editing
                // on with the button still reading Save.
                if (!ValiadateCurSelectedGroupData() || !RaiseGroupDataUpdated(GroupDataUpdatedType.SaveGroupContent))
                {
                    return;
                }
                AllowEdit = false;
                // This is raised only after allowEdit is already false, so the owner is told once
                // the grid has left edit state.
                RaiseGroupDataUpdated(GroupDataUpdatedType.ExitEditState);
            }
            UpdateEditText();
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            // The control removes nothing itself; deleting is up to the owner's handler, and its
            // UpdateResult is not used.
            RaiseGroupDataUpdated(GroupDataUpdatedType.DeleteGroup);
        }

        private void OnGroupSelectionChanged(object sender, EventArgs e)
        {
            if (!isRefreshing)
            {
                RaiseGroupDataUpdated(GroupDataUpdatedType.UpdateGroupContent);
            }
        }

        private bool RaiseGroupDataUpdated(GroupDataUpdatedType type)
        {
            var handler = GroupDataUpdated;
            if (handler == null)
            {
                // With no subscriber every change is allowed, so the control works on its own.
                return true;
            }
            var args = new GroupDataUpdatedArgs(type, CurrentGroup);
            handler(this, args);
            // All handlers share the same args object, so whatever UpdateResult holds after the
            // last handler runs decides.
            return args.UpdateResult;
        }

        private void UpdateEditText()
        {
            btnEdit.Text = allowEdit ? ResManager.GetStrOrId("IDS_SAVE") : ResManager.GetStrOrId("IDS_EDIT");
        }
    }
}
