/*
 * Pairs one chunk of a record's bytes with a flag saying whether it ends that record; ToSendFrame
 * closes a flagged chunk with ETX and any other with ETB.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public class AstmSendFrameRecord
    {
        private byte[] recordPart;
        private bool isLastFrame = true;

        public AstmSendFrameRecord(byte[] srcRecordPart, bool srcIsLastFrame)
        {
            recordPart = srcRecordPart;
            isLastFrame = srcIsLastFrame;
        }

        public byte[] RecordPart
        {
            get { return recordPart; }
            set { recordPart = value; }
        }

        public bool IsLastFrame
        {
            get { return isLastFrame; }
            set { isLastFrame = value; }
        }
    }
}
