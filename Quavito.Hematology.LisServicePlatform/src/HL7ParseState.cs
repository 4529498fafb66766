/*
 * Internal parser states, numbered from Idle at 0, that follow progress toward a message
 * terminator.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    enum HL7ParseState : int
    {
        Idle = 0,
        Ready,
        End1,  //结束符0Dh
        EndCR  //合法结束符"0D0D"
    }
}
