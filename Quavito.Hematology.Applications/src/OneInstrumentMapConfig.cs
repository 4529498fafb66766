/*
 * Describes one analyzer's mapping: an alias and a list of instrument names, stored as a value
 * node and an array of value nodes. The list property hands out and takes in copies. Clone relies
 * on this so the clone gets its own list. ToConfigObject and ToStoreObject convert between these
 * fields and a ConfigStoreDictionary.
 */
using System.Collections.Generic;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    // <summary>
    // 一个仪器对应信息配置类
    // </summary>
    public class OneInstrumentMapConfig : BaseConfigData, System.ICloneable
    {
        private static string[] fieldmap = { "AnalyzerAlias", "InstrumentNames" };
        private string analyzerAlias;
        private List<string> instrumentNames = new List<string>();

        public OneInstrumentMapConfig() : base("OneInstrumentMapConfig")
        {
        }

        public string AnalyzerAlias
        {
            get { return analyzerAlias; }

            set { analyzerAlias = value; }
        }

        public List<string> InstrumentNames
        {
            // Returns a new list, so adding to the result does not change this object.
            get { return new List<string>(instrumentNames); }

            set
            {
                // Null and empty input both end as a fresh empty list, so instrumentNames is never
                // null after this setter runs.
                if (value == null || value.Count == 0)
                {
                    instrumentNames = new List<string>();
                }
                else
                {
                    instrumentNames = new List<string>(value);
                }
            }
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new System.ArgumentNullException("storeObject");
            }

            // The list is cleared first, so repeated loads do not accumulate names.
            instrumentNames.Clear();

            analyzerAlias = storeObject[fieldmap[(int)ConstDefine.OneInstrumentMap.AnalyzerAlias]].ValueNode;
            foreach (ConfigNode node in storeObject[fieldmap[(int)ConstDefine.OneInstrumentMap.InstrumentNames]].ArrayNode)
            {
                instrumentNames.Add(node.ValueNode);
            }

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary instrumentMap = new ConfigStoreDictionary();

            instrumentMap.Add(
                fieldmap[(int)ConstDefine.OneInstrumentMap.AnalyzerAlias],
                new ConfigNode(analyzerAlias));
            instrumentMap.Add(
                fieldmap[(int)ConstDefine.OneInstrumentMap.InstrumentNames],
                new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The array's describe node is an empty-string value node, which gives the shape of
            // each element.
            instrumentMap[fieldmap[(int)ConstDefine.OneInstrumentMap.InstrumentNames]].ArrayDescribeNode =
                new ConfigNode(string.Empty);

            foreach (string instrumentName in instrumentNames)
            {
                // For example, alias "X" with names ["a", "b"] gives an AnalyzerAlias value node
                // "X" and an InstrumentNames array holding two value nodes, "a" then "b".
                instrumentMap[fieldmap[(int)ConstDefine.OneInstrumentMap.InstrumentNames]].ArrayNode.Add(
                    new ConfigNode(instrumentName));
            }

            return instrumentMap;
        }

        public object Clone()
        {
            // Passing instrumentNames through the InstrumentNames setter builds a new list, so the
            // clone and the original never share one.
            return new OneInstrumentMapConfig
            {
                AnalyzerAlias = analyzerAlias,
                InstrumentNames = instrumentNames
            };
        }
    }
}
