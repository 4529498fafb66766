/*
 * Static helpers that turn domain values such as peak types, blood modes, QC statuses, operate
 * results and list columns into localized display text through ResManager.GetStrOrId, plus a few
 * WinForms helpers for sizing controls and picking combo box items. Most lookups take one of two
 * paths: a switch over enum members, or a check against a dictionary map followed by a fallback of
 * an empty string or an Invalid value. The tip properties merge a shared audit map with a
 * case-specific one each time they are read. The helpers share no mutable state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
	/// <summary>
	/// UI辅助类, 其中的方法都是静态方法, 不考虑对象的状态
	/// </summary>
	public static partial class UIHelper
	{
		/// <summary>
		/// Text shown instead of a chromatogram peak value when GetChromaPeekValueFormatStr finds
		/// that the value equals invalidValue.
		/// </summary>
		private const string invalidShowStr = "****";

        public const string AnalyzeModeSeperator = "+";

        private const int maxHemaCount = 3;

        private const int maxUserCustomParamPrecision = 4;

        public const string CellaVisionSliderName = "CellaVision";

        private const string strLink = "\t    ";

        /// <summary>
        /// The culture name must be exactly "zh-CN", so other Chinese culture names such as "zh-TW"
        /// give false.
        /// </summary>
        public static bool IsChinese
        {
            get
            {
                return ResManager.UICultureInfo.Name == "zh-CN";
            }
        }

        public static Dictionary<OperateResult, string> SingleAuditOperateResultTip
        {
            get
            {
                // A new dictionary is built on every read, so changes a caller makes to it do not
                // reach the source maps; ToDictionary throws ArgumentException if a key is in both
                // the common and the single-audit map.
                return CommonAuditOperateResultTipMap.Concat(SingleAuditOperateResultTipMap).ToDictionary(r => r.Key, r => r.Value);
            }
        }

        public static Dictionary<OperateResult, string> UnAuditOperateResultTip
        {
            get
            {
                // Same merge rule as SingleAuditOperateResultTip: it is rebuilt on each read and
                // throws if the common and un-audit maps share a key.
                return CommonAuditOperateResultTipMap.Concat(UnAuditOperateResultTipDiffMap).ToDictionary(r => r.Key, r => r.Value);
            }
        }

        public static int MaxAnalyzerCount
        {
            get
            {
                // The configuration is read again on every access; this getter keeps no cached
                // copy.
                GeneralConfig config = ConfigProvider.ReadConfig<GeneralConfig>();
                return config.MaxAnalyzerCount;
            }
        }

        public static int MaxHemaCount
        {
            get
            {
                return maxHemaCount;
            }
        }

        public static int MaxUserCustomParamPrecision
        {
            get
            {
                return maxUserCustomParamPrecision;
            }
        }

		/// <summary>
        /// 计算能完整显示所有文本的建议宽度
		/// </summary>
		/// <param name="control">文本显示控件</param>
		/// <param name="texts">需要显示的文本</param>
		/// <param name="reservingWidth">保留宽度</param>
		internal static int ComputeSuggestedWidth (Control control, IList<string> texts, int reservingWidth)
		{
			System.Drawing.Font font = control.Font;
			List<SizeF> sizes;
			int width;
			// The Graphics object comes from the control, so it uses that control's device
			// context, and the using block disposes it even if MeasureString throws.
			using (Graphics g = control.CreateGraphics ())
			{
				sizes = texts.Select (t => g.MeasureString (t, font)).ToList ();
				// Each text is padded by one pixel before taking the maximum, then rounded up; for
				// widths 40.2 and 55.3 the result is ceil(56.3) = 57, and with reservingWidth 10
				// the method returns 67. An empty list gives just reservingWidth.
				width = sizes.Count <= 0 ? 0 : (int) Math.Ceiling (sizes.Select (sz => sz.Width + 1.0f).Max ());
                return width + reservingWidth;
			}
		}

        internal static PersonNameFormat GetPersonNameFormat(NameFormat nameFormat)
        {
            PersonNameFormat value = new PersonNameFormat();
            // The conversion matches by member name, so it depends on NameFormat and
            // PersonNameFormat having members with the same names; the bool result is not checked,
            // so on no match the caller gets whatever TryToEnum writes to the out value.
            CfgConverter.TryToEnum<PersonNameFormat>(nameFormat.ToString(), out value);
            return value;
        }

		/// <summary>
		/// 根据适配方法从下拉框中获取匹配的项
		/// </summary>
		public static TItem Search<TItem> (ComboBox cmb, Predicate<TItem> matcher) where TItem : class
		{
			// A null combo box or a null matcher gives null rather than throwing.
			if (cmb == null || matcher == null)
			{
				return default(TItem);
			}
			// Items that are not a TItem are skipped, and the query is lazy, so the matcher stops
			// running once it finds the first match, which is the one returned.
			foreach (var t in from object it in cmb.Items
			                  let t = it as TItem
			                  where t != null
			                  let find = matcher (t)
			                  where find
			                  select t)
			{
				return t;
			}
			return default(TItem);
		}

		/// <summary>
		/// 根据适配方法在下拉框中选择匹配的项
		/// </summary>
		public static void Select<TItem> (ComboBox cmb, Predicate<TItem> matcher) where TItem : class
		{
			if (cmb == null)
			{
				return;
			}
			// When nothing matches, or when matcher is null, Search returns null and the
			// assignment below clears the current selection.
			TItem t = Search (cmb, matcher);
			cmb.SelectedItem = t;
		}

        public static string GetSampleEditStatusTip(OperateResult result)
        {
            // A result that is not in the map gives an empty tip rather than a
            // KeyNotFoundException.
            if (!SampleEditStatusTipMap.ContainsKey(result))
            {
                return string.Empty;
            }
            return SampleEditStatusTipMap[result];
        }

		/// <summary>
		/// 获取峰类型显示
		/// </summary>
		public static ChromatoGraphPeakType GetChromatoPeakType (ChromatoPeakType peakType)
		{
			// Peak types that are not in PeakTypeMap are shown as ChromatoGraphPeakType.Invalid.
			if (PeakTypeMap.ContainsKey(peakType))
			{
                return PeakTypeMap[peakType];
			}
            return ChromatoGraphPeakType.Invalid;
		}

		/// <summary>
		/// 获取峰名
		/// </summary>
		public static string GetChromaPeakName (ChromatoPeakType peakType)
		{
			// Each named peak type maps to its own resource id; any other peak type gives an empty
			// name.
			switch (peakType)
			{
                case ChromatoPeakType.A1a:
                    return ResManager.GetStrOrId("IDS_PEAK_A1A");
                case ChromatoPeakType.A1b:
                    return ResManager.GetStrOrId("IDS_PEAK_A1B");
                case ChromatoPeakType.F:
                    return ResManager.GetStrOrId("IDS_PEAK_F");
                case ChromatoPeakType.La1c:
                    return ResManager.GetStrOrId("IDS_PEAK_LA1C");
                case ChromatoPeakType.Sa1c:
                    return ResManager.GetStrOrId("IDS_PEAK_SA1C");
                case ChromatoPeakType.A0:
                    return ResManager.GetStrOrId("IDS_PEAK_A0");
                case ChromatoPeakType.P00:
                    return ResManager.GetStrOrId("IDS_PEAK_P00");
                case ChromatoPeakType.P01:
                    return ResManager.GetStrOrId("IDS_PEAK_P01");
                case ChromatoPeakType.P02:
                    return ResManager.GetStrOrId("IDS_PEAK_P02");
                case ChromatoPeakType.P03:
                    return ResManager.GetStrOrId("IDS_PEAK_P03");
                case ChromatoPeakType.P04:
                    return ResManager.GetStrOrId("IDS_PEAK_P04");
                case ChromatoPeakType.P05:
                    return ResManager.GetStrOrId("IDS_PEAK_P05");
                case ChromatoPeakType.P06:
                    return ResManager.GetStrOrId("IDS_PEAK_P06");
                case ChromatoPeakType.P07:
                    return ResManager.GetStrOrId("IDS_PEAK_P07");
                case ChromatoPeakType.P08:
                    return ResManager.GetStrOrId("IDS_PEAK_P08");
                case ChromatoPeakType.P09:
                    return ResManager.GetStrOrId("IDS_PEAK_P09");
                case ChromatoPeakType.P10:
                    return ResManager.GetStrOrId("IDS_PEAK_P10");
                case ChromatoPeakType.P11:
                    return ResManager.GetStrOrId("IDS_PEAK_P11");
                case ChromatoPeakType.P12:
                    return ResManager.GetStrOrId("IDS_PEAK_P12");
                case ChromatoPeakType.P13:
                    return ResManager.GetStrOrId("IDS_PEAK_P13");
                case ChromatoPeakType.P14:
                    return ResManager.GetStrOrId("IDS_PEAK_P14");
                case ChromatoPeakType.P15:
                    return ResManager.GetStrOrId("IDS_PEAK_P15");
                case ChromatoPeakType.D:
                    return ResManager.GetStrOrId("IDS_PEAK_D");
                case ChromatoPeakType.S:
                    return ResManager.GetStrOrId("IDS_PEAK_S");
                case ChromatoPeakType.C:
                    return ResManager.GetStrOrId("IDS_PEAK_C");
				case ChromatoPeakType.Variant:
                    return ResManager.GetStrOrId("IDS_PEAK_VARIANT");
                default:
					return string.Empty;
			}
		}

		public static string GetChromaPeekValueFormatStr(float value, string format)
		{
			// Exact float equality against the sentinel decides whether the value is invalid; any
			// other value is formatted with the current culture, for example 12.34f with "0.0"
			// gives "12.3".
			if (value == invalidValue)
			{
				return invalidShowStr;
			}
			return value.ToString(format);
		}

		public static string GetSampleDispatchDtoShowString(List<SampleDispatchDto> dispatchDto)
		{
			if (dispatchDto == null || dispatchDto.Count <= 0)
			{
				return string.Empty;
			}

			// Only dispatches with ShowTips set take part; if none have it, the method returns an
			// empty string before building any text.
			int tempCount = dispatchDto.Where(n => n.ShowTips == true).Count();

			bool useReexamExtraPanel = false;

			if (tempCount <= 0)
			{
				return string.Empty;
			}

			StringBuilder stringBuilder = new StringBuilder();
			// The header line comes first, then one line per shown dispatch in list order.
			stringBuilder.AppendLine(ResManager.GetStrOrId("IDS_INVALID_EXTRA_PANEL_TOBEDONE"));

			foreach (SampleDispatchDto dispatch in dispatchDto)
			{
				if (dispatch.ShowTips)
				{
					stringBuilder.AppendLine(dispatch.ShowStr);
					// The reload note is added once if at least one shown dispatch supports
					// re-exam. For example, three dispatches with two shown and one of those
					// supporting re-exam give the header, two lines, two blank lines and the note.
					if (dispatch.SupportReexam)
					{
						useReexamExtraPanel = true;
					}
				}
			}

			if (useReexamExtraPanel)
			{
				stringBuilder.AppendLine();
				stringBuilder.AppendLine();
				stringBuilder.AppendLine(ResManager.GetStrOrId("IDS_INVALID_EXTRA_PANEL_RELOAD_NOTE"));
			}

			return stringBuilder.ToString();
		}

        /// <summary>
        /// Extension method on SpecialistUsage; usages that are not listed give an empty string.
        /// </summary>
        public static string GetString(this SpecialistUsage usage)
        {
            switch (usage)
            {
                case SpecialistUsage.BC6800SerialsAutoAudit:
                    return ResManager.GetStrOrId("IDS_SET_6800_SERIES");
                case SpecialistUsage.BC6000SerialsAutoAudit:
                    return ResManager.GetStrOrId("IDS_SET_RULE_6000_SERIES");
                case SpecialistUsage.BC6800PlusSerialsAutoAudit:
                    return ResManager.GetStrOrId("IDS_SET_6800_PLUS");
                case SpecialistUsage.BC7500SerialsAutoAudit:
                    return ResManager.GetStrOrId("IDS_SET_RULE_7_SERIES");
                default:
                    return string.Empty;
            }
        }

        public static string GetRefGroupTypeStr(string ids)
        {
            // A null or empty id gives an empty string without a resource lookup.
            return string.IsNullOrEmpty(ids) ? string.Empty : ResManager.GetStrOrId(ids);
        }

        /// <summary>
        /// 获取质控失控状态的显示文本
        /// </summary>
        public static string GetQCOutOfControlStatusStr(QCPointControlStatus status)
        {
            // Statuses that are not in the map give an empty string; mapped statuses hold a
            // resource id that is then localized.
            if (!OutOfControlStutusShowStrMap.ContainsKey(status))
            {
                return string.Empty;
            }
            return ResManager.GetStrOrId(OutOfControlStutusShowStrMap[status]);
        }

        public static string GetBloodModeString(IList<BloodMode> bloodModes)
        {
            // Duplicate modes are removed before mapping, and None or unknown modes map to empty
            // strings that are filtered out, so no stray separators appear; for example
            // [WholeBlood, WholeBlood, None, BodyFluid] gives the WB text and the body fluid text
            // joined by the localized comma. A null list makes Distinct throw
            // ArgumentNullException.
            return string.Join(ResManager.GetStrOrId("IDS_COMMA"), bloodModes.Distinct().Select(m=> GetBloodModeString(m)).Where(t => !string.IsNullOrEmpty(t)));
        }

        public static string GetBloodModeString(BloodMode bloodMode)
        {
            switch (bloodMode)
            {
                case BloodMode.None:
                    return string.Empty;
                case BloodMode.WholeBlood:
                    return ResManager.GetStrOrId("IDS_BLOOD_MODE_WB");
                case BloodMode.Prediluent:
                    return ResManager.GetStrOrId("IDS_BLOOD_MODE_PDD");
                case BloodMode.BodyFluid:
                    return ResManager.GetStrOrId("IDS_BLOOD_MODE_BODY");
                case BloodMode.TinyWholeBlood:
                    return ResManager.GetStrOrId("IDS_BLOOD_MODE_MICRO_WB");
                default:
                    return string.Empty;
            }
        }

        public static BloodMode GetBloodMode(string data)
        {
            BloodMode mode = BloodMode.None;
            // This reverses GetBloodModeString by comparing against text in the current UI
            // language, so text saved under another language, or any unmatched string, gives
            // BloodMode.None.
            if (data == ResManager.GetStrOrId("IDS_BLOOD_MODE_WB"))
            {
                mode = BloodMode.WholeBlood;
            }
            else if (data == ResManager.GetStrOrId("IDS_BLOOD_MODE_PDD"))
            {
                mode = BloodMode.Prediluent;
            }
            else if (data == ResManager.GetStrOrId("IDS_BLOOD_MODE_BODY"))
            {
                mode = BloodMode.BodyFluid;
            }          
            else if (data == ResManager.GetStrOrId("IDS_BLOOD_MODE_MICRO_WB"))
            {
                mode = BloodMode.TinyWholeBlood;
            }
            return mode;
        }

        public static string GetDisplayColName(SampleListCol col)
        {
            // Unlike the other lookups here, an unlisted column throws ArgumentOutOfRangeException
            // instead of returning an empty string, so callers must pass only the columns handled
            // below.
            switch (col)
            {
                case SampleListCol.SampleState:
                    return ResManager.GetStrOrId("IDS_TITLE_STATE");
                case SampleListCol.SampleId:
                    return ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
                case SampleListCol.SerialNo:
                    return ResManager.GetStrOrId("IDS_LIST_LISNO");
                case SampleListCol.PatientName:
                    return ResManager.GetStrOrId("IDS_TITLE_PATIENT_NAME");
                case SampleListCol.TubePos:
                    return ResManager.GetStrOrId("IDS_WLT_TUBEPOS");
                case SampleListCol.SampleTime:
                    return ResManager.GetStrOrId("IDS_TITLE_DATETIME");
                case SampleListCol.PatientID:
                    return ResManager.GetStrOrId("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO");
                case SampleListCol.Flag:
                    return ResManager.GetStrOrId("IDS_TABLE_TITLE_FLAG");
                case SampleListCol.AnimalType:
                    return ResManager.GetStrOrId("IDS_ANIMAL_TYPE");
                case SampleListCol.OwnerName:
                    return ResManager.GetStrOrId("IDS_OWNER_NAME");                   
                default:
                    throw new ArgumentOutOfRangeException("col");
            }
        }
	}
}
