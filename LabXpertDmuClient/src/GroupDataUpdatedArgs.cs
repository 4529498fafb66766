using System;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Raised by <see cref="ConsistencyGroupCtrl"/> before a group change; the handler reports in
    /// UpdateResult whether the change may go on.
    /// </summary>
    public class GroupDataUpdatedArgs : EventArgs
    {
        public GroupDataUpdatedArgs(GroupDataUpdatedType srcUpdateType, ConsistencyGroupData srcCurrentGroupData)
        {
            UpdateType = srcUpdateType;
            CurrentGroupData = srcCurrentGroupData;
        }

        public GroupDataUpdatedType UpdateType { get; private set; }

        public ConsistencyGroupData CurrentGroupData { get; private set; }

        public bool UpdateResult { get; set; }
    }
}
