/*
 * Combinable flags for value and unit errors on lower and upper age bounds.
 */
using System;

namespace LabXpertDmuClient
{
    [Flags]
    public enum AgeError
    {
        None = 0,
        LowerValueError = 1,
        UpperValueError = 2,
        LowerUnitError = 4,
        UpperUnitError = 8,
    }
}
