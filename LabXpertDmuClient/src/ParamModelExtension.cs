using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;

namespace LabXpertDmuClient
{
    /// <summary>
    /// What the result screens ask of a parameter.
    /// </summary>
    public static class ParamModelExtension
    {
        /// <summary>
        /// A user-defined parameter, calculated from the others rather than measured.
        /// </summary>
        public static bool IsCustomParam(this ParamModel model)
        {
            return model.ParamUseType == ParamUseType.Custom;
        }

        /// <summary>
        /// Measured parameters can be edited; calculated custom ones cannot.
        /// </summary>
        public static bool CanEdit(this ParamModel model)
        {
            return !model.IsCustomParam();
        }

        /// <summary>
        /// A custom parameter's stored result is shown only while it is in the unit the screen
        /// uses now; any other parameter is always shown.
        /// </summary>
        public static bool IsShowCustomParamHistoryResult(this ParamModel model, System.Collections.Generic.Dictionary<string, string> curCustomParamUnit)
        {
            return !model.IsCustomParam()
                || (curCustomParamUnit != null && curCustomParamUnit.ContainsKey(model.Name) && curCustomParamUnit[model.Name] == model.Unit);
        }

        /// <summary>
        /// Same name and use type; a custom parameter must also be in the given unit.
        /// </summary>
        public static bool IsMatchCondition(this ParamModel model, string name, ParamUseType useType, string unit)
        {
            return model.Name == name && model.ParamUseType == useType && (!model.IsCustomParam() || model.Unit == unit);
        }
    }
}
