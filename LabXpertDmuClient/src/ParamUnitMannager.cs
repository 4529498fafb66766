/*
 * Caches the parameter unit suits from the server configuration service and answers unit lookups
 * by parameter name from that cache. The single instance is built during type initialization, so
 * the first read of Instace triggers the server call. SetCustomParamUnits sends changes to the
 * server and, only when that succeeds, reloads the whole cache and then raises UnitChanged.
 */
using System;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 参数单位管理类, 安单例模式获取示例
    /// </summary>
    public class ParamUnitMannager
    {
        #region Field

        /// <summary>
        /// Created by the static initializer; the private constructor keeps this the only instance.
        /// </summary>
        static ParamUnitMannager instance=new ParamUnitMannager();
        /// <summary>
        /// Replaced as a whole on reload rather than edited in place.
        /// </summary>
        UnitSuitInfo unitSuitInfo;

        #endregion

        #region Event

        /// <summary>
        /// 单位更改事件
        /// </summary>
        public event EventHandler UnitChanged;

        #endregion

        #region Constructor

        private ParamUnitMannager()
        {
            unitSuitInfo = ClientServiceOP.Instance.ServerConfigService.GetParamAllUnitSuits();            
        }
        #endregion

        #region Property

        /// <summary>
        /// 参数类实例
        /// </summary>
        public static ParamUnitMannager Instace
        {
            get { return instance; }
        }

        #endregion

        #region Method

        /// <summary>
        /// 设置自定义单位
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool SetCustomParamUnits(UnitSuitInfo info)
        {
            if (ClientServiceOP.Instance.ServerConfigService.SetCustomParamUnits(info))
            {
                // The cache is reloaded from the server rather than set to info, so it holds
                // whatever the server kept.
                unitSuitInfo = ClientServiceOP.Instance.ServerConfigService.GetParamAllUnitSuits();   
                // Raised after the reload, so handlers that read units get the new values.
                RaiseUnitChanged();
                return true;    
            }

            return false;
        }

        /// <summary>
        /// 获取参数单位
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public string GetCurrentParamUnit(String parameterName)
        {
            // A null or empty name yields null, while a name missing from the cache yields an
            // empty string.
            if (string.IsNullOrEmpty(parameterName))
            {
                return null;
            }

            String value = string.Empty;

            if (unitSuitInfo.CurrentParamUnits.TryGetValue(parameterName, out value))
            {
                return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// 获取参数单位（可以为空）
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public string GetCurrentNotNullParamUnit(String parameterName)
        {
            // Turns the null case of GetCurrentParamUnit into an empty string, so an empty name
            // and an unknown one give the same result.
            String value = GetCurrentParamUnit(parameterName);
            if (value != null)
            {
                return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// 引发单位修改事件
        /// </summary>
        private void RaiseUnitChanged()
        {
            DelegateHelper.RaiseEvent(UnitChanged,null);
        }

        #endregion
    }
}
