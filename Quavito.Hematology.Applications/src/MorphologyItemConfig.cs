/*
 * Holds one morphology configuration record made of two strings, an ID list and a modifier value,
 * and moves it to and from a ConfigStoreDictionary under the template name passed to the base
 * class. ToStoreObject writes both values under the keys in fieldmap and ToConfigObject reads them
 * back from the same keys, so the two methods must stay in step. Equality, hashing and the == and
 * != operators all depend only on these two strings.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 形态学细胞图片类型
    /// </summary>
    public class MorphologyItemConfig : BaseConfigData, IEquatable<MorphologyItemConfig>
    {
        #region Equality

        /// <summary>
        /// Compares the two strings by value with string ==, so two separate instances holding the
        /// same IDs and modifier are equal; a null other gives false rather than an exception.
        /// </summary>
        public bool Equals(MorphologyItemConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return DefaultIds == other.DefaultIds && ModifyValue == other.ModifyValue;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as MorphologyItemConfig);
        }

        /// <summary>
        /// Combines the two string hashes so that instances equal under Equals hash alike. A null
        /// string contributes 0, and unchecked lets the multiply by 397 wrap instead of throwing on
        /// overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = DefaultIds == null ? 0 : DefaultIds.GetHashCode();
                return (hash * 397) ^ (ModifyValue == null ? 0 : ModifyValue.GetHashCode());
            }
        }

        #endregion

        #region Fields

        private const string ConfigTemplateName = "MorphologyItemConfig";
        /// <summary>
        /// Key names used in the store dictionary: index 0 holds DefaultIds and index 1 holds
        /// ModifyValue. ToConfigObject and ToStoreObject both use these keys.
        /// </summary>
        private static string[] fieldmap = new[] {"DefaultIds", "ModifyValue"};
        private string defaultIds = string.Empty;
        private string modifyValue = string.Empty;

        #endregion

        #region Constructors

        public MorphologyItemConfig()
            : base(ConfigTemplateName)
        {
        }

        /// <summary>
        /// Sets both values without validation. Null arguments are kept as null, and Equals and
        /// GetHashCode both tolerate that.
        /// </summary>
        public MorphologyItemConfig(string ids, string modify)
            : base(ConfigTemplateName)
        {
            modifyValue = modify;
            defaultIds = ids;
        }

        #endregion

        #region Properties

        /// <summary>
        /// 配置的id列表,以逗号分开
        /// </summary>
        public string DefaultIds
        {
            get { return defaultIds; }
            set { defaultIds = value; }
        }

        /// <summary>
        /// 配置修饰前缀
        /// </summary>
        public string ModifyValue
        {
            get { return modifyValue; }
            set { modifyValue = value; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Fills this instance from a ConfigStoreDictionary storeObject.
        /// </summary>
        /// <param name="storeObject">The storeObject to read from.</param>
        /// <returns>
        /// True if the method successeds,otherwise false.
        /// </returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Values are read by the same fieldmap keys that ToStoreObject writes, so a store
            // produced by ToStoreObject reads back into an equal instance.
            DefaultIds = storeObject[fieldmap[0]].ValueNode;
            ModifyValue = storeObject[fieldmap[1]].ValueNode;

            return true;
        }

        /// <summary>
        /// Converts a instance to a ConfigStoreDictionary.
        /// </summary>
        /// <returns>Store object architecture.</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            var storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmap[0], new ConfigNode(DefaultIds));
            storeObject.Add(fieldmap[1], new ConfigNode(ModifyValue));
            return storeObject;
        }

        public override string ToString()
        {
            return string.Format(NeutralCulture, "MorphologyItemConfig(DefaultIds={0}, ModifyValue = {1})", DefaultIds,
                                 ModifyValue);
        }

        #endregion

        #region Operators

        /// <summary>
        /// Both operators delegate to ObjectHelper.Equals, so != is always the exact negation of
        /// ==.
        /// </summary>
        public static bool operator ==(MorphologyItemConfig obj1, MorphologyItemConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(MorphologyItemConfig obj1, MorphologyItemConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion
    }
}
