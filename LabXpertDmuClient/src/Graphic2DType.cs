/*
 * Kinds of 2D graphic: a scatter plot or a histogram.
 */
namespace LabXpertDmuClient
{
    public enum Graphic2DType
    {
        Scatter,
        Hist
    }
}
