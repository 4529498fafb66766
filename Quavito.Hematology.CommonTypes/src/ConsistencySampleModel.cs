/*
 * A sample identifier, creation time and list of test models. The copy constructor deep-copies the
 * test models, and Clone delegates to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 结果核对进行半自动化分析时下载的样本实体
    /// </summary>
    [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencySampleModel : ICloneable
    {
        /// <summary>
        /// Defaults are an empty identifier, DateTime.MinValue and an empty test list.
        /// </summary>
        public ConsistencySampleModel()
        {
            SampleIdentifier = string.Empty;
            CreateTime = DateTime.MinValue;
            TestModels = new List<ConsistencyTestModel>();
        }

        /// <summary>
        /// Starts with an empty test list for the caller to fill; the identifier is not checked.
        /// </summary>
        public ConsistencySampleModel(string identifier, DateTime crateTime)
        {
            SampleIdentifier = identifier;
            CreateTime = crateTime;
            TestModels = new List<ConsistencyTestModel>();
        }

        public ConsistencySampleModel(ConsistencySampleModel src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            SampleIdentifier = src.SampleIdentifier;
            CreateTime = src.CreateTime;
            // Each test model is cloned, so the copy's list and items are independent; a null list
            // stays null.
            TestModels =
                src.TestModels == null ? null : src.TestModels.Select(n => (ConsistencyTestModel)n.Clone()).ToList();
        }
        /// <summary>
        /// 样本标识
        /// </summary>
        [DataMember]
        public string SampleIdentifier { get; set; }
        /// <summary>
        /// 样本创建时间
        /// </summary>
        [DataMember]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 结果核对测试集合
        /// </summary>
        [DataMember]
        public List<ConsistencyTestModel> TestModels { get; set; }

        public object Clone()
        {
            // Throws only when src is null, which cannot happen for this.
            return new ConsistencySampleModel(this);
        }
    }
}
