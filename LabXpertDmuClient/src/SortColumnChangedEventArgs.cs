using System;
using Quavito.Hematology.CommonTypes;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Carries the sample order field the sheet is sorted by.
    /// </summary>
    public class SortColumnChangedEventArgs : EventArgs
    {
        public SampleOrderField sortColumn;
    }
}
