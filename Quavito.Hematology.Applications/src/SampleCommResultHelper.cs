/*
 * Translates ErrorCode values into SampleCommResult and builds per-report-type maps in which every
 * report type receives the same outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications 
{
    /// <summary>
    /// SampleCommResultHelper,提供操作SampleCommResult的帮助方法
    /// </summary>
    public static class SampleCommResultHelper
    {
        /// <summary>
        /// Codes not listed here, like InvalidOperation itself, collapse to InvalidOperation in
        /// GetSampleCommResult.
        /// </summary>
        private static Dictionary<ErrorCode, SampleCommResult> ErrorCodeToSampleCommResultMap = new Dictionary<ErrorCode, SampleCommResult>()
        {
            {ErrorCode.Ok,                     SampleCommResult.Ok},
            {ErrorCode.InvalidOperation,                SampleCommResult.InvalidOperation},
            {ErrorCode.OutOfDate,             SampleCommResult.OutOfDate},
            {ErrorCode.SampleStateLimit,          SampleCommResult.InvalidSampleState},
            {ErrorCode.TransmitFail,               SampleCommResult.TransmitError},
            {ErrorCode.NoNeedTransmit,              SampleCommResult.NoNeedTransmit},
        };

        /// <summary>
        /// Extension method on ErrorCode. For example, SampleStateLimit maps to InvalidSampleState
        /// and TransmitFail maps to TransmitError, while an unmapped code returns InvalidOperation
        /// instead of throwing.
        /// </summary>
        public static SampleCommResult GetSampleCommResult(this ErrorCode errorCode)
        {
            if (!ErrorCodeToSampleCommResultMap.ContainsKey(errorCode))
            {
                return SampleCommResult.InvalidOperation;
            }

            return ErrorCodeToSampleCommResultMap[errorCode];
        }

        /// <summary>
        /// 将操作结果设置到每个ReportType上
        /// </summary>
        public static Dictionary<ReportType, SampleCommResult> FillExceptionResult(IList<ReportType> reportTypes, SampleCommResult exceptionSampleCommResult)
        {
            // An empty list gives an empty dictionary.
            if (null == reportTypes)
            {
                throw new ArgumentNullException("reportTypes");
            }

            // Every key maps to the same exceptionSampleCommResult, the shape Comm returns; a
            // report type listed twice makes ToDictionary throw an ArgumentException.
            return reportTypes.ToDictionary(
                r => r,
                r => exceptionSampleCommResult
            );
        }
    }
}
