/*
 * Marks a field of InstrumentType with a flag that InstrumentTypeHelper.CrpCorrected returns;
 * fields without the attribute read as false.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class CrpCorrectedAttritute : Attribute
    {
        private bool crpCorrected;
        public CrpCorrectedAttritute(bool crpCorrected)
        {
            this.crpCorrected = crpCorrected;
        }

        public bool CrpCorrected
        {
            get { return crpCorrected; }
        }
    }
}
