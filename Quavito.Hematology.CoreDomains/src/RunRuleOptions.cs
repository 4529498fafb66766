using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{

    /// <summary>
    /// 规则运行配置。
    /// </summary>
    public class RunRuleOptions
    {
        /// <summary>
        /// Both start at 0 and go unchanged, with no range check, to the history adapter.
        /// IsFirstVisit passes the first; the first-time lookup in RoutingContext passes the
        /// second.
        /// </summary>
        int firstVisitThreshold;
        int firstTimeHitRange;

        // ReSharper disable once InconsistentNaming
        Quavito.Hematology.CommonTypes.CurrentParamUnitConfig currentUnits;
        
        /// <summary>
        /// Gets or Sets 当前码指标定义为前多少次。
        /// </summary>
        public int FirstVisitThreshold  { get { return firstVisitThreshold; } set { firstVisitThreshold = value; }} 

        /// <summary>
        /// Gets or Sets 首次命中指标范围：缺省前20次。
        /// </summary>
        public int FirstTimeHitRange  { get { return firstTimeHitRange; } set
        {
            firstTimeHitRange = value;
        }}

        /// <summary>
        /// Gets or Sets 当前单位配置, Dr Transfer 用。
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public Quavito.Hematology.CommonTypes.CurrentParamUnitConfig CurrentUnits { get { return currentUnits; } set { currentUnits = value; } }
 
        /// <summary>
        /// 查找指标当前单位。
        /// </summary>
        /// <param name="parameter"> 当前现参数。</param>
        /// <returns>如果存在则返回，那么不存在则返回 null。</returns>
        // ReSharper disable once InconsistentNaming
        public string FindCurrentUnit(string parameter)
        {
            // ReSharper disable once InconsistentNaming
            var currentUnit = currentUnits == null?null:currentUnits.FindCurrentParameterUnit(parameter);
            // Null when no unit configuration is set; otherwise whatever the configuration
            // returns. Delta computation receives that value as is, null included.
            return currentUnit;
        }
        /// <inheritdoc />
        public override string ToString()
        {
            // The unit configuration is left out of this text.
            return string.Format(CultureInfo.CurrentCulture, "RunRuleOptions(firstVisitThreshold={0}, firstTimeHitRange={1})",
                new object[] {firstVisitThreshold, firstTimeHitRange});
        }
    }
}
