namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Class UnitSuitInfo.
    /// </summary>
    [DataContract(Namespace = Namespaces.Default)]
    public class UnitSuitInfo
    {
        /// <summary>
        /// The curUsedUnitType.
        /// </summary>
        private UnitSuitType curUsedUnitType = UnitSuitType.SI;


        /// <summary>
        /// The curUsedTemplateUnitType.
        /// </summary>
        private UnitSuitType curUsedTemplateUnitType = UnitSuitType.SI;

        /// <summary>
        /// The allUnitSuit 
        /// </summary>
        private Dictionary<UnitSuitType, Dictionary<string, string>> allUnitSuit = new Dictionary<UnitSuitType, Dictionary<string, string>>();

        /// <summary>
        /// The currentParamUnits.
        /// </summary>
        private Dictionary<string, string> currentParamUnits;

        #region 属性
        /// <summary>
        /// Gets or sets the curUnitSuitType.
        /// </summary>
        [DataMember]
        public UnitSuitType CurUnitSuitType
        {
            get { return this.curUsedUnitType; }
            set { this.curUsedUnitType = value; }
        }

        /// <summary>
        /// Gets or sets the curUnitSuitTemplateType.
        /// </summary>
        [DataMember]
        public UnitSuitType CurUnitSuitTemplateType
        {
            get { return this.curUsedTemplateUnitType; }
            set { this.curUsedTemplateUnitType = value; }
        }

        /// <summary>
        /// Gets or sets the allUnitSuit.
        /// </summary>
        [DataMember]
        public Dictionary<UnitSuitType, Dictionary<string, string>> AllUnitSuit
        {
            get { return this.allUnitSuit; }
            set { this.allUnitSuit = value; }
        }

        /// <summary>
        /// 仪器当前所用到的项目
        /// </summary>
        [DataMember]
        public Dictionary<string, string> CurrentParamUnits
        {
            // The units this object was received with; without them, the current units of the
            // ParamService singleton where it runs (the server), and none where it does not (a
            // client sending a unit suit of its own).
            get { return this.currentParamUnits ?? (ParamService.Instance == null ? null : ParamService.Instance.GetCurrentAllParamsUnit()); }
            set { this.currentParamUnits = value; }
        }
        #endregion

        /// <summary>
        /// 根据项目的类型获取对应的单位集合
        /// </summary>
        /// <param name="curParamUnit">项目集合及对应的单位集合</param>
        /// <returns>转换后的单位集合</returns>
        public static Dictionary<AnalyzeModeGroup, Dictionary<string, string>> GetParamUnitsGroupByIVDType(Dictionary<string, string> curParamUnit)
        {
            if (curParamUnit == null)
            {
                throw new ArgumentNullException("curParamUnit");
            }

            Dictionary<AnalyzeModeGroup, Dictionary<string, string>> iVDparamUnit =
                new Dictionary<AnalyzeModeGroup, Dictionary<string, string>>();

            Dictionary<string, string> crpUnits = new Dictionary<string, string>();
            Dictionary<string, string> drUnits = new Dictionary<string, string>();
            Dictionary<string, string> saaUnits = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> item in curParamUnit)
            {
                // CRP is checked first, so a name listed in both the CRP and SAA sets is grouped
                // as CRP. Anything in neither set counts as blood routine.
                if (ParaNameWords.CrpParameters.Contains(item.Key))
                {
                    crpUnits.Add(item.Key, item.Value);
                }
                else if (ParaNameWords.SaaParameters.Contains(item.Key))
                {
                    saaUnits.Add(item.Key, item.Value);
                }
                else
                {
                    drUnits.Add(item.Key, item.Value);
                }
            }

            // Empty groups are left out, so callers must check for a key before reading it. Empty
            // input gives an empty dictionary.
            if (drUnits.Count != 0)
            {
                iVDparamUnit.Add(AnalyzeModeGroup.BloodRoutine, drUnits);
            }

            if (crpUnits.Count != 0)
            {
                iVDparamUnit.Add(AnalyzeModeGroup.Crp, crpUnits);
            }

            if (saaUnits.Count != 0)
            {
                iVDparamUnit.Add(AnalyzeModeGroup.Saa, saaUnits);
            }

            return iVDparamUnit;
        }
    }
}
