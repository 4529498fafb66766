/*
 * Defines cell-category names as string constants and tags them with Hema and CV scanner
 * attributes. When the type is initialized, reflection reads these into two static tables. Derived
 * static dictionaries map each category to its platform ID and MicroParam value and, for CV, to a
 * related blood-routine parameter. The public members choose the Hema or CV tables by
 * InstrumentType to list types, look up a group or return the maps. Static fields are initialized
 * in declaration order, so each derived map must stay below the attribute table it reads; placed
 * above it, the map would see null and type initialization would fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
	/// <summary>
	/// 细胞分类类型
	/// </summary>
	public class ThirdPartyScanningCellCategoryTypes
	{
		/// <summary>
		/// 白细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES", "")]
		public const string Leukocytes = "Leukocytes";

		/// <summary>
		/// 嗜碱性粒细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_BASOPHILS", "Bas")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_BASO", "Bas", "BasPercent")]
		public const string Basophils = "Basophils";

		/// <summary>
		/// 嗜酸性粒细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_EOSINOPHILS", "Eos")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_EOS", "Eos", "EosPercent")]
		public const string Eosinophils = "Eosinophils";

		/// <summary>
		/// 早幼粒细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_PROMYELOCYTES", "ProGran")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_PROMYE", "ProGran", "")]
		public const string Promyelocytes = "Promyelocytes";

		/// <summary>
		/// 中幼粒细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_MYELOCYTES", "NeuMyeGran")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_MYE", "NeuMyeGran", "")]
		public const string Myelocytes = "Myelocytes";

		/// <summary>
		/// 晚幼粒细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_METAMYELOCYTES", "NeuMetGran")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_METAMYE", "NeuMetGran", "")]
		public const string Metamyelocytes = "Metamyelocytes";

		/// <summary>
		/// 杆状核粒细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_BAND_NEUTROPHILS", "NeuBN")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_BAND_NEU", "NeuBN", "")]
		public const string BandNeutrophils = "BandNeutrophils";

		/// <summary>
		/// 分叶核粒细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_SEG_NEUNEUTROPHILS", "NeuSN")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_SEG_NEU", "NeuSN", "NeuPercent")]
		public const string SegmentedNeutrophils = "SegmentedNeutrophils";

		/// <summary>
		/// 淋巴细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_LYMPHOCYTES", "Lym")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_LYM", "Lym", "LymPercent")]
		public const string Lymphocytes = "Lymphocytes";

		/// <summary>
		/// 单核细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_MONOCYTES", "Mon")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_MON", "Mon", "MonPercent")]
		public const string Monocytes = "Monocytes";

		/// <summary>
		/// 浆细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_PLASMA_CELLS", "Pla")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_PLASMA", "Pla", "")]
		public const string PlasmaCells = "PlasmaCells";

		/// <summary>
		/// 反应性淋巴细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_REACTIVE_LYMPHOCYTES", "ALym")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_REACTIVE_LYM", "", "")]
		public const string ReactiveLymphocytes = "ReactiveLymphocytes";

		/// <summary>
		/// 大颗粒淋巴细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_LARGE_GRAN_LYMPHOCYTES", "ALym")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_LARGE_GRAN_LYM", "ALym", "")]
		public const string LargeGranularLymphocytes = "LargeGranularLymphocytes";

		/// <summary>
		/// 幼淋巴细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_PROLYMPHOCYTES", "ProLym")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_PROLYM", "ProLym", "")]
		public const string Prolymphocytes = "Prolymphocytes";

		/// <summary>
		/// 非典型淋巴细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_ATYPICAL_LYMPHOCYTES", "ALym")]
		public const string AtypicalLymphocytes = "AtypicalLymphocytes";

		/// <summary>
		/// 原始细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_BLASTS", "Blasts")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_BLAST", "Blasts", "")]
		public const string Blasts = "Blasts";

		/// <summary>
		/// 赛扎利细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_SEZARY_CELLS", "ALym")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_SEZARY", "ALym", "")]
		public const string SezaryCells = "SezaryCells";

		/// <summary>
		/// 毛细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_HAIRY_CELLS", "")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_HAIRY", "", "")]
		public const string HairyCells = "HairyCells";

		/// <summary>
		/// 白细胞，未知类型
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_HEMA_LEUKOCYTES_UNKNOWN", "")]
		public const string WbcUnknown = "WbcUnknown";

		/// <summary>
		/// 未成熟嗜酸性粒细胞
		/// </summary>
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_IMM_EOS", "", "")]
		public const string ImmatureEosinophil = "ImmatureEosinophil";

		/// <summary>
		/// 未成熟嗜碱性粒细胞
		/// </summary>
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_IMM_BASO", "", "")]
		public const string ImmatureBasophil = "ImmatureBasophil";

		/// <summary>
		/// 幼单核细胞
		/// </summary>
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_PROMON", "", "")]
		public const string Promonocyte = "Promonocyte";

		/// <summary>
		/// 异型淋巴细胞
		/// </summary>
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_VARIANT_LYM", "", "")]
		public const string VariantLymphocyte = "VariantLymphocyte";

		/// <summary>
		/// 异常淋巴细胞
		/// </summary>
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_ABNORMAL_LYM", "", "")]
		public const string AbnormalLymphocyte = "AbnormalLymphocyte";

		/// <summary>
		/// 其他
		/// </summary>
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_OTHER", "", "")]
		public const string Other = "Other";

		/// <summary>
		/// 未定型
		/// </summary>
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.Leukocytes, "IDS_CV_PARAM_WBC_UNIDENTIFIED", "", "")]
		public const string Unidentified = "Unidentified";

		/// <summary>
		/// 非白细胞-伪迹
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_HEMA_NON_WBC_ARTEFACTS", "")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_CV_PARAM_NON_WBC_ARTEFACT", "", "")]
		public const string Artefacts = "Artefacts";

		/// <summary>
		/// 非白细胞-涂抹细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_HEMA_NON_WBC_SMUDGE_CELLS", "")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_CV_PARAM_NON_WBC_SMUDGE", "", "")]
		public const string SmudgeCells = "SmudgeCells";

		/// <summary>
		/// 非白细胞-幼红细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_HEMA_NON_WBC_NRBC", "NRbc")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_CV_PARAM_NON_WBC_NRBC", "NRbc", "NrbcPercent")]
		public const string Erythroblasts = "Erythroblasts";

		/// <summary>
		/// 巨大血小板
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_HEMA_NON_WBC_GIANT_PLATELETS", "")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_CV_PARAM_NON_WBC_GIANT_THROM", "", "")]
		public const string GiantPlatelets = "GiantPlatelets";

		/// <summary>
		/// 血小板聚集
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_HEMA_NON_WBC_PLT_AGGREGATIONS", "")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_CV_PARAM_NON_WBC_THROM_AGGREGATION", "", "")]
		public const string PlateletsAggregations = "PlateletsAggregations";

		/// <summary>
		/// 巨核细胞
		/// </summary>
		[HemaScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_HEMA_NON_WBC_MEGAKARYOCYTES", "")]
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NonLeukocytes, "IDS_CV_PARAM_NON_WBC_MEGAKARYOCYTE", "", "")]
		public const string Megakaryocytes = "Megakaryocytes";

		/// <summary>
		/// 未分类
		/// </summary>
		[CVScanningCellCategoryType(ThirdPartyScanningCellCategoryGroup.NotClassed, "IDS_CV_PARAM_WBC_NOT_CLASSED", "", "")]
		public const string NotClassed = "NotClassed";

		/// <summary>
		/// 私有构造函数
		/// </summary>
		private ThirdPartyScanningCellCategoryTypes()
		{
		}

		/// <summary>
		/// 获取一个数组，包含所以细胞分类类型
		/// </summary>
		public static string[] AllHemaScanningCellCategoryTypes
		{
			// Builds a new array on each call, so callers can modify it without touching the
			// static table.
			get
			{
				// Reads the keys of the Hema attribute table, in the dictionary's enumeration
				// order, which Dictionary does not guarantee. Constants tagged only for CV, such
				// as Other or NotClassed, have no Hema attribute to contribute here.
				return attributes.Select(a => a.Key).ToArray();
			}
		}

		/// <summary>
		/// 获取一个数组，包含所以细胞分类类型
		/// </summary>
		public static string[] AllCVScanningCellCategoryTypes
		{
			// Builds a new array on each call, independent of the static CV table.
			get
			{
				// Reads the keys of the CV attribute table. Leukocytes, AtypicalLymphocytes and
				// WbcUnknown carry only the Hema attribute and so have nothing to contribute here.
				return cvScanningAttributes.Select(cv => cv.Key).ToArray();
			}
		}

		/// <summary>
		/// 获取CellCategory参数和ID和Micro参数的对应关系表
		/// </summary>
		/// <returns>CellCategory参数，ID和Micro参数的对应关系表</returns>
		public static Dictionary<InstrumentType, ThirdPartyScanningCellCategoryParamMap> GetCellCategoryParamMap()
		{
			// Creates a new outer dictionary on each call, with exactly two entries, one per
			// supported scanner type.
			Dictionary<InstrumentType, ThirdPartyScanningCellCategoryParamMap> result
				= new Dictionary<InstrumentType, ThirdPartyScanningCellCategoryParamMap>();

			// Passes the static ID and MicroParam dictionaries themselves, not copies made here.
			// MicroParam values repeat: ReactiveLymphocytes, LargeGranularLymphocytes,
			// AtypicalLymphocytes and SezaryCells all pass "ALym". A table holding that argument
			// therefore cannot be inverted without collisions.
			result[InstrumentType.HemaSlideScanner] = new ThirdPartyScanningCellCategoryParamMap(paramIdsMap, cellCategoryToMicroCheckParamMap);
			// The CV entry. The related blood-routine table is not part of this map; it is reached
			// through GetCellCategoryToRelatedCorrectBloodRoutineParamMap.
			result[InstrumentType.CVSlideScanner] = new ThirdPartyScanningCellCategoryParamMap(cvParamIdsMap, cvCellCategoryToMicroCheckParamMap);
			return result;
		}

		/// <summary>
		/// 获取CellCategory参数类型的分组
		/// </summary>
		/// <param name="type">CellCategory参数.</param>
		/// <param name="instrumentType">仪器类型.</param>
		/// <returns>CellCategory参数类型的分组.</returns>
		public static ThirdPartyScanningCellCategoryGroup GetGroup(string type, InstrumentType instrumentType)
		{
			// Handles only the two slide-scanner types. Each branch checks membership first, so an
			// unknown category yields None instead of a KeyNotFoundException.
			switch (instrumentType)
			{
				// Reads the table built from HemaScanningCellCategoryType attributes.
				case InstrumentType.HemaSlideScanner:
					{
						// A null type makes ContainsKey throw ArgumentNullException, because
						// Dictionary keys cannot be null.
						if (!attributes.ContainsKey(type))
						{
							// Example: a category tagged only for CV has no Hema attribute entry
							// and returns None here rather than a group.
							return ThirdPartyScanningCellCategoryGroup.None;
						}

						// The second lookup after ContainsKey. Group is whatever the attribute was
						// given, e.g. Leukocytes or NonLeukocytes.
						return attributes[type].Group;
					}

				// Reads the CV table. One category can have a group in one table and None in the
				// other, because several constants carry only one of the two attributes.
				case InstrumentType.CVSlideScanner:
					{
						// Same null-key behaviour as the Hema branch.
						if (!cvScanningAttributes.ContainsKey(type))
						{
							// None here means the category has no CV entry. It is different from
							// the NotClassed group, which NotClassed carries in its CV attribute.
							return ThirdPartyScanningCellCategoryGroup.None;
						}

						// Returns the group passed to the CV attribute.
						return cvScanningAttributes[type].Group;
					}

				default:
					{
						// Any other InstrumentType value throws, rather than falling back to
						// either table.
						throw new ArgumentException("Not support InstrumentType");
					}
			}
		}

		/// <summary>
		/// 获取白细胞分类参数和血常规参数的对应表.
		/// </summary>
		/// <returns>白细胞分类参数和血常规参数的对应表，只包含有对应血常规参数的项.</returns>
		public static Dictionary<string, string> GetCellCategoryToRelatedCorrectBloodRoutineParamMap()
		{
			// Drops pairs whose value is null or empty, so the result holds only categories that
			// have a related blood-routine parameter. ToDictionary builds a new dictionary, so
			// changes to the result leave the static table intact. The keys stay the CV table's
			// category strings.
			return cvCellCategoryToRelatedCorrectBloodRoutineParamMap
							.Where(m => !string.IsNullOrEmpty(m.Value))
							.ToDictionary(p => p.Key, p => p.Value);
		}

		// 细胞分类类型属性的字典表
		private static Dictionary<string, HemaScanningCellCategoryTypeAttribute> attributes
			= ReflectionHelper.ReadStaticAttributes<string, HemaScanningCellCategoryTypeAttribute>(typeof(ThirdPartyScanningCellCategoryTypes));

		// 和平台对应的细胞分类ID和参数对应的字典表
		private static Dictionary<string, string> paramIdsMap = attributes.ToDictionary(a => a.Key, a => a.Value.Ids);

		// 细胞分类和复检参数的映射表
		private static Dictionary<string, string> cellCategoryToMicroCheckParamMap = attributes.ToDictionary(a => a.Key, a => a.Value.MicroParam);

		// CV细胞分类类型属性的字典表
		private static Dictionary<string, CVScanningCellCategoryTypeAttribute> cvScanningAttributes
			= ReflectionHelper.ReadStaticAttributes<string, CVScanningCellCategoryTypeAttribute>(typeof(ThirdPartyScanningCellCategoryTypes));

		// CV和平台对应的细胞分类ID和参数对应的字典表
		private static Dictionary<string, string> cvParamIdsMap = cvScanningAttributes.ToDictionary(a => a.Key, a => a.Value.Ids);

		// CV细胞分类和复检参数的映射表
		private static Dictionary<string, string> cvCellCategoryToMicroCheckParamMap = cvScanningAttributes.ToDictionary(a => a.Key, a => a.Value.MicroParam);

		// CV白细胞分类和血常规参数的映射表
		private static Dictionary<string, string> cvCellCategoryToRelatedCorrectBloodRoutineParamMap
			= cvScanningAttributes.ToDictionary(a => a.Key, a => a.Value.RelatedCorrectBloodRoutineParam);
	}
}
