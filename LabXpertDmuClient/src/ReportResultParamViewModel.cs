/*
 * Holds one parameter row of a report: the current result, the past results, a hint, and flags for
 * a split line, the parameter type and print mode. ParamName and ParamUnit are worked out on every
 * read. They come from the current result, or, when that is null, from the first non-null past
 * result, and are an empty string when neither exists.
 */
using System.Collections.Generic;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 报告结果的参数模型
    /// </summary>
    public class ReportResultParamViewModel
    {
        /// <summary>
        /// Leaves every property at its default, for callers that fill the properties afterwards.
        /// </summary>
        public ReportResultParamViewModel()
        {
        }

        /// <summary>
        /// HintResult is not set here and stays null until it is assigned.
        /// </summary>
        public ReportResultParamViewModel(ParamModel paramObj, bool split, ParamType paramType, bool report,
            List<ParamModel> historyResults)
        {
            ParamModel = paramObj;
            Split = split;
            ParamType = paramType;
            Report = report;
            HistoryResultses = historyResults;
        }
        /// <summary>
        /// 参数代码
        /// </summary>
        public string ParamName
        {
            get
            {
                string paramName=string.Empty;
                if (ParamModel != null)
                {
                    paramName = ParamModel.Name;
                }
                else if (HistoryResultses != null && HistoryResultses.Count>0)
                {
                    // Example: ParamModel null and history [null, X] give X.Name; history [null]
                    // or an empty list gives an empty string.
                    foreach (var paramModel in HistoryResultses)
                    {
                        if (paramModel!=null)
                        {
                            paramName = paramModel.Name;
                            break;
                        }
                    }
                }
             
                return paramName;
            }
        }

        /// <summary>
        /// 参数单位
        /// </summary>
        public string ParamUnit
        {
            get
            {
                string paramUnit = string.Empty;

                // Uses the same fallback order as ParamName, so the name and unit always come from
                // the same entry.
                if (ParamModel != null)
                {
                    paramUnit = ParamModel.Unit;
                }
                else if (HistoryResultses != null && HistoryResultses.Count > 0)
                {
                    foreach (var paramModel in HistoryResultses)
                    {
                        if (paramModel!=null)
                        {
                            paramUnit = paramModel.Unit;
                            break;
                        }
                    }
                }
               

                return paramUnit;

            }
        }


        /// <summary>
        /// 参数结果
        /// </summary>
        public ParamModel ParamModel { get; set; }

        /// <summary>
        /// 参数提示。预警，复检
        /// </summary>
        public HintResult HintResult { get; set; }

        /// <summary>
        /// 判断是是否画分割线。比如RBC和BASO、RBC和NRBC
        /// </summary>
        public bool Split { get; set; }

        /// <summary>
        /// 参数类型
        /// </summary>
        public ParamType ParamType { get; set; }

        /// <summary>
        /// 是否体检报告，指的是打印报告和重打印报告
        /// </summary>
        public bool Report { get; set; }

        /// <summary>
        /// 历史报告
        /// </summary>
        public List<ParamModel> HistoryResultses { get; set; }
    }
}
