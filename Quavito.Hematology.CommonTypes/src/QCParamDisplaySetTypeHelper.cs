/*
 * Defines two attributes for QCDisplayParamType fields: one holds a display-id string and one
 * lists the supported InstrumentQCChannelType values. QCParamDisplaySetTypeHelper reads both once
 * by reflection into static dictionaries. It uses them to find the display type for a QC channel
 * and the display ids of a type. ValidQcParamOrderTypes fixes the order Blood, Body, A1c, which
 * QCDisplayParamsInfo uses to seed one empty list per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Diagnostics.CodeAnalysis;

namespace Quavito.Hematology.CommonTypes
{
    public class QCParamDisplaySetTypeDisplayIDSAttribute : Attribute
    {
        //
        // Display ids that use the type
        //
        private string displayIds = String.Empty;

        public QCParamDisplaySetTypeDisplayIDSAttribute(String ids)
        {
            displayIds = ids;
        }

        public String DisplayIDS
        {
            get
            {
                return displayIds;
            }
        }

    }

    public class QCParamDisplaySetSupportQCChannelAttribute : Attribute
    {
        //
        // QC Channel types that supports the type
        //
        private InstrumentQCChannelType[] channelTypes;

        /// <summary>
        /// With params, applying the attribute with no arguments yields an empty array, so that
        /// type matches no channel in GetChannelSupportSetType.
        /// </summary>
        public QCParamDisplaySetSupportQCChannelAttribute(params InstrumentQCChannelType[] channelTypes)
        {
            this.channelTypes = channelTypes;
        }

        public InstrumentQCChannelType[] SupportChannelTypes
        {
            get
            {
                return channelTypes;
            }
        }
    }

    public static class QCParamDisplaySetTypeHelper
    {

        private static QCDisplayParamType[] validQcParamOrderTypes = new QCDisplayParamType[] {
            QCDisplayParamType.Blood, QCDisplayParamType.Body, QCDisplayParamType.A1c};
        /// <summary>
        /// Returns the array itself, not a copy, so a change to its elements is seen by every later
        /// reader, including each new QCDisplayParamsInfo.
        /// </summary>
        public static QCDisplayParamType[] ValidQcParamOrderTypes
        {
            get
            {
                return validQcParamOrderTypes;
            }
        }

        private static Dictionary<QCDisplayParamType, QCParamDisplaySetSupportQCChannelAttribute> supportQCChannelAtt
            = ReflectionHelper.ReadStaticAttributes<QCDisplayParamType, QCParamDisplaySetSupportQCChannelAttribute>(typeof(QCDisplayParamType));
        private static Dictionary<QCDisplayParamType, QCParamDisplaySetTypeDisplayIDSAttribute> displayIDSAtt
            = ReflectionHelper.ReadStaticAttributes<QCDisplayParamType, QCParamDisplaySetTypeDisplayIDSAttribute>(typeof(QCDisplayParamType));
        /// <summary>
        /// Scans the types in dictionary enumeration order and returns the first one whose
        /// attribute lists the channel. Types without the attribute are absent from the dictionary
        /// and never match, and Unknown is returned when nothing matches.
        /// </summary>
        public static QCDisplayParamType GetChannelSupportSetType(InstrumentQCChannelType type)
        {
            foreach (KeyValuePair<QCDisplayParamType, QCParamDisplaySetSupportQCChannelAttribute> kvp in supportQCChannelAtt)
            {
                if (kvp.Value.SupportChannelTypes.Contains(type))
                {
                    return kvp.Key;
                }
            }

            return QCDisplayParamType.Unknown;
        }

        public static String GetDisplayIDS(this QCDisplayParamType type)
        {
            QCParamDisplaySetTypeDisplayIDSAttribute att = null;
            // A type without the display-ids attribute yields an empty string instead of throwing.
            if (!displayIDSAtt.TryGetValue(type, out att))
            {
                return String.Empty;
            }

            return att.DisplayIDS;
        }
    }
}
