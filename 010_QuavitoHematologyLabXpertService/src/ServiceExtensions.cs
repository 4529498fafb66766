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
        /// Sets the order of the lists built below. A text already added is skipped, so entries
        /// that map to the same text appear only once.
        /// </summary>
        private static CommunicationGraphData[] graphOrders = new CommunicationGraphData[]
                {
                    CommunicationGraphData.None,
                    CommunicationGraphData.DisplayBmp,
                    CommunicationGraphData.DisplayBmp,
                    CommunicationGraphData.DisplayPng,
                    CommunicationGraphData.DisplayPng,
                    CommunicationGraphData.PrintPng,
                    CommunicationGraphData.Binary,
                };

        /// <summary>
        /// Returns false for a null catalog and for a channel not listed in ChannelIsNetwork.
        /// </summary>
        public static bool IsNetwork(this CommunicationCatalogs catalogs, CommunicationChannel channel)
        {
            if (catalogs == null)
            {
                return false;
            }

            Dictionary<CommunicationChannel, bool> channelIsNetwork = catalogs.ChannelIsNetwork;
            bool result = channelIsNetwork.ContainsKey(channel) && channelIsNetwork[channel];
            return result;
        }

        /// <summary>
        /// Returns an empty string when the catalog, its ID table or the graph entry is missing.
        /// Otherwise returns the resource text for the ID.
        /// </summary>
        public static string CommunicationGraphDataToString(this CommunicationCatalogs catalog, CommunicationGraphData graph)
        {
            Dictionary<CommunicationGraphData, string> graphIDS = catalog == null ? null : catalog.CommunicationGraphIDS;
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

        public static List<string> GetCommunicationGraphDataStrings(this CommunicationCatalogs catalog)
        {
            Dictionary<CommunicationGraphData, string> graphIDS = catalog == null ? null : catalog.CommunicationGraphIDS;
            if (graphIDS == null)
            {
                return new List<string>();
            }

            List<string> results = new List<string>();
            // Only graphs listed in graphOrders can appear, so a key in graphIDS outside that
            // array is left out.
            foreach (CommunicationGraphData graph in graphOrders)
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
        /// Works like the overload above, but keeps only graphs that are also in the given list.
        /// </summary>
        public static List<string> GetCommunicationGraphDataStrings(this CommunicationCatalogs catalogs, IList<CommunicationGraphData> graphs)
        {
            Dictionary<CommunicationGraphData, string> graphIDS = catalogs == null ? null : catalogs.CommunicationGraphIDS;
            if (graphIDS == null)
            {
                return new List<string>();
            }

            List<string> results = new List<string>();
            foreach (CommunicationGraphData graph in graphOrders)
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

        /// <summary>
        /// Reverse of CommunicationGraphDataToString. Several graphs can share one display text. In
        /// that case isPrint picks the one whose CommunicationIsPrintImage flag matches, and a
        /// missing flag counts as false.
        /// </summary>
        public static CommunicationGraphData StringToCommunicationGraph(this CommunicationCatalogs catalog, string text, bool isPrint)
        {
            Dictionary<CommunicationGraphData, string> graphIDS = catalog == null ? null : catalog.CommunicationGraphIDS;
            Dictionary<CommunicationGraphData, bool> isPrintImage = catalog == null ? null : catalog.CommunicationIsPrintImage; 
            if (catalog == null || graphIDS == null || isPrintImage == null)
            {
                return CommunicationGraphData.None;
            }

            // This query is deferred, so each Count() and the loop below run the resource lookups
            // again.
            IEnumerable<CommunicationGraphData> values = from k in graphIDS.Keys
                                                      where ResManager.GetStrOrId(graphIDS[k]) == text
                                                      select k;

            if (values.Count() <= 0)
            {
                return CommunicationGraphData.None;
            }

            if (values.Count() <= 1)
            {
                return values.FirstOrDefault();
            }

            // If no match has the wanted print flag, the first match is kept.
            CommunicationGraphData result = values.FirstOrDefault();
            foreach (CommunicationGraphData value in values)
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
        /// Acknowledgement is enabled only for a network connection that uses HL7. The catalog is
        /// not consulted.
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
