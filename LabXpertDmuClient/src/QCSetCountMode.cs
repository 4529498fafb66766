/*
 * Turns a table of sample modes and their blood modes into label-keyed lookups: label to
 * (SampleMode, BloodMode) pair, and label to QC channel type. Init rebuilds both maps and returns
 * the labels. The other methods only read the maps, so they return defaults until Init has been
 * given modes.
 */
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 质控计数模式与样本模式、血液模式及质控通道之间的转换工具类.
    /// </summary>
    public class QCSetCountMode
    {
        /// <summary>
        /// Dictionary.Add is used when filling this, so two pairs that produce the same label make
        /// Init throw ArgumentException, leaving this map partly filled.
        /// </summary>
        private Dictionary<string, KeyValuePair<SampleMode, BloodMode>> setmodes = new Dictionary<string, KeyValuePair<SampleMode, BloodMode>>();
        private Dictionary<string, InstrumentQCChannelType> setCountModeQCChannelMap = new Dictionary<string, InstrumentQCChannelType>();

        public List<string> Init(Dictionary<SampleMode, BloodMode[]> modes, InstrumentType instrumentType, InstrumentQCChannelType channelType)
        {
            // Clearing first means a null or empty input leaves both maps empty instead of keeping
            // earlier entries.
            setmodes.Clear();
            setCountModeQCChannelMap.Clear();

            if (modes == null || modes.Count == 0)
            {
                return new List<string>();
            }

            foreach (var sampleMode in modes.Keys)
            {
                foreach (var countMode in modes[sampleMode])
                {
                    KeyValuePair<SampleMode, BloodMode> kvp = new KeyValuePair<SampleMode, BloodMode>(sampleMode, countMode);
                    setmodes.Add(UIHelper.GetCountModeStr(kvp), kvp);
                }
            }

            // Replaces the channel map with a new dictionary built from every label just added.
            this.setCountModeQCChannelMap = this.GetQCCountModeChannelTypeMap(setmodes, instrumentType, channelType);
            return new List<string>(this.setmodes.Keys);
        }

        public KeyValuePair<SampleMode, BloodMode> GetSampleAndBloodMode(string modeStr)
        {
            // A null or empty label returns Auto/WholeBlood. A non-empty unknown label
            // returns the default pair instead, because TryGetValue resets kvp on a miss.
            KeyValuePair<SampleMode, BloodMode> kvp = new KeyValuePair<SampleMode, BloodMode>(SampleMode.Auto, BloodMode.WholeBlood);
            if (!string.IsNullOrEmpty(modeStr) && setmodes.TryGetValue(modeStr, out kvp))
            {
                return kvp;
            }
            GenericLogger<TraceLogger>.RecordInfo("QCSetCountMode.GetSampleAndBloodMode: fail, modeStr is {0}.", modeStr);
            return kvp;
        }

        public string GetQCSetModeStr(SampleMode sampleMode, BloodMode bloodMode)
        {
            if (setmodes == null || setmodes.Count == 0)
            {
                return string.Empty;
            }

            // With no matching pair, FirstOrDefault yields a default KeyValuePair whose Key is
            // null. So an unknown pair returns null, while string.Empty is returned only when no
            // modes are loaded.
            return setmodes.FirstOrDefault(p => p.Value.Key == sampleMode && p.Value.Value == bloodMode).Key;
        }

        public InstrumentQCChannelType GetInstrumentQCChannelType(string modeStr)
        {
            if (string.IsNullOrEmpty(modeStr))
            {
                // Empty and unknown labels both return the enum's zero value, the same result as a
                // label that was never mapped.
                return default(InstrumentQCChannelType);
            }

            if (!setCountModeQCChannelMap.ContainsKey(modeStr))
            {
                return default(InstrumentQCChannelType);
            }

            return setCountModeQCChannelMap[modeStr];
        }

        /// <summary>
        /// Precedence per label: BodyFluid always maps to BodyFluid. Otherwise an A1c channel passes
        /// through unchanged. Otherwise the result is CRP for a CRP instrument or a CRP channel, and
        /// BloodRoutine for anything else.
        /// </summary>
        private Dictionary<string, InstrumentQCChannelType> GetQCCountModeChannelTypeMap(Dictionary<string, KeyValuePair<SampleMode, BloodMode>> countModes, InstrumentType instrumentType, InstrumentQCChannelType channelType)
        {
            Dictionary<string, InstrumentQCChannelType> qcCountModeChannelTypeMap = new Dictionary<string, InstrumentQCChannelType>();

            // Every label gets exactly one entry. For example, on a CRP instrument with a non-A1c
            // channel, a BodyFluid label maps to BodyFluid and every other label maps to CRP.
            foreach (var countMode in countModes)
            {
                if (countMode.Value.Value == BloodMode.BodyFluid)
                {
                    qcCountModeChannelTypeMap[countMode.Key] = InstrumentQCChannelType.BodyFluid;
                }
                else if (QCHelper.IsA1cQChannel(channelType))
                {
                    qcCountModeChannelTypeMap[countMode.Key] = channelType;
                }
                else
                {
                    qcCountModeChannelTypeMap[countMode.Key] =
                       instrumentType == InstrumentType.CRP ||
                       channelType == InstrumentQCChannelType.CRP
                           ? InstrumentQCChannelType.CRP
                           : InstrumentQCChannelType.BloodRoutine;
                }
            }

            return qcCountModeChannelTypeMap;
        }
    }
}
