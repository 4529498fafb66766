/*
 * Remembers, for each pair of instrument serial number and QC channel, the most recently used QC
 * file number and its time. The pairs live in a dictionary keyed by LatestUseQCIVDInfo, whose
 * Equals compares both the serial number and the channel. The constructor loads the instance
 * through ConfigKeeper. ToConfigObject and ToStoreObject translate the dictionary to and from an
 * array of DictKey/DictValue records under the field "LatestUseQCFile", using the two private
 * helpers at the end.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Collections.Generic;

namespace Quavito.Hematology.Applications
{
    public class LatestUseQCFileConfig : BaseConfigData
    {
        private static string[] fieldmap = { "LatestUseQCFile" };
        //
        // 此类保存仪器对应最近使用的QC文件
        // key为 仪器序列号+通道 得到的
        //
        Dictionary<LatestUseQCIVDInfo, LatestUseQCFileInfo> latestDict = new Dictionary<LatestUseQCIVDInfo, LatestUseQCFileInfo>();

        public LatestUseQCFileConfig()
            : base("LatestUseQCFileConfig")
        {
            // A failed load aborts construction with InvalidOperationException.
            if (!ConfigKeeper.GetConfigData(ConfigType.UserSetConfig, this))
            {
                throw new InvalidOperationException();
            }
        }

        public LatestUseQCFileInfo this[LatestUseQCIVDInfo latestUseQCFileInfo]
        {
            get
            {
                if (latestDict.ContainsKey(latestUseQCFileInfo))
                {
                    // Returns the stored instance itself, so changes made by the caller alter the
                    // saved entry directly.
                    return latestDict[latestUseQCFileInfo];
                }
                // An unknown pair gets a default LatestUseQCFileInfo with file number 1, and that
                // default is not stored.
                return new LatestUseQCFileInfo();
            }
        }

        public bool UpdateLatestUseQCFileConfig(LatestUseQCIVDInfo latestUseQCFileInfo, LatestUseQCFileInfo fileNoInfo)
        {
            if (null == latestUseQCFileInfo)
            {
                throw new ArgumentNullException("latestUseQCFileInfo");
            }
            if (null == fileNoInfo)
            {
                throw new ArgumentNullException("fileNoInfo");
            }
            // An empty serial number is rejected quietly with false. A null argument, or a file
            // number of zero or less, throws instead.
            if (string.IsNullOrEmpty(latestUseQCFileInfo.SerialNo))
            {
                return false;
            }
            if (fileNoInfo.FileNo <= 0)
            {
                throw new ArgumentException("fileNo");
            }
            // Adds or overwrites the entry, keeping the caller's key and value objects by
            // reference.
            latestDict[latestUseQCFileInfo] = fileNoInfo;
            return true;
        }

        public bool DeleteLatestUseQCFileConfig(LatestUseQCIVDInfo latestUseQCFileInfo)
        {
            // Removing an absent pair still returns true.
            if (!latestDict.ContainsKey(latestUseQCFileInfo))
            {
                return true;
            }
            latestDict.Remove(latestUseQCFileInfo);
            return true;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // The dictionary is cleared first, so the store's contents replace earlier entries
            // rather than merging with them.
            latestDict.Clear();

            // This resolves to the private three-argument overload below. ToConfigObject returns
            // true whatever that overload reports.
            ParseDictinoray(fieldmap[(int)ConstDefine.LatestUseQCFileConfig.LatestUseQCFile], latestDict, storeObject);

            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary retstoreobj = new ConfigStoreDictionary();

            if (latestDict != null)
            {
                ToQCIVDFileDictinoray(fieldmap[(int)ConstDefine.LatestUseQCFileConfig.LatestUseQCFile], latestDict, retstoreobj);
            }

            return retstoreobj;
        }

        private void ToQCIVDFileDictinoray(string fieldName, IDictionary<LatestUseQCIVDInfo, LatestUseQCFileInfo> dictionary, ConfigStoreDictionary config)
        {
            ConfigStoreDictionary template = new ConfigStoreDictionary();
            // The template built from default instances describes the shape of every array
            // element.
            template.Add("DictKey", new ConfigNode((new LatestUseQCIVDInfo()).ToStoreObject()));
            template.Add("DictValue", new ConfigNode((new LatestUseQCFileInfo()).ToStoreObject()));

            ConfigNode array = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            array.ArrayDescribeNode = new ConfigNode(template);

            config.Add(fieldName, array);

            // Each pair becomes one array element. For example, key SerialNo "A1" with channel
            // BloodRoutine and value FileNo 3 give DictKey {SerialNo "A1", QCChannelType
            // "BloodRoutine"} and DictValue {FileNo "3", LastestUseTime as text}.
            foreach (var onePair in dictionary)
            {
                template = new ConfigStoreDictionary();
                template.Add("DictKey", new ConfigNode(onePair.Key.ToStoreObject()));
                template.Add("DictValue", new ConfigNode(onePair.Value.ToStoreObject()));

                array.ArrayNode.Add(new ConfigNode(template));
            }
        }

        private bool ParseDictinoray(string fieldName, IDictionary<LatestUseQCIVDInfo, LatestUseQCFileInfo> dictionary,
            ConfigStoreDictionary keypair)
        {
            // Without the field, false is returned and the dictionary stays as the caller left it,
            // which is empty after the Clear in ToConfigObject.
            if (!keypair.ContainsKey(fieldName))
            {
                return false;
            }

            bool result = true;

            IList<ConfigNode> dicInfos = keypair[fieldName].ArrayNode;

            foreach (var dicInfo in dicInfos)
            {
                var item = dicInfo.EmbedNode;
                
                var key = new LatestUseQCIVDInfo();
                // A key or value that fails to parse turns the result false, but the pair is still
                // added with whatever fields were read.
                if (!key.ToConfigObject(item["DictKey"].EmbedNode))
                {
                    result = false;
                }

                var value = new LatestUseQCFileInfo();
                if (!value.ToConfigObject(item["DictValue"].EmbedNode))
                {
                    result = false;
                }

                // When keys are duplicated, the first record wins and later ones are dropped.
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, value);
                }
            }
            return result;
        }
    }
}
