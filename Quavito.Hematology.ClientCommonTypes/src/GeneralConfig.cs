/*
 * Keeps a single integer setting, MaxAnalyzerCount, stored under that key with a default of 10.
 * The constructor only supplies the template and file names. The value changes only through
 * ToConfigObject, since the setter is private.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.ClientCommonTypes
{
    [SuppressMessage("Microsoft.Design", "CA1062:验证公共方法的参数", Justification = "<挂起>")]
    public sealed class GeneralConfig : BaseConfigDataWithFile
    {
        public const string ConfigTemplateName = "GeneralConfig";

        public GeneralConfig()
            : base(GeneralConfig.ConfigTemplateName, ConfigKeepFileWords.GeneralConfigFileName)
        {
        }

        private static string[] fieldmap = { "MaxAnalyzerCount" };
        
        /// <summary>
        /// 最大457的数目
        /// </summary>
        private int maxAnalyzerCount = 10;

        public int MaxAnalyzerCount
        {
            get { return maxAnalyzerCount; }
            private set { maxAnalyzerCount = value; }
        }
        /// <summary>
        /// 里面有MaxAnalyzerCount
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmap[0],new ConfigNode(this.maxAnalyzerCount.ToString()));
            return storeObject;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            int tryValue = 0;
            // A value that fails to parse, such as "abc", leaves the previous count in place (10
            // on a new instance), and the method still returns true. "16" sets the count to 16,
            // and zero or negative numbers are accepted as parsed.
            if (Int32.TryParse(storeObject[fieldmap[0]].ValueNode, out tryValue))
            {
                maxAnalyzerCount = tryValue;
            }
            return true;
        }
    }
}
