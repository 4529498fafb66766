/*
 * Sub-menu options of the history trend view; AllInfo is 0 and the rest follow in order.
 */
namespace LabXpertDmuClient
{
    public enum HistoryTrendChildMenuOption
    {
        AllInfo     = 0,
        ParameterCompare,
        TrendGraph,
        GraphCompare
    }
}
