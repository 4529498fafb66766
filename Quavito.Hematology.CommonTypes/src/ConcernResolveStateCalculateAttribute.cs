/*
 * Attaches one boolean flag to a field, fixed by the constructor and read back through a get-only
 * property; RecheckInstructionWords looks it up per instruction word in
 * ConcernResolveStateCalculate.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    internal class ConcernResolveStateCalculateAttribute : Attribute
    {
        private bool concentResolveStateCalc;

        public ConcernResolveStateCalculateAttribute(bool srcConcernResolve)
        {
            concentResolveStateCalc = srcConcernResolve;
        }

        public bool ConcernResolveStateCalculate 
        {   
            get { return concentResolveStateCalc; } 
        }
    }
}
