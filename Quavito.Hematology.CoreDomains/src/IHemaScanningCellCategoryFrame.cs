namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// A scanning frame that belongs to a cell category.
    /// </summary>
    public interface IHemaScanningCellCategoryFrame : IThirdPartyScanningFrame, IEntityObject<string>
    {
    }
}
