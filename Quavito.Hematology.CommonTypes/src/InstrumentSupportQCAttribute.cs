/*
 * Attaches a QC support flag to a field of InstrumentType; InstrumentTypeHelper.IsSupportQC
 * returns it, and returns false for fields without the attribute.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class InstrumentSupportQCAttribute : Attribute
    {
        private bool isSupportQC;

        public InstrumentSupportQCAttribute(bool srcIsSupportQC)
        {
            this.isSupportQC = srcIsSupportQC;
        }

        public bool IsSupportQC
        {
            get { return isSupportQC;}
        }
    }
}
