/*
 * Carries one analyzer's identifier and its racks with their tubes as a data contract. It offers a
 * clone that copies the rack list and each rack's tube list, plus value equality over both
 * properties with a hash taken from the analyzer identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 采样架和试管信息。
    /// </summary>
    [DataContract(Namespace = ApplicationsNameSpace.ClientServiceBasicNameSpace)]
    public class RackCacheDisplayModel : IEquatable<RackCacheDisplayModel>
    {
        /// <summary>
        /// 获取或设置试管架信息。
        /// </summary>
        [DataMember]
        public List<RackDisplayModel> RackInfos { get; set; }

        /// <summary>
        /// 获取或设置仪器编号。
        /// </summary>
        [DataMember]
        public string AnalyzerIdentifier { get; set; }

        /// <summary>
        ///  ==
        /// </summary>
        public static bool operator ==(RackCacheDisplayModel obj1, RackCacheDisplayModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        ///  !=
        /// </summary>
        public static bool operator !=(RackCacheDisplayModel obj1, RackCacheDisplayModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        ///  clone
        /// </summary>
        public RackCacheDisplayModel LightClone()
        {
            // Each rack is cloned through RackDisplayModel.LightClone, so the racks and their tube
            // lists are new but the tube objects are shared with the source; a null entry in
            // RackInfos makes this throw NullReferenceException.
            return new RackCacheDisplayModel()
                {
                    RackInfos = this.RackInfos == null ? null : this.RackInfos.Select(i => i.LightClone()).ToList(),
                    AnalyzerIdentifier = this.AnalyzerIdentifier
                };
        }

        #region IEquatable方法
        /// <summary>
        /// 根据属性是否相等判断两个对象是否相等。
        /// </summary>
        /// <param name="other">要比对的另外一个对象。</param>
        /// <returns>是否相等。</returns>
        public bool Equals(RackCacheDisplayModel other)
        {
            // Rack lists are compared through CollectionAdditory.OrderEqualsIncludingNull and the
            // identifier with ordinal string equality, under which null and empty differ.
            return (!ReferenceEquals(other, null) 
                && CollectionAdditory.OrderEqualsIncludingNull<RackDisplayModel>(this.RackInfos, other.RackInfos)
                && this.AnalyzerIdentifier == other.AnalyzerIdentifier);
        }
        #endregion

        #region Object重载的方法
        /// <summary>
        /// 根据属性是否相等判断两个对象是否相等。
        /// </summary>
        /// <param name="obj">要比对的另外一个对象。</param>
        /// <returns>是否相等。</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as RackCacheDisplayModel);
        }

        public override int GetHashCode()
        {
            // Hashes only AnalyzerIdentifier, which Equals also requires to match, so equal models
            // hash alike; a null identifier gives 0.
            if (this.AnalyzerIdentifier == null)
            {
                return 0;
            }

            return this.AnalyzerIdentifier.GetHashCode();
        }
        #endregion
    }
}
