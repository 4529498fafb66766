/*
 * Pairs an internal type code string with an integer species id and turns the code into display
 * text through ResManager.GetStrOrId. The two static factories search a caller-supplied dictionary
 * keyed by code, matching either the code itself or its resolved text, and wrap the first matching
 * entry.
 */
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 动物物种ID(动物本身)和动物类型代码(内部使用代码、动物分类)键值对
    /// </summary>
    class AnimalSpeciesKeyValue
    {
        /// <summary>
        /// 动物类型代码(内部使用代码、动物分类)
        /// </summary>
        public string AnimalTypeIds { get; private set; }

        /// <summary>
        /// 动物物种ID(动物本身)
        /// </summary>
        public int AnimalSpeciesId { get; private set; }

        /// <summary>
        /// 动物类型
        /// </summary>
        public string AnimaType
        {
            get
            {
                // An empty code returns empty text without a resource lookup; the parameterless
                // constructor produces exactly this state.
                if (AnimalTypeIds == string.Empty)
                {
                    return string.Empty;
                }

                return ResManager.GetStrOrId(AnimalTypeIds);
            }
        }

        /// <summary>
        /// 初始化动物物种ID(动物本身)和动物类型代码(内部使用代码、动物分类)键值对
        /// </summary>
        public AnimalSpeciesKeyValue()
        {
            // An empty code with id 0 marks an unset pair.
            AnimalTypeIds = string.Empty;
            AnimalSpeciesId = 0;
        }

        /// <summary>
        /// 初始化动物物种ID(动物本身)和动物类型代码(内部使用代码、动物分类)键值对
        /// </summary>
        public AnimalSpeciesKeyValue(string animalTypeIds, int animalSpeciesId)
        {
            AnimalTypeIds = animalTypeIds;
            AnimalSpeciesId = animalSpeciesId;
        }

        /// <summary>
        /// 初始化动物物种ID(动物本身)和动物类型代码(内部使用代码、动物分类)键值对
        /// </summary>
        public AnimalSpeciesKeyValue(KeyValuePair<string, int> pair)
        {
            AnimalTypeIds = pair.Key;
            AnimalSpeciesId = pair.Value;
        }

        /// <summary>
        /// 根据动物类型名称获取动物物种ID(动物本身)和动物类型代码(内部使用代码、动物分类)键值对
        /// </summary>
        public static AnimalSpeciesKeyValue CreateByAnimalTypeName(string animalType, Dictionary<string, int> animalSpeciesDict)
        {
            // Each key is resolved to text and compared ordinally with animalType, so when several
            // keys resolve to the same text, the first in dictionary enumeration order wins. With
            // no match, FirstOrDefault yields the default pair, giving a null code and id 0.
            return new AnimalSpeciesKeyValue(animalSpeciesDict.FirstOrDefault(c => ResManager.GetStrOrId(c.Key) == animalType));
        }

        /// <summary>
        /// 根据动物类型获取动物物种ID(动物本身)和动物类型代码(内部使用代码、动物分类)键值对
        /// </summary>
        public static AnimalSpeciesKeyValue CreateByAnimalTypeIds(string animalTypeIds, Dictionary<string, int> animalSpeciesDict)
        {
            // This is an exact, case-sensitive match on the code; no match likewise gives a null
            // code and id 0.
            return new AnimalSpeciesKeyValue(animalSpeciesDict.FirstOrDefault(c => c.Key == animalTypeIds));
        }

        /// <summary>
        /// 获取动物类型
        /// </summary>
        public override string ToString()
        {
            // String formatting of the object therefore shows the resolved display text rather
            // than the type name.
            return AnimaType;
        }
    }
}
