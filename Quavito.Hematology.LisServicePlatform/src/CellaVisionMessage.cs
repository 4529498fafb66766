using Quavito.Hematology.Utility;
using System.Globalization;
using System.Linq;
using System;
using System.Text;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Media CellaVision Message
    /// </summary>
    public class CellaVisionMessage : LisAstmMessage
    {
        /// <summary>
        /// Constructor with a 'ILisLogger' and a 'Encoding'.
        /// </summary>
        /// <param name="srcLogger">Logger instance.</param>
        /// <param name="srcEncoder">Encoding instance.</param>
        public CellaVisionMessage(ILisLogger srcLogger, Encoding srcEncoder)
            : base(srcLogger)
        {
            // Replaces whatever encoder the base constructor set.
            this.Encoder = srcEncoder;
        }

        /// <summary>
        /// 'DateTimeFormatInfo' of analyzer.
        /// </summary>
        public override DateTimeFormatInfo DateTimeFormatInfo
        {
            // Dates are formatted and parsed culture-independently.
            get { return CultureInfo.InvariantCulture.DateTimeFormat; }
        }

        /// <summary>
        /// Update attribute (MsgType) from content(tcontent).
        /// </summary>
        /// <returns>Return true if MsgType is recognized.</returns>
        protected override bool TryUpdateAttribute()
        {
            var tcontent = this.Content;
            if (tcontent == null)
            {
                LisRecorder.RecordInfo(this.internalLogger, "CVMessage.tcontent is null");
                return false;
            }
            if (tcontent.Count < 1)
            {
                LisRecorder.RecordInfo(this.internalLogger, "AstmMessage.tcontent.Count < 1");
                return false;
            }

            var temps = tcontent.Select(r => LisAstmMessage.GetRecordType(r)).ToArray();

            // Any Q record makes the message a command, whatever its O records hold.
            if (temps.Contains("Q"))
            {
                MsgType = LisMsgType.Cmd;
            }
            else
            {
                // Otherwise field 26 of the first O record decides: Q or Y means an
                // acknowledgement. A missing O record or field gives an empty string, which means
                // an event.
                AstmMso tmso = this.FindMso(tcontent);
                string typePro = (null == tmso) ? (string.Empty) : tmso.GetFieldOrDefault(26, string.Empty);
                bool tisAck = (typePro == "Q" || typePro == "Y");
                if (tisAck)
                {
                    MsgType = LisMsgType.Ack;
                }
                else
                {
                    MsgType = LisMsgType.Evt;
                }
            }

            return true;
        }
        
        /// <summary>
        /// find mso in records
        /// </summary>
        /// <param name="records"></param>
        /// <returns></returns>
        private AstmMso FindMso(StringList records)
        {
            // Only the first O record is examined.
            string tmsoText = records.FirstOrDefault(r => (LisAstmMessage.GetRecordType(r) == "O"));//the first O is about samplenumber
            if (tmsoText == null)
            {
                return null;
            }

            AstmMso tmso = new AstmMso(this);
            tmso.TryUpdate(tmsoText);
            return tmso;
        }
    }
}
