/*
 * Only ResearchScatter counts as research; every other graph class counts as report, and
 * IsResearch negates IsReport.
 */
namespace Quavito.Hematology.CommonTypes
{
    public static class UserGraphHelper
    {
        public static bool IsReport(this UserGraphClass usage)
        {
            return UserGraphClass.ResearchScatter != usage;
        }

        public static bool IsResearch(this UserGraphClass usage)
        {
            return !usage.IsReport();
        }
    }
}
