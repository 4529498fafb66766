using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// LIS protocol controller for 'Minimal Lower Layer Protocol in HL7'.
    /// </summary>
    public class BriefProtocolController : MllpProtocolController
    {
        /// <summary>
        /// Constructor with a 'ILisStream'.
        /// </summary>
        /// <param name="stream">stream instance.</param>
        public BriefProtocolController(ILisStream stream)
            : base(stream)
        {
        }

        /// <summary>
        /// Does it can send 'ACK' message back.
        /// </summary>
        public override bool CanAck
        {
            // No ACK is ever sent, and the setter ignores any assignment.
            get { return false; }
            set { ; } // readonly attribute
        }

        /// <summary>
        /// Create a empty brief message.
        /// </summary>
        /// <returns></returns>
        public override LisMessage CreateEmptyMsg()
        {
            // Frames received by this controller are kept as one undivided string.
            return new LisBriefMessage(this.internalLogger);
        }
    }
}
