/*
 * Takes a snapshot of one LIS connection that can be serialized for callers. The constructor
 * copies the identifier, communication info, pending result count and in-use flag from an ILis,
 * and it works out the connected state using the server transmit configuration. After that, the
 * properties only hold those copied values, so later changes on the ILis are not reflected here.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://lab.example/")]
    public class LisModel
    {
        private string identifier = string.Empty;
        
        private bool isConnected;

        private int nonPostedRequestCount;

        private CommunicationInfo communicationInfo;

        private bool isUsing;

        public LisModel(ILis lis)
        {
            if (lis == null)
            {
                throw new ArgumentNullException("lis");
            }

            this.identifier = lis.Identifier;
            this.communicationInfo = lis.CommunicationInfo;

            // The config is read on every construction, so a change to the
            // ReceivingSampleResultFromLIS setting takes effect for models built after it.
            ServerTransmitConfig serverTransmitConfig = ConfigProvider.ReadConfig<ServerTransmitConfig>();
            bool receivingSampleFromLis = serverTransmitConfig.TransmitInfo.ReceivingSampleResultFromLIS;

            // When results are also received from the LIS, the link counts as connected only if
            // both the main connection and the result channel are up. For example, IsConnected
            // true with IsResultChannelConnected false gives false. Otherwise the result channel
            // is ignored.
            this.isConnected = receivingSampleFromLis ? 
                lis.IsConnected && lis.IsResultChannelConnected : lis.IsConnected;

            // The source value is the count of non-posted results, stored here under the
            // request-count name.
            this.nonPostedRequestCount = lis.NonPostedResultCount;
            this.isUsing = lis.IsUsing;
        }

        [DataMember]
        public string Identifier
        {
            get
            {
                return this.identifier;
            }

            set
            {
                this.identifier = value;
            }
        }

        [DataMember]
        public bool IsConnected
        {
            get
            {
                return this.isConnected;
            }

            set
            {
                this.isConnected = value;
            }
        }

        [DataMember]
        public int NonPostedRequestCount
        {
            get
            {
                return this.nonPostedRequestCount;
            }

            set
            {
                this.nonPostedRequestCount = value;
            }
        }

        [DataMember]
        public CommunicationInfo CommunicationInfo
        {
            get
            {
                return this.communicationInfo;
            }

            set
            {
                this.communicationInfo = value;
            }
        }

        [DataMember]
        public bool IsUsing
        {
            get
            {
                return this.isUsing;
            }

            set
            {
                this.isUsing = value;
            }
        }

        /// <summary>
        /// All five backing fields are written out, and communicationInfo appears through its own
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, 
                "LisModel.ToString(identifier={0}, communicationInfo={1}, isConnected={2}, nonPostedRequestCount={3}, isUsing={4})", 
                this.identifier, this.communicationInfo, this.isConnected, this.nonPostedRequestCount, this.isUsing);
        }
    }
}
