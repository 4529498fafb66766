using System;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    public interface IRouteDataViewModel
    {
        /// <summary>
        /// ViewModel has no setter, and RefreshRouteDataModel returns nothing; ViewModelChanged is
        /// the only notice.
        /// </summary>
        event EventHandler ViewModelChanged;
        RouteDataModel ViewModel { get; }
        void RefreshRouteDataModel();
    }
}
