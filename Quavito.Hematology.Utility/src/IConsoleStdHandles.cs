/*
 * Declares access to three standard console handles: input, output and error.
 */
namespace Quavito.Hematology.Utility
{
    public interface IConsoleStdHandles
    {
        IHandleAcccessor StdIn { get; }
        IHandleAcccessor StdOut { get; }
        IHandleAcccessor StdErr { get; }
    }
}
