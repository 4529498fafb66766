/*
 * Pairs a minimum and maximum display value; the constructor stores both as given, unchecked.
 */
namespace LabXpertDmuClient
{
    public class ParamDisplayRange
    {
        public double MinDisplayVal { get; set; }
        public double MaxDisplayVal { get; set; }

        public ParamDisplayRange(double min, double max)
        {
            MinDisplayVal = min;
            MaxDisplayVal = max;
        }
    }
}
