/*
 * Lists parser states as consecutive integers, from Idle at 0 up to End.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public enum AstmParseState : int
    {
        Idle = 0,
        FrmIdle,
        FrmStx,
        FrmFN,
        FrmEtb,
        FrmEtx,
        FrmC1,
        FrmC2,
        FrmTC1,

        FrmTC2,
        FrmCR,
        FrmTcr,

        End
    };
}
