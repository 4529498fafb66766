/*
 * Holds one parameter's name, unit and display flag, and turns them into a ConfigStoreDictionary
 * of three string nodes and back. A1cParamConfig calls these conversions once per list element and
 * also uses a blank instance to describe the element layout.
 */
using System;
using Quavito.Hematology.ConfigService;


namespace Quavito.Hematology.CommonTypes
{
    public class A1cParamItem : IConfigData
    {
        /// <summary>
        /// ToStoreObject and ToConfigObject share these keys, so renaming one stops data written
        /// under the old key from being read.
        /// </summary>
        private static string[] fieldmap = new string[] { "ParamName", "Unit", "IsDisplay" }; // field order for serialization
        private readonly string templateName = "A1cParamItem";
        string paramName = string.Empty;
        string unit = string.Empty;
        bool isDisplay = true;

        public string TemplateName
        {
            get { return templateName; }
        }
        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        public bool IsDisplay
        {
            get { return isDisplay; }
            set { isDisplay = value; }
        }


        #region IConfigData成员

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject[fieldmap[0]] = new ConfigNode(paramName);
            storeObject[fieldmap[1]] = new ConfigNode(unit);
            // The flag is stored as the text from bool.ToString, that is "True" or "False".
            storeObject[fieldmap[2]] = new ConfigNode(isDisplay.ToString());
            return storeObject;

        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            paramName = storeObject[fieldmap[0]].ValueNode;
            unit = storeObject[fieldmap[1]].ValueNode;
            isDisplay = CfgConverter.To(storeObject[fieldmap[2]].ValueNode, true);

            // No field is checked here, so any non-null store counts as read, and the loop in
            // A1cParamConfig.ToConfigObject never stops on this result.
            return true;
        }

        #endregion

        //for GetHashCode() with other object
        public override int GetHashCode()
        {
            // The hash uses only paramName, so items with equal names share a hash whatever their
            // unit or display flag.
            return paramName.GetHashCode();
        }


        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "A1cParamItem(paramName={0}, unit={1}, isDisplay={2})",paramName, unit,isDisplay.ToString());
        }
    }
}
