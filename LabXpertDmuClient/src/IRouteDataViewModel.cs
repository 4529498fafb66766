/*
 * Exposes a RouteDataModel, a method to refresh it, and an event raised when it changes.
 */
using System;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public interface IRouteDataViewModel
    {
        event EventHandler ViewModelChanged;
        RouteDataModel ViewModel { get; }
        void RefreshRouteDataModel();
    }
}
