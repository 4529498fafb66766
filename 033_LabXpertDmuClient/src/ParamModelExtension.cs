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
    }
}
