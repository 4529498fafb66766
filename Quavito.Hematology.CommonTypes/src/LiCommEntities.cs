/*
 * Defines patient and quality-control entities, attributes and lookups for QC channel types, and
 * performance verification configuration. PatientIdentifier, QCResultInfo, QualityInfo and
 * LJQCRetrospect clone through copy constructors. Those three QC classes and the two performance
 * verification classes compare by content in a typed Equals, route == and != to
 * ObjectHelper.Equals, and hash on a value that Equals also covers. InstrumentQCChannelTypeHelper
 * loads attributes placed on InstrumentQCChannelType members into static dictionaries when the
 * class is first used, then answers LJ file limit, level and A1c mode lookups from them.
 * PerformanceVerifyConfig nests a PerformanceVerifySpecification inside its store dictionary, and
 * the specification saves its parameter names as an ordered array node.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 病人标示信息
    /// </summary>
    public class PatientIdentifier : ICloneable
    {
        /// <summary>
        /// 病人号
        /// </summary>
        private string patientId = string.Empty;

        /// <summary>
        /// 名
        /// </summary>
        private string firstName = string.Empty;

        /// <summary>
        /// 姓
        /// </summary>
        private string lastName = string.Empty;

        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="srcPatientID"> 病人PatientID.</param>
        /// <param name="srcFirstName">病人名.</param>
        /// <param name="srcLastName">病人姓.</param>
        public PatientIdentifier(string srcPatientID, string srcFirstName, string srcLastName)
        {
            // All three parts are rejected when null here, but the property setters below accept
            // null, so a null can still reach the fields after construction.
            if (srcPatientID == null)
            {
                throw new ArgumentNullException("srcPatientID");
            }

            if (srcFirstName == null)
            {
                throw new ArgumentNullException("srcFirstName");
            }

            if (srcLastName == null)
            {
                throw new ArgumentNullException("srcLastName");
            }

            patientId = srcPatientID;
            firstName = srcFirstName;
            lastName = srcLastName;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="src">PatientIdentifier原对象</param>
        public PatientIdentifier(PatientIdentifier src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Strings are immutable, so sharing the references gives a copy that no later change
            // to src can affect.
            patientId = src.patientId;
            firstName = src.firstName;
            lastName = src.lastName;
        }


        /// <summary>
        /// 判断病例标识信息是否为空
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Only the patient id decides emptiness. An identifier built as ("", "A", "B") is
                // empty, while one with id "1" and empty names is not.
                return String.IsNullOrEmpty(patientId);
            }
        }


        /// <summary>
        /// 获取或设置病人号
        /// </summary>
        public string PatientID
        {
            get
            {
                return patientId;
            }
            set
            {
                patientId = value;
            }
        }

        /// <summary>
        /// 获取或设置名
        /// </summary>
        public string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                firstName = value;
            }
        }

        /// <summary>
        /// 获取或设置姓
        /// </summary>
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
            }
        }

        #region ICloneable 成员

        /// <summary>
        /// 克隆.
        /// </summary>
        /// <returns>克隆.</returns>
        public object Clone()
        {
            // PatientIdentifier overrides neither Equals nor ==, so a clone compares unequal to
            // its source by both.
            return new PatientIdentifier(this);
        }

        #endregion

        /// <summary>
        /// 转换成字符串
        /// </summary>
        /// <returns>转换后的字符串</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "PatientIdentifier(patientId={0}, firstName={1}, lastName={2})",
                patientId,
                firstName,
                lastName);
        }


    }

    /// <summary>
    /// 质控信息类 此类用于存储质控号、日期、时间、工作人员等信息
    /// </summary>
    public class QCResultInfo : ICloneable, IEquatable<QCResultInfo>
    {
        /// <summary>
        /// 构造
        /// </summary>
        public QCResultInfo()
        {
            this.isTestDateActiveEdited = false;
            this.isTestTimeActiveEdited = false;
            // The parameter collection is created here, and other members use it without a null
            // check: Clear, the getter and the copy constructor all call methods on it.
            this.testParameters = new Parameters();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcInfo">原质控信息，不可为空</param>
        public QCResultInfo(QCResultInfo srcInfo)
        {
            // srcInfo is used without a null check, so a null source raises NullReferenceException
            // rather than ArgumentNullException.
            this.testTime = srcInfo.testTime;
            this.tester = srcInfo.tester;
            this.isTestDateActiveEdited = srcInfo.isTestDateActiveEdited;
            this.isTestTimeActiveEdited = srcInfo.isTestTimeActiveEdited;
            // The parameter collection is cloned, so the copy holds its own Parameters
            // instance, separate from the source.
            this.testParameters = (Parameters)srcInfo.testParameters.Clone();
        }

        /// <summary>
        /// 获取或者设置质控日期时间
        /// </summary>
        public DateTime? TestTime
        {
            get
            {
                return this.testTime;
            }
            set
            {
                this.testTime = value;
            }
        }

        /// <summary>
        /// 获取或者设置操作员
        /// </summary>
        public string Tester
        {
            get
            {
                return this.tester;
            }
            set
            {
                this.tester = value;
            }
        }

        /// <summary>
        /// 获取或设置质控日期是否被手动改变过
        /// </summary>
        public bool IsTestDateActiveEdited
        {
            get
            {
                return this.isTestDateActiveEdited;
            }
            set
            {
                this.isTestDateActiveEdited = value;
            }
        }
        
        /// <summary>
        /// 获取或设置质控时间是否被手动改变过
        /// </summary>
        public bool IsTestTimeActiveEdited
        {
            get
            {
                return this.isTestTimeActiveEdited;
            }
            set
            {
                this.isTestTimeActiveEdited = value;
            }
        }

        /// <summary>
        /// 获取或者设置质控参数集合
        /// </summary>
        public Parameters TestParameters
        {
            get
            {
                // The getter returns a clone, so changes made to the returned collection are not
                // stored. Callers must assign the edited collection back through the setter, which
                // clones it again.
                return (Parameters)this.testParameters.Clone();
            }
            set
            {
                // The stored collection is a clone of value, so the caller's instance stays
                // independent. A null value throws NullReferenceException when Clone is called on
                // it.
                this.testParameters = (Parameters)value.Clone();
            }
        }

        /// <summary>
        /// 逻辑等于操作符
        /// </summary>
        /// <param name="obj1">对象1，可以为null</param>
        /// <param name="obj2">对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否相等，包括引用和对象内容比较</returns>
        public static bool operator ==(QCResultInfo obj1, QCResultInfo obj2)
        {
            // Both operators defer to ObjectHelper.Equals, and != is its exact negation.
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 逻辑不等于操作符
        /// </summary>
        /// <param name="obj1">对象1，可以为null</param>
        /// <param name="obj2">对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否不相等，包括引用和对象内容比较</returns>
        public static bool operator !=(QCResultInfo obj1, QCResultInfo obj2)
        {
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 清除质控信息
        /// </summary>
        public void Clear()
        {
            // Resets every field to the values the default constructor leaves, except that the
            // parameter collection is emptied in place rather than replaced. Because the getter
            // hands out clones, no outside holder sees this change.
            this.testTime = null;
            this.tester = String.Empty;
            this.isTestDateActiveEdited = false;
            this.isTestTimeActiveEdited = false;
            this.testParameters.Clear();
        }

        #region ICloneable 成员

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆后的质控信息</returns>
        public object Clone()
        {
            return new QCResultInfo(this);
        }

        #endregion

        #region IEquatable<QCInfo> 成员
        
        /// <summary>
        /// 判断质控信息内容相等
        /// </summary>
        /// <param name="other">另一个质控信息</param>
        /// <returns>如果两个对象内容相同则返回true，否则返回false</returns>
        public bool Equals(QCResultInfo other)
        {
            // All five fields must match. testParameters is compared with the == of the Parameters
            // type, so that type decides whether this is a content or a reference comparison.
            // testTime uses lifted nullable equality: two nulls match, but null and a value do
            // not.
            if (!object.ReferenceEquals(other, null) &&
                this.testTime == other.testTime &&
                this.tester == other.tester &&
                this.isTestDateActiveEdited == other.isTestDateActiveEdited &&
                this.isTestTimeActiveEdited == other.isTestTimeActiveEdited &&
                this.testParameters == other.testParameters)
            {
                   return true;
            }
            return false;
        }
        
        /// <summary>
        /// 判断质控信息内容是否相等
        /// </summary>
        /// <param name="obj">另一个对象，可以为null</param>
        /// <returns>内容相等返回true，否则返回false</returns>  
        public override bool Equals(object obj)
        {
            return Equals(obj as QCResultInfo);
        }

        /// <summary>
        /// 获取Hash码
        /// </summary>
        /// <returns>Hash码</returns>
        public override int GetHashCode()
        {
            // Hashes testTime only, which Equals requires to match, so equal objects hash alike.
            // Infos that share a time but differ elsewhere collide yet stay unequal. A null
            // testTime hashes to 0.
            return testTime.GetHashCode();
        }

        #endregion

        #region fields

        /// <summary>
        /// 或者设置操作员
        /// </summary>
        private string tester = String.Empty;

        /// <summary>
        /// 质控日期是否被手动改变过
        /// </summary>
        private bool isTestDateActiveEdited;

        /// <summary>
        /// 质控时间是否被手动修改过
        /// </summary>
        private bool isTestTimeActiveEdited;

        /// <summary>
        /// 质控时间
        /// </summary>
        private DateTime? testTime = null;

        /// <summary>
        /// 质控参数集合
        /// </summary>
        private Parameters testParameters;
        #endregion
    }

    /// <summary>
    /// QC支持的质控品水平属性
    /// </summary>
    public class SupportQCLevelAttribute : Attribute
    {
        /// <summary>
        /// 通道支持的质控水平
        /// </summary>
        private QCMaterialLevel[] supprotLevels;

        /// <summary>
        /// 构造属性
        /// <param name="supprotLevels">支持质控水平</param>
        /// </summary>
        public SupportQCLevelAttribute(QCMaterialLevel[] supprotLevels)
        {
            // The array is stored by reference and the getter returns that same array, so changing
            // its elements changes what every reader of the attribute sees.
            this.supprotLevels = supprotLevels;
        }

        /// <summary>
        /// 获取支持的质控水平
        /// </summary>
        public QCMaterialLevel[] SupprotLevels
        {
            get
            {
                return this.supprotLevels;
            }
        }
    }
    
    /// <summary>
    /// QC支持的质控分析模式属性
    /// </summary>
    public class SupportA1cQCModeAttribute : Attribute
    {
        /// <summary>
        /// A1c通道支持的质控分析模式
        /// </summary>
        private string supportMode = string.Empty;

        /// <summary>
        /// 构造属性
        /// <param name="supportMode">支持质控分析模式</param>
        /// </summary>
        public SupportA1cQCModeAttribute(string supportMode)
        {
            this.supportMode = supportMode;
        }

        /// <summary>
        /// 获取支持的质控分析模式
        /// </summary>
        public string SupportAnalyseMode
        {
            get
            {
                // GetA1cAnalyseModeSupportQcChannel compares this value with a requested analysis
                // mode using ordinal, case-sensitive string equality.
                return this.supportMode;
            }
        }
    }

    /// <summary>
    /// 指定LJ文件的最大数目.
    /// </summary>
    public class MaxLJFileNOAttribute : Attribute
    {
        /// <summary>
        /// LJ最大FILENO.
        /// </summary>
        private int maxFileNo;

        /// <summary>
        /// 构造.
        /// </summary>
        /// <param name="maxFileNo">LJ最大FILENO.</param>
        public MaxLJFileNOAttribute(int maxFileNo)
        {
            this.maxFileNo = maxFileNo;
        }

        /// <summary>
        /// LJ最大FILENO.
        /// </summary>
        public int MaxFileNo
        {
            get
            {
                // GetLJQcMaxFileNumber collects this value for each single channel type it finds
                // and returns the smallest.
                return this.maxFileNo;
            }
        }
    }

    /// <summary>
    /// 仪器质控通道类型的帮助类.
    /// </summary>
    public static class InstrumentQCChannelTypeHelper
    {
        /// <summary>
        /// 得到指定InstrumentQCChannelType枚举的MaxLJFileNO属性.
        /// </summary>
        /// <param name="channelType">仪器质控通道类型.</param>
        /// <returns>指定InstrumentQCChannelType枚举的MaxLJFileNO属性的最小值.</returns>
        public static int GetLJQcMaxFileNumber(this InstrumentQCChannelType channelType)
        {
            // The channel type is first split by QCChannelTypeConvertor, and each resulting type
            // is looked up on its own in supportQCAttribute. That dictionary is filled once, when
            // the class is first used, so no reflection runs during this call.
            var converted = QCChannelTypeConvertor.ToSeparateQCChannelType(channelType);

            var numbers = new List<int>();

            foreach (var singleChannelType in converted)
            {
                MaxLJFileNOAttribute attribute = null;

                // Types without a MaxLJFileNO attribute are skipped rather than counted as zero.
                if (supportQCAttribute.TryGetValue(singleChannelType, out attribute))
                {
                    numbers.Add(attribute.MaxFileNo);
                }
            }

            // The smallest limit wins, so the result suits every channel involved: limits of 31
            // and 60 give 31. If no type carries the attribute, including when the split yields
            // nothing, 0 is returned.
            if (numbers.Count > 0)
            {
                return numbers.Min();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// A1C通道类型判断
        /// </summary>
        /// <param name="channelType">质控通道.</param>
        /// <returns>true:是A1C通道;false:不是A1C通道</returns>
        public static bool IsA1cQCChannel(this InstrumentQCChannelType channelType)
        {
            // HasFlag(channelType) is true only when every bit set in channelType is also set in
            // A1cSetGroupChannels. A value that combines an A1c channel with any channel outside
            // that group therefore gives false. A channelType whose underlying value is zero
            // always gives true.
            bool isA1cQC = InstrumentQCChannelType.A1cSetGroupChannels.HasFlag(channelType);

            return isA1cQC;
        }

        /// <summary>
        /// 返回通道类型支持的质控水平.
        /// </summary>
        /// <param name="channelType">仪器质控通道类型.</param>
        /// <returns>返回通道类型支持的质控水平.</returns>
        public static QCMaterialLevel[] GetSupportQCLevel(this InstrumentQCChannelType channelType)
        {
            SupportQCLevelAttribute attribute = null;

            // Unlike GetLJQcMaxFileNumber, this looks up the type as given, without splitting, so
            // a combined value matches only if it carries the attribute itself. A miss returns
            // null rather than an empty array, so callers must check for it.
            if (!qcLevelAttribute.TryGetValue(channelType, out attribute))
            {
                return null;
            }

            // Returns the attribute's own array, not a copy.
            return attribute.SupprotLevels;
        }
        
        /// <summary>
        /// 返回A1C分析模式支持的质控通道类型.
        /// </summary>
        /// <param name="analyseMode">分析模式.</param>
        /// <returns>返回质控类型.</returns>
        public static InstrumentQCChannelType GetA1cAnalyseModeSupportQcChannel(string analyseMode)
        {

            // null and empty both give None without searching.
            if (string.IsNullOrEmpty(analyseMode))
            {
                return InstrumentQCChannelType.None;
            }
            else
            {
                // Scans linearly with case-sensitive ordinal comparison and returns the first
                // channel whose declared mode matches. If several channels declare the same mode,
                // which one wins depends on the dictionary's enumeration order.
                foreach (var analyseInfo in a1cSupportModeAttribute)
                {
                    if (analyseInfo.Value.SupportAnalyseMode == analyseMode)
                    {
                        return analyseInfo.Key;
                    }
                }

                return InstrumentQCChannelType.None;               
            }
        }

        /// <summary>
        /// 质控仪器通道支持的FileNO.
        /// </summary>
        private static Dictionary<InstrumentQCChannelType, MaxLJFileNOAttribute> supportQCAttribute
            = ReflectionHelper.ReadStaticAttributes<InstrumentQCChannelType, MaxLJFileNOAttribute>(typeof(InstrumentQCChannelType));

        /// <summary>
        /// 质控仪器通道支持的质控水平.
        /// </summary>
        private static Dictionary<InstrumentQCChannelType, SupportQCLevelAttribute> qcLevelAttribute
            = ReflectionHelper.ReadStaticAttributes<InstrumentQCChannelType, SupportQCLevelAttribute>(typeof(InstrumentQCChannelType));

        /// <summary>
        /// A1c仪器通道支持的质控分析模式
        /// </summary>
        private static Dictionary<InstrumentQCChannelType, SupportA1cQCModeAttribute> a1cSupportModeAttribute
            = ReflectionHelper.ReadStaticAttributes<InstrumentQCChannelType, SupportA1cQCModeAttribute>(typeof(InstrumentQCChannelType));
    }

    /// <summary>
    /// 质控标识信息
    /// </summary>
    public class QualityInfo : ICloneable, IEquatable<QualityInfo>
    {
        /// <summary>
        /// 仪器序列号
        /// </summary>
        private string instrumentSerialNo = string.Empty;

        /// <summary>
        /// 仪器质控通道类型
        /// </summary>
        private InstrumentQCChannelType instrumentQCChannelType = InstrumentQCChannelType.None;

        /// <summary>
        /// 保存质控品进仪器的标识
        /// </summary>
        private string instrumentId = string.Empty;
        
        /// <summary>
        /// 质控品有效期，可为null
        /// </summary>
        private DateTime? validDateTime = null;
        
        /// <summary>
        /// 质控品样本类型，可为null
        /// </summary>
        private SampleMode? sampleMode = null;
        
        /// <summary>
        /// 质控品血液类型，可为null
        /// </summary>
        private BloodMode? bloodMode = null;

        /// <summary>
        /// 质控品分析模式
        /// </summary>
        private string analyseMode = null;
        
        /// <summary>
        /// 质控品类型，可为null
        /// </summary>
        private QCMaterialLevel? level = null;

        /// <summary>
        /// 质控品类型所属来源
        /// </summary>
        private QCType qcType = QCType.LJ;
        
        /// <summary>
        /// 质控人员
        /// </summary>
        private string setter = String.Empty;

        /// <summary>
        /// 质控品文件序号
        /// </summary>
        private string fileNo = String.Empty;

        /// <summary>
        /// 质控品批号
        /// </summary>
        private string lotNo = String.Empty;

        /// <summary>
        /// 默认构造函数.
        /// </summary>
        public QualityInfo()
        {
        }

        /// <summary>
        /// 复制构造函数
        /// </summary>
        /// <param name="srcInfo">原始质控标识信息，不可为null</param>
        public QualityInfo(QualityInfo srcInfo)
        {
            // The null check binds the overloaded operator ==, so it runs through
            // ObjectHelper.Equals rather than a reference comparison.
            if (srcInfo == null)
            {
                throw new ArgumentNullException("srcInfo");
            }

            // Every field is copied, including setter, which has no public property.
            this.instrumentSerialNo = srcInfo.instrumentSerialNo;
            this.instrumentQCChannelType = srcInfo.instrumentQCChannelType;
            this.instrumentId = srcInfo.instrumentId;
            this.setter = srcInfo.setter;
            this.fileNo = srcInfo.fileNo;
            this.lotNo = srcInfo.lotNo;
            this.validDateTime = srcInfo.validDateTime;
            this.sampleMode = srcInfo.sampleMode;
            this.bloodMode = srcInfo.bloodMode;
            this.analyseMode = srcInfo.analyseMode;
            this.level = srcInfo.level;
            this.qcType = srcInfo.qcType;
        }

        /// <summary>
        /// 返回一个空标识信息.
        /// </summary>
        public static QualityInfo Empty
        {
            get
            {
                // Builds a new instance on each call, so callers may modify the result without
                // affecting other users of Empty.
                return new QualityInfo();
            }
        }

        /// <summary>
        /// 获取或者设置仪器序列号
        /// </summary>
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
        /// 获取或者设置仪器质控通道类型
        /// </summary>
        public InstrumentQCChannelType InstrumentQCChannelType
        {
            get
            {
                return this.instrumentQCChannelType;
            }
            set
            {
                this.instrumentQCChannelType = value;
            }
        }  

        /// <summary>
        /// 获取或者设置标识(质控品进仪器的标识，用于达到质控与检测可同时进行的目的)
        /// </summary>
        public string InstrumentId
        {
            get
            {
                return this.instrumentId;
            }
            set
            {
                this.instrumentId = value;
            }
        }

        /// <summary>
        /// 获取或者设置样本类型(可为空，由于不同质控类型的标识信息不一)
        /// </summary>
        public SampleMode? SampleMode
        {
            get
            {
                return this.sampleMode;
            }
            set
            {
                this.sampleMode = value;
            }
        }

        /// <summary>
        /// 获取或设置分析模式
        /// </summary>
        public string AnalyseMode
        {
            get
            {
                return this.analyseMode;
            }
            set
            {
                this.analyseMode = value;
            }
        }

        /// <summary>
        /// 获取或者设置血样类型(可为空，由于不同质控类型的标识信息不一)
        /// </summary>
        public BloodMode? BloodMode
        {
            get
            {
                return this.bloodMode;
            }
            set
            {
                this.bloodMode = value;
            }
        }

        /// <summary>
        /// 获取或者设置文件参数
        /// </summary>
        public string FileNo
        {
            get
            {
                return this.fileNo;
            }
            set
            {
                this.fileNo = value;
            }
        }

        /// <summary>
        /// 获取或设置质控品类型
        /// </summary>
        public QCMaterialLevel? Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }

        /// <summary>
        /// 获取或者设置质控品批号
        /// </summary>
        public string LotNo
        {
            get
            {
                return this.lotNo;
            }
            set
            {
                this.lotNo = value;
            }
        }

        /// <summary>
        /// 获取或者设置质控品有效期.
        /// </summary>
        public DateTime? ValidDateTime
        {
            get
            {
                return this.validDateTime;
            }
            set
            {
                this.validDateTime = value;
            }
        }

        /// <summary>
        /// 获取或者设置质控类型.
        /// </summary>
        public QCType QCType
        {
            get
            {
                return this.qcType;
            }
            set
            {
                this.qcType = value;
            }
        }

        /// <summary>
        /// 清除信息
        /// </summary>
        public void Clear()
        {
            // Restores exactly the field-initializer defaults, so after Clear the object equals
            // QualityInfo.Empty. analyseMode goes back to null while the other strings go back to
            // empty, and Equals treats null and empty as different.
            this.instrumentSerialNo = string.Empty;
            this.instrumentQCChannelType = InstrumentQCChannelType.None;
            this.InstrumentId = String.Empty;
            this.setter = String.Empty;
            this.fileNo = String.Empty;
            this.lotNo = String.Empty;
            this.validDateTime = null;
            this.sampleMode = null;
            this.bloodMode = null;
            this.analyseMode = null;
            this.level = null;
            this.qcType = QCType.LJ;
        }

        #region ICloneable 成员

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆后的质控标识信息</returns>
        public object Clone()
        {
            return new QualityInfo(this);
        }

        #endregion

        #region operators

        /// <summary>
        /// 逻辑等于操作符
        /// </summary>
        /// <param name="obj1">对象1，可以为null</param>
        /// <param name="obj2">对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否相等，包括引用和对象内容比较</returns>
        public static bool operator ==(QualityInfo obj1, QualityInfo obj2)
        {
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 逻辑不等于操作符
        /// </summary>
        /// <param name="obj1">对象1，可以为null</param>
        /// <param name="obj2">对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否不相等，包括引用和对象内容比较</returns>
        public static bool operator !=(QualityInfo obj1, QualityInfo obj2)
        {
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region public method

        /// <summary>
        /// 判断两个质控标识信息内容是否相等
        /// </summary>
        /// <param name="other">另一个质控标识信息</param>
        /// <returns>相等返回true，否则返回false</returns>
        public bool Equals(QualityInfo other)
        {
            // ReferenceEquals keeps this null check away from the overloaded == operator.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // String fields are compared ordinally and case-sensitively, so "a1" and "A1" differ.
            if (this.instrumentSerialNo != other.instrumentSerialNo)
            {
                return false;
            }

            if (this.instrumentQCChannelType != other.instrumentQCChannelType)
            {
                return false;
            }

            if (this.instrumentId != other.instrumentId)
            {
                return false;
            }

            // Nullable fields use lifted comparison: two nulls are equal, and null never equals a
            // set value.
            if (this.sampleMode != other.sampleMode)
            {
                return false;
            }

            if (this.analyseMode != other.analyseMode)
            {
                return false;
            }

            if (this.bloodMode != other.bloodMode)
            {
                return false;
            }

            if (this.fileNo != other.fileNo)
            {
                return false;
            }

            if (this.level != other.level)
            {
                return false;
            }

            if (this.lotNo != other.lotNo)
            {
                return false;
            }

            if (this.validDateTime != other.validDateTime)
            {
                return false;
            }

            // setter is not among the compared fields, so two infos that differ only in setter are
            // equal.
            return this.qcType == other.qcType;
        }

        /// <summary>
        /// 判断质控标识信息内容是否相等
        /// </summary>
        /// <param name="obj">另一个对象，可以为null</param>
        /// <returns>内容相等返回true，否则返回false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as QualityInfo);
        }

        /// <summary>
        /// 获取Hash码
        /// </summary>
        /// <returns>Hash码</returns>
        public override int GetHashCode()
        {
            // Hashes fileNo only, which Equals also compares, so equal infos hash alike. A null
            // fileNo, possible through the FileNo setter, hashes to 0.
            if (fileNo == null)
            {
                return 0;
            }
            else
            {
                return fileNo.GetHashCode();
            }
        }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns>转换后的字符串</returns>
        public override string ToString()
        {
            // Only the serial number, channel type and file number appear, so two unequal infos
            // can print the same text.
            return string.Format(
                CultureInfo.CurrentCulture,
                "QualityInfo(InstrumentSerialNo={0}, InstrumentQCChannelType={1}, FileNo={2})",
                this.instrumentSerialNo,
                this.instrumentQCChannelType,
                this.fileNo);
        }
        #endregion
    }

    /// <summary>
    /// Quavito bc-6d质控品批次贮存信息
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = LiCommArgsWcf.WcfServiceNamespace)]
    public class LJQCRetrospect : ICloneable, IEquatable<LJQCRetrospect>
    {
        /// <summary>
        /// 质控批号
        /// </summary>
        private int batchNo = 0;

        /// <summary>
        /// 有效期
        /// </summary>
        private DateTime? validDate = null;

        /// <summary>
        /// 测试通道
        /// </summary>
        private CountChannelType countChannel = CountChannelType.Default;

        /// <summary>
        /// 质控品水平
        /// </summary>
        private QCMaterialLevel level = QCMaterialLevel.Middle;

        /// <summary>
        /// 质控品批号
        /// </summary>
        private string lotNo = String.Empty;

        /// <summary>
        /// 质控品来源
        /// </summary>
        private QCMaterialSource source = QCMaterialSource.Quavito_BC_6D;

        /// <summary>
        /// 测量时间
        /// </summary>
        private DateTime? countDate = null;

        /// <summary>
        /// 操作者
        /// </summary>
        private string operater = String.Empty;

        /// <summary>
        /// 血样模式
        /// </summary>
        private BloodMode bloodMode = BloodMode.WholeBlood;

        /// <summary>
        /// 样本模式
        /// </summary>
        private SampleMode sampleMode = SampleMode.Auto;
        
        /// <summary>
        /// 分析模式
        /// </summary>
        private string analyzeMode = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public LJQCRetrospect()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="src">拷贝构造源对象</param>
        public LJQCRetrospect(LJQCRetrospect src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
 
            this.batchNo = src.batchNo;
            this.lotNo = src.lotNo;
            this.countChannel = src.countChannel;
            this.level = src.level;
            // The nullable date is copied as a value: null stays null and a set date is carried
            // over, so nothing is shared with src.
            this.validDate = src.validDate.HasValue ? new DateTime?(src.validDate.Value) : null;
            this.source = src.source;
            this.sampleMode = src.sampleMode;
            this.bloodMode = src.bloodMode;
            this.analyzeMode = src.analyzeMode;
            this.countDate = src.countDate.HasValue ? new DateTime?(src.countDate.Value) : null;
            this.operater = src.operater;
        }

        /// <summary>
        /// 获取或者设置批号
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int BatchNo
        {
            get
            {
                return this.batchNo;
            }
            set
            {
                this.batchNo = value;
            }
        }

        /// <summary>
        /// 获取或者设置质控品批号 LOT NO
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string LotNo
        {
            get
            {
                return this.lotNo;
            }
            set
            {
                this.lotNo = value;
            }
        }

        /// <summary>
        /// 获取或者设置测试通道
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public CountChannelType CountChannel
        {
            get
            {
                return this.countChannel;
            }
            set
            {
                this.countChannel = value;
            }
        }

        /// <summary>
        /// 获取或者设置质控品水平
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public QCMaterialLevel Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }

        /// <summary>
        /// 获取或者设在有效期
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public DateTime? ValidDate
        {
            get
            {
                return this.validDate;
            }
            set
            {
                this.validDate = value;
            }
        }

        /// <summary>
        /// 获取或者设置质控品来源
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public QCMaterialSource Source
        {
            get
            {
                return this.source;
            }
            set
            {
                this.source = value;
            }
        }

        /// <summary>
        /// 获取或者设置样本模式
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public SampleMode SampleMode
        {
            get
            {
                return this.sampleMode;
            }
            set
            {
                this.sampleMode = value;
            }
        }

        /// <summary>
        /// 获取或者设置血样模式
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public BloodMode BloodMode
        {
            get
            {
                return this.bloodMode;
            }
            set
            {
                this.bloodMode = value;
            }
        }

        /// <summary>
        /// 获取或者设置分析模式
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string AnalyzeMode
        {
            get
            {
                return this.analyzeMode;
            }
            set
            {
                this.analyzeMode = value;
            }
        }
        
        /// <summary>
        /// 获取或者设置测量时间
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public DateTime? CountDate
        {
            get
            {
                return this.countDate;
            }
            set
            {
                this.countDate = value;
            }
        }

        /// <summary>
        /// 获取或者设置操作人
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Operator
        {
            get
            {
                return this.operater;
            }
            set
            {
                this.operater = value;
            }
        }

        #region opertors
        /// <summary>
        /// 逻辑等于操作符
        /// </summary>
        /// <param name="obj1">对象1，可以为null</param>
        /// <param name="obj2">对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否相等，包括引用和对象内容比较</returns>
        public static bool operator ==(LJQCRetrospect obj1, LJQCRetrospect obj2)
        {
            // Both operators defer to ObjectHelper.Equals, and != is its exact negation.
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 逻辑不等于操作符
        /// </summary>
        /// <param name="obj1">对象1，可以为null</param>
        /// <param name="obj2">对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否不相等，包括引用和对象内容比较</returns>
        public static bool operator !=(LJQCRetrospect obj1, LJQCRetrospect obj2)
        {
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        #endregion


        #region ICloneable 成员

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>克隆后的信息</returns>
        public object Clone()
        {
            return new LJQCRetrospect(this);
        }

        #endregion

        #region IEquatable<LJQCProcessInfo> 成员

        /// <summary>
        /// 判断两个质控处理信息内容是否相等
        /// </summary>
        /// <param name="other">另一个质控处理信息，可以为空</param>
        /// <returns>如果两个对象内容相同则返回true，否则返回false</returns>
        public bool Equals(LJQCRetrospect other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // All eleven fields take part, checked one by one, and the first mismatch returns
            // false.
            if (this.batchNo != other.batchNo)
            {
                return false;
            }

            if (this.lotNo != other.lotNo)
            {
                return false;
            }

            if (this.countChannel != other.countChannel)
            {
                return false;
            }

            if (this.level != other.level)
            {
                return false;
            }

            // Both date fields use lifted nullable comparison, so two nulls count as equal.
            if (this.validDate != other.validDate)
            {
                return false;
            }

            if (this.source != other.source)
            {
                return false;
            }

            if (this.sampleMode != other.sampleMode)
            {
                return false;
            }

            if (this.bloodMode != other.bloodMode)
            {
                return false;
            }

            if (this.analyzeMode != other.analyzeMode)
            {
                return false;
            }

            if (this.countDate != other.countDate)
            {
                return false;
            }

            return this.operater == other.operater;
        }

        /// <summary>
        /// 判断两个LJ质控处理信息内容是否相等
        /// </summary>
        /// <param name="obj">另一个质控处理信息，可以为空</param>
        /// <returns>如果两个对象内容相同则返回true，否则返回false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as LJQCRetrospect);
        }

        /// <summary>
        /// 获取Hash码
        /// </summary>
        /// <returns>Hash码</returns>
        public override int GetHashCode()
        {
            // The batch number is itself the hash, for example 7 for batch 7. It is one of the
            // compared fields, so equal objects hash alike, and records from one batch collide but
            // stay distinct under Equals.
            return this.batchNo;
        }

        /// <summary>
        /// 转换成字符串
        /// </summary>
        /// <returns>转换后的字符串</returns>
        public override string ToString()
        {
            // Lists all eleven fields using the current culture, so dates appear in the local
            // format and a null date prints as an empty slot.
            return string.Format(
                CultureInfo.CurrentCulture,
                "LJQCRetrospect(batchNo={0}, lotNo={1}, countChannel={2}, level={3}, validDate={4}, source={5}, sampleMode={6}, bloodMode={7}, analyzeMode={8}, countDate={9}, operator={10})",
                this.batchNo,
                this.lotNo,
                this.countChannel,
                this.level,
                this.validDate,
                this.source,
                this.sampleMode,
                this.bloodMode,
                this.analyzeMode,
                this.countDate,
                this.operater);
        }

        #endregion

    }
        
    /// <summary>
    /// 性能验证配置信息类
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = LiCommArgsWcf.WcfServiceNamespace)]
    public class PerformanceVerifySpecification : IEquatable<PerformanceVerifySpecification>, IConfigData
    {
        /// <summary>
        /// 配置文件字段关键字
        /// </summary>
        private static string[] fieldsmap = new string[] { "Parameters" };

        #region IConfigData 成员
        
        /// <summary>
        /// 配置项名
        /// </summary>
        public string TemplateName
        {
            get
            {
                // The name is fixed here because this type implements IConfigData directly rather
                // than passing a name to a base class.
                return "PerformanceVerifySpecification";
            }
        }
        #endregion

        #region Externel

        /// <summary>
        /// 参数名
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<string> Parameters
        {
            get
            {
                // Returns the live list, not a copy, so edits made through it change this object
                // and its equality.
                return this.parameters;
            }
            set
            {
                this.parameters = value;
            }
        }
        #endregion

        #region logic equal
        /// <summary>
        /// 逻辑等于操作符
        /// </summary>
        /// <param name="obj1">参与比较的对象1，可以为null</param>
        /// <param name="obj2">参与比较的对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否相等，包括引用和内容比较</returns>
        public static bool operator ==(PerformanceVerifySpecification obj1, PerformanceVerifySpecification obj2)
        {
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 逻辑不等于操作符
        /// </summary>
        /// <param name="obj1">参与比较的对象1，可以为null</param>
        /// <param name="obj2">参与比较的对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否不相等，包括引用和内容比较</returns>
        public static bool operator !=(PerformanceVerifySpecification obj1, PerformanceVerifySpecification obj2)
        {
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region IEquatable<PerformanceVerifyConfig> 成员

        /// <summary>
        /// 判断两个性能验证配置信息内容是否相等
        /// </summary>
        /// <param name="other">另一个性能验证配置信息，可以为空</param>
        /// <returns>如果项符合规范,则返回true，否则返回false</returns>
        public bool Equals(PerformanceVerifySpecification other)
        {
            //参数不能为空
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
                        
            // SequenceEqual compares element by element, in order, with default string equality.
            // So {"Wbc","Rbc"} and {"Rbc","Wbc"} are unequal.
            if (!this.parameters.SequenceEqual(other.parameters))
            {
                return false;
            }
                        
            return true;
        }

        /// <summary>
        /// 判断性能验证配置内容是否相等
        /// </summary>
        /// <param name="obj">参与比较的对象，可以为空</param>
        /// <returns>内容相等返回true，否则返回false</returns>        
        public override bool Equals(object obj)
        {
            return this.Equals(obj as PerformanceVerifySpecification);
        }

        /// <summary>
        /// 获取Hash码
        /// </summary>
        /// <returns>Hash码</returns>
        public override int GetHashCode()
        {
            // Hashes the list count, which equal sequences share, and a null list hashes to 0.
            return parameters?.Count ?? 0;
        }

        #endregion

        #region IConfigData 成员

        /// <summary>
        /// 将配置对象序列化为配置存储对象
        /// </summary>
        /// <returns>对应的配置存储对象</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            // The single entry is an array-style node. Its describe node is set before any element
            // is added, and then each parameter becomes one element, in list order.
            ret.Add(fieldsmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            ret[fieldsmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);
            this.parameters.ForEach((p) => 
            {
                ret[fieldsmap[0]].ArrayNode.Add(new ConfigNode(p));
            });
            return ret;
        }

        /// <summary>
        /// 将配置存储对象序列化为配置对象
        /// </summary>
        /// <param name="storeObject">配置存储对象，不可为null</param>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            // Reads the same key that ToStoreObject writes and takes each element's value in
            // stored order. A save followed by a load therefore keeps both contents and order,
            // which the order-sensitive Equals relies on.
            ConfigNode parameterNode = storeObject[fieldsmap[0]];
            // The list is replaced by a new one, so a list obtained earlier through Parameters no
            // longer reflects this object.
            this.parameters = parameterNode.ArrayNode.Select(n => n.ValueNode).ToList();
            // This method returns true whenever it returns normally.
            return true;
        }
        #endregion

        /// <summary>
        /// 参数
        /// </summary>
        private List<string> parameters = new List<string>();
    }

    /// <summary>
    /// 性能验证配置
    /// </summary>
    public class PerformanceVerifyConfig : BaseConfigData, IEquatable<PerformanceVerifyConfig>
    {
        /// <summary>
        /// 配置文件字段关键字
        /// </summary>
        private static string[] fieldsmap = new string[] { "Specification" };

        /// <summary>
        /// A default specification with ten parameter names. It is used until ToConfigObject loads
        /// stored values into it or the Specification setter replaces it.
        /// </summary>
        private PerformanceVerifySpecification specification = new PerformanceVerifySpecification()
        {
            Parameters = new List<string>()
            {  
                "Wbc",
                "Rbc",
                "Hgb",
                "Hct",
                "Plt",
                "NeuCount",
                "LymCount",
                "MonCount",
                "EosCount",
                "BasCount"
            }
        };

        /// <summary>
        /// 构造函数
        /// </summary>
        public PerformanceVerifyConfig()
            : base("PerformanceVerifyConfig")
        {
        }

        /// <summary>
        /// 获取或者设置
        /// </summary>
        public PerformanceVerifySpecification Specification
        {
            get
            {
                // Returns the held instance itself, so changes made to it affect this
                // configuration directly.
                return specification;
            }
            set
            {
                specification = value;
            }
        }

        #region operator

        /// <summary>
        /// 逻辑等于操作符
        /// </summary>
        /// <param name="obj1">参与比较的对象1，可以为null</param>
        /// <param name="obj2">参与比较的对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否相等，包括引用和内容比较</returns>
        public static bool operator ==(PerformanceVerifyConfig obj1, PerformanceVerifyConfig obj2)
        {
            return Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 逻辑不等于操作符
        /// </summary>
        /// <param name="obj1">参与比较的对象1，可以为null</param>
        /// <param name="obj2">参与比较的对象2，可以为null</param>
        /// <returns>逻辑判断结果，其含义为两个变量是否不相等，包括引用和内容比较</returns>
        public static bool operator !=(PerformanceVerifyConfig obj1, PerformanceVerifyConfig obj2)
        {
            // Both operators defer to ObjectHelper.Equals, and != is its exact negation.
            return !Quavito.Hematology.Utility.ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region IEquatable<PerformanceVerifyConfig> 成员

        /// <summary>
        /// 判断两个性能验证配置信息内容是否相等
        /// </summary>
        /// <param name="other">另一个性能验证配置信息，可以为空</param>
        /// <returns>如果项符合规范,则返回true，否则返回false</returns>
        public bool Equals(PerformanceVerifyConfig other)
        {
            //参数不能为空
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Uses the overloaded != of PerformanceVerifySpecification, so the check goes through
            // ObjectHelper.Equals rather than comparing references.
            if (this.specification != other.specification)
            {
                return false;
            }
                        
            return true;
        }

        /// <summary>
        /// 判断性能验证配置内容是否相等
        /// </summary>
        /// <param name="obj">参与比较的对象，可以为空</param>
        /// <returns>内容相等返回true，否则返回false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as PerformanceVerifyConfig);
        }

        /// <summary>
        /// 获取Hash码
        /// </summary>
        /// <returns>Hash码</returns>
        public override int GetHashCode()
        {
            // Delegates to the specification's hash, which is its parameter count, so equal
            // configurations hash alike. A null specification gives 0.
            return specification?.GetHashCode() ?? 0;
        }

        #endregion

        #region IConfigData 成员

        /// <summary>
        /// 将配置对象序列化为配置存储对象
        /// </summary>
        /// <returns>对应的配置存储对象</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary ret = new ConfigStoreDictionary();

            // Wraps the specification's own dictionary, which holds its Parameters array, as an
            // embedded node under the Specification key, giving a two-level store.
            ret[fieldsmap[0]] = new ConfigNode(this.specification.ToStoreObject());
            return ret;
        }

        /// <summary>
        /// 将配置存储对象序列化为配置对象
        /// </summary>
        /// <param name="storeObject">配置存储对象，不可为null</param>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Reads the embedded dictionary back from the same key and loads it into the existing
            // specification in place. A reference held from the Specification getter therefore
            // sees the loaded parameters.
            if (!specification.ToConfigObject(storeObject[fieldsmap[0]].EmbedNode))
            {
                return false;
            }

            return true;
        }
        #endregion 

    }
}
