using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Conversions between the analyzers sent by the server and the setup screen's models, and
    /// the texts of instrument types and categories.
    /// </summary>
    public static class AnalyzerHelper
    {
        public static List<AnalyzerViewModel> DTO2ViewModel(AnalyzerInfo[] analyzers)
        {
            var result = new List<AnalyzerViewModel>();
            if (analyzers == null)
            {
                return result;
            }
            foreach (AnalyzerInfo analyzer in analyzers)
            {
                result.Add(new AnalyzerViewModel
                {
                    Identifier = analyzer.Identifier,
                    Name = analyzer.Name,
                    Order = analyzer.Order,
                    Channel = analyzer.Channel,
                    ControlDevice = analyzer.ControlDevice,
                    IVDs = analyzer.IVDs == null ? new List<IVDInfo>() : new List<IVDInfo>(analyzer.IVDs),
                });
            }
            return result;
        }

        public static AnalyzerInfo[] ViewModel2DTO(List<AnalyzerViewModel> models)
        {
            if (models == null)
            {
                return new AnalyzerInfo[0];
            }
            return models.Select(m => new AnalyzerInfo
            {
                Identifier = m.Identifier,
                Name = m.Name,
                Order = m.Order,
                Channel = m.Channel,
                ControlDevice = m.ControlDevice,
                IVDs = m.IVDs == null ? new List<IVDInfo>() : new List<IVDInfo>(m.IVDs),
            }).ToArray();
        }

        /// <summary>
        /// The type's name as the server's analyzer list gives it (the instrument code, e.g.
        /// "BC-60R Vet"), or the member name of a type without a code; None gives the empty text
        /// of an unset type.
        /// </summary>
        public static string GetStrFromInstrumentType(InstrumentType type)
        {
            string code = MqiParser.GetInstrumentCode(type);
            return type == InstrumentType.None || code.Length > 0 ? code : type.ToString();
        }

        /// <summary>
        /// The type named by the text; an empty or unknown text gives None. A code several types
        /// share ("BC-6800") gives the first of them.
        /// </summary>
        public static InstrumentType GetInstrumentTypeFromStr(string text)
        {
            return Enum.GetValues(typeof(InstrumentType)).Cast<InstrumentType>().FirstOrDefault(t => t != InstrumentType.None && string.Equals(GetStrFromInstrumentType(t), text, StringComparison.OrdinalIgnoreCase));
        }

        public static string GetInstrumentCategoryIds(InstrumentCategory category)
        {
            return "IDS_INSTRUMENT_CATEGORY_" + category.ToString().ToUpperInvariant();
        }

        /// <summary>
        /// Every instrument type the client knows is a blood cell analyzer.
        /// </summary>
        public static InstrumentCategory GetInstrumentCategoryFromInstrumentType(InstrumentType type)
        {
            return type == InstrumentType.None ? InstrumentCategory.UnKnown : InstrumentCategory.BloodCell;
        }

        /// <summary>
        /// Whether the type runs QC on more than one channel, so its channel must be named.
        /// </summary>
        public static bool IsMulInstrumentQCChannelType(InstrumentType type)
        {
            InstrumentQCChannelType[] channels = InstrumentTypeHelper.GetInstrumentQCChannelTypes(type);
            return channels != null && channels.Length > 1;
        }
    }
}
