/*
 * Gathers the graph lookup tables used when printing a sample: which graph types count as
 * histograms, as scattergrams and as the research subset of scattergrams, and which bitmap file
 * name, DataName and HistType each type maps to. One instance, built when the type loads, is
 * reached through Instance, and the three lookup methods fall back to an empty name or a None
 * value when a type has no entry.
 */
#region

using System;
using System.Collections.Generic;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LabXpertServices;

#endregion

namespace LabXpertDmuClient
{
    /// <summary>
    /// 标本打印图定义单例
    /// </summary>
    class SamplePrintGraphDefinition
    {
        /// <summary>
        /// Created by the static initializer, and the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static SamplePrintGraphDefinition instance = new SamplePrintGraphDefinition();
        private SamplePrintGraphDefinition()
        {
        }

        /// <summary>
        /// Every caller shares these tables through this one instance.
        /// </summary>
        public static SamplePrintGraphDefinition Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 交互Graph:NRE PLTO RBCVHF RBCSCT
        /// </summary>
        private List<GraphDataType> researchScatters = new List<GraphDataType>()
        { GraphDataType.RetExt, GraphDataType.PltO, GraphDataType.RbcVhf,GraphDataType.RbcSct};
        /// <summary>
        /// The four research scattergrams are also members of Scattergrams, so one type can appear
        /// in both lists.
        /// </summary>
        public List<GraphDataType> ResearchScatters
        {
            get
            {
                return this.researchScatters;
            }
        }

        /// <summary>
        /// 直方图：wbch rbch plth
        /// </summary>
        private List<GraphDataType> histograms = new List<GraphDataType>()
        { GraphDataType.Wbc, GraphDataType.Rbc, GraphDataType.Plt};
        /// <summary>
        /// Only these types have a histogram type; every other type gets HistType.None from
        /// GethistType.
        /// </summary>
        public List<GraphDataType> Histograms
        {
            get
            {
                return this.histograms;
            }
        }

        /// <summary>
        ///  散点图：Diff Baso Ret NrBC WBNB PLTO 网织红
        /// </summary>
        private List<GraphDataType> scattergrams = new List<GraphDataType>()
        { GraphDataType.Diff,GraphDataType.Baso,GraphDataType.Ret,GraphDataType.Nrbc,GraphDataType.Wnb,GraphDataType.RetExt,GraphDataType.PltO,GraphDataType.RbcVhf,GraphDataType.RbcSct};
        /// <summary>
        /// Scattergrams lists nine types; together with the three histogram types they make up the
        /// twelve keys of the file-name table.
        /// </summary>
        public List<GraphDataType> Scattergrams
        {
            get
            {
                return this.scattergrams;
            }
        }

        /// <summary>
        /// graphDataType对应图片文件名
        /// </summary>
        private Dictionary<GraphDataType, String> graphfileNameDict
            = new Dictionary<GraphDataType, String>()
          { 
            {GraphDataType.Diff,    "diff.bmp"  },
            {GraphDataType.Baso,    "baso.bmp"  },
            {GraphDataType.Ret,     "ret.bmp"  },
            {GraphDataType.Nrbc,    "nrbc.bmp"  },
            {GraphDataType.Wnb,    "wnb.bmp"  },
            {GraphDataType.PltO,    "plto.bmp"  },
            {GraphDataType.RetExt,    "retext.bmp"  },
            {GraphDataType.RbcVhf,    "rbcvhf.bmp"  },
            {GraphDataType.RbcSct,    "rbcsct.bmp"  },
            {GraphDataType.Rbc,    "rbch.bmp"  },
            {GraphDataType.Plt,    "plth.bmp"  },
            {GraphDataType.Wbc,    "Wbch.bmp"  }
          };

        /// <summary>
        /// graphDataType对应的图名
        /// </summary>
        private Dictionary<GraphDataType, DataName> dataNameDict
            = new Dictionary<GraphDataType, DataName>()
          { 
            {GraphDataType.Diff,    DataName.Diff},
            {GraphDataType.Baso,    DataName.Baso  },
            {GraphDataType.Ret,     DataName.Ret },
            {GraphDataType.Nrbc,    DataName.Nrbc },
            {GraphDataType.Wnb,    DataName.Wnb  },
            {GraphDataType.PltO,    DataName.PltO },
            {GraphDataType.RetExt,    DataName.RetExt  },
            {GraphDataType.RbcVhf,    DataName.RbcVhf  },
            {GraphDataType.RbcSct,    DataName.RbcSct }
          };

        /// <summary>
        /// graphDataType对应的图直方图类型
        /// </summary>
        private Dictionary<GraphDataType, HistType> histTypeDict
            = new Dictionary<GraphDataType, HistType>()
          { 
            {GraphDataType.Rbc,    HistType.Rbc },
            {GraphDataType.Plt,    HistType.Plt },
            {GraphDataType.Wbc,    HistType.Wbc }
          };

        /// <summary>
        /// Returns the bitmap file name for any of the twelve listed types, or an empty string for
        /// a type without an entry.
        /// </summary>
        public String GetgraphfileName(GraphDataType graphDataType)
        {
            String graphName = String.Empty;
            if (this.graphfileNameDict.ContainsKey(graphDataType))
            {
                graphName = this.graphfileNameDict[graphDataType];
            }
            return graphName;
        }

        /// <summary>
        /// Only the nine scattergram types have a DataName; histogram types and any other type give
        /// DataName.None.
        /// </summary>
        public DataName GetdataName(GraphDataType graphDataType)
        {
            DataName dataName = DataName.None;
            if (this.dataNameDict.ContainsKey(graphDataType))
            {
                dataName = this.dataNameDict[graphDataType];
            }
            return dataName;
        }

        public HistType GethistType(GraphDataType graphDataType)
        {
            HistType histType = HistType.None;
            if (this.histTypeDict.ContainsKey(graphDataType))
            {
                histType = this.histTypeDict[graphDataType];
            }
            return histType;
        }

    }
}
