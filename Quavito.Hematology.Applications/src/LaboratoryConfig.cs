/*
 * Holds the laboratory header used for printing, which is three text rows and a logo file name, in
 * one PrintLaboratoryParam. Each part maps to its own key in a ConfigStoreDictionary.
 * ToConfigObject reads whichever keys are present, and ToStoreObject writes all four. UpdateConfig
 * copies new values into the held object before handing off to the base class's UpdateConfig.
 * Equality and the == operators compare the held parameters, and the hash is derived from
 * ToString.
 */
using System;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class LaboratoryConfig : BaseConfigData, IEquatable<LaboratoryConfig>
    {
        private const string ConfigTemplateName = "LaboratoryConfig";

        /// <summary>
        /// The order must match the ConstDefine.LaboratoryConfig indices. The first key holds the
        /// first-row text, which the code indexes as LabName.
        /// </summary>
        private static string[] fieldmap = { "LaboratoryName", "secondRowText", "thirdRowText", "logoFileName" };
        private PrintLaboratoryParam laboratoryParam = new PrintLaboratoryParam();

        public LaboratoryConfig() : base(ConfigTemplateName)
        {
        }

        /// <summary>
        /// The getter and setter both pass through the PrintLaboratoryParam constructor that takes
        /// another instance, rather than exposing the field directly.
        /// </summary>
        public PrintLaboratoryParam LaboratoryParam
        {
            get { return new PrintLaboratoryParam(laboratoryParam); }

            set { laboratoryParam = new PrintLaboratoryParam(value); }
        }

        public static bool operator ==(LaboratoryConfig obj1, LaboratoryConfig obj2)
        {
            // Calls ObjectHelper.Equals instead of ==, because == inside this operator would call
            // itself.
            return ObjectHelper.Equals<LaboratoryConfig>(obj1, obj2);
        }

        public static bool operator !=(LaboratoryConfig obj1, LaboratoryConfig obj2)
        {
            return !ObjectHelper.Equals<LaboratoryConfig>(obj1, obj2);
        }

        public bool UpdateConfig(PrintLaboratoryParam param)
        {
            // Fields are assigned one by one into the existing object. A null param throws
            // NullReferenceException here.
            laboratoryParam.FirstRowText = param.FirstRowText;
            laboratoryParam.SecondRowText = param.SecondRowText;
            laboratoryParam.ThirdRowText = param.ThirdRowText;
            laboratoryParam.LogoFileName = param.LogoFileName;
            // The result is whatever the base UpdateConfig(false) reports.
            return UpdateConfig(false);
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new System.ArgumentNullException("storeObject");
            }
            // A missing key leaves the current value in place, so a partial store is applied over
            // earlier or default values.
            if (storeObject.Keys.Contains(fieldmap[(int)ConstDefine.LaboratoryConfig.LabName]))
            {
                laboratoryParam.FirstRowText = storeObject[fieldmap[(int)ConstDefine.LaboratoryConfig.LabName]].ValueNode;
            }
            if (storeObject.Keys.Contains(fieldmap[(int)ConstDefine.LaboratoryConfig.SecondRow]))
            {
                laboratoryParam.SecondRowText = storeObject[fieldmap[(int)ConstDefine.LaboratoryConfig.SecondRow]].ValueNode;
            }
            if (storeObject.Keys.Contains(fieldmap[(int)ConstDefine.LaboratoryConfig.ThirdRow]))
            {
                laboratoryParam.ThirdRowText = storeObject[fieldmap[(int)ConstDefine.LaboratoryConfig.ThirdRow]].ValueNode;
            }
            if (storeObject.Keys.Contains(fieldmap[(int)ConstDefine.LaboratoryConfig.LogoFileName]))
            {
                string temp = storeObject[fieldmap[(int)ConstDefine.LaboratoryConfig.LogoFileName]].ValueNode;
                // A null or empty logo name falls back to "defaultLogo.png". For example, a stored
                // "" becomes "defaultLogo.png", while a missing key keeps the previous name.
                laboratoryParam.LogoFileName = string.IsNullOrEmpty(temp) ? "defaultLogo.png" : (temp);
            }
            // Returns true whenever storeObject is not null, whichever keys were found.
            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configGeneral = new ConfigStoreDictionary();
            // All four keys are written every time, so a later ToConfigObject finds each of them.
            configGeneral.Add(
                fieldmap[(int)ConstDefine.LaboratoryConfig.LabName],
                new ConfigNode(laboratoryParam.FirstRowText));

            configGeneral.Add(
               fieldmap[(int)ConstDefine.LaboratoryConfig.SecondRow],
               new ConfigNode(laboratoryParam.SecondRowText));

            configGeneral.Add(
              fieldmap[(int)ConstDefine.LaboratoryConfig.ThirdRow],
              new ConfigNode(laboratoryParam.ThirdRowText));

            configGeneral.Add(
              fieldmap[(int)ConstDefine.LaboratoryConfig.LogoFileName],
              new ConfigNode(laboratoryParam.LogoFileName));

            return configGeneral;
        }

        public bool Equals(LaboratoryConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Compares the two held objects with PrintLaboratoryParam's == operator.
            return this.laboratoryParam == other.laboratoryParam;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LaboratoryConfig);
        }

        public override int GetHashCode()
        {
            // The hash is taken from the ToString text.
            return this.ToString().GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture, "LaboratoryConfig({0})", ";", this.laboratoryParam.ToString());
        }
    }
}
