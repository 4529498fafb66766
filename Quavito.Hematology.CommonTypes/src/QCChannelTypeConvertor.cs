/*
 * Splits a combined InstrumentQCChannelType flag value into the individual channel types that can
 * each run quality control alone, and finds which query-only channel type of an instrument covers
 * a given QC record's type. Splitting reads a static map built once from InstrumentQCChannelType
 * and IVDQCChannelTypeAttribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public static class QCChannelTypeConvertor
    {
        /// <summary>
        /// the dictionaries in using
        /// </summary>
        private static Dictionary<InstrumentQCChannelType, IVDQCChannelTypeAttribute> qcChanneltypeMap =
            ReflectionHelper.ReadStaticAttributes<InstrumentQCChannelType, IVDQCChannelTypeAttribute>(typeof(InstrumentQCChannelType));

        /// <summary>
        /// 将流式质控通道类型拆分为分离质控通道类型，不拆分InstrumentQCChannelType.Splinter
        /// 即返回值，一定可以足够分离单独执行质控
        /// </summary>
        public static List<InstrumentQCChannelType> ToSeparateQCChannelType(this InstrumentQCChannelType qcChannelType)
        {
            List<InstrumentQCChannelType> qcChannelTypes = new List<InstrumentQCChannelType>();
            foreach(InstrumentQCChannelType eachType in qcChanneltypeMap.Keys)
            {
                // None is skipped because a zero value would pass the bit test for any input.
                if(eachType != InstrumentQCChannelType.None)
                {
                    // Matches when every bit of eachType is set in the input; with keys A and B
                    // and input A|B, both are added. Order follows the map's enumeration.
                    if((eachType & qcChannelType) == eachType)
                    {
                        qcChannelTypes.Add(eachType);
                    }
                }
            }

            return qcChannelTypes;
        }

        /// <summary>
        /// 判断InstrumentQCChannelType是否在分离质控下不能再拆分，是则返回true
        /// </summary>
        public static bool CheckIsInstrumentQCChannelTypeSingle(InstrumentQCChannelType type)
        {
            // Zero matches, for example with None as input, also gives false, so only exactly one
            // match counts as single.
            if (type.ToSeparateQCChannelType().Count != 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 只能查询而不能增加或更新的质控数据类型
        /// </summary>
        /// <param name="ivdInfo">ivd质控数据</param>
        /// <returns>质控数据类型</returns>
        public static InstrumentQCChannelType GetQCChannelTypeOnlyQuery(this QCDetailInstrumentInfo ivdInfo)
        {
            //下传的ivdInfo为null时
            if (null == ivdInfo)
            {
                return InstrumentQCChannelType.None;
            }

            InstrumentQCChannelType qcChannelTypeAddOrUpdate = ivdInfo.InstrumentQCChannelType;
            InstrumentQCChannelType qcChannelTypeQueryOnly = InstrumentQCChannelType.None;

            InstrumentQCChannelType[] instrumentQCChannelTypes = InstrumentTypeHelper.GetInstrumentQCChannelTypesOnlyQuery(ivdInfo.InstrumentType);
            // HasFlag is true when the entry contains all bits of the record's type, so a zero
            // type matches the first entry. With no match or an empty list, FirstOrDefault returns
            // the enum's default value.
            qcChannelTypeQueryOnly = instrumentQCChannelTypes.FirstOrDefault(channelType => (channelType.HasFlag(qcChannelTypeAddOrUpdate)));
            return qcChannelTypeQueryOnly;
        }
    }

    /// <summary>
    /// Define the custom attribute base of <see cref="InstrumentQCChannelType"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class IVDQCChannelTypeAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IVDQCChannelTypeAttribute" /> class.
        /// </summary>
        public IVDQCChannelTypeAttribute()
        {
        }
    }
}
