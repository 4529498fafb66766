using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// StartTest_Ok is pinned to 0 and the others follow in order. Inserting a value renumbers the
    /// ones after it.
    /// </summary>
    public enum CheckResult : int
    {
        StartTest_Ok = 0,
        StartTest_Empty,
        StartTest_NoSuitableTube        
    }

    public enum MatchResult : int
    {
        Matched,
        Blocked,
        BothBlockedAndExcepted,
        SampleMode,
        Repeat,
        ExpMatched,
        NotMatch
    }

    public static class MatchResultHelper
    {
        /// <summary>
        /// Matched, ExpMatched and Repeat count as success; every other MatchResult does not.
        /// </summary>
        public static bool IsOK(this MatchResult result)
        {
            return result == MatchResult.Matched || result == MatchResult.ExpMatched || result == MatchResult.Repeat;
        }
    }
}
