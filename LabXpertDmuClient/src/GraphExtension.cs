/*
 * Extension methods that turn analysis results (GraphData, Scattergram, AnalyseInfo) into the
 * types the chart controls consume: hidden cell types, decoded scatter points, coordinate info,
 * grid overlays and histograms. Enum values move between the two namespaces by numeric casts, so
 * each mapping holds only while the paired enums keep the same numbers. Most methods return null
 * for missing input, but GetCoordinateInfo returns an empty CoordinateInfo and GetsParaSeqVer
 * returns BCCommomPara.
 */
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using DimensionType = Quavito.Hematology.CustomControls.DimensionType;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    internal static class GraphExtension
    {
        public static CellType[] GetsGrayCells(this GraphData graph)
        {
            if (null == graph)
            {
                return null;
            }
            else
            {
                byte[] flags = graph.ScatterHiddenFlags;
                // A missing flag array is treated as empty so the mask conversion always receives
                // an array; each index it yields is cast to CellType.
                flags = null == flags ? new byte[0] : flags;
                return CollectionAdditory.ToMaskIndice(flags).Select(i => (CellType)i).ToArray();
            }
        }

        public static ParaSeqVer GetsParaSeqVer(this AnalyseInfo info)
        {
            if (null == info)
            {
                return ParaSeqVer.BCCommomPara;
            }
            else
            {
                // A plain numeric cast, so a ParaVersion with no matching ParaSeqVer member still
                // comes through as that number.
                return (ParaSeqVer)info.ParaVersion;
            }
        }

        public static ScatterData[] GetsPoints(this Scattergram scatter)
        {
            // Points need both dimension types and the raw buffer. The dimension types are passed
            // to the translator in the order the dimensions appear.
            if (null == scatter || null == scatter.Dimensions || scatter.Dimensions.Count == 0 || null == scatter.DataBuf)
            {
                return null;
            }
            else
            {
                var types = scatter.Dimensions.Select(d => d.Type.GetsDimensionType()).ToArray();
                return Translator.ConvertToScatterData(scatter.DataBuf, types);
            }
        }

        public static CoordinateInfo GetsCoordinateInfoExt(this Scattergram scatter)
        {
            if (null == scatter || null == scatter.Dimensions || scatter.Dimensions.Count == 0)
            {
                return null;
            }
            else
            {
                // ToDictionary throws if two dimensions share a type. Unlike GetCoordinateInfo,
                // this variant returns null for missing or empty dimensions.
                var dimensions = scatter.Dimensions.ToDictionary(d => d.Type.GetsDimensionType(), d => d.Value);
                return new CoordinateInfo(dimensions);
            }
        }

        public static Scattergram GetsScattergram(this GraphData graphData, GraphDataType type)
        {
            if (null == graphData || null == graphData.Scatters)
            {
                return null;
            }
            else if (graphData.Scatters.ContainsKey((Quavito.Hematology.CommonTypes.GraphDataType)type))
            {
                return graphData.Scatters[(Quavito.Hematology.CommonTypes.GraphDataType)type];
            }
            else if (type == GraphDataType.Wnb && graphData.Scatters.ContainsKey(Quavito.Hematology.CommonTypes.GraphDataType.Diff))
            {
                return graphData.Scatters[Quavito.Hematology.CommonTypes.GraphDataType.Diff];
            }
            else if (type == GraphDataType.Ret && graphData.Scatters.ContainsKey(Quavito.Hematology.CommonTypes.GraphDataType.Rbc))
            {
                return graphData.Scatters[Quavito.Hematology.CommonTypes.GraphDataType.Rbc];
            }
            else
            {
                return null;
            }
        }

        public static ScatterExtraData GetScatterExtraData(this Scattergram scatter)
        {
            if (null == scatter)
            {
                return null;
            }
            else
            {
                List<List<System.Drawing.Point>> grid = new List<List<System.Drawing.Point>>();

                if (null != scatter.Grid)
                {
                    for (int i = 0; i < scatter.Grid.Count; i++)
                    {
                        // Each grid row is a flat list of x,y pairs, and null or odd-length rows
                        // are skipped whole. A row [10, 20, 30, 40] becomes points (10, 20) and
                        // (30, 40), and the (int) casts drop any fraction.
                        if (null != scatter.Grid[i] && scatter.Grid[i].Length % 2 == 0)
                        {
                            List<System.Drawing.Point> subpoints = new List<System.Drawing.Point>();
                            grid.Add(subpoints);
                            for (int j = 0; j < scatter.Grid[i].Length; j += 2)
                            {
                                subpoints.Add(new System.Drawing.Point((int)scatter.Grid[i][j], (int)scatter.Grid[i][j + 1]));
                            }
                        }
                    }
                }
                // Passes the scatter's edge values through unchanged, along with its multiple
                // converted to a factor.
                return new ScatterExtraData(scatter.Multiple.ToMultipleFactor(),
                    scatter.Left, scatter.Right, scatter.Top, scatter.Bottom, grid);
            }
        }

        /// <summary>
        /// 获取二进制数据buffer
        /// </summary>
        /// <param name="scatter">Scattergram数据</param>
        /// <returns>二进制数据buffer</returns>
        public static byte[] GetScatterDataBuf(this Scattergram scatter)
        {
            return null != scatter ? scatter.DataBuf : null;
        }

        /// <summary>
        /// 获取坐标系统信息
        /// </summary>
        /// <param name="scatter">Scattergram数据</param>
        /// <returns>坐标系统信息</returns>
        public static CoordinateInfo GetCoordinateInfo(this Scattergram scatter)
        {
            if (null == scatter || null == scatter.Dimensions)
            {
                // A null scatter or null dimensions give an empty CoordinateInfo rather than null.
                // An empty dimension list builds one from an empty dictionary.
                return new CoordinateInfo();
            }
            else
            {
                return new CoordinateInfo(scatter.Dimensions.ToDictionary(d => d.Type.GetsDimensionType(), d => d.Value));
            }
        }


        public static Histogram GetsHistogram(this GraphData graphData, GraphDataType type)
        {
            if (null == graphData || null == graphData.Histos)
            {
                return null;
            }
            else if (graphData.Histos.ContainsKey((Quavito.Hematology.CommonTypes.GraphDataType)type))
            {
                return graphData.Histos[(Quavito.Hematology.CommonTypes.GraphDataType)type];
            }
            else
            {
                return null;
            }
        }

        static Quavito.Hematology.CustomControls.DimensionType GetsDimensionType(this Quavito.Hematology.CommonTypes.DimensionType type)
        {
            return (Quavito.Hematology.CustomControls.DimensionType)type;
        }

        static MultipleFactor ToMultipleFactor(this MultipleType multiple)
        {
            // Any multiple value not listed maps to None.
            switch (multiple)
            {
                case MultipleType.None:
                    return MultipleFactor.None;
                case MultipleType.Three:
                    return MultipleFactor.Three;
                case MultipleType.Eight:
                    return MultipleFactor.Eight;
                default:
                    return MultipleFactor.None;
            }
        }
    }
}
