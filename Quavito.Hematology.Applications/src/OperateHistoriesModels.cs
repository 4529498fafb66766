/*
 * Defines the serializable models that carry a version string and a list of
 * modify-invalid-sample-ID entries, each entry holding an identifier, a time and a details object.
 * Clone on either type goes through a copy constructor that clones every item in a new list and
 * copies details through their own Clone. Defaults are an empty string, an empty list,
 * DateTime.MinValue and a new details instance.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://analyzer-contracts.example/")]
    public class ModifyInvalidSampleIDHistoriesModel : ICloneable
    {
        public ModifyInvalidSampleIDHistoriesModel() { }
        public ModifyInvalidSampleIDHistoriesModel(ModifyInvalidSampleIDHistoriesModel src)
        {
            // A null source throws ArgumentNullException. Because the Items setter accepts null, a
            // source whose list is null makes Select throw as well.
            if (src == null) { throw new ArgumentNullException("src"); }
            version = src.version;
            items = src.items.Select<ModifyInvalidSampleIDHistoryModel, ModifyInvalidSampleIDHistoryModel>
                (delegate(ModifyInvalidSampleIDHistoryModel m) { return (ModifyInvalidSampleIDHistoryModel) m.Clone(); }).ToList();
        }

        [DataMember]
        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        [DataMember]
        public List<ModifyInvalidSampleIDHistoryModel> Items
        {
            get { return items; }
            set { items = value; }
        }
        public object Clone()
        {
            return new ModifyInvalidSampleIDHistoriesModel(this); ;
        }

        // Fields
        private string version = string.Empty;
        private List<ModifyInvalidSampleIDHistoryModel> items = new List<ModifyInvalidSampleIDHistoryModel>();
    }

    [DataContract(Namespace = "http://analyzer-contracts.example/")]
    public class ModifyInvalidSampleIDHistoryModel : ICloneable
    {
        public ModifyInvalidSampleIDHistoryModel() { }
        public ModifyInvalidSampleIDHistoryModel(ModifyInvalidSampleIDHistoryModel src)
        {
            if (src == null) { throw new ArgumentNullException("src"); }
            identifier = src.identifier;
            time = src.time;
            // A null details value, which the setter allows, throws NullReferenceException here,
            // because Clone is called on it directly.
            details = (ModifyInvalidSampleIDHistoryInfo) src.details.Clone();
        }

        [DataMember]
        public string Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }
        [DataMember]
        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }
        [DataMember]
        public ModifyInvalidSampleIDHistoryInfo Details
        {
            get { return details; }
            set { details = value; }
        }
        public object Clone()
        {
            return new ModifyInvalidSampleIDHistoryModel(this);
        }

        // Fields
        private string identifier = string.Empty;
        private DateTime time = DateTime.MinValue;
        private ModifyInvalidSampleIDHistoryInfo details = new ModifyInvalidSampleIDHistoryInfo();
    }
}
