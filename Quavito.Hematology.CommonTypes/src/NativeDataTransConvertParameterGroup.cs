/*
 * An internal flag set of parameter groups, one bit per group, combined with OR.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [Flags]
    internal enum NativeDataTransConvertParameterGroup
    {
        None = 0x00,
        CtrReport = 0x01,
        CtrResearch = 0x02,
        CtrBfReport = 0x04,
        CtrBfResearch = 0x08,
    }
}
