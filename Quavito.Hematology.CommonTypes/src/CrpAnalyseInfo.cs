/*
 * Specializes AnalyseInfoBase for CRP and adds no fields of its own. Construction, cloning and
 * string output all go through the base class.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = BaseConstants.DATA_CONTRACT_NAMESPACE)]
    public class CrpAnalyseInfo : AnalyseInfoBase
    {
        public CrpAnalyseInfo() { }

        public CrpAnalyseInfo(AnalyseInfoBase src) : base(src) { }

        public CrpAnalyseInfo(CrpAnalyseInfo src) : base(src) { }

        #region ICloneable Members

        /// <summary>
        /// Uses the copy constructor, so a clone keeps the CrpAnalyseInfo type instead of becoming
        /// the base type.
        /// </summary>
        public override object Clone()
        {
            return new CrpAnalyseInfo(this);
        }
        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "CrpAnalyseInfo({0})", base.ToString());
        }
    }
}
