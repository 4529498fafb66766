namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// A worker serving one accepted tcp client, registered in the listener's context.
    /// </summary>
    public interface IAcceptedTcpClientWorker
    {
    }
}
