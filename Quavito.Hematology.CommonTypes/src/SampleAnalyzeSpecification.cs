/*
 * Holds five yes/no switches for sample analysis and reexamination, and moves them between three
 * forms: the configuration store, data-contract serialization through the public properties, and
 * value copies. ToStoreObject writes each switch as a string node under the key at the same index
 * of fieldmap. ToConfigObject reads the switches back by those same indexes, so the two methods
 * and fieldmap must stay in step. Equality, cloning and ToString cover the same five fields, so a
 * new switch needs adding to each of them too.
 */
namespace Quavito.Hematology.CommonTypes
{
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Only the five properties marked DataMember go into the data contract; the backing fields and
    /// TemplateName are not serialized.
    /// </summary>
    [DataContract(Namespace = "http://lab.example/")]
    public class SampleAnalyzeSpecification : IConfigData, ICloneable, IEquatable<SampleAnalyzeSpecification>
    {
        public SampleAnalyzeSpecification()
        { }

        /// <summary>
        /// The parameters map one to one, in order, onto the five switches.
        /// </summary>
        public SampleAnalyzeSpecification(bool srcAllSmear, bool srcAllowAutoReexamMultipleTimes, bool srcAllowReOrder, bool srcAllowTinyWholeBloodReexam, bool srcAllowOriginAnalyseModeReexam)
        {
            this.allSmear = srcAllSmear;
            this.allowAutoReexamMultipleTimes = srcAllowAutoReexamMultipleTimes;
            this.allowReOrder = srcAllowReOrder;
            this.allowTinyWholeBloodReexam = srcAllowTinyWholeBloodReexam;
            this.allowOriginAnalyseModeReexam = srcAllowOriginAnalyseModeReexam;
        }

        /// <summary>
        /// Clone uses this copy constructor; it copies all five switches and throws
        /// ArgumentNullException for a null source.
        /// </summary>
        public SampleAnalyzeSpecification(SampleAnalyzeSpecification src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.allSmear = src.allSmear;
            this.allowAutoReexamMultipleTimes = src.allowAutoReexamMultipleTimes;
            this.allowReOrder = src.allowReOrder;
            this.allowTinyWholeBloodReexam = src.allowTinyWholeBloodReexam;
            this.allowOriginAnalyseModeReexam = src.allowOriginAnalyseModeReexam;
        }

        #region Interface Implementation
        /// <summary>
        /// Always returns the constant templateName, whatever the field values.
        /// </summary>
        public string TemplateName
        {
            get { return templateName; }
        }

        [DataMember]
        public bool AllSmear 
        { 
            get { return allSmear; }
            set
            { allSmear = value; }
        }
        [DataMember]
        public bool AllowAutoReexamMultipleTimes
        {
            get { return allowAutoReexamMultipleTimes; }
            set { allowAutoReexamMultipleTimes = value; }
        }

        [DataMember]
        public bool AllowReOrder
        {
            get { return allowReOrder; }
            set
            {
                allowReOrder = value;
            }
        }

        [DataMember]
        public bool AllowTinyWholeBloodReexam
        {
            get { return allowTinyWholeBloodReexam; }
            set
            {
                allowTinyWholeBloodReexam = value;
            }
        }

        [DataMember]
        public bool AllowOriginAnalyseModeReexam
        {
            get
            {
                return this.allowOriginAnalyseModeReexam;
            }
            set
            {
                this.allowOriginAnalyseModeReexam = value;
            }
        }

        bool allSmear;

        bool allowAutoReexamMultipleTimes;

        bool allowReOrder;

        bool allowTinyWholeBloodReexam;

        bool allowOriginAnalyseModeReexam;

        private const string templateName = "SampleAnalyzeSpecification";

        /// <summary>
        /// Store keys, used by index 0 to 4 in field order by ToStoreObject and ToConfigObject.
        /// Each key is written and looked up exactly as spelled, so renaming one, including the
        /// lowercase first letter of the fifth, changes which stored entry is read.
        /// </summary>
        static String[] fieldmap = { "AllSmear", "AllowAutoReexamMultipleTimes", "AllowReOrder", "AllowTinyWholeBloodReexam", "allowOriginAnalyseModeReexam" };

        #region operators

