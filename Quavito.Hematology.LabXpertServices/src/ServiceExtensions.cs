/*
 * Maps communication graph formats to and from the display strings held in a
 * CommunicationCatalogs, and answers two channel questions. Display text comes from passing the
 * catalog's stored id through ResManager.GetStrOrId. Lists follow the fixed order in graphOrders,
 * while the reverse lookup matches text against every key in the catalog. A null catalog gives
 * None, false or an empty result instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    public static class ServiceExtensions
    {
        /// <summary>
        /// Sets the order of the returned string lists, and formats not listed here never appear in
        /// them. A format listed twice maps to the same text, so it is added only once.
        /// </summary>
        private static CommonTypes.CommunicationGraphData[] graphOrders = new CommonTypes.CommunicationGraphData[]
                {
                    CommonTypes.CommunicationGraphData.None,
                    CommonTypes.CommunicationGraphData.DisplayBmp,
                    CommonTypes.CommunicationGraphData.DisplayBmp,
                    CommonTypes.CommunicationGraphData.DisplayPng,
                    CommonTypes.CommunicationGraphData.DisplayPng,
                    CommonTypes.CommunicationGraphData.PrintPng,
                    CommonTypes.CommunicationGraphData.Binary,
                };

        public static bool IsNetwork(this CommunicationCatalogs catalogs, CommonTypes.CommunicationChannel channel)
        {
            if (catalogs == null)
            {
                return false;
            }

            Dictionary<CommonTypes.CommunicationChannel, bool> channelIsNetwork = catalogs.ChannelIsNetwork;
            // A channel missing from the dictionary counts as not networked.
            return channelIsNetwork.ContainsKey(channel) && channelIsNetwork[channel];
        }

        public static string CommunicationGraphDataToString(this CommunicationCatalogs catalog, CommonTypes.CommunicationGraphData graph)
        {
            Dictionary<CommonTypes.CommunicationGraphData, string> graphIDS = catalog == null ? null : catalog.CommunicationGraphIDS;
            if (graphIDS == null)
            {
                return string.Empty;
            }

            if (!graphIDS.ContainsKey(graph))
            {
                return string.Empty;
            }

            return ResManager.GetStrOrId(graphIDS[graph]);
        }

        /// <summary>
        /// Example: if DisplayBmp and DisplayPng map to ids that resolve to the same text, the list
        /// holds that text once, at DisplayBmp's place.
        /// </summary>
        public static List<string> GetCommunicationGraphDataStrings(this CommunicationCatalogs catalog)
        {
            Dictionary<CommonTypes.CommunicationGraphData, string> graphIDS = catalog == null ? null : catalog.CommunicationGraphIDS;
            if (graphIDS == null)
            {
                return new List<string>();
            }

            List<string> results = new List<string>();
            foreach (CommonTypes.CommunicationGraphData graph in graphOrders)
            {
                if (graphIDS.ContainsKey(graph))
                {
                    string text = ResManager.GetStrOrId(graphIDS[graph]);
                    if (!results.Contains(text))
                    {
                        results.Add(text);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Works like the overload above but keeps only the formats found in graphs. The order
        /// still follows graphOrders, not the order of graphs.
        /// </summary>
        public static List<string> GetCommunicationGraphDataStrings(this CommunicationCatalogs catalogs, IList<CommonTypes.CommunicationGraphData> graphs)
        {
            Dictionary<CommonTypes.CommunicationGraphData, string> graphIDS = catalogs == null ? null : catalogs.CommunicationGraphIDS;
            if (graphIDS == null)
            {
                return new List<string>();
            }

            List<string> results = new List<string>();
            foreach (CommonTypes.CommunicationGraphData graph in graphOrders)
            {
                if (graphs.Contains(graph) && graphIDS.ContainsKey(graph))
                {
                    string text = ResManager.GetStrOrId(graphIDS[graph]);
                    if (!results.Contains(text))
                    {
                        results.Add(text);
                    }
                }
            }

            return results;
        }

        public static CommonTypes.CommunicationGraphData StringToCommunicationGraph(this CommunicationCatalogs catalog, string text, bool isPrint)
        {
            Dictionary<CommonTypes.CommunicationGraphData, string> graphIDS = catalog == null ? null : catalog.CommunicationGraphIDS;
            Dictionary<CommonTypes.CommunicationGraphData, bool> isPrintImage = catalog == null ? null : catalog.CommunicationIsPrintImage; 
            if (catalog == null || graphIDS == null || isPrintImage == null)
            {
                return CommonTypes.CommunicationGraphData.None;
            }

            // The query is deferred, so each Count call and the loop below evaluate it again
            // against graphIDS.
            IEnumerable<CommonTypes.CommunicationGraphData> values = from k in graphIDS.Keys
                                                      where ResManager.GetStrOrId(graphIDS[k]) == text
                                                      select k;

            if (values.Count() <= 0)
            {
                return CommonTypes.CommunicationGraphData.None;
            }

            // A single match is returned whatever isPrint is.
            if (values.Count() <= 1)
            {
                return values.FirstOrDefault();
            }

            // Several formats can share one text. The first whose CommunicationIsPrintImage flag
            // equals isPrint wins, with a missing flag read as false; if none does, the first
            // match is returned.
            CommonTypes.CommunicationGraphData result = values.FirstOrDefault();
            foreach (CommonTypes.CommunicationGraphData value in values)
            {
                bool isReport = isPrintImage.ContainsKey(value) && isPrintImage[value];
                if (isReport == isPrint)
                {
                    result = value;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Acknowledgement is on only for a network connection that uses HL7; the catalog is not
        /// read.
        /// </summary>
        public static bool IsAckEnabled(this CommunicationCatalogs catalog, bool isNetConnect, bool isHl7Protocol)
        {
            if (isNetConnect)
            {
                return isHl7Protocol ;
            }

            return false;
        }
    }
}
