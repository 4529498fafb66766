/*
 * Custom type choices; only Default is defined.
 */
namespace LabXpertDmuClient
{
    public enum CustormType
    {
        Default,
    }
}
