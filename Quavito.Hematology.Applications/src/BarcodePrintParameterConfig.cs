/*
 * Persists the barcode print height and width through the configuration store inherited from
 * BaseConfigDataWithFile, under the template name and XML file name passed to the base
 * constructor. ToStoreObject writes both values as strings under the keys in fieldmaps and
 * ToConfigObject reads them back into curHeight and curWidth. CurParameter then hands these values
 * out as a fresh BarcodePrintParameter.
 */
using Quavito.Hematology.ConfigService;
using System;
using System.Globalization;

namespace Quavito.Hematology.Applications
{

    public class BarcodePrintParameterConfig : BaseConfigDataWithFile
    {
        public const string ConfigTemplateName = "BarcodePrintParameterConfig";

        public const int DefaultHeight = 100;

        public const int DefaultWidth = 200;

        /// <summary>
        /// Index 0 is the height key and index 1 the width key; both ToStoreObject and
        /// ToConfigObject depend on this order.
        /// </summary>
        private static string[] fieldmaps = new string[]
        {
            "Height",
            "Width"
        };

        private int curHeight = DefaultHeight;

        private int curWidth = DefaultWidth;

        public BarcodePrintParameterConfig()
            : base(ConfigTemplateName, "BarcodePrintParamConfig.xml")
        {
        }

        /// <summary>
        /// A new object is returned on each read, so editing it does not change this config; the
        /// values only change through ToConfigObject.
        /// </summary>
        public BarcodePrintParameter CurParameter
        {
            get
            {
                return new BarcodePrintParameter
                {
                    Height = this.curHeight,
                    Width = this.curWidth
                };
            }
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            storeObject.Add(fieldmaps[0], new ConfigNode(CfgConverter.ToString(this.curHeight)));
            storeObject.Add(fieldmaps[1], new ConfigNode(CfgConverter.ToString(this.curWidth)));

            return storeObject;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Unlike the species config classes, this reads both keys without checking that they
            // are present. CfgConverter.To is given DefaultHeight or DefaultWidth as its fallback
            // argument.
            this.curHeight = CfgConverter.To(storeObject[fieldmaps[0]].ValueNode, DefaultHeight);
            this.curWidth = CfgConverter.To(storeObject[fieldmaps[1]].ValueNode, DefaultWidth);

            return true;
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "BarcodePrintParameterConfig(curHeight={0}, curWidth={1})",
                this.curHeight.ToString(),
                this.curWidth.ToString());
        }
    }
}
