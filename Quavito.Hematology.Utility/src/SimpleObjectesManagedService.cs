namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Represents the service that manages a group of identifed objects.
    /// </summary>
    /// <typeparam name="TIdentify">The type of identifier.</typeparam>
    /// <typeparam name="TObject">The type of objects come with identifier.</typeparam>
    public class SimpleObjectesManagedService<TIdentify, TObject> : IdentifiedObjectsManagedServiceBase<TIdentify, TObject>
        where TObject : class
    {
    }
}
