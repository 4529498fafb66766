/*
 * Gathers protocol constants: framing and control bytes, a frame length limit, the HL7-style
 * field, component, subcomponent, repeat and escape separators, the segment terminator, and
 * acknowledgment codes. The private constructor stops the class from being instantiated.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public sealed class HemaKeyWord
    {
        public const byte FrmCtrlSB = 0x0B;
        public const byte FrmCtrlEB = 0x1C;
        public const byte FrmCtrlCR = 0x0D;
        public const int FrameMaxLenth = 64000;
        public const long FrameTailLength = 2;
        public const byte CtrllEot = 0x04;
        public const byte CtrllEnq = 0x05;
        public const byte CtrllAck = 0x06;
        public const byte CtrllNak = 0x15;

        /// <summary>
        /// 字段分隔符
        /// </summary>
        public const char FieldSeparator = '|';
        public const char ComponentSeparator = '^';
        public const char SubcomponentSeperator = '&';
        public const char RepeatSeparator = '~';
        public const char EscapeSeparator = '\\';
        public const char SegmentEnd = '\x0D';

        /// <summary>
        /// AA and AR are the HL7 acknowledgment codes for accepted and rejected.
        /// </summary>
        public const string AcceptedCode = "AA";
        public const string RejectedCode = "AR";

        private HemaKeyWord()
        {
        }
    }
}
