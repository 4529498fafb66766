/*
 * Keeps, for each instrument serial number, the quality-control channel types an A1c instrument
 * supports, and converts that data to and from a ConfigStoreDictionary through the base class,
 * which is given "QcConfig.xml". GetSupportQCChannel and UpdateQCChannel read and change only the
 * in-memory list of nested QCChannelItem entries. ToStoreObject writes that list as one array node
 * of embedded item dictionaries. ToConfigObject replaces the list from such a node, so reads
 * reflect stored data only after it has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// A1C质控模块 设备支持的质控通道配置
    /// </summary>
    internal class A1cQCSupportChannelConfig : BaseConfigDataWithFile, IEquatable<A1cQCSupportChannelConfig>
    {
        /// <summary>
        /// Template name passed to the base constructor together with the file name.
        /// </summary>
        public const string ConfigTemplateName = "A1cQCSupportChannelConfig";

        /// <summary>
        /// 匹配键,对应ConfigStoreObject.templateName,便于查找
        /// </summary>
        private static string[] fieldmaps = new string[] {
		    "QCChannelCollections"
            };

        /// <summary>
        /// UpdateQCChannel keeps at most one item per serial number by removing the old item before
        /// adding the new one, while ToConfigObject adds items exactly as they are stored.
        /// </summary>
        private List<QCChannelItem> supportQcChannelItems = new List<QCChannelItem>();

        public A1cQCSupportChannelConfig()
            : base(ConfigTemplateName, "QcConfig.xml")
        {

        }

        /// <summary>
        /// 判等运算符重载
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>相等返回true,否则返回false</returns>
        public static bool operator ==(A1cQCSupportChannelConfig obj1, A1cQCSupportChannelConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 判不等运算符重载
        /// </summary>
        /// <param name="obj1">对象1</param>
        /// <param name="obj2">对象2</param>
        /// <returns>不等返回true,否则返回false</returns>
        public static bool operator !=(A1cQCSupportChannelConfig obj1, A1cQCSupportChannelConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 获取指定的仪器支持的质控空间类型
        /// </summary>
        /// <param name="serialNo">仪器序列号</param>
        /// <param name="defaultQcChannels">默认的质控空间类型</param>
        /// <returns>指定的仪器支持的质控空间类型</returns>
        public List<InstrumentQCChannelType> GetSupportQCChannel(String serialNo,
                                                                List<InstrumentQCChannelType> defaultQcChannels)
        {
            // Lookup uses exact, case-sensitive string equality and takes the first matching item.
            var channelItem = supportQcChannelItems.FirstOrDefault(p => p.SerialNo == serialNo);
            // An item with an empty channel list counts as unconfigured, so the caller's defaults
            // are used just as when no item exists.
            if (null == channelItem || channelItem.QCChannels.Count<=0)
            {
                // The caller's own list is returned as it is, not a copy.
                return defaultQcChannels;
            }
            // Returns a copy, so a caller changing the result cannot alter the stored item.
            return new List<InstrumentQCChannelType>(channelItem.QCChannels);
        }

        /// <summary>
        /// 更新A1c仪器支持的质控空间类型
        /// </summary>
        /// <param name="serialNo">A1c仪器序列号</param>
        /// <param name="channels">指定的仪器支持的质控空间类型</param>
        /// <returns>更新成功返回true，否则返回false</returns>
        public bool UpdateQCChannel(String serialNo, List<InstrumentQCChannelType> channels)
        {
            // Empty input is rejected and leaves the stored data unchanged; a null list fails here
            // with a NullReferenceException.
            if (channels.Count <= 0)
            {
                return false;
            }            
            var single = supportQcChannelItems.FirstOrDefault(p => p.SerialNo == serialNo);

            // Merges new channels with the stored ones, new ones first and duplicates dropped:
            // stored [X, Y] plus new [Y, Z] gives [Y, Z, X]. With no stored item, the input is
            // used as given, and the constructor copies it.
            var update = new QCChannelItem(serialNo,
                                           null == single 
                                            ? channels : channels.Union(single.QCChannels).Distinct().ToList());          
            //去除同序列号的旧数据
            if (single != null)
            {
                // Remove then Add moves the updated item to the end of the list.
                supportQcChannelItems.Remove(single);
            }
            //添加更新后的数据
            supportQcChannelItems.Add(update);
            // The change is only in memory until the data is written out through ToStoreObject.
            return true;
        }


        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeDictionary = new ConfigStoreDictionary();

            // All items go under one array node keyed "QCChannelCollections".
            storeDictionary.Add(fieldmaps[0],
                                  new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node is built from an empty item, giving the element layout: an empty
            // serial number and an empty channel array.
            storeDictionary[fieldmaps[0]].ArrayDescribeNode =
                                   new ConfigNode(new QCChannelItem().ToStoreObject());
            foreach (QCChannelItem item in supportQcChannelItems)
            {
                // Each item is nested as its own embedded dictionary.
                storeDictionary[fieldmaps[0]].ArrayNode.Add(new ConfigNode(item.ToStoreObject()));
            }
            return storeDictionary;
        }


        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Clearing first makes loading a full replacement rather than a merge.
            supportQcChannelItems.Clear();

            foreach (var item in storeObject[fieldmaps[0]].ArrayNode)
            {
                var channelItem = new QCChannelItem();
                // Each element's embedded dictionary is parsed by a fresh item.
                channelItem.ToConfigObject(item.EmbedNode);
                supportQcChannelItems.Add(channelItem);
            }
            return true;
        }

        /// <summary>
        /// 重载Equals方法
        /// </summary>
        /// <param name="other">实例另一个对象</param>
        /// <returns>当前对象和other相等则返回true, 否则返回false</returns>
        public bool Equals(A1cQCSupportChannelConfig other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Only the item lists are compared, through the CollectionAdditory helper.
            return CollectionAdditory.UniqueCollectionEquals(supportQcChannelItems,
                other.supportQcChannelItems);
        }

        /// <summary>
        /// 重载Equals方法
        /// </summary>
        /// <param name="obj">实例另一个对象</param>
        /// <returns>当前对象和obj相等则返回true, 否则返回false</returns>
        public override bool Equals(Object obj)
        {
            return this.Equals(obj as A1cQCSupportChannelConfig);
        }

        /// <summary>
        /// 重载GetHashCode方法
        /// </summary>
        /// <returns>和Equals对应的Hash值</returns>
        public override int GetHashCode()
        {
            // The hash depends only on the item count, so configs that compare equal, having equal
            // item lists, get the same hash.
            return (null == supportQcChannelItems)
                    ? 0 : supportQcChannelItems.Count;
        }

        /// <summary>
        /// One serial number with its channel types. It is stored as a dictionary holding a
        /// SerialNo value and a QCChannels array of enum names.
        /// </summary>
        private class QCChannelItem : IConfigData, IEquatable<QCChannelItem>
        {
            private readonly string templateName = "QCChannelItem";

            private string serialNo = string.Empty;

            private List<InstrumentQCChannelType> channels = new List<InstrumentQCChannelType>();

            /// <summary>
            /// 匹配键,对应ConfigStoreObject.templateName,便于查找
            /// </summary>
            private static string[] fieldmap = new string[] {
                 "SerialNo",
                 "QCChannels"
            };

            /// <summary>
            /// 构造函数
            /// </summary>
            public QCChannelItem() { }

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="serialNo">A1c设备的Id</param>
            /// <param name="channels">仪器支持的质控空间类型集合</param>
            public QCChannelItem(String serialNo, List<InstrumentQCChannelType> channels)
            {
                this.serialNo = serialNo;
                // The list is copied, so later changes to the caller's list do not reach this
                // item.
                this.channels = new List<InstrumentQCChannelType>(channels);
            }

            /// <summary>
            /// 获取配置类的跟节点标记
            /// </summary>
            public String TemplateName
            {
                get { return templateName; }
            }

            /// <summary>
            /// A1c设备的序列号
            /// </summary>
            public String SerialNo
            {
                get { return serialNo; }
                set { serialNo = value; }
            }
            /// <summary>
            /// 仪器支持的质控空间类型
            /// </summary>
            public List<InstrumentQCChannelType> QCChannels
            {
                // Returns the live list; GetSupportQCChannel copies it before handing it out.
                get { return channels; }
                set { channels = value; }
            }

            /// <summary>
            /// 判等运算符重载
            /// </summary>
            /// <param name="obj1">对象1</param>
            /// <param name="obj2">对象2</param>
            /// <returns>相等返回true,否则返回false</returns>
            public static bool operator ==(QCChannelItem obj1, QCChannelItem obj2)
            {
                return ObjectHelper.Equals(obj1, obj2);
            }

            /// <summary>
            /// 判不等运算符重载
            /// </summary>
            /// <param name="obj1">对象1</param>
            /// <param name="obj2">对象2</param>
            /// <returns>不等返回true,否则返回false</returns>
            public static bool operator !=(QCChannelItem obj1, QCChannelItem obj2)
            {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            public ConfigStoreDictionary ToStoreObject()
            {
                ConfigStoreDictionary storeDictionary = new ConfigStoreDictionary();

                // The serial number is stored as a plain value node.
                storeDictionary[fieldmap[0]] = new ConfigNode(serialNo);
                storeDictionary[fieldmap[1]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
                // An empty-string describe node marks the array elements as plain values.
                storeDictionary[fieldmap[1]].ArrayDescribeNode = new ConfigNode(String.Empty);
                foreach (InstrumentQCChannelType item in channels)
                {
                    // Enum values are written by name through ToString, the form that
                    // Enum.TryParse reads back.
                    storeDictionary[fieldmap[1]].ArrayNode.Add(new ConfigNode(item.ToString()));
                }

                return storeDictionary;
            }

            public bool ToConfigObject(ConfigStoreDictionary storeObject)
            {
                if (null == storeObject)
                {
                    throw new ArgumentNullException("storeObject");
                }

                // The serial number is replaced before the channels are parsed, so if a parse
                // fails, the new serial number stays while channels keeps its earlier value.
                serialNo = storeObject[fieldmap[0]].ValueNode;

                var cs = new List<InstrumentQCChannelType>();
                foreach (var item in storeObject[fieldmap[1]].ArrayNode)
                {
                    var result = default(InstrumentQCChannelType);
                    // Generic Enum.TryParse is case-sensitive here and also accepts numeric
                    // strings; the first unreadable entry stops the load and returns false.
                    if (!Enum.TryParse<InstrumentQCChannelType>(item.ValueNode, out result))
                    {
                        return false;
                    }
                    cs.Add(result);
                }

                // Assigned only once every entry has parsed, so a partial list is never kept.
                channels = cs;

                return true;
            }

            /// <summary>
            /// 重载Equals方法
            /// </summary>
            /// <param name="other">实例另一个对象</param>
            /// <returns>当前对象和other相等则返回true, 否则返回false</returns>
            public bool Equals(QCChannelItem other)
            {
                if (object.ReferenceEquals(other, null))
                {
                    return false;
                }

                // Items are equal when the serial numbers match and the channel lists compare
                // equal through the CollectionAdditory helper.
                return (serialNo == other.serialNo)
                    && CollectionAdditory.UniqueCollectionEquals(channels, other.channels);
            }

            /// <summary>
            /// 重载Equals方法
            /// </summary>
            /// <param name="obj">实例另一个对象</param>
            /// <returns>当前对象和obj相等则返回true, 否则返回false</returns>
            public override bool Equals(Object obj)
            {
                return this.Equals(obj as QCChannelItem);
            }

            /// <summary>
            /// 重载GetHashCode方法
            /// </summary>
            /// <returns>和Equals对应的Hash值</returns>
            public override int GetHashCode()
            {
                // Hashing on the serial number alone agrees with Equals, because equal items
                // always share a serial number.
                return this.serialNo.GetHashCode();
            }

            public override string ToString()
            {
                // The channel values are joined by their enum names, separated by commas.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                     "QCChannelItem(serialNo={0}, channels={1})",
                                     serialNo,
                                     string.Join(",", channels));
            }
        }
    }
}
