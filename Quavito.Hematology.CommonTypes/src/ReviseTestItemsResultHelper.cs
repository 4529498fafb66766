/*
 * Turns native auto-exam channel error codes into ReviseTestItemsResult values and decides which
 * results count as success. Both Accepted and Unloaded count, so an unmounted channel is not
 * treated as a failure.
 */
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    public static class ReviseTestItemsResultHelper
    {
        public static bool IsSuccess(ReviseTestItemsResult ret)
        {
            return ret == ReviseTestItemsResult.Accepted ||
                   ReviseTestItemsResult.Unloaded == ret;
        }

        public static bool IsSuccess(AutoExamChannelNativeMethods.OperateError ret)
        {
            var result = ToReviseTestItemsResult(ret);
            return IsSuccess(result);
        }

        /// <summary>
        /// OK, unmount, mode-limit and busy map one to one; any other code becomes Unknown, which
        /// IsSuccess rejects.
        /// </summary>
        public static ReviseTestItemsResult ToReviseTestItemsResult(AutoExamChannelNativeMethods.OperateError error)
        {
            switch (error)
            {
                case AutoExamChannelNativeMethods.OperateError.OPERATEERROR_OK:
                    return ReviseTestItemsResult.Accepted;
                case AutoExamChannelNativeMethods.OperateError.OPERATEERROR_UNMOUNT:
                    return ReviseTestItemsResult.Unloaded;
                case AutoExamChannelNativeMethods.OperateError.OPERATEERROR_MODE_LIMIT:
                    return ReviseTestItemsResult.ModeLimit;
                case AutoExamChannelNativeMethods.OperateError.OPERATEERROR_BUSY:
                    return ReviseTestItemsResult.AutoSysBusy;
                default:
                    return ReviseTestItemsResult.Unknown;
            }
        }

        /// <summary>
        /// A null result counts as failure; otherwise the value goes through the same mapping as
        /// the non-nullable overload.
        /// </summary>
        public static bool IsSuccess(this AutoExamChannelNativeMethods.OperateError? error)
        {
            return error != null && IsSuccess(error.Value);
        }
    }
}
