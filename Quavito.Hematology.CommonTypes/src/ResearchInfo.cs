/*
 * Holds a research flag and a free-text remark for data-contract serialization; they default to
 * false and an empty string. Clone returns a new instance with both values copied.
 */
using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class ResearchInfo : ICloneable
    {
        public ResearchInfo()
        {
            ResearchRemark = string.Empty;
            ResearchTag = false;
        }

        [DataMember]
        public Boolean ResearchTag { get; set; }

        [DataMember]
        public String ResearchRemark { get; set; }

        /// <summary>
        /// Strings are immutable, so sharing the remark reference still gives an independent copy.
        /// </summary>
        public Object Clone()
        {
            return new ResearchInfo
                       {
                           ResearchRemark = this.ResearchRemark,
                           ResearchTag = this.ResearchTag
                       };
        }

        public override string ToString()
        {
            return string.Format("ResearchTag = {0}, ResearchRemark = {1}", ResearchTag, ResearchRemark);
        }
    }
}
