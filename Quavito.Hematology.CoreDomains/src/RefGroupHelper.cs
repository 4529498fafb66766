/*
 * Copies stored high and low reference limits onto measured parameters in place, converting units
 * when the stored unit differs from the parameter's unit.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    internal static class RefGroupHelper
    {
        #region internal methods
        /// <summary>
        /// Parameters with no entry in the dictionary are left alone, and an empty set returns
        /// true. If either conversion for a parameter returns null, the loop stops and false is
        /// returned. Parameters before it keep their new limits; that parameter and those after it
        /// are not changed.
        /// </summary>
        public static bool UpdateParamRefLimits(Dictionary<string, ParamObject> paramLimitsDic, Parameters parameters)
        {
            bool unitConvertResult = true;
            foreach (ParamObject param in parameters)
            {
                if (paramLimitsDic.ContainsKey(param.Name))
                {
                    string dbUnit = paramLimitsDic[param.Name].Unit;
                    if (param.Unit == dbUnit)
                    {
                        param.High = paramLimitsDic[param.Name].High;
                        param.Low = paramLimitsDic[param.Name].Low;
                    }
                    else
                    {
                        object high = UnitConvertor.UnitConvert(param.Name, dbUnit, param.Unit, paramLimitsDic[param.Name].High, null);
                        object low = UnitConvertor.UnitConvert(param.Name, dbUnit, param.Unit, paramLimitsDic[param.Name].Low, null);
                        if (high != null && low != null)
                        {
                            param.High = (double)high;
                            param.Low = (double)low;
                        }
                        else
                        {
                            unitConvertResult = false;
                            break;
                        }
                    }
                }
            }
            return unitConvertResult;
        }
        #endregion
    }
}
