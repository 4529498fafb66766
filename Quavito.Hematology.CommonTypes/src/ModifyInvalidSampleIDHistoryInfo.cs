/*
 * Records one correction of a sample ID rejected as invalid: the old ID and instrument serial
 * number, the analysis time, and the new ID and serial number that replaced them. Instances come
 * from a validating constructor, or are duplicated by the copy constructor and Clone, and all five
 * values are DataContract members. Equality compares every field, while hashing uses only the
 * analysis time. ToString renders all five fields.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 修改无效样本编号历史信息
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class ModifyInvalidSampleIDHistoryInfo : IEquatable<ModifyInvalidSampleIDHistoryInfo>, ICloneable
    {
        /// <summary>
        /// These defaults apply on the parameterless path. DataContractSerializer does not run
        /// field initializers, so a member absent from deserialized data stays null or default
        /// instead.
        /// </summary>
        private string oldSampleID = string.Empty;
        private string instrumentSerialNo = string.Empty;
        private DateTime analyzeTime = DateTime.MinValue;
        private string newSampleID = string.Empty;
        private string newSerialNo = string.Empty;

        /// <summary>
        /// 创建一个新的ModifyInvalidSampleIDHistoryInfo的实例
        /// </summary>
        public ModifyInvalidSampleIDHistoryInfo()
            : base()
        {
        }

        /// <summary>
        /// 创建一个新的ModifyInvalidSampleIDHistoryInfo的实例
        /// </summary>
        /// <param name="srcOldSampleID">源旧样本编号</param>
        /// <param name="srcInstrumentSerialNo">源仪器编号</param>
        /// <param name="srcAnalyzeTime">源仪器时间</param>
        /// <param name="srcNewSampleID">源新样本编号</param>
        /// <param name="srcNewSerialNo">源新仪器编号</param>
        public ModifyInvalidSampleIDHistoryInfo(string srcOldSampleID, string srcInstrumentSerialNo, DateTime srcAnalyzeTime, string srcNewSampleID, string srcNewSerialNo)
        {
            // Both sample IDs must be non-empty, but the serial numbers only need to be non-null,
            // so an empty serial number is accepted. Example: ("S1", "", t, "S2", "") builds,
            // while ("S1", "", t, "", "") throws for srcNewSampleID. An empty ID also raises
            // ArgumentNullException rather than ArgumentException.
            if (string.IsNullOrEmpty(srcOldSampleID))
            {
                throw new ArgumentNullException("srcOldSampleID");
            }
            if (srcInstrumentSerialNo == null)
            {
                throw new ArgumentNullException("srcInstrumentSerialNo");
            }
            if (string.IsNullOrEmpty(srcNewSampleID))
            {
                throw new ArgumentNullException("srcNewSampleID");
            }
            if (srcNewSerialNo == null)
            {
                throw new ArgumentNullException("srcNewSerialNo");
            }
            this.oldSampleID = srcOldSampleID;
            this.instrumentSerialNo = srcInstrumentSerialNo;
            this.analyzeTime = srcAnalyzeTime;
            this.newSampleID = srcNewSampleID;
            this.newSerialNo = srcNewSerialNo;
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="src">源修改无效样本编号历史信息</param>
        public ModifyInvalidSampleIDHistoryInfo(ModifyInvalidSampleIDHistoryInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            // All fields are strings or a DateTime, and strings cannot change in place, so copying
            // the values gives a fully independent copy.
            this.oldSampleID = src.oldSampleID;
            this.instrumentSerialNo = src.instrumentSerialNo;
            this.analyzeTime = src.analyzeTime;
            this.newSampleID = src.newSampleID;
            this.newSerialNo = src.newSerialNo;
        }

        /// <summary>
        /// 旧样本编号
        /// </summary>
        [DataMember]
        public string OldSampleID
        {
            get
            {
                return this.oldSampleID;
            }
            // Setters do no checks, so the constructor's non-empty and non-null rules hold only
            // for values passed at construction.
            set
            {
                this.oldSampleID = value;
            }
        }

        /// <summary>
        /// 仪器编号
        /// </summary>
        [DataMember]
        public string InstrumentSerialNo
        {
            get
            {
                return this.instrumentSerialNo;
            }
            set
            {
                this.instrumentSerialNo = value;
            }
        }

        /// <summary>
        /// 仪器时间
        /// </summary>
        [DataMember]
        public DateTime AnalyzeTime
        {
            get
            {
                return this.analyzeTime;
            }
            set
            {
                this.analyzeTime = value;
            }
        }

        /// <summary>
        /// 新样本编号
        /// </summary>
        [DataMember]
        public string NewSampleID
        {
            get
            {
                return this.newSampleID;
            }
            set
            {
                this.newSampleID = value;
            }
        }

        /// <summary>
        /// 新仪器编号
        /// </summary>
        [DataMember]
        public string NewSerialNo
        {
            get
            {
                return this.newSerialNo;
            }
            set
            {
                this.newSerialNo = value;
            }
        }

        /// <summary>
        /// 等号运算符
        /// </summary>
        /// <param name="obj1">左操作数</param>
        /// <param name="obj2">右操作数</param>
        /// <returns>等于时返回true，否则返回false</returns>
        public static bool operator ==(ModifyInvalidSampleIDHistoryInfo obj1, ModifyInvalidSampleIDHistoryInfo obj2)
        {
            // Delegates to ObjectHelper.Equals; the != operator below is its exact negation.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 不等运算符
        /// </summary>
        /// <param name="obj1">左操作数</param>
        /// <param name="obj2">右操作数</param>
        /// <returns>不等于时返回true，否则返回false</returns>
        public static bool operator !=(ModifyInvalidSampleIDHistoryInfo obj1, ModifyInvalidSampleIDHistoryInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 复制方法
        /// </summary>
        /// <returns>复制对象</returns>
        public object Clone()
        {
            // Goes through the copy constructor, so it returns a distinct object with the same
            // five values.
            return new ModifyInvalidSampleIDHistoryInfo(this);
        }

        /// <summary>
        /// 是否与另一个实例相等
        /// </summary>
        /// <param name="other">另一个实例</param>
        /// <returns>相等时返回true，否则返回false</returns>
        public bool Equals(ModifyInvalidSampleIDHistoryInfo other)
        {
            // A null argument yields false. Otherwise all five fields must match: strings compare
            // by ordinal value, and DateTime equality compares ticks only, so two times differing
            // only in Kind count as equal.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.oldSampleID == other.oldSampleID
                && this.instrumentSerialNo == other.instrumentSerialNo
                && this.analyzeTime == other.analyzeTime
                && this.newSampleID == other.newSampleID
                && this.newSerialNo == other.newSerialNo;
        }

        /// <summary>
        /// 是否与另一个对象相等
        /// </summary>
        /// <param name="obj">另一个对象</param>
        /// <returns>相等时返回true，否则返回false</returns>
        public override bool Equals(object obj)
        {
            // An object of any other type becomes null through the as cast, so it compares
            // unequal.
            return this.Equals(obj as ModifyInvalidSampleIDHistoryInfo);
        }

        /// <summary>
        /// 取哈希值的方法
        /// </summary>
        /// <returns>哈希值</returns>
        public override int GetHashCode()
        {
            // Only the analysis time feeds the hash. Equal instances always share it, so the hash
            // agrees with Equals, and corrections recorded at the same time share a hash.
            return this.analyzeTime.GetHashCode();
        }

        /// <summary>
        /// 输出成字符串
        /// </summary>
        /// <returns>字符串</returns>
        public override string ToString()
        {
            // Formatted with the current culture, so the analysis time text varies by locale; the
            // other four values are inserted as is, and a null prints as empty text.
            return string.Format(
                CultureInfo.CurrentCulture,
                "ModifyInvalidSampleIDHistoryInfo(oldSampleID={0}, instrumentSerialNo={1}, analyzeTime={2}, newSampleID={3}, newSerialNo={4})",
                this.oldSampleID,
                this.instrumentSerialNo,
                this.analyzeTime,
                this.newSampleID,
                this.newSerialNo);
        }
    }
}
