/*
 * A collection of sample models plus a list of added sample strings. The copy constructor
 * deep-copies the sample models and copies the string list, and Clone delegates to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 结果核对样本集合，用于向设备下载半自动化结果核对
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencySampleCollectionModel : ICloneable
    {
        /// <summary>
        /// Both lists start empty, so a new instance is ready for Add calls.
        /// </summary>
        public ConsistencySampleCollectionModel()
        {
            SampleModel = new List<ConsistencySampleModel>();
            AddSamples = new List<string>();
        }

        public ConsistencySampleCollectionModel(ConsistencySampleCollectionModel srcModel)
        {
            if (srcModel == null)
            {
                throw new ArgumentNullException("srcModel");
            }

            // Each sample model is cloned through its copy constructor; a null list stays null.
            SampleModel = srcModel.SampleModel == null
                ? null
                : srcModel.SampleModel.Select(n => (ConsistencySampleModel)n.Clone()).ToList();
            // Strings are immutable, so a new list of the same references is an independent copy.
            // AddSamples has no DataMember attribute, so the data contract serializer leaves it
            // out.
            AddSamples = srcModel.AddSamples == null ? null : new List<string>(srcModel.AddSamples);
        }
        /// <summary>
        /// 要半自动化的样本集合
        /// </summary>
        [DataMember]
        public List<ConsistencySampleModel> SampleModel { get; set; }
        /// <summary>
        /// 要半自动化的新增样本列表
        /// </summary>
        public List<string> AddSamples { get; set; }
        /// <summary>
        /// 克隆一个新的ConsistencySampleCollectionModel对象
        /// </summary>
        /// <returns>新的ConsistencySampleCollectionModel对象</returns>
        public object Clone()
        {
            return new ConsistencySampleCollectionModel(this);
        }
    }
}
