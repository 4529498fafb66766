namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// State of the user side carried along with a sample order.
    /// </summary>
    public interface IOrderUserState
    {
    }
}
