/*
 * Carries one queued send through LisClientProxy. The message type and posted object go in at
 * construction, and the worker fills in the message id, progress, result, error code and error
 * detail. ErrorCode starts as Success.
 */
using System;

namespace Quavito.Hematology.LisServicePlatform
{
    class LisSendTask
    {
        public LisSendTask(LisMsgType msgType, object postValue)
        {
            this.MsgType = msgType;
            this.PostValue = postValue;
            this.ErrorCode = LisErrorCode.Success;
        }

        public LisMsgType MsgType { get; private set; }
        public object PostValue { get; set; }
        public object Result { get; set; }
        public LisErrorCode ErrorCode { get; set; }
        public object ErrorDetail { get; set; }
        public Int32 MsgId { get; set; }
        public Int32 ProgressPercentage { get; set; }
    }
}
