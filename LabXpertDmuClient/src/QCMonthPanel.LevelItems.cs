/*
 * Supports the QC month panel: it maps level-selection labels to the QC material levels they stand
 * for, and wraps channels, batches, ranges and parameters as small items for combo boxes and
 * comparisons. Attributes placed on QCMonthPanelDisplayType members are read once by reflection
 * into static dictionaries. QCMonthPanelDisplayTypeHelper then uses those dictionaries to pick a
 * display type for a channel and to list the levels that display type supports. The level tables
 * are static and built once for the type, so every panel instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.ClientCommonTypes;

namespace LabXpertDmuClient
{
	public partial class QCMonthPanel : QCPanelBase
	{
        /// <summary>
        /// Each key is the label shown for a choice, and its value is the set of levels that choice
        /// selects; combined labels join single-level labels with " + ", so the Low and Normal
        /// entry maps to {Low, Normal}. The dictionary initializer throws if two keys come out
        /// equal, which would happen if GetLevelStr returned the same text for two levels.
        /// </summary>
        private static Dictionary<string, QCMaterialLevel[]> BloodLevelItems = new Dictionary<string, QCMaterialLevel[]>
        {
            {QCHelper.GetLevelStr(QCMaterialLevel.Low), new[]{QCMaterialLevel.Low}},
            {QCHelper.GetLevelStr(QCMaterialLevel.Normal), new[]{QCMaterialLevel.Normal}},
            {QCHelper.GetLevelStr(QCMaterialLevel.High), new[]{QCMaterialLevel.High}},
            {QCHelper.GetLevelStr(QCMaterialLevel.Low) + " + " + QCHelper.GetLevelStr(QCMaterialLevel.Normal) , new[]{QCMaterialLevel.Low,QCMaterialLevel.Normal}},
            {QCHelper.GetLevelStr(QCMaterialLevel.Low) + " + " +  QCHelper.GetLevelStr(QCMaterialLevel.High), new[]{QCMaterialLevel.Low,QCMaterialLevel.High}},
            {QCHelper.GetLevelStr(QCMaterialLevel.Normal) + " + " +  QCHelper.GetLevelStr(QCMaterialLevel.High), new[]{QCMaterialLevel.Normal,QCMaterialLevel.High}},
            {QCHelper.GetLevelStr(QCMaterialLevel.Low) + " + " + QCHelper.GetLevelStr(QCMaterialLevel.Normal) + " + " +  QCHelper.GetLevelStr(QCMaterialLevel.High), new[]{QCMaterialLevel.Low,QCMaterialLevel.Normal,QCMaterialLevel.High}},
        };

        /// <summary>
        /// Same scheme for CRP material, which uses the Normal and Abnormal levels instead of Low,
        /// Normal and High.
        /// </summary>
        private static Dictionary<string, QCMaterialLevel[]> CrpLevelItems = new Dictionary<string, QCMaterialLevel[]>() {
            { QCHelper.GetLevelStr(QCMaterialLevel.Normal), new[]{ QCMaterialLevel.Normal } },
            { QCHelper.GetLevelStr(QCMaterialLevel.Abnormal), new[]{ QCMaterialLevel.Abnormal } },
            { QCHelper.GetLevelStr(QCMaterialLevel.Normal) + " + " +  QCHelper.GetLevelStr(QCMaterialLevel.Abnormal), new[]{ QCMaterialLevel.Normal, QCMaterialLevel.Abnormal } },
        };

        /// <summary>
        /// Same scheme for A1c material, built from the Crl1 and Crl2 levels.
        /// </summary>
        private static Dictionary<string, QCMaterialLevel[]> A1cLevelItems = new Dictionary<string, QCMaterialLevel[]>() { 
            { QCHelper.GetLevelStr(QCMaterialLevel.Crl1), new[] { QCMaterialLevel.Crl1 } }, 
            { QCHelper.GetLevelStr(QCMaterialLevel.Crl2), new[] { QCMaterialLevel.Crl2 } }, 
            { QCHelper.GetLevelStr(QCMaterialLevel.Crl1) + " + " +  QCHelper.GetLevelStr(QCMaterialLevel.Crl2), new[] { QCMaterialLevel.Crl1, QCMaterialLevel.Crl2 } }, 
        };


		private static Dictionary<Control[],Dictionary<QCMonthPanelDisplayType,QCMaterialLevel>> ControlLevelDict = null;

        /// <summary>
        /// Pairs a QC channel with its display text. ToString returns that text, so a WinForms list
        /// control without a DisplayMember shows the text while the channel stays available through
        /// QcChannelType.
        /// </summary>
        private class BloodChannelDisplayItem
        {
            private InstrumentQCChannelType qcChannelType;
            private string text = string.Empty;


            public BloodChannelDisplayItem(InstrumentQCChannelType type, string text)
            {
                qcChannelType = type;
                this.text = text;
            }

            public InstrumentQCChannelType QcChannelType
            {
                get { return qcChannelType; }
            }

            public override string ToString()
            {
                return text;
            }
        }

        /// <summary>
        /// Holds a channel, a parameter name and a level label as one mutable record.
        /// </summary>
        private class LastDisplayCfgItem
        {
            public InstrumentQCChannelType QcChannelType { get; set; }
            public string ParamName { get; set; }
            public string Level { get; set; }

            public LastDisplayCfgItem(InstrumentQCChannelType type, string name, string level)
            {
                this.QcChannelType = type;
                this.ParamName = name;
                this.Level = level;
            }
        }
		
	}

    # region QCMonthPanelDisplayType
    /// <summary>
    /// Applied to display-type members to list the material levels that type supports, with the
    /// highest priority first.
    /// </summary>
    internal class SupportQCLevelAttribute : Attribute
    {
        // 按质控物等级
        // 顺序越靠前，优先级越高
        private QCMaterialLevel[] supportLevels;

        public SupportQCLevelAttribute(params QCMaterialLevel[] levels)
        {
            supportLevels = levels;
        }

        public QCMaterialLevel[] SupportLevels
        {
            get { return supportLevels; }
        }
    }

    /// <summary>
    /// Applied to display-type members to list the QC channels that type handles;
    /// GetPanelDisplayType matches channel flags against this list.
    /// </summary>
    internal class SupportQCChannelAttribute : Attribute
    {
        // 按质控物用途（而非等级），因为CRP/ESR，虽然同为Level1和Level2
        // 但是质控用途不一样。而A1c/IPU中，质控等级是level3,level4
        private InstrumentQCChannelType[] supportChannels;

        public SupportQCChannelAttribute(params InstrumentQCChannelType[] supportChannels)
        {
            this.supportChannels = supportChannels;
        }

        public InstrumentQCChannelType[] SupportQCChannels
        {
            get { return supportChannels; }
        }
    }

    internal static class QCMonthPanelDisplayTypeHelper
    {
        /// <summary>
        /// Filled once, when the helper type is first used, from the SupportQCLevel attributes on
        /// the enum; members without the attribute have no entry.
        /// </summary>
        private static Dictionary<QCMonthPanelDisplayType, SupportQCLevelAttribute> supportLevelAttributes
            = ReflectionHelper.ReadStaticAttributes<QCMonthPanelDisplayType, SupportQCLevelAttribute>(typeof(QCMonthPanelDisplayType));

        private static Dictionary<QCMonthPanelDisplayType, SupportQCChannelAttribute> supportQCChannelAttributes
            = ReflectionHelper.ReadStaticAttributes<QCMonthPanelDisplayType, SupportQCChannelAttribute>(typeof(QCMonthPanelDisplayType));

        /// <summary>
        /// Returns an empty array rather than null when the display type carries no SupportQCLevel
        /// attribute, so callers can loop over the result without checking it.
        /// </summary>
        public static QCMaterialLevel[] GetSupportLevelTypes(this QCMonthPanelDisplayType type)
        {
            SupportQCLevelAttribute attr = null;
            if (supportLevelAttributes.TryGetValue(type, out attr))
            {
                return attr.SupportLevels;
            }

            return new QCMaterialLevel[] { };
        }

        /// <summary>
        /// Treats type as a flag set. The first display type, in dictionary order, with any listed
        /// channel whose flag is set in type is returned. A None input, or no match at all, falls
        /// back to Blood.
        /// </summary>
        public static QCMonthPanelDisplayType GetPanelDisplayType(InstrumentQCChannelType type)
        {
            foreach (var keyValue in supportQCChannelAttributes)
            {
                if (type != InstrumentQCChannelType.None
                    && keyValue.Value.SupportQCChannels.FirstOrDefault(p => type.HasFlag(p)) != InstrumentQCChannelType.None)
                {
                    return keyValue.Key;
                }
            }

            return QCMonthPanelDisplayType.Blood;
        }
    }

    # endregion QCMonthPanelDisplayType

    #region QCBacthInfo
    /// <summary>
    /// Identifies a QC batch by identifier, lot and batch number, plus a flag for the "no batch"
    /// case.
    /// </summary>
    internal class QCBacthInfo : IEquatable<QCBacthInfo>
    {
        private string identifier;
        private string batchLot;
        private int batchNo;
        private bool isEmpty;

        public QCBacthInfo(string srcIdentifier, string srcBatchLot, int srcBatchNo, bool srcEmpty)
        {
            identifier = srcIdentifier;
            batchLot = srcBatchLot;
            batchNo = srcBatchNo;
            isEmpty = srcEmpty;
        }

        /// <summary>
        /// Builds a new instance on each call, with empty strings, int.MinValue as the batch number
        /// and IsEmpty set. Two Empty values compare equal through Equals.
        /// </summary>
        public static QCBacthInfo Empty
        {
            get { return new QCBacthInfo(string.Empty, string.Empty, int.MinValue, true); }
        }

        public string Identifier
        {
            get { return identifier; }
        }

        public string BatchLot
        {
            get { return batchLot; }
        }

        public int BatchNo
        {
            get { return batchNo; }
        }

        public bool IsEmpty
        {
            get { return isEmpty; }
        }


        /// <summary>
        /// All four fields must match, so an empty batch never equals a real batch with the same
        /// strings and number.
        /// </summary>
        public bool Equals(QCBacthInfo other)
        {
            if (other == null)
            {
                return false;
            }

            return Identifier == other.Identifier
                && BatchLot == other.BatchLot
                && BatchNo == other.BatchNo
                && IsEmpty == other.IsEmpty;
        }


        /// <summary>
        /// Shows the lot, or an empty string for an empty batch, so a list can show a blank entry
        /// for it.
        /// </summary>
        public override string ToString()
        {
            if (isEmpty)
            {
                return string.Empty;
            }

            return batchLot;
        }

        /// <summary>
        /// Hashes only the identifier. Objects that Equals treats as equal share an identifier, so
        /// they also share a hash. The identifier must be non-null here.
        /// </summary>
        public override int GetHashCode()
        {
            return identifier.GetHashCode();
        }
    }
    #endregion

    #region RangeInfo

    /// <summary>
    /// Holds the mean and SD as the strings it was given; it does no parsing or checking.
    /// </summary>
    internal class RangeInfo
    {
        public string Mean { get; set; }
        public string Sd { get; set; }

        public RangeInfo(string mean, string sd)
        {
            this.Mean = mean;
            this.Sd = sd;
        }
    }
    #endregion

    /// <summary>
    /// Wraps a parameter for a combo box: the list shows the display name, and equality uses the
    /// internal parameter name.
    /// </summary>
    internal class ParamComboxItem : IEquatable<ParamComboxItem>
    {
        private string paramDisplayName = string.Empty;
        private string paramName = string.Empty;

        public ParamComboxItem(string paramDisplayName,string paramName)
        {
            this.paramDisplayName = paramDisplayName;
            this.paramName = paramName;
        }

        public string ParamDisplayName
        {
            get {return paramDisplayName;}
        }

        public string ParamName
        {
            get { return paramName; }
        }

        public override string ToString()
        {
            return paramDisplayName;
        }

        /// <summary>
        /// Both operators go through ObjectHelper.Equals rather than comparing references.
        /// </summary>
        public static bool operator == (ParamComboxItem obj1, ParamComboxItem obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }
        
        public static bool operator != (ParamComboxItem obj1, ParamComboxItem obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Compares only paramName, so two items with different display names but the same
        /// parameter name are equal. ReferenceEquals is used so the null test does not call back
        /// into the overloaded == operator.
        /// </summary>
        public bool Equals(ParamComboxItem other)
        {
            return (!object.ReferenceEquals(other,null)) && this.paramName == other.paramName;
        }

        /// <summary>
        /// Any object that is not a ParamComboxItem becomes null through the "as" cast and so
        /// compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ParamComboxItem);
        }

        public override int GetHashCode()
        {
            return this.paramDisplayName.Length;
        }
    }
}
