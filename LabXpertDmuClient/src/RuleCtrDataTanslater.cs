using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Translater expression for rule config.
    /// </summary>
    public sealed class RuleCtrDataTanslater
    {
        #region Fields
        /// <summary>
        /// Mul key
        /// </summary>
        private static string transMul = "MUL";

        /// <summary>
        /// Pow key
        /// </summary>
        private static string transPow = "POW";

        private static string space = " ";
        #endregion
        /// <summary>
        /// Gets Mul view content;
        /// </summary>
        public static string ViewMul
        {
            get { return "×"; }
        }

        /// <summary>
        /// Gets Pow view content;
        /// </summary>
        public static string ViewPow
        {
            get { return "^"; }
        }

        #region Public APIs
        /// <summary>
        /// Convert from expresion id (with id in [] ) to show context.
        /// </summary>
        /// <param name="transExp">Expresion view.</param>
        /// <returns>Translated context of expresion.</returns>
        public static string ParamRuleToView(string transExp)
        {
            if (string.IsNullOrEmpty(transExp))
            {
                return string.Empty;
            }

            string viewExp = string.Empty;
            string intermediateTransExp = transExp;
            // Each pass rewrites the result of the previous one, replacing "[id]" with "[name]".
            foreach (string paramId in DataDictionary.GetAllParamIds())
            {
                viewExp = intermediateTransExp.Replace("[" + paramId + "]", "[" + ResManager.GetString(paramId) + "]");
                intermediateTransExp = viewExp;
            }
            // Operators are mapped after the names. For example, "[id] MUL 2" becomes "[name] ×
            // 2".
            viewExp = viewExp.Replace(transMul, ViewMul);
            viewExp = viewExp.Replace(transPow, ViewPow);
            return viewExp;
        }

        /// <summary>
        /// Convert from expresion of view to trans content with Id.
        /// </summary>
        /// <param name="viewExp">Expresion in view.</param>
        /// <returns>Translated content with ids,that is the express.</returns>
        public static string ParamRuleToTrans(string viewExp)
        {
            if (string.IsNullOrEmpty(viewExp))
            {
                return string.Empty;
            }

            string transExp = string.Empty;
            // Both the input and the names are upper-cased, so names match regardless of case.
            // Text that matches no name stays upper-cased in the result.
            string intermediateViewExp = viewExp.ToUpperInvariant();
            var userParas = ClientServiceOP.Instance.ServerConfigService.GetCustomParamConfig();
            // Only custom parameters marked IsUse are translated back to ids.
            var userparams = from p in userParas.UserCustomParams
                             where (p.IsUse )
                             select (p.ParamName);
            List<string> paramNames = DataDictionary.GetAllParamIds().Concat(userparams).ToList();
            foreach (string paramId in paramNames)
            {
                transExp = intermediateViewExp.Replace(
                    "[" + ResManager.GetStrOrId(paramId).ToUpperInvariant() + "]", "[" + paramId + "]");
                intermediateViewExp = transExp;
            }

            // "×" and "^" have no case mapping, so they survive ToUpperInvariant and can still be
            // matched here.
            transExp = transExp.Replace(ViewMul, transMul);
            transExp = transExp.Replace(ViewPow, transPow);

            return transExp;
        }

        /// <summary>
        /// Convert ignore param ids to display content.
        /// </summary>
        /// <param name="paramIds">param id.</param>
        /// <returns>string for display.</returns>
        public static string IgnoreParamToViewString(IEnumerable<string> paramIds)
        {
            if (null == paramIds)
            {
                return string.Empty;
            }

            StringBuilder formatView = new StringBuilder();
            foreach (string id in paramIds)
            {
                formatView.Append(DataDictionary.GetParamName(id));
                formatView.Append(ResManager.GetStrOrId(ResID.IDS_SEPARATOR_COMMA));
            }

            string format = formatView.ToString();
            // Only the one trailing separator is removed. For example, {a, b} gives "nameA" + sep
            // + "nameB". An empty array gives an empty string.
            if (format.EndsWith(ResManager.GetStrOrId(ResID.IDS_SEPARATOR_COMMA)))
            {
                format = format.Remove(format.LastIndexOf(ResManager.GetStrOrId(ResID.IDS_SEPARATOR_COMMA)),
                                           ResManager.GetStrOrId(ResID.IDS_SEPARATOR_COMMA).Length);
            }

            return format.Trim();
        }

        /// <summary>
        /// Convert the alerts of a rule model to display content.
        /// </summary>
        public static string AlartToViewString(List<Quavito.Hematology.CommonTypes.AbnormalAlert> alerts)
        {
            return AlartToViewString(alerts == null ? null : alerts.Select(a => (AbnormalAlert)a).ToArray());
        }

        /// <summary>
        /// Convert alert content to display content.
        /// </summary>
        /// <param name="alerts">Alerts.</param>
        /// <returns>String for display.</returns>
        public static string AlartToViewString(AbnormalAlert[] alerts)
        {
            if (null == alerts)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            foreach (AbnormalAlert alert in alerts)
            {
                if (DictionaryServiceOP.AlertIdsMap.ContainsKey(alert))
                {
                    // An alert is skipped, along with its separator, when its display name already
                    // occurs in the text built so far.
                    if (sb.ToString().Contains(ResManager.GetString(DictionaryServiceOP.AlertIdsMap[alert])))
                    {
                        continue;
                    }

                    sb.Append(ResManager.GetString(DictionaryServiceOP.AlertIdsMap[alert]));
                }
               
                sb.Append(ResManager.GetStrOrId(ResID.IDS_SEPARATOR_COMMA));
            }

            string format = sb.ToString();
            if (format.EndsWith(ResManager.GetStrOrId(ResID.IDS_SEPARATOR_COMMA)))
            {
                format = format.Remove(format.LastIndexOf(ResManager.GetStrOrId(ResID.IDS_SEPARATOR_COMMA)),
                                           ResManager.GetStrOrId(ResID.IDS_SEPARATOR_COMMA).Length);
            }

            return format.Trim();
        }

        /// <summary>
        /// Convert from flag expresion id (with id in [] ) to show context.
        /// </summary>
        /// <param name="transExp">Flag expresion with id.</param>
        /// <returns>Translated context of flag.</returns>
        public static string FlagRuleToView(string transExp)
        {
            if (string.IsNullOrEmpty(transExp))
            {
                return string.Empty;
            }

            string viewExp = string.Empty;
            string intermediateTransExp = transExp;
            // Each pass rewrites the result of the previous one, replacing "[id]" with "[name]"
            // for every mapped alert.
            foreach (KeyValuePair<AbnormalAlert, string> kvp in DictionaryServiceOP.AlertIdsMap)
            {
                viewExp = intermediateTransExp.Replace("[" + kvp.Value + "]", "[" + ResManager.GetString(kvp.Value) + "]");
                intermediateTransExp = viewExp;
            }

            return viewExp.Trim();
        }

        /// <summary>
        /// Convert from expresion of view to trans content with Id.
        /// </summary>
        /// <param name="viewExp">Expresion in view.</param>
        /// <returns>Translated content with ids,that is the express.</returns>
        public static string FlagRuleToTrans(string viewExp)
        {
            if (string.IsNullOrEmpty(viewExp))
            {
                return string.Empty;
            }

            string transExp = string.Empty;
            // Matching is case-insensitive because both sides are upper-cased, but unmatched text
            // comes back upper-cased.
            string intermediateViewExp = viewExp.ToUpperInvariant();
            foreach (KeyValuePair<AbnormalAlert, string> kvp in DictionaryServiceOP.AlertIdsMap)
            {
                transExp = intermediateViewExp.Replace("[" + ResManager.GetString(kvp.Value).ToUpperInvariant() + "]", "[" + kvp.Value + "]");
                intermediateViewExp = transExp;
            }

            return transExp.Trim();
        }
        #endregion
    }
}
