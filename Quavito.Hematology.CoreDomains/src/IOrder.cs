/*
 * Declares a LIS order carrying sample, patient, analysis and observation info.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IOrder: IEntityObject<string>
    {
        SampleInfo SampleInfo { get; }

        PatientInfo PatientInfo { get; }

        AnalyseInfo AnalyzeInfo { get; }

        ReportObservationInfo ObservationInfo { get; }

        /// <summary>
        /// Matches the order against a keep day, a sample ID and an item type.
        /// </summary>
        bool IsIdentified(LisOrderKeepDay day, string sampleId, ItemType itemType);
    }
}
