/*
 * Turns a sample's rule correction history into display lines. Routes are taken in OrderNum order,
 * and each is matched to the sample's related tests. A formatter then renders its lines, with or
 * without detail as the rule options config says.
 */
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using System.Collections.Generic;
using System.Linq;


namespace Quavito.Hematology.Applications
{
	/// <summary>
	/// BR规则校正建议历史记录帮助类
	/// </summary>
	public class RouteRuleHistoryHelper
	{
		/// <summary>
		/// 获取规则历史建议信息
		/// </summary>
		/// <param name="sample">样本信息</param>
		/// <param name="routes">BR历史规则校正历程</param>
		/// <returns>规则历史建议信息</returns>
		public static List<string> GetHistoryRuleMessage(ISample sample, List<HistoryRoute> routes)
		{
			// Null input gives an empty list, never null.
			if (sample == null || routes == null)
			{
				return new List<string>();
			}

			var tempList = new List<string>();

			var config = ConfigService.ConfigProvider.New<RuleOptionsConfig>();
			// Detail stays off when the config or its options are missing.
			var isShowDetail = null != config && null != config.Options ? config.Options.IsRuleShowDetail : false;

			// 历史规则历程排序
			var tempRoutes = routes.OrderBy(r => r.OrderNum).ToList();
			foreach (var route in tempRoutes)
			{
				// 相关检验项目
				var tests = sample?.GetRelatedTests(route.BRRuleModelDetails.TestsIdentifier);
				// A route with no related tests adds no lines.
				if (tests != null)
				{
					// 动态构建模板所需的辅助信息
					var info = new RuleDetailExpandInfo(tests.Select(t => t.AnalyseInfo.AnalyseMode).ToList(),
						tests.Select(t => t.AnalyseInfo.AnalyseTime).ToList());

					var formater = new RouteRuleHistoryFormater(route.BRRuleModelDetails, info, isShowDetail);
					tempList.AddRange(formater.FormatedRouteRuleHistoryModelInfo());
				}
			}
			return tempList;
		}
	}
}
