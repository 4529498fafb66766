/*
 * Attaches a ParaVersion to a field of InstrumentType for InstrumentTypeHelper.GetParaVersion,
 * which throws for a type without this attribute; the constructor always replaces the BCCommomPara
 * initializer.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    [AttributeUsage(AttributeTargets.Field)]
    class InstrumentParaVersionAttribute : Attribute
    {
        private ParaVersion paraVersion = ParaVersion.BCCommomPara;

        public InstrumentParaVersionAttribute(ParaVersion srcParaVersion)
        {
            this.paraVersion = srcParaVersion;
        }
        
        public ParaVersion ParaVer
        {
            get { return paraVersion;}
        }
    }
}
