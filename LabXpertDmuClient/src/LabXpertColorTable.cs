/*
 * Supplies the application's fixed UI colours through one lazily created shared instance, grouped
 * by screen area: hint colours, the history view, search controls, tables and operator panels, and
 * sample entry. Each getter builds an opaque colour from red, green and blue components on every
 * call, so the instance holds no state and repeated reads return equal values.
 * System.Drawing.Color equality also compares whether a colour is named, so these values compare
 * unequal to named colours such as Color.White even when the components match. To compare by
 * components, use ToArgb().
 */
using System.Drawing;
namespace LabXpertDmuClient
{
    public class LabXpertColorTable
    {
        /// <summary>
        /// Created on the first read of Instance and then kept; the private constructor stops code
        /// outside the class from making another.
        /// </summary>
        private static LabXpertColorTable instance; 
        private LabXpertColorTable()
        {
        }

        public static LabXpertColorTable Instance
        {
            get
            {
                // The first caller creates the instance, and later calls return that same object.
                if (instance == null)
                {
                    instance = new LabXpertColorTable();
                }
                return instance;
            }
        }

        /// <summary>
        /// 可操作的提示颜色
        /// </summary>
        public Color OperateHintColor
        {
            get
            {
                // Compare with PlainButtonForeColor (55, 176, 38): the red component differs by
                // one, so the two are not equal under == or ToArgb().
                return Color.FromArgb(56, 176, 38);
            }
        }

        /// <summary>
        /// 不可操作的提示颜色
        /// </summary>
        public Color NoOperateHintColor
        {
            get
            {
                return Color.FromArgb(227, 230, 232);
            }
        }

        /// <summary>
        /// 错误提示颜色
        /// </summary>
        public Color ErrorHintColor
        {
            get
            {
                return Color.FromArgb(255, 100, 100);
            }
        }

        #region Metro History UI

        /// <summary>
        /// History view colours for the connecting line, nodes, text and button states follow.
        /// </summary>
        public Color MetroHistoryLineColor
        {
            get { return Color.FromArgb(202, 207, 236); }
        }
        public Color HistoryNodeColor
        {
            get { return Color.FromArgb(173, 178, 198); }
        }
        public Color HistoryTextColor
        {
            get { return Color.FromArgb(37, 49, 63); }
        }
        public Color HistoryBtnColorAvaiable
        {
            // HistoryBtnColorAvaiable and HistoryBtnColorInvalid both return white, so available
            // and invalid buttons cannot be told apart by this colour.
            get { return Color.FromArgb(255, 255, 255); }
        }
        public Color HistoryBtnColorFloat
        {
            // HistoryBtnColorFloat, HistoryBtnColorFocus and SelectedBtnBackColor all return (224,
            // 240, 255).
            get { return Color.FromArgb(224, 240, 255); }
        }
        public Color HistoryBtnColorFocus
        {
            get { return Color.FromArgb(224, 240, 255); }
        }
        public Color HistoryBtnColorInvalid
        {
            get { return Color.FromArgb(255, 255, 255); }
        }
        public Color HistoryBtnColorPress
        {
            get { return Color.FromArgb(164, 212, 220); }
        }

        #endregion

        #region Search resource

        public Color SearchAvaiable
        {
            // Search control state colours follow; SearchFocus and SearchPress both return white,
            // so those two states share one colour.
            get { return Color.FromArgb(209, 232, 255); }
        }
        public Color SearchFloat
        {
            get { return Color.FromArgb(226, 240, 255); }
        }
        public Color SearchFocus
        {
            get { return Color.FromArgb(255, 255, 255); }
        }
        public Color SearchPress
        {
            get { return Color.FromArgb(255, 255, 255); }
        }
        public Color SearchInvalid
        {
            get { return Color.FromArgb(128, 159, 191); }
        }

        #endregion

        #region Table resource

