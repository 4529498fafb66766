/*
 * Declares the LIS protocols, each tagged with an attribute that names its flow-control type, and
 * a controller that creates, sends, awaits and file-stores LisMessage instances over an
 * ILisStream.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Lis的协议
    /// </summary>
    public enum LisProtocol
    {
        [LisProtoocol(LisFlowControlType.UnCertainFlowControl)]
        HL7,
        [LisProtoocol(LisFlowControlType.ConstraintFlowControl)]
        Astm,
        [LisProtoocol(LisFlowControlType.UnFlowControl)]
        Brief,
    }

    /// <summary>
    /// 定义Lis控制类型
    /// </summary>
    public enum LisFlowControlType
    {
        ConstraintFlowControl,
        UnCertainFlowControl,
        UnFlowControl
    }

    /// <summary>
    /// 报文控制类
    /// </summary>
    public interface IProtocolController : ILisDebugableObject
    {
        ILisStream Stream { get; }

        int TimeOut { get; set; }

        /// <summary>
        /// 有些协议是会回复ACK的，有些协议却不会，为了处理它我们加该属性。
        /// </summary>
        bool CanAck { get; set; }

        LisErrorCode LastErrorCode { get; }


        LisMessage CreateEmptyMsg();

        /// <summary>
        /// Writes msg to the file at fullFilePath, and Read loads a message back from a path given
        /// in the same way.
        /// </summary>
        void Write(LisMessage msg, string fullFilePath);

        LisMessage Read(string fullFilePath);

        void Send(LisMessage msg);

        LisMessage WaitMessage(int timeout);

        void Cancel();
    }
}
