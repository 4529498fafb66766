using System.Collections.Generic;
using Quavito.Hematology.Applications;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Builds the parameter groups offered by <see cref="AllParamSelect"/>: one group per
    /// supported parameter group, in the group enum's order. CRP and SAA groups are offered only
    /// when asked for; groups with no parameters are left out.
    /// </summary>
    public static class ParamSeletct
    {
        public static List<string[]> GetParameters(Dictionary<RuleParamGroup, string[]> supportParameters, bool includeCrp, bool includeSaa)
        {
            var result = new List<string[]>();
            if (supportParameters == null)
            {
                return result;
            }
            foreach (var pair in supportParameters)
            {
                if ((pair.Key == RuleParamGroup.Crp && !includeCrp) || (pair.Key == RuleParamGroup.Saa && !includeSaa))
                {
                    continue;
                }
                if (pair.Value != null && pair.Value.Length > 0)
                {
                    result.Add(pair.Value);
                }
            }
            return result;
        }
    }
}
