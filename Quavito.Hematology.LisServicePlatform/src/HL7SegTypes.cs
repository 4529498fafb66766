/*
 * Holds the known HL7 segment type codes and a table of prototype segments, so a code can be
 * turned into a new segment bound to a given message. HL7KeyWord collects the framing bytes, the
 * default separators, and the acknowledgement codes used elsewhere.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.LisServicePlatform
{
    public sealed class HL7SegTypes
    {
        private HL7SegTypes()
        {
        }
        public const string Msh = @"MSH";
        public const string Msa = @"MSA";
        public const string Pid = @"PID";
        public const string PV1 = @"PV1";
        public const string Obr = @"OBR";
        public const string Obx = @"OBX";
        public const string Nte = @"NTE";
        public const string Orc = @"ORC";
        public static bool Contains(string segType)
        {
            if(string.IsNullOrEmpty(segType))
            {
                return false;
            }
            // The table uses the default string comparer, which is case-sensitive, so "msh" is not
            // found while "MSH" is.
            return maps.ContainsKey(segType);
        }
        public static bool TryGetSeg(string segType, LisMessage owner, out ILisMsgSegment segment)
        {
            segment = null;
            if(string.IsNullOrEmpty(segType))
            {
                return false;
            }
            if(owner == null)
            {
                return false;
            }
            ILisMsgSegment seg = null;
            if(!maps.TryGetValue(segType, out seg))
            {
                return false;
            }
            // Each caller gets its own segment from Clone(owner). The shared prototype itself is
            // never handed out.
            segment = seg.Clone(owner);
            return true;
        }
        static Dictionary<string, ILisMsgSegment> Init()
        {
            // The prototypes need an LisHL7Message owner, because HL7Msh's constructor rejects any
            // other type.
            LisHL7Message message = new LisHL7Message(null);
            Dictionary<string, ILisMsgSegment> segs = new Dictionary<string, ILisMsgSegment>();
            segs[Msh] = new HL7Msh(message);
            segs[Msa] = new HL7MsgAck(message);
            segs[Obr] = new HL7Obr(message);
            segs[Obx] = new HL7Obx(message);
            segs[Orc] = new HL7Orc(message);
            segs[Pid] = new HL7Pid(message);
            segs[PV1] = new HL7PV1(message);
            segs[Nte] = new HL7NTE(message);
            return segs;
        }

        /// <summary>
        /// Initialized once, when the type is first used.
        /// </summary>
        private static readonly Dictionary<string, ILisMsgSegment> maps = Init();
    }

    public sealed class HL7KeyWord
    {
        private HL7KeyWord()
        {

        }

        /// <summary>
        /// The framing bytes that HL7ProtocolController writes around a message and looks for when
        /// parsing received bytes.
        /// </summary>
        public const byte FrmCtrlSB = 0xB;
        public const byte FrmCtrlEB = 0x1C;
        public const byte FrmCtrlCR = 0x0D;
        public const int FrameMaxLenth = 64000;
        public const long FrameTailLength = 2L;

        //上下位机通信控制码
        public const byte CtrllEot = 0x04;
        public const byte CtrllEnq = 0x05;
        public const byte CtrllAck = 0x06;
        public const byte CtrllNak = 0x15;



        public const char FieldSeparator = '|';
        public const char ComponentSeparator = '^';
        public const char SubcomponentSeperator = '&';
        public const char RepeatSeparator = '~';
        public const char EscapeSeparator = '\\';
        public const char SegmentEnd = '\r';

        /// <summary>
        /// AcceptedCode is the code written into an acknowledgement segment when acknowledging an
        /// event message.
        /// </summary>
        public const string AcceptedCode = @"AA";
        public const string RejectedCode = @"AR";
    }
}
