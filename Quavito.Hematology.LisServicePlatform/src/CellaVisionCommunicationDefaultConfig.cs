/*
 * Holds the shared settings for the CellaVision link: timeouts in milliseconds, a retry limit and
 * frame sizes. EncodeAndGenerateSendFrames in the controller cuts records by
 * MaxFrameRecordPartLength.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>协议通讯过程中的通用参数, 大部分是基于protocol来定义的</summary>
    public class CellaVisionCommunicationDefaultConfig
    {
        public const int DefaultPort = 7001; // 统一使用1024以上的端口号

        /// <summary>PingWaitAckTimeout建议值，不需要很快结束，有较长的等待时间</summary>
        public const int PingWaitAckTimeout = 20 * 1000;

        /// <summary>Astm默认的Enquiry接受超时时间(15000ms)</summary>
        public const int EnqWaitTimeout = 15 * 1000;

        /// <summary>Astm默认的Enquiry接受超时时间(10000ms)</summary>
        public const int EnqNakRetryTimeout = 10 * 1000;

        /// <summary>Astm默认的Enquiry接受超时时间(1000ms)</summary>
        public const int EnqExpectedRetryTimeout = 1 * 1000;

        /// <summary>Astm默认的Frame ack接受超时时间(15000ms)</summary>
        public const int FrameAckWaitTimeout = 15 * 1000;

        /// <summary>Astm默认的Frame发送失败，重新发送的最大次数(6)</summary>
        public const int MaxSendFrameRetryCount = 6;

        /// <summary>
        /// Equals MaxFrameRecordPartLength plus seven: STX, frame number, terminator, two checksum
        /// characters, CR and LF, as ToSendFrame lays them out.
        /// </summary>
        public const int MaxFrameWithControlChar = 247;

        public const int MaxFrameRecordPartLength = 240;

        public const int FrameEotSuspendTime = 150 * 1000;

        public const int WaitResponseTimeout = 30 * 1000;
    }
}
