/*
 * Holds the graphs of one sample result: histograms and scattergrams in two dictionaries keyed by
 * graph type, plus a chromatogram and a byte mask of hidden cell types. The typed properties go
 * through GetHistogram/SetHistogram and GetScattergram/SetScatergram, which accept only types of
 * the matching kind and hand out or store LightClone copies. Histos, Scatters and Chromato expose
 * the stored objects directly for serialization. WipeCorrupted drops bad entries, and two
 * generators derive the RbcSct and PltO scattergrams by picking columns out of the Ret
 * scattergram's per-cell records.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
	[DataContract(Namespace = "http://quavito.labxpert.com/")]
	public class GraphData
	{
		#region Fields
		/// <summary>
		/// Starts as an empty array rather than null, and SetHiddenFlags resets it to empty when no
		/// cells are given.
		/// </summary>
		byte[] scatterHiddenFlags = new byte[0];
		/// <summary>
		/// Both dictionaries start empty, but the Histos and Scatters setters may replace them with
		/// null; HasData, Equals and GetHashCode allow for that.
		/// </summary>
		Dictionary<GraphDataType, Histogram> histos = new Dictionary<GraphDataType,Histogram>();
		Dictionary<GraphDataType, Scattergram> scatters = new Dictionary<GraphDataType, Scattergram>();
		Chromatogram chromato;
		#endregion
		#region Constructors
		public GraphData()
		{

		}
		/// <summary>
		/// Each histogram and scattergram entry is stored as a LightClone, and a null source
		/// dictionary leaves that dictionary empty. The flags array and chromatogram are stored as
		/// passed, unlike in the ScatterHiddenFlags setter.
		/// </summary>
		public GraphData(Dictionary<GraphDataType, Histogram> srcHistos, Dictionary<GraphDataType, Scattergram> srcScatters,
						 byte[] srcFlags,Chromatogram srcChromato)
		{
			if(srcHistos != null)
			{
			    histos.Clear();
			    foreach(KeyValuePair<GraphDataType, Histogram> pair in srcHistos)
				{
				    histos.Add(pair.Key, pair.Value.LightClone());
				}
			}
			if(srcScatters != null)
			{
			    scatters.Clear();
				foreach(KeyValuePair<GraphDataType, Scattergram> pair in srcScatters)
				{
				    scatters.Add(pair.Key, pair.Value.LightClone());
				}
			}
			scatterHiddenFlags = srcFlags;
			chromato = srcChromato;
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// True when any histogram or scattergram is stored or a chromatogram is set; hidden flags
		/// alone do not count.
		/// </summary>
		public bool HasData
		{
			get
			{
				return ((null != histos && histos.Count > 0) ||  
						(null != scatters && scatters.Count > 0 ) ||  
						(null != Chromato));
			}
		}

		//白细胞
		public Histogram WbcHist
		{
			get { return GetHistogram(GraphDataType.Wbc); }
			set { SetHistogram(GraphDataType.Wbc, value); }
		}
		//红细胞
		public Histogram RbcHist
		{
			get { return GetHistogram(GraphDataType.Rbc); }
			set { SetHistogram(GraphDataType.Rbc, value); }
		}
		//血小板
		public Histogram PltHist
		{
			get { return GetHistogram(GraphDataType.Plt); }
			set { SetHistogram(GraphDataType.Plt, value); }
		}
		/// <summary>
		/// 散点图的隐藏标记
		/// </summary>
		[DataMember]
		public byte[] ScatterHiddenFlags
		{
			get{return scatterHiddenFlags;}
			// Stores a copy of the assigned array, so later edits to the caller's array do not
			// reach this object; null stays null.
			set{scatterHiddenFlags = (null == value) ? null : (byte[])value.Clone();}
		}
		//嗜碱性细胞的散点图
		public Scattergram BasoScatter
		{
			get{return GetScattergram(GraphDataType.Baso);}
			set{SetScatergram(GraphDataType.Baso,value);}
		}
		//细胞分类的散点图
		public Scattergram DiffScatter
		{
			get{return GetScattergram(GraphDataType.Diff);}
			set{SetScatergram(GraphDataType.Diff, value);}
		}
		//有核红细胞的散点图
		public Scattergram NrbcScatter
		{
			get{return GetScattergram(GraphDataType.Nrbc);}
			set{SetScatergram(GraphDataType.Nrbc, value);}
		}
		//网织红细胞的散点图
		public Scattergram RetScatter
		{
			get{return GetScattergram(GraphDataType.Ret);}
			set{SetScatergram(GraphDataType.Ret, value);}
		}
		//血小板的散点图
		public Scattergram PltOScatter
		{
			get{return GetScattergram(GraphDataType.PltO);}
			set{SetScatergram(GraphDataType.PltO, value);}
		}
		public Scattergram WnbScatter
		{
			get{return GetScattergram(GraphDataType.Wnb);}
			set{SetScatergram(GraphDataType.Wnb, value);}
		}
		//红细胞的散点图
		public Scattergram RbcScatter
		{
			get{return GetScattergram(GraphDataType.RbcSct);}
			set{SetScatergram(GraphDataType.RbcSct, value);}
		}
		#endregion Properties

		#region Public Methods
		/// <summary>
		/// Returns or replaces the live dictionary with no kind check or cloning, so entries added
		/// through it bypass the rules of SetHistogram.
		/// </summary>
		[DataMember]
		public Dictionary<GraphDataType, Histogram> Histos
		{
			get { return histos; }
			set { histos = value; }
		}

		[DataMember]
		public Dictionary<GraphDataType, Scattergram> Scatters
		{
			get { return scatters; }
			set { scatters = value; }
		}

		[DataMember]
		public Chromatogram Chromato
		{
			get{return chromato;}
			set{chromato = value;}
		}

		#region Helper

		/// <summary>
		/// Only Wbc, Rbc and Plt are histogram types; for any other type SetHistogram does nothing
		/// and GetHistogram returns null.
		/// </summary>
		private static bool IsHistogram(GraphDataType type)
		{
			return (GraphDataType.Wbc == type ||
					GraphDataType.Rbc == type ||
					GraphDataType.Plt == type);
		}

		/// <summary>
		/// RetExt and RbcVhf have no typed property but are accepted here, so they can still be
		/// stored and read through SetScatergram and GetScattergram.
		/// </summary>
		private static bool IsScattergram(GraphDataType type)
		{
			return (GraphDataType.Baso == type ||
					GraphDataType.Diff == type ||
					GraphDataType.Nrbc == type ||
					GraphDataType.Ret == type ||
                    GraphDataType.RetExt == type ||
					GraphDataType.PltO == type ||
					GraphDataType.Wnb == type ||
                    GraphDataType.RbcVhf == type ||
					GraphDataType.RbcSct == type);
		}
		#endregion Helper

		#endregion Public Methods

		#region Overrides of Object

		public static bool operator ==(GraphData obj1, GraphData obj2)
		{
			return ObjectHelper.Equals<GraphData>(obj1, obj2);
		}

		public static bool operator !=(GraphData obj1, GraphData obj2)
		{
			return !ObjectHelper.Equals<GraphData>(obj1, obj2);
		}

		/// <summary>
		/// Removes histograms whose key GraphDataTypeHelper rejects. Removes scattergrams whose key
		/// is rejected or whose data reports IsCorrupted. Returns whether anything was removed.
		/// </summary>
		public bool WipeCorrupted()
		{
			var wiped = false;
			var wipedHistoes = string.Empty;
			var wipedScatters = string.Empty;

			try
			{
				var corruptedHistoes = from p in histos where !GraphDataTypeHelper.IsValid(p.Key) select p.Key;
				var corruptedScatters = from p in scatters where !GraphDataTypeHelper.IsValid(p.Key) || p.Value.IsCorrupted() select p.Key;

				int vrBloodHist = corruptedHistoes.Count();
				int vrBloodScat = corruptedScatters.Count();
				wiped = vrBloodHist > 0 || vrBloodScat > 0;

				if (wiped)
				{
					// The keys are copied into lists before any removal, because removing from a
					// dictionary while a deferred query still enumerates it would throw
					// InvalidOperationException.
					var hs = corruptedHistoes.ToList();
					var ss = corruptedScatters.ToList();

					wipedHistoes = string.Join("+", hs.Select(t => t.ToString()));
					wipedScatters = string.Join("+", ss.Select(t => t.ToString()));

					hs.ForEach(h => histos.Remove(h));
					ss.ForEach(s => scatters.Remove(s));
				}

				return wiped;
			}
			finally
			{
				// Runs on return and on an exception alike. It logs only when wiped is set,
				// listing the removed keys joined by plus signs.
				GenericLogger<TraceLogger>.RecordInfoIf(wiped, "GraphData.WipeCorrupted:finished, wipedHistoes is {0}, wipedScatters is {1}.", wipedHistoes, wipedScatters);
			}
		}

		/// <summary>
		/// Does nothing when there is no Ret scattergram or an RbcSct entry already exists.
		/// Otherwise an RbcSct entry is stored on every path: the derived one, or the empty
		/// placeholder.
		/// </summary>
		public void GenerateRbcScatter()
		{
			Scattergram RetScatter = this.RetScatter;
			if (null == RetScatter || scatters.ContainsKey(GraphDataType.RbcSct))
			{
				return;
			}

			// Placeholder that keeps only Ret's Multiple. It is stored when the Ret data is
			// missing, misaligned or lacks a needed dimension, so a later call finds RbcSct
			// present and does not retry.
			Scattergram RbcScatter = new Scattergram(new List<ScatterDimension>(), new byte[0], 
				RetScatter.Multiple, 0, 0, 0, 0, 
				new List<byte[]>(), false, InstrumentType.None);

			if (null == RetScatter.Dimensions ||
				RetScatter.Dimensions.Count <= 0 ||
				null == RetScatter.DataBuf)
			{
				scatters[GraphDataType.RbcSct] = RbcScatter;
				return;
			}

			List<ScatterDimension> netDimension = RetScatter.Dimensions;
			int netLen = netDimension.Count;
			byte[] netDataBuf = RetScatter.DataBuf;

			List<ScatterDimension> outDimention = null;
			byte[] outDataBuf = null;

			// DataBuf holds one byte per dimension for each cell, one record after another; a
			// length that is not a whole number of records is rejected.
			if ((netDataBuf.Length % netLen) != 0)
			{
				scatters[GraphDataType.RbcSct] = RbcScatter;
				return;
			}
			int cellCount = netDataBuf.Length / netLen;
			int flOffset = 0;
			int hcOffset = 0;
			int volOffset = 0;
			int ssIndex = 0;
			int fsIndex = 0;
			int cellIndex = 0;
			// All six of Fl, Hc, Vol, FsGrid, SsGrid and CellType must be present. The first match
			// of each gives both the output dimension and its source column.
			if (netDimension.Exists(d => DimensionType.Fl == d.Type) &&
				netDimension.Exists(d => DimensionType.Hc == d.Type) &&
				netDimension.Exists(d => DimensionType.Vol == d.Type) &&
				netDimension.Exists(d => DimensionType.FsGrid == d.Type) &&
				netDimension.Exists(d => DimensionType.SsGrid == d.Type) &&
				netDimension.Exists(d => DimensionType.CellType == d.Type))
			{
				outDimention = new List<ScatterDimension>() { 
					netDimension.FirstOrDefault(d => DimensionType.Fl == d.Type),
					netDimension.FirstOrDefault(d => DimensionType.Hc == d.Type),
					netDimension.FirstOrDefault(d => DimensionType.Vol == d.Type),
					netDimension.FirstOrDefault(d => DimensionType.FsGrid == d.Type),
					netDimension.FirstOrDefault(d => DimensionType.SsGrid == d.Type),
					netDimension.FirstOrDefault(d => DimensionType.CellType == d.Type) };

				flOffset = netDimension.FindIndex(d => DimensionType.Fl == d.Type);
				hcOffset = netDimension.FindIndex(d => DimensionType.Hc == d.Type);
				volOffset = netDimension.FindIndex(d => DimensionType.Vol == d.Type);
				fsIndex = netDimension.FindIndex(d => DimensionType.FsGrid == d.Type);
				ssIndex = netDimension.FindIndex(d => DimensionType.SsGrid == d.Type);
				cellIndex = netDimension.FindIndex(d => DimensionType.CellType == d.Type);

				// Each Ret record is cut down to six bytes in the order above. Example: Ret
				// dimensions [X, Fl, Hc, Vol, FsGrid, SsGrid, CellType] give netLen 7, so a
				// 14-byte buffer holds 2 cells. The second cell starts at i = 7, its Fl byte is
				// netDataBuf[8], and outDataBuf gets 12 bytes.
				outDataBuf = new byte[outDimention.Count * cellCount];
				int j = 0;
				for (int i = 0; i < netDataBuf.Length; i += netLen)
				{
					outDataBuf[j++] = netDataBuf[i + flOffset];
					outDataBuf[j++] = netDataBuf[i + hcOffset];
					outDataBuf[j++] = netDataBuf[i + volOffset];
					outDataBuf[j++] = netDataBuf[i + fsIndex];
					outDataBuf[j++] = netDataBuf[i + ssIndex];
					outDataBuf[j++] = netDataBuf[i + cellIndex];
				}

				// Unlike the PltO result, this one keeps the Ret bounds, grid and IsBmp setting.
				RbcScatter = new Scattergram(outDimention, outDataBuf,
				RetScatter.Multiple, RetScatter.Left, RetScatter.Right, RetScatter.Top, RetScatter.Bottom,
				RetScatter.Grid, RetScatter.IsBmp, InstrumentType.None);


				scatters[GraphDataType.RbcSct] = RbcScatter;
				return;
			}

			scatters[GraphDataType.RbcSct] = RbcScatter;
		}

		/// <summary>
		/// Follows the same skip and placeholder rules as GenerateRbcScatter, but for the PltO
		/// entry.
		/// </summary>
		public void GeneratePltOScatter()
		{
			Scattergram RetScatter = this.RetScatter;
			if (null == RetScatter || scatters.ContainsKey(GraphDataType.PltO))
			{
				return;
			}

			Scattergram PltOScatter = new Scattergram(new List<ScatterDimension>(), new byte[0],
				RetScatter.Multiple, 0, 0, 0, 0,
				new List<byte[]>(), false, InstrumentType.None);

			if (null == RetScatter.Dimensions ||
				RetScatter.Dimensions.Count <= 0 ||
				null == RetScatter.DataBuf)
			{
				scatters[GraphDataType.PltO] = PltOScatter;
				return;
			}

			List<ScatterDimension> netDimension = RetScatter.Dimensions;
			int netLen = netDimension.Count;
			byte[] netDataBuf = RetScatter.DataBuf;

			List<ScatterDimension> outDimention = null;
			byte[] outDataBuf = null;

			if ((netDataBuf.Length % netLen) != 0)
			{
				scatters[GraphDataType.PltO] = PltOScatter;
				return;
			}
			int cellCount = netDataBuf.Length / netLen;
			int flOffset = 0;
			int scOffset = 0;
			int cellIndex = 0;

			// Preferred layout: FlExtPlto, FsPlto and CellType, giving three bytes per cell in
			// that order.
			if (netDimension.Exists(d => DimensionType.CellType == d.Type) &&
				netDimension.Exists(d => DimensionType.FlExtPlto == d.Type) &&
				netDimension.Exists(d => DimensionType.FsPlto == d.Type))
			{
				outDimention = new List<ScatterDimension>() {  
					netDimension.FirstOrDefault(d => DimensionType.FlExtPlto == d.Type),
					netDimension.FirstOrDefault(d => DimensionType.FsPlto == d.Type),
					netDimension.FirstOrDefault(d => DimensionType.CellType == d.Type) };

				flOffset = netDimension.FindIndex(d => DimensionType.FlExtPlto == d.Type);
				scOffset = netDimension.FindIndex(d => DimensionType.FsPlto == d.Type);
				cellIndex = netDimension.FindIndex(d => DimensionType.CellType == d.Type);

				outDataBuf = new byte[outDimention.Count * cellCount];
				int j = 0;
				for (int i = 0; i < netDataBuf.Length; i += netLen)
				{
					outDataBuf[j++] = netDataBuf[i + flOffset];
					outDataBuf[j++] = netDataBuf[i + scOffset];
					outDataBuf[j++] = netDataBuf[i + cellIndex];
				}

				// Only Multiple is taken from Ret; the bounds are zero and the grid list is empty.
				PltOScatter = new Scattergram(outDimention, outDataBuf,
				RetScatter.Multiple, 0, 0, 0, 0,
				new List<byte[]>(), false, InstrumentType.None);


				scatters[GraphDataType.PltO] = PltOScatter;
				return;
			}

			// Fallback when the Plto-specific dimensions are absent: Fl, FscLog and CellType,
			// packed in the same three-byte order.
			if (netDimension.Exists(d => DimensionType.CellType == d.Type) &&
				netDimension.Exists(d => DimensionType.Fl == d.Type) &&
				netDimension.Exists(d => DimensionType.FscLog == d.Type))
			{
				outDimention = new List<ScatterDimension>() {  
					netDimension.FirstOrDefault(d => DimensionType.Fl == d.Type),
					netDimension.FirstOrDefault(d => DimensionType.FscLog == d.Type),
					netDimension.FirstOrDefault(d => DimensionType.CellType == d.Type) };

				flOffset = netDimension.FindIndex(d => DimensionType.Fl == d.Type);
				scOffset = netDimension.FindIndex(d => DimensionType.FscLog == d.Type);
				cellIndex = netDimension.FindIndex(d => DimensionType.CellType == d.Type);

				outDataBuf = new byte[outDimention.Count * cellCount];
				int j = 0;
				for (int i = 0; i < netDataBuf.Length; i += netLen)
				{
					outDataBuf[j++] = netDataBuf[i + flOffset];
					outDataBuf[j++] = netDataBuf[i + scOffset];
					outDataBuf[j++] = netDataBuf[i + cellIndex];
				}

				PltOScatter = new Scattergram(outDimention, outDataBuf,
				RetScatter.Multiple, 0, 0, 0, 0,
				new List<byte[]>(), false, InstrumentType.None);


				scatters[GraphDataType.PltO] = PltOScatter;
				return;
			}

			scatters[GraphDataType.PltO] = PltOScatter;
		}

		/// <summary>
		/// A non-histogram type is ignored without error, and null removes the entry. Otherwise any
		/// existing entry is replaced by a LightClone of the argument, not by the caller's
		/// instance.
		/// </summary>
		public void SetHistogram(GraphDataType graphType, Histogram histo)
		{
			if (!IsHistogram(graphType))
			{
				return;
			}

			if (null == histo)
			{
				histos.Remove(graphType);
				return;
			}

			if (histos.ContainsKey(graphType))
			{
				histos.Remove(graphType);
			}
			histos.Add(graphType, histo.LightClone());

		}

		/// <summary>
		/// Returns a LightClone of the stored histogram. Returns null for a non-histogram type or
		/// when nothing is stored.
		/// </summary>
		public Histogram GetHistogram(GraphDataType graphType)
		{
			if (!IsHistogram(graphType))
			{
				return null;
			}

			if(!histos.ContainsKey(graphType))
			{
				return null;
			}

			Histogram tempHisto = histos[graphType];
			return tempHisto.LightClone();
		}

		/// <summary>
		/// Applies the same rules as SetHistogram to the scattergram types.
		/// </summary>
		public void SetScatergram(GraphDataType graphType, Scattergram scatter)
		{
			if (!IsScattergram(graphType))
			{
				return;
			}

			if (null == scatter)
			{
				scatters.Remove(graphType);
				return;
			}

			if (scatters.ContainsKey(graphType))
			{
				scatters.Remove(graphType);
			}
			scatters.Add(graphType, scatter.LightClone());
		}

		/// <summary>
		/// Returns a LightClone of the stored scattergram, or null. The generators read the Ret
		/// scattergram through this, so they work on a clone.
		/// </summary>
		public Scattergram GetScattergram(GraphDataType graphType)
		{
			if (!IsScattergram(graphType))
			{
				return null;
			}

			if(!scatters.ContainsKey(graphType))
			{
				return null;
			}

			Scattergram tempRbcScatter = scatters[graphType];
			return tempRbcScatter.LightClone();
		}

		/// <summary>
		/// 设置散点图的隐藏标志
		/// </summary>
		/// <param name="cells">隐藏的细胞标志</param>
		public void SetHiddenFlags(List<DiffCellType> cells)
		{
			// Null or empty input yields an empty array, not null.
			if (null == cells || cells.Count <= 0)
			{
				scatterHiddenFlags = new byte[0];
				return;
			}
			// Each cell type is cast to its integer value, and CollectionAdditory.ToMaskBytes
			// packs these values into the mask.
			List<int> hiddenFlags = (from DiffCellType type in cells select (int)type).ToList<int>();
			scatterHiddenFlags = CollectionAdditory.ToMaskBytes(hiddenFlags);
		}

		//图形数据用来显示，不需要备份，节约空间
		public GraphData LightClone()
		{
			// Passes the current state to the copying constructor. Histograms and scattergrams are
			// cloned entry by entry, while the flags array and chromatogram are shared with this
			// instance.
			return new GraphData(histos, scatters, scatterHiddenFlags, chromato);
		}
		#endregion Public Methods

		#region Equals and Hash
		/// <summary>
		/// All four parts must match. Each matches when it is the same instance; the dictionaries
		/// and flags also match when both are non-null with equal contents. Null on only one side
		/// makes the objects unequal, and chromatograms are compared with their == operator.
		/// </summary>
		public bool Equals(GraphData other)
		{
			if (object.ReferenceEquals(other, null))
			{
				return false;
			}
			return (ReferenceEquals(histos, other.histos) || (histos != null && other.histos != null && CollectionAdditory.DictionaryEquals(histos, other.histos))) &&
				   (ReferenceEquals(scatters, other.scatters) || (scatters != null && other.scatters != null && CollectionAdditory.DictionaryEquals(scatters, other.scatters))) &&
				   (ReferenceEquals(scatterHiddenFlags, other.scatterHiddenFlags) || (scatterHiddenFlags != null && other.scatterHiddenFlags != null && scatterHiddenFlags.SequenceEqual(other.scatterHiddenFlags))) &&
				   (ReferenceEquals(Chromato, other.Chromato) || Chromato == other.Chromato);
		}

		public override bool Equals(Object obj)
		{
			return this.Equals(obj as GraphData);
		}

		/// <summary>
		/// Returns 0 when the scatters dictionary is null, otherwise that dictionary object's own
		/// hash code.
		/// </summary>
		public override int GetHashCode()
		{
			if (null == scatters)
			{
				return 0;
			}
			return scatters.GetHashCode();
		}

		#endregion Equals and Hash
	}
}
