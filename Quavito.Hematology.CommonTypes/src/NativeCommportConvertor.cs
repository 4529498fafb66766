/*
 * Translates between the application's types and Libcommport's native types: states, item types,
 * analyze modes, emergency flags, parameter names, tube positions, QC values, channels, and sample
 * and blood modes. Most pairs use a static dictionary filled from attributes on an internal enum
 * or words class, keyed by the internal value. The internal-to-native direction indexes that
 * dictionary, while the reverse direction scans it and takes the first match. The rest are
 * hand-written switches or if-chains. Unmatched values fall back to None, an empty string, 0 or
 * -1, sometimes logged; ToInstrumentQCChannelType throws instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CommonTypes
{
    public static class NativeCommportConvertor
    {
        #region NetState

        /// <summary>
        /// Keyed by the internal NetState; each attribute's NativeState is its native counterpart.
        /// </summary>
        private static Dictionary<NetState, NativeCommportConvertNetStateAttribute> netStatesMap = ReflectionHelper.ReadStaticAttributes<NetState, NativeCommportConvertNetStateAttribute>(typeof(NetState));

        public static NetState ToNetState(this Quavito.Hematology.Libcommport.CommportGenericNativeDefine.NetState nativeState)
        {
            // Reverse lookup: the first internal state whose attribute holds nativeState is
            // returned. No match gives None without logging.
            foreach (var quality in netStatesMap.Keys)
            {
                if (netStatesMap[quality].NativeState == nativeState)
                {
                    return quality;
                }
            }
            return NetState.None;
        }

        #endregion

        #region VersionStatus

        private static Dictionary<VersionStatus, NativeCommportConvertVersionStatusAttribute> versionStatusMap = ReflectionHelper.ReadStaticAttributes<VersionStatus, NativeCommportConvertVersionStatusAttribute>(typeof(VersionStatus));

        public static VersionStatus ToVersionStatus(this Quavito.Hematology.Libcommport.CommportGenericNativeDefine.VersionStatus versionStatus)
        {
            // Same first-match scan as ToNetState, falling back to None.
            foreach (var quality in versionStatusMap.Keys)
            {
                if (versionStatusMap[quality].VersionStatus == versionStatus)
                {
                    return quality;
                }
            }
            return VersionStatus.None;
        }

        #endregion

        #region SampleEmergency

        /// <summary>
        /// Keyed by the field values of SampleEmergencyWords, each carrying its native emergency
        /// text.
        /// </summary>
        private static Dictionary<string, NativeCommportConvertEmergencyStateAttribute> sampleEmergencyMap = ReflectionHelper.ReadStaticAttributes<string, NativeCommportConvertEmergencyStateAttribute>(typeof(SampleEmergencyWords));

        public static string ToNativeEmergencyState(this string internalEmergency)
        {
            // Unknown words give an empty string. A null argument makes ContainsKey throw
            // ArgumentNullException.
            if (!sampleEmergencyMap.ContainsKey(internalEmergency))
                return "";
            return sampleEmergencyMap[internalEmergency].NativeEmergency;
        }


        #endregion

        #region AnalyzeMode

        private static Dictionary<string, NativeCommportConvertAnalyzeModeAttribute> analyzeModeMap = ReflectionHelper.ReadStaticAttributes<string, NativeCommportConvertAnalyzeModeAttribute>(typeof(AnalyzeModeWords));

        public static string ToNativeAnalyzeMode(this string mode)
        {
            // "*" maps to an empty native mode before any splitting.
            if (mode == "*")
                return string.Empty;
            var modes = AnalyzeModeWords.SplitMode(mode);
            // Each internal part maps to its native mode. A part with no entry becomes an empty
            // string in the array passed to JoinAnalyzeMode.
            var nativeModes = modes.Select(
                p => analyzeModeMap.ContainsKey(p) ? analyzeModeMap[p].NativeMode : string.Empty
            ).ToArray();

            return CommportGenericNativeDefine.JoinAnalyzeMode(nativeModes);
        }

        /// <summary>
        /// Splits the native text, maps each part through ToAnalyzeModes, and joins the internal
        /// words with AnalyzeModeWords.JoinMode.
        /// </summary>
        public static string ToAnalyzeMode(this string nativeMode)
        {
            return AnalyzeModeWords.JoinMode(ToAnalyzeModes(nativeMode));
        }

        public static string[] ToAnalyzeModes(string nativeMode)
        {
            var nativeMuliteModes = CommportGenericNativeDefine.SplitAnalyzeMode(nativeMode);

            // Each native part becomes the first internal word whose NativeMode equals it, or null
            // when none matches. The array therefore keeps one slot for each native part.
            var modes = nativeMuliteModes.Select(
                p => analyzeModeMap.Keys.FirstOrDefault(k => analyzeModeMap[k].NativeMode == p)
            ).ToArray();

            return modes;
        }
        #endregion

        #region ItemType

        private static Dictionary<ItemType, NativeCommportConvertItemTypeAttribute> itemTypeMap = ReflectionHelper.ReadStaticAttributes<ItemType, NativeCommportConvertItemTypeAttribute>(typeof(ItemType));

        public static ItemType ToItemType(this Quavito.Hematology.Libcommport.CommportGenericNativeDefine.SampleItemType nativeType)
        {
            // Unmatched native types are written to the trace log and returned as None.
            foreach (var quality in itemTypeMap.Keys)
            {
                if (itemTypeMap[quality].NativeType == nativeType)
                {
                    return quality;
                }
            }
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToItemType:fail, nativeType is {0}.", nativeType);
            return ItemType.None;
        }

        public static Libcommport.CommportGenericNativeDefine.SampleItemType ToNativeItemType(this ItemType type)
        {
            // Unmapped types give native value 0, without logging.
            if (!itemTypeMap.ContainsKey(type))
                return 0;
            return itemTypeMap[type].NativeType;
        }

        #endregion

        #region Position

        /// <summary>
        /// Both position converters throw on null. A missing rack or tube number becomes -1 through
        /// GetNativeShelfNo and GetNativeTubeNo, and codes and identifiers are copied across as
        /// they are.
        /// </summary>
        public static CommportGenericNativeDefine.CommonTubePosition ToNativeCommonPosition(this TubePosition position)
        {
            if (position == null)
            {
                throw new ArgumentNullException("position");
            }

            var tubePosition = CommportGenericNativeDefine.CommonTubePosition.Empty;

            tubePosition.CarrierNo = position.GetNativeShelfNo();
            tubePosition.TubeNo = position.GetNativeTubeNo();

            tubePosition.CarrierCode = position.RackCode;
            tubePosition.CarrierIdentifier = position.RackIdentifier;

            return tubePosition;
        }

        public static CommportGenericNativeDefine.TubePosition ToNativePosition(this TubePosition position)
        {
            if (position == null)
            {
                throw new ArgumentNullException("position");
            }

            var tubePosition = CommportGenericNativeDefine.TubePosition.Empty;

            tubePosition.Shelfno = position.GetNativeShelfNo();
            tubePosition.Tubeno = position.GetNativeTubeNo();

            tubePosition.ShelfCode = position.RackCode;
            tubePosition.RackIdentifier = position.RackIdentifier;

            return tubePosition;
        }

        public static TubePosition ToPosition(this CommportGenericNativeDefine.CommonTubePosition position)
        {
            // Inverse of the -1 convention: carrier numbers below 0 and tube numbers below 1
            // become null, so carrier 0 is kept but tube 0 is not. Example: a TubePosition with no
            // rack id goes out as -1 and comes back with a null rack id.
            return new TubePosition(

                position.CarrierNo < 0 ? (int?)null : position.CarrierNo,
                position.TubeNo < 1 ? (int?)null : position.TubeNo,
                position.CarrierCode,
                position.CarrierIdentifier);
        }

        public static TubePosition ToPosition(this CommportGenericNativeDefine.TubePosition position)
        {
            // Same rules as the CommonTubePosition overload, applied to the Shelfno and Tubeno
            // fields.
            return new TubePosition(
                position.Shelfno < 0 ? (int?)null : position.Shelfno,
                position.Tubeno < 1 ? (int?)null : position.Tubeno,
                position.ShelfCode,
                position.RackIdentifier);
        }

        /// <summary>
        /// Returns -1 when the position or its RackID is null; GetNativeTubeNo does the same for
        /// TubeID.
        /// </summary>
        public static int GetNativeShelfNo(this TubePosition position)
        {
            if (position != null && position.RackID != null)
                return position.RackID.Value;
            return -1;
        }

        public static int GetNativeTubeNo(this TubePosition position)
        {
            if (position != null && position.TubeID != null)
                return position.TubeID.Value;
            return -1;
        }

        #endregion

        #region Param

        /// <summary>
        /// Keyed by the parameter words of ParaNameWords, each carrying its native parameter name.
        /// </summary>
        private static Dictionary<string, NativeCommportConvertParamAttribute> paramMap = ReflectionHelper.ReadStaticAttributes<string, NativeCommportConvertParamAttribute>(typeof(ParaNameWords));

        public static string ToParamName(this string nativeParam)
        {
            // The first internal name whose native name matches wins. A miss is logged and gives
            // an empty string.
            foreach (var param in paramMap.Keys)
            {
                if (paramMap[param].NativeParam == nativeParam)
                {
                    return param;
                }
            }
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToParamName:fail, nativeParam is {0}.", nativeParam);
            return string.Empty;
        }

        public static string ToNativeParamName(string paramName)
        {
            // A null paramName makes ContainsKey throw ArgumentNullException. An unknown name is
            // logged and gives an empty string.
            if (paramMap.ContainsKey(paramName))
                return paramMap[paramName].NativeParam;
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToNativeParamName:fail, paramName is {0}.", paramName);
            return string.Empty;
        }


        #endregion

        #region Channel

        public static Quavito.Hematology.Libcommport.DataTransNativeMethods.QcLevel ToNativeQcLevel(this QCMaterialLevel level)
        {
            // Each listed level has its own native value. Middle, and any value not listed, falls
            // to the default and goes out as QCLEVEL_MIDDLE.
            switch (level)
            {
                case QCMaterialLevel.None:
                    return DataTransNativeMethods.QcLevel.QCLEVEL_INVALID;

                case QCMaterialLevel.High:
                    return DataTransNativeMethods.QcLevel.QCLEVEL_HIGH;

                case QCMaterialLevel.Low:
                    return DataTransNativeMethods.QcLevel.QCLEVEL_LOW;

                case QCMaterialLevel.Normal:
                    return DataTransNativeMethods.QcLevel.QCLEVEL_NORMAL;

                case QCMaterialLevel.Abnormal:
                    return DataTransNativeMethods.QcLevel.QCLEVEL_ABNORMAL;

                case QCMaterialLevel.Crl1:
                    return DataTransNativeMethods.QcLevel.QCLEVEL_CRL1;

                case QCMaterialLevel.Crl2:
                    return DataTransNativeMethods.QcLevel.QCLEVEL_CRL2;

                default:
                    return DataTransNativeMethods.QcLevel.QCLEVEL_MIDDLE;
            }
        }

        public static QCMaterialLevel ToQcLevel(this Quavito.Hematology.Libcommport.DataTransNativeMethods.QcLevel level)
        {
            // Switches on the raw integer so the literal -1 can be tested beside the named values.
            // -1 reads back as None, and anything not matched reads back as Middle.
            switch ((int)level)
            {
                case -1:
                    return QCMaterialLevel.None;

                case (int)DataTransNativeMethods.QcLevel.QCLEVEL_HIGH:
                    return QCMaterialLevel.High;

                case (int)DataTransNativeMethods.QcLevel.QCLEVEL_LOW:
                    return QCMaterialLevel.Low;

                case (int)DataTransNativeMethods.QcLevel.QCLEVEL_NORMAL:
                    return QCMaterialLevel.Normal;

                case (int)DataTransNativeMethods.QcLevel.QCLEVEL_ABNORMAL:
                    return QCMaterialLevel.Abnormal;

                case (int)DataTransNativeMethods.QcLevel.QCLEVEL_CRL1:
                    return QCMaterialLevel.Crl1;

                case (int)DataTransNativeMethods.QcLevel.QCLEVEL_CRL2:
                    return QCMaterialLevel.Crl2;

                default:
                    {
                        return QCMaterialLevel.Middle;
                    }
            }
        }

        /// <summary>
        /// Combines the listed channels into one flag value with bitwise OR. Unlisted channel types
        /// add nothing, an empty list gives 0, and a null list throws when enumerated. Example:
        /// Crp1 and Saa2 give CHANNEL1 | SAACHANNEL2.
        /// </summary>
        public static DataTransNativeMethods.ChannelType ToNativeChannelType(List<CountChannelType> channels)
        {
            DataTransNativeMethods.ChannelType types = 0;
            foreach (var channel in channels)
            {
                if (channel == CountChannelType.Crp1)
                {
                    types |= DataTransNativeMethods.ChannelType.CHANNEL1;
                }
                else if (channel == CountChannelType.Crp2)
                {
                    types |= DataTransNativeMethods.ChannelType.CHANNEL2;
                }
                else if (channel == CountChannelType.Crp3)
                {
                    types |= DataTransNativeMethods.ChannelType.CHANNEL3;
                }
                else if (channel == CountChannelType.Crp4)
                {
                    types |= DataTransNativeMethods.ChannelType.CHANNEL4;
                }
                else if (channel == CountChannelType.Saa1)
                {
                    types |= DataTransNativeMethods.ChannelType.SAACHANNEL1;
                }
                else if (channel == CountChannelType.Saa2)
                {
                    types |= DataTransNativeMethods.ChannelType.SAACHANNEL2;
                }
            }
            return types;
        }

        /// <summary>
        /// Single-channel form of the same table; an unlisted channel gives 0.
        /// </summary>
        public static DataTransNativeMethods.ChannelType ToNativeChannelType(this CountChannelType channel)
        {
            DataTransNativeMethods.ChannelType type = 0;
            if (channel == CountChannelType.Crp1)
            {
                type = DataTransNativeMethods.ChannelType.CHANNEL1;
            }
            else if (channel == CountChannelType.Crp2)
            {
                type = DataTransNativeMethods.ChannelType.CHANNEL2;
            }
            else if (channel == CountChannelType.Crp3)
            {
                type = DataTransNativeMethods.ChannelType.CHANNEL3;
            }
            else if (channel == CountChannelType.Crp4)
            {
                type = DataTransNativeMethods.ChannelType.CHANNEL4;
            }
            else if (channel == CountChannelType.Saa1)
            {
                type = DataTransNativeMethods.ChannelType.SAACHANNEL1;
            }
            else if (channel == CountChannelType.Saa2)
            {
                type = DataTransNativeMethods.ChannelType.SAACHANNEL2;
            }
            return type;
        }

        #endregion

        #region SampleMode

        private static Dictionary<SampleMode, NativeDataTransConvertSampleModeAttribute> sampleModeMap = ReflectionHelper.ReadStaticAttributes<SampleMode, NativeDataTransConvertSampleModeAttribute>(typeof(SampleMode));

        public static Quavito.Hematology.Libcommport.DataTransNativeMethods.SampleMode ToNativeSampleMode(this SampleMode mode)
        {
            // An unmapped mode is logged and returned as the out-of-range native value -1.
            // ToNativeBloodMode follows the same pattern with its own table.
            if (sampleModeMap.ContainsKey(mode))
                return sampleModeMap[mode].NativeMode;
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToNativeSampleMode:fail, mode is {0}.", mode);
            return (DataTransNativeMethods.SampleMode)(-1);
        }

        #endregion

        #region BloodMode

        private static Dictionary<BloodMode, NativeDataTransConvertBloodModeAttribute> bloodModeMap = ReflectionHelper.ReadStaticAttributes<BloodMode, NativeDataTransConvertBloodModeAttribute>(typeof(BloodMode));

        public static Quavito.Hematology.Libcommport.DataTransNativeMethods.BloodMode ToNativeBloodMode(this BloodMode mode)
        {
            if (bloodModeMap.ContainsKey(mode))
                return bloodModeMap[mode].NativeMode;
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToNativeBloodMode:fail, mode is {0}.", mode);
            return (DataTransNativeMethods.BloodMode)(-1);
        }

        #endregion

        #region QcSubjectType
        /// <summary>
        /// Every source other than Other_BR60 and Quavito_BC_RET is sent as QuavitoBc6BD.
        /// </summary>
        public static DataTransNativeMethods.QcSubjectType ToNativeQcSubjectType(this QCMaterialSource source)
        {
            switch (source)
            {
                case QCMaterialSource.Other_BR60:
                    return Quavito.Hematology.Libcommport.DataTransNativeMethods.QcSubjectType.QCSUBJECTTYPE_OTHER_BR60;
                case QCMaterialSource.Quavito_BC_RET:
                    return Quavito.Hematology.Libcommport.DataTransNativeMethods.QcSubjectType.QCSUBJECTTYPE_QUAVITO_RET;
                default:
                    return Quavito.Hematology.Libcommport.DataTransNativeMethods.QcSubjectType.QCSUBJECTTYPE_QUAVITO_6D;
            }
        }

        /// <summary>
        /// Every native type other than the two listed reads back as Quavito_BC_6D.
        /// </summary>
        public static QCMaterialSource ToQcSubjectType(this DataTransNativeMethods.QcSubjectType source)
        {
            switch (source)
            {
                case DataTransNativeMethods.QcSubjectType.QCSUBJECTTYPE_OTHER_BR60:
                    return QCMaterialSource.Other_BR60;
                case DataTransNativeMethods.QcSubjectType.QCSUBJECTTYPE_QUAVITO_RET:
                    return QCMaterialSource.Quavito_BC_RET;
                default:
                    return QCMaterialSource.Quavito_BC_6D;
            }
        }
        #endregion

        #region QCChannelType

        private static Dictionary<InstrumentQCChannelType, NativeDataTransConvertIVDQcChannelTypeAttribute> qcChanneltypeMap = ReflectionHelper.ReadStaticAttributes<InstrumentQCChannelType, NativeDataTransConvertIVDQcChannelTypeAttribute>(typeof(InstrumentQCChannelType));

        public static InstrumentQCChannelType ToInstrumentQCChannelType(this DataTransNativeMethods.IVDQcChannelType type)
        {
            // Unlike the other reverse lookups, a native channel type with no matching attribute
            // throws InvalidOperationException instead of returning a fallback.
            foreach (var t in qcChanneltypeMap.Keys)
            {
                if (qcChanneltypeMap[t].NativeQCChannelType == type)
                    return t;
            }
            throw new InvalidOperationException("Failed to match qcChannel type.");
        }

        public static DataTransNativeMethods.IVDQcChannelType ToNativeIVDQcChannelType(InstrumentQCChannelType type)
        {
            // The forward direction logs a miss and returns 0 rather than throwing.
            if (qcChanneltypeMap.ContainsKey(type))
                return qcChanneltypeMap[type].NativeQCChannelType;
            GenericLogger<TraceLogger>.RecordInfo("NativeDataTransConvertor.ToNativeIVDQcChannelType:fail, type is {0}.", type);
            return 0;
        }

        #endregion

        #region Common

        /// <summary>
        /// Tables for QC out-of-control actions and point statuses, each keyed by the internal enum
        /// value.
        /// </summary>
        private static Dictionary<QCOutOfControlStatusAction, NativeDataTransConvertOutOfControlActionAttribute> outOfControlActionMap = ReflectionHelper.ReadStaticAttributes
            <QCOutOfControlStatusAction, NativeDataTransConvertOutOfControlActionAttribute>(typeof(QCOutOfControlStatusAction));
        private static Dictionary<QCPointControlStatus, NativeDataTransConvertOutOfControlStatusAttribute> outOfControlStatusMap = ReflectionHelper.ReadStaticAttributes
            <QCPointControlStatus, NativeDataTransConvertOutOfControlStatusAttribute>(typeof(QCPointControlStatus));

        /// <summary>
        /// Both out-of-control conversions return 0 for an unmapped value and write no log entry.
        /// </summary>
        public static DataTransNativeMethods.OutOfControlStatus ToNativeOutOfControlStatus(this QCPointControlStatus status)
        {
            if (outOfControlStatusMap.ContainsKey(status))
                return outOfControlStatusMap[status].NativeOutOfControlStatus;
            return 0;
        }

        public static DataTransNativeMethods.OutOfControlAction ToNativeOutOfControlAction(this QCOutOfControlStatusAction action)
        {
            if (outOfControlActionMap.ContainsKey(action))
                return outOfControlActionMap[action].NativeOutOfControlAction;
            return 0;
        }
        #endregion
    }
}
