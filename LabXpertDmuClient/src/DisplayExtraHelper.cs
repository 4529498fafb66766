using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Shared column widths of the sample sheets and the width of their list pane. Every sheet
    /// and view reads the same instance, so a width changed in one is applied to the others.
    /// </summary>
    internal class DisplayExtraHelper
    {
        private static DisplayExtraHelper instance;

        private bool isUpdating;

        /// <summary>
        /// Raised by UpdateWidthSet after a width was changed.
        /// </summary>
        public event EventHandler WidthConfigChanged;

        private DisplayExtraHelper()
        {
            // The starting widths are the sheet designer's widths; a column it gives no width keeps
            // a grid column's default, 100, which is above the sample id's minimum of 95.
            WidthCollection = new Dictionary<SamplesSheetPlate.ColumnType, int>()
            {
                { SamplesSheetPlate.ColumnType.SampleState, 90 },
                { SamplesSheetPlate.ColumnType.SampleId, 100 },
                { SamplesSheetPlate.ColumnType.PatientName, 60 },
                { SamplesSheetPlate.ColumnType.CreateTime, 73 },
                { SamplesSheetPlate.ColumnType.Analyzer, 100 },
                { SamplesSheetPlate.ColumnType.SerialNo, 60 },
                { SamplesSheetPlate.ColumnType.TubePos, 80 },
                { SamplesSheetPlate.ColumnType.PatientID, 100 },
                { SamplesSheetPlate.ColumnType.Flag, 100 },
                { SamplesSheetPlate.ColumnType.AnimalType, 100 },
                { SamplesSheetPlate.ColumnType.OwnerName, 100 },
            };
            ListWidth = ListViewLayoutConfig.ListViewListDefaultMinWidth;
        }

        public static DisplayExtraHelper Instance
        {
            get { return instance ?? (instance = new DisplayExtraHelper()); }
        }

        /// <summary>
        /// Width of each sheet column.
        /// </summary>
        public Dictionary<SamplesSheetPlate.ColumnType, int> WidthCollection { get; private set; }

        /// <summary>
        /// Splitter distance of the views that show a sample sheet.
        /// </summary>
        public int ListWidth { get; set; }

        /// <summary>
        /// True while WidthConfigChanged is being raised, so the width changes it causes are not
        /// written back.
        /// </summary>
        public bool IsUpdating
        {
            get { return isUpdating; }
        }

        /// <summary>
        /// Applies the current widths to every sheet and view.
        /// </summary>
        public void UpdateWidthSet()
        {
            isUpdating = true;
            try
            {
                DelegateHelper.RaiseEvent(WidthConfigChanged, this);
            }
            finally
            {
                isUpdating = false;
            }
        }
    }
}
