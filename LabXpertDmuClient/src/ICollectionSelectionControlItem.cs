namespace LabXpertDmuClient
{
    /// <summary>
    /// An item listed by <see cref="CollectionSelectionControl"/>. The grid shows the item's
    /// ToString text.
    /// </summary>
    public interface ICollectionSelectionControlItem
    {
    }
}