        /// <summary>
        /// Both operators defer to ObjectHelper.Equals rather than calling the Equals overloads
        /// below.
        /// </summary>
        public static bool operator ==(SampleAnalyzeSpecification obj1, SampleAnalyzeSpecification obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleAnalyzeSpecification obj1, SampleAnalyzeSpecification obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion
        #region to config object
        /// <summary>
        /// Builds a new dictionary on each call, with the five switches turned into strings by
        /// CfgConverter. Because the fieldmap keys are all distinct, each Add puts in a different
        /// key.
        /// </summary>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObj = new ConfigStoreDictionary();

            storeObj.Add(SampleAnalyzeSpecification.fieldmap[0], new ConfigNode(CfgConverter.ToString(this.allSmear)));
            storeObj.Add(SampleAnalyzeSpecification.fieldmap[1], new ConfigNode(CfgConverter.ToString(this.allowAutoReexamMultipleTimes)));
            storeObj.Add(SampleAnalyzeSpecification.fieldmap[2], new ConfigNode(CfgConverter.ToString(this.allowReOrder)));
            storeObj.Add(SampleAnalyzeSpecification.fieldmap[3], new ConfigNode(CfgConverter.ToString(this.allowTinyWholeBloodReexam)));
            storeObj.Add(SampleAnalyzeSpecification.fieldmap[4], new ConfigNode(CfgConverter.ToString(this.allowOriginAnalyseModeReexam)));

            return storeObj;
        }

        /// <summary>
        /// Overwrites all five switches from the entries at the fieldmap keys, giving false as the
        /// default to CfgConverter.To. It never returns false; it either returns true or throws
        /// ArgumentNullException for a null store.
        /// </summary>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            allSmear = CfgConverter.To(storeObj[SampleAnalyzeSpecification.fieldmap[0]].ValueNode, false);

            allowAutoReexamMultipleTimes = CfgConverter.To(storeObj[SampleAnalyzeSpecification.fieldmap[1]].ValueNode, false);

            this.allowReOrder = CfgConverter.To(storeObj[SampleAnalyzeSpecification.fieldmap[2]].ValueNode, false);

            this.allowTinyWholeBloodReexam = CfgConverter.To(storeObj[SampleAnalyzeSpecification.fieldmap[3]].ValueNode, false);

            this.allowOriginAnalyseModeReexam = CfgConverter.To(storeObj[SampleAnalyzeSpecification.fieldmap[4]].ValueNode, false);

            return true;
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Returns a new instance through the copy constructor; every field is a bool, so the clone
        /// shares nothing with the source.
        /// </summary>
        public object Clone()
        {
            return new SampleAnalyzeSpecification(this);
        }
        #endregion

        #region IEquatable

        /// <summary>
        /// A null other gives false; otherwise all five switches must match.
        /// </summary>
        public bool Equals(SampleAnalyzeSpecification other)
        {
            return !ReferenceEquals(other, null) &&
                   this.allSmear == other.allSmear &&
                   this.allowAutoReexamMultipleTimes == other.allowAutoReexamMultipleTimes &&
                   this.allowReOrder == other.allowReOrder &&
                   this.allowTinyWholeBloodReexam == other.allowTinyWholeBloodReexam &&
                   this.allowOriginAnalyseModeReexam == other.allowOriginAnalyseModeReexam;
        }

        #endregion

        /// <summary>
        /// The as cast gives null for null or any other type, and the typed Equals turns that into
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as SampleAnalyzeSpecification);
        }

        /// <summary>
        /// Hashes only allSmear, which still agrees with Equals because equal instances always
        /// share that flag. The result takes just two values, so hashed collections of these
        /// objects spread poorly.
        /// </summary>
        public override int GetHashCode()
        {
            return allSmear.GetHashCode();
        }

        /// <summary>
        /// Each bool is formatted as True or False, for example allSmear=True for a set switch.
        /// </summary>
        public override string ToString()
        {
            return String.Format(
                CultureInfo.CurrentCulture,
                "SampleAnalyzeSpecification(allSmear={0}, allowAutoReexamMultipleTimes={1}, allowReOrder={2}, allowTinyWholeBloodReexam={3}, allowOriginAnalyseModeReexam={4})",
                this.allSmear,
                this.allowAutoReexamMultipleTimes,
                this.allowReOrder,
                this.allowTinyWholeBloodReexam,
                this.allowOriginAnalyseModeReexam);
        }
        #endregion
    }
}
