/*
 * An instrument serial number and the test IDs to analyse on it. The copy constructor copies the
 * ID list, and Clone delegates to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 结果核对进行半自动化分析时下载的测试实体
    /// </summary>
     [DataContract(Namespace = "http://hemolab.example/")]
    public class ConsistencyTestModel : ICloneable
    {
        public ConsistencyTestModel()
        {
            InstrumentSerialNo = string.Empty;
            TestIds = new List<string>();
        }


        /// <summary>
        /// The list starts with exactly the one ID passed in; neither argument is checked for null.
        /// </summary>
        public ConsistencyTestModel(string serialNo, string testId)
        {
            InstrumentSerialNo = serialNo;
            TestIds = new List<string>();
            TestIds.Add(testId);
        }

        public ConsistencyTestModel(ConsistencyTestModel src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            InstrumentSerialNo = src.InstrumentSerialNo;
            // The IDs go into a new list, so the copy can be edited without changing the source.
            TestIds = new List<string>(src.TestIds);
        }
        /// <summary>
        /// 要半自动化分析的测试仪器序列号
        /// </summary>
         [DataMember]
        public string InstrumentSerialNo { get; set; }
        /// <summary>
        /// 要半自动化分析的测试标识
        /// </summary>
         [DataMember]
        public List<string> TestIds { get; set; }

        public object Clone()
        {
            // Delegates to the copy constructor, so the clone gets its own ID list.
            return new ConsistencyTestModel(this);
        }
    }
}
