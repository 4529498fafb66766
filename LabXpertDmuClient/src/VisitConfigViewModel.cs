/*
 * Reads and sets the visit time range in days through the server config service, and skips the
 * write when the value is unchanged.
 */
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    public class VisitConfigViewModel : IVisitConfigViewModel
    {
        public int VisitRange
        {
            get
            {
                return ClientServiceOP.Instance.ServerConfigService.QueryVisitTimeRange();
            }
        }

        public bool SetVisitTimeRange(int days)
        {
            int visitRange = this.VisitRange;
            // The server is queried again here; an unchanged value reports success without a
            // write.
            if (visitRange == days)
            {
                return true;
            }
            return ClientServiceOP.Instance.ServerConfigService.SetVisitTimeRange(days);
        }
    }
}
