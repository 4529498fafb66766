/*
 * Holds the display settings for the monthly QC graph: point selection, draw type, display type,
 * and whether points that do not participate are shown. QCDisplayConfig wraps one such value as a
 * BaseConfigData under the template name "QCDisplayConfig". ToStoreObject writes each setting as
 * ToString text under the fieldmap key names. ToConfigObject parses the settings back in the same
 * order and replaces the held value only when all four parse. Equality and hashing of the config
 * delegate to the wrapped value.
 */
using System;
using System.Globalization;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://qc.example/")]
    public class QCMonthGraphDisplayInfo : IEquatable<QCMonthGraphDisplayInfo>
    {
        [DataMember]
        public QCPointSelectCondition PointSelectCondition
        {
            get { return pointSelectCondition; }
            set { pointSelectCondition = value; }
        }

        [DataMember]
        public QCGraphDrawType GraphDrawType
        {
            get { return graphDrawType; }
            set { graphDrawType = value; }
        }

        [DataMember]
        public QcMonthDisplayType DisplayType
        {
            get { return displayType; }
            set { displayType = value; }
        }

        [DataMember]
        public bool ShowNotParticipateInPoint
        {
            get { return showNotParticipateInPoint; }
            set { showNotParticipateInPoint = value; }
        }

        private QCPointSelectCondition pointSelectCondition = QCPointSelectCondition.One;
        private QCGraphDrawType graphDrawType = QCGraphDrawType.Multi;
        private QcMonthDisplayType displayType = QcMonthDisplayType.Month;
        private bool showNotParticipateInPoint = true;

        /// <summary>
        /// Repeats the defaults already set by the field initializers, so the result is the same
        /// either way: One, Multi, Month and true.
        /// </summary>
        public QCMonthGraphDisplayInfo()
        {
            this.pointSelectCondition = QCPointSelectCondition.One;
            this.graphDrawType = QCGraphDrawType.Multi;
            this.displayType = QcMonthDisplayType.Month;
            this.showNotParticipateInPoint = true;
        }

        public static bool operator ==(QCMonthGraphDisplayInfo obj1, QCMonthGraphDisplayInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCMonthGraphDisplayInfo obj1, QCMonthGraphDisplayInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// All four properties take part. GetHashCode uses the draw type alone, which stays
        /// consistent because equal objects share a draw type.
        /// </summary>
        public Boolean Equals(QCMonthGraphDisplayInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return PointSelectCondition == other.PointSelectCondition
                && GraphDrawType == other.GraphDrawType
                && DisplayType == other.DisplayType
                && ShowNotParticipateInPoint == other.ShowNotParticipateInPoint;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QCMonthGraphDisplayInfo);
        }

        public override int GetHashCode()
        {
            return graphDrawType.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture,
            "QCMonthGraphDisplayInfo(PointSelectCondition={0}, GraphDrawType={1}, DisplayType={2}, " +
            "ShowNotParticipateInPoint={3})",
            PointSelectCondition, GraphDrawType, DisplayType, ShowNotParticipateInPoint);
        }
    }

    public class QCDisplayConfig : BaseConfigData, IEquatable<QCDisplayConfig>
    {
        private const string ConfigTemplateName = "QCDisplayConfig";

        /// <summary>
        /// Sets the same defaults as QCMonthGraphDisplayInfo's own constructor, so a new config
        /// stores "One", "Multi", "Month" and "True".
        /// </summary>
        private QCMonthGraphDisplayInfo monthDisplayInfo = new QCMonthGraphDisplayInfo()
        {
            PointSelectCondition = QCPointSelectCondition.One,
            GraphDrawType = QCGraphDrawType.Multi,
            DisplayType = QcMonthDisplayType.Month,
            ShowNotParticipateInPoint = true
        };

        public QCDisplayConfig()
            : base(ConfigTemplateName)
        {
        }

        /// <summary>
        /// The getter returns the held instance itself, not a copy. Edits made through it show up
        /// in ToStoreObject, Equals and GetHashCode of this config.
        /// </summary>
        public QCMonthGraphDisplayInfo DisplayInfo
        {
            get { return monthDisplayInfo; }
            set { monthDisplayInfo = value; }
        }

        public static bool operator ==(QCDisplayConfig obj1, QCDisplayConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCDisplayConfig obj1, QCDisplayConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Parsed values go into a local instance that is assigned only at the end. A failure at
        /// any of the four entries returns false and leaves the current settings untouched.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            QCMonthGraphDisplayInfo monthDisplayInfos = new QCMonthGraphDisplayInfo();

            QCPointSelectCondition pointSelect = QCPointSelectCondition.One;
            // Enum.TryParse takes the name text that ToStoreObject writes. For example, "One"
            // becomes QCPointSelectCondition.One.
            if (!Enum.TryParse(storeObject[fieldmap[0]].ValueNode, out pointSelect))
            {
                return false;
            }
            monthDisplayInfos.PointSelectCondition = pointSelect;

            QCGraphDrawType drawType = QCGraphDrawType.Multi;
            if (!Enum.TryParse(storeObject[fieldmap[1]].ValueNode, out drawType))
            {
                return false;
            }
            monthDisplayInfos.GraphDrawType = drawType;

            // This starting value is never used: TryParse always assigns the out argument, and on
            // failure the method returns before reading it.
            QcMonthDisplayType displayType = QcMonthDisplayType.Lot;
            if (!Enum.TryParse(storeObject[fieldmap[2]].ValueNode, out displayType))
            {
                return false;
            }
            monthDisplayInfos.DisplayType = displayType;

            bool showNotParticipateInPoint = true;
            // bool.TryParse ignores case, so the "True" or "False" text produced by bool.ToString
            // reads back correctly.
            if (!bool.TryParse(storeObject[fieldmap[3]].ValueNode,
                out showNotParticipateInPoint))
            {
                return false;
            }
            monthDisplayInfos.ShowNotParticipateInPoint = showNotParticipateInPoint;

            monthDisplayInfo = monthDisplayInfos;
            return true;
        }

        /// <summary>
        /// Keys come from fieldmap in the same index order that ToConfigObject reads. A default
        /// config produces PointSelectCondition="One", GraphDrawType="Multi", DisplayType="Month"
        /// and ShowNotParticipateInPoint="True".
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmap[0], new ConfigNode(monthDisplayInfo.PointSelectCondition.ToString()));
            storeObject.Add(fieldmap[1], new ConfigNode(monthDisplayInfo.GraphDrawType.ToString()));
            storeObject.Add(fieldmap[2], new ConfigNode(monthDisplayInfo.DisplayType.ToString()));
            storeObject.Add(fieldmap[3], new ConfigNode(monthDisplayInfo.ShowNotParticipateInPoint.ToString()));

            return storeObject;
        }

        public bool Equals(QCDisplayConfig other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Compares the wrapped values through QCMonthGraphDisplayInfo's == operator, so two
            // configs with equal settings are equal even when they hold different instances.
            return monthDisplayInfo == other.monthDisplayInfo;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QCDisplayConfig);
        }

        public override int GetHashCode()
        {
            return monthDisplayInfo.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "QCDisplayConfig({0})", monthDisplayInfo);
        }

        /// <summary>
        /// The indexes are the contract between the two conversion methods: 0 is point selection, 1
        /// is draw type, 2 is display type and 3 is the show flag. Reordering the entries changes
        /// which stored entry feeds which setting.
        /// </summary>
        private static string[] fieldmap = new string[] {
            "PointSelectCondition",
            "GraphDrawType",
            "DisplayType",
            "ShowNotParticipateInPoint",
        };
    }
}
