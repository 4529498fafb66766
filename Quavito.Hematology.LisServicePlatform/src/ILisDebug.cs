/*
 * Debug-trace contract: Begin and End open and close a trace, Append adds raw bytes or text, and a
 * received message can be recorded with its result.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.LisServicePlatform
{
    public interface ILisDebug
    {
        #region public methods
        void Begin(object data);

        void Append(byte[] buffer, int offset, int size);

        void Append(string msg);

        void End(object data);

        void RecordReceivedResult(List<byte[]> message, object result);
        #endregion public methods
    }
}
