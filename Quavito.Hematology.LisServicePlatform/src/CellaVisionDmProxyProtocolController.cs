/*
 * Forwards the raw bytes of a successfully received last message to a proxy object supplied at
 * construction, after the base controller has handled that message. The raw message arrives as a
 * list of byte chunks and is flattened into one array before forwarding. Nothing is forwarded when
 * the proxy or the raw message is null.
 */
using System.Net.Sockets;
using System.Text;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
  {
    #region Class CellaVisionDmProxyProtocolControl
    public class CellaVisionDmProxyProtocolController : CellaVisionProtocolController
      {
        private CellaVisionDmProxy proxy;

        public CellaVisionDmProxyProtocolController(CellaVisionDmProxy srcProxy, ILisStream stream, Encoding srcEncoding)
          : base(stream, srcEncoding)
          {
            this.proxy = srcProxy;
          }

        /// <summary>
        /// on got last message ok from external plugin
        /// </summary>
        /// <param name="msg"></param>
        protected override void OnGotLastMessageOK(LisMessage msg, BytesList rawMessage)
          {
            // The base handling runs first, so the proxy is notified only after it returns.
            base.OnGotLastMessageOK(msg, rawMessage);
            // The field is read once, so the null check and the call inside the lambda use the
            // same reference.
            var currentProxy = this.proxy;
            if (currentProxy == null)
              {
                return;
              }

            //construct rawmessagebytes
            byte[] rawMessageBytes = rawMessage == null ? null : rawMessage.SelectMany(f => f).ToArray();
            CodeSnippets.ExecuteIf(rawMessageBytes != null, () =>
            {
              // The chunks arrive concatenated in order; for example, chunks {1,2} and {3} are
              // passed as {1,2,3}.
              currentProxy.NotifyGotLastMessageOK(rawMessageBytes);
            });
            return;
          }



      }
    #endregion
  }
