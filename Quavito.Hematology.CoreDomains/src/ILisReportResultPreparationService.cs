/*
 * Maps a cell category name string to its LIS identifier string.
 */
namespace Quavito.Hematology.CoreDomains
{
    public interface ILisReportResultPreparationService
    {
        string ConvertHemaCellCategoryEnumToLisId(string cellCategory);
    }
}
