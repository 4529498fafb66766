/*
 * Printable report kinds: Blood is 0, Body is 1 and A1c is 2.
 */
namespace Quavito.Hematology.CommonTypes
{
    public enum PrintReportType
    {
        Blood = 0,
        Body,
        A1c
    }
}
