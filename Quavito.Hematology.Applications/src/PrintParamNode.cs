/*
 * Keeps a report parameter order, research parameters and a research-graphic flag for each
 * printable report type, together with an instrument type string and a modified flag, and maps
 * them to and from a ConfigStoreDictionary. The dictionary starts with one entry per valid report
 * type, and the constructor fills Blood, Body and A1c with defaults taken from the blood routine
 * instruments. ToConfigObject overwrites those entries from stored arrays and an embedded research
 * dictionary, and ToStoreObject writes them back. Research values pass through a
 * ResearchParamAndGraphicsPrintSetInfo, which CollectResearchSetInfo builds on save and
 * FillReportSetInfo spreads back on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.Applications
{
    public class PrintParamNode
    {
        /// <summary>
        /// Keys of the stored dictionary. Index 5 is written first by ToStoreObject but read last
        /// by ToConfigObject, because lookups go by key.
        /// </summary>
        private static string[] fieldmap = { "BlReportParamsOrder", "BdReportParamsOrder", "Modify", "ResearchParamAndScatterSetInfo", "A1cReportParamsOrder", "InstrumentType" };
        /// <summary>
        /// Keys inside the embedded research dictionary stored under fieldmap[3].
        /// </summary>
        private static string[] researchfieldmap = { "BlResearchParamsOrder", "BdResearchParamsOrder", "IsPrintResearchGraphic", "A1cResearchParamsOrder" };
        /// <summary>
        /// InitDefaultReportSet copies this array with ToList, so changes to a node's A1c list
        /// leave the array unchanged.
        /// </summary>
        private static string[] DefaultA1cOrderParameters = { "Hba1cNgsp", "Hba1cIfcc", "Hbf", "Hba1" };

        private string instrumentType = string.Empty;
        private bool modify = false;
        /// <summary>
        /// Built by a static method because a field initializer cannot call instance members. It
        /// runs before the constructor, so InitDefaultReportSet always finds the dictionary.
        /// </summary>
        private  Dictionary<PrintReportType, PrintReportSetInfo> reportSetInfo = InitReportSetInfo();
        public string InstrumentType
        {
            get { return instrumentType; }
            set { instrumentType = value; }
        }

        public bool Modify
        {
            get { return modify; }
            set { modify = value; }
        }

        public Dictionary<PrintReportType, PrintReportSetInfo> ReportSetInfo
        {
            get { return reportSetInfo; }
            // A null value is replaced by an empty dictionary. Any dictionary assigned here must
            // contain Blood, Body and A1c entries, because the conversion methods index those keys
            // directly.
            set
            {
                if (value == null)
                {
                    reportSetInfo = new Dictionary<PrintReportType, PrintReportSetInfo>();
                }
                else
                {
                    reportSetInfo = value;
                }
            }
        }

        public PrintParamNode()
        {
            // modify is always false at this point because its initializer has just run. Every new
            // node therefore gets default settings, including the nodes created while loading.
            if (modify == false)
                InitDefaultReportSet();
        }

        public void InitDefaultReportSet()
        {
            // Each call reads the instrument types from a new InstrumentTypesConfig and keeps only
            // those in the blood routine serial.
            InstrumentTypesConfig config = new InstrumentTypesConfig();
            List<InstrumentType> bloodRoutineTypes = config.InstrumentTypes
                .Where(i => InstrumentSerials.BloodRoutineSerial.HasInstrument(i))
                .ToList();

            // Each entry is replaced rather than edited; the last two constructor arguments are an
            // empty list and false for all three types.
            reportSetInfo[PrintReportType.Blood] = new PrintReportSetInfo(
                CreateDefaultPrintParamOrder(bloodRoutineTypes, ItemType.Blood),
                new List<string>(),
                false);
            reportSetInfo[PrintReportType.Body] = new PrintReportSetInfo(
                CreateDefaultPrintParamOrder(bloodRoutineTypes, ItemType.BodyFluid),
                new List<string>(),
                false);
            reportSetInfo[PrintReportType.A1c] = new PrintReportSetInfo(
                DefaultA1cOrderParameters.ToList(),
                new List<string>(),
                false);
        }


        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Each stored ValueNode string is appended in stored order, and the result replaces
            // the default order set by the constructor.
            List<string> blOrder = new List<string>();
            foreach (var item in storeObject[fieldmap[0]].ArrayNode)
            {
                blOrder.Add(item.ValueNode);
            }
            reportSetInfo[PrintReportType.Blood].ReportParams = blOrder;

            List<string> bdOrder = new List<string>();
            foreach (var item in storeObject[fieldmap[1]].ArrayNode)
            {
                bdOrder.Add(item.ValueNode);
            }
            reportSetInfo[PrintReportType.Body].ReportParams = bdOrder;

            // Boolean.TryParse accepts True or False in any case, which matches what
            // modify.ToString writes. If parsing fails, modify becomes false and the method
            // returns false, with the Blood and Body orders already overwritten.
            if (!Boolean.TryParse(storeObject[fieldmap[2]].ValueNode, out modify))
            {
                return false;
            }

            ResearchParamAndGraphicsPrintSetInfo researchInfo = new ResearchParamAndGraphicsPrintSetInfo();
            // The static overload parses the embedded research dictionary, and its result is
            // applied only when parsing succeeds.
            if (!ToConfigObject(storeObject[fieldmap[3]].EmbedNode, out researchInfo))
            {
                return false;
            }
            FillReportSetInfo(researchInfo);


            List<string> a1cOrder = new List<string>();
            foreach (var item in storeObject[fieldmap[4]].ArrayNode)
            {
                a1cOrder.Add(item.ValueNode);
            }
            reportSetInfo[PrintReportType.A1c].ReportParams = a1cOrder;

            this.instrumentType = storeObject[fieldmap[5]].ValueNode;

            return true;
        }

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary store = new ConfigStoreDictionary();
            // Keys are written in this order: instrument type, Blood order, Body order, modify
            // flag, research dictionary, A1c order.
            store.Add(fieldmap[5], new ConfigNode(instrumentType));
            store.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            store[fieldmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);

            // If the entry is present but null, an empty array is written. If the key is missing,
            // the dictionary indexer throws.
            if (this.reportSetInfo[PrintReportType.Blood] != null)
            {
                foreach (var item in this.reportSetInfo[PrintReportType.Blood].ReportParams)
                {
                    store[fieldmap[0]].ArrayNode.Add(new ConfigNode(item));
                }
            }


            store.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            store[fieldmap[1]].ArrayDescribeNode = new ConfigNode(string.Empty);
            if (this.reportSetInfo[PrintReportType.Body] != null)
            {
                foreach (var item in this.reportSetInfo[PrintReportType.Body].ReportParams)
                {
                    store[fieldmap[1]].ArrayNode.Add(new ConfigNode(item));
                }
            }


            store.Add(fieldmap[2], new ConfigNode(modify.ToString()));


            store.Add(fieldmap[3], new ConfigNode(ConfigNodeStyle.EmbedStyle));
            // Only the Blood entry's graphic flag is saved, and on reload FillReportSetInfo copies
            // it to Body. For example, saving Blood true and Body false then reloading gives true
            // for both.
            store[fieldmap[3]].EmbedNode = ToStoreObject(CollectResearchSetInfo());


            store.Add(fieldmap[4], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            store[fieldmap[4]].ArrayDescribeNode = new ConfigNode(string.Empty);
            if (this.reportSetInfo[PrintReportType.A1c] != null)
            {
                foreach (var item in this.reportSetInfo[PrintReportType.A1c].ReportParams)
                {
                    store[fieldmap[4]].ArrayNode.Add(new ConfigNode(item));
                }
            }

            return store;
        }

        /// <summary>
        /// CBC defaults are fetched one cell series at a time, so the list is grouped in the order
        /// WBC, RBC, PLT, RET. Other item types are fetched in a single call with
        /// CellSeriesType.None. Only primary parameters are taken.
        /// </summary>
        private List<string> CreateDefaultPrintParamOrder(List<InstrumentType> types, ItemType itemType)
        {
            // For Blood, the results for each series are appended in turn. If WBC yields two names
            // and RBC one, the list starts with those three in that order.
            try
            {
                List<string> list = new List<string>();
                if (itemType == ItemType.Blood)
                {
                    List<CellSeriesType> seriesList = new List<CellSeriesType>() 
                    { 
                        CellSeriesType.WBC,
                        CellSeriesType.RBC,
                        CellSeriesType.PLT,
                        CellSeriesType.RET
                    };

                    seriesList.ForEach(n =>
                        {
                            list.AddRange(
                                InstrumentService.Instance.GetParams(
                                new List<ParamUseType>() { ParamUseType.RePort },
                                types,
                                new List<CellSeriesType>() { n },
                                itemType));
                        });


                    return list;
                }

                return InstrumentService.Instance.GetParams(
                        new List<ParamUseType>() { ParamUseType.RePort },
                        types,
                        new List<CellSeriesType>() { CellSeriesType.None },
                        itemType);

            }
            catch (Exception ex)
            {
                // A non-critical failure produces an empty order, so constructing a node still
                // completes.
                if (ExceptionHelper.IsCritialException(ex))
                    throw;

                return new List<String>();
            }
        }

        private void FillReportSetInfo(ResearchParamAndGraphicsPrintSetInfo researchInfo)
        {
            if (researchInfo == null)
            {
                throw new ArgumentNullException("researchInfo");
            }
            reportSetInfo[PrintReportType.Blood].ResearchParams = researchInfo.BlResearchParams;
            reportSetInfo[PrintReportType.Body].ResearchParams = researchInfo.BdResearchParams;
            reportSetInfo[PrintReportType.A1c].ResearchParams = researchInfo.A1cParams;

            reportSetInfo[PrintReportType.Blood].IsPrintResearchGraphic = researchInfo.IsPrintResearchGraphic;
            reportSetInfo[PrintReportType.Body].IsPrintResearchGraphic = researchInfo.IsPrintResearchGraphic;
            // A1c's research graphic flag is always set to false, while Blood and Body both take
            // the single stored flag.
            reportSetInfo[PrintReportType.A1c].IsPrintResearchGraphic = false;
        }

        private ResearchParamAndGraphicsPrintSetInfo CollectResearchSetInfo()
        {
            // Reads the Blood, Body and A1c entries directly, so all three must be present and
            // non-null.
            return new ResearchParamAndGraphicsPrintSetInfo
                {
                    BlResearchParams = reportSetInfo[PrintReportType.Blood].ResearchParams,
                    BdResearchParams = reportSetInfo[PrintReportType.Body].ResearchParams,
                    A1cParams = reportSetInfo[PrintReportType.A1c].ResearchParams,
                    IsPrintResearchGraphic = reportSetInfo[PrintReportType.Blood].IsPrintResearchGraphic
                };
        }

        private static bool ToConfigObject(ConfigStoreDictionary storeObject, out ResearchParamAndGraphicsPrintSetInfo info)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Assigned before any return, because an out parameter must be set. On a later failure
            // the caller receives a partly filled object.
            info = new ResearchParamAndGraphicsPrintSetInfo();

            List<string> blResearchParams = new List<string>();
            foreach (var item in storeObject[researchfieldmap[0]].ArrayNode)
            {
                blResearchParams.Add(item.ValueNode);
            }
            info.BlResearchParams = blResearchParams;

            List<string> bdResearchParams = new List<string>();
            foreach (var item in storeObject[researchfieldmap[1]].ArrayNode)
            {
                bdResearchParams.Add(item.ValueNode);
            }
            info.BdResearchParams = bdResearchParams;

            bool isResearchGraphic = false;
            // If the flag text does not convert, the method returns false after the Bl and Bd
            // lists are already set on info.
            if (!CfgConverter.TryTo(storeObject[researchfieldmap[2]].ValueNode, out isResearchGraphic))
            {
                return false;
            }

            info.IsPrintResearchGraphic = isResearchGraphic;

            List<string> a1cResearchParams = new List<string>();
            foreach (var item in storeObject[researchfieldmap[3]].ArrayNode)
            {
                a1cResearchParams.Add(item.ValueNode);
            }

            info.A1cParams = a1cResearchParams;

            return true;
        }

        private static ConfigStoreDictionary ToStoreObject(ResearchParamAndGraphicsPrintSetInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            ConfigStoreDictionary store = new ConfigStoreDictionary();

            // Mirrors the static ToConfigObject: two string arrays, then the graphic flag as text,
            // then the A1c array, each under its researchfieldmap key.
            store.Add(researchfieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            store[researchfieldmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (var item in info.BlResearchParams)
            {
                store[researchfieldmap[0]].ArrayNode.Add(new ConfigNode(item));
            }

            store.Add(researchfieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            store[researchfieldmap[1]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (var item in info.BdResearchParams)
            {
                store[researchfieldmap[1]].ArrayNode.Add(new ConfigNode(item));
            }

            store.Add(researchfieldmap[2], new ConfigNode(info.IsPrintResearchGraphic.ToString()));


            store.Add(researchfieldmap[3], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            store[researchfieldmap[3]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (var item in info.A1cParams)
            {
                store[researchfieldmap[3]].ArrayNode.Add(new ConfigNode(item));
            }
            return store;
        }

        private static Dictionary<PrintReportType, PrintReportSetInfo> InitReportSetInfo()
        {
            // Creates one default entry for each type in
            // PrintReportTypeHelper.ValidPrintReportTypes. InitDefaultReportSet later replaces the
            // Blood, Body and A1c entries.
            Dictionary<PrintReportType, PrintReportSetInfo> reportSetInfo = new Dictionary<PrintReportType,PrintReportSetInfo>();

            foreach (var type in PrintReportTypeHelper.ValidPrintReportTypes)
            {
                reportSetInfo[type] = new PrintReportSetInfo();
            }

            return reportSetInfo;
        }
    }
}
