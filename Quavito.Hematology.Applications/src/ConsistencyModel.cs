/*
 * Pairs a filter condition with a sample collection as one data contract, so a whole consistency
 * view travels in a single WCF message.
 */
using Quavito.Hematology.CommonTypes;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://service.example/")]
    public class ConsistencyModel
    {
        private ConsistencyFilterCondition filterCondition = new ConsistencyFilterCondition();
        private ConsistencySampleCollectionModel sampleCollectionModel = new ConsistencySampleCollectionModel();

        /// <summary>
        /// Also gives the filter condition an empty group info, so GroupInfo starts non-null.
        /// DataContractSerializer runs no constructors or field initializers on deserialization, so
        /// a received copy holds only what was sent.
        /// </summary>
        public ConsistencyModel()
        {
            this.filterCondition.GroupInfo = new Quavito.Hematology.CommonTypes.ConsistencyGroupInfo();
        }

        /// <summary>
        /// Fields take the arguments as given; a null argument is stored as null, not replaced with
        /// an empty object.
        /// </summary>
        public ConsistencyModel(ConsistencyFilterCondition filterCondition, ConsistencySampleCollectionModel sampleCollectionModel)
        {
            this.filterCondition = filterCondition;
            this.sampleCollectionModel = sampleCollectionModel;
        }

        [DataMember]
        public ConsistencyFilterCondition FilterCondition
        {
            get { return filterCondition; }
            set { filterCondition = value; }
        }

        [DataMember]
        public ConsistencySampleCollectionModel SampleCollectionModel
        {
            get { return sampleCollectionModel; }
            set { sampleCollectionModel = value; }
        }
    }
}
