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
        /// Several unrelated failures, such as a missing LIS server, a locked audit or a socket
        /// error, all collapse to InvalidOperation, while ExceptionBeenSetToFinished counts as Ok.
        /// </summary>
        private static Dictionary<ErrorCode, SampleCommResult> ErrorCodeToSampleCommResultMap = new Dictionary<ErrorCode, SampleCommResult>()
        {
            {ErrorCode.Success,                     SampleCommResult.Ok},
            {ErrorCode.UnclearError,                SampleCommResult.InvalidOperation},
            {ErrorCode.CommServiceException,        SampleCommResult.InvalidOperation},
            {ErrorCode.NoLisServer,                 SampleCommResult.InvalidOperation},
            {ErrorCode.AuditLocked,                 SampleCommResult.InvalidOperation},
            {ErrorCode.ServerOutOfDate,             SampleCommResult.OutOfDate},
            {ErrorCode.InvalidSampleState,          SampleCommResult.InvalidSampleState},
            {ErrorCode.TransmitError,               SampleCommResult.TransmitError},
            {ErrorCode.SocketConnectError,          SampleCommResult.InvalidOperation},
            {ErrorCode.NoNeedTransmit,              SampleCommResult.NoNeedTransmit},
            {ErrorCode.ExceptionBeenSetToFinished,  SampleCommResult.Ok},
        };

        public static SampleCommResult GetSampleCommResult(this ErrorCode errorCode)
        {
            // An error code absent from the map also yields InvalidOperation, so adding a new
            // ErrorCode never makes this lookup throw.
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
            if (null == reportTypes)
            {
                throw new ArgumentNullException("reportTypes");
            }

            // Every report type gets the same result. An empty list gives an empty dictionary, and
            // a repeated report type makes ToDictionary throw ArgumentException.
            return reportTypes.ToDictionary(
                r => r,
                r => exceptionSampleCommResult
            );
        }
    }
}
