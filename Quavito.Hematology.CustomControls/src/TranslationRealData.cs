/*
 * Converts scatter-plot samples into Direct3D colored vertices. Three chosen measurements of each
 * sample are scaled from an integer data range into a box centered on the origin, and the sample's
 * cell type picks its color. The first constructor builds a per-type color table from a CellColor
 * palette and a reverse color-to-type map. InitCoordinateLength sets the scene lengths; while they
 * stay 0, every position is 0 for nonzero data ranges. Each TranslateToVectors call resets
 * visibility and then hides the filtered types, so the shared CellColorInfo entries keep that
 * state until the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using System.Drawing;

namespace Quavito.Hematology.CustomControls
{
    public class TranslationRealData
    {
        /// <summary>
        /// Integer extent of the raw data on each axis, used as the divisor when scaling.
        /// </summary>
        private readonly int worldLenX, worldLenY, worldLenZ;                         //世界坐标
        private float x, y, z;                               //坐标范围
        /// <summary>
        /// Half lengths, subtracted so each axis is centered on zero.
        /// </summary>
        private float halfx, halfy, halfz;    
        /// <summary>
        /// Indexed by the numeric CellType value; after construction every slot is non-null.
        /// </summary>
        private CellColorInfo[] cellColors;          
        /// <summary>
        /// Reverse lookup from an ARGB int to the lowest-numbered type using that color.
        /// </summary>
        private Dictionary<int, CellType> colorToType;

        /// <summary>
        /// Palette kept so FillVectors can look up the Notype color on each use.
        /// </summary>
        CellColor cellColor;

        /// <summary>
        /// Gives each listed type an entry with one palette color for both low and high, builds the
        /// reverse map, then fills every unlisted slot with a default entry.
        /// </summary>
        public TranslationRealData(CellColor cellColor, int x, int y, int z)
        {
            worldLenX = x;
            worldLenY = y;
            worldLenZ = z;

            // 101 slots, so any CellType value above 100 throws here or in a later lookup.
            cellColors = new CellColorInfo[101];

            this.cellColor = cellColor;

            cellColors[(int)CellType.MinType] = new CellColorInfo(cellColor[CellType.MinType].ToArgb());
            cellColors[(int)CellType.Baso] = new CellColorInfo(cellColor[CellType.Baso].ToArgb());
            cellColors[(int)CellType.BasoWbc] = new CellColorInfo(cellColor[CellType.BasoWbc].ToArgb());
            cellColors[(int)CellType.DiffGhost] = new CellColorInfo(cellColor[CellType.DiffGhost].ToArgb());
            cellColors[(int)CellType.DiffLym] = new CellColorInfo(cellColor[CellType.DiffLym].ToArgb());
            cellColors[(int)CellType.DiffMon] = new CellColorInfo(cellColor[CellType.DiffMon].ToArgb());
            cellColors[(int)CellType.DiffEos] = new CellColorInfo(cellColor[CellType.DiffEos].ToArgb());
            cellColors[(int)CellType.DiffNeu] = new CellColorInfo(cellColor[CellType.DiffNeu].ToArgb());
            cellColors[(int)CellType.DiffAly] = new CellColorInfo(cellColor[CellType.DiffAly].ToArgb());
            cellColors[(int)CellType.DiffImm] = new CellColorInfo(cellColor[CellType.DiffImm].ToArgb());
            cellColors[(int)CellType.DiffHf] = new CellColorInfo(cellColor[CellType.DiffHf].ToArgb());
            cellColors[(int)CellType.DiffBaso] = new CellColorInfo(cellColor[CellType.DiffBaso].ToArgb());
            cellColors[(int)CellType.RetRbc] = new CellColorInfo(cellColor[CellType.RetRbc].ToArgb());
            cellColors[(int)CellType.RetLfr] = new CellColorInfo(cellColor[CellType.RetLfr].ToArgb());
            cellColors[(int)CellType.RetMfr] = new CellColorInfo(cellColor[CellType.RetMfr].ToArgb());
            cellColors[(int)CellType.RetHfr] = new CellColorInfo(cellColor[CellType.RetHfr].ToArgb());
            cellColors[(int)CellType.RetWbc] = new CellColorInfo(cellColor[CellType.RetWbc].ToArgb());
            cellColors[(int)CellType.RetPlt] = new CellColorInfo(cellColor[CellType.RetPlt].ToArgb());
            cellColors[(int)CellType.RetIpf] = new CellColorInfo(cellColor[CellType.RetIpf].ToArgb());
            cellColors[(int)CellType.RetHipf] = new CellColorInfo(cellColor[CellType.RetHipf].ToArgb());
            cellColors[(int)CellType.RetRbcFrag] = new CellColorInfo(cellColor[CellType.RetRbcFrag].ToArgb());
            cellColors[(int)CellType.Nrbc] = new CellColorInfo(cellColor[CellType.Nrbc].ToArgb());
            cellColors[(int)CellType.NrbcGhost] = new CellColorInfo(cellColor[CellType.NrbcGhost].ToArgb());
            cellColors[(int)CellType.NrbcWbc] = new CellColorInfo(cellColor[CellType.NrbcWbc].ToArgb());
            cellColors[(int)CellType.Notype] = new CellColorInfo(cellColor[CellType.Notype].ToArgb());
            cellColors[(int)CellType.WnbGhost] = new CellColorInfo(cellColor[CellType.WnbGhost].ToArgb());
            cellColors[(int)CellType.WnbWbc] = new CellColorInfo(cellColor[CellType.WnbWbc].ToArgb());
            cellColors[(int)CellType.WnbNrbc] = new CellColorInfo(cellColor[CellType.WnbNrbc].ToArgb());
            cellColors[(int)CellType.WnbBaso] = new CellColorInfo(cellColor[CellType.WnbBaso].ToArgb());
            cellColors[(int)CellType.WnbLym] = new CellColorInfo(cellColor[CellType.WnbLym].ToArgb());

            colorToType = new Dictionary<int, CellType>();


            // The scan runs in ascending order and skips duplicates instead of overwriting, so the
            // lower-numbered type keeps a shared color. Empty slots are filled only after their
            // null check, so default entries never enter the map.
            for (int i = 0; i < cellColors.Length; i++)
            {
                if (cellColors[i] != null)
                {
                    if (!colorToType.ContainsKey(cellColors[i].HighColor))
                    {
                        colorToType.Add(cellColors[i].HighColor, (CellType)i);
                    }
                    // For palette entries low equals high, so only HighColor is added. The
                    // ContainsKey guards keep Add from throwing on repeated colors.
                    if (cellColors[i].HighColor != cellColors[i].LowColor && !colorToType.ContainsKey(cellColors[i].LowColor))
                    {
                        colorToType.Add(cellColors[i].LowColor, (CellType)i);
                    }
                }
                else
                {
                    // Default entry in LightSteelBlue, hidden until InitCellColor runs.
                    cellColors[i] = new CellColorInfo();
                }
            }
        }

        /// <summary>
        /// maxX..maxZ become the data ranges and xlen..zlen the scene lengths.
        /// </summary>
        public TranslationRealData(CellColor cellColor, float xlen, float ylen, float zlen, int maxX, int maxY, int maxZ)
            :this(cellColor, maxX, maxY, maxZ)
        {
            InitCoordinateLength(xlen, ylen, zlen);
        }

        /// <summary>
        /// 初始化坐标范围
        /// </summary>
        /// <param name="xlen"></param>
        /// <param name="ylen"></param>
        /// <param name="zlen"></param>
        public void InitCoordinateLength(float xlen, float ylen, float zlen)
        {
            // Example: xlen 2 stores halfx 1, so FillVectors maps that axis onto -1..1.
            x = xlen ;
            halfx = xlen / 2;
            y = ylen ;
            halfy = ylen / 2;
            z = zlen ;
            halfz = zlen / 2;
        }

        /// <summary>
        /// 获取细胞类型
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public CellType GetCellTypeFromColor(int color)
        {
            // On a miss TryGetValue writes default(CellType), the enum's zero value, over this
            // preset, and that zero value is what gets returned.
            CellType type = CellType.MinType;
            colorToType.TryGetValue(color, out type);
            return type;
        }

        /// <summary>
        /// 转换为D3D可以描述的点信息
        /// </summary>
		/// <param name="dataBuf"></param>
		/// <param name="scatterType"></param>
		/// <param name="filterCells"></param>
		/// <param name="grayCells"></param>
        /// <returns></returns>
        public CustomVertex.PositionColored[] TranslateToVectors(ScatterData[] dataBuf,
                                                                    DataName scatterType,
                                                                    CellType[] filterCells,
                                                                    CellType[] grayCells)
        {
            if (dataBuf == null)
            {
                throw new ArgumentNullException("dataBuf");
            }

            // Visibility is reset first because hidden flags from the previous call are still set
            // on the shared entries.
            InitCellColor();
            if (filterCells != null)
            {
                foreach (CellType type in filterCells)
                {
                    // A value outside 0..100 throws IndexOutOfRangeException.
                    cellColors[(byte)type].CanVisible = false;
                }
            }

            // One vertex per sample, in the same order as dataBuf.
            CustomVertex.PositionColored[] points = new CustomVertex.PositionColored[dataBuf.Length];

			// Picks which measurement drives each axis for each plot kind, e.g. Diff puts Ssc on
			// X, Fl on Y and Fsc on Z. A DataName not listed leaves every vertex at its default
			// position and color 0.
			switch (scatterType)
			{
				case DataName.Diff:
					FillVectors(dataBuf, grayCells, points, DimensionType.Ssc, DimensionType.Fl, DimensionType.Fsc);
					break;
				case DataName.Baso:
					FillVectors(dataBuf, grayCells, points, DimensionType.Ssc, DimensionType.Fsc, DimensionType.Fl);
					break;
				case DataName.Ret:
				case DataName.Nrbc:
				case DataName.PltO:
				case DataName.RetExt:
				case DataName.Wnb:
					FillVectors(dataBuf, grayCells, points, DimensionType.Fl, DimensionType.Fsc, DimensionType.Ssc);
					break;
				case DataName.RbcVhf:
					FillVectors(dataBuf, grayCells, points, DimensionType.Hc, DimensionType.Vol, DimensionType.Fl);
					break;
			}
            return points;
        }

        /// <summary>
        /// 填充点信息
        /// </summary>
		/// <param name="dataBuf"></param>
		/// <param name="grayCells"></param>
        /// <param name="pointBuf"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        private void FillVectors(ScatterData[] dataBuf,
                                    CellType[] grayCells,
                                    CustomVertex.PositionColored[] pointBuf,
                                    DimensionType x,
                                    DimensionType y,
                                    DimensionType z)
        {
            // Per-type sample counts, used only for the log line.
            Dictionary<CellType, int> countPair = new Dictionary<CellType, int>();

            // i advances with the foreach, so pointBuf must be at least as long as dataBuf.
            int i = 0;
            foreach (ScatterData d in dataBuf)
            {
                if (countPair.ContainsKey((CellType)d.Type))
                {
                    countPair[(CellType)d.Type]++;
                }
                else
                {
                    countPair.Add((CellType)d.Type, 1);
                }

                Vector3 v = new Vector3();
				// The parameters x, y, z shadow the fields, hence this.x. Example: worldLenX 256
				// and x 2 turn raw 192 into 192*2/256-1 = 0.5, and raw 0 into -1.
				v.X = (d[x] * this.x / worldLenX) - halfx;
				v.Y = (d[y] * this.y / worldLenY) - halfy;
				v.Z = (d[z] * this.z / worldLenZ) - halfz;
                pointBuf[i].Position = v;

                // A gray type that is hidden keeps HighColor, which is then its transparent value.
                // A visible gray type is drawn in the Notype palette color. grayCells is searched
                // linearly for every sample.
                if (grayCells != null && grayCells.Contains((CellType)d.Type))
                {
                    pointBuf[i].Color = (!cellColors[d.Type].CanVisible ? cellColors[d.Type].HighColor : this.cellColor[CellType.Notype].ToArgb());
                }
                else
                {
                    // d.Type indexes the table directly, so it must lie in 0..100.
                    pointBuf[i].Color = cellColors[d.Type].HighColor;
                }
                i++;
            }

            // Writes one line of type:count pairs, e.g. DiffLym:120,DiffNeu:300.
            GenericLogger<TraceLogger>.RecordInfo("D3D:TranslationRealData.FillVectors  CellCounts:<{0}>",
                string.Join(",", countPair.Select(n => string.Format("{0}:{1}", n.Key, n.Value))));
        }


        private void InitCellColor()
        {
            // The constructor fills every slot, so this makes all entries visible, including the
            // default LightSteelBlue ones.
            foreach (CellColorInfo info in cellColors)
            {
                if (info != null)
                {
                    info.CanVisible = true;
                }
            }
        }
    }
    /// <summary>
    /// Holds the colors for one cell type plus a visibility flag. While the entry is hidden, both
    /// color getters return transparentColor instead of the stored colors.
    /// </summary>
    public class CellColorInfo
    {
        private int low, high;
        /// <summary>
        /// Only stored and exposed through LimenValue.
        /// </summary>
        private byte limen;
        private bool isShow;
        /// <summary>
        /// Set only by the parameterless constructor. The other constructors leave it 0, which is
        /// also an alpha-zero ARGB value.
        /// </summary>
        private int transparentColor;

        /// <summary>
        /// isShow keeps its default false, so this entry starts hidden.
        /// </summary>
        public CellColorInfo()
        {
            low = Color.LightSteelBlue.ToArgb();
            high = Color.LightSteelBlue.ToArgb();
            limen = 4;
            transparentColor = Color.Transparent.ToArgb();
        }

        /// <summary>
        /// One color serves as both low and high, with threshold 1, and the entry starts visible.
        /// </summary>
        public CellColorInfo(int color)
        {
            this.low = color;
            this.high = color;
            this.limen = 1;
            this.isShow = true;
        }

        public CellColorInfo(int lowColor, int highColor, byte limenValue)
        {
            low = lowColor;
            high = highColor;
            limen = limenValue;
            this.isShow = true;
        }

        public bool CanVisible
        {
            get
            {
                return isShow;
            }
            set
            {
                isShow = value;
            }
        }

        /// <summary>
        /// TranslationRealData relies on this switch to make filtered types transparent without a
        /// separate check.
        /// </summary>
        public int HighColor
        {
            get
            {
                if (this.CanVisible)
                {
                    return high;
                }
                return transparentColor;
            }
        }

        public int LowColor
        {
            get
            {
                if (this.CanVisible)
                {
                    return low;
                }
                return transparentColor;
            }
        }

        public int LimenValue
        {
            get { return limen; }
        }
    }
}
