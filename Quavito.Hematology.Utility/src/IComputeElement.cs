/*
 * Declares a cloneable, equatable element with empty and variable flags, a stored string and
 * computed value.
 */
using System;


namespace Quavito.Hematology.Utility
{
    public interface IComputeElement : IEquatable<IComputeElement>, ICloneable
    {
        bool IsEmpty { get; }
        bool IsVariable { get; }
        string StoreValue { get; set; }
        object CalcValue { get; }
    }
}
