/*
 * Declares a service exposing the most recent ErrorInfo through LastError.
 */
namespace Quavito.Hematology.CoreDomains
{
    public interface IErrorService
    {
        ErrorInfo LastError { get; }
    }
}
