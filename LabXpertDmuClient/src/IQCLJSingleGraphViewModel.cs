/*
 * Raises an event whenever the single-graph view model's data changes.
 */
using System;

namespace LabXpertDmuClient
{
    public interface IQCLJSingleGraphViewModel
    {
        event EventHandler QCLJSingleGraphViewModelChanged;
    }
}
