/*
 * Contract for a cloneable grid group that has a settable identifier and a settable expanded or
 * collapsed state.
 */
using System;

namespace Quavito.Hematology.PublicControls
{
    public interface IGridGroup : ICloneable
    {
        bool Expanded
        {
            get;
            set;
        }

        string Identifier
        {
            get;
            set;
        }
    }
}
