/*
 * Maps HL7 segment identifiers to prototype segment objects and hands out fresh copies bound to a
 * given message. The table is built once, on first use of the class, and every prototype is owned
 * by a single placeholder message. Callers get their own instance through Clone(owner), so the
 * private prototypes are never handed out directly.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    using System.Collections.Generic;

    public sealed class HemaSegTypes
    {
        public const string Msh = "MSH";
        public const string Msa = "MSA";
        public const string Pid = "PID";
        public const string PV1 = "PV1";
        public const string Obr = "OBR";
        public const string Obx = "OBX";
        public const string Orc = "ORC";
        public const string Qrd = "QRD";
        public const string Qrf = "QRF";
        public const string Err = "ERR";

        static readonly Dictionary<string, ILisMsgSegment> maps = Init();

        private HemaSegTypes()
        {
        }

        public static bool Contains(string segType)
        {
            // The null or empty guard is needed because Dictionary.ContainsKey throws on a null
            // key.
            if (string.IsNullOrEmpty(segType))
            {
                return false;
            }

            // Lookup uses the default, case-sensitive comparer, so "MSH" is found and "msh" is
            // not.
            return maps.ContainsKey(segType);
        }

        public static bool TryGetSeg(string segType, LisMessage owner, out ILisMsgSegment segment)
        {
            segment = null;
            if (string.IsNullOrEmpty(segType))
            {
                return false;
            }

            if (owner == null)
            {
                return false;
            }

            ILisMsgSegment seg = null;
            if (!maps.TryGetValue(segType, out seg))
            {
                return false;
            }

            // Cloning gives the caller a segment owned by owner rather than the shared prototype.
            segment = seg.Clone(owner);
            return true;
        }

        private static Dictionary<string, ILisMsgSegment> Init()
        {
            var msg = new HemaLisMessage(null);
            var dic = new Dictionary<string, ILisMsgSegment>(10);
            dic[Msh] = new HemaMsh(msg);
            dic[Msa] = new HemaMsgAck(msg);
            dic[Obr] = new HemaObr(msg);
            dic[Obx] = new HemaObx(msg);
            dic[Orc] = new HemaOrc(msg);
            dic[Pid] = new HemaPid(msg);
            dic[PV1] = new HemaPv1(msg);
            dic[Qrd] = new HemaQrd(msg);
            dic[Qrf] = new HemaQrf(msg);
            dic[Err] = new HemaErr(msg);
            return dic;
        }
    }
}
