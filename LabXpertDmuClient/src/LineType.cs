using Quavito.Hematology.CommonTypes;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Key of a rule graph line: the node it leaves and the result it leads to.
    /// </summary>
    public struct LineType
    {
        public LineType(RuleGraphElementType srcPreLink, RuleGraphElementType srcResult)
            : this()
        {
            PreLink = srcPreLink;
            Result = srcResult;
        }

        public RuleGraphElementType PreLink { get; private set; }

        public RuleGraphElementType Result { get; private set; }
    }
}
