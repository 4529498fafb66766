/*
 * Reasons combine with bitwise OR; for example, InstrumentLimit | RuleLimit equals 3.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [Flags]
    public enum TubeBlockModeReason
    {
        None = 0,
        InstrumentLimit = 0x1,
        RuleLimit = 0x2,
        AutoTinyWholeBloodLimit = 0x4
    }
}
