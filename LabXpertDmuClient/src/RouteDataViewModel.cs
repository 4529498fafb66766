/*
 * Holds a route data model and raises ViewModelChanged on every assignment, so a refresh that
 * re-fetches the sample's route trace also notifies listeners.
 */
using System;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class RouteDataViewModel : LabXpertDmuClient.IRouteDataViewModel
    {
        private RouteDataModel viewModel;
        public RouteDataModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                // Fires even when the new value equals the old one or is null.
                if (ViewModelChanged != null)
                {
                    ViewModelChanged(this, new EventArgs());
                }
            }
        }
        public event EventHandler ViewModelChanged;
        public void RefreshRouteDataModel()
        {
            // Without a current model there is no sample key, so refresh does nothing.
            if (viewModel != null)
            {
                ViewModel = Quavito.Hematology.LabXpertServices.ClientServiceOP.Instance.HistoryAnalyzeService.SampleRouteTrace(viewModel.SampleKey);
            }
        }
    }
}
