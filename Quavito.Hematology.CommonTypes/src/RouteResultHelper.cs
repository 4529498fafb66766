/*
 * Adds an extension method that tells whether a RouteResult has any of the three audit flags set.
 */
namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// RouteResult 的辅助类 。
    /// </summary>
    public static class RouteResultHelper
    {
        #region operator

        /// <summary>
        /// 如果完成，则返回true。
        /// </summary>
        /// <param name="routeResult">RouteResult。</param>
        /// <returns>如果完成，则返回true。</returns>
        public static bool HasCompleteRun(this RouteResult routeResult)
        {
            RouteResult completeRun = RouteResult.AutoAudit
                                      | RouteResult.ManualAudit
                                      | RouteResult.MicroAudit;
            // Any single bit suffices: ManualAudit alone gives true, and a value with none of the
            // three gives false.
            return (routeResult & completeRun) != 0;
        }
        #endregion
    }
}
