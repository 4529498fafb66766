/*
 * Internal contract for anything that can refresh all its QC groups.
 */
namespace LabXpertDmuClient
{
    interface IQCGroupRefresh
    {
        void RefreshAll();
    }
}
