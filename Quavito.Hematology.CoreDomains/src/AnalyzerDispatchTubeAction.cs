/*
 * Lists tube dispatch actions; None is the zero default value.
 */
namespace Quavito.Hematology.CoreDomains
{
    public enum AnalyzerDispatchTubeAction
    {
        None,
        Scan,
        StartCounting,
        FinishCounting,
        UpdateTestingInfo,
        Unload,
        AbortCounting,
    }
}
