/*
 * Stores one integer column width, defaulting to 180, moves it to and from a ConfigStoreDictionary
 * under the single ColumnWidth key, and bases equality, hashing and ToString on that width.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public class RepeatResultColumnWidthConfig : BaseConfigData, IEquatable<RepeatResultColumnWidthConfig>
    {
        private const string ConfigTemplateName = "RepeatResultColumnWidthConfig";

        /// <summary>
        /// 是配置文件中真正对应的字段
        /// </summary>
        private static string[] fieldmap = {
                                               "ColumnWidth"

                                           };

        /// <summary>
        /// Starting value of columnWidth and the value passed to CfgConverter.To when the width is
        /// read back.
        /// </summary>
        public const int DefaultColumnWidth = 180;

        private int columnWidth = DefaultColumnWidth;

        public RepeatResultColumnWidthConfig()
            : base(ConfigTemplateName)
        {
        }

        /// <summary>
        /// The setter accepts any int, zero and negatives included, with no range check.
        /// </summary>
        public int ColumnWidth { get { return this.columnWidth; } set { this.columnWidth = value; } }

        #region RepeatResultColumnWidthConfig Methods

        public static bool operator ==(RepeatResultColumnWidthConfig obj1, RepeatResultColumnWidthConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(RepeatResultColumnWidthConfig obj1, RepeatResultColumnWidthConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion

        #region IConfigSerializable Members

        /// <summary>
        /// 对配置对象进行序列化，将类中相关字段依次写入到
        /// ConfigStoreDictionary中
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {

            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            // The width is written as text through CfgConverter.ToString, the form that
            // ToConfigObject converts back.
            storeObject.Add(fieldmap[0],
                            new ConfigNode(CfgConverter.ToString(columnWidth)));

            return storeObject;
        }

        /// <summary>
        /// 从传入的storeObject解序列化出整个配置对象
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // DefaultColumnWidth is passed to the conversion along with the stored text; every
            // call that gets past the null check returns true.
            columnWidth = CfgConverter.To(storeObject[fieldmap[0]].ValueNode, DefaultColumnWidth);
            return true;
        }
        #endregion

        #region IEquatable<RepeatResultColumnWidthConfig> Members

        /// <summary>
        /// A null argument gives false; otherwise two configs match exactly when their widths
        /// match, for example 180 and 180.
        /// </summary>
        public bool Equals(RepeatResultColumnWidthConfig other)
        {
            return ReferenceEquals(other, null) ? false
               : this.columnWidth == other.columnWidth;
        }
        #endregion

        #region Overwrite of System.object methods

        public override bool Equals(object obj)
        {
            return Equals(obj as RepeatResultColumnWidthConfig);
        }

        public override int GetHashCode()
        {
            // Hashing the width gives equal configs, which share a width, equal hash codes;
            // changing ColumnWidth after adding the object to a hash set changes its hash.
            return columnWidth.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("RepeatResultColumnWidthConfig(columnWidth={0})", columnWidth);
        }

        #endregion


    }
}
