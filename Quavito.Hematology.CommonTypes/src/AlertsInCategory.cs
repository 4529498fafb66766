/*
 * Pairs one alert category with the list of abnormal alerts that belong to it; it holds data only.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    public class AlertsInCategory
    {
        AlertCategoryType categoryType;
        List<AbnormalAlert> alerts = new List<AbnormalAlert>();

        public AlertsInCategory()
        {
        }

        public AlertsInCategory(AlertCategoryType srcCategoryType, List<AbnormalAlert> srcAlerts)
        {
            this.CategoryType = srcCategoryType;
            // The caller's list is stored as is, so later changes to that list show up here too.
            this.Alerts = srcAlerts;
        }

        public AlertCategoryType CategoryType
        {
            get { return this.categoryType; }
            set { this.categoryType = value; }
        }

        public List<AbnormalAlert> Alerts
        {
            get { return this.alerts; }
            set { this.alerts = value; }
        }
    }
}
