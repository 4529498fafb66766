namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// represents a kind of node
    /// </summary>
    public enum ExpressionElementType
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Mark, i.e., operator
        /// </summary>
        Mark,

        /// <summary>
        /// Number
        /// </summary>
        Number,

        /// <summary>
        /// Text
        /// </summary>
        Text,

        /// <summary>
        /// Bool
        /// </summary>
        Bool,

        /// <summary>
        /// patient age
        /// </summary>
        PatientAge,

        /// <summary>
        /// Variable, i.e., param, variable, alert
        /// </summary>
        Variable,

        /// <summary>
        /// Rule
        /// </summary>
        Rule,

        /// <summary>
        /// SampleId
        /// </summary>
        SampleId,

        /// <summary>
        /// ParamObject
        /// </summary>
        ParamObject,
    }
}
