/*
 * Compares two abnormal sample models field by field, with analyze mode lists matched element by
 * element in order.
 */
using System.Linq;
using Quavito.Hematology.Applications;

namespace LabXpertDmuClient
{
    /// <summary>
    /// What the invalid-sample screens ask of an abnormal sample.
    /// </summary>
    public static class AbnormalSampleModelExtension
    {
        /// <summary>
        /// True when every field is the same; analyze modes are compared in order.
        /// </summary>
        public static bool AreEqual(this AbnormalSampleModel model, AbnormalSampleModel other)
        {
            // Covers the same instance and the case where both are null.
            if (ReferenceEquals(model, other))
            {
                return true;
            }
            // Only one side can be null here, so they differ.
            if (model == null || other == null)
            {
                return false;
            }
            // A null list matches only another null list, and order counts, so modes [A, B] and
            // [B, A] differ.
            bool sameModes = model.AnalyzeModes == null || other.AnalyzeModes == null
                ? model.AnalyzeModes == other.AnalyzeModes
                : model.AnalyzeModes.SequenceEqual(other.AnalyzeModes);
            // The static Equals lets a null DispatchTubePosition match another null one.
            return model.Identifier == other.Identifier
                && model.SampleId == other.SampleId
                && model.SuggestSampleId == other.SuggestSampleId
                && Equals(model.DispatchTubePosition, other.DispatchTubePosition)
                && model.AnalyzeTime == other.AnalyzeTime
                && sameModes
                && model.TubePos == other.TubePos
                && model.RakcIndex == other.RakcIndex
                && model.InstrumentSerialNo == other.InstrumentSerialNo;
        }
    }
}