        public Color OperatorBackColor
        {
            // OperatorBackColor (55, 69, 96), OperatorDgvBackgroundColor (57, 71, 97) and
            // OperatorForeColorDark (56, 69, 97) differ by at most two in any component, yet none
            // of them are equal to each other.
            get { return Color.FromArgb(55, 69, 96); }
        }
        public Color OperatorContentBackColor
        {
            get { return Color.FromArgb(75, 108, 139); }
        }
        public Color BookMarkCheckedBackColor
        {
            get { return Color.FromArgb(202, 219, 235); }
        }
        /// <summary>
        ///  Dgv的背景色
        /// </summary>
        public Color OperatorDgvBackgroundColor
        {
            get { return Color.FromArgb(57, 71, 97); }
        }
        /// <summary>
        /// Header背景色
        /// </summary>
        public Color OperatorDgvHeaderColor
        {
            get { return Color.FromArgb(236, 241, 247); }
        }
        /// <summary>
        /// 表格行背景色
        /// </summary>
        public Color OperatorDgvRowBackColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }
        /// <summary>
        /// 奇数行的颜色
        /// </summary>
        public Color OperatorDgvAltRowBackColor
        {
            // Differs from the plain row colour (white) by a light tint in each component.
            get { return Color.FromArgb(241, 245, 246); }
        }
        /// <summary>
        /// 选中行的颜色
        /// </summary>
        public Color OperatorDgvRowSelectedBackColor
        {
            get { return Color.FromArgb(184, 226, 248); }
        }
        /// <summary>
        /// 外边框颜色
        /// </summary>
        public Color OperatorDgvBorderColor
        {
            get { return Color.FromArgb(179, 192, 208); }
        }
        public Color OperatorDgvGridColor
        {
            get { return Color.FromArgb(229, 229, 229); }
        }
        public Color OperatorForeColorLight
        {
            get { return Color.FromArgb(255, 255, 255); }
        }
        public Color OperatorForColorLightDark
        {
            get { return Color.FromArgb(170, 202, 233); }
        }
        public Color OperatorForeColorDark
        {
            get { return Color.FromArgb(56, 69, 97); }
        }
        public Color SampleIDAutoReplaceTipColor
        {
            // Differs from TipCountBackColor (233, 85, 19) only by one in the green component.
            get { return Color.FromArgb(233, 86, 19); }
        }
        public Color TubeLabelColor
        {
            get { return Color.FromArgb(98, 126, 156); }
        }
        public Color PlainButtonForeColor
        {
            get { return Color.FromArgb(55, 176, 38); }
        }
        public Color DgvRowBackColorDark
        {
            get { return Color.FromArgb(134, 151, 161); }
        }
        public Color SecondLevelMenuBackColor
        {
            get { return Color.FromArgb(57, 94, 133); }
        }
        public Color BottomStatusColor
        {
            get { return Color.FromArgb(54, 80, 110); }
        }
        public Color RackNoColor
        {
            get { return Color.FromArgb(37, 48, 64); }
        }
        public Color RackCacheBackColor
        {
            get { return Color.FromArgb(218, 232, 246); }
        }
        public Color TipCountBackColor
        {
            get { return Color.FromArgb(233, 85, 19); }
        }
        public Color RackCacheSampleNoColor
        {
            get { return Color.FromArgb(60, 90, 120); }
        }
        public Color TATWarningColor
        {
            // TATWarningColor and TATDangerColor share a red component of 255 and differ in green
            // and blue.
            get { return Color.FromArgb(255, 249, 225); }
        }
        public Color TATDangerColor
        {
            get { return Color.FromArgb(255, 220, 220); }
        }
        public Color DgvParamLowAlarmColor
        {
            // DgvParamLowAlarmColor and DgvParamHighAlarmColor are distinct values for the low and
            // high alarm cases.
            get { return Color.FromArgb(211, 228, 237); }
        }
        public Color DgvParamHighAlarmColor
        {
            get { return Color.FromArgb(247, 221, 185); }
        }
        public Color SelectedBtnBackColor
        {
            get { return Color.FromArgb(224, 240, 255); }
        }
        public Color SelectedBtnBorderColor
        {
            get { return Color.FromArgb(115, 199, 112); }
        }

        #endregion

        #region 样本录入颜色

        public Color DefaultBtnColor
        {
            // The sample-entry group starts here.
            get { return Color.FromArgb(245, 248, 251); }
        }

        public Color DefaultGrayColor
        {
            // Same components as the named Color.Gray, but as a FromArgb result it is not equal to
            // Color.Gray under ==.
            get { return Color.FromArgb(128, 128, 128); }
        }

        public Color DefaultBlackColor
        {
            // Same components as Color.Black, but for the same reason it is not equal to
            // Color.Black under ==.
            get { return Color.FromArgb(0, 0, 0); }
        }

        public Color ConsistencyOrderBorderColor
        {
            get { return Color.FromArgb(131, 157, 185); }
        }

        public Color ConsistencyOrderTitleBorderColor
        {
           get { return Color.FromArgb(210, 215, 220); }
        }

        public Color MenuTextColor
        {
            get { return Color.FromArgb(76, 83, 93); }
        }
        public Color DgvSelectBackColor
        {
            // Separate from OperatorDgvRowSelectedBackColor (184, 226, 248) in the table group;
            // the two selection colours share only the red component.
            get { return Color.FromArgb(184, 212, 226); }
        }

        /// <summary>
        /// 表格行灰度线
        /// </summary>
        public Color DgvGridColor
        {
            // Not the same value as OperatorDgvGridColor (229, 229, 229), and DgvBorderColor below
            // likewise differs from OperatorDgvBorderColor.
            get { return Color.FromArgb(211, 216, 222); }
        }

        public Color DgvBorderColor
        {
            get { return Color.FromArgb(174, 179, 198); }
        }

        /// <summary>
        /// 表格不可用单元格颜色
        /// </summary>
        public Color DgvCellReadOnlyColor
        {
            // Light grey background for cells that are marked read-only.
            get { return Color.FromArgb(224, 224, 224); }
        }
        #endregion

    }
}
