/*
 * Bit flags for the parts of the analyzer repository an update touches; combine them with OR, and
 * None is zero.
 */
using System;

namespace Quavito.Hematology.CoreDomains
{
    [Flags()] 
    public enum AnalyzerRepositoryUpdateParts
    {
        None        = 0x0000,
        AnalyzerInfo    = 0x0001,
        RackOrder       = 0x0002,
        TubeOrder       = 0x0004,
    }
}
