/*
 * Converts a table of animal-species names and integer species ids to and from the config
 * service's ConfigStoreDictionary form. AnimalSpeciesMapLisId carries one name/id pair as a
 * two-field store. AnimalSpeciesDictionary is a Dictionary<string,int> that saves itself as one
 * array whose elements are pair stores, and loads by rebuilding a pair from each embedded element.
 * Both loaders reset their target first, so a failed load leaves it empty rather than holding old
 * values.
 */
using Quavito.Hematology.ConfigService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    ///动物分类对应LisID
    class AnimalSpeciesMapLisId:ICloneable,IConfigData
    {
        public string AnimalSpecies { get; set; }
        public int SpeciesId { get; set; }

        //控制 IConfigData的TemplateName
        private readonly string templateName = "AnimalSpeciesMapLisId";

        /// <summary>
        /// Store keys in fixed order: index 0 is the species name and index 1 the id.
        /// ToConfigObject and ToStoreObject reach fields only through these indexes.
        /// </summary>
        private static string[] fieldmaps = new[] 
        {
             "AnimalSpecies",
             "SpeciesId",
        };
        public AnimalSpeciesMapLisId()
        {
        }
        public AnimalSpeciesMapLisId(string animalSpecies,int speciesId)
        {
            AnimalSpecies = animalSpecies;
            SpeciesId = speciesId;
        }
        /// <summary>
        /// Overwrites both fields and returns the same instance, so one object can be refilled for
        /// each entry, as AnimalSpeciesDictionary.ToStoreObject does.
        /// </summary>
        public AnimalSpeciesMapLisId Set(string animalSpecies, int speciesId)
        {
            AnimalSpecies = animalSpecies;
            SpeciesId = speciesId;
            return this;
        }
        public object Clone()
        {
            return new AnimalSpeciesMapLisId(AnimalSpecies, SpeciesId);
        }
        #region IConfigData
        public string TemplateName
        {
            get { return templateName; }
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("AnimalSpeciesMapLisId.ToConfigObject.storeObject is null");
            }
            // Fields are reset before any check, so on a false return the object holds an empty
            // name and id 0 instead of earlier values.
            AnimalSpecies = string.Empty;
            SpeciesId = 0;

            if (!storeObject.Keys.Contains(fieldmaps[0]))
            {
                return false;
            }
            AnimalSpecies = storeObject[fieldmaps[0]].ValueNode;
            // The id is optional: without it the pair still loads, with id 0. CfgConverter.To is
            // also given 0 as its default.
            if (storeObject.Keys.Contains(fieldmaps[1]))
            {
                SpeciesId = CfgConverter.To(storeObject[fieldmaps[1]].ValueNode, 0);
            }
            
            return true;
        }

        

        public ConfigStoreDictionary ToStoreObject()
        {
            var rst = new ConfigStoreDictionary();
            rst.Add(fieldmaps[0], new ConfigNode(AnimalSpecies));
            rst.Add(fieldmaps[1], new ConfigNode(CfgConverter.ToString(SpeciesId)));
            return rst;
        }

        #endregion
    }
    class AnimalSpeciesDictionary : Dictionary<string, int>, IConfigData
    {
        private static string[] fieldmaps = new[] 
        {
             "AnimalSpeciesArray",
        };

        //控制 IConfigData的TemplateName
        private readonly string templateName = "AnimalSpeciesDictionary";

        public AnimalSpeciesDictionary()
        {

        }

        #region IConfigData
        public virtual string TemplateName
        {
            get { return templateName; }
        }

        public virtual bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("AnimalSpeciesDictionary.ToConfigObject.storeObject is null");
            }
            // Entries are dropped up front, so a store without the array returns false and leaves
            // the dictionary empty.
            Clear();

            if (!storeObject.Keys.Contains(fieldmaps[0]))
            {
                return false;
            }

            foreach (var arrayItem in storeObject[fieldmaps[0]].ArrayNode)
            {
                // Only embedded elements are read. Other node styles, and elements whose pair has
                // no name field, are skipped without error. Two elements with the same name make
                // Add throw ArgumentException.
                if (arrayItem.NodeStye == ConfigNodeStyle.EmbedStyle)
                {
                    var animalMapLisid = new AnimalSpeciesMapLisId();
                    if (animalMapLisid.ToConfigObject(arrayItem.EmbedNode))
                    {
                        Add(animalMapLisid.AnimalSpecies, animalMapLisid.SpeciesId);
                    }
                }
            }

            return true;
        }



        public virtual ConfigStoreDictionary ToStoreObject()
        {
            var rst = new ConfigStoreDictionary();
            AnimalSpeciesMapLisId animalMapSpecies = new AnimalSpeciesMapLisId();
            rst.Add(fieldmaps[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The description node is built from an unset pair (null name, id 0) and gives the
            // shape of one array element.
            rst[fieldmaps[0]].ArrayDescribeNode = new ConfigNode(animalMapSpecies.ToStoreObject());
            foreach (var animalitem in this)
            {
                // Set refills the shared pair, and each ToStoreObject call builds a new store
                // dictionary, so every element carries its own entry's values.
                rst[fieldmaps[0]].ArrayNode.Add(new ConfigNode(animalMapSpecies.Set(animalitem.Key, animalitem.Value).ToStoreObject()));
            }
            return rst;
        }

        #endregion
    }

}
