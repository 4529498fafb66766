/*
 * Lists the units that ReagentType members attach through their Reagent attribute.
 */
namespace Quavito.Hematology.CommonTypes
{
    public enum ReagentUnit
    {
        Ml,
        /// <summary>
        /// 片
        /// </summary>
        Portion
    }
}
