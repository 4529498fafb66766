/*
 * Holds the state that LisClientProxy shares between calling threads and its worker: the
 * environment, the controller, the sending flag, the task in progress and the last seen stream.
 */
using System;

namespace Quavito.Hematology.LisServicePlatform
{
    class LisClientProxyContext
    {
        public LisEnvironment Environment { get; set; }
        public IProtocolController Controller { get; set; }
        public bool IsSending { get; set; }
        public LisSendTask DoingTask { get; set; }

        private ILisStream lastestStream;
        public ILisStream LastestStream
        {
            get { return this.lastestStream; }
            set { this.lastestStream = value; }
        }
    }
}
