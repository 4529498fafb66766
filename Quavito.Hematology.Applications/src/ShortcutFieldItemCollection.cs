/*
 * Groups shortcut-input items under one ShortcutField category and maps the group to and from a
 * ConfigStoreDictionary. The store layout holds the category name under "Type" and an array under
 * "Items" whose entries are the store objects produced by each ShortcutItem, so per-item
 * conversion is left to ShortcutItem and this class only handles the list around it. The copying
 * constructors and Clone deep-copy items through ShortcutItem.Clone, so a copy can be edited
 * without touching the source.
 */
namespace Quavito.Hematology.Applications
{
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// 快捷输入项集合
    /// </summary>
    [DataContract(Namespace = "http://lab-vendor.example/")]
    public class ShortcutFieldItemCollection : IConfigData, IEquatable<ShortcutFieldItemCollection>, ICloneable
    {
        /// <summary>
        /// 快捷输入类型，包括血涂片，临床提示，免疫方法，校正品批号，检验人
        /// </summary>
        private ShortcutField type;

        /// <summary>
        /// Each constructor assigns a list here; the Items setter instead stores the list it is
        /// given directly, not a copy.
        /// </summary>
        private List<ShortcutItem> items;

        private const string templateName = "ShortcutFieldItemCollection";

        /// <summary>
        /// Initializes a new instance of the ShortcutFieldItemCollection class.
        /// </summary>
        public ShortcutFieldItemCollection()
        {
            this.items = new List<ShortcutItem>();
        }

        /// <summary>
        /// Initializes a new instance of the ShortcutFieldItemCollection class.
        /// </summary>
        /// <param name="srcType">srcType</param>
        /// <param name="srcItems">srcItems</param>
        public ShortcutFieldItemCollection(ShortcutField srcType, IList<ShortcutItem> srcItems)
        {
            if (null == srcItems) throw new ArgumentNullException("srcItems");
            this.type = srcType;
            // Each item is cloned, so later changes to the caller's list or items do not reach
            // this collection.
            this.items = srcItems.Select(i => (ShortcutItem)i.Clone()).ToList();
        }

        /// <summary>
        /// Initializes a new instance of the ShortcutFieldItemCollection class.
        /// </summary>
        /// <param name="src">src</param>
        public ShortcutFieldItemCollection(ShortcutFieldItemCollection src)
        {
            if (null == src) throw new ArgumentNullException("src");
            this.type = src.type;
            this.items = src.items.Select(i => (ShortcutItem)i.Clone()).ToList();
        }

        /// <summary>
        /// Gets 配置文件模板名，必须与xml文件里的属性"TemplateName"一致
        /// </summary>
        public string TemplateName
        {
            get { return templateName; }
        }

        /// <summary>
        /// Gets or sets 快捷输入类型，包括血涂片，临床提示，免疫方法，校正品批号，检验人
        /// </summary>
        [DataMember]
        public ShortcutField Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// Gets or sets 快捷输入项列表
        /// </summary>
        [DataMember]
        public List<ShortcutItem> Items
        {
            get { return this.items; }
            set { this.items = value; }
        }

        public static bool operator ==(ShortcutFieldItemCollection obj1, ShortcutFieldItemCollection obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ShortcutFieldItemCollection obj1, ShortcutFieldItemCollection obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            return new ShortcutFieldItemCollection(this);
        }

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            // The enum is stored as its name text, which ToConfigObject parses back with
            // Enum.TryParse.
            storeObject[fieldmap[0]] = new ConfigNode(this.type.ToString());
            storeObject[fieldmap[1]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // The describe node is built from a default ShortcutItem, giving the array a template
            // entry held apart from the real items added below.
            storeObject[fieldmap[1]].ArrayDescribeNode = new ConfigNode(new ShortcutItem().ToStoreObject());
            foreach (ShortcutItem item in this.items)
            {
                storeObject[fieldmap[1]].ArrayNode.Add(new ConfigNode(item.ToStoreObject()));
            }

            return storeObject;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject) throw new ArgumentNullException("storeObject");
            // Enum.TryParse accepts a member name or a numeric string; any other text returns
            // false before items is cleared and leaves type at the enum's zero value.
            if (!Enum.TryParse<ShortcutField>(storeObject[fieldmap[0]].ValueNode, out this.type)) return false;

            // Clearing first means a successful load replaces the list instead of appending to
            // what was there.
            this.items.Clear();
            foreach (var itemNode in storeObject[fieldmap[1]].ArrayNode)
            {
                ShortcutItem shortcutItem = new ShortcutItem();
                // EmbedNode holds the nested store object written by ShortcutItem.ToStoreObject;
                // the first item that fails to convert stops the load with false.
                if (!shortcutItem.ToConfigObject(itemNode.EmbedNode)) return false;
                this.items.Add(shortcutItem);
            }

            return true;
        }

        public bool Equals(ShortcutFieldItemCollection other)
        {
            if (ReferenceEquals(other, null)) return false;
            // Item lists are compared through CollectionAdditory.UniqueCollectionEquals rather
            // than List equality, which would only compare references.
            return this.type == other.type
                 && CollectionAdditory.UniqueCollectionEquals(this.items, other.items);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ShortcutFieldItemCollection);
        }

        public override int GetHashCode()
        {
            // Hashes only the type; equal collections share a type, so this stays consistent with
            // Equals.
            return this.type.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ShortcutFieldItemCollection(type={0}, items={1})", this.type, this.items);
        }

        private static readonly string[] fieldmap = new[] { "Type", "Items" };
    }
}
